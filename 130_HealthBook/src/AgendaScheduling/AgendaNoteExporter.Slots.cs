/*
 * Wraps the agenda slot and booking services behind static entry points. Three of them check
 * IsInConfiguredList for "HBK_FHIRUSEPOCCONNECTION" and then call either a FHIR endpoint or a
 * legacy GET service. The legacy paths put named GET parameters (agenda id, actor, date bounds) in
 * a list and pass it with the JWT to GUba7GGUEC. The FHIR paths serialize a Parameters resource to
 * JSON and POST it through a RestClient from CreateClient, via ExecuteOrLoadFromFile. Every path
 * that returns service data sends the raw content through TransformResponse and then WriteLogFile,
 * with the last flag false on legacy paths and true on FHIR paths.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Hl7.Fhir.Model;
using Hl7.Fhir.Rest;
using Hl7.Fhir.Serialization;
using HealthBook;
using RestSharp;


namespace AgendaScheduling
{
    internal static partial class AgendaNoteExporter
    {
        #region GestioneAppuntamentoAgenda

        /// <summary>
        /// Ottiene le disponibilità in numero per agenda e data
        /// </summary>
        /// <param name="sJWTToken"> Token JWT di accesso ai servizi</param>
        /// <param name="sNoteBookID"> Id nel nostro sistema dell'agenda su cui si è chiamato il servizio</param>
        /// <param name="sDate">Data da controllare</param>
        public static string ContaDisponibilitaPerGiorno(string sJWTToken, string sNoteBookID, string sDate)
        {
            string sRes = "";
            int iEnabled = 1;

            //Variabili interne.
            string sServiceName = StringTable.Decoder.B39Pl1jCsE(-720366680 ^ -720348224);
            string sPath = StringTable.Decoder.B39Pl1jCsE(-2122447520 ^ -2122417106);

            //Verifica del formato della data.
            DateTime.ParseExact(sDate, StringTable.Decoder.B39Pl1jCsE(-1858693731 ^ -1858666563), CultureInfo.InvariantCulture);

            //Parametri GET che verranno passati via URL.
            List<ParameterModels.NamedValueRecord> lParams = new List<ParameterModels.NamedValueRecord>();
            // The ParseExact call above has already checked the date: it throws FormatException if
            // sDate doesn't match the expected pattern, so a bad date stops the method before any
            // parameter is built or any request is sent.
            AddRequestParameter(lParams, "dispTokenHdr", sNoteBookID, ParameterType.GetOrPost);
            // Here start and end are derived from sDate by ToFirstDayString and ToLastDayString,
            // so the query covers a range. The legacy slot queries below instead pass sDate
            // unchanged as start and send no end.
            AddRequestParameter(lParams, "start", ToFirstDayString(sDate), ParameterType.GetOrPost);
            AddRequestParameter(lParams, "end", ToLastDayString(sDate), ParameterType.GetOrPost);

            //Costruzione della request con parametri.
            string sResponse = GUba7GGUEC(sJWTToken, sServiceName, "", sPath, lParams);

            //Trasformazione della risposta.
            if (iEnabled != 0)
            {
                // The text returned and logged is what TransformResponse builds from the raw
                // response for this service name, not the raw response itself.
                sRes = TransformResponse(sResponse, sServiceName, "");
            }

            // The false flag matches the other legacy GET paths in this file; the FHIR POST paths
            // log with true.
            WriteLogFile(sPath, sServiceName, "", sRes, false);
            return sRes;
        }

        /// <summary>
        /// Prenotazione di numero slot in corrispondenza della disponibilità per agenda, data e slotCount
        /// </summary>
        /// <param name="sJWTToken">Token JWT di accesso ai servizi</param>
        /// <param name="sNoteBookID"> Id nel nostro sistema dell'agenda su cui si è chiamato il servizio</param>
        /// <param name="sDate">Data da controllare</param>
        public static string DistribuzioneSlotPerAgenda(string sJWTToken, string sNoteBookID, string sDate)
        {
            string sRes = "";
            // The same key selects the FHIR route in ListaSlotAgendaPerGiorno and
            // AggiungiAppuntamento too, so one configuration change moves all three operations
            // together.
            bool bUsePOC = IsInConfiguredList("HBK_FHIRUSEPOCCONNECTION");
            if (bUsePOC)
            {
                sRes = PostDistributionRequest(sJWTToken, sNoteBookID, sDate);
            }
            else
            {
                sRes = QuerySlotsLegacy(sJWTToken, sNoteBookID, sDate);
            }
            return sRes;
        }

        /// <summary>
        /// POSTs a FHIR Parameters body to Slot/$get-free-slots on the base address W1Has0bI6Q.
        /// Start and end come from sDate the same way as in ContaDisponibilitaPerGiorno, and the
        /// agenda is passed as a Location reference.
        /// </summary>
        public static string PostDistributionRequest(string sJWTToken, string sNoteBookID, string sDate)
        {
            string sRes = "";
            string sServiceName = StringTable.Decoder.B39Pl1jCsE((166453038 + 347876605) ^ 514344075);
            string sBody = "";

            //Costruzione dei parametri del body di tipo Parameters.
            Parameters oParams = new Parameters();
            oParams.Add("start", new FhirDateTime(ToFirstDayString(sDate)));
            oParams.Add("end", new FhirDateTime(ToLastDayString(sDate)));
            // The agenda id is used verbatim as the Location id: an id of "42" becomes the
            // reference "Location/42".
            oParams.Add("location", new ResourceReference("Location/" + sNoteBookID));

            //Impostazioni REST client.
            RestClient oClient = CreateClient(W1Has0bI6Q, sJWTToken, 60000);
            //Impostazioni REST del path e richiesta.
            string sPath = "/Slot/$get-free-slots";

            // The request is built by hand instead of through a FHIR client, so the JSON text of
            // oParams is the exact body that is sent.
            RestRequest oRequest = new RestRequest();
            oRequest.Method = Method.Post;
            sBody = oParams.ToJson();
            // With ParameterType.RequestBody, RestSharp uses the first argument as the content
            // type, so the serialized Parameters are sent as application/json+fhir.
            oRequest.AddParameter("application/json+fhir", sBody, ParameterType.RequestBody);
            oRequest.Resource = sPath;
            oRequest.RequestFormat = DataFormat.Json;

            // Client and request are passed by ref, so the calls after this one use whatever
            // instances ExecuteOrLoadFromFile leaves in these variables.
            RestResponse oResponse = ExecuteOrLoadFromFile(ref oClient, ref oRequest, sPath, sServiceName, "", true);
            // The response goes through CaptureError and then X8hdgun0vd before its content is
            // read.
            CaptureError(oResponse, false);

            X8hdgun0vd(sPath, sServiceName, "", oClient, oRequest, oResponse, true);

            //Lettura risposta
            sBody = oResponse.Content;

            // The true flag to WriteLogFile marks this as a FHIR call, in line with the other POST
            // paths in this file.
            sRes = TransformResponse(sBody, sServiceName, "");
            WriteLogFile(sPath, sServiceName, "", sRes, true);
            return sRes;

        }

        /// <summary>
        /// Legacy slot query. It sends the agenda id, an actor value read from the string table,
        /// and sDate unchanged as start. No end bound is sent.
        /// </summary>
        public static string QuerySlotsLegacy(string sJWTToken, string sNoteBookID, string sDate)
        {

            string sRes = "";
            int iEnabled = 1;

            //Variabili interne.
            string sServiceName = StringTable.Decoder.B39Pl1jCsE(-495857286 ^ -495871526);
            string sResponse = "";
            string sPath = StringTable.Decoder.B39Pl1jCsE(-2122447520 ^ -2122416998);

            //Parametri GET che verranno passati via URL.
            List<ParameterModels.NamedValueRecord> lParams = new List<ParameterModels.NamedValueRecord>();
            AddRequestParameter(lParams, "dispTokenHdr", sNoteBookID, ParameterType.GetOrPost);
            // This actor value is a constant from the string table; it does not depend on any
            // argument.
            AddRequestParameter(lParams, "actor", StringTable.Decoder.B39Pl1jCsE(1998922152 << 6 ^ -918024134), ParameterType.GetOrPost);
            AddRequestParameter(lParams, "start", sDate, ParameterType.GetOrPost);

            //Costruzione della request con parametri.
            sResponse = GUba7GGUEC(sJWTToken, sServiceName, "", sPath, lParams);

            //Trasformazione della risposta.
            if (iEnabled != 0)
            {
                sRes = TransformResponse(sResponse, sServiceName, "");
            }

            WriteLogFile(sPath, sServiceName, "", sRes, false);
            return sRes;
        }

        /// <summary>
        /// Ottiene gli slot di agenda di un giorno ordinati temporalmente
        /// </summary>
        /// <param name="sJWTToken">Token JWT di accesso ai servizi</param>
        /// <param name="sNoteBookID"> Id nel nostro sistema dell'agenda su cui si è chiamato il servizio</param>
        /// <param name="sDate">Data da controllare</param>
        public static string ListaSlotAgendaPerGiorno(string sJWTToken, string sNoteBookID, string sDate, string sFHIRRefPractitioner = "")
        {
            string sRes = "";
            // When the key is set, the optional practitioner is forwarded to the FHIR route. The
            // legacy route is called without it.
            bool bUsePOC = IsInConfiguredList("HBK_FHIRUSEPOCCONNECTION");
            if (bUsePOC)
            {
                sRes = FindLocationsFhir(sJWTToken, sNoteBookID, sDate, sFHIRRefPractitioner);
            }
            else
            {
                sRes = ListDaySlotsLegacy(sJWTToken, sNoteBookID, sDate);
            }
            return sRes;
        }

        /// <summary>
        /// Queries Slot/$get-free-slots for one agenda and day. Start and end are both built from
        /// the same sDate, the agenda is sent as actor, and the practitioner is sent as agent only
        /// when one is given. The request and response handling below match
        /// PostDistributionRequest.
        /// </summary>
        public static string FindLocationsFhir(string sJWTToken, string sNoteBookID, string sDate, string sFHIRRefPractitioner)
        {
            string sRes = "";
            string sServiceName = StringTable.Decoder.B39Pl1jCsE(-1251324072 ^ -1251342464);
            string sBody = "";
            int iUseFhirClient = 0;

            //Body della request, in caso di client FHIR tramite Parameters.
            Parameters oParams = new Parameters();
            // Start and end are the same instant built from sDate; unlike PostDistributionRequest,
            // no day bounds are derived here.
            oParams.Add("start", new FhirDateTime(sDate));
            oParams.Add("end", new FhirDateTime(sDate));
            oParams.Add("actor", new ResourceReference("Location/" + sNoteBookID));
            // With the default empty practitioner no agent parameter is sent.
            if (!string.IsNullOrEmpty(sFHIRRefPractitioner))
                oParams.Add("agent", new ResourceReference("Practitioner/" + sFHIRRefPractitioner));


            // In this branch the HL7 FhirClient calls the operation directly. A Bundle result is
            // turned into an XML list of Location ids and names.
            if (iUseFhirClient != 0)
            {
                //Chiamata FHIR tramite libreria Hl7.Fhir
                FhirClient oFhirClient = new Hl7.Fhir.Rest.FhirClient(W1Has0bI6Q, false);
                try
                {
                    oFhirClient.PreferredFormat = ResourceFormat.Json;
                    // Permissive parsing lets the client read server content that does not
                    // strictly match the FHIR model.
                    oFhirClient.ParserSettings.PermissiveParsing = true;
                    oFhirClient.Timeout = 60000;


                    UriBuilder oUriBuilder = new UriBuilder(W1Has0bI6Q);
                    //metodo: operation-instance
                    oUriBuilder.Path = "/Slot/$get-free-slots";

                    // The operation URI is the base address with its path replaced by the slot
                    // operation, and oParams is sent as the operation input.
                    Resource oResult = oFhirClient.Operation(oUriBuilder.Uri, StringTable.Decoder.B39Pl1jCsE(132546432 ^ 132515272), oParams, false);

                    //Se la chiamata ha avuto successo, oResult conterrà un bundle, da cui tirare fuori la location, l'id e il nome.
                    if (oResult is Bundle)
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        // The root element is created before any entry is read, so a Bundle with
                        // no Location entries still yields an empty fhir:Slots element.
                        XmlElement xmlRoot = xmlDoc.CreateElement("fhir:Slots");
                        xmlDoc.AppendChild(xmlRoot);
                        foreach (Bundle.EntryComponent oEntry in (oResult as Bundle).Entry)
                        {
                            // Only Location entries add a fhir:Slot element; entries of any other
                            // resource type are skipped.
                            if (oEntry.Resource is Location)
                            {
                                Location oLocation = (Location)oEntry.Resource;
                                string sLocationID = oLocation.Id;
                                string sLocationName = oLocation.Name;

                                XmlElement xmlSlot = xmlDoc.CreateElement("fhir:Slot");
                                xmlSlot.SetAttribute("fhir:id", sLocationID);
                                xmlSlot.SetAttribute("fhir:Name", sLocationName);
                                xmlRoot.AppendChild(xmlSlot);
                            }
                        }
                        //Inner text dell'elemento XmlDoc
                        sRes = xmlDoc.InnerXml;
                    }
                    else
                    {
                        // A result that is not a Bundle is turned into an exception on purpose, so
                        // the catch below can report it in the same way as a transport error.
                        throw new Exception("Invalid request type. Possible causes: agenda closed.");
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in this branch is turned into its message text and not rethrown.
                    sRes = ex.Message;
                }
            }
            //Chiamata RestSharp.
            RestClient oClient = CreateClient(W1Has0bI6Q, sJWTToken, 60000);
            //Impostazioni REST del path e richiesta.
            string sPath = "/Slot/$get-free-slots";
            // The same POST shape as in PostDistributionRequest, with oParams (including the
            // optional agent) as the application/json+fhir body.
            RestRequest oRequest = new RestRequest();
            oRequest.Method = Method.Post;
            sBody = oParams.ToJson();
            oRequest.AddParameter("application/json+fhir", sBody, ParameterType.RequestBody);
            oRequest.Resource = sPath;
            oRequest.RequestFormat = DataFormat.Json;

            RestResponse oResponse = ExecuteOrLoadFromFile(ref oClient, ref oRequest, sPath, sServiceName, "", true);
            CaptureError(oResponse, false);
            X8hdgun0vd(sPath, sServiceName, "", oClient, oRequest, oResponse, true);
            sBody = oResponse.Content;

            // The final result is TransformResponse applied to the content of this RestSharp call.
            sRes = TransformResponse(sBody, sServiceName, "");
            WriteLogFile(sPath, sServiceName, "", sRes, true);

            return sRes;
        }

        /// <summary>
        /// Legacy day-slot query. It has the same steps as QuerySlotsLegacy, but with its own
        /// service name, path and actor constant.
        /// </summary>
        public static string ListDaySlotsLegacy(string sJWTToken, string sNoteBookID, string sDate, string sFHIRRefPractitioner = "")
        {
            string sRes = "";
            int iEnabled = 1;

            //Variabili interne.
            string sServiceName = StringTable.Decoder.B39Pl1jCsE((907014133 - 440495409) ^ 466536988);
            string sResponse = "";
            string sPath = StringTable.Decoder.B39Pl1jCsE((1784443307 - -322798168) ^ 2107215353);

            //Parametri GET che verranno passati via URL.
            List<ParameterModels.NamedValueRecord> lParams = new List<ParameterModels.NamedValueRecord>();
            AddRequestParameter(lParams, "dispTokenHdr", sNoteBookID, ParameterType.GetOrPost);
            // Another constant actor from the string table, sent with the agenda id and sDate as
            // start.
            AddRequestParameter(lParams, "actor", StringTable.Decoder.B39Pl1jCsE(1835314845 >> 5 ^ 57367658), ParameterType.GetOrPost);
            AddRequestParameter(lParams, "start", sDate, ParameterType.GetOrPost);

            //Costruzione della request con parametri.
            sResponse = GUba7GGUEC(sJWTToken, sServiceName, "", sPath, lParams);

            //Trasformazione della risposta.
            if (iEnabled != 0)
            {
                sRes = TransformResponse(sResponse, sServiceName, "");
            }
            WriteLogFile(sPath, sServiceName, "", sRes, false);

            return sRes;
        }
        #endregion

        #region CrezioneAppuntamento

        //Dati inseriti nello slot e nel booking.
        public static string AggiungiAppuntamento(string sJWTToken, string sNoteBookID, string sBookingXML)
        {
            string sRes = "";
            // The same configuration switch as the slot queries: the FHIR route when set,
            // CreateAppointment otherwise.
            bool bUsePOC = IsInConfiguredList("HBK_FHIRUSEPOCCONNECTION");
            if (bUsePOC)
            {
                sRes = BookAppointmentFhir(sJWTToken, sNoteBookID, sBookingXML);
            }
            else
            {
                sRes = CreateAppointment(sJWTToken, sNoteBookID, sBookingXML);
            }
            return sRes;
        }

        /// <summary>
        /// Books an appointment in two POSTs to Appointment/{appointmentID}, both using the
        /// BookingID from the deserialized booking XML. Each Appointment entry in the first
        /// response's Bundle supplies the id to set on the booking and triggers a second POST
        /// carrying the booking fields as Parameters. Every Appointment in the second response then
        /// adds a fhir:Booking element to the result XML.
        /// </summary>
        public static string BookAppointmentFhir(string sJWTToken, string sNoteBookID, string sBookingXML)
        {
            string sRes, sPath, sBody;
            string sServiceName = StringTable.Decoder.B39Pl1jCsE(-495857286 ^ -495872426);
            int iMode = 0;

            XmlDocument xmlBookings = new XmlDocument();
            XmlElement xmlRoot = xmlBookings.CreateElement("fhir:Bookings");
            xmlBookings.AppendChild(xmlRoot);

            // sRes is only assigned inside the Appointment loops, so if the response holds no
            // Appointment entry the method returns an empty string rather than an empty
            // fhir:Bookings element.
            sRes = "";
            sBody = "";
            sPath = "";

            // Every field read below (Code, EMail, Phone, Categories, Services, Practitioner,
            // Location, Note, CalendarID) comes from this object deserialized from sBookingXML.
            FHIRBookingBean oBooking = DeserializeFhirBooking(sBookingXML);
            if (iMode == 0)
            {

                sPath = "/Appointment/{appointmentID}";
                RestClient oClient = CreateClient(W1Has0bI6Q, sJWTToken, 60000);
                RestRequest oRequest = new RestRequest();
                oRequest.Method = Method.Post;
                oRequest.Resource = sPath;
                // AddUrlSegment puts the booking id in place of {appointmentID} in the resource
                // path.
                oRequest.AddUrlSegment("appointmentID", oBooking.BookingID);
                oRequest.RequestFormat = DataFormat.Json;

                RestResponse oResponse = ExecuteOrLoadFromFile(ref oClient, ref oRequest, sPath, sServiceName, "", true);
                CaptureError(oResponse, false);
                X8hdgun0vd(sPath, sServiceName, "", oClient, oRequest, oResponse, true);
                //Ottenuto l'oggetto appointment dal server FHIR
                FhirJsonParser oParser = new FhirJsonParser();
                sBody = oResponse.Content;



                // This method has no try/catch, so if the content can't be parsed as a Bundle, the
                // parser's exception leaves the method.
                foreach (Bundle.EntryComponent oEntry in oParser.Parse<Hl7.Fhir.Model.Bundle>(sBody).Entry)
                {
                    if (oEntry.Resource is Hl7.Fhir.Model.Appointment)
                    {
                        //Associazione dell'Id.
                        string sAppointmentID = ((Appointment)oEntry.Resource).Id;
                        // The booking is given the id of the Appointment returned by the server
                        // before the update parameters are built.
                        oBooking.SetID(sAppointmentID);

                        Hl7.Fhir.Model.Parameters oParams = new Hl7.Fhir.Model.Parameters();
                        Hl7.Fhir.Model.CodeableConcept oCategory, oServices;
                        Hl7.Fhir.Model.Coding oCategoryCoding;
                        string[] aParts, aServices, aServiceParts;
                        //Costruzione del parameter
                        if (!string.IsNullOrEmpty(oBooking.Code))
                        {
                            // The code identifier is only sent when the booking has a code.
                            Hl7.Fhir.Model.Identifier oIdentifier = new Hl7.Fhir.Model.Identifier("code", oBooking.Code);
                            oParams.Add("code", oIdentifier);
                        }
                        // Email, phone and note are always added, even when empty.
                        oParams.Add("emailAddress", new FhirString(oBooking.EMail));
                        oParams.Add("phoneNumber", new FhirString(oBooking.Phone));
                        oCategory = new Hl7.Fhir.Model.CodeableConcept();
                        oCategoryCoding = new Hl7.Fhir.Model.Coding();
                        oCategoryCoding.System = "urn:dorlevio:HBK:Category";
                        // Categories uses "code#display": "C1#First" gives Code "C1" and Display
                        // "First". "C1" alone, or a value with more than one '#', is stored whole
                        // as Code.
                        aParts = oBooking.Categories.Split(new char[] { '#' });
                        if (aParts.Length == 2)
                        {
                            oCategoryCoding.Code = aParts[0];
                            oCategoryCoding.Display = aParts[1];
                        }
                        else
                            oCategoryCoding.Code = oBooking.Categories;
                        oCategory.Coding.Add(oCategoryCoding);
                        oParams.Add("category", oCategory);

                        // Services is a '|'-separated list of "code#display" items. Split always
                        // returns at least one element, so a service concept is always added.
                        // Empty items, as in "S1#One||S2" or an empty Services string, are
                        // skipped, so the concept can end up with no codings.
                        aServices = oBooking.Services.Split(new char[] { '|' });
                        if (aServices.Length > 0)
                        {
                            oServices = new Hl7.Fhir.Model.CodeableConcept();
                            foreach (string sService in aServices)
                            {
                                if (!sService.Equals(""))
                                {
                                    Hl7.Fhir.Model.Coding oServiceCoding = new Hl7.Fhir.Model.Coding();
                                    oServiceCoding.System = "urn:dorlevio:HBK:Service";

                                    aServiceParts = sService.Split(new char[] { '#' });
                                    if (aServiceParts.Length == 2)
                                    {
                                        oServiceCoding.Code = aServiceParts[0];
                                        oServiceCoding.Display = aServiceParts[1];
                                    }
                                    else
                                        oServiceCoding.Code = sService;

                                    oServices.Coding.Add(oServiceCoding);
                                }
                            }

                            oParams.Add("service", oServices);
                        }

                        // Practitioner is split on '#' the same way: exactly two parts give a
                        // Practitioner reference with a display text; anything else uses the whole
                        // value as the id.
                        aParts = oBooking.Practitioner.Split(new char[] { '#' });
                        if (aParts.Length == 2)
                        {
                            oParams.Add("doctorID", new ResourceReference("Practitioner/" + aParts[0], aParts[1]));
                        }
                        else
                        {
                            oParams.Add("doctorID", new ResourceReference("Practitioner/" + oBooking.Practitioner));
                        }

                        // The location reference is only sent when the booking has a non-empty
                        // Location, split by the same '#' rule.
                        if (oBooking.Location.Length > 0)
                        {
                            string[] aLocationParts = oBooking.Location.Split(new char[] { '#' });
                            if (aLocationParts.Length == 2)
                            {
                                oParams.Add("calendarUserLocationID", new ResourceReference("Location/" + aLocationParts[0], aLocationParts[1]));
                            }
                            else
                            {
                                oParams.Add("calendarUserLocationID", new ResourceReference("Location/" + oBooking.Location));
                            }
                        }
                        oParams.Add("note", new FhirString(oBooking.Note));

                        // The second POST goes to the same path and booking id, this time with the
                        // JSON Parameters as the body.
                        sPath = "/Appointment/{appointmentID}";
                        RestRequest oUpdateRequest = new RestRequest();
                        oUpdateRequest.Method = Method.Post;
                        oUpdateRequest.Resource = sPath;
                        oUpdateRequest.AddUrlSegment("appointmentID", oBooking.BookingID);
                        sBody = oParams.ToJson();
                        oUpdateRequest.AddParameter("application/json+fhir", sBody, ParameterType.RequestBody);

                        // oClient from the first call is reused, and oResponse is replaced by the
                        // update's response.
                        oResponse = ExecuteOrLoadFromFile(ref oClient, ref oUpdateRequest, sPath, sServiceName, "", true);

                        CaptureError(oResponse, false);
                        X8hdgun0vd(sPath, sServiceName, "", oClient, oUpdateRequest, oResponse, true);

                        FhirJsonParser oResultParser = new FhirJsonParser();
                        sBody = oResponse.Content;
                        // Only Appointment entries in the update response produce output; other
                        // entries are ignored.
                        foreach (Bundle.EntryComponent oResultEntry in oResultParser.Parse<Hl7.Fhir.Model.Bundle>(sBody).Entry)
                        {
                            if (oResultEntry.Resource is Hl7.Fhir.Model.Appointment)
                            {
                                Hl7.Fhir.Model.Appointment oAppointment = (Appointment)oResultEntry.Resource;

                                //Creazione del nodo XmlDocumento.
                                string bookingID = oAppointment.Id;
                                string sNote = oAppointment.Comment;
                                // CalendarID is taken from the input booking, not from the
                                // server's Appointment, so it is echoed back unchanged.
                                string slotId = oBooking.CalendarID;
                                XmlElement xmlBooking = xmlBookings.CreateElement("fhir:Booking");
                                xmlBooking.SetAttribute("fhir:id", bookingID);
                                xmlBooking.SetAttribute("fhir:CalendarID", slotId);
                                xmlBooking.SetAttribute("fhir:Note", sNote);
                                xmlRoot.AppendChild(xmlBooking);
                            }
                        }
                        // The result is refreshed after each outer Appointment entry, so it holds
                        // every fhir:Booking element appended up to that point.
                        sRes = xmlBookings.InnerXml;
                    }
                }
            }

            // What is logged is the XML result, or an empty string when no appointment was found.
            WriteLogFile(sPath, sServiceName, "", sRes, true);
            return sRes;
        }
        #endregion
    }
}
