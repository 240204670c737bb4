using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using Eu.Teltaza.MilleCommons.Beans;
using ICredentials = Eu.Teltaza.MilleCommons.Beans.ICredentials;

namespace Eu.Teltaza.MillePatients
{
    /// <summary>
    /// The MELSARIX (national SAC) patient lists: the doctor's patients (ElencoAssistiti, the
    /// auxiliary service SAR_Lazio's ListaAssistitiMedico calls) and the patients exempt for income
    /// (ListaEsentiReddito, as LACN's PazientiPerRedditoManager calls it). SOAP with Basic
    /// authentication; the DTOs' own elements carry no namespace, dates are dd/MM/yyyy.
    /// </summary>
    public class MelsarixPatientsHandler : PatientsHandler
    {
        private const string ElencoAssistitiUrl = "https://mirsac2.sanita.finanze.it/MediciInReteAuxServicesWeb/services/ElencoAssistiti";
        private const string ListaEsentiRedditoUrl = "https://mirservice.sanita.finanze.it/ListaEsentiRedditoWeb/services/ListaEsentiReddito";
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace ElencoAssistitiNs = "http://elencoassistiti.ejb.auxservices.mir.sanita.finanze.it";
        private static readonly XNamespace EjbsNs = "http://ejbs";

        /// <summary>The doctor (the practitioner's fiscal code, else the SAC user name) and the region and ASL the list is asked for.</summary>
        public override List<PatientFull> GetPatientList(Practitioner practitioner, ICredentials cred, X509Certificate2 authCert, int timeout, string forcedEndpoint, string forcedResponseForDebug, string tokenSAML)
        {
            var request = new XElement(ElencoAssistitiNs + "visualizzaElencoAssistiti",
                new XElement("elencoAssistitiDTO", new XElement("pinCodeIn", cred.Pincode), new XElement("codFiscMed", practitioner.CodiceFiscale ?? cred.Username),
                    new XElement("codRegMedIn", practitioner.CodiceRegione), new XElement("codAslMedIn", practitioner.CodiceAsl)));
            var answer = Call(forcedEndpoint, ElencoAssistitiUrl, "visualizzaElencoAssistiti", request, cred, timeout, forcedResponseForDebug, "GetElencoAssistiti")
                .Descendants("visualizzaElencoAssistitiReturn").Single();
            if ((string)answer.Element("isOperazioneValida") != "true")
                throw new Exception(string.Join(Environment.NewLine, answer.Descendants("descrizioneMessaggio").Select(m => m.Value)));
            return answer.Elements("elencoAssistiti").Elements().Select(a => new PatientFull
            {
                AssistitoSsn = "true",
                CodiceFiscale = Text(a, "codiceFiscale"),
                Cognome = Text(a, "cognome"),
                Nome = Text(a, "nome"),
                CodiceSanitario = Text(a, "codiceAssistito"),
                Sesso = Text(a, "sesso") == "M" ? Sesso.M : Text(a, "sesso") == "F" ? Sesso.F : (Sesso?)null,
                NascitaData = Date(a, "dataNascita"),
                NascitaComune = new Comune { Nome = Text(a, "comuneNascita"), Provincia = Text(a, "provinciaNascita") },
                DecessoData = Date(a, "dataDecesso"),
                Residenza = new Indirizzo
                {
                    Comune = new Comune { Nome = Text(a, "comuneResidenza"), CodiceIstat = Text(a, "codiceComuneResidenza"), Cap = Text(a, "capResidenza"), Provincia = Text(a, "provinciaResidenza") },
                    Via = Text(a, "indirizzoResidenza"), Cap = Text(a, "capResidenza"), Provincia = Text(a, "provinciaResidenza")
                },
                AslAppartenenza = new Asl { Codice = Text(a, "codiceAslResidenzaAsl"), CodiceRegione = Text(a, "codiceRegioneResidenzaAsl") },
                AslAssistenza = new Asl { Codice = Text(a, "codiceAslAssistenza"), CodiceRegione = Text(a, "codiceRegioneAssistenza") },
                DataSceltaMMG = Date(a, "dataAssociazioneMedico"),
                DataRevocaMMG = Date(a, "dataDissociazioneMedico"),
                DataFineAssistenzaSSN = Date(a, "dataFineValiditaSSN"),
            }).ToList();
        }

        /// <summary>The doctor's patients exempt for income, one row per exemption (the user names the doctor).</summary>
        public override List<ExemptionOnPatient> GetExemptionList(Practitioner practitioner, ICredentials cred, X509Certificate2 authCert, int timeout, string forcedEndpoint, string forcedResponseForDebug, string tokenSAML)
        {
            var answer = Call(forcedEndpoint, ListaEsentiRedditoUrl, "listaEsentiPerReddito", new XElement(EjbsNs + "listaEsentiPerReddito"), cred, timeout, forcedResponseForDebug, "GetListaEsentiReddito")
                .Descendants("listaEsentiPerRedditoReturn").Single();
            // As LACN reads it: "7099" is the code of a list given.
            if (Text(answer, "codiceErrore") != "7099")
                throw new Exception("[" + Text(answer, "codiceErrore") + "] " + Text(answer, "descrizioneErrore"));
            return answer.Elements("assistitiEsenti").Elements().Select(e => new ExemptionOnPatient
            {
                Codice_nazionale_esenzione = Text(e, "codiceEsenzione")?.TrimEnd(),
                Data_inizio_esenzione = Date(e, "dataDa"),
                Data_scadenza_esenzione = Date(e, "dataA"),
                Patient = new PatientFull
                {
                    CodiceFiscale = Text(e, "codiceFiscaleAss"), Cognome = Text(e, "cognome"), Nome = Text(e, "nome"),
                    AslAppartenenza = new Asl { Codice = Text(e, "codiceAsl"), CodiceRegione = Text(e, "codiceRegione") }
                }
            }).ToList();
        }

        private XDocument Call(string forcedEndpoint, string defaultUrl, string action, XElement body, ICredentials cred, int timeout, string forcedResponseForDebug, string service)
        {
            string envelope = new XElement(Soap + "Envelope", new XElement(Soap + "Body", body)).ToString(SaveOptions.DisableFormatting);
            DelegateLogFileFunction?.Invoke(envelope, "request/" + service.GetRequestFilename(".xml"), true);
            string response = forcedResponseForDebug;
            if (string.IsNullOrEmpty(response))
            {
                var http = (HttpWebRequest)WebRequest.Create(string.IsNullOrEmpty(forcedEndpoint) ? defaultUrl : forcedEndpoint);
                http.Method = "POST";
                http.ContentType = "text/xml; charset=utf-8";
                http.Headers["SOAPAction"] = action;
                http.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(cred.Username + ":" + cred.Password));
                http.Timeout = timeout > 0 ? timeout : 240000;
                byte[] bytes = Encoding.UTF8.GetBytes(envelope);
                using (var stream = http.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
                using (var reader = new StreamReader(http.GetResponse().GetResponseStream(), Encoding.UTF8))
                    response = reader.ReadToEnd();
            }
            DelegateLogFileFunction?.Invoke(response, "response/" + service.GetResponseFilename(".xml"), true);
            return XDocument.Parse(response);
        }

        private static string Text(XElement parent, string name)
        {
            string value = (string)parent.Element(name);
            return string.IsNullOrEmpty(value) ? null : value;
        }

        private static DateTime? Date(XElement parent, string name)
        {
            DateTime date;
            return DateTime.TryParseExact(Text(parent, name), new[] { "dd/MM/yyyy", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : (DateTime?)null;
        }
    }
}
