using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Elvetia.Log;
using System.Configuration;
using System.Xml.Serialization;
using Elvetia.Millewin.Contract;
using Elvetia.Security;
using Beans;

using System.Net.Security;
using System.Net;
using System.Xml.Xsl;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Utility;
using LACN;

namespace SAR_Lazio
{
    public class SendToSarManager: IDisposable
    {
        private IMillewin millewin;
        private static string BARCODE_DELIMITER = "@#";
        private static string PROTOCOL_DELIMITER = "#@";

        private Credenziali cred;
        private static string NOME_FILE_ALLEGATO = "CF_MW.zip";

        private string MSG_SERV_NON_RAGG = "Servizio Invio Certificato INPS non raggiungibile." + Environment.NewLine +
                "Se la Connessione ad Internet è attiva contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";

        private string MSG_SERV_NON_RAGG_TIMEOUT = "Servizio Invio Certificato INPS non raggiungibile per Timeout." + Environment.NewLine +
                "Se la Connessione ad Internet è attiva contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";


        private string MSG_SERV_CRED_NOT_VALID = "Problemi con il certificato SOGEI o con le credenziali (utente errato, password errata, utente inesistente)" + Environment.NewLine + "Controllare e rinnovare la password collegandosi al portale www.sistemats.it";

        private string MSG_SERV_AUTHENTICATION_ERROR = "Errore nella modalità di autenticazione";

        private string MSG_SERV_PASSW_EXPIRED = "Password scaduta" + Environment.NewLine + "Controllare e rinnovare la password collegandosi al portale www.sistemats.it";

        private string MSG_SERV_USER_DISABLED = "Utente disabilitato" + Environment.NewLine + "Contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";

        public SendToSarManager(IMillewin Millewin,string username, string password, string pin)
		{
			millewin = Millewin;

            if (cred == null)
            {
                cred = new Credenziali();
            }
            cred.Password = password;
            cred.Username = username;
            cred.Pincode = pin;
        }

        public void Dispose()
        {

        }

        public string PrepareForSendToSar(string IdPaziente, string IdImpegnativa)
        {
            List<Impegnativa> Impegnative = millewin.GetImpegnative(IdPaziente, IdImpegnativa);

            if (Impegnative.Count == 0)
                return string.Empty;

            Regex rgx = new Regex(@"[^0-9]");

            Impegnativa ep = Impegnative[0];
            List<ImpToSend> impts_s = new List<ImpToSend>();

            if ("delete".Equals(ep.Id.ToLower()))
                return string.Empty;

            string protocolloSac = null;
            Barcode bar = null;

            protocolloSac = getProtocolloSAC(ep.Commento);
            bar = getBarcode(ep.Commento);


            if (!string.IsNullOrEmpty(protocolloSac))
                throw new Exception("PROTOCOLLO_SAC_GIA_PRESENTE");

            ImpToSend its = new ImpToSend();
            its.Impegnativa = ep;
            bar = new Barcode();
            bar.Bar1 = ep.IdAggiuntivo.Substring(0, 5);
            bar.Bar2 = ep.IdAggiuntivo.Substring(5);
            its.Barcode = bar;

            impts_s.Add(its);
            

            string filename = null;
            filename = CreaAttachFileSAL(impts_s, true);


            filename = filename.Replace("utf-16", "ISO-8859-1");

            return filename;
        }

