/*
 * Defines the client side of a WCF request/reply service for patient data. Two data-contract types
 * carry a chronic patient's contact details and a patient summary, and MMGClient forwards five
 * operations over an IMMG channel. A caller fills a DatiPazienteCronico or PatientSummery and
 * passes it to the matching client method. The DataContractSerializer then writes it under the
 * contract name and namespace in its attribute, and the service's reply is returned to the caller
 * as is. Both data types raise PropertyChanged from their setters and keep unrecognised incoming
 * members in ExtensionData, so a read-modify-send round trip does not drop them.
 */
namespace IntegrazioneFENRATRA.ServicePrinelin {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="DatiPazienteCronico", Namespace="http://schemas.datacontract.org/2004/07/Prinelin.CCE.Integrazione.CartelleClinicheMMG")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class DatiPazienteCronico : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds members found in an incoming message that this type does not declare, so they are
        /// written back when the object is sent again. NonSerialized keeps it out of binary
        /// serialization, so only the data-contract path preserves them.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField on this and the backing fields below lets binary deserialization of a
        /// stream that lacks the field succeed, leaving the field null instead of failing.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CellulareField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceFiscaleField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescrizioneFamiliare1Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescrizioneFamiliare2Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Header HeaderField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LibrettoSanitarioField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MailField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TelefonoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TelefonoFamiliare1Field;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TelefonoFamiliare2Field;
        
        /// <summary>
        /// Browsable(false) hides this from property grids. Unlike the data members, its setter
        /// assigns directly and raises no PropertyChanged.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// A DataMember with no Name, Order or IsRequired uses the property name as the element
        /// name. It is written in alphabetical order with the other members, and it stays null when
        /// the element is absent from the message.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Cellulare {
            get {
                return this.CellulareField;
            }
            set {
                // The comparison is by reference, not by text. If the field holds a deserialized
                // "333" and a separately built string "333" is assigned, the instances differ, so
                // the field is replaced and the event fires. Assigning the same instance, or null
                // over null, changes nothing and raises nothing.
                if ((object.ReferenceEquals(this.CellulareField, value) != true)) {
                    this.CellulareField = value;
                    this.RaisePropertyChanged("Cellulare");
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
        public string DescrizioneFamiliare1 {
            get {
                return this.DescrizioneFamiliare1Field;
            }
            set {
                if ((object.ReferenceEquals(this.DescrizioneFamiliare1Field, value) != true)) {
                    this.DescrizioneFamiliare1Field = value;
                    this.RaisePropertyChanged("DescrizioneFamiliare1");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DescrizioneFamiliare2 {
            get {
                return this.DescrizioneFamiliare2Field;
            }
            set {
                if ((object.ReferenceEquals(this.DescrizioneFamiliare2Field, value) != true)) {
                    this.DescrizioneFamiliare2Field = value;
                    this.RaisePropertyChanged("DescrizioneFamiliare2");
                }
            }
        }
        
        /// <summary>
        /// Header is a nested contract object. Assigning a different instance with identical
        /// content still counts as a change here, while mutating the current instance in place
        /// raises no event from this class.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Header Header {
            get {
                return this.HeaderField;
            }
            set {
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Mail {
            get {
                return this.MailField;
            }
            set {
                if ((object.ReferenceEquals(this.MailField, value) != true)) {
                    this.MailField = value;
                    this.RaisePropertyChanged("Mail");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Telefono {
            get {
                return this.TelefonoField;
            }
            set {
                if ((object.ReferenceEquals(this.TelefonoField, value) != true)) {
                    this.TelefonoField = value;
                    this.RaisePropertyChanged("Telefono");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TelefonoFamiliare1 {
            get {
                return this.TelefonoFamiliare1Field;
            }
            set {
                if ((object.ReferenceEquals(this.TelefonoFamiliare1Field, value) != true)) {
                    this.TelefonoFamiliare1Field = value;
                    this.RaisePropertyChanged("TelefonoFamiliare1");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TelefonoFamiliare2 {
            get {
                return this.TelefonoFamiliare2Field;
            }
            set {
                if ((object.ReferenceEquals(this.TelefonoFamiliare2Field, value) != true)) {
                    this.TelefonoFamiliare2Field = value;
                    this.RaisePropertyChanged("TelefonoFamiliare2");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copying the delegate to a local first means a handler that unsubscribes on another
        /// thread between the null check and the call cannot cause a NullReferenceException.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                // Handlers run synchronously on the setter's thread after the field has already
                // been updated. An exception thrown by a handler reaches the setter's caller with
                // the new value kept.
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="PatientSummery", Namespace="http://schemas.datacontract.org/2004/07/Prinelin.CCE.Integrazione.CartelleClinicheM" +
        "MG")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class PatientSummery : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Same role as in DatiPazienteCronico: unknown incoming members survive a round trip
        /// through the serializer, but not binary serialization.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceFiscaleField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private Header HeaderField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LibrettoSanitarioField;

        /// <summary>
        /// Backing field for Summery. Like the others it is optional, so a message without the
        /// element leaves it null.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SummeryField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// CodiceFiscale and LibrettoSanitario are both carried here as well as in
        /// DatiPazienteCronico. Each is an independent optional string, and neither type checks
        /// that either one is set.
        /// </summary>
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
        public Header Header {
            get {
                return this.HeaderField;
            }
            set {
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
        /// The element name written to the message is taken from this property name exactly as
        /// spelled, so renaming the property changes the wire format unless a Name is given in the
        /// DataMember attribute.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Summery {
            get {
                return this.SummeryField;
            }
            set {
                if ((object.ReferenceEquals(this.SummeryField, value) != true)) {
                    this.SummeryField = value;
                    this.RaisePropertyChanged("Summery");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Same snapshot-then-invoke pattern as in DatiPazienteCronico, with handlers run
        /// synchronously after the field is assigned.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class MMGClient : System.ServiceModel.ClientBase<IMMG>, IMMG {
        
        /// <summary>
        /// Uses the endpoint declared in configuration for the contract named in IMMG's
        /// ConfigurationName. ClientBase requires that choice to be unambiguous, so several
        /// matching endpoints mean one of the named overloads must be used instead.
        /// </summary>
        public MMGClient() {
        }
        
        /// <summary>
        /// Selects the configured endpoint element by its name attribute, taking binding and
        /// address from it.
        /// </summary>
        public MMGClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Takes binding and behaviours from the named endpoint element but sends to the given
        /// address, overriding the address in configuration.
        /// </summary>
        public MMGClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Same as the string overload, but the address object can also carry an identity and
        /// headers.
        /// </summary>
        public MMGClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Needs no configuration at all: the caller supplies binding and address in code.
        /// </summary>
        public MMGClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Each operation forwards straight to the channel. ClientBase creates and opens the
        /// channel on first use, and any communication, timeout or fault exception from the call
        /// propagates unchanged, since nothing here catches or retries.
        /// </summary>
        public Prescrizione[] RicetteDematerializzate(PrescrizioneRequest request) {
            return base.Channel.RicetteDematerializzate(request);
        }
        
        /// <summary>
        /// Returns the service's single record for the request. Whatever the service sends,
        /// including null, is passed through without checks.
        /// </summary>
        public PazienteCronico AnagraficaPazienteCronico(PazienteCronicoRequest request) {
            return base.Channel.AnagraficaPazienteCronico(request);
        }
        
        /// <summary>
        /// The boolean comes from the service and is returned as is. Its meaning is decided by the
        /// service, and no exception is raised here for a false result.
        /// </summary>
        public bool ComunicaRecapitoPazienteCronico(DatiPazienteCronico datiPazienteCronico) {
            return base.Channel.ComunicaRecapitoPazienteCronico(datiPazienteCronico);
        }
        
        /// <summary>
        /// Sends the summary object as serialized at the moment of the call. Later edits to the
        /// same instance are not transmitted unless the method is called again.
        /// </summary>
        public bool RegistraPatientSummery(PatientSummery patientSummery) {
            return base.Channel.RegistraPatientSummery(patientSummery);
        }
        
        /// <summary>
        /// Returns the array as deserialized from the reply, with no filtering or paging here.
        /// </summary>
        public PazienteCronico[] ElencoPazientiCronici(PazientiCroniciRequest request) {
            return base.Channel.ElencoPazientiCronici(request);
        }
    }
}

namespace IntegrazioneFENRATRA.ServicePrinelin {
    /// <summary>
    /// ConfigurationName "ServicePrinelin.IMMG" is the contract name the endpoint element in the
    /// application configuration must reference.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServicePrinelin.IMMG")]
    public interface IMMG {
        
        /// <summary>
        /// Action and ReplyAction identify the message to the service's dispatcher. Changing either
        /// string without a matching change on the service side makes the operation unroutable.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMMG/RicetteDematerializzate", ReplyAction="http://tempuri.org/IMMG/RicetteDematerializzateResponse")]
        Prescrizione[] RicetteDematerializzate(PrescrizioneRequest request);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMMG/AnagraficaPazienteCronico", ReplyAction="http://tempuri.org/IMMG/AnagraficaPazienteCronicoResponse")]
        PazienteCronico AnagraficaPazienteCronico(PazienteCronicoRequest request);
        
        /// <summary>
        /// A data-contract argument is sent as the message body. The reply is a single boolean
        /// element.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMMG/ComunicaRecapitoPazienteCronico", ReplyAction="http://tempuri.org/IMMG/ComunicaRecapitoPazienteCronicoResponse")]
        bool ComunicaRecapitoPazienteCronico(DatiPazienteCronico datiPazienteCronico);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMMG/RegistraPatientSummery", ReplyAction="http://tempuri.org/IMMG/RegistraPatientSummeryResponse")]
        bool RegistraPatientSummery(PatientSummery patientSummery);

        /// <summary>
        /// Like the other operations, this is synchronous request/reply: the caller's thread waits
        /// for the response or the binding's timeout.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMMG/ElencoPazientiCronici", ReplyAction="http://tempuri.org/IMMG/ElencoPazientiCroniciResponse")]
        PazienteCronico[] ElencoPazientiCronici(PazientiCroniciRequest request);
    }
}
