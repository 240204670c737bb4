namespace PridaLix.ServiceConnector.CVPServiceDemat {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class datiFarm : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codEsenzioneField;
        
        private string descEsenzioneField;
        
        private farmaco[] farmaciField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codEsenzione {
            get {
                return this.codEsenzioneField;
            }
            set {
                this.codEsenzioneField = value;
                this.RaisePropertyChanged("codEsenzione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string descEsenzione {
            get {
                return this.descEsenzioneField;
            }
            set {
                this.descEsenzioneField = value;
                this.RaisePropertyChanged("descEsenzione");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        public farmaco[] farmaci {
            get {
                return this.farmaciField;
            }
            set {
                this.farmaciField = value;
                this.RaisePropertyChanged("farmaci");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
