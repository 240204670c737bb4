/*
 * Builds a Lumir publish message and sends it to the PublishEventService web service.
 * CreaMessaggio fills the sender header and an event carrying a generated contact id, then calls
 * CreaCda2, which stamps that same id into the referral XML and turns it into a CDA attachment
 * through an XSLT template. SetEvent sends the finished message with username and password
 * credentials. It reads the raw request and response that the trace extension keeps in the static
 * TraceExtension members, and it returns true, a parsed fault, a parsed Lumir outcome or null.
 */
namespace Lumir
{
    using System;
    using System.IO;
    using System.Xml;
    using Lumir.LumirService;
    using Eu.Teltaza.MilleCommons.Utility;
    using Beans.Commons;
    using System.Net.Security;
    using System.Collections.Generic;
    using System.Net;
    using System.Text.RegularExpressions;
    using TraceExtension;
    using System.Xml.XPath;

    /// <summary>
    /// Classe di gestione dei servizi Web.
    /// </summary>
    public partial class Servizi
    {
        /// <summary>
        /// Costruttore della classe che gestisce i servizi.
        /// </summary>
        public Servizi()
        { }

        /// <summary>
        /// Crea l'xml dell'allegato CDA2.
        /// </summary>
        /// <param name="intestazione">L'intestazione del messaggio.</param>
        /// <param name="publImp">Il contenuto del documento del publish.</param>
        /// <returns>L'allegato CDA2.</returns>
        public AllegatoHL7_Type CreaCda2(Intestazione_Type intestazione, string idContatto, string publImp)
        {
            string codiceFiscaleSpecialista = string.Empty;
            string nomeSpec = string.Empty;
            string cognomeSpec = string.Empty;
            string titoloSpec = string.Empty;
            string codiceAziendaSanitaria = string.Empty;
            string codiceRegSpec = string.Empty;
            string cittaSpec = string.Empty;
            string indirizzoSpec = string.Empty;
            string strutturaSpec = string.Empty;

            // Recupero i parametri
            codiceFiscaleSpecialista = intestazione.InfoMittente.Autore.CodiceFiscale;
            nomeSpec = intestazione.InfoMittente.Autore.Nome;
            cognomeSpec = intestazione.InfoMittente.Autore.Cognome;
            titoloSpec = "";
            codiceAziendaSanitaria = Lumir.CODICE_AZIENDA_SANITARIA;
            codiceRegSpec = intestazione.InfoMittente.Autore.CodiceRegionale;
            cittaSpec = "";
            indirizzoSpec = "";
            strutturaSpec = publImp;

            // Creo il CDA e fillo i parametri
            XmlDocument xDoc2 = new System.Xml.XmlDocument();
            xDoc2.LoadXml(strutturaSpec);

            // The first aut element in the document and its assignedAutInfo child must exist, or
            // these lines throw a NullReferenceException; the extension attribute then carries the
            // contact id, so the event and the CDA share one id.
            XmlNode iid = xDoc2.SelectSingleNode("descendant::aut[1]");
            XmlNode iid1 = iid.SelectSingleNode("child::assignedAutInfo");
            iid1.Attributes["extension"].Value = idContatto;

            // The template is fetched on every call and its placeholders are filled by plain
            // string replacement, so values are inserted without XML escaping.
            string newFile = DAO.Millewin.ManagerProxy.getInstance().XsltManager.getResource("Lumir/Models/cda2.xslt");
            // Order matters: TO_BE_REPLACED01 is replaced before TO_BE_REPLACED0, which is its
            // prefix; TO_BE_REPLACED1 would still hit any "TO_BE_REPLACED1x".
            newFile = newFile.Replace("TO_BE_REPLACED01", codiceRegSpec);
            newFile = newFile.Replace("TO_BE_REPLACED0", codiceFiscaleSpecialista);
            newFile = newFile.Replace("TO_BE_REPLACED1", cognomeSpec);
            newFile = newFile.Replace("TO_BE_REPLACED2", nomeSpec);
            newFile = newFile.Replace("TO_BE_REPLACED3", codiceAziendaSanitaria);
            newFile = newFile.Replace("TO_BE_REPLACED4", titoloSpec);
            newFile = newFile.Replace("TO_BE_REPLACED5", indirizzoSpec);
            newFile = newFile.Replace("TO_BE_REPLACED6", cittaSpec);

            // The transform takes the referral XML, already carrying the contact id, as input, and
            // the filled template as the stylesheet.
            string cda2 = MilleUtils.TransformXml(xDoc2.InnerXml, newFile, DAO.Millewin.ManagerProxy.getInstance().XmlResolver);
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(cda2, "ES_LUMIR", "CDA_LUMIR", "", false);

            AllegatoHL7_Type cda = new AllegatoHL7_Type();
            cda.HL7CDADoc = GetBytes(cda2);
            cda.HL7ID = new HL7ID_Type();
            // With titoloSpec empty, the root ends in ".p." right after the health authority code.
            cda.HL7ID.root = "2.16.840.1.113883.2.9.2.120.4.4" + codiceAziendaSanitaria + ".p." + titoloSpec;
            cda.HL7ID.extension = idContatto;
            HL7Code_Type hl7Code = new HL7Code_Type();

            XmlDocument xx = new System.Xml.XmlDocument();
            xx.LoadXml(cda2);
            XmlNamespaceManager nms = new XmlNamespaceManager(xx.NameTable);
            nms.AddNamespace("tns", @"urn:hl7-org:v3");
            // The CDA produced by the transform must contain ClinicalDocument/code in the
            // urn:hl7-org:v3 namespace with both code and displayName attributes, or these lookups
            // throw.
            string codeTmp = xx.SelectSingleNode("descendant::tns:ClinicalDocument/tns:code", nms).Attributes["code"].Value;
            string codeNameTmp = xx.SelectSingleNode("descendant::tns:ClinicalDocument/tns:code", nms).Attributes["displayName"].Value;

            hl7Code.code = codeTmp;
            hl7Code.description = codeNameTmp;
            cda.HL7Code = hl7Code;

            return cda;
        }

