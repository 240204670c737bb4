/*
 * Cancels, lists, transmits and views therapeutic plans on a remote SOAP service, then merges each
 * service receipt into the caller's XmlDocument. Every public call except InterrompiPT follows one
 * sequence: create the shared Main helper if needed, initialize it with the user's tax code and
 * ASL, set process-wide TLS options, and build a generated client from a configured or built-in
 * endpoint plus the client certificate. It then fills a request whose patient tax code is
 * RSA-encrypted and Base64-encoded, calls the service, and passes the receipt to a
 * PianiTerapeutici rule helper. Transmission zips the plan XML through temporary files, and
 * viewing unzips the returned archive to read its XML and PDF. A finally block logs any SOAP
 * request and response captured by TraceExtension.
 */
using System;
using System.IO;
using System.Xml;
using System.Net;
using PianiTerapeuticiCom;
using TraceExtension;
using PelleRa;
using PianiTerapeutici_NORLEBEX.Properties;
using System.Xml.Linq;
using System.Security.Cryptography.X509Certificates;
using Eu.Teltaza.MilleCommons.Utility;
using PianiTerapeutici_NORLEBEX.pteServiceAnnullamento;
using PianiTerapeutici_NORLEBEX.pteServiceTrasmissione;
using PianiTerapeutici_NORLEBEX.pteServiceElenco;
using PianiTerapeutici_NORLEBEX.pteServiceVisualizza;
using Beans;
using DAO.Millewin;

namespace PianiTerapeutici_NORLEBEX
{
    /// <summary>
    /// The four implemented operations share the NORLEBEX helper held by this instance.
    /// InterrompiPT is the only interface operation that does no work.
    /// </summary>
    public class PianiTerapeutici_NORLEBEX : IServiceManager
    {
        /// <summary>
        /// Created on first use by any public method and then reused. InitializeNORLEBEX re-runs on
        /// every call with the current user's tax code and ASL.
        /// </summary>
        Main NORLEBEX;

        /// <summary>
        /// Only forwards to the helper. NORLEBEX must already be set, so every caller creates it
        /// just before calling this.
        /// </summary>
        void InitializeNORLEBEX(string cfMedico, string codiceAsl)
        {
            NORLEBEX.InizializzaNORLEBEXServices(cfMedico, codiceAsl);
        }

