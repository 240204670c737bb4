/*
 * Implements ISms by sending a prescription code to a regional SOAP SMS service. Init must run
 * first: it copies the prescription fields and credentials from the parameter map and picks the
 * endpoint through the overridable GetSMS_EndPoint hook. SendSMS turns the phone number into
 * digits with a country prefix, then calls InvioSms. InvioSms builds the SOAP request,
 * authenticates with Basic credentials and turns failures into specific exceptions. Request and
 * response XML come from the static TraceExtension, which is cleared before each call and read by
 * Log after it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.ServiceModel;
using QuavoLio.WsInvioSms;
using TraceExtension;

namespace QuavoLio
{
    internal abstract class AbstractLazioProvider : ISms
    {

        protected string PatientFiscalCode;
        protected string PractitioneFiscalCode;
        protected string PrescriptionDate;
        protected string PrescriptionDescription;
        protected string PrescriptionXml;
        protected string RegionCode;
        protected string Endpoint;
        protected string Username;
        protected string Password;
        protected WebProxy Proxy;

        public void Init(Dictionary<string, string> parameters)
        {
            // This sets the TLS versions for the whole process, not just this client, and must
            // happen before any HTTPS call is made.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

            // The indexer throws KeyNotFoundException if any of these eight keys is missing, so
            // callers must supply all of them, even ones this class never uses.
            PatientFiscalCode = parameters["patientFiscalCode"];
            PractitioneFiscalCode = parameters["practitionerFiscalCode"];
            PrescriptionDate = parameters["prescriptionDate"];
            PrescriptionDescription = parameters["prescriptionDescription"];
            PrescriptionXml = parameters["prescriptionXml"];
            RegionCode = parameters["regionCode"];

            Password = parameters["password"];
            Username = parameters["username"];

            // Subclasses override GetSMS_EndPoint to read a configured URL. A null or empty result
            // falls back to the built-in default URL.
            Endpoint = GetSMS_EndPoint();
            if (string.IsNullOrEmpty(Endpoint))
            {
                Endpoint = "https://service.regione.lazio.it/medbase-ws/ws/invioSMS";
            }
        }

        public virtual String GetSMS_EndPoint()
        {
            return String.Empty;
        }

        public string SendSMS(string phone, string text)
        {

            // Worked cases: "+39 333 1234567" becomes "393331234567" once GetNumbers drops the
            // "+"; "0039 3331234567" loses its leading "00"; "333 1234567" gets "39" prepended.
            // The prefix test runs on the original phone, so leading spaces stop a "+" or "00"
            // from being detected.
            String msisdn = phone.Replace(" ", "");
            if (phone.StartsWith("+") || phone.StartsWith("00"))
            {
                if (msisdn.Substring(0, 2) == "00")
                {
                    msisdn = msisdn.Substring(2);
                }
            }
            else
            {
                msisdn = "39" + msisdn;
            }

            msisdn = GetNumbers(msisdn);

            // The SMS text is passed as the NRE argument, and the prescription type is always F.
            // PrescriptionDate must be exactly yyyy-MM-dd, or ParseExact throws FormatException
            // before any request is built.
            return InvioSms(PatientFiscalCode, DateTime.ParseExact(PrescriptionDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), msisdn, text, tipoPrescrizione.F);
        }

        private static string GetNumbers(string input)
        {
            return new string(input.Where(c => char.IsDigit(c)).ToArray());
        }

        public void SetProxy(WebProxy proxy)
        {
            this.Proxy = proxy;
        }

        public string InvioSms(
            string codiceFiscalePaziente,
            DateTime dataPrescrizione,
            string mobile,
            string NRE,
            tipoPrescrizione tipo)
        {

            try
            {
                InvioNRERichiestaType request = new InvioNRERichiestaType();

                request.codiceFiscale = codiceFiscalePaziente;
                request.dataPrescrizione = dataPrescrizione;
                request.mobile = mobile;
                request.nre = NRE;
                request.tipoPrescrizione = tipo;

                InvioSmsService servizio = new InvioSmsService();
                servizio.Url = this.Endpoint;
                servizio.Proxy = Proxy;
                // The credentials are tied to the endpoint URI under the Basic scheme, and
                // PreAuthenticate sends them on the first request rather than waiting for a
                // challenge.
                NetworkCredential networkCredential = new NetworkCredential(Username, Password);
                Uri uri = new Uri(servizio.Url);
                ICredentials credentials = networkCredential.GetCredential(uri, "Basic");
                servizio.Credentials = credentials;
                servizio.PreAuthenticate = true;


                // Clearing the shared trace state first means Log in the finally block records
                // only this exchange and not XML left over from an earlier call.
                TraceExtension.TraceExtension.ClearAll();

                InvioNRERicevutaType response = servizio.invioNRE(request);

                // A null response gives a null result instead of an exception.
                return response?.descrizioneEsito;

            }
            catch (Exception ex)
            {

                // A 401 HTTP response is turned into an SmsException whose second argument carries
                // user-facing steps for setting the credentials.
                if (ex is WebException && (((WebException)ex).Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized)
                {
                    string error = "Invio NRE per SMS fallito per credenziali errate o mancanti (Errore 401)." + Environment.NewLine +
                                 "Per inviare l'NRE per SMS procedere come segue:" + Environment.NewLine +
                                 "1. verificare le credenziali di accesso su Salute Lazio e inserire in Scambio dati -> Integrazione Lazio -> Strumenti -> Opzioni -> Imposta credenziali LAZIO" + Environment.NewLine +
                                 "2. selezionare la prescrizione in Gestione Studio e cliccare sull’icona SMS";

                    throw new SmsException(ex.Message, error);
                }

                // A wrapped SOAP fault is rethrown on its own so callers see the fault directly.
                // Any other inner exception is also unwrapped, and only a bare exception is
                // rethrown unchanged.
                if (ex.InnerException is FaultException)
                {
                    FaultException fe = (FaultException)ex.InnerException;
                    LogError(fe.Message);
                    throw fe;
                }
                else if (ex.InnerException != null)
                {
                    LogError(ex.InnerException.Message);
                    throw ex.InnerException;
                }
                else
                {
                    LogError(ex.Message);
                    throw;
                }
            }
            finally
            {
                // This runs on success and on every failure path, including the 401 path, which
                // does not call LogError.
                Log();
            }


        }

        private static void LogError(String response)
        {
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(response, "SMS", "LAZIO_SMS", ".xml", false);
        }
        /// <summary>
        /// Any failure while logging is swallowed, including a missing trace request, so logging
        /// never replaces the result or exception of InvioSms.
        /// </summary>
        private static void Log()
        {
            try
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "SMS", "LAZIO_SMS", ".xml", false);
                if (TraceExtension.TraceExtension.XmlResponse != null)
                {
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "SMS", "LAZIO_SMS", ".xml", false);
                }
            }
            catch (Exception) { }
        }

    }
}
