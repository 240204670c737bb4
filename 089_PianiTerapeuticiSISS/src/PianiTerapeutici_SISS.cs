/*
 * Talks to a SISS therapeutic-plan service by building SOAP envelopes as text, sending them
 * through one of two transports, and turning the XML replies into MELSARIX receipt objects so that
 * the shared PianiTerapeutici rules build the result document. ElencoPT and VisualizzaPT follow
 * the same order: build the request, log it, pick the transport from a regional setting, log the
 * reply, map it, then hand it to the rules. Only the older transport reads its timeouts from the
 * registry through GetTimeouts. VisualizzaPT also base64-decodes an attached zip, extracts it into
 * a temporary folder, reads one xml and one pdf and removes those files. AnnullaPT, InviaPiano and
 * InterrompiPT throw NotSupportedException.
 */
using System;
using System.Xml;
using Beans;
using PianiTerapeuticiCom;
using PianiTerapeutici_MELSARIX;
using PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference;
using PianiTerapeutici_MELSARIX.VisualizzaPTReference;
using System.IO;
using System.Text;
using Eu.Teltaza.MilleCommons.Utility;
using DAO.Millewin;
using Beans.Interface;

namespace PianiTerapeutici_SISS
{
    /// <summary>
    /// Implements IServiceManager for SISS with no fields of its own, so each call works only from
    /// its arguments, the shared ManagerProxy singleton and the registry.
    /// </summary>
    public class PianiTerapeutici_SISS : IServiceManager
    {
        /// <summary>
        /// Cancelling a plan is not offered through SISS; every call throws NotSupportedException
        /// before lockCredenziali is assigned.
        /// </summary>
        public XmlDocument AnnullaPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali)
        {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Lists a patient's plan protocols and returns the document built by the MELSARIX rules;
        /// lockCredenziali is set to false at the start and never changed. tipoPiano and listaPiani
        /// must be non-null because Equals and ToUpper are called on them, while dataDa and dataA
        /// are read only when listaPiani is P.
        /// </summary>
        public XmlDocument ElencoPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string tipoPiano, string listaPiani, DateTime? dataDa, DateTime? dataA, out bool lockCredenziali)
        {
            lockCredenziali = false;

            string argomento = string.Empty;
            // Code 97 is sent as the topic FANV, and any other tipoPiano is sent as it stands, so
            // 12 becomes <argomento>12</argomento>.
            if (tipoPiano.Equals("97"))
            {
                argomento = "FANV";
            }
            else
            {
                argomento = tipoPiano;
            }

            // The envelope is assembled by concatenating lines; the header's Request block carries
            // pinFEA, clientProd and clientVer as plain text inside one element, not as child
            // elements.
            StringBuilder request = new StringBuilder();
            request.AppendLine(" <soap-env:Envelope xmlns:soap-env=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:SOAP-ENC=\"http://schemas.xmlsoap.org/soap/encoding/\" xmlns:xsd=\"http://www.w3.org/1999/XMLSchema\" xmlns:xsi=\"http://www.w3.org/1999/XMLSchema-instance\" soap-env:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">");
            request.AppendLine("      <soap-env:Header>");
            request.AppendLine("        <a:AppContext xmlns:a=\"http://www.crs.norneza.it/schemas/mw/2004-01/appcontext/\">");
            request.AppendLine("          <Request>");
            request.AppendLine("            pinFEA=[\"\"]");
            request.AppendLine("            clientProd = [\"MILLEWIN\"]");
            request.AppendLine("            clientVer =[\"13.39.028\"]");
            request.AppendLine("          </Request>");
            request.AppendLine("        </a:AppContext>");
            request.AppendLine("      </soap-env:Header>");
            request.AppendLine("      <soap-env:Body>");
            request.AppendLine("      <m:GEPT.elencoProtocolliPianiTerapeuticiAifa xmlns:m=\"http://www.crs.norneza.it/schemas/DCSanita/GEPT/2020-01/elencoProtocolliPianiTerapeuticiAifa/\" dataSetVersion=\"1.0\">");
            request.AppendLine("       <param>");
            request.AppendLine("	    <cfAssistito>" + paziente.CodiceFiscale + "</cfAssistito>");
            request.AppendLine("	    <argomento>" + argomento + "</argomento>");
            request.AppendLine("	    <listaPiani>" + listaPiani + "</listaPiani>");
            // The comparison ignores case, so p and P both add the period. When it does, dataDa
            // and dataA must have values, otherwise .Value throws InvalidOperationException;
            // yyyyMMdd writes year, month and day as eight digits with month and day zero-padded.
            if (listaPiani.ToUpper().Equals("P"))
            {
                request.AppendLine("	<dataInizioPeriodo>" + dataDa.Value.ToString("yyyyMMdd") + "</dataInizioPeriodo>");
                request.AppendLine("	<dataFinePeriodo>" + dataA.Value.ToString("yyyyMMdd") + "</dataFinePeriodo>");
            }
            request.AppendLine("       </param>");
            request.AppendLine("       </m:GEPT.elencoProtocolliPianiTerapeuticiAifa>");
            request.AppendLine("      </soap-env:Body>");
            request.AppendLine("    </soap-env:Envelope>");

            // The request is handed to the debug log before sending, so it is recorded even when
            // the send or the later mapping fails.
            ManagerProxy.getInstance().DebugLogManager.LogRequest(request.ToString(),
                "SISS",
                System.Reflection.MethodBase.GetCurrentMethod().Name,
                ".xml", false
            );

            string response = string.Empty;

            // The transport is chosen on every call from the mw_gate resource SISS_nuova_modalità
            // for region 030. Only the exact string 1 selects NotificaEvento; a null, empty or any
            // other value falls back to SendData.
            string strNuovaModalita = (ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SISS_nuova_modalità", "030"))?.ToString();
            if (!string.IsNullOrEmpty(strNuovaModalita) && strNuovaModalita == "1")
            {
                // This path passes a fixed 30000 and never reads the registry timeouts.
                response = Utility.NorvatecNotificationHelper.NotificaEvento("SISS_CONSUME", request.ToString(), "", 30000);
            }
            else
            {
                int iGuiTimeout, iPrescriptionTimeout;
                // The timeouts are re-read from the registry on each call, falling back to 90000
                // and 120000 when the key cannot be read.
                GetTimeouts(out iGuiTimeout, out iPrescriptionTimeout);
                response = Utility.SissRequest.SendData(request.ToString(), iGuiTimeout, iPrescriptionTimeout);
            }

            // The reply is logged exactly as received and before any parsing, so a reply that
            // later fails to map is still visible in the log.
            ManagerProxy.getInstance().DebugLogManager.LogResponse(response,
                "SISS",
                System.Reflection.MethodBase.GetCurrentMethod().Name,
                ".xml", false);

            // The raw reply is mapped into the MELSARIX receipt type first, so the shared MELSARIX rules
            // build the result document the same way for both back ends.
            ElencoProtocolliPianiTerapeuticiRicevuta respElencoPt = SissToMelsarixElencoResponse(response);

            // The MELSARIX rules combine the incoming xdResponseMw with the mapped receipt, and
            // their document is returned unchanged.
            XmlDocument xdResult = PianiTerapeutici.ElencoPT_Melsarix_Rules(xdResponseMw, respElencoPt);

            return xdResult;
        }

        /// <summary>
        /// Maps the SISS list reply onto the MELSARIX list receipt. Each array stays null when the reply
        /// has no matching nodes. LoadXml throws on a reply that is empty or not XML. A missing
        /// Body/param throws NullReferenceException at resp, and so does a listed element without
        /// one of the read children.
        /// </summary>
        private static ElencoProtocolliPianiTerapeuticiRicevuta SissToMelsarixElencoResponse(string xmlServerResponse)
        {
           
            // The prefixes registered here only serve the XPath below. The reply's own prefixes do
            // not matter as long as its namespace URIs match these.
            XmlDocument elencoProtocolliPianiTerapeuticiAifa = new XmlDocument();
            elencoProtocolliPianiTerapeuticiAifa.LoadXml(xmlServerResponse);
            var ns = new XmlNamespaceManager(elencoProtocolliPianiTerapeuticiAifa.NameTable);
            ns.AddNamespace("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            ns.AddNamespace("m", "http://www.crs.norneza.it/schemas/DCSanita/GEPT/2020-01/elencoProtocolliPianiTerapeuticiAifa/");

            // read response
            XmlNode resp = elencoProtocolliPianiTerapeuticiAifa.DocumentElement.SelectSingleNode("soap-env:Body/m:GEPT.elencoProtocolliPianiTerapeuticiAifaResponse/param", ns);
            // These child paths have no prefix, so they match only elements in no namespace; the
            // children of param must therefore be unqualified in the reply.
            XmlNodeList listelpt = resp.SelectNodes("listaProtocolliPT");
            XmlNodeList lcomunicaz = resp.SelectNodes("elencoComunicazioni/Comunicazione");
            XmlNodeList lerrori = resp.SelectNodes("elencoErrori/Errore");

            PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference.ElencoProtocolliPianiTerapeuticiRicevuta elenco = new PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference.ElencoProtocolliPianiTerapeuticiRicevuta();

            // The array is sized from Count before the loop, and i walks it in document order, so
            // three listaProtocolliPT elements fill indexes 0, 1 and 2 in the order they appear.
            if (listelpt != null && listelpt.Count > 0)
            {
                elenco.listaProtocolliPT = new PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference.listaProtocolliPTType[listelpt.Count];
                int i = 0;
                foreach (XmlNode nodo in listelpt)
                {
                    elenco.listaProtocolliPT[i] = new PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference.listaProtocolliPTType();
                    // Each field is copied as text with no date or number parsing, so
                    // dataInizioValidita keeps whatever format the service sends.
                    elenco.listaProtocolliPT[i].numProtocollo = nodo.SelectSingleNode("numProtocollo").InnerText;
                    elenco.listaProtocolliPT[i].dataInizioValidita = nodo.SelectSingleNode("dataInizioValidita").InnerText;
                    elenco.listaProtocolliPT[i].dataFineValidita = nodo.SelectSingleNode("dataFineValidita").InnerText;
                    elenco.listaProtocolliPT[i].argomento = nodo.SelectSingleNode("argomento").InnerText;
                    i++;
                }
            }
            // Communications carry only codice and messaggio. They go into the list namespace's
            // comunicazioneType, which is a different type from the one in VisualizzaPTReference.
            if (lcomunicaz != null && lcomunicaz.Count > 0)
            {
                elenco.elencoComunicazioni = new PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference.comunicazioneType[lcomunicaz.Count];
                int i = 0;
                foreach (XmlNode nodoErr in lcomunicaz)
                {
                    elenco.elencoComunicazioni[i] = new PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference.comunicazioneType();
                    elenco.elencoComunicazioni[i].codice = nodoErr.SelectSingleNode("codice").InnerText;
                    elenco.elencoComunicazioni[i].messaggio = nodoErr.SelectSingleNode("messaggio").InnerText;
                    i++;
                }
            }
            // Errors are only copied into the receipt; nothing in this mapping stops or throws
            // because the reply reports them.
            if (lerrori != null && lerrori.Count > 0)
            {
                elenco.elencoErrori = new PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference.erroreType[lerrori.Count];
                int i = 0;
                foreach (XmlNode nodoErr in lerrori)
                {
                    elenco.elencoErrori[i] = new PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference.erroreType();
                    elenco.elencoErrori[i].codEsito = nodoErr.SelectSingleNode("codEsito").InnerText;
                    elenco.elencoErrori[i].esito = nodoErr.SelectSingleNode("esito").InnerText;
                    elenco.elencoErrori[i].tipoErrore = nodoErr.SelectSingleNode("tipoErrore").InnerText;
                    i++;
                }
            }

            return elenco;
        }

        /// <summary>
        /// Maps the SISS view reply onto the MELSARIX view receipt. Unlike the list mapping, a missing
        /// param is tolerated through the null-conditional operators and yields an empty receipt.
        /// </summary>
        private static VisualizzazionePianoTerapeuticoAifaRicevuta SissToMelsarixVisualizzaResponse(string xmlServerResponse)
        {
            XmlDocument visualizzazionePianoTerapeuticoAifa = new XmlDocument();
            visualizzazionePianoTerapeuticoAifa.LoadXml(xmlServerResponse);
            var ns = new XmlNamespaceManager(visualizzazionePianoTerapeuticoAifa.NameTable);
            ns.AddNamespace("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            // The setup matches the list mapping, but the m prefix points at the view operation's
            // namespace, so a list reply passed here would find no param.
            ns.AddNamespace("m", "http://www.crs.norneza.it/schemas/DCSanita/GEPT/2020-01/visualizzazionePianoTerapeuticoAifa/");

            // read response
            XmlNode resp = visualizzazionePianoTerapeuticoAifa.DocumentElement.SelectSingleNode("soap-env:Body/m:GEPT.visualizzazionePianoTerapeuticoAifaResponse/param", ns);
            // These select the child entries inside each container. Each entry becomes one
            // array entry.
            var lcomunicaz = resp?.SelectNodes("elencoComunicazioni/Comunicazione");
            var lerrori = resp?.SelectNodes("elencoErrori/Errore");

            VisualizzazionePianoTerapeuticoAifaRicevuta visualizza = new VisualizzazionePianoTerapeuticoAifaRicevuta();

            // An absent or empty documento leaves visualiza.documento null, which is what
            // VisualizzaPT checks to skip the zip handling. A present value that is not valid
            // base64 makes FromBase64String throw FormatException.
            var documentoEncoded = resp?.SelectSingleNode("documento")?.InnerText;
            if (!string.IsNullOrEmpty(documentoEncoded))
            {
                visualizza.documento = Convert.FromBase64String(documentoEncoded);
            }
            // These loops mirror the list mapping but fill the VisualizzaPTReference types. An
            // entry missing codice, messaggio or one of the error children still throws
            // NullReferenceException, since only resp is guarded.
            if (lcomunicaz != null && lcomunicaz.Count > 0)
            {
                visualizza.elencoComunicazioni = new PianiTerapeutici_MELSARIX.VisualizzaPTReference.comunicazioneType[lcomunicaz.Count];
                int i = 0;
                foreach (XmlNode nodoErr in lcomunicaz)
                {
                    visualizza.elencoComunicazioni[i] = new PianiTerapeutici_MELSARIX.VisualizzaPTReference.comunicazioneType();
                    visualizza.elencoComunicazioni[i].codice = nodoErr.SelectSingleNode("codice").InnerText;
                    visualizza.elencoComunicazioni[i].messaggio = nodoErr.SelectSingleNode("messaggio").InnerText;
                    i++;
                }
            }
            if (lerrori != null && lerrori.Count > 0)
            {
                visualizza.elencoErrori = new PianiTerapeutici_MELSARIX.VisualizzaPTReference.erroreType[lerrori.Count];
                int i = 0;
                foreach (XmlNode nodoErr in lerrori)
                {
                    visualizza.elencoErrori[i] = new PianiTerapeutici_MELSARIX.VisualizzaPTReference.erroreType();
                    visualizza.elencoErrori[i].codEsito = nodoErr.SelectSingleNode("codEsito").InnerText;
                    visualizza.elencoErrori[i].esito = nodoErr.SelectSingleNode("esito").InnerText;
                    visualizza.elencoErrori[i].tipoErrore = nodoErr.SelectSingleNode("tipoErrore").InnerText;
                    i++;
                }
            }

            return visualizza;
        }
        
#pragma warning disable IDE0060 // Rimuovere il parametro inutilizzato
        public XmlDocument InviaPiano(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string tipoPiano, string protocollo, string tipoScheda, string xmlData, string xmlDatiAggiuntivi, out bool lockCredenziali)
#pragma warning restore IDE0060 // Rimuovere il parametro inutilizzato
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Fetches one plan by protocol number for the patient and returns the rules' document,
        /// with lockCredenziali false on return. contenuto stays empty and pdf stays null unless
        /// the reply carries a document whose archive holds an xml or a pdf file.
        /// </summary>
        public XmlDocument VisualizzaPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali)
        {
            string contenuto = string.Empty;
            byte[] pdf = null;
            lockCredenziali = false;

            StringBuilder request = new StringBuilder();
            request.AppendLine(" <soap-env:Envelope xmlns:soap-env=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:SOAP-ENC=\"http://schemas.xmlsoap.org/soap/encoding/\" xmlns:xsd=\"http://www.w3.org/1999/XMLSchema\" xmlns:xsi=\"http://www.w3.org/1999/XMLSchema-instance\" soap-env:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">");
            request.AppendLine("      <soap-env:Header>");
            request.AppendLine("        <a:AppContext xmlns:a=\"http://www.crs.norneza.it/schemas/mw/2004-01/appcontext/\">");
            request.AppendLine("          <Request>");
            request.AppendLine("            pinFEA=[\"\"]");
            request.AppendLine("            clientProd = [\"MILLEWIN\"]");
            request.AppendLine("            clientVer =[\"13.39.028\"]");
            request.AppendLine("          </Request>");
            request.AppendLine("        </a:AppContext>");
            request.AppendLine("      </soap-env:Header>");
            request.AppendLine("      <soap-env:Body>");

            request.AppendLine("<m:GEPT.visualizzazionePianoTerapeuticoAifa xmlns:m=\"http://www.crs.norneza.it/schemas/DCSanita/GEPT/2020-01/visualizzazionePianoTerapeuticoAifa/\" dataSetVersion=\"1.0\">");
            request.AppendLine("<param>");
            // The protocol number and the patient's tax code are the only parameters, so paziente
            // must be non-null here.
            request.AppendLine("	<numProtocollo>" + protocollo + "</numProtocollo>");
            request.AppendLine("	<cfAssistito>" + paziente.CodiceFiscale + "</cfAssistito>");
            request.AppendLine("</param>");
            request.AppendLine("</m:GEPT.visualizzazionePianoTerapeuticoAifa>");

            request.AppendLine("      </soap-env:Body>");
            request.AppendLine("    </soap-env:Envelope>");

            ManagerProxy.getInstance().DebugLogManager.LogRequest(request.ToString(),
                "SISS",
                System.Reflection.MethodBase.GetCurrentMethod().Name,
                ".xml", false);

            string response = string.Empty;

            // Same transport choice as in ElencoPT, re-read from the properties on this call.
            string strNuovaModalita = (ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SISS_nuova_modalità", "030"))?.ToString();
            if (!string.IsNullOrEmpty(strNuovaModalita) && strNuovaModalita == "1")
            {
                response = Utility.NorvatecNotificationHelper.NotificaEvento("SISS_CONSUME", request.ToString(), "", 30000);
            }
            else
            {
                int iGuiTimeout, iPrescriptionTimeout;
                GetTimeouts(out iGuiTimeout, out iPrescriptionTimeout);
                response = Utility.SissRequest.SendData(request.ToString(), iGuiTimeout, iPrescriptionTimeout);
            }

            ManagerProxy.getInstance().DebugLogManager.LogResponse(response,
                "SISS",
                System.Reflection.MethodBase.GetCurrentMethod().Name,
                ".xml", false);
                        
            // Mapping runs before any file work, so a malformed reply throws before the SOGEI
            // folder is created.
            VisualizzazionePianoTerapeuticoAifaRicevuta visualizzaPt = SissToMelsarixVisualizzaResponse(response);

            if (visualizzaPt.documento != null)
            {
                var zipData = visualizzaPt.documento;
                // yyyyMMddHHmmss gives a 14-digit stamp, so the folder name is the tax code, an
                // underscore and that stamp.
                string nomeCartella = paziente.CodiceFiscale + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                string unzipPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOGEI"), nomeCartella);

                // CreateDirectory also creates the SOGEI parent under the application base
                // directory when it is missing, and does nothing when the folder already exists.
                Directory.CreateDirectory(unzipPath);

                UnZip(zipData, unzipPath);

                // tentativo di leggere il xml
                string[] result = Directory.GetFiles(unzipPath, "*.xml");
                // Only the first xml returned is read and then deleted, and its text goes to the
                // rules unparsed as contenuto. Directory.GetFiles does not promise an order, so
                // with several xml files the one used is not fixed.
                if (result.Length > 0)
                {
                    contenuto = File.ReadAllText(result[0]);
                    File.Delete(result[0]);
                }

                // tentativo di leggere il pdf
                result = Directory.GetFiles(unzipPath, "*.pdf");
                // The pdf is read as raw bytes and deleted, so it reaches the rules as a binary
                // document without any decoding.
                if (result.Length > 0)
                {
                    pdf = File.ReadAllBytes(result[0]);
                    File.Delete(result[0]);
                }

                // Directory.Delete without the recursive flag removes only an empty folder. It
                // succeeds once the zip and the two read files are gone, and throws IOException if
                // the archive extracted any other file.
                Directory.Delete(unzipPath);
            }

            XmlDocument xdResult = PianiTerapeutici.VisualizzaPT_Melsarix_Rules(xdResponseMw, visualizzaPt, contenuto, pdf);

            return xdResult;
        }

        /// <summary>
        /// Writes the archive into the target folder under that folder's own name, so folder
        /// X_stamp gets X_stamp.zip inside it. It extracts the archive in place and deletes the
        /// zip, so VisualizzaPT's scan sees only the extracted files and the folder can later be
        /// emptied.
        /// </summary>
        private void UnZip(byte[] zipData, string unzipPath)
        {
            string nomeZip = Path.Combine(unzipPath, new DirectoryInfo(unzipPath).Name + ".zip").ToString();

            File.WriteAllBytes(nomeZip, zipData);
            Utility.Zip.Unzip(nomeZip, unzipPath);

            // cancello lo zip temporaneo
            File.Delete(nomeZip);
        }

        /// <summary>
        /// Sets the defaults 90000 and 120000 first, then overwrites them from the siss_soap key
        /// under HKLM. A missing key or value throws inside the try and is swallowed, and any value
        /// already set is kept: if soap_GuiTimeout parses and soap_PrescriptionTimeout is missing,
        /// the GUI timeout takes the registry value and the other stays 120000. A value that is
        /// present but not numeric makes TryParse write 0.
        /// </summary>
        private static void GetTimeouts(out int iGuiTimeout, out int iPrescriptionTimeout)
        {
            iGuiTimeout = 90000;
            iPrescriptionTimeout = 120000;

            try
            {
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Dedalus\driver\siss_soap");
                int.TryParse(regKey.GetValue("soap_GuiTimeout").ToString().Trim(), out iGuiTimeout);
                int.TryParse(regKey.GetValue("soap_PrescriptionTimeout").ToString().Trim(), out iPrescriptionTimeout);
            }
            catch { }
        }

        /// <summary>
        /// Stopping a plan is not offered through SISS either, and every call throws
        /// NotSupportedException.
        /// </summary>
        public XmlDocument InterrompiPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali)
        {
            throw new NotSupportedException();
        }
    }
}