        private string CreaAttachFileSAL(List<ImpToSend> impts_s, bool generate_stream = false)
        {
            string appPath = AppDomain.CurrentDomain.BaseDirectory;
            string xslpath = Path.Combine(appPath, @"XSLT");
            string xslfilepath = Path.Combine(xslpath,@"TODO_SOGEI_Ana_to_sogei.xsl");

            string dir_attach = Path.Combine(appPath, @"SAR_LAZIO");

            string certpath = Path.Combine(dir_attach, "SismedCF.cer");
            RSACryptoServiceProvider rsaCrypto = Utility.GenericUtils.GetCryptoProvider(certpath);

            string encPin = Utility.GenericUtils.EncryptBase64(rsaCrypto, cred.Pincode);

            XmlDocument xmlDocFull = new XmlDocument();
            bool firstloop = true;

            foreach (ImpToSend ts in impts_s)
            {
                XmlDocument doc = generaImpegnativa(Utility.GenericUtils.ConvertToHex(ts.Impegnativa.IdPaziente), Utility.GenericUtils.ConvertToHex(ts.Impegnativa.Id), dir_attach);

                if (PrestazioneAnnullata(doc))
                {
                    ts.Scartata = true;
                    continue;
                }

                //introduzione principio attivo non sostituibile 

                if (doc.SelectSingleNode("//Publ_Impegnativa//Elenco_prescrizioni_farmaci") != null)
                {
                    GestionePrincipioAttivo(doc);
                }

                XmlNode codfiscNode = doc.SelectSingleNode("//Publ_Impegnativa/Elenco_pazienti/PAZIENTE/PERSONA/codice_fiscale");
                if (codfiscNode != null)
                {
                    codfiscNode.InnerText = Utility.GenericUtils.EncryptBase64(rsaCrypto, codfiscNode.InnerText);
                }

                XslCompiledTransform xslt = new XslCompiledTransform();
                xslt.Load(xslfilepath);
                XmlDocument outDoc = new XmlDocument();
                StringWriter sw = new StringWriter();
                XmlNodeReader reader = new XmlNodeReader(doc);
                xslt.Transform(reader, null, sw);
                outDoc.LoadXml(sw.ToString());



                XmlNamespaceManager nsMgr2 = new XmlNamespaceManager(outDoc.NameTable);
                nsMgr2.AddNamespace("ricetta", "http://ricettamir.xsd.mirsac.sanita.finanze.it");


                XmlElement codiceDiagnosi = outDoc.CreateElement("CodDiagnosi");
                codiceDiagnosi.InnerText = "799.9";

                outDoc.DocumentElement.SelectSingleNode("RicettaI").AppendChild(codiceDiagnosi);

                outDoc.DocumentElement.SelectSingleNode("RicettaI/Bar1").InnerText = ts.Barcode.Bar1;
                outDoc.DocumentElement.SelectSingleNode("RicettaI/Bar2").InnerText = ts.Barcode.Bar2;
                outDoc.DocumentElement.SelectSingleNode("RicettaI/Ricetta2").InnerText =
                    Globals.User.CodiceFiscale;

                if (firstloop)
                {
                    outDoc.DocumentElement.SelectSingleNode("Testata/PinCode").InnerText = encPin;

                    firstloop = false;

                    StringWriter sw2 = new StringWriter();
                    outDoc.Save(sw2);
                    
                    xmlDocFull.LoadXml(sw2.ToString());
                }
                else
                {
                    XmlNode nodecustom = outDoc.DocumentElement.SelectSingleNode("RicettaI");

                    XmlNode test = xmlDocFull.ImportNode(nodecustom, true);
                    xmlDocFull.DocumentElement.AppendChild(test);
                }
            }

            if (generate_stream)
            {
                StringBuilder sb = new StringBuilder(); 

                using (StringWriter sw = new StringWriter(sb)) 
                { 
                    using (XmlWriter writer = XmlWriter.Create(sw)) 
                    { 

                        xmlDocFull.WriteTo(writer);
                        writer.Flush(); 
                        return sb.ToString(); 
                    } 
                }
            }

            string dest = Path.Combine(dir_attach, "XML_SOGEI.xml");
            
            xmlDocFull.Save(dest);
            string dest1 = Path.Combine(dir_attach, NOME_FILE_ALLEGATO);

            LACN.Zip.ZipFile(dest, dest1, false);
            
            return dest1;
        }

        private void GestionePrincipioAttivo(XmlDocument doc)
        {
            foreach (XmlNode prova1 in doc.SelectSingleNode("//Publ_Impegnativa//Elenco_prescrizioni_farmaci").ChildNodes)
            {
                if (prova1.SelectSingleNode("codice_minsan") != null)
                {
                    if (prova1.SelectSingleNode("codice_equivalenza") == null)
                    {
                        string minsanid = prova1.SelectSingleNode("codice_minsan").InnerText;
                        string grupposostituzioneid = millewin.GetGruppoFarmacoSostituibile(minsanid);
                        XmlElement princnode = doc.CreateElement("codice_equivalenza");
                        princnode.InnerText = grupposostituzioneid;
                        prova1.AppendChild(princnode);
                    }

                    if (prova1.SelectSingleNode("modo_farmaco_stampato") != null)
                    {
                        if (prova1.SelectSingleNode("modo_farmaco_stampato").InnerText == "A")
                        {
                            prova1.SelectSingleNode("codice_minsan").InnerText = string.Empty;
                        }
                    }
                }
            }
        }

