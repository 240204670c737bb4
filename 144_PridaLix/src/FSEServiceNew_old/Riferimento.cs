/*
 * Defines the data contracts this program exchanges with a SOAP service through
 * DataContractSerializer, all in one XML namespace. Four classes (eventoSpecialisticoNotifica,
 * notificaSDORequest, notificheSDOResponse, notificaSDO) keep their values behind properties. Each
 * of their setters raises PropertyChanged, and each keeps unknown XML elements in ExtensionData so
 * that a read-modify-write round trip does not drop them. Four request-body classes instead expose
 * public fields with explicit DataMember Order values, which fix the element sequence on the wire.
 * Their constructors assign fields in that same sequence. Null members are left out of the XML
 * entirely, because every data member here sets EmitDefaultValue=false.
 */
namespace PridaLix.FSEServiceNew_old {
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="eventoSpecialisticoNotifica", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class eventoSpecialisticoNotifica : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// NonSerialized keeps this field out of binary ([Serializable]) serialization.
        /// DataContractSerializer still fills it through ExtensionData with any elements this
        /// contract does not declare.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets a binary stream that lacks this field deserialize without error,
        /// leaving the string null. The same rule applies to every field marked this way below.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cdaInstanceField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codBrancaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codPrestazioneField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codRicettaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codStrutturaErogatriceField;
        
        /// <summary>
        /// Kept as a plain string: nothing here parses or checks a date format, so the text is
        /// passed through exactly as set or received.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataErogazioneField;
        
        /// <summary>
        /// Also a string rather than a number, so no range or numeric check happens before
        /// serialization.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string qtaErogataField;
        
