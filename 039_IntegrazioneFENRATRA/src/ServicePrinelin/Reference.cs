/*
 * Data-contract types exchanged with the ServicePrinelin service. PrescrizioneRequest carries
 * patient identifiers and a last-search timestamp, plus a nested Header holding Username, Password
 * and SectionId. Prescrizione describes one prescription: its patient data, the prescribing
 * CodiceFiscaleMedico, the date and an array of PrescrizioneRicettaType entries. All three classes
 * follow one pattern. Each property wraps a private field, and each setter raises PropertyChanged
 * only when its comparison sees a change. ExtensionData keeps members the contract does not know,
 * so they survive a deserialize-then-serialize cycle. ExtPrescrizione in Strutture derives from
 * Prescrizione and hides ElencoRicette to add selection flags.
 */
namespace IntegrazioneFENRATRA.ServicePrinelin {
    using System.Runtime.Serialization;
    using System;
    
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="PrescrizioneRequest", Namespace="http://schemas.datacontract.org/2004/07/Prinelin.CCE.Integrazione.Car" +
        "telleClinicheMMG")]
    [global::System.SerializableAttribute()]
    public partial class PrescrizioneRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// ExtensionData is marked NonSerialized, so binary serialization of this Serializable
        /// class drops it. The data-contract serializer fills and writes it through the
        /// ExtensionData property instead.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField here and on the other fields lets binary deserialization accept a stream
        /// that lacks the field, leaving it at its default instead of failing.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceFiscaleField;
        
        /// <summary>
        /// Nullable, so the timestamp can be left unset; a null value is written as a nil element
        /// rather than omitted.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DataOraUltimaRicercaField;
        
        /// <summary>
        /// The request holds only a reference to the Header. Later changes to that Header's own
        /// properties raise Header's event, not this request's PropertyChanged.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private IntegrazioneFENRATRA.ServicePrinelin.Header HeaderField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LibrettoSanitarioField;
        
        /// <summary>
        /// BrowsableAttribute(false) keeps this property out of property grids bound to the object.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// DataMember with no Name or Order uses the property name on the wire, and the serializer
        /// orders such members alphabetically. That is why CodiceFiscale comes before
        /// DataOraUltimaRicerca, Header and LibrettoSanitario.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CodiceFiscale {
            get {
                return this.CodiceFiscaleField;
            }
            set {
                // Strings are compared by reference, not content. A different string instance with
                // the same text is still stored and raises PropertyChanged; the same instance, or
                // null over null, does nothing.
                if ((object.ReferenceEquals(this.CodiceFiscaleField, value) != true)) {
                    this.CodiceFiscaleField = value;
                    this.RaisePropertyChanged("CodiceFiscale");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DataOraUltimaRicerca {
            get {
                return this.DataOraUltimaRicercaField;
            }
            set {
                // Nullable<DateTime>.Equals compares values, so null over null or the same instant
                // raises no event. Null to a date, or one date to another, does.
                if ((this.DataOraUltimaRicercaField.Equals(value) != true)) {
                    this.DataOraUltimaRicercaField = value;
                    this.RaisePropertyChanged("DataOraUltimaRicerca");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public IntegrazioneFENRATRA.ServicePrinelin.Header Header {
            get {
                return this.HeaderField;
            }
            set {
                // Same reference test as the string setters: a new Header instance raises the
                // event even when all its fields match the old one.
                if ((object.ReferenceEquals(this.HeaderField, value) != true)) {
                    this.HeaderField = value;
                    this.RaisePropertyChanged("Header");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LibrettoSanitario {
            get {
                return this.LibrettoSanitarioField;
            }
            set {
                if ((object.ReferenceEquals(this.LibrettoSanitarioField, value) != true)) {
                    this.LibrettoSanitarioField = value;
                    this.RaisePropertyChanged("LibrettoSanitario");
                }
            }
        }
        
        /// <summary>
        /// Raised only by the property setters through RaisePropertyChanged; assigning
        /// ExtensionData never raises it.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Protected and non-virtual, so the setters of this class bind to it directly, and a
        /// same-named method declared in a subclass does not intercept these notifications.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the delegate to a local keeps the null check and the call on one instance. A
            // handler removed on another thread between the two cannot then cause a
            // NullReferenceException.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Header", Namespace="http://schemas.datacontract.org/2004/07/Prinelin.CCE.Integrazione.Car" +
        "telleClinicheMMG")]
    [global::System.SerializableAttribute()]
    public partial class Header : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Credential block carried in PrescrizioneRequest.Header, with the same field, setter and
        /// notification pattern and its own PropertyChanged event.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PasswordField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SectionIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UsernameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                // Reference comparison as elsewhere: the same password text in a new string
                // instance counts as a change and raises the event.
                if ((object.ReferenceEquals(this.PasswordField, value) != true)) {
                    this.PasswordField = value;
                    this.RaisePropertyChanged("Password");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SectionId {
            get {
                return this.SectionIdField;
            }
            set {
                if ((object.ReferenceEquals(this.SectionIdField, value) != true)) {
                    this.SectionIdField = value;
                    this.RaisePropertyChanged("SectionId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Username {
            get {
                return this.UsernameField;
            }
            set {
                if ((object.ReferenceEquals(this.UsernameField, value) != true)) {
                    this.UsernameField = value;
                    this.RaisePropertyChanged("Username");
                }
            }
        }
        
        /// <summary>
        /// Listeners here hear only Header's own property changes, not those of a
        /// PrescrizioneRequest that holds it.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Prescrizione", Namespace="")]
    [global::System.SerializableAttribute()]
    public partial class Prescrizione : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Prescription record; ExtPrescrizione builds a copy of it property by property, so
        /// members added here must also be copied there to reach the copy.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// A plain bool defaults to false when the element is missing on deserialization. The
        /// setter compares by value, so writing the same flag twice raises at most one event.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CancellataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceFiscaleField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceFiscaleMedicoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CognomeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DataNascitaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DataPrescrizioneField;
        
        /// <summary>
        /// Array of recipes, replaced only as a whole through the ElencoRicette setter. Changing an
        /// element inside the existing array raises no PropertyChanged.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private IntegrazioneFENRATRA.ServicePrinelin.PrescrizioneRicettaType[] ElencoRicetteField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdPrescrizioneField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LibrettoSanitarioField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NomeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SessoField;
        
        /// <summary>
        /// ExtPrescrizione copies this reference from its source, so the copy writes back the same
        /// unknown members when serialized.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Cancellata {
            get {
                return this.CancellataField;
            }
            set {
                if ((this.CancellataField.Equals(value) != true)) {
                    this.CancellataField = value;
                    this.RaisePropertyChanged("Cancellata");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CodiceFiscale {
            get {
                return this.CodiceFiscaleField;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceFiscaleField, value) != true)) {
                    this.CodiceFiscaleField = value;
                    this.RaisePropertyChanged("CodiceFiscale");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CodiceFiscaleMedico {
            get {
                return this.CodiceFiscaleMedicoField;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceFiscaleMedicoField, value) != true)) {
                    this.CodiceFiscaleMedicoField = value;
                    this.RaisePropertyChanged("CodiceFiscaleMedico");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Cognome {
            get {
                return this.CognomeField;
            }
            set {
                if ((object.ReferenceEquals(this.CognomeField, value) != true)) {
                    this.CognomeField = value;
                    this.RaisePropertyChanged("Cognome");
                }
            }
        }
        
        /// <summary>
        /// DataNascita and DataPrescrizione use the same nullable value comparison as
        /// DataOraUltimaRicerca: null to null raises nothing.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DataNascita {
            get {
                return this.DataNascitaField;
            }
            set {
                if ((this.DataNascitaField.Equals(value) != true)) {
                    this.DataNascitaField = value;
                    this.RaisePropertyChanged("DataNascita");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DataPrescrizione {
            get {
                return this.DataPrescrizioneField;
            }
            set {
                if ((this.DataPrescrizioneField.Equals(value) != true)) {
                    this.DataPrescrizioneField = value;
                    this.RaisePropertyChanged("DataPrescrizione");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public IntegrazioneFENRATRA.ServicePrinelin.PrescrizioneRicettaType[] ElencoRicette {
            get {
                return this.ElencoRicetteField;
            }
            set {
                // ExtPrescrizione hides this property with an ExtPrescrizioneRicettaType[] version
                // whose setter also writes here. Code holding a Prescrizione reference, including
                // the serializer, reads this base array.
                if ((object.ReferenceEquals(this.ElencoRicetteField, value) != true)) {
                    this.ElencoRicetteField = value;
                    this.RaisePropertyChanged("ElencoRicette");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string IdPrescrizione {
            get {
                return this.IdPrescrizioneField;
            }
            set {
                if ((object.ReferenceEquals(this.IdPrescrizioneField, value) != true)) {
                    this.IdPrescrizioneField = value;
                    this.RaisePropertyChanged("IdPrescrizione");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LibrettoSanitario {
            get {
                return this.LibrettoSanitarioField;
            }
            set {
                if ((object.ReferenceEquals(this.LibrettoSanitarioField, value) != true)) {
                    this.LibrettoSanitarioField = value;
                    this.RaisePropertyChanged("LibrettoSanitario");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Nome {
            get {
                return this.NomeField;
            }
            set {
                if ((object.ReferenceEquals(this.NomeField, value) != true)) {
                    this.NomeField = value;
                    this.RaisePropertyChanged("Nome");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Sesso {
            get {
                return this.SessoField;
            }
            set {
                if ((object.ReferenceEquals(this.SessoField, value) != true)) {
                    this.SessoField = value;
                    this.RaisePropertyChanged("Sesso");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Same copy-then-invoke pattern. ExtPrescrizione declares a public RaisePropertyChanged
        /// that hides this one by name, but these setters still call this version.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
