using System;
using log4net;
using Elvetia.Millewin.Contract;
using DAO.Millewin;
using System.Xml;

using Beans;
using Utility;
using DAO;
using System.Net;
using System.IO;
using BrabeVio.InvioSarServiceReference;
using System.Security.Cryptography.X509Certificates;
using System.Text;

using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel;
using System.Collections.Generic;

namespace BrabeVio
{
    public class ListaEsenzioni
    {
        string _codiceFiscaleMedico;  

        List<PazienteConEsenzioni> _pazienti;

        public string CodiceFiscaleMedico
        {
            get { return _codiceFiscaleMedico; }
            set { _codiceFiscaleMedico = value; }
        }

        public List<PazienteConEsenzioni> Pazienti
        {
            get { return _pazienti; }
            set { _pazienti = value; }
        }

        public ListaEsenzioni() { _pazienti = new List<PazienteConEsenzioni>(); }

    }

    public class PazienteConEsenzioni
    {
        string _codiceFiscale;
        string _nome;
        string _cognome;
        string _id;
        List<Esenzione> _esenzioni;

        public string CodiceFiscale
        {
            get { return _codiceFiscale; }
            set { _codiceFiscale = value; }
        }

        public string Cognome
        {
            get { return _cognome; }
            set { _cognome = value; }
        }

        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public List<Esenzione> Esenzioni
        {
            get { return _esenzioni; }
            set { _esenzioni = value; }
        }

        public PazienteConEsenzioni() { _esenzioni = new List<Esenzione>(); }
        
    }

    public class Esenzione
    {
        string _codiceEsenzione;
        string _codiceDiagnosi;
        string _descrizioneDiagnosi;
        string _dataA;
        string _dataDa;

        public Esenzione() { }

        public Esenzione(string _codiceesenzione,string _datada,string _dataa)
        {
            _codiceEsenzione = _codiceesenzione;
            _dataDa = _datada;
            _dataA = _dataa;
        }

        public Esenzione(string _codiceesenzione,string _datada,string _dataa,string _codicediagnosi,string _descrizionediagnosi)
        {
            _codiceEsenzione = _codiceesenzione;
            _codiceDiagnosi = _codicediagnosi;
            _descrizioneDiagnosi = _descrizionediagnosi;
            _dataDa = _datada;
            _dataA = _dataa;
        }


        public string CodiceEsenzione
        {
            get { return _codiceEsenzione; }
            set { _codiceEsenzione = value; }
        }

        public string CodiceDiagnosi
        {
            get { return _codiceDiagnosi; }
            set { _codiceDiagnosi = value; }
        }

        public string DescrizioneDiagnosi
        {
            get { return _descrizioneDiagnosi; }
            set { _descrizioneDiagnosi = value; }
        }

        public string DataA
        {
            get { return _dataA; }
            set { _dataA = value; }
        }

        public string DataDa
        {
            get { return _dataDa; }
            set { _dataDa = value; }
        }

    }

    /// <summary>
    /// Summary description for SendToSarManager.
    /// </summary>
    public class SendToSarManager : IDisposable
    {

        #region Variabili globali

        static ILog Logger = LogManager.GetLogger(typeof(SendToSarManager));
        string ErroreFirmaKO;
        string ErroreConnessione;
        string ErroreUsernamePasswordPinCode;
        string ErroreReportValidazione;
        string ErroreMilleCountDiverso;
        #endregion

        #region Costruttore

        private IMillewin _millewin;
        Credenziali _credenziali;


