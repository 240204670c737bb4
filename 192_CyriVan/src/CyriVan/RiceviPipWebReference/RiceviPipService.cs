namespace CyriVan.RiceviPipWebReference {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="RiceviPipSoapBinding", Namespace="http://riceviPpip.ppip.dem.datasiel.net")]
    public partial class RiceviPipService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback riceviPipOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        public RiceviPipService()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
            this.Url = global::CyriVan.Properties.Settings.Default.CyriVan_RiceviPipWebReference_RiceviPipService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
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
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event riceviPipCompletedEventHandler riceviPipCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://riceviPpip.ppip.dem.datasiel.net", ResponseNamespace="http://riceviPpip.ppip.dem.datasiel.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("riceviPipReturn")]
        public ResponsePip riceviPip(Pip pip) {
            object[] results = this.Invoke("riceviPip", new object[] {
                        pip});
            return ((ResponsePip)(results[0]));
        }
        
        public void riceviPipAsync(Pip pip) {
            this.riceviPipAsync(pip, null);
        }
        
        public void riceviPipAsync(Pip pip, object userState) {
            if ((this.riceviPipOperationCompleted == null)) {
                this.riceviPipOperationCompleted = new System.Threading.SendOrPostCallback(this.OnriceviPipOperationCompleted);
            }
            this.InvokeAsync("riceviPip", new object[] {
                        pip}, this.riceviPipOperationCompleted, userState);
        }
        
        private void OnriceviPipOperationCompleted(object arg) {
            if ((this.riceviPipCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.riceviPipCompleted(this, new riceviPipCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Pip {
        
        private ElencoPip elencoPipField;
        
        private Intestazione intestazioneField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ElencoPip elencoPip {
            get {
                return this.elencoPipField;
            }
            set {
                this.elencoPipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Intestazione intestazione {
            get {
                return this.intestazioneField;
            }
            set {
                this.intestazioneField = value;
            }
        }

		public Pip()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ElencoPip {

		private PrestazioniPaziente[] prestazioniPazienteField;

		[System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="http://riceviPpip.ppip.dem.datasiel.net", IsNullable=false)]
        public PrestazioniPaziente[] prestazioniPaziente {
            get {
                return this.prestazioniPazienteField;
            }
            set {
                this.prestazioniPazienteField = value;
            }
        }

		public ElencoPip()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PrestazioniPaziente {
        
        private string codiceSanitarioField;
        
        private string idPazienteMwField;
        
        private string ioIdPazienteField;
        
        private Persona personaField;
        
        private PrestazioneIncentivante[] prestazioniIncentivantiField;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codiceSanitario {
            get {
                return this.codiceSanitarioField;
            }
            set {
                this.codiceSanitarioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string idPazienteMw {
            get {
                return this.idPazienteMwField;
            }
            set {
                this.idPazienteMwField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ioIdPaziente {
            get {
                return this.ioIdPazienteField;
            }
            set {
                this.ioIdPazienteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Persona persona {
            get {
                return this.personaField;
            }
            set {
                this.personaField = value;
            }
        }

		[System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Namespace="http://riceviPpip.ppip.dem.datasiel.net", IsNullable=false)]
        public PrestazioneIncentivante[] prestazioniIncentivanti {
            get {
                return this.prestazioniIncentivantiField;
            }
            set {
                this.prestazioniIncentivantiField = value;
            }
        }

		public PrestazioniPaziente()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Persona {
        
        private string codiceFiscaleField;
        
        private string cognomeField;
        
        private string nomePersonaField;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codiceFiscale {
            get {
                return this.codiceFiscaleField;
            }
            set {
                this.codiceFiscaleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string cognome {
            get {
                return this.cognomeField;
            }
            set {
                this.cognomeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomePersona {
            get {
                return this.nomePersonaField;
            }
            set {
                this.nomePersonaField = value;
            }
        }

		public Persona()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ResponsePip {

		private string descrizioneField;

		private string esitoField;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string descrizione {
            get {
                return this.descrizioneField;
            }
            set {
                this.descrizioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string esito {
            get {
                return this.esitoField;
            }
            set {
                this.esitoField = value;
            }
        }

		public ResponsePip()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SoftwareInviante {
        
        private string nomeProdottoField;
        
        private string versioneProdottoField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeProdotto {
            get {
                return this.nomeProdottoField;
            }
            set {
                this.nomeProdottoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string versioneProdotto {
            get {
                return this.versioneProdottoField;
            }
            set {
                this.versioneProdottoField = value;
            }
        }

		public SoftwareInviante()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AslDiConvenzione {
        
        private Asl aslField;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Asl asl {
            get {
                return this.aslField;
            }
            set {
                this.aslField = value;
            }
        }

		public AslDiConvenzione()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Asl {
        
        private string codiceAslField;
        
        private string codiceRegioneField;
        
        private string siglaProvinciaField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codiceAsl {
            get {
                return this.codiceAslField;
            }
            set {
                this.codiceAslField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codiceRegione {
            get {
                return this.codiceRegioneField;
            }
            set {
                this.codiceRegioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string siglaProvincia {
            get {
                return this.siglaProvinciaField;
            }
            set {
                this.siglaProvinciaField = value;
            }
        }

		public Asl()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Mmg {

		private AslDiConvenzione aslDiConvenzioneField;

		private string codiceRegionaleMmgField;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public AslDiConvenzione aslDiConvenzione {
            get {
                return this.aslDiConvenzioneField;
            }
            set {
                this.aslDiConvenzioneField = value;
            }
        }

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codiceRegionaleMmg {
            get {
                return this.codiceRegionaleMmgField;
            }
            set {
                this.codiceRegionaleMmgField = value;
            }
        }

		public Mmg()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class MedicoInviante {

		private Mmg mmgField;

		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Mmg mmg {
            get {
                return this.mmgField;
            }
            set {
                this.mmgField = value;
            }
        }

		public MedicoInviante()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Periodo {
        
        private string fineField;
        
        private string inizioField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string fine {
            get {
                return this.fineField;
            }
            set {
                this.fineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string inizio {
            get {
                return this.inizioField;
            }
            set {
                this.inizioField = value;
            }
        }

		public Periodo()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Filtro {
        
        private string categoriaField;
        
        private Periodo periodoField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string categoria {
            get {
                return this.categoriaField;
            }
            set {
                this.categoriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Periodo periodo {
            get {
                return this.periodoField;
            }
            set {
                this.periodoField = value;
            }
        }

		public Filtro()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AziendaDestinataria {
        
        private Asl aslField;
        
        private string codiceAziendaField;
        
        private string tipoCodiceAziendaField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Asl asl {
            get {
                return this.aslField;
            }
            set {
                this.aslField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codiceAzienda {
            get {
                return this.codiceAziendaField;
            }
            set {
                this.codiceAziendaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoCodiceAzienda {
            get {
                return this.tipoCodiceAziendaField;
            }
            set {
                this.tipoCodiceAziendaField = value;
            }
        }

		public AziendaDestinataria()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Intestazione {
        
        private AziendaDestinataria aziendaDestinatariaField;
        
        private string dataCompilazioneField;
        
        private string dataTrasmissioneField;
        
        private string datiTrasmessiField;
        
        private Filtro filtroField;
        
        private MedicoInviante medicoInvianteField;
        
        private SoftwareInviante softwareInvianteField;
        
        private string tipoTrasmissioneField;
        
        private string tipoXmlField;
        
        private string versioneField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public AziendaDestinataria aziendaDestinataria {
            get {
                return this.aziendaDestinatariaField;
            }
            set {
                this.aziendaDestinatariaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataCompilazione {
            get {
                return this.dataCompilazioneField;
            }
            set {
                this.dataCompilazioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataTrasmissione {
            get {
                return this.dataTrasmissioneField;
            }
            set {
                this.dataTrasmissioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string datiTrasmessi {
            get {
                return this.datiTrasmessiField;
            }
            set {
                this.datiTrasmessiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Filtro filtro {
            get {
                return this.filtroField;
            }
            set {
                this.filtroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public MedicoInviante medicoInviante {
            get {
                return this.medicoInvianteField;
            }
            set {
                this.medicoInvianteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SoftwareInviante softwareInviante {
            get {
                return this.softwareInvianteField;
            }
            set {
                this.softwareInvianteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoTrasmissione {
            get {
                return this.tipoTrasmissioneField;
            }
            set {
                this.tipoTrasmissioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoXml {
            get {
                return this.tipoXmlField;
            }
            set {
                this.tipoXmlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string versione {
            get {
                return this.versioneField;
            }
            set {
                this.versioneField = value;
            }
        }

		public Intestazione()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TipoCompetenza {
        
        private string codiceField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codice {
            get {
                return this.codiceField;
            }
            set {
                this.codiceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }

		public TipoCompetenza()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CodicePrestazione {
        
        private string codiceField;
        
        private string tipoCodiceField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codice {
            get {
                return this.codiceField;
            }
            set {
                this.codiceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoCodice {
            get {
                return this.tipoCodiceField;
            }
            set {
                this.tipoCodiceField = value;
            }
        }

		public CodicePrestazione()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schema.ppip.dem.datasiel.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PrestazioneIncentivante {
        
        private string categoriaField;
        
        private CodicePrestazione codicePrestazioneField;
        
        private string dataAutorizzazioneField;
        
        private string dataEsecuzioneField;
        
        private string idPrestazioneMwField;
        
        private string nomePrestazioneField;
        
        private string quantitaField;
        
        private TipoCompetenza tipoCompetenzaField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string categoria {
            get {
                return this.categoriaField;
            }
            set {
                this.categoriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CodicePrestazione codicePrestazione {
            get {
                return this.codicePrestazioneField;
            }
            set {
                this.codicePrestazioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataAutorizzazione {
            get {
                return this.dataAutorizzazioneField;
            }
            set {
                this.dataAutorizzazioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataEsecuzione {
            get {
                return this.dataEsecuzioneField;
            }
            set {
                this.dataEsecuzioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string idPrestazioneMw {
            get {
                return this.idPrestazioneMwField;
            }
            set {
                this.idPrestazioneMwField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomePrestazione {
            get {
                return this.nomePrestazioneField;
            }
            set {
                this.nomePrestazioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string quantita {
            get {
                return this.quantitaField;
            }
            set {
                this.quantitaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TipoCompetenza tipoCompetenza {
            get {
                return this.tipoCompetenzaField;
            }
            set {
                this.tipoCompetenzaField = value;
            }
        }

		public PrestazioneIncentivante()
        {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
		}
	}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class riceviPipCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal riceviPipCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
			tP0jjWjIt4s1dqgCsMm.jZ7Yrsjwh2VU7nHbRhr.MEcEzULuZu();
			this.results = results;
        }
        
        public ResponsePip Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ResponsePip)(this.results[0]));
            }
        }
    }
}
