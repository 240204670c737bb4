// Added: the plug-in class that PianiTerapeuticiCom (030) loads for region "150"
// (Assembly.LoadFrom("PianiTerapeutici_Galvevia.dll").GetType("PianiTerapeutici_Galvevia.PianiTerapeutici_Galvevia"))
// and calls by name: InviaPiano, ElencoPT, VisualizzaPT, AnnullaPT, InterrompiPT. It is missing from
// the part; it is written from 030's calls and this part's request/response classes: the host
// program's plan XML (PianoTerapeuticoNota97/Nota100/NotaPaxl) goes to the regional plan service as
// JSON, and the replies come back in the XML shape the MELSARIX rules of 030 give.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Beans;
using DAO.Millewin;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PianiTerapeuticiCom;

namespace PianiTerapeutici_Galvevia
{
    public class PianiTerapeutici_Galvevia : IServiceManager
    {
        private string _username = string.Empty;
        private string _password = string.Empty;

        public XmlDocument InviaPiano(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string tipoPiano, string protocollo, string tipoScheda, string xmlData, string xmlDatiAggiuntivi, out bool lockCredenziali)
        {
            lockCredenziali = false;
            SetCredentials(utente);

            object request = BuildInvioRequest(utente, paziente, tipoPiano, protocollo, xmlData);
            InserimentoPTResponse response = Send<InserimentoPTResponse>("PT_invia", request, ref lockCredenziali);

            Append(xdResponseMw.DocumentElement, "numProtocollo", response.numProtocollo);
            if (!string.IsNullOrEmpty(response.pdf))
                Append(xdResponseMw.DocumentElement, "pdf", response.pdf);
            if (response.comunicazione != null)
                AppendComunicazioni(xdResponseMw, new[] { response.comunicazione });
            if (response.esito != null && !string.IsNullOrEmpty(response.esito.esito))
                AppendErrori(xdResponseMw, response.esito);
            return xdResponseMw;
        }

        public XmlDocument ElencoPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string tipoPiano, string listaPiani, DateTime? dataDa, DateTime? dataA, out bool lockCredenziali)
        {
            lockCredenziali = false;
            SetCredentials(utente);

            ElencoRequest request = new ElencoRequest
            {
                argomento = tipoPiano.Equals("97") ? "FANV" : tipoPiano,
                cfMedico = utente.CodiceFiscale,
                codAslAo = utente.CodiceAsl,
                codStruttura = string.Empty,
                codSpecializzazione = PianiTerapeutici.GetSpecializzazione(utente),
                cfAssistito = paziente.CodiceFiscale,
                listaPiani = listaPiani,
            };
            // As for the national service, the period is sent only for list type "P", as yyyyMMdd.
            if (listaPiani.ToUpper().Equals("P"))
            {
                request.dataInizioPeriodo = dataDa.Value.ToString("yyyyMMdd");
                request.dataFinePeriodo = dataA.Value.ToString("yyyyMMdd");
            }

            ElencoResponse response = Send<ElencoResponse>("PT_elenco", request, ref lockCredenziali);
            if (response.listaProtocolli != null && response.listaProtocolli.Count > 0)
            {
                XmlElement protocolli = xdResponseMw.CreateElement("ElencoProtocolli");
                foreach (ListaProtocolli protocollo in response.listaProtocolli)
                {
                    XmlElement piano = xdResponseMw.CreateElement("PianoTerapeutico");
                    foreach (PropertyInfo prop in typeof(ListaProtocolli).GetProperties())
                        Append(piano, prop.Name, prop.GetValue(protocollo)?.ToString() ?? string.Empty);
                    protocolli.AppendChild(piano);
                }
                xdResponseMw.DocumentElement.AppendChild(protocolli);
            }
            return xdResponseMw;
        }