        /// <summary>
        /// Crea l'id contatto che servirà per l'elemento del publish ID.
        /// </summary>
        /// <returns>il codice dell'id contatto.</returns>
        public string CreaIdContatto()
        {
            string operator1;
            string user;
            string data;
            string rnd;
            string result;

            operator1 = System.Environment.MachineName;
            user = System.Environment.UserName.Replace("-", "");
            data = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
            rnd = Servizi.GetRandomString(5);
            // Example result: MACHINE-user-timestamp-ab3k9, where the timestamp has 17 digits down
            // to milliseconds. Only the user name has its hyphens removed, so the machine name may
            // still add extra hyphens.
            result = string.Format("{0}-{1}-{2}-{3}", operator1, user, data, rnd);

            return result;
        }

        public static string GetRandomString(int lunghezza)
        {
            // GetRandomFileName returns an 8.3 name, which is 11 characters once the dot is
            // dropped, so any lunghezza above 11 throws ArgumentOutOfRangeException.
            return Path.GetRandomFileName().Replace(".", "").Substring(0, lunghezza);
        }

        public Messaggio CreaMessaggio(string codFisMedico, string nomeMedico, string cognomeMedico, string codFisPaziente, Dictionary<string, QueueParameter> parameters)
        {
            Messaggio messaggio = new Messaggio();

            // Creo l'intestazione
            Intestazione_Type intestazione = new Intestazione_Type();
            intestazione.InfoMittente = new InfoNodo_Type();
            intestazione.InfoMittente.Autore = new Autore_Type();
            // CodiceRegionale is not set on the author here, so CreaCda2 gets null for it, and
            // string.Replace with a null value just deletes the TO_BE_REPLACED01 placeholder.
            intestazione.InfoMittente.Autore.CodiceFiscale = codFisMedico;
            intestazione.InfoMittente.Autore.Nome = nomeMedico;
            intestazione.InfoMittente.Autore.Cognome = cognomeMedico;
            intestazione.InfoMittente.Autore.TipoMedico = TipoMedico_Type.Item1;
            intestazione.DataOraInvio = DateTime.Now;
            intestazione.Assistito = codFisPaziente;

            messaggio.Intestazione = intestazione;

            // Creo il payload
            Pubblicazione_Type item = new Pubblicazione_Type();
            item.DocumentoDiContesto = new DocumentoDiContesto_Type();

            SceltaEventi_Type sceltaEventi = new SceltaEventi_Type();
            Evento_Type eventType = new Evento_Type();

            // The id is kept on the event and passed on to CreaCda2, so the event and the
            // attachment carry the same contact id.
            eventType.IdContatto = CreaIdContatto();
            eventType.TipoEvento = TipoEvento_Type.Item1;
            eventType.DataOraEvento = System.DateTime.Now;
            sceltaEventi.Item = eventType;

            item.DocumentoDiContesto.Item = sceltaEventi;

            item.AllegatiHL7 = new AllegatoHL7_Type[1];
            // Creo allegato
            item.AllegatiHL7[0] = CreaCda2(intestazione, eventType.IdContatto, parameters[Lumir.PUBLIC_IMPEGNATIVA_PARAMETRO_NAME].Value);

            messaggio.Item = item;
            messaggio.version = "1.0";

            return messaggio;
        }