        public XmlDocument generaImpegnativa(string IdPaziente, string IdImpegnativa, string baseDir)
        {
            string destMW = Path.Combine(baseDir, "XML_MW.xml");
            string strDoc = millewin.GeneraXmlImpegnativaString(IdPaziente, IdImpegnativa);


            //clean dal XML contenuto nell'impegnativa per la presenza nelle note di caratteri non validi per XML
            strDoc = GenericUtils.RemoveXMLInvalidChar(strDoc);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(strDoc);
            
            
            File.WriteAllText(destMW, strDoc);

            return doc;
        }

        private bool PrestazioneAnnullata(XmlDocument doc)
        {
            int countfarmaci = doc.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO/nome_prescrizione").Count;
            int countaccerta = doc.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO/nome_prescrizione").Count;
            int countvarie = doc.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA/nome_prescrizione").Count;

            if (countfarmaci == 0 && countaccerta == 0 && countvarie == 0)
            {
                return true;
            }
            return false;
        }

        private Barcode getBarcode(string p)
        {
            Barcode bar = null;
            if (string.IsNullOrEmpty(p))
                return null;
            int x = p.IndexOf(BARCODE_DELIMITER);
            if (x >= 0)
            {
                string support = p.Substring(x + 2);
                int y = support.IndexOf(BARCODE_DELIMITER);
                support = support.Substring(0, y);

                bar = new Barcode();
                if (support.IndexOf("/") >= 0)
                {
                    string[] split = support.Split('/');
                    bar.Bar1 = split[0];
                    bar.Bar2 = split[1];
                }
                else
                {
                    bar.Bar1 = support.Substring(0, 5);
                    bar.Bar2 = support.Substring(5);
                }
            }

            return bar;
        }


        private Barcode getBarcodeFromXML(string xml)
        {
            Barcode barcode = null;
            XDocument xdoc = XDocument.Parse(xml);
            barcode = xdoc.Descendants("RicettaI")
                           .Select(imp => new Barcode()
                           {
                               Bar1 = imp.Element("Bar1").Value,
                               Bar2 = imp.Element("Bar2").Value
                           })
                           .SingleOrDefault();

            return barcode;
        }

        private string getProtocolloSAC(string p)
        {
            if (string.IsNullOrEmpty(p))
                return null;

            string protocolloSac = null;
            int x = p.IndexOf(PROTOCOL_DELIMITER);
            if (x >= 0)
            {
                protocolloSac = p.Substring(x + 2);
                int y = protocolloSac.IndexOf(PROTOCOL_DELIMITER);
                protocolloSac = protocolloSac.Substring(0, y);
            }

            return protocolloSac;
        }

        public string SendToSarDirect(ePrescription EP)
        {
            string ret = string.Empty;
            string filename = null;

            string protoc = null;

            try
            {
                filename = CreaAttachFileNormal(EP.Data);
                protoc = SendToSal(filename);

                ret = "OK|" + protoc;
                Logger.Error(this, EP.Data);

                try
                {
                    Barcode bc = getBarcodeFromXML(EP.Data);

                    SaveProtocollo2(protoc, EP.IdPaziente, EP.IdPrescription,bc);
                }
                catch (Exception pex)
                {
                    Logger.Error(this, pex.StackTrace);
                    Logger.Error(this, pex.Message);
                }
            }
            catch (FaultException fex)
            {
                Logger.Error(this, fex.StackTrace);
                Logger.Error(this, fex.InnerException);

                CertificateManager.PersonalCertStore.Clear();

                if (fex.Message != null)
                {
                    if (fex.Message.ToLower().Contains("rejected by policy"))
                    {
                        ret = "KO|" + MSG_SERV_AUTHENTICATION_ERROR;
                        throw new ePrescriptionException(ePrescriptionErrorType.rejected_by_policy, ret);
                    }
                    if (fex.Message.ToLower().Contains("password scaduta"))
                    {
                        ret = "KO|" + MSG_SERV_PASSW_EXPIRED;
                        throw new ePrescriptionException(ePrescriptionErrorType.password_expired, ret);
                    }
                    if (fex.Message.ToLower().Contains("utente scaduto"))
                    {
                        ret = "KO|" + MSG_SERV_USER_DISABLED;
                        throw new ePrescriptionException(ePrescriptionErrorType.user_disabled, ret);
                    }
                    if (fex.Message.ToLower().Contains("credenziali invalide"))
                    {
                        ret = "KO|" + MSG_SERV_CRED_NOT_VALID;
                        throw new ePrescriptionException(ePrescriptionErrorType.credentials_invalid, ret);
                    }
                    ret = "KO|" + MSG_SERV_NON_RAGG;
                    throw new ePrescriptionException(ePrescriptionErrorType.server_unreachable, ret);

                }
            }
            catch(Exception cex)
            {
                Logger.Error(this, cex.StackTrace);
                Logger.Error(this, cex.InnerException);
                ret = "KO|" + cex.Message;

                if (cex.Message.ToLower().Contains("nome utente non può essere vuoto"))
                {
                    ret = "KO|Inserire le credenziali.";
                }


                if (cex.InnerException != null && cex.InnerException.Message.IndexOf("(401)") > 0)
                {
                    ret = "KO|" + MSG_SERV_CRED_NOT_VALID;
                    throw new ePrescriptionException(ePrescriptionErrorType.credentials_invalid, ret);
                }
            }

            return ret;
        }