        /// <summary>
        /// Browsable(false) hides this from property grids. Unlike the data members, assigning it
        /// never raises PropertyChanged.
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
        /// The DataMember has no Order, so DataContractSerializer writes the members alphabetically
        /// by name: cdaInstance, codBranca, codPrestazione, codRicetta, codStrutturaErogatrice,
        /// dataErogazione, qtaErogata. With EmitDefaultValue=false, a null value produces no
        /// element, so the receiver cannot tell null from absent.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string cdaInstance {
            get {
                return this.cdaInstanceField;
            }
            set {
                // ReferenceEquals compares instances, not text. Assigning a different string
                // object with the same characters still stores it and raises the event. Assigning
                // the same instance, or null over null, does nothing.
                if ((object.ReferenceEquals(this.cdaInstanceField, value) != true)) {
                    this.cdaInstanceField = value;
                    // The name passed to the event is a literal string, so renaming the property
                    // without also changing this literal leaves listeners watching a stale name.
                    this.RaisePropertyChanged("cdaInstance");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codBranca {
            get {
                return this.codBrancaField;
            }
            set {
                // Same change test as cdaInstance; an empty string is a distinct value from null,
                // so setting "" after null raises the event and emits an empty element.
                if ((object.ReferenceEquals(this.codBrancaField, value) != true)) {
                    this.codBrancaField = value;
                    this.RaisePropertyChanged("codBranca");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codPrestazione {
            get {
                return this.codPrestazioneField;
            }
            set {
                // Only a change of reference triggers notification, so listeners see at most one
                // event per assignment.
                if ((object.ReferenceEquals(this.codPrestazioneField, value) != true)) {
                    this.codPrestazioneField = value;
                    this.RaisePropertyChanged("codPrestazione");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codRicetta {
            get {
                return this.codRicettaField;
            }
            set {
                // Follows the same store-then-notify order, so a handler reading codRicetta inside
                // the event already sees the new value.
                if ((object.ReferenceEquals(this.codRicettaField, value) != true)) {
                    this.codRicettaField = value;
                    this.RaisePropertyChanged("codRicetta");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codStrutturaErogatrice {
            get {
                return this.codStrutturaErogatriceField;
            }
            set {
                // Same pattern; the event fires on the thread that performs the assignment,
                // including during deserialization if that path uses the setter.
                if ((object.ReferenceEquals(this.codStrutturaErogatriceField, value) != true)) {
                    this.codStrutturaErogatriceField = value;
                    this.RaisePropertyChanged("codStrutturaErogatrice");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataErogazione {
            get {
                return this.dataErogazioneField;
            }
            set {
                // No validation occurs between receiving the value and storing it; any string,
                // including malformed dates, is accepted.
                if ((object.ReferenceEquals(this.dataErogazioneField, value) != true)) {
                    this.dataErogazioneField = value;
                    this.RaisePropertyChanged("dataErogazione");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string qtaErogata {
            get {
                return this.qtaErogataField;
            }
            set {
                // Last member in alphabetical order, so this element is written last for this
                // contract.
                if ((object.ReferenceEquals(this.qtaErogataField, value) != true)) {
                    this.qtaErogataField = value;
                    this.RaisePropertyChanged("qtaErogata");
                }
            }
        }
        
        /// <summary>
        /// Null until something subscribes; RaisePropertyChanged handles the no-subscriber case.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copies the delegate into a local first, so a handler removed on another thread between
        /// the null check and the call cannot cause a NullReferenceException. Protected, so another
        /// part of this partial class or a subclass can raise the event too.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="notificaSDORequest", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class notificaSDORequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds unknown elements from the service's XML for this contract, so they are written
        /// back when the object is serialized again.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// annoSDO, codIstituto and progSDO also appear on notificaSDO with the same names and
        /// string types. Copying between the two classes is therefore a direct assignment with no
        /// conversion.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string annoSDOField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codIstitutoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string progSDOField;
        
        /// <summary>
        /// Not part of change notification; replacing it silently swaps the preserved unknown
        /// content.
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
        /// With no Order set, the members go out alphabetically: annoSDO, codIstituto, progSDO.
        /// Null values are omitted rather than written as empty.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string annoSDO {
            get {
                return this.annoSDOField;
            }
            set {
                // Reference comparison, as in the other setters; equal text held in a new string
                // object still counts as a change.
                if ((object.ReferenceEquals(this.annoSDOField, value) != true)) {
                    this.annoSDOField = value;
                    this.RaisePropertyChanged("annoSDO");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codIstituto {
            get {
                return this.codIstitutoField;
            }
            set {
                // Sets the field before raising the event, so handlers observe the updated value.
                if ((object.ReferenceEquals(this.codIstitutoField, value) != true)) {
                    this.codIstitutoField = value;
                    this.RaisePropertyChanged("codIstituto");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string progSDO {
            get {
                return this.progSDOField;
            }
            set {
                // A null assignment over a non-null value is a change and raises the event; the
                // element then disappears from the next serialized form.
                if ((object.ReferenceEquals(this.progSDOField, value) != true)) {
                    this.progSDOField = value;
                    this.RaisePropertyChanged("progSDO");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Same local-copy guard as the other RaisePropertyChanged methods, so a concurrent
        /// unsubscribe cannot null the delegate mid-call.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="notificheSDOResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class notificheSDOResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Preserves response elements this contract does not declare, so they survive reading and
        /// re-serializing.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// The response carries a single object reference, not a collection field; whatever list
        /// elencoNotificheSDO holds lives inside that type.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private PridaLix.FSEServiceNew_old.elencoNotificheSDO elencoNotificheSDOField;
        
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
        /// When this reference is null the response contains no element for it. Callers should
        /// expect null when the service sends an empty or missing element.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public PridaLix.FSEServiceNew_old.elencoNotificheSDO elencoNotificheSDO {
            get {
                return this.elencoNotificheSDOField;
            }
            set {
                // Compares object references only; replacing the list object with another one
                // raises the event even if both hold equal content, while changes inside the same
                // object raise nothing here.
                if ((object.ReferenceEquals(this.elencoNotificheSDOField, value) != true)) {
                    this.elencoNotificheSDOField = value;
                    this.RaisePropertyChanged("elencoNotificheSDO");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Notifies only about replacement of the whole elencoNotificheSDO reference.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="notificaSDO", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class notificaSDO : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds unknown XML elements so a round trip through this type does not lose them.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string annoSDOField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codIstitutoField;
        
        /// <summary>
        /// codMessaggio and esitoNotifica are the two members this class adds over
        /// notificaSDORequest; both are strings and are never interpreted here.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codMessaggioField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string esitoNotificaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string progSDOField;
        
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
        /// Alphabetical write order for this contract is annoSDO, codIstituto, codMessaggio,
        /// esitoNotifica, progSDO, since no Order values are given.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string annoSDO {
            get {
                return this.annoSDOField;
            }
            set {
                if ((object.ReferenceEquals(this.annoSDOField, value) != true)) {
                    this.annoSDOField = value;
                    this.RaisePropertyChanged("annoSDO");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codIstituto {
            get {
                return this.codIstitutoField;
            }
            set {
                if ((object.ReferenceEquals(this.codIstitutoField, value) != true)) {
                    this.codIstitutoField = value;
                    this.RaisePropertyChanged("codIstituto");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codMessaggio {
            get {
                return this.codMessaggioField;
            }
            set {
                // Same reference-based change test; no check ties codMessaggio to esitoNotifica,
                // so either can be set without the other.
                if ((object.ReferenceEquals(this.codMessaggioField, value) != true)) {
                    this.codMessaggioField = value;
                    this.RaisePropertyChanged("codMessaggio");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string esitoNotifica {
            get {
                return this.esitoNotificaField;
            }
            set {
                // Stored exactly as given; nothing here maps the result text to any fixed set of
                // values.
                if ((object.ReferenceEquals(this.esitoNotificaField, value) != true)) {
                    this.esitoNotificaField = value;
                    this.RaisePropertyChanged("esitoNotifica");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string progSDO {
            get {
                return this.progSDOField;
            }
            set {
                // progSDO together with annoSDO and codIstituto gives the same three-field shape
                // as notificaSDORequest, so values can be copied across one to one.
                if ((object.ReferenceEquals(this.progSDOField, value) != true)) {
                    this.progSDOField = value;
                    this.RaisePropertyChanged("progSDO");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Raises PropertyChanged for every effective setter change in this class, using the
        /// captured delegate to avoid a race with unsubscribing.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getEventoDiCertificazioneRequestBody {
        
        /// <summary>
        /// These request bodies use public fields with no change notification and no ExtensionData,
        /// so unknown elements in a message of this type are not kept. Order=0 puts datiOperatore
        /// first; EditorBrowsable Advanced hides the class from default IntelliSense lists.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.FSEServiceNew_old.datiOperatore datiOperatore;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo;
        
        /// <summary>
        /// Order=2 places codice after the two header-like members; changing any Order value
        /// changes the XML sequence the service receives.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codice;
        
        /// <summary>
        /// Leaves every field null, so with EmitDefaultValue=false serializing it right away
        /// produces an empty body.
        /// </summary>
        public getEventoDiCertificazioneRequestBody() {
        }
        
        /// <summary>
        /// Parameter order matches the DataMember Order, so a positional call lines each argument
        /// up with the wire sequence.
        /// </summary>
        public getEventoDiCertificazioneRequestBody(PridaLix.FSEServiceNew_old.datiOperatore datiOperatore, PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo, string codice) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.codice = codice;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getElencoEventiSanitariRequestBody {
        
        /// <summary>
        /// Same leading pair as the other request bodies: datiOperatore at Order 0, datiApplicativo
        /// at Order 1.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.FSEServiceNew_old.datiOperatore datiOperatore;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo;
        
        /// <summary>
        /// The codFiscaleAssistibile string is sent exactly as passed in, with no format or length
        /// check.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codFiscaleAssistibile;
        
        /// <summary>
        /// dataFine (Order 3) comes before dataInizio (Order 4) on the wire and in the constructor.
        /// Both are strings, so swapping the two arguments compiles and is only noticed by the
        /// service.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string dataFine;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string dataInizio;
        
        /// <summary>
        /// The five flag fields are plain strings in Order 5 to 9. Setting one to null omits its
        /// element instead of sending an explicit value.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string flagEventoCertificato;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string flagEventoEmergenza;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string flagEventoFarmaceutico;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string flagEventoRicovero;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string flagEventoSpecialistico;
        
        /// <summary>
        /// Last element, Order 10. Its text is forwarded unchanged, since nothing here restricts
        /// the values.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string tipoOrdinamento;
        
        /// <summary>
        /// Produces a body with every field null; the caller fills fields directly before sending.
        /// </summary>
        public getElencoEventiSanitariRequestBody() {
        }
        
        /// <summary>
        /// Eleven parameters assigned one-for-one in Order sequence, so adding a member means
        /// updating both the Order numbers after it and this signature.
        /// </summary>
        public getElencoEventiSanitariRequestBody(PridaLix.FSEServiceNew_old.datiOperatore datiOperatore, PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo, string codFiscaleAssistibile, string dataFine, string dataInizio, string flagEventoCertificato, string flagEventoEmergenza, string flagEventoFarmaceutico, string flagEventoRicovero, string flagEventoSpecialistico, string tipoOrdinamento) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.codFiscaleAssistibile = codFiscaleAssistibile;
            this.dataFine = dataFine;
            this.dataInizio = dataInizio;
            this.flagEventoCertificato = flagEventoCertificato;
            this.flagEventoEmergenza = flagEventoEmergenza;
            this.flagEventoFarmaceutico = flagEventoFarmaceutico;
            this.flagEventoRicovero = flagEventoRicovero;
            this.flagEventoSpecialistico = flagEventoSpecialistico;
            this.tipoOrdinamento = tipoOrdinamento;
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getElencoEventiSanitariRicercaAvanzataRequestBody {
        
        /// <summary>
        /// Same header pair at Order 0 and 1 as the plain event-list request body.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.FSEServiceNew_old.datiOperatore datiOperatore;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo;
        
        /// <summary>
        /// Orders 2 to 4 match getElencoEventiSanitariRequestBody, including dataFine before
        /// dataInizio.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codFiscaleAssistibile;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string dataFine;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string dataInizio;
        
        /// <summary>
        /// eventoGrp at Order 5 is the one member this body adds. It shifts every flag field and
        /// tipoOrdinamento up by one (6 to 11) compared with getElencoEventiSanitariRequestBody, so
        /// the two bodies cannot share Order values.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public PridaLix.FSEServiceNew_old.eventoGrp eventoGrp;
        
        /// <summary>
        /// From here the Order numbers run one higher than the matching fields in the plain request
        /// body; code copying between the two must map fields by name, not position.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string flagEventoCertificato;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string flagEventoEmergenza;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string flagEventoFarmaceutico;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string flagEventoRicovero;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string flagEventoSpecialistico;
        
        /// <summary>
        /// Order=11 makes tipoOrdinamento the twelfth and final element.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string tipoOrdinamento;
        
        /// <summary>
        /// All fields start null, eventoGrp included, so it is omitted unless set.
        /// </summary>
        public getElencoEventiSanitariRicercaAvanzataRequestBody() {
        }
        
        /// <summary>
        /// Twelve parameters in Order sequence; eventoGrp sits between dataInizio and
        /// flagEventoCertificato, matching its Order of 5.
        /// </summary>
        public getElencoEventiSanitariRicercaAvanzataRequestBody(PridaLix.FSEServiceNew_old.datiOperatore datiOperatore, PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo, string codFiscaleAssistibile, string dataFine, string dataInizio, PridaLix.FSEServiceNew_old.eventoGrp eventoGrp, string flagEventoCertificato, string flagEventoEmergenza, string flagEventoFarmaceutico, string flagEventoRicovero, string flagEventoSpecialistico, string tipoOrdinamento) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.codFiscaleAssistibile = codFiscaleAssistibile;
            this.dataFine = dataFine;
            this.dataInizio = dataInizio;
            this.eventoGrp = eventoGrp;
            this.flagEventoCertificato = flagEventoCertificato;
            this.flagEventoEmergenza = flagEventoEmergenza;
            this.flagEventoFarmaceutico = flagEventoFarmaceutico;
            this.flagEventoRicovero = flagEventoRicovero;
            this.flagEventoSpecialistico = flagEventoSpecialistico;
            this.tipoOrdinamento = tipoOrdinamento;
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getEventoEmergenzaRequestBody {
        
        /// <summary>
        /// Same three-member shape as getEventoDiCertificazioneRequestBody, with datiOperatore at
        /// Order 0 and datiApplicativo at Order 1. The two differ only in the contract name taken
        /// from the class, because DataContract sets no Name.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.FSEServiceNew_old.datiOperatore datiOperatore;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo;
        
        /// <summary>
        /// codice is written third (Order 2) and omitted when null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codice;
        
        /// <summary>
        /// Parameterless form leaves datiOperatore, datiApplicativo and codice null until assigned.
        /// </summary>
        public getEventoEmergenzaRequestBody() {
        }
        
        /// <summary>
        /// Assigns the three fields in the same order as their DataMember Order values.
        /// </summary>
        public getEventoEmergenzaRequestBody(PridaLix.FSEServiceNew_old.datiOperatore datiOperatore, PridaLix.FSEServiceNew_old.datiApplicativo datiApplicativo, string codice) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.codice = codice;
        }
    }
}
