/*
 * Builds SAL prescription messages from the local prescription store and uploads request payloads
 * to a SOAP service. The constructor loads credentials for the current millewin.User into
 * Credenziali. PrepareForSendToSal checks one impegnativa, derives its DatiAggiuntivi and calls
 * CreateSendToSalMessage. That method gets each prescription's XML through generaImpegnativa,
 * adjusts it, runs it through an XSLT and merges the results into one document. SendToSalDirect
 * writes a given payload to disk, zips it, sends it through protocolloSACCOnCNComunication, turns
 * failures into ePrescriptionException, and then stores the returned protocol on the impegnativa.
 * Every call overwrites fixed file names in the "temp" and "CyriVan" folders under the application
 * base directory.
 */
using System ;
using System.Collections.Generic ;
using System.Net.Mail ;
using System.Net ;
using System.Security.Cryptography ;
using System.Text.RegularExpressions ;
using System.Text ;
using System.IO ;
using System.Xml ;
using System.Xml.Serialization ;
using Utility ;

using Elvetia.Millewin.Contract;
using Text = Eu.Teltaza.MilleCommons.Beans.Beans;
using Xml = System.Xml.Serialization;
using Data = System.Data;
using IO  = System.IO;

using log4net ;


using System.Web.Services.Protocols;
using Logger = log4net ;
namespace CyriVan
{
    public class SendToSalManager : IDisposable
    {
        /// <summary>
        /// Shared by all instances. It logs stack traces and error details from SendToSalDirect,
        /// and debug output from the upload.
        /// </summary>
        static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SendToSalManager));
        /// <summary>
        /// This is the zip name in the temp folder, and also a template in which "SalMsg" is
        /// replaced by the user's CodiceFiscale. For example, a fiscal code "ABC" gives
        /// "InviaABC.zip".
        /// </summary>
        static string _defaultNomeFileAllegato = "InviaSalMsg.zip";
        static string _defaultContentType = "multipart/form-data";

        /// <summary>
        /// These four texts are set in the constructor and read only by SendToSalDirect. It
        /// prefixes them with "Errore SAL: " when it builds the exception message for a matched
        /// server error.
        /// </summary>
        string messageErroreGenericoInvioSal;
        string messageErroreUsernameOPassword;
        string messageErroreUsernamePasswordErrata;
        string messageErroreNelNdc;

        Elvetia.Millewin.Contract.IMillewin millewin;

        /// <summary>
        /// This is filled once in the constructor. Pincode is a precondition for
        /// PrepareForSendToSal and becomes the encrypted password of the first merged message.
        /// Username and Password authenticate the SOAP client.
        /// </summary>
        private Beans.Credenziali Credenziali;

        public SendToSalManager(Elvetia.Millewin.Contract.IMillewin Millewin, String username, String password, String pin)
        {
            messageErroreUsernamePasswordErrata = "Errore username o password di connessione al portale, rivolgersi all'assistenza software";
            messageErroreUsernameOPassword = "Errore username o password di connessione al Sal Sanità, rivolgersi all'assistenza software";
            messageErroreNelNdc = "Errore generico durante il prescribe," + Environment.NewLine + "rivolgersi all'assistenza software";
            messageErroreGenericoInvioSal = "Si è verificato un errore durante la generazione del file da inviare," + Environment.NewLine + "procedere con l'invio in modalità tradizionale della ricetta, il codice NRE non è stato assegnato";

            millewin = Millewin;
            
            if (this.Credenziali == null)
                this.Credenziali = new Beans.Credenziali();
            // Credentials are looked up by the fixed keys "CYRIVAN" and "CARICADOCUMENTI" and the
            // current millewin.User. Only Username, Password and Pincode are kept from the result.
            var cred = DAO.Millewin.EncryptedCredentialsWrapper.GetCredenziali("CYRIVAN", true, "", millewin.User, out _, "CARICADOCUMENTI", true);

            this.Credenziali.Username = cred.Username;
            this.Credenziali.Password = cred.Password;
            this.Credenziali.Pincode = cred.Pincode;

        }

        /// <summary>
        /// The class holds no disposable resources, so Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
        }
        /// <summary>
        /// Only the first impegnativa returned for the patient and id is used. The result is an
        /// empty string when none is found, or when its Id is "noric" in any letter case. The
        /// method throws when Pincode is empty, when a value is already stored under "nre", or when
        /// the additional code does not start with "NRE".
        /// </summary>
        public String PrepareForSendToSal(string IdPaziente, string IdImpegnativa, string nre)
        {
            if (String.IsNullOrEmpty(this.Credenziali.Pincode))
                throw new Exception( "La username dell'utente non è configurata, rivolgersi all'assitenza software");

            List<Beans.Impegnativa> Impegnative = this.millewin.GetImpegnative(IdPaziente, IdImpegnativa);
            if (Impegnative.Count == 0) return String.Empty;
            Regex rgx = new Regex("[^a-zA-Z0-9 -]");
            Beans.Impegnativa impegnativa = Impegnative[0];
            List<ePrescriptionBusiness.ePrescription> ePrescriptions = new List<ePrescriptionBusiness.ePrescription>();
            if ("noric".Equals(impegnativa.Id.ToLower()))
                return String.Empty;
            else
            {
                ePrescriptionEntities.DatiAggiuntivi DatiAggiuntivi = null;
                string extendedImpegnativa = this.millewin.GetExtendedImpegnativa(impegnativa.IdPazienteMw, impegnativa.Id, "nre");
                // A value under "NR_SOST" takes precedence over IdAggiuntivo as the source of the
                // NRE/IUV pair. Either source is split after its fifth character: "NRE01XYZ" gives
                // T1 "NRE01" and T2 "XYZ". A source shorter than five characters makes Substring
                // throw.
                string nreSostituita = this.millewin.GetExtendedImpegnativa(impegnativa.IdPazienteMw, impegnativa.Id, "NR_SOST");
                if (!string.IsNullOrEmpty(nreSostituita))
                {
                    DatiAggiuntivi = new ePrescriptionEntities.DatiAggiuntivi();
                    DatiAggiuntivi.SetT1(nreSostituita.Substring(0, 5));
                    DatiAggiuntivi.SetT2(nreSostituita.Substring(5));
                }
                // This check comes after the NR_SOST lookup, so an impegnativa that already has an
                // "nre" value is rejected whether or not it has a substitution code.
                if (!string.IsNullOrEmpty(extendedImpegnativa))
                {
                    throw new Exception("Impegnativa già inviata al SAL, codice NRE già assegnato");
                }

                ePrescriptionBusiness.ePrescription ePrescription = new ePrescriptionBusiness.ePrescription();
                ePrescription.SetImpegnativa(impegnativa);
                if (DatiAggiuntivi == null)
                {
                    DatiAggiuntivi = new ePrescriptionEntities.DatiAggiuntivi();
                    DatiAggiuntivi.SetT1(impegnativa.IdAggiuntivo.Substring(0, 5));
                    DatiAggiuntivi.SetT2(impegnativa.IdAggiuntivo.Substring(5));
                }

                // T1 holds the first five characters, so this check requires the whole code to
                // begin with "NRE".
                if (!DatiAggiuntivi.GetT1().StartsWith( "NRE" ))
                    throw new Exception("Codice NRE dell'impegnativa non valido");

                ePrescription.SetDatiAggiuntivi(DatiAggiuntivi);
                ePrescriptions.Add(ePrescription);
                // The result is an XML string that is escaped once more: every "&", including
                // those already in entities such as "&lt;", becomes "&amp;". For example "&lt;"
                // turns into "&amp;lt;".
                return this.CreateSendToSalMessage(ePrescriptions, true).Replace("&", "&amp;");
            }
        }

        /// <summary>
        /// Each prescription is fetched, adjusted and transformed. The first one that is not
        /// skipped becomes the root document, whose password is set to the encrypted pin. Each
        /// later one contributes only its "elets" node, which is appended under that root. With
        /// returnString false, the result is saved as temp\InviaSal.xml, zipped to
        /// temp\InviaSalMsg.zip, and the zip path is returned.
        /// </summary>
        string CreateSendToSalMessage(List<ePrescriptionBusiness.ePrescription> xmls, bool returnString)
        {
            String xslFilename = AppDomain.CurrentDomain.BaseDirectory;
            string xsltPath = IO.Path.Combine(IO.Path.Combine(xslFilename, "CyriVan"), "trasformazioneSal.xsl");
            string tempPath = IO.Path.Combine(xslFilename, "temp");

            // One RSA provider, loaded from a key file in the temp folder, is used both for the
            // pin and for any passwordEncrypted node in the prescriptions.
            RSACryptoServiceProvider maleECCertProviderInstance = Utility.GenericUtils.GetCryptoProvider(IO.Path.Combine(tempPath , "1124ECPublicKey.xml"));
            string pin = Eu.Teltaza.MilleCommons.Utility.MilleUtils.EncryptBase64(maleECCertProviderInstance, Credenziali.Pincode);

            XmlDocument xmlReturn = new XmlDocument();
            bool first = true;
            foreach (ePrescriptionBusiness.ePrescription p in xmls)
            {
                // The impegnativa Id is passed through StringToHex before it is used to request
                // the prescription XML.
                XmlDocument xPrescription = generaImpegnativa(p.GetImpegnativa().IdPazienteMw.IdEsa ,
                                                                Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.StringToHex(p.GetImpegnativa().Id),
                                                                tempPath);

                // A document without any of the nodes that DatiMancanti looks for is flagged on
                // its ePrescription through SalWarning_Elettronica and left out. If every document
                // is left out, xmlReturn stays empty and the method returns an empty string.
                if (this.DatiMancanti(xPrescription))
                {
                    p.SalWarning_Elettronica(true);
                    continue;
                }
                
                // A flagEsenteTicket node anywhere in the document is enough to run the
                // per-package adjustments.
                if (xPrescription.SelectSingleNode("//flagEsenteTicket") != null)
                {
                    this.setElementToSendInElements(xPrescription);
                }
                // The plain text of passwordEncrypted is replaced in place with its EncryptBase64
                // form before the transform, so the XSLT sees the encrypted value.
                XmlNode pass = xPrescription.SelectSingleNode("//passwordEncrypted");
                if (pass != null)
                    pass.InnerText =
                          Eu.Teltaza.MilleCommons.Utility.MilleUtils.EncryptBase64(maleECCertProviderInstance,
                                                                                pass.InnerText);

                // The stylesheet is loaded again for each prescription from
                // CyriVan\trasformazioneSal.xsl under the base directory.
                System.Xml.Xsl.XslCompiledTransform xslt = new System.Xml.Xsl.XslCompiledTransform();
                xslt.Load(xsltPath);
                XmlDocument xDocXSLT = new XmlDocument();
                System.IO.StringWriter swXSLT = new System.IO.StringWriter();
                XmlNodeReader nodeReader = new XmlNodeReader(xPrescription);
                xslt.Transform(nodeReader, null, swXSLT);
                xDocXSLT.LoadXml(swXSLT.ToString());

                XmlNamespaceManager xmlnsManager = new System.Xml.XmlNamespaceManager(xDocXSLT.NameTable);
                xmlnsManager.AddNamespace("belvatra", "belvatra");
                // These paths are relative to the transformed root. If the stylesheet output lacks
                // nreNumber, iuvNumber or atdfName, SelectSingleNode returns null and the
                // assignment throws a NullReferenceException.
                xDocXSLT.DocumentElement.SelectSingleNode("nreNumber").InnerText =
                    p.GetDatiAggiuntivi().GetT1();
                xDocXSLT.DocumentElement.SelectSingleNode("iuvNumber").InnerText =
                    p.GetDatiAggiuntivi().GetT2();

                // atdfName gets the fiscal code of Globals.User. This requires that object to be a
                // Beans.User, otherwise the cast throws.
                xDocXSLT.DocumentElement.SelectSingleNode("atdfName").InnerText = ((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceFiscale;

                // Only the first document is kept whole, so its nreNumber, iuvNumber, atdfName and
                // password are the ones that end up in the result. Later documents add only their
                // elets content.
                if (first)
                {
                    xDocXSLT.DocumentElement.SelectSingleNode("password").InnerText = pin;
                    System.IO.StringWriter xSendToSalDocument = new System.IO.StringWriter();
                    xDocXSLT.Save(xSendToSalDocument);
                    xmlReturn.LoadXml(xSendToSalDocument.ToString());
                    first = false;
                }
                else
                {
                    var elets= xDocXSLT.DocumentElement.SelectSingleNode("elets");
                    var importNode = xmlReturn.ImportNode(elets, true);
                    xmlReturn.DocumentElement.AppendChild(importNode);
                }
            }

            // This is reached with an empty document when xmls was empty or every entry was
            // skipped.
            if (String.IsNullOrEmpty(xmlReturn.InnerXml))
                return String.Empty;

            // This removes the "<element>" opening and "</element>" closing tags from the
            // serialized text and then reparses it, keeping their content in place.
            xmlReturn.InnerXml = xmlReturn.InnerXml.Replace("<element>", "").Replace("</element>", "");
            // XmlWriter.Create with default settings writes an XML declaration. Over a
            // StringWriter that declaration names UTF-16. PrepareForSendToSal then escapes every
            // "&" in this text once more.
            if (returnString)
                using (StringWriter stringWriter = new StringWriter())
                {
                    using (XmlWriter xmlTextWriter = XmlWriter.Create(stringWriter))
                    {
                        xmlReturn.WriteTo(xmlTextWriter);
                        xmlTextWriter.Flush();
                        return stringWriter.GetStringBuilder().ToString();
                    }
                }
            else
            {
                // The XML and the zip use fixed names in the temp folder, so each call overwrites
                // the previous request.
                string tmpFileRequest = IO.Path.Combine(tempPath, "InviaSal.xml");
                xmlReturn.Save(tmpFileRequest);

                string tmpFileRequestZip = IO.Path.Combine(tempPath, _defaultNomeFileAllegato);

                Utility.Zip.ZipFile(tmpFileRequest, tmpFileRequestZip, false);
                return tmpFileRequestZip;
            }
        }
        /// <summary>
        /// This walks the children of the first "elements" node and changes only those that have a
        /// JL child. If there is no "elements" node, ChildNodes is read from null and the call
        /// throws.
        /// </summary>
        private void setElementToSendInElements(XmlDocument xPrescription){
            foreach (XmlNode drugPackage in xPrescription.SelectSingleNode("//elements").ChildNodes)
            {
                if (drugPackage.SelectSingleNode("JL") != null)
                {
                    if (drugPackage.SelectSingleNode("Eng") == null)
                    {
                        // The l4D3F361BBF child must exist here. Its text is the key passed to
                        // GetGruppoFarmacoSostituibile, and the returned value becomes the text of
                        // a new Eng child. A package that already has Eng keeps it unchanged.
                        var codFarmaco = drugPackage.SelectSingleNode("l4D3F361BBF").InnerText;
                        var gruppoFarmacoSost = this.millewin.GetGruppoFarmacoSostituibile(codFarmaco);
                        var xmlDrugSub = (xPrescription.CreateElement("Eng"));
                        xmlDrugSub.InnerText = gruppoFarmacoSost;
                        drugPackage.AppendChild(xmlDrugSub);
                    }
                    // IRD is cleared only when flagEsenteTicket is exactly "N". In that case the
                    // package must also contain an IRD child.
                    if(drugPackage.SelectSingleNode("flagEsenteTicket") != null && drugPackage.SelectSingleNode("flagEsenteTicket").InnerText == "N")
                    {
                        drugPackage.SelectSingleNode("IRD").InnerText = String.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// The text returned by GeneraPublImpegnativaString is stripped of invalid XML characters
        /// before it is parsed. The cleaned text is written to GeneraImpegnativaString.Request in
        /// baseDir only after LoadXml succeeds, so a parse failure leaves the previous file in
        /// place.
        /// </summary>
        public XmlDocument generaImpegnativa(string IdPaziente, string IdImpegnativa, string baseDir)
        {
            string tmpRequest = IO.Path.Combine(baseDir, "GeneraImpegnativaString.Request");

            string sMessaggio = this.millewin.GeneraPublImpegnativaString(IdPaziente, IdImpegnativa);
            sMessaggio = Eu.Teltaza.MilleCommons.Utility.MilleUtils.RemoveXmlInvalidChar(sMessaggio);

            XmlDocument xdMessaggio = new XmlDocument();
            xdMessaggio.LoadXml(sMessaggio);

            IO.File.WriteAllText(tmpRequest, sMessaggio);
            return xdMessaggio;
        }
        /// <summary>
        /// This returns true only when Issuance, flagEsenteTicket and DemandOrderIdentification are
        /// all absent. A document with a single Issuance and nothing else gives counts 1, 0, 0 and
        /// returns false.
        /// </summary>
        private bool DatiMancanti(XmlDocument document)
        {
            int istituzioni = document.SelectNodes("//Issuance").Count;
            int attori = document.SelectNodes("//flagEsenteTicket").Count;
            int posologie = document.SelectNodes("//DemandOrderIdentification").Count;
            if (istituzioni == 0 &&
                attori == 0 &&
                posologie == 0) return true;


            return false;
        }

        /// <summary>
        /// EP.Data is written and zipped by CreaFileRichiesta. The returned zip path, held in guid,
        /// is uploaded by protocolloSACCOnCNComunication. Every upload failure ends as an
        /// ePrescriptionException. After a successful upload, the protocol is stored on the
        /// impegnativa, and the success message is returned even if storing it fails.
        /// </summary>
        public string SendToSalDirect(Beans.ePrescription EP)
        {
            string Message = string.Empty;
            string protocolloSAC = null;
            string guid = null;
            try
            {
                guid = this.CreaFileRichiesta( EP.Data);

                protocolloSAC = this.protocolloSACCOnCNComunication(guid);

                Message = "ePrescription sent correctly to CyriVan SAC code: " + protocolloSAC;
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                // SoapException is matched before the general handler. An ePrescriptionException
                // thrown in this block is not caught by the sibling catch below, so it reaches the
                // caller directly. Any message that does not match one of the four phrases ends as
                // RicicaForNotVerified.
                log.Error(ex.StackTrace);
                log.Error(ex.InnerException);
                if (ex.Message != null)
                {
                    if (ex.Message.ToLower().Contains("username non autorizzata"))
                    {
                        Message = "Errore SAL: " + this.messageErroreUsernameOPassword;
                        throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.UsernameNotAuthorized, Message);
                    }
                    else if (ex.Message.ToLower().Contains("parametro mancante"))
                    {
                        Message = "Errore SAL: " + this.messageErroreNelNdc;
                        throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.ParamMancante, Message);
                    }
                    else if (ex.Message.ToLower().Contains("error: dati mancanti"))
                    {
                        Message = "Errore SAL: " + this.messageErroreGenericoInvioSal;
                        throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.DatiMancanti, Message);
                    }
                    else if (ex.Message.ToLower().Contains("username o password errata"))
                    {
                        Message = "Errore SAL: " + this.messageErroreUsernamePasswordErrata;
                        throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.UsernameOrPasswordError, Message);
                    }
                }
                Message = "Errore nel comunicare con il SAL, nessun esito ricevuto.";
                throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.RicicaForNotVerified, Message);
            }
            catch (Exception exSal)
            {
                // Besides transport errors, this handler receives the Exception that
                // protocolloSACCOnCNComunication throws with descrizioneEsito when codiceEsito is
                // not "SUCCESSO". Checks run in order on the lowercased message, and the first one
                // that throws decides the error type.
                log.Error(exSal);
                Message = "Errore SAL: " + exSal.Message;

                if (exSal.Message.ToLower().Contains("da convalidare"))
                {
                    Message = "SAL Server refused NRE";
                }
                else if (exSal.Message.ToLower().Contains("esenzione"))
                {
                    Message = "SAL Server refused 'branca'/exemption";
                }

                if (exSal.Message.ToLower().Contains("username non autorizzata"))
                {
                    Message = "Errore SAL: " + this.messageErroreUsernameOPassword;
                    throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.UsernameNotAuthorized, Message);
                }
                if (exSal.Message.ToLower().Contains("parametro mancante"))
                {
                    Message = "Errore SAL: " + this.messageErroreNelNdc;
                    throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.ParamMancante, Message);
                }
                if (exSal.Message.ToLower().Contains("error: dati mancanti"))
                {
                    Message = "Errore SAL: " + this.messageErroreGenericoInvioSal;
                    throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.DatiMancanti, Message);
                }
                if (exSal.Message.ToLower().Contains("username o password errata"))
                {
                    Message = "Errore SAL: " + this.messageErroreUsernamePasswordErrata;
                    throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.UsernameOrPasswordError, Message);
                }
                if (exSal.Message.ToLower().Contains("authorization failed"))
                {
                    Message = "Errore SAL: " + this.messageErroreUsernamePasswordErrata;
                    throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.UsernameOrPasswordError, Message);
                }
                if (exSal.Message.ToLower().Contains("ngruente"))
                {
                    Message = "Errore SAL: " + this.messageErroreGenericoInvioSal;
                    throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.DatiMancanti, Message);
                }
                if (exSal.Message.ToLower().Contains("<?xml"))
                {
                    XmlDocument errorDocument = new XmlDocument();
                    errorDocument.LoadXml(exSal.Message);
                    XmlNamespaceManager errorNsManager = new XmlNamespaceManager(errorDocument.NameTable);
                    errorNsManager.AddNamespace("ns", "http://sal.example/esito");
                    if (errorDocument.SelectSingleNode("//ns:descrizioneErrore", errorNsManager) != null)
                    {
                        Message = "Errore SAL: " + errorDocument.SelectSingleNode("//ns:descrizioneErrore", errorNsManager).InnerXml;
                    }
                }
                if (exSal.Message.ToLower().Contains("access denied"))
                {
                    Message = "Errore SAL: " + this.messageErroreUsernamePasswordErrata;
                    throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.UsernameOrPasswordError, Message);
                }
                // Indices found in the lowercased copy are applied to the original message. For
                // "x<error>bad</error><elements>e1</elements>", start is 1 and the next "</" is at
                // 11, so ee is 10 and the first slice is "<error>bad". The same steps give
                // "<elements>e1" as the second slice.
                if (exSal.Message.ToLower().Contains("<error") && exSal.Message.ToLower().Contains("<elements"))
                {
                    var thisdata = exSal.Message.ToLower();
                    var start = thisdata.IndexOf("<error");
                    var ee = thisdata.IndexOf("</", thisdata.IndexOf("<error")) - start;
                    var startElements = thisdata.IndexOf("<elements");
                    var eee = thisdata.IndexOf("</", thisdata.IndexOf("<elements")) - startElements;
                    Message = "Errore SAL: " + exSal.Message.Substring(start, ee)
                                                                  + "\r\n\r\n_______________________\r\n\r\n"
                                                                  + exSal.Message.Substring(startElements, eee);
                    throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.RicicaForNotVerified, Message);
                }
                Message = "Errore nel comunicare con il SAL, nessun esito ricevuto.";
                throw new Beans.ePrescriptionException(Beans.ePrescriptionErrorType.RicicaForNotVerified, Message);
            }
            // This runs only after a successful upload, because every failure above throws. A
            // failure while saving the protocol is only logged.
            try
            {
                this.SetExtendedImpegnativa(EP.IdPaziente, EP.IdPrescription, protocolloSAC);
            }
            catch (Exception exSal)
            {
                log.Error("Errore GetExtendedImpegnativa " + exSal.Message);
            }

            return Message;
        }

        private void SetExtendedImpegnativa(string idPaziente, string secId, string protocolloSAC)
        {
            // The protocol returned by the upload is stored under the key "NRE" for this patient
            // and prescription.
            millewin.SetExtendedImpegnativa(idPaziente, secId, "NRE", protocolloSAC);

        }
        /// <summary>
        /// The URL comes from the registry value INVIO_CN_SAL, with the built-in address used when
        /// that value is missing or empty. Setting ServicePointManager.SecurityProtocol changes the
        /// protocols for every later connection in the process, not only this client. The result
        /// counts as a success only when codiceEsito equals "SUCCESSO" exactly, letter case
        /// included.
        /// </summary>
        private string protocolloSACCOnCNComunication(string filePath)
        {
            string urlSendToSal = this.urlByReg("INVIO_CN_SAL");
            
            if (string.IsNullOrEmpty(urlSendToSal)) urlSendToSal = "https://prescrizioniaria.sanita.obdalin.it/invio/InvioFileTelematico?wsdl";

            log.Debug("URL for communication " + urlSendToSal);
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            InvioSarServiceReference.invioTelematicoSanitaService SALService = new InvioSarServiceReference.invioTelematicoSanitaService();
            SALService.Url = urlSendToSal;
            log.Debug("SALService.Url " + SALService.Url);
            log.Debug("Username: " + Credenziali.Username);

            InvioSarServiceReference.ParametriInvio _ParametriInvio = new InvioSarServiceReference.ParametriInvio();
            // This is built the same way as the zip name in CreaFileRichiesta, so the attachment
            // name sent matches the local file name.
            _ParametriInvio.nomeFileAllegato = _defaultNomeFileAllegato.Replace("SalMsg", ((Beans.INorvatecUser)millewin.User).CodiceFiscale);
            InvioSarServiceReference.RicevutaSAC ricevutaSAC = null;

            SALService.Username = Credenziali.Username;
            SALService.Password = Credenziali.Password;
            log.Debug("inviaFileSanita");
            // The file at filePath is read and encoded by EncodeAsBinary, and that result is sent
            // as the attachment content.
            ricevutaSAC = SALService.inviaFileSanita(_ParametriInvio, Utility.GenericUtils.EncodeAsBinary(filePath));

            if (!"SUCCESSO".Equals(ricevutaSAC.codiceEsito))
            {
                throw new Exception(ricevutaSAC.descrizioneEsito);
            }

            return ricevutaSAC.protocolloSAC;
        }

        /// <summary>
        /// The key is opened read-only under LocalMachine. The method returns an empty string when
        /// either the key or the value is missing, and the caller treats that as "use the default".
        /// </summary>
        private string urlByReg(string key)
        {
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Obnetra\CyriVan", false);
            if (rk != null)
            {
                Object subkey = rk.GetValue(key);
                if (subkey != null) return subkey.ToString();
                return string.Empty;
            }
            return string.Empty;

        }
        /// <summary>
        /// Message is written with Encoding.UTF8, which puts a byte order mark at the start of
        /// request.xml. The text is then passed to the debug request log and zipped. The zip's full
        /// path is returned and used as the upload source.
        /// </summary>
        private string CreaFileRichiesta(string Message)
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            String xslFilename = IO.Path.Combine(baseDir, "CyriVan");
            string tmpFileRequest = IO.Path.Combine(xslFilename,  "request.xml");

            using (StreamWriter swOut = new StreamWriter(tmpFileRequest, false, Encoding.UTF8))
            {
                swOut.Write(Message);
            }

            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(Message, "CyriVanCNParAnea", "", "", false);

            // The zip goes into the CyriVan folder under a name built from the fiscal code.
            // Each send overwrites both request.xml and this zip.
            string src = IO.Path.Combine(xslFilename, _defaultNomeFileAllegato.Replace("SalMsg", ((Beans.INorvatecUser)this.millewin.User).CodiceFiscale));

            Utility.Zip.ZipFile(tmpFileRequest, src, false);

            return src;
        }
    }
}