        private static byte[] GetBytes(String str)
        {
            // Copies the raw UTF-16 code units with no BOM, two bytes per char, so "ab" becomes 61
            // 00 62 00 on a little-endian machine.
            Byte[] bytes = new Byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Setta gli eventi.
        /// </summary>
        public object SetEvent(Messaggio messaggio, string username, string password)
        {
            Messaggio messaggio2 = messaggio;
            try
            {
                // This changes the allowed TLS versions for the whole process, not only for this
                // publisher.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                var publisher = new PublishEventService();
                publisher.Username = username;
                publisher.Password = password;
                publisher.SoapVersion = System.Web.Services.Protocols.SoapProtocolVersion.Soap12;
                // The traced SOAP exchange is saved in TraceExtension.XmlRequest and XmlResponse
                // by the attribute on PublishEventService.SetEvent, and the catch and finally
                // blocks read those static members.
                publisher.SetEvent(ref messaggio2);
                return true;
            }
            // gestione delle eccezioni personalizzate
            catch (Exception ex)
            {
                // A faultstring is checked before CodiceEsito, so a response that holds both is
                // returned as a SoapFaultHelper.
                if (TraceExtension.XmlResponse.InnerXml.Contains("faultstring"))
                {
                    // errore di configurazione del servizio Lumir (endpoint, security policy etc..) faultstring
                    return new SoapFaultHelper(TraceExtension.XmlResponse.InnerXml);
                }
                if (TraceExtension.XmlResponse.InnerXml.Contains("<CodiceEsito>"))
                {
                    // fault soap da lumir di validazione dell'xml inviato
                    return new LumirResponseHelper(TraceExtension.XmlResponse.InnerXml);
                }
            }
            finally
            {
                // in ogni caso si fa il trace del messaggio inviato a lumir
                string xmlRequest = Regex.Replace(TraceExtension.XmlRequest.InnerXml, @"(<(\w+:)?Password\b[^>]*>)[^<]*", "$1***");
                // The finally block runs on success too, so every call logs both request and
                // response. The regex keeps the Password start tag and swaps its text for
                // asterisks, so <wsse:Password>abc becomes <wsse:Password>***.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(xmlRequest, "ES_LUMIR", "SetEvent", "", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.XmlResponse.InnerXml, "ES_LUMIR", "SetEvent", "", false);
            }

            // Reached only when the call threw and the response held neither marker, so callers
            // must treat null as an unclassified failure.
            return null;
        }
    }
}