        public SendToSarManager(IMillewin Millewin, string userName, string userPwd, string userPincode)
        {
            ErroreFirmaKO = "La firma della ricetta del cittadino non è valida ovvero non ci sono Numeri di impegnativa disponibili per Mefop-Numerazioni";
            ErroreConnessione = "Errore di connessione : c'è un problema nel servizio.";
            ErroreUsernamePasswordPinCode = "Username o Password codice corrente, rilegare l'utente";
            ErroreReportValidazione = ".p7m ha generato errore VALIDAZIONE ANAGRAFICA" + Environment.NewLine + "Verificare la data di nascita del cittadino";
            ErroreMilleCountDiverso = "Il numero di impegnativa presenti nel .p7m differiscono dal numero dichiarato nel blocco principale" + Environment.NewLine + "Verificare che esistano solo impegnative per prestazioni di dentistica con inviate fatta da questo medico";
            _millewin = Millewin;
            if (_credenziali == null) _credenziali = new Credenziali();
            _credenziali.Username = userName;
            _credenziali.Password = userPwd;
            _credenziali.Pincode = userPincode;
        }

        #endregion

        /// <summary>
        /// Prepara pacchetto firmato.
        /// </summary>
        /// <param name="IdPaziente"></param>
        /// <param name="IdImpegnativa"></param>
        /// <param name="Nre"></param>
        /// <returns></returns>
        public string PrepareForSendToSar(string IdPaziente, string IdImpegnativa, string Nre)
        {
            // recupero certificato
            X509Certificate2 cert = CyviniaUtility.GetCriptoCertificateName();

            using (LACN.SendToMelsarixManager manager = new LACN.SendToMelsarixManager(_millewin))
            {
                string tmp = manager.PrepareForSendToMelsarix(IdPaziente, IdImpegnativa);

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(tmp);
                XmlElement root = doc.DocumentElement;
                (root.SelectSingleNode("recipe_serialnumber")).InnerText = Nre;

                return doc.InnerXml;
            }

        }

        public string PrepareForSendDeleteToSar(string IdPaziente, string IdImpegnativa, string Protocollo, string Nre, string Barcode)
        {
            // recupero certificato
            X509Certificate2 cert = CyviniaUtility.GetCriptoCertificateName();

            using (LACN.SendToMelsarixManager manager = new LACN.SendToMelsarixManager(_millewin))
            {
                string tmp = manager.PrepareForSendDeleteToMelsarix(Barcode, Protocollo, _credenziali.Pincode);

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(tmp);
                doc.InnerXml = doc.InnerXml.Replace("<codiceIstituzioneMittente />", "");
                XmlElement root = doc.DocumentElement;
                (root.SelectSingleNode("recipe_serialnumber")).InnerText = Nre;

                return doc.InnerXml;

            }
        }