        /// <summary>
        /// Cancels the plan identified by protocollo. The only work on lockCredenziali is setting
        /// it to false, so the caller always reads false after a normal return.
        /// </summary>
        public XmlDocument AnnullaPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali)
        {
            lockCredenziali = false;

            // Lazy creation must come before InitializeNORLEBEX and before UserInfo is read for
            // the user agent and product code.
            if (NORLEBEX == null)
                NORLEBEX = new Main();

            InitializeNORLEBEX(utente.CodiceFiscale, utente.CodiceAsl);

            // ServicePointManager settings are static, so this callback and the protocol set below
            // apply to every HTTPS connection in the process, not just this client. The callback
            // accepts a server certificate only when the chain reports no SSL policy errors.
            ServicePointManager.ServerCertificateValidationCallback = (e, l, m, n) => n == System.Net.Security.SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            annullamentoPianoTerapeuticoAifa_v10 wsAnnullT;

            wsAnnullT = new annullamentoPianoTerapeuticoAifa_v10();
            // The endpoint comes from regional configuration under the key PT_annulla. A null or
            // empty value falls back to the built-in address.
            string uri = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_annulla");
            if (string.IsNullOrEmpty(uri))
                uri = "https://dem.sanita.norlebex.it/pianiterapeutici/annullamentoPianoTerapeuticoAifaRichiestaSecure";
            wsAnnullT.Url = uri;
            // The static authentication certificate is attached so the client can present it
            // during the TLS handshake.
            wsAnnullT.ClientCertificates.Add(Main.CertificatoDiAutenticazione);
            wsAnnullT.UserAgent = NORLEBEX.UserInfo.GetUserAgent();

            try
            {
                // The public key of the configured client certificate encrypts the patient tax
                // code. The cast throws InvalidCastException if that key is not an
                // RSACryptoServiceProvider.
                System.Security.Cryptography.RSACryptoServiceProvider publicKey = (System.Security.Cryptography.RSACryptoServiceProvider)ManagerProxy.getInstance().CertManager.getResourceForNation("SOGEI\\norlebex\\mmgclient.cer").PublicKey.Key;

                AnnullamentoPianoTerapeuticoAifaRichiesta req = new AnnullamentoPianoTerapeuticoAifaRichiesta();
                req.prodottoCme = NORLEBEX.UserInfo.ProdottoCME;
                req.pinCode = string.Empty;
                req.cfMedico = utente.CodiceFiscale;
                req.codRegione = utente.CodiceRegione;
                req.codASLAo = utente.CodiceAsl;
                req.codStruttura = string.Empty;
                req.codSpecializzazione = PianiTerapeutici.GetSpecializzazione(utente);
                // Stripping Environment.NewLine keeps the Base64 ciphertext on one line even if
                // the encoder wraps it.
                req.cfAssistito = MilleUtils.EncryptBase64(publicKey, paziente.CodiceFiscale).Replace(Environment.NewLine, string.Empty);
                req.numProtocollo = protocollo;

                // This is a synchronous SOAP call. Transport or SOAP faults go to the catch block,
                // and the finally block still logs.
                AnnullamentoPianoTerapeuticoAifaRicevuta rsp = wsAnnullT.annullamentoPianoTerapeuticoAifa(req);
                // The Melsarix_Rules helper maps the service receipt into the caller's response
                // document. The returned document is the one to use.
                xdResponseMw = PianiTerapeutici.AnnullaPT_Melsarix_Rules(xdResponseMw, rsp);
                return xdResponseMw;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // These run whether the call succeeded or threw. Each side is logged only when
                // TraceExtension holds a captured document, labelled with the service and
                // operation name.
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "NORLEBEX", "AnnullaPT", ".xml");

                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "NORLEBEX", "AnnullaPT", ".xml");

            }
        }

        /// <summary>
        /// Lists plan protocols for a patient, optionally limited to a date range.
        /// </summary>
        public XmlDocument ElencoPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string tipoPiano, string listaPiani, DateTime? dataDa, DateTime? dataA, out bool lockCredenziali)
        {
            lockCredenziali = false;

            if (NORLEBEX == null)
                NORLEBEX = new Main();

            InitializeNORLEBEX(utente.CodiceFiscale, utente.CodiceAsl);

            ServicePointManager.ServerCertificateValidationCallback = (e, l, m, n) => n == System.Net.Security.SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            elencoProtocolliPianiTerapeutici_v10 wsElenco;

            wsElenco = new elencoProtocolliPianiTerapeutici_v10();
            string uri = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_elenco");
            if (string.IsNullOrEmpty(uri))
                uri = "https://dem.sanita.norlebex.it/pianiterapeutici/elencoProtocolliPianiTerapeuticiSecure";

            wsElenco.Url = uri;
            wsElenco.ClientCertificates.Add(Main.CertificatoDiAutenticazione);
            wsElenco.UserAgent = NORLEBEX.UserInfo.GetUserAgent();

            try
            {

                string argomento = string.Empty;
                // Type "97" is sent as argomento "FANV". Any other type is passed through
                // unchanged.
                argomento = tipoPiano.Equals("97") ? "FANV" : tipoPiano;

                System.Security.Cryptography.RSACryptoServiceProvider publicKey = (System.Security.Cryptography.RSACryptoServiceProvider)ManagerProxy.getInstance().CertManager.getResourceForNation("SOGEI\\norlebex\\mmgclient.cer").PublicKey.Key;



                ElencoProtocolliPianiTerapeuticiRichiesta req = new ElencoProtocolliPianiTerapeuticiRichiesta();
                req.prodottoCme = NORLEBEX.UserInfo.ProdottoCME;
                req.pinCode = "";
                req.cfMedico = utente.CodiceFiscale;
                req.codRegione = utente.CodiceRegione;
                req.codStruttura = "";
                req.codSpecializzazione = PianiTerapeutici.GetSpecializzazione(utente);
                req.cfAssistito = MilleUtils.EncryptBase64(publicKey, paziente.CodiceFiscale).Replace(Environment.NewLine, string.Empty);
                req.argomento = argomento;
                req.listaPiani = listaPiani;
                req.codASLAo = utente.CodiceAsl;
                // The range is only sent when listaPiani is "P" in any case. Then both dataDa and
                // dataA must have values, or .Value throws InvalidOperationException, and a null
                // listaPiani throws before this test. Dates are formatted as a four-digit year,
                // two-digit month and two-digit day with no separators.
                if (listaPiani.ToUpper().Equals("P"))
                {
                    req.dataInizioPeriodo = dataDa.Value.ToString("yyyyMMdd");
                    req.dataFinePeriodo = dataA.Value.ToString("yyyyMMdd");
                }

                ElencoProtocolliPianiTerapeuticiRicevuta rsp = wsElenco.elencoProtocolliPianiTerapeutici(req);
                xdResponseMw = PianiTerapeutici.ElencoPT_Melsarix_Rules(xdResponseMw, rsp);
                return xdResponseMw;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "NORLEBEX", "ElencoPT", ".xml");

                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "NORLEBEX", "ElencoPT", ".xml");

            }
        }

        /// <summary>
        /// Transmits a plan file. An empty protocollo sends operation "1", and a non-empty one
        /// sends operation "2" together with that protocol number.
        /// </summary>
        public XmlDocument InviaPiano(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string tipoPiano, string protocollo, string tipoScheda, string xmlData, string xmlDatiAggiuntivi, out bool lockCredenziali)
        {
            lockCredenziali = false;

            if (NORLEBEX == null)
                NORLEBEX = new Main();

            InitializeNORLEBEX(utente.CodiceFiscale, utente.CodiceAsl);

            ServicePointManager.ServerCertificateValidationCallback = (e, l, m, n) => n == System.Net.Security.SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            trasmissionePianiTerapeuticiAifa_v10 wsTrasmSend;
            wsTrasmSend = new trasmissionePianiTerapeuticiAifa_v10();
            string uri = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_invia");
            if (string.IsNullOrEmpty(uri))
                uri = "https://dem.sanita.norlebex.it/pianiterapeutici/trasmissionePianiTerapeuticiAifaRichiestaSecure";
            wsTrasmSend.Url = uri;
            wsTrasmSend.ClientCertificates.Add(Main.CertificatoDiAutenticazione);
            wsTrasmSend.UserAgent = NORLEBEX.UserInfo.GetUserAgent();

            try
            {
                
                string argomento = string.Empty;
                argomento = tipoPiano.Equals("97") ? "FANV" : tipoPiano;

                System.Security.Cryptography.RSACryptoServiceProvider publicKeyProvider = (System.Security.Cryptography.RSACryptoServiceProvider)ManagerProxy.getInstance().CertManager.getResourceForNation("SOGEI\\norlebex\\mmgclient.cer").PublicKey.Key;

                TrasmissionePianiTerapeuticiAifaRichiesta req = new TrasmissionePianiTerapeuticiAifaRichiesta();

                req.pinCode = "";
                req.codASLAo = utente.CodiceAsl;

                // The attachment name is the patient tax code, an underscore and the local time to
                // the second, as yyyyMMddHHmmss. generateZipAttach also uses it for its temporary
                // .xml and .zip files.
                string nomeFile = paziente.CodiceFiscale + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");

                // Both "97" and "FANV" take the Nota97 path, and argomento ends up as "FANV"
                // either way. Other types go through the generic builder, which receives the same
                // client certificate resource.
                if (tipoPiano.Equals("97") || tipoPiano.Equals("FANV"))
                {
                    xmlData = ManageFileNota97(xmlData, utente, paziente, tipoScheda);
                    argomento = "FANV";
                }
                else
                {
                    xmlData = PianiTerapeutici.ManageFilePianoGenerico(xmlData, utente, paziente, tipoScheda, xmlDatiAggiuntivi, ManagerProxy.getInstance().CertManager.getResourceForNation("SOGEI\\norlebex\\mmgclient.cer"));
                    argomento = tipoPiano;
                }

                req.nomeFileAllegato = nomeFile;
                req.argomento = argomento;
                req.prodottoCme = NORLEBEX.UserInfo.ProdottoCME;
                // The document field carries the zip archive bytes, not the XML text.
                req.documento = generateZipAttach(xmlData, nomeFile);
                req.cfMedico = utente.CodiceFiscale;
                req.codRegione = utente.CodiceRegione;
                req.codASLAo = utente.CodiceAsl;
                req.codStruttura = string.Empty;
                req.codSpecializzazione = PianiTerapeutici.GetSpecializzazione(utente);
                // "1" is chosen when protocollo is null or empty, otherwise "2". numProtocollo
                // below carries the same value, possibly empty.
                req.tipoOperazione = string.IsNullOrEmpty(protocollo) ? "1" : "2";
                req.numProtocollo = protocollo;

                TrasmissionePianiTerapeuticiAifaRicevuta rsp = wsTrasmSend.trasmissionePianiTerapeuticiAifa(req);
                xdResponseMw = PianiTerapeutici.InviaPT_Melsarix_Rules(xdResponseMw, rsp);
                return xdResponseMw;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "NORLEBEX", "TrasmissionePT", ".xml");

                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "NORLEBEX", "TrasmissionePT", ".xml");

            }
        }

        /// <summary>
        /// Writes sData to a .xml file in the SOGEI folder under the application base directory,
        /// zips it alongside, and returns the zip bytes. Both temporary files are deleted before
        /// returning. File.WriteAllText does not create folders, so that folder must already exist.
        /// </summary>
        private byte[] generateZipAttach(string sData, string nomeFile)
        {
            string pathGeneratedFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOGEI");
            string xmlPath = System.IO.Path.Combine(pathGeneratedFile, nomeFile + ".xml");
            string zipPath = System.IO.Path.Combine(pathGeneratedFile, nomeFile + ".zip");

            System.IO.File.WriteAllText(xmlPath, sData);
            Utility.Zip.ZipFile(xmlPath, zipPath, false);
            // The reader is closed before File.Delete, so the open handle does not block deleting
            // the zip.
            BinaryReader b = new BinaryReader(new FileStream(zipPath, FileMode.Open, FileAccess.Read));
            long length = new FileInfo(zipPath).Length;
            // The length is cast to int for ReadBytes, so the archive must be smaller than 2 GB to
            // be read in a single call.
            byte[] allegato = b.ReadBytes((int)length);
            b.Close();

            File.Delete(xmlPath);
            File.Delete(zipPath);

            return allegato;
        }

        /// <summary>
        /// Fills the patient fields in a Nota97 XML document. tipoScheda "V" selects the
        /// schedaValutazioneNota97 element, and any other value selects schedaFollowUpNota97.
        /// </summary>
        private string ManageFileNota97(string sData, IUser utente, IPaziente paziente, string tipoScheda)
        {
            string inner = tipoScheda.Equals("V") ? "schedaValutazioneNota97" : "schedaFollowUpNota97";

            XmlDocument xDocData = new XmlDocument();
            xDocData.LoadXml(sData);

            // This check runs after LoadXml, so malformed XML throws before a missing tax code is
            // reported.
            if (string.IsNullOrEmpty(paziente.CodiceFiscale))
                throw new Exception("Codice Fiscale del paziente non presente in anagrafica");

            // cfAssistito
            var rsaPublicKey = (System.Security.Cryptography.RSACryptoServiceProvider)ManagerProxy.getInstance().CertManager.getResourceForNation("SOGEI\\norlebex\\mmgclient.cer").PublicKey.Key;
            // A missing cfAssistito or residenzaPaziente node is skipped silently and the rest of
            // the document is left as received.
            XmlNode node = xDocData.SelectSingleNode("//PianoTerapeuticoNota97/" + inner + "/cfAssistito");
            if (node != null)
                node.InnerText = MilleUtils.EncryptBase64(rsaPublicKey, paziente.CodiceFiscale).Replace(Environment.NewLine, string.Empty);

            // residenzaPaziente
            string residenza = paziente.Residenza?.Via + (string.IsNullOrEmpty(paziente.Residenza?.Via) ? "" : "|") +
                            paziente.Residenza?.Cap + (string.IsNullOrEmpty(paziente.Residenza?.Cap) ? "" : "|") +
                            paziente.Residenza?.Comune?.Nome + (string.IsNullOrEmpty(paziente.Residenza?.Comune?.Nome) ? "" : "|") +
                            paziente.Residenza?.Provincia;

            // The address is built as Via|Cap|Comune|Provincia, and a part that is null or empty
            // is dropped together with its separator. For example, "Via Roma 1", empty Cap, "Roma"
            // and "RM" give "Via Roma 1|Roma|RM". Provincia has no trailing separator of its own,
            // but an empty Provincia after a non-empty Comune leaves a trailing "|". A null
            // Residenza gives an empty string.
            node = xDocData.SelectSingleNode("//PianoTerapeuticoNota97/" + inner + "/residenzaPaziente");
            if (node != null)
                node.InnerText = residenza;

            // Reparsing with XDocument returns the document as indented text without the XML
            // declaration.
            return XDocument.Parse(xDocData.InnerXml).ToString();
        }

        /// <summary>
        /// Views one plan by protocol number. If the receipt carries an archive, its first XML and
        /// first PDF are extracted and passed to the rule helper. Without an archive, xmlFile stays
        /// empty and allegato stays null.
        /// </summary>
        public XmlDocument VisualizzaPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali)
        {
            string xmlFile = string.Empty;
            byte[] allegato = null;
            lockCredenziali = false;

            if (NORLEBEX == null)
                NORLEBEX = new Main();

            InitializeNORLEBEX(utente.CodiceFiscale, utente.CodiceAsl);

            ServicePointManager.ServerCertificateValidationCallback = (e, l, m, n) => n == System.Net.Security.SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            visualizzazionePianoTerapeuticoAifa_v10 wsVisualizza = new visualizzazionePianoTerapeuticoAifa_v10();
            string uri = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_visualizza");
            if (string.IsNullOrEmpty(uri))
                uri = "https://dem.sanita.norlebex.it/pianiterapeutici/visualizzazionePianoTerapeuticoAifaSecure";
            wsVisualizza.Url = uri;
            wsVisualizza.ClientCertificates.Add(Main.CertificatoDiAutenticazione);
            wsVisualizza.UserAgent = NORLEBEX.UserInfo.GetUserAgent();

            try
            {
                System.Security.Cryptography.RSACryptoServiceProvider publicKey = (System.Security.Cryptography.RSACryptoServiceProvider)ManagerProxy.getInstance().CertManager.getResourceForNation("SOGEI\\norlebex\\mmgclient.cer").PublicKey.Key;

                VisualizzazionePianoTerapeuticoAifaRichiesta req = new VisualizzazionePianoTerapeuticoAifaRichiesta();
                req.pinCode = "";
                req.cfMedico = utente.CodiceFiscale;
                req.codRegione = utente.CodiceRegione;
                req.codASLAo = utente.CodiceAsl;
                req.codStruttura = string.Empty;
                req.codSpecializzazione = PianiTerapeutici.GetSpecializzazione(utente);
                req.numProtocollo = protocollo;
                req.cfAssistito = MilleUtils.EncryptBase64(publicKey, paziente.CodiceFiscale).Replace(Environment.NewLine, string.Empty); ;
                req.codASLAo = utente.CodiceAsl;
                req.prodottoCme = NORLEBEX.UserInfo.ProdottoCME;

                VisualizzazionePianoTerapeuticoAifaRicevuta rsp = wsVisualizza.visualizzazionePianoTerapeuticoAifa(req);

                if (rsp.documento != null)
                {

                    // The temporary folder is named like the transmit attachment, the tax code
                    // plus a timestamp to the second, under the SOGEI folder.
                    string nomeFile = paziente.CodiceFiscale + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                    string pathGeneratedFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOGEI");
                    string unzipDir = System.IO.Path.Combine(pathGeneratedFile, nomeFile);
                    Directory.CreateDirectory(unzipDir);

                    //legge il file zip e lo decodifica
                    UnZip(rsp.documento, unzipDir);
                    
                    //cerco il file xml estratto
                    string[] xmlFiles = Directory.GetFiles(@unzipDir, "*.xml");

                    // Only the first file returned by GetFiles is used, and the order of GetFiles
                    // results is not guaranteed. The file is deleted right after reading so the
                    // folder can be emptied.
                    if (xmlFiles.Length > 0)
                    {
                        xmlFile = File.ReadAllText(xmlFiles[0]);
                        File.Delete(xmlFiles[0]);
                    }

                    //cerco il file pdf estratto
                    xmlFiles = Directory.GetFiles(@unzipDir, "*.pdf");
                    if (xmlFiles.Length > 0)
                    {
                        allegato = File.ReadAllBytes(xmlFiles[0]);
                        File.Delete(xmlFiles[0]);
                    }

                    //Elimino la directory temporanea
                    Directory.Delete(unzipDir);
                }

                // This also runs when documento is null, passing the initial empty xmlFile and
                // null allegato.
                xdResponseMw = PianiTerapeutici.VisualizzaPT_Melsarix_Rules(xdResponseMw, rsp, xmlFile, allegato);
                return xdResponseMw;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (TraceExtension.TraceExtension.XmlRequest != null)
                    ManagerProxy.getInstance().DebugLogManager.LogRequest(TraceExtension.TraceExtension.XmlRequest.InnerXml, "NORLEBEX", "VisualizzaPT", ".xml");

                if (TraceExtension.TraceExtension.XmlResponse != null)
                    ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "NORLEBEX", "VisualizzaPT", ".xml");
            }
        }

        /// <summary>
        /// The archive is written inside the target folder, named after that folder with a .zip
        /// extension, then extracted there. It is deleted afterwards, so only extracted files stay
        /// behind.
        /// </summary>
        private static void UnZip(byte[] zipData, string unzipPath)
        {
            DirectoryInfo info = new DirectoryInfo(unzipPath);
            string zipPath = Path.Combine(unzipPath, info.Name + ".zip");
            File.WriteAllBytes(zipPath, zipData);

            Utility.Zip.Unzip(zipPath, unzipPath);

            File.Delete(zipPath);
        }

        /// <summary>
        /// The service behind this class does not offer interruption, so this always throws
        /// NotSupportedException.
        /// </summary>
        public XmlDocument InterrompiPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali)
        {
            throw new NotSupportedException();
        }
    }
}