        private void SaveProtocollo2(string protocolloSac, string idPaziente, string idImpegnativa, Barcode bar)
        {
            string commento = "";
            if(bar != null)
                commento += BARCODE_DELIMITER + bar.Bar1 + bar.Bar2 + BARCODE_DELIMITER;
            commento += "*"  + PROTOCOL_DELIMITER + protocolloSac + PROTOCOL_DELIMITER;


            millewin.SalvaCommentoImpegnativa(Utility.GenericUtils.ConvertToHex(idPaziente),
                      Utility.GenericUtils.ConvertToHex(idImpegnativa), commento);
        }
        private void SaveProtocollo(string protocolloSac, List<ImpToSend> impts_s)
        {


            foreach (ImpToSend impt in impts_s)
            {
                string commento = "";

                if (impt.Scartata)
                {
                    commento += "*" + PROTOCOL_DELIMITER + "XXX" + PROTOCOL_DELIMITER;
                }
                else
                {
                    commento += BARCODE_DELIMITER + impt.Barcode.Bar1 + "/" + impt.Barcode.Bar2 + BARCODE_DELIMITER;
                    commento += "*" + PROTOCOL_DELIMITER + protocolloSac + PROTOCOL_DELIMITER;
                }

                millewin.SalvaCommentoImpegnativa(Utility.GenericUtils.ConvertToHex(impt.Impegnativa.IdPaziente),
                    Utility.GenericUtils.ConvertToHex(impt.Impegnativa.Id), commento);
            }
        }

        public Credenziali GetCredenziali()
        {
            if (cred.Pincode == string.Empty)
            {
                Credenziali xcred = new Credenziali();
                xcred.Username = Globals.Millewin.GetOpzione(TipoOpzione.Strutture, "LAZIO_uid");
                xcred.Password = Globals.Millewin.GetOpzione(TipoOpzione.Strutture, "LAZIO_pwd");
                xcred.Pincode = Globals.Millewin.GetOpzione(TipoOpzione.Strutture, "LAZIO_pin");
                return xcred;
            }
            else
            {
                return cred;
            }
        }

        private string SendToSal(string filename)
        {
            CredenzialiManager cm = new CredenzialiManager(millewin);

            Credenziali cred = GetCredenziali();

            ServicePointManager.ServerCertificateValidationCallback =
                    delegate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };

            System.Configuration.Configuration config =
                System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap()
                                                                                     {
                                                                                         ExeConfigFilename = "SarLazio.dll.config"
                                                                                     },
                                                                                 ConfigurationUserLevel.None)
                ;

