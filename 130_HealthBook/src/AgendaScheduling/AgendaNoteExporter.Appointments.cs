/*
 * Sends appointment bookings to a remote scheduling service. Each public entry point takes a JWT,
 * a notebook ID and a booking XML string, and returns a string result. The delete, modify and
 * out-of-hours add entry points check IsInConfiguredList with an operation name and choose between
 * a FHIR variant and a legacy variant; the add and televisit entry points have no legacy branch.
 * FHIR variants build requests through CreateClient and ExecuteOrLoadFromFile and turn Appointment
 * entries of the returned Bundle into a "slots" XML document. Legacy variants send the JSON
 * produced by BookingBean.GetJSON through the Post/Put/DeleteBookingData helpers and pass the
 * reply to TransformResponse.
 */
using System;
using System.Xml;
using RestSharp;
using Newtonsoft.Json;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
namespace AgendaScheduling
{
internal static partial class AgendaNoteExporter
{
    /// <summary>
    /// Creates a booking in two requests: a POST with the "Aggiungi" JSON, then, if the reply has a
    /// result, a PUT with the "Aggiorna" JSON of the same bean after the server-assigned ID has
    /// been set on it.
    /// </summary>
    public static string CreateAppointment(string sJWTToken,string sNoteBookID,string sBookingXML)
    {
        string ret="";
        bool fhir=true;
        string fName="AggiungiAppuntamento";
        string logTxt="";
        string action="Aggiungi";
        string mode="POST";
        HealthBook.BookingBean booking=DeserializeBooking(sBookingXML);
        string booking_json=booking.GetJSON(action);
        // The operation name passed on is fName joined to the action, so this call uses
        // "AggiungiAppuntamentoAggiungi" and the later PUT uses "AggiungiAppuntamentoAggiorna".
        logTxt=PostBookingData(sJWTToken,fName+action,"",mode,booking_json);
        dynamic joResponse = Newtonsoft.Json.JsonConvert.DeserializeObject(logTxt);
         // When the POST reply has no result, the PUT is skipped, ret stays empty and the log
         // below is written with mode "POST".
         if (joResponse.result != null)
          {
                // The ID must be set on the bean before GetJSON is called again, so that the
                // "Aggiorna" JSON names the record the POST just created.
                int id=joResponse.data.ID;
                booking.SetID(id);
                action="Aggiorna";
                mode="PUT";
                booking_json=booking.GetJSON(action);
                logTxt=PutBookingData(sJWTToken,fName+action,"",mode,booking_json);
                dynamic joResponseFHIR = Newtonsoft.Json.JsonConvert.DeserializeObject(logTxt);
              if(fhir)
              {
                // Only the PUT reply is transformed and returned; the POST reply is used only for
                // its ID.
                ret=TransformResponse(logTxt,fName,"");
              }
            }
          WriteLogFile(mode,fName,"",ret,true);
        return(ret);
    }
    public static string EliminaAppuntamento(string sJWTToken,string sNoteBookID,string sBookingXML)
    {
        string ret="";
        // The presence of "EliminaAppuntamento" in the configured list selects the FHIR cancel
        // path; otherwise the legacy DELETE path is used.
        if(IsInConfiguredList("EliminaAppuntamento"))
        {
            ret=CancelFhirAppointment(sJWTToken,sNoteBookID,sBookingXML);
        }
        else
        {
            ret=CancelLegacyAppointment(sJWTToken,sNoteBookID,sBookingXML);
        }
        return(ret);
    }
    /// <summary>
    /// Posts to Appointment/{ID} with the booking ID taken from the FHIR booking bean and no
    /// request body.
    /// </summary>
    public static string CancelFhirAppointment(string sJWTToken,string sNoteBookID,string sBookingXML)
    {
      string ret="";
      string fName="EliminaAppuntamento";
      string logTxt="";
      HealthBook.FHIRBookingBean fhirbooking=DeserializeFhirBooking(sBookingXML);
      if(true)
      {
      RestClient client=CreateClient(W1Has0bI6Q,sJWTToken,60000);
      string resource="Appointment/{ID}";
      var request=new RestRequest();
      request.Method=Method.Post;
      request.Resource=resource;
      request.AddUrlSegment("ID",fhirbooking.BookingID);
      request.RequestFormat=DataFormat.Json;
      // The reply content is copied into logTxt, but the value logged and returned is ret, which
      // this method leaves as an empty string.
      RestResponse response=ExecuteOrLoadFromFile(ref client,ref request,resource,fName,"",true);
      CaptureError(response,false);
      WriteLastFunction(resource,fName,"",client,request,response,true);
      logTxt=response.Content;
      WriteLogFile(resource,fName,"",ret,true);
  }
        return(ret);
    }
    /// <summary>
    /// Builds the "Elimina" JSON from the booking and sends it with DeleteBookingData in DELETE
    /// mode.
    /// </summary>
    public static string CancelLegacyAppointment(string sJWTToken,string sNoteBookID,string sBookingXML)
    {
      string ret="";
      string fName="EliminaAppuntamento";
      string pathTemp="";
      string mode="DELETE";
      string logTxt="";
      HealthBook.BookingBean booking=DeserializeBooking(sBookingXML);
      string booking_json=booking.GetJSON("Elimina");
      logTxt=DeleteBookingData(sJWTToken,fName,"",mode,booking_json);
      dynamic joResponse = Newtonsoft.Json.JsonConvert.DeserializeObject(logTxt);
      // pathTemp is always empty here, so the reply is always transformed with an empty path.
      if(pathTemp=="")
      {
      ret=TransformResponse(logTxt,fName,pathTemp);
    }
      WriteLogFile(mode,fName,"",ret,false);
        return(ret);
    }
    public static string ModificaAppuntamento(string sJWTToken,string sNoteBookID,string sBookingXML)
    {
        string ret="";
        // The presence of "ModificaAppuntamento" in the configured list selects the FHIR modify
        // path; otherwise the legacy PUT path is used.
        if(IsInConfiguredList("ModificaAppuntamento"))
        {
            ret=ModifyFhirAppointment(sJWTToken,sNoteBookID,sBookingXML);
        }
        else
        {
            ret=ModifyLegacyAppointment(sJWTToken,sNoteBookID,sBookingXML);
        }
        return(ret);
    }
    /// <summary>
    /// Sends the booking note as a FHIR Parameters "comment" to Appointment/{ID} and returns the
    /// appointments in the reply as slot XML.
    /// </summary>
    public static string ModifyFhirAppointment(string sJWTToken,string sNoteBookID,string sBookingXML)
    {
      string ret="";
      string fName="ModificaAppuntamento";
      string logTxt="";
      HealthBook.FHIRBookingBean fhirbooking=DeserializeFhirBooking(sBookingXML);
      XmlDocument doc=new XmlDocument();
      XmlElement root=doc.CreateElement("slots");
      doc.AppendChild(root);
      if(true)
      {
      Parameters par=new Parameters();
      par.Add("comment",new FhirString(fhirbooking.Note));
      RestClient client=CreateClient(W1Has0bI6Q,sJWTToken,60000);
      string resource="Appointment/{ID}";
      var request=new RestRequest();
      request.Method=Method.Post;
      request.RequestFormat=DataFormat.Json;
      request.Resource=resource;
      request.AddUrlSegment("ID",fhirbooking.BookingID);
      logTxt=par.ToJson();
      request.AddParameter("application/json",logTxt,ParameterType.RequestBody);
      RestResponse response=ExecuteOrLoadFromFile(ref client,ref request,resource,fName,"",true);
      CaptureError(response,false);
      WriteLastFunction(resource,fName,"",client,request,response,true);
      FhirJsonParser jsonfhir=new FhirJsonParser();
      logTxt=response.Content;
      // The reply must parse as a Bundle; entries that are not Appointments are skipped. Two
      // Appointments give two slot elements, and an empty Bundle gives a bare slots root.
      Bundle fb=jsonfhir.Parse<Bundle>(logTxt);
      foreach(var fr in fb.Entry)
      {
        if(fr.Resource is Appointment)
        {
            Appointment fa=(Appointment)fr.Resource;
            string ApptID=fa.Id;
            string comment=fa.Comment;
            // The calendar ID is not read from the server reply but copied from the incoming
            // booking, so every slot gets the same calendar.
            string calendarID=fhirbooking.CalendarID;
            XmlElement child=doc.CreateElement("slot");
            child.SetAttribute("idSlotExtern",ApptID);
            child.SetAttribute("idCalendario",calendarID);
            child.SetAttribute("notaSlotExtern",comment);
            root.AppendChild(child);
        }
        }
      ret=doc.InnerXml;
      WriteLogFile(resource,fName,"",ret,true);
    }
        return(ret);
    }
    /// <summary>
    /// Legacy modify: the "Aggiorna" JSON of the booking goes out in a PUT, and the reply goes
    /// through TransformResponse with an empty path.
    /// </summary>
    public static string ModifyLegacyAppointment(string sJWTToken,string sNoteBookID,string sBookingXML)
    {
        string ret="";
        string fName="ModificaAppuntamento";
        string pathTemp="";
        string mode="PUT";
        string logTxt="";
        HealthBook.BookingBean booking=DeserializeBooking(sBookingXML);
        string booking_json=booking.GetJSON("Aggiorna");
        logTxt=PutBookingData(sJWTToken,fName,"",mode,booking_json);
        dynamic joResponse = Newtonsoft.Json.JsonConvert.DeserializeObject(logTxt);
        if(pathTemp=="")
        {
        ret=TransformResponse(logTxt,fName,pathTemp);
        }
        WriteLogFile(mode,fName,"",ret,false);
        return(ret);
    }
    /// <summary>
    /// Returns an empty string without calling the service unless "AggiungiAppuntamento" is in the
    /// configured list.
    /// </summary>
    public static string AggiungiAppuntamentoFuoriOrario(string sJWTToken,string sNoteBookID,string sBookingXML,string sFHIRRefPractitioner,string sUserCF)
    {
        string ret="";
        if(IsInConfiguredList("AggiungiAppuntamento"))
        {
        ret=AddOutOfHoursFhirAppointment(sJWTToken,sNoteBookID,sBookingXML,sFHIRRefPractitioner,sUserCF);
        }
        return(ret);
    }
    /// <summary>
    /// Builds a FHIR Parameters resource from the booking fields, posts it to Appointment, and
    /// returns the created appointments as slot XML.
    /// </summary>
    public static string AddOutOfHoursFhirAppointment(string sJWTToken,string sNoteBookID,string sBookingXML,string sFHIRRefPractitioner,string sUserCF)
    {
      string ret="";
      string fName="AggiungiAppuntamento";
      bool fhir=false;
      string logTxt="";
        HealthBook.FHIRBookingBean fhirbooking=DeserializeFhirBooking(sBookingXML);
        XmlDocument doc=new XmlDocument();
        XmlElement root=doc.CreateElement("slots");
        doc.AppendChild(root);
        Parameters par=new Parameters();
        // Date and time strings are joined with a space and parsed with DateTime.Parse. The result
        // is marked Local, so the FhirDateTime carries the local offset.
        DateTime DateTemp=DateTime.Parse(fhirbooking.Date+" "+fhirbooking.TimeStart);
        par.Add("start",new FhirDateTime(DateTime.SpecifyKind(DateTemp,DateTimeKind.Local)));
        DateTemp=DateTime.Parse(fhirbooking.Date+" "+fhirbooking.TimeEnd);
        par.Add("end",new FhirDateTime(DateTime.SpecifyKind(DateTemp,DateTimeKind.Local)));
        par.Add("patient",new ResourceReference("Patient/"+sNoteBookID));
        Identifier oggetto=new Identifier("https://fse-portal.example/locals/",fhirbooking.Code);
        par.Add("slot",oggetto);
          oggetto=new Identifier("https://fse-portal.example/cf",sUserCF);
          par.Add("cf",oggetto);
        par.Add("prenotante",new FhirString(fhirbooking.EMail));
        par.Add("telefono",new FhirString(fhirbooking.Phone));
        CodeableConcept Categoria=new CodeableConcept();
        Coding CatCoding=new Coding();
        CatCoding.System = "https://fse-portal.example/categoria";
        // A category of the form "code#display" gives separate code and display. Any other number
        // of '#' parts, for example "A#B#C", leaves the whole string as the code.
        string[] CatTemp=fhirbooking.Categories.Split('#');
        if(CatTemp.Length==2)
        {
          CatCoding.Code=CatTemp[0];
          CatCoding.Display=CatTemp[1];
        }
        else
        {
          CatCoding.Code=fhirbooking.Categories;
        }
        Categoria.Coding.Add(CatCoding);
        par.Add("categoria",Categoria);
        // Split always returns at least one element, so a "servizio" parameter is always added; an
        // empty Services string gives a concept with no codings.
        string[] ServTemp= fhirbooking.Services.Split('|');
        if(ServTemp.Length>0)
        {
          CodeableConcept Servizi=new CodeableConcept();
          foreach(string s in ServTemp)
          {
            // Empty pieces from leading, trailing or doubled '|' are skipped. Worked example:
            // "S1#Visit|S2" gives codings (S1, Visit) and (S2 with no display).
            if(s!="")
            {
              Coding ServCoding=new Coding();
              ServCoding.System="https://fse-portal.example/servizio";
              string[] ServTemp2= s.Split('#');
              if(ServTemp2.Length==2)
              {
                ServCoding.Code=ServTemp2[0];
                ServCoding.Display=ServTemp2[1];
              }
              else
              {
                ServCoding.Code=s;
              }
              Servizi.Coding.Add(ServCoding);
            }
          }
          par.Add("servizio",Servizi);
        }
        // "P1#Name" becomes a reference "Practitioner/P1" with display "Name"; a value without
        // exactly one '#' is appended whole after "Practitioner/".
        string[] PracTemp= fhirbooking.Practitioner.Split('#');
        if(PracTemp.Length==2)
        {
          par.Add("practitioner",new ResourceReference("Practitioner/"+PracTemp[0],PracTemp[1]));
        }
        else
        {
          par.Add("practitioner",new ResourceReference("Practitioner/"+fhirbooking.Practitioner));
        }
        // Location is optional; an empty string adds no location parameter, while Categories,
        // Services and Practitioner are split without a check and must not be null.
        if(fhirbooking.Location.Length>0)
        {
          string[] LocTemp= fhirbooking.Location.Split('#');
          if(LocTemp.Length==2)
          {
            par.Add("location",new ResourceReference("Location/"+LocTemp[0],LocTemp[1]));
          }
          else
          {
            par.Add("location",new ResourceReference("Location/"+fhirbooking.Location));
          }
        }
        // fhir is false in this method, so the request is always sent.
        if(!fhir)
        {
          RestClient client=CreateClient(W1Has0bI6Q,sJWTToken,60000);
          var request=new RestRequest();
          request.Method=Method.Post;
          string resource="Appointment";
          request.Resource=resource;
          request.RequestFormat=DataFormat.Json;
          logTxt=par.ToJson();
          request.AddParameter("application/json",logTxt,ParameterType.RequestBody);
          RestResponse response=ExecuteOrLoadFromFile(ref client,ref request,resource,fName,"",true);
          CaptureError(response,false);
          WriteLastFunction(resource,fName,"",client,request,response,true);
          FhirJsonParser jsonfhir=new FhirJsonParser();
          logTxt=response.Content;
          // The reply is handled the same way as in ModifyFhirAppointment: each Appointment entry
          // becomes a slot with the booking's calendar ID.
          Bundle fb=jsonfhir.Parse<Bundle>(logTxt);
          foreach(var fr in fb.Entry)
          {
            if(fr.Resource is Appointment)
            {
                Appointment fa=(Appointment)fr.Resource;
                string ApptID=fa.Id;
                string comment=fa.Comment;
                string calendarID=fhirbooking.CalendarID;
                XmlElement child=doc.CreateElement("slot");
                child.SetAttribute("idSlotExtern",ApptID);
                child.SetAttribute("idCalendario",calendarID);
                child.SetAttribute("notaSlotExtern",comment);
                root.AppendChild(child);
            }
          }
          ret=doc.InnerXml;
          WriteLogFile(resource,fName,"",ret,true);
        }
        return(ret);
    }
    /// <summary>
    /// The televisit URL is requested only when "AggiungiAppuntamento" is in the configured list;
    /// otherwise an empty string is returned.
    /// </summary>
    public static string URLTelevisita(string sJWTToken,string sNoteBookID,string sBookingXML)
    {
        string ret="";
        if(IsInConfiguredList("AggiungiAppuntamento"))
        {
            ret=GetTelevisitUrl(sJWTToken,sNoteBookID,sBookingXML);
        }
        return(ret);
    }

}
}