        /// <summary>
        /// Effettua la prnotazione remota
        /// </summary>
        /// <param name="EP"></param>
        /// <returns></returns>
        public string SendToSar(ePrescription EP)
        {
            string logErrore = string.Empty;
            string protocolloInternoAutogenerato = null;
            string recepieId = null;

            try
            {
                //zip dei dati
                protocolloInternoAutogenerato = CreaFileZip(EP.Data);

                // invio
                recepieId = InvioRicette(protocolloInternoAutogenerato);
                logErrore = "Prenotazione avvenuta con successo NRE: " + recepieId;

                Logger.Debug(EP.Data);

                //dati ricetta
                LACN.Barcode barcode = LeggiBarcode(EP.Data);

                //tag impegnativa
                Tag106AuthorizationCode(recepieId, EP.IdPaziente, EP.IdPrescription, barcode);
            }
            catch (Exception exc)
            {
                Logger.Error(exc);

                //errore generico
                logErrore = "generico : " + exc.Message;
                if (exc.Message.ToLower().Contains("data is not registered"))
                {
                    logErrore = "Errore  :   " + ErroreUsernamePasswordPinCode;
                    throw new ePrescriptionException(ePrescriptionErrorType.NoCredentials, logErrore);
                }

                if (exc.Message.ToLower().Contains("violazione dell'hashstring del file zippato"))
                {
                    logErrore = "Errore  :   " + ErroreReportValidazione;
                    throw new ePrescriptionException(ePrescriptionErrorType.FirmaNonValida, logErrore);
                }

                if (exc.Message.ToLower().Contains("violazione dell'hashstring del file zipped"))
                {
                    logErrore = "Errore  :   " + ErroreReportValidazione;
                    throw new ePrescriptionException(ePrescriptionErrorType.FirmaNonValida, logErrore);
                }

                if (exc.Message.ToLower().Contains("generalsecurityexception") || exc.Message.ToLower().Contains("generalsecurityfault"))
                {
                    logErrore = "Errore  :   " + ErroreFirmaKO;
                    throw new ePrescriptionException(ePrescriptionErrorType.UserError, logErrore);
                }

                if (exc.Message.ToLower().Contains("violazione del contenuto"))
                {
                    logErrore = "Errore  :   " + ErroreMilleCountDiverso;
                    throw new ePrescriptionException(ePrescriptionErrorType.ErroreValidazioneContenuto, logErrore);
                }

                if (exc.Message.ToLower().Contains("validazione dei dati anagrafici errore nei dati anagrafici"))
                {
                    System.Xml.XmlDocument xml = new XmlDocument();
                    try
                    {
                        xml.LoadXml(exc.Message);
                    }
                    catch (XmlException)
                    {
                        xml = new XmlDocument();
                    }
                    XmlNamespaceManager xnm = new XmlNamespaceManager(xml.NameTable);
                    xnm.AddNamespace("ns1", "http://acquisizioneonline.aop.teltaza.eu");

                    if (xml.SelectSingleNode("//faultstring", xnm) != null)
                    {
                        logErrore = "Errore  :   " + xml.SelectSingleNode("//faultstring", xnm).InnerXml;
                    }

                    if (exc.Message.ToLower().Contains("errore nei dati anagrafici"))
                    {
                        throw new ePrescriptionException(ePrescriptionErrorType.ErroreValidazioneContenuto, logErrore);
                    }
                }
            }

            return logErrore;
        }

        /// <summary>
        /// Memorizza le inforrmazioni nel documento.
        /// </summary>
        /// <param name="logErrore"></param>
        /// <param name="IdPaziente"></param>
        /// <param name="IdImpegnativa"></param>
        /// <param name="barcode"></param>
        private void Tag106AuthorizationCode(string logErrore, string IdPaziente, string IdImpegnativa, LACN.Barcode barcode)
        {
            _millewin.SetExtendedImpegnativa(IdPaziente, IdImpegnativa, "PScodiceRicetta", logErrore);
        }

        /// <summary>
        /// Dati relativi alla ricetta compreso il codice a barre
        /// </summary>
        /// <param name="strData"></param>
        /// <returns></returns>
        private LACN.Barcode LeggiBarcode(string strData)
        {
            return null;
        }

        /// <summary>
        /// Invio delle ricette per via telematica.
        /// </summary>
        /// <param name="filename">File da inviare</param>
        public string InvioRicette(string filename)
        {
            string urlEndpoint = CyviniaUtility.UrlFromRegistry("SAR-URL");

            if (String.IsNullOrEmpty(urlEndpoint))
            {
                urlEndpoint = "https://lacn-secure.sistemacyvinia.it/sar/services/invioTelematicoSanita";
            }

            Logger.Debug("ENDPOINT: " + urlEndpoint);

            InvioSarServiceReference.invioTelematicoSanitaService invServ = new invioTelematicoSanitaService();
            invServ.Url = urlEndpoint;


            X509Certificate2 certssl = CyviniaUtility.GetSSLCertificateName();
            if (certssl != null)
            {
                invServ.ClientCertificates.Add(certssl);
            }



            NetworkCredential nc = new NetworkCredential(_credenziali.Username, _credenziali.Password);

            invServ.Credentials = nc;
            invServ.Username = _credenziali.Username;
            invServ.Password = _credenziali.Password;

            invServ.Url = urlEndpoint;

            Logger.Debug("Endpoint: " + invServ.Url);

            InvioSarServiceReference.ParametriInvio par = new ParametriInvio();
            par.nomeFileAllegato = "012345678901234567890_0123456789_0123456789_0123456789_150331.zip";
            RicevutaSAC ricevuta = null;

            Logger.Debug("[invia file]");
            // INVIO
            ricevuta = invServ.inviaFileSanita(par, Utility.GenericUtils.EncodeAsBinary(filename));

            if (!"0".Equals(ricevuta.codiceEsito))
                throw new Exception(ricevuta.descrizioneEsito);


            return ricevuta.protocollo;
        }