            using (System.ServiceModel.Configuration.ConfigurationChannelFactory<sarServiceInvio.invioTelematicoSanita>
                factory = new System.ServiceModel.Configuration.ConfigurationChannelFactory<sarServiceInvio.invioTelematicoSanita>(
                    "sarService.invioTelematicoSanita", config, null))
            {

                LACN.ProxyUtils.SetCredentials(cred);

                if (cred.Password.ToLower() == "cns_mode")
                {

                    #region certificate

                    CustomBinding cb = (CustomBinding)factory.Endpoint.Binding;
                    SecurityBindingElement sbe = SecurityBindingElement.CreateCertificateSignatureBindingElement();
                    cb.Elements.Insert(cb.Elements.Count - 1, sbe);
                    factory.Endpoint.Binding = cb;

                    X509Certificate2 cert;
                    if (!CertificateManager.PersonalCertStore.ContainsKey(millewin.User.CodiceFiscale))
                    {
                        cert = CertificateManager.GetCertificateWithGui();
                        CertificateManager.PersonalCertStore.Add(millewin.User.CodiceFiscale, cert);
                    }
                    else
                        cert = CertificateManager.PersonalCertStore[millewin.User.CodiceFiscale];

                    factory.Credentials.ClientCertificate.Certificate = cert;

                    #endregion
                }
                else
                {
                    factory.Credentials.UserName.UserName = cred.Username;
                    factory.Credentials.UserName.Password = cred.Password;
                }


                sarServiceInvio.ParametriInvio cre = new sarServiceInvio.ParametriInvio();

                cre.nomeFileAllegato = NOME_FILE_ALLEGATO.Replace("CF", millewin.User.CodiceFiscale);

                sarServiceInvio.invioTelematicoSanita myservice = factory.CreateChannel();

                using (OperationContextScope scope = new OperationContextScope((IContextChannel)myservice))
                {
                    if (cred.Password.ToLower() != "cns_mode")
                    {
                        string authInfo = cred.Username + ":" + cred.Password;
                        authInfo = Convert.ToBase64String(Encoding.UTF8.GetBytes(authInfo),
                                                          Base64FormattingOptions.None);
                        Logger.Debug(this, "stringa per autenticazione impostata");

                        HttpRequestMessageProperty httpRequestProperty = new HttpRequestMessageProperty();
                        httpRequestProperty.Headers[HttpRequestHeader.Authorization] = "Basic " + authInfo;
                        OperationContext.Current.OutgoingMessageProperties.Add(HttpRequestMessageProperty.Name,
                                                                               httpRequestProperty);
                    }

                    OperationContext.Current.OutgoingMessageProperties.Add("swa_encoder_soap_attachment",
                                                      Utility.GenericUtils.EncodeAsBinary(filename));

                    Logger.Debug(this, "tentativo invio prescrizione");

                    
                    try
                    {
                        sarServiceInvio.inviaFileSanitaRequest request = new sarServiceInvio.inviaFileSanitaRequest(cre, null);
                        sarServiceInvio.inviaFileSanitaResponse response = myservice.inviaFileSanita(request);

                        if (!"000".Equals(response.ricevuta.codiceEsito))
                        {
                            string errorMessage = string.Format("{0} ({1})", response.ricevuta.descrizioneEsito, response.ricevuta.codiceEsito);
                            throw new Exception(errorMessage);

                        }

                        return response.ricevuta.protocolloSAC;
                    }
                    catch (Exception ex)
                    {
                        factory.Abort();
                        if (ex.InnerException is FaultException)
                        {
                            var fex = (FaultException)ex.InnerException;

                            throw fex;
                        }

                        if (ex.InnerException != null)
                        {
                            throw ex.InnerException;
                        }
                        throw;
                    }
                    finally
                    {
                        factory.Close();
                        
                        
                    }
                }
            }
        }

        public static string AppPath()
        {
            string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            return new System.IO.FileInfo(path).Directory.ToString();
        }

        private string CreaAttachFileNormal(string imp_stream)
        {
            string MEAppPath = AppDomain.CurrentDomain.BaseDirectory;

            string completePath = Path.Combine(MEAppPath, @"SAR_Lazio");

            string filePathXML = Path.Combine(completePath, "XML_SAL.xml");
            using (StreamWriter sw = new StreamWriter(filePathXML, false, Encoding.Default))
            {
                sw.Write(imp_stream);
            }

            string filePathZip = Path.Combine(completePath, NOME_FILE_ALLEGATO.Replace("CF", millewin.User.CodiceFiscale));
            LACN.Zip.ZipFile(filePathXML, filePathZip,
                             false);
            return filePathZip;
        }
    }
}

namespace SAR_Lazio {
    using System.Runtime.InteropServices;
    
    
    [InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisibleAttribute(true)]
    internal interface ILazio {
        
        string RicercaAssistito(string username, string password, string codFiscMed, string codiceFiscale);
        
        string RichiestaLottoNRE(string codiceFiscaleMedico, string codiceRegione, string identificativoLotto, string username, string password);
        
        string ListaAssistitiMedico(string username, string password, string pinCode, string codFiscMed, string codRegMed, string codAslMed);
        
