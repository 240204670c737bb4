/*
 * Exchanges patient and care-plan messages with the HEMA service over HTTP with basic
 * authentication, translating between its XML message envelopes and FHIR resources. Pulling
 * notifications fetches a Messages envelope, base64-decodes the blob of each message, picks a
 * parser by the blob's root element name and fills a Bundle with CarePlan, Appointment,
 * RequestGroup and ProcedureRequest entries. Read then looks resources up in that Bundle by the
 * ids those references carry. Sending a patient goes the other way: the patient is loaded from the
 * local database, serialized as a SchedaAssistito, base64-encoded and posted inside an XML
 * envelope. Requests and responses are written to the debug log under the HEMA tag.
 */
namespace PCS
{
    using Hl7.Fhir.Model;
    using HemaParser.Entities;
    using MilleBridge.Adapter;
    using MilleBridge.Adapter.Interface;
    using RestSharp;
    using RestSharp.Authenticators;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using Utility;

    public class HemaProxy : IServiceProxy
    {

        /// <summary>
        /// Built once per instance from the Mille database connection string; the explicit
        /// IServiceProxy.SendPatient uses it to load the patient record.
        /// </summary>
        private readonly DBConnectionParams _connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());

        public HemaProxy(string username, string password, string codiceFiscaleMedico)
        {
            Username = username;
            // The password is stored as given and passed through Deda32W0.rrs_pwd_decrypt on every
            // request, so callers must supply it in the form that method accepts.
            Password = password;
        }

        public string Username { get; }
        public string Password { get; }
        public void OpenBrowserContext(string documento)
        {

        }