        /// <summary>
        /// Work between temp file e zip file.
        /// </summary>
        /// <returns></returns>
        private string CreaFileZip(string data)
        {
            string tmpDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pacchetto.Model2");
            string tmpFile = Path.Combine(tmpDir, "tmpFile.bin");
            using (StreamWriter fw = new StreamWriter(tmpFile, false, new UTF8Encoding(false)))
            {
                fw.Write(data);
            }

            string outfile = Path.Combine(tmpDir, "tmpFile.zip");

            Zip.ZipFile(tmpFile, outfile, false);

            return outfile;
        }

        #region Null
        public void Dispose()
        {

        }
        #endregion
    }

    #region log

    internal class LogMessageInspector : IClientMessageInspector
    {
        public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
        {
            Tracciamento.MessageLog.LastReply = reply.ToString();
        }

        public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, System.ServiceModel.IClientChannel channel)
        {
            Tracciamento.MessageLog.LastRequest = request.ToString();
            return null;
        }
    }

    #endregion

    internal class LogEndpointBehavior : IEndpointBehavior
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(new LogMessageInspector());
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {

        }

        public void Validate(ServiceEndpoint endpoint)
        {

        }
    }

}
namespace BrabeVio.Tracciamento
{
    internal static class MessageLog
    {
        internal static string LastRequest = String.Empty;