        string StatoSinteticoInvii(string iniRange, string fineRange, string encPin, string username, string password);
        
        string StatoAnaliticoInvii(string iniRange, string fineRange, string encPin, string username, string password);
        
        string InserimentoAssistito(string username, string password, string xmlAssistitoMw);
    }
}

namespace SAR_Lazio.EsenzioniPatologiaAssistitoService {
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.regione.lazio.it/esenzionepatologia", ConfigurationName="EsenzioniPatologiaAssistitoService.EsenzioniPatologiaAssistitoService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface EsenzioniPatologiaAssistitoService {
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        esenzioniPatologiaPerAssistitoResponse1 esenzioniPatologiaPerAssistito(esenzioniPatologiaPerAssistitoRequest request);
    }
}

namespace SAR_Lazio.EsenzioniRedditoAssistitoService {
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ejbs", ConfigurationName="EsenzioniRedditoAssistitoService.InterrogaAssEseRed")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface InterrogaAssEseRed {
        
        [System.ServiceModel.OperationContractAttribute(Action="interrogaAssEseReddito", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="interrogaAssEseRedditoReturn")]
        interrogaAssEseRedditoResponse interrogaAssEseReddito(interrogaAssEseRedditoRequest request);
    }
}

namespace SAR_Lazio.NreService {
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://lottorichiesta.wsdl.nre.mirsac.sanita.finanze.it", ConfigurationName="NreService.richiestaLottoPT")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface richiestaLottoPT {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://lottorichiesta.wsdl.nre.mirsac.sanita.finanze.it/LottoRichiesta", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        richiestaLottoResponse richiestaLotto(richiestaLottoRequest request);
    }
}

namespace SAR_Lazio.sarAnaliticoStatoInvii {
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it", ConfigurationName="sarAnaliticoStatoInvii.ElencoAnaliticoEsitoRicette")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ElencoAnaliticoEsitoRicette {
        
        [System.ServiceModel.OperationContractAttribute(Action="visualizzaElencoStatoRicette", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BustaTS))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="visualizzaElencoStatoRicetteReturn")]
        visualizzaElencoStatoRicetteResponse visualizzaElencoStatoRicette(visualizzaElencoStatoRicetteRequest request);
    }
}

namespace SAR_Lazio.sarServiceInvio {
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:attachment.ws.it", ConfigurationName="sarServiceInvio.invioTelematicoSanita")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface invioTelematicoSanita {
        
        [System.ServiceModel.OperationContractAttribute(Action="invio", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SAR_Lazio.sarServiceInvio.inviaFileSanitaResponse inviaFileSanita(SAR_Lazio.sarServiceInvio.inviaFileSanitaRequest request);
    }
}

namespace SAR_Lazio.InserimentoAssistitoService {
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://insAssistito.simossTeam.sanita.finanze.it", ConfigurationName="InserimentoAssistitoService.InserisciAssistito")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface InserisciAssistito {
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BustaTS))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="inserisciAssistitoReturn")]
        inserisciAssistitoResponse inserisciAssistito(inserisciAssistitoRequest request);
    }
}

namespace SAR_Lazio.ListaAssistitiMedicoService {
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://elencoassistiti.ejb.auxservices.mir.sanita.finanze.it", ConfigurationName="ListaAssistitiMedicoService.ElencoAssistiti")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ElencoAssistiti {
        
        [System.ServiceModel.OperationContractAttribute(Action="visualizzaElencoAssistiti", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BustaTS))]
        visualizzaElencoAssistitiResponse1 visualizzaElencoAssistiti(visualizzaElencoAssistitiRequest request);
    }
}

namespace SAR_Lazio.ListaEsentiRedditoService {
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ejbs", ConfigurationName="ListaEsentiRedditoService.ListaEsentiRedditoService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ListaEsentiRedditoService {
        
        [System.ServiceModel.OperationContractAttribute(Action="listaEsentiPerReddito", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="listaEsentiPerRedditoReturn")]
        listaEsentiPerRedditoResponse listaEsentiPerReddito(listaEsentiPerRedditoRequest request);
    }
}

namespace SAR_Lazio.RicercaAssistitoService {
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://simossTeam.sanita.finanze.it", ConfigurationName="RicercaAssistitoService.RicercaAssistito")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface RicercaAssistito {
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BustaTS))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="interrogaArchivioReturn")]
        interrogaArchivioResponse interrogaArchivio(interrogaArchivioRequest request);
    }
}