        public XmlDocument VisualizzaPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali)
        {
            lockCredenziali = false;
            SetCredentials(utente);

            VisualizzaPrimaSchedaRequest request = new VisualizzaPrimaSchedaRequest
            {
                cfMedico = utente.CodiceFiscale,
                codAslAo = utente.CodiceAsl,
                codStruttura = string.Empty,
                codSpecializzazione = PianiTerapeutici.GetSpecializzazione(utente),
                cfAssistito = paziente.CodiceFiscale,
                numProtocollo = protocollo,
            };
            // The form comes back in the shape of its kind (Nota 97, Nota 99, Nota 100, Paxlovid,
            // first form or follow-up); every field but the PDF goes under PianoTerapeutico.
            JObject response = Send<JObject>("PT_visualizza", request, ref lockCredenziali);
            XmlElement piano = xdResponseMw.CreateElement("PianoTerapeutico");
            Append(piano, "numProtocollo", protocollo);
            foreach (JProperty field in response.Properties().Where(p => p.Name != "pdf"))
                Append(piano, field.Name, field.Value.Type == JTokenType.Object || field.Value.Type == JTokenType.Array ? field.Value.ToString(Newtonsoft.Json.Formatting.None) : field.Value.ToString());
            xdResponseMw.DocumentElement.AppendChild(piano);
            string pdf = (string)response["pdf"];
            if (!string.IsNullOrEmpty(pdf))
                Append(xdResponseMw.DocumentElement, "pdf", pdf);
            return xdResponseMw;
        }

        public XmlDocument AnnullaPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali)
        {
            lockCredenziali = false;
            SetCredentials(utente);

            VisualizzaPrimaSchedaRequest request = new VisualizzaPrimaSchedaRequest
            {
                cfMedico = utente.CodiceFiscale,
                codAslAo = utente.CodiceAsl,
                codStruttura = string.Empty,
                codSpecializzazione = PianiTerapeutici.GetSpecializzazione(utente),
                cfAssistito = paziente.CodiceFiscale,
                numProtocollo = protocollo,
            };
            AnnullaPTResponse response = Send<AnnullaPTResponse>("PT_annulla", request, ref lockCredenziali);
            AppendComunicazioni(xdResponseMw, new[] { new Comunicazione { codice = response.protocolloTransazione, messaggio = "Piano " + protocollo + " annullato" } });
            return xdResponseMw;
        }

        /// <summary>The regional service has no interruption (its cancellation takes no option, unlike the
        /// national one): the host gets the refusal as an error of the service, and nothing is sent.</summary>
        public XmlDocument InterrompiPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali)
        {
            lockCredenziali = false;
            AppendErrori(xdResponseMw, new Esito { codEsito = string.Empty, esito = "Il servizio regionale non prevede l'interruzione del piano " + protocollo + ": il piano si può solo annullare", tipoErrore = "E" });
            return xdResponseMw;
        }

        private void SetCredentials(IUser utente)
        {
            // 030 locks the "sogei" credentials when this plug-in reports an authentication failure.
            System.Security.Cryptography.X509Certificates.X509Certificate2 cert;
            Credenziali creds = EncryptedCredentialsWrapper.GetCredenziali("sogei", false, string.Empty, utente, out cert, "_uid", false);
            _username = creds.Username;
            _password = creds.Password;
            if (string.IsNullOrEmpty(_username))
                throw new Exception("Credenziali non inserite!");
            if (_password == "_BLOCKED")
                throw new Exception("Le credenziali dell'utente non sono valide.");
        }

        /// <summary>
        /// The request object for the plan XML: its root names the note (97, 100, Paxlovid) and the
        /// form present in it names first evaluation or follow-up.
        /// </summary>
        private object BuildInvioRequest(IUser utente, IPaziente paziente, string tipoPiano, string protocollo, string xmlData)
        {
            BaseRequest baseRequest = new BaseRequest
            {
                argomento = tipoPiano.Equals("97") ? "FANV" : tipoPiano,
                cfAssistito = paziente.CodiceFiscale,
                cfMedico = utente.CodiceFiscale,
                codAslAo = utente.CodiceAsl,
                codSpecializzazione = PianiTerapeutici.GetSpecializzazione(utente),
                codStruttura = string.Empty,
            };
            ResidenzaPaziente residenza = new ResidenzaPaziente
            {
                indirizzo = paziente.Residenza?.Via,
                cap = paziente.Residenza?.Cap,
                comune = paziente.Residenza?.Comune?.Nome,
                siglaProvincia = paziente.Residenza?.Provincia,
            };

            XmlDocument plan = new XmlDocument();
            plan.LoadXml(xmlData);
            switch (plan.DocumentElement.Name)
            {
                case "PianoTerapeuticoNota97":
                    PianoTerapeuticoNota97 nota97 = Read<PianoTerapeuticoNota97>(xmlData);
                    if (nota97.SchedaValutazioneNota97 != null)
                        return new ValutazioneNota97Request { baseRequest = baseRequest, numProtocollo = protocollo, valutazioneNota97 = Copy<ValutazioneNota97>(nota97.SchedaValutazioneNota97, residenza) };
                    return new FollowUpNota97Request { baseRequest = baseRequest, followUpNota97 = Copy<FollowUpNota97>(nota97.SchedaFollowUpNota97, residenza) };
                case "PianoTerapeuticoNota100":
                    if (plan.DocumentElement["schedaValutazioneNota100"] != null)
                        return new ValutazioneNota100Request { baseRequest = baseRequest, valutazioneNota100 = Copy<ValutazioneNota100>(Read<PianoTerapeuticoNota100>(xmlData).SchedaValutazioneNota100, residenza) };
                    return new FollowUpNota100Request { baseRequest = baseRequest, followUpNota100 = Copy<FollowUpNota100>(Read<FollowupPianoTerapeuticoNota100>(xmlData).SchedaFollowUpNota100, residenza) };
                case "PianoTerapeuticoNotaPaxl":
                    PianoTerapeuticoNotaPaxl paxl = Read<PianoTerapeuticoNotaPaxl>(xmlData);
                    if (paxl.SchedaValutazioneNotaPaxl != null)
                        return new ValutazionePaxlovidRequest { baseRequest = baseRequest, valutazionePaxlovid = Copy<ValutazionePaxlovid>(paxl.SchedaValutazioneNotaPaxl, residenza) };
                    return new FollowUpPaxlovidRequest { baseRequest = baseRequest, followUpPaxlovid = Copy<FollowUpPaxlovid>(paxl.SchedaFollowUpNotaPaxl, residenza) };
                default:
                    throw new Exception("Tipo di piano terapeutico non gestito: " + plan.DocumentElement.Name);
            }
        }

        private static T Read<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        /// <summary>
        /// Fills the request's form from the host form by field name (the XML element name of the
        /// host form's property); lists are the host's '|'-separated values, and the residence is
        /// the patient's.
        /// </summary>
        private static T Copy<T>(object scheda, ResidenzaPaziente residenza) where T : new()
        {
            T target = new T();
            Dictionary<string, PropertyInfo> source = scheda.GetType().GetProperties()
                .ToDictionary(p => (p.GetCustomAttribute<XmlElementAttribute>()?.ElementName ?? p.Name).ToLowerInvariant());
            foreach (PropertyInfo prop in typeof(T).GetProperties())
            {
                if (prop.PropertyType == typeof(ResidenzaPaziente)) { prop.SetValue(target, residenza); continue; }
                if (!source.TryGetValue(prop.Name.ToLowerInvariant(), out PropertyInfo from)) continue;
                object value = from.GetValue(scheda);
                if (value == null) continue;
                if (prop.PropertyType == typeof(string)) prop.SetValue(target, value.ToString());
                else if (prop.PropertyType == typeof(int)) { if (int.TryParse(value.ToString(), out int number)) prop.SetValue(target, number); }
                else if (prop.PropertyType == typeof(List<string>)) prop.SetValue(target, value.ToString().Split('|').Where(s => s.Length > 0).ToList());
                else if (prop.PropertyType == typeof(List<Farmaci>) && value is FarmaciNota100 farmaci)
                    prop.SetValue(target, (farmaci.Farmaco ?? new List<Farmaco>()).Select(f => new Farmaci { principioAttivo = f.PrincipioAttivo, posologia = f.Posologia, valorePosologia = f.ValorePosologia }).ToList());
            }
            return target;
        }

        /// <summary>
        /// Posts the request as JSON to the address of the setting mw_gate\settingName. A refused
        /// login (401) asks 030 to lock the credentials; any other error carries the message of
        /// the service's apierror.
        /// </summary>
        private T Send<T>(string settingName, object request, ref bool lockCredenziali)
        {
            string url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", settingName, "150");
            if (string.IsNullOrEmpty(url))
                throw new Exception("Indirizzo del servizio piani terapeutici non configurato: " + settingName);

            string body = JsonConvert.SerializeObject(request);
            ManagerProxy.getInstance().DebugLogManager.LogRequest(body, "Galvevia", settingName, ".json", false);

            HttpWebRequest http = (HttpWebRequest)WebRequest.Create(url);
            http.Method = "POST";
            http.ContentType = "application/json";
            http.Accept = "application/json";
            http.Timeout = 30000;
            if (PianiTerapeutici.Proxy != null)
                http.Proxy = PianiTerapeutici.Proxy;
            http.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(_username + ":" + _password)));
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            using (Stream stream = http.GetRequestStream())
                stream.Write(bytes, 0, bytes.Length);

            string answer;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)http.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    answer = reader.ReadToEnd();
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse error)
            {
                using (StreamReader reader = new StreamReader(error.GetResponseStream(), Encoding.UTF8))
                    answer = reader.ReadToEnd();
                ManagerProxy.getInstance().DebugLogManager.LogResponse(answer, "Galvevia", settingName, ".json", false);
                if (error.StatusCode == HttpStatusCode.Unauthorized)
                    lockCredenziali = true;
                ApiErrorResponse apiError = null;
                try { apiError = JsonConvert.DeserializeObject<ApiErrorResponse>(answer); } catch (JsonException) { }
                throw new Exception(apiError?.apierror?.message ?? ex.Message);
            }
            ManagerProxy.getInstance().DebugLogManager.LogResponse(answer, "Galvevia", settingName, ".json", false);
            return JsonConvert.DeserializeObject<T>(answer);
        }

        private static void Append(XmlElement parent, string name, string value)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            element.InnerText = value ?? string.Empty;
            parent.AppendChild(element);
        }

        private static void AppendComunicazioni(XmlDocument doc, IEnumerable<Comunicazione> comunicazioni)
        {
            XmlElement elenco = doc.CreateElement("ElencoComunicazioni");
            foreach (Comunicazione c in comunicazioni)
            {
                XmlElement comunicazione = doc.CreateElement("Comunicazione");
                Append(comunicazione, "codice", c.codice);
                Append(comunicazione, "messaggio", c.messaggio);
                elenco.AppendChild(comunicazione);
            }
            doc.DocumentElement.AppendChild(elenco);
        }

        private static void AppendErrori(XmlDocument doc, Esito esito)
        {
            XmlElement elenco = doc.CreateElement("ElencoErrori");
            XmlElement errore = doc.CreateElement("ErroreSac");
            Append(errore, "codEsito", esito.codEsito);
            Append(errore, "esito", esito.esito);
            Append(errore, "tipoErrore", esito.tipoErrore);
            elenco.AppendChild(errore);
            doc.DocumentElement.AppendChild(elenco);
        }
    }
}