        internal static string LastReply = String.Empty;
    }
}
namespace BrabeVio.ElencoAnaliticoServiceReference
{
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BustaTS))]
    public partial class BustaCrittograficaDTO {
        
        private System.Nullable<System.DateTime> dataDocumentoField;
        
        private System.DateTime dataFirmaField;
        
        private bool dataFirmaFieldSpecified;
        
        private System.DateTime dataMarcaTemporaleField;
        
        private bool dataMarcaTemporaleFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> dataDocumento {
            get {
                return this.dataDocumentoField;
            }
            set {
                this.dataDocumentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime dataFirma {
            get {
                return this.dataFirmaField;
            }
            set {
                this.dataFirmaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataFirmaSpecified {
            get {
                return this.dataFirmaFieldSpecified;
            }
            set {
                this.dataFirmaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime dataMarcaTemporale {
            get {
                return this.dataMarcaTemporaleField;
            }
            set {
                this.dataMarcaTemporaleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataMarcaTemporaleSpecified {
            get {
                return this.dataMarcaTemporaleFieldSpecified;
            }
            set {
                this.dataMarcaTemporaleFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it")]
    public partial class ElencoAnaliticoEsitoRicetteDTO {
        
        private BustaCrittograficaDTO bustaField;
        
        private elencoAnalitico elencoAnaliticoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BustaCrittograficaDTO busta {
            get {
                return this.bustaField;
            }
            set {
                this.bustaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public elencoAnalitico elencoAnalitico {
            get {
                return this.elencoAnaliticoField;
            }
            set {
                this.elencoAnaliticoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="BustaTS", Namespace="http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it")]
    public partial class BustaTS : BustaCrittograficaDTO {
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it")]
    public partial class elencoAnalitico {
        
        private ricetta[] ricetteField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ricette")]
        public ricetta[] ricette {
            get {
                return this.ricetteField;
            }
            set {
                this.ricetteField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it")]
    public partial class ricetta {
        
        private string barcodeField;
        
        private esitoElenco[] esitoField;
        
        private string nreField;
        
        private string protocolloField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string barcode {
            get {
                return this.barcodeField;
            }
            set {
                this.barcodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("esito")]
        public esitoElenco[] esito {
            get {
                return this.esitoField;
            }
            set {
                this.esitoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string nre {
            get {
                return this.nreField;
            }
            set {
                this.nreField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string protocollo {
            get {
                return this.protocolloField;
            }
            set {
                this.protocolloField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it")]
    public partial class esitoElenco {
        
        private string azioneField;
        
        private string motivazioneField;
        
        private string noteField;
        
        private System.DateTime timestampMessaggioField;
        
        private bool timestampMessaggioFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string azione {
            get {
                return this.azioneField;
            }
            set {
                this.azioneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string motivazione {
            get {
                return this.motivazioneField;
            }
            set {
                this.motivazioneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime timestampMessaggio {
            get {
                return this.timestampMessaggioField;
            }
            set {
                this.timestampMessaggioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool timestampMessaggioSpecified {
            get {
                return this.timestampMessaggioFieldSpecified;
            }
            set {
                this.timestampMessaggioFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ElencoAnaliticoServiceSoapBinding", Namespace="http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BustaTS))]
    public partial class ElencoAnaliticoService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public string Username
        {
            get;
            set;
        }
        public string Password
        {
            get;
            set;
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            HttpWebRequest webRequest = (HttpWebRequest)base.GetWebRequest(uri);

            // only when credentials exist
            if (String.IsNullOrEmpty(this.Username))
            {
                return webRequest;
            }

            string authInfo = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(
                                    this.Username + ":" + this.Password), Base64FormattingOptions.None);
            webRequest.Headers.Add("Authorization", authInfo);

            return webRequest;
        }


        private System.Threading.SendOrPostCallback visualizzaElencoStatoRicetteOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ElencoAnaliticoService() {
            if ((this.IsLocalFileSystemWebService(this.Url) == true))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event visualizzaElencoStatoRicetteCompletedEventHandler visualizzaElencoStatoRicetteCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("visualizzaElencoStatoRicette", RequestNamespace="http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it", ResponseNamespace="http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [TraceExtension.TraceExtensionAttribute()]
        [return: System.Xml.Serialization.XmlElementAttribute("visualizzaElencoStatoRicetteReturn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ElencoAnaliticoEsitoRicetteDTO visualizzaElencoStatoRicette([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] ElencoAnaliticoEsitoRicetteDTO elencoAnaliticoEsitoRicetteDTO) {
            object[] results = this.Invoke("visualizzaElencoStatoRicette", new object[] {
                        elencoAnaliticoEsitoRicetteDTO});
            return ((ElencoAnaliticoEsitoRicetteDTO)(results[0]));
        }
        
        /// <remarks/>
        public void visualizzaElencoStatoRicetteAsync(ElencoAnaliticoEsitoRicetteDTO elencoAnaliticoEsitoRicetteDTO) {
            this.visualizzaElencoStatoRicetteAsync(elencoAnaliticoEsitoRicetteDTO, null);
        }
        
        /// <remarks/>
        public void visualizzaElencoStatoRicetteAsync(ElencoAnaliticoEsitoRicetteDTO elencoAnaliticoEsitoRicetteDTO, object userState) {
            if ((this.visualizzaElencoStatoRicetteOperationCompleted == null)) {
                this.visualizzaElencoStatoRicetteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnvisualizzaElencoStatoRicetteOperationCompleted);
            }
            this.InvokeAsync("visualizzaElencoStatoRicette", new object[] {
                        elencoAnaliticoEsitoRicetteDTO}, this.visualizzaElencoStatoRicetteOperationCompleted, userState);
        }
        
        private void OnvisualizzaElencoStatoRicetteOperationCompleted(object arg) {
            if ((this.visualizzaElencoStatoRicetteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.visualizzaElencoStatoRicetteCompleted(this, new visualizzaElencoStatoRicetteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if (((url == null) 
                        || (url == string.Empty)))
            {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0)))
            {
                return true;
            }
            return false;
        }
    }

}