        /// <summary>
        /// Resolves a reference produced by ReadNotifications against the Bundle it returned; a
        /// null bundle yields null.
        /// </summary>
        public TResource Read<TResource>(string location, Bundle bundle) where TResource : Resource
        {
            if (bundle == null)
                return null;
            // Strips the type prefix, so with TResource as Appointment the location
            // "Appointment/P1" becomes the id "P1". Replace removes every occurrence, not just a
            // leading one.
            var id = location.Replace(typeof(TResource).Name + "/", "");
            // Expects an entry with that id to exist, since the result of Find is dereferenced
            // directly.
            return (TResource)bundle.Entry.Find(en => en.Resource.Id == id).Resource;
        }
        public Bundle ReadNotifications(string parameters)
        {
            var client = new RestClient();
            client.BaseUrl = new Uri("http://pcs-hema-test.example");
            client.Authenticator = new HttpBasicAuthenticator(Username, Deda32W0.rrs_pwd_decrypt(Password));
            var request = new RestRequest();
            request.Resource = "/practitioner/pull";
            request.Method = Method.GET;
            // The request is sent before anything is logged, so the log entry records the URL
            // after the fact.
            var response = client.Execute(request);

            XmlSerializer serializer = new XmlSerializer(typeof(Messages));

            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest("GET "+ client.BaseUrl.AbsoluteUri+request.Resource, "HEMA", "PULL", ".xml");
            Messages result;
            var content = response.Content;
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(content, "HEMA", "PULL", ".xml");
            // The UTF-8 preamble decodes to the single character U+FEFF; if the response text
            // begins with it, it is removed so the XmlSerializer starts at the XML itself.
            var bom = Encoding.UTF8.GetString(Encoding.UTF8.GetPreamble());
            if (content.StartsWith(bom))
            {
                content = content.Remove(0, bom.Length);
            }
            using (TextReader reader = new StringReader(content))
            {
                result = (Messages)serializer.Deserialize(reader);
            }
            var bundle = new Bundle();
            // An envelope with no messages gives an empty Bundle rather than null.
            if (result.Message == null || result.Message.Length <= 0)
                return bundle;
            foreach (var message in result.Message)
            {
                // One CarePlan is created per message and always added at the end of the loop,
                // whatever the blob type; only its intent and activities depend on the branch
                // taken.
                CarePlan carePlan = new CarePlan();

                var blob = DecodeBlob(message.Blob64);
                // The blob type is the name of its root element, as read by DecodeBlob.
                if (blob.Type == "ARRUOL_REQUEST")
                {
                    XmlSerializer serializerBlob = new XmlSerializer(typeof(ARRUOL_REQUEST));
                    ARRUOL_REQUEST resultBlob;
                    using (TextReader reader = new StringReader(blob.Content))
                    {
                        resultBlob = (ARRUOL_REQUEST)serializerBlob.Deserialize(reader);
                    }
                    // The activity reference "Appointment/{N_PROTOCOLLO}" matches the Id given to
                    // the Appointment entry below, so Read<Appointment> can resolve it from this
                    // Bundle.
                    carePlan.Activity.Add(new CarePlan.ActivityComponent() { Reference = new ResourceReference(string.Format("Appointment/{0}", resultBlob.AnagraficaAssistito.N_PROTOCOLLO)) });
                    carePlan.Intent = CarePlan.CarePlanIntent.Plan;
                    var requestAppointment = new Appointment();
                    requestAppointment.Id = resultBlob.AnagraficaAssistito.N_PROTOCOLLO;
                    requestAppointment.Identifier.Add( new Identifier() { System = "http://PCS", Value = resultBlob.AnagraficaAssistito.N_PROTOCOLLO});
                    bundle.Entry.Add(new Bundle.EntryComponent() { Resource = requestAppointment, FullUrl = $"http://www.millewin.pcs/Appointment/{resultBlob.AnagraficaAssistito.N_PROTOCOLLO}" });
                }
                if (blob.Type == "PRESCRIZIONI_REQUEST")
                {
                    XmlSerializer serializerBlob = new XmlSerializer(typeof(PRESCRIZIONI_REQUEST));
                    PRESCRIZIONI_REQUEST resultBlob;
                    using (TextReader reader = new StringReader(blob.Content))
                    {
                        resultBlob = (PRESCRIZIONI_REQUEST)serializerBlob.Deserialize(reader);
                    }
                    // A prescription request references both the appointment and a RequestGroup;
                    // only the first Prestazione's RIF_PAI is used as the group id and the
                    // CarePlan id, so at least one Prestazione is required.
                    carePlan.Activity.Add(new CarePlan.ActivityComponent() { Reference = new ResourceReference(string.Format("Appointment/{0}", resultBlob.AnagraficaAssistito.N_PROTOCOLLO)) });
                    carePlan.Activity.Add(new CarePlan.ActivityComponent() { Reference = new ResourceReference(string.Format("RequestGroup/{0}", resultBlob.AnagraficaAssistito.Prestazione[0].RIF_PAI)) });
                    carePlan.Intent = CarePlan.CarePlanIntent.Order;
                    carePlan.Id = resultBlob.AnagraficaAssistito.Prestazione[0].RIF_PAI;
                    var requestGroup = new RequestGroup();
                    requestGroup.Id = resultBlob.AnagraficaAssistito.Prestazione[0].RIF_PAI;
                    requestGroup.Status = RequestStatus.Active;
                    requestGroup.Intent = RequestIntent.Order;
                    requestGroup.Subject = new ResourceReference();
                    // The patient is referenced by the message's fiscal code.
                    requestGroup.Subject.Reference = $"Patient/{message.CodFiscale}";
                    foreach (var prestazione in resultBlob.AnagraficaAssistito.Prestazione)
                    {
                        // Every action is stamped with the current local time, and its resource
                        // reference is the RIF_CM_PRESTAZIONE that also becomes the
                        // ProcedureRequest Id, linking the two entries.
                        requestGroup.Action.Add(new RequestGroup.ActionComponent() { Timing = new FhirDateTime(DateTime.Now), Resource = new ResourceReference(prestazione.RIF_CM_PRESTAZIONE) });

                        ProcedureRequest requestProcedure = new ProcedureRequest();
                        requestProcedure.Id = prestazione.RIF_CM_PRESTAZIONE;
                        // The code is the regional code prefixed with its own first two
                        // characters, so "AB123" becomes "ABAB123"; codes shorter than two
                        // characters make Substring throw.
                        requestProcedure.Code = new CodeableConcept() { Coding = new List<Coding>() { new Coding() { Code = prestazione.COD_PREST_REG.Substring(0,2) + prestazione.COD_PREST_REG, Display = "" } } };
                        // DATA_PREVISTA must be exactly a four-digit year, month and day separated
                        // by hyphens, otherwise ParseExact throws FormatException.
                        DateTime date = DateTime.ParseExact(prestazione.DATA_PREVISTA, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                        requestProcedure.Occurrence = new FhirDateTime(date);
                        bundle.Entry.Add(new Bundle.EntryComponent() { Resource = requestProcedure });
                    }
                    // The RequestGroup is added after all its ProcedureRequests.
                    bundle.Entry.Add(new Bundle.EntryComponent() { Resource = requestGroup });
                }
                carePlan.Subject = new ResourceReference() { Reference = $"Patient/{message.CodFiscale}" };
                bundle.Entry.Add(new Bundle.EntryComponent() { Resource = carePlan });
            }
            return bundle;
        }

        

        public Bundle Search<TResource>(string[] criteria)
        {
            return null;
        }

        public void SendPatient()
        {
            throw new NotImplementedException();
        }

        public void SendPatient(string patientId)
        {
        }

        public string Subscribe(JSON.Subscribe subscribe, string senderId)
        {
            return "{  \"result\": true, }";
        }

        public TResource Update<TResource>(TResource resource) where TResource : Resource
        {
            return null;
        }

        /// <summary>
        /// Returns the decoded XML text together with the name of its root element, which
        /// ReadNotifications uses to choose the deserializer.
        /// </summary>
        private Blob DecodeBlob(string blob64)
        {
            if (string.IsNullOrEmpty(blob64))
                return null;
            blob64 = blob64.TrimEnd();
            // Restores missing base64 padding by rounding the length up to a multiple of four: a
            // 10-character string becomes 4 * (13 / 4) = 12 characters, gaining two '=' signs. An
            // already aligned length is unchanged.
            blob64 = blob64.PadRight(4 * ((blob64.Length + 3) / 4), '=');
            var data = GenericUtils.base64Decode(blob64);
            var stringData = Encoding.UTF8.GetString(data);
            var dataBlob = new Blob() { Content = stringData };
            using (TextReader reader = new StringReader(stringData))
            {
                using (XmlReader xmlReader = XmlReader.Create(reader))
                {
                    // MoveToContent skips the XML declaration, whitespace and comments, so Name is
                    // the root element's name.
                    xmlReader.MoveToContent();
                    dataBlob.Type = xmlReader.Name;
                }
            }
            return dataBlob;
        }

        /// <summary>
        /// This explicit interface implementation is reached only when called through
        /// IServiceProxy; a call on a HemaProxy-typed variable binds to the public void
        /// SendPatient(string) overload instead.
        /// </summary>
        bool IServiceProxy.SendPatient(string patientId)
        {
            var pazienteAdapter = new PazienteAdapter(_connectionParams);
            Beans.IPaziente patient = pazienteAdapter.GetPatientFromId(patientId);
            var anag = new anagrafica();
            anag.Cognome = patient.Cognome;
            anag.Nome = patient.Nome;
            // Male maps to 1; any other value maps to 0.
            anag.Sesso = patient.Sesso == Eu.Teltaza.MilleCommons.Beans.Sesso.Maschio ? (sbyte)1 : (sbyte)0;
            anag.CapResidenza = patient.Residenza.Cap;
            anag.IndirizzoResidenza = patient.Residenza.Via;
            anag.ComuneResidenza = patient.Residenza.Comune.Nome;
            anag.SiglaProvinciaResidenza = patient.Residenza.Provincia;

            var sAssistito = new SchedaAssistito();

            sAssistito.ID = new id();
            sAssistito.ID.CodiceFiscaleAssistito = patient.CodiceFiscale;
            sAssistito.ID.CodiceFiscaleMedico = patient.CFTitolare;
            // Both the ASL code and the region code must be numeric strings that fit a 16-bit
            // integer, otherwise Convert.ToInt16 throws.
            sAssistito.ID.trxCodAslAssistito = Convert.ToInt16(patient.Assistenza.Codice);
            sAssistito.ID.trxCodRegioneAssistito = Convert.ToInt16(patient.Assistenza.CodiceRegione);
            sAssistito.Anagrafica = anag;
            XmlSerializer serializer = new XmlSerializer(typeof(SchedaAssistito));
            string output = "";
            using (StringWriter writer = new StringWriter())
            {
                using (XmlWriter wr = XmlWriter.Create(writer))
                {
                    serializer.Serialize(wr, sAssistito);
                    output = writer.ToString();
                }
            }

            // The serialized SchedaAssistito travels as base64 of its UTF-8 bytes, the same
            // encoding DecodeBlob reverses on the pull side.
            var blob64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(output));
            var messaggi = new Messages();
            var messageArray = new List<Message>();
            messageArray.Add(new Message() { Blob64 = blob64, CodFiscale = patient.CodiceFiscale, Holder = patient.CFTitolare, Nome = patient.Nome, Cognome = patient.Cognome });
            messaggi.Message = messageArray.ToArray();
            string namespaces = "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"";
            // The envelope is written as a literal string with the patient fields and the blob
            // interpolated directly; the xsi and xsd namespace declarations sit on the message
            // element.
            var xml = $@"<pdtaMessaggi>
	                            <pdtaMessaggio {namespaces}>
		                            <pdtaNome>{patient.Nome}</pdtaNome>
		                            <pdtaCognome>{patient.Cognome}</pdtaCognome>
		                            <pdtaCodFiscale>{ patient.CodiceFiscale}</pdtaCodFiscale>
		                            <pdtaHolder>{patient.CFTitolare}</pdtaHolder>
		                            <pdtaBlob>{blob64}
		                            </pdtaBlob>
	                            </pdtaMessaggio>
                            </pdtaMessaggi>";


            var client = new RestClient();
            client.BaseUrl = new Uri("http://pcs-hema-test.example");
            client.Authenticator = new HttpBasicAuthenticator(Username, Deda32W0.rrs_pwd_decrypt(Password));
            var request = new RestRequest();
            request.Resource = "/practitioner/Push";
            request.Method = Method.POST;
            // The envelope is sent as the raw request body with content type text/xml.
            request.AddParameter("text/xml", xml, ParameterType.RequestBody);
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(xml, "HEMA", "SendPatient", ".xml");
            var response = client.Execute(request);
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse($"{response.StatusCode.ToString()}\r\n{response.ErrorMessage}", "HEMA", "SendPatient", ".xml");
            // Success requires both a completed transport and a 2xx status; a network failure or
            // any other status returns false rather than throwing.
            return response.ResponseStatus == ResponseStatus.Completed && (int)response.StatusCode >= 200 && (int)response.StatusCode < 300;
        }
    }
}
