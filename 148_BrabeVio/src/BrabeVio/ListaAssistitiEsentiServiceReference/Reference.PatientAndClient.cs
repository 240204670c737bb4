/*
 * Declares the message and data types for one SOAP operation, ListaAssistitiEsenti, and the client
 * that calls it. A call enters at ListaAssistitiEsentiSoapClient.ListaAssistitiEsenti. The Request
 * is placed in ListaAssistitiEsentiRequestBody as medico, and that body goes into the unwrapped
 * message contract ListaAssistitiEsentiRequest. The message is then sent through the WCF channel.
 * The result is read back from ListaAssistitiEsentiResponse.Body.ListaAssistitiEsentiResult.
 * ResponseBodyAssistiti is a separate data contract for reply records, with the same
 * extension-data and change-notification pattern as the other contracts.
 */
namespace BrabeVio.ListaAssistitiEsentiServiceReference {
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ResponseBodyAssistiti", Namespace="http://ListaAssistitiEsenti.central.services.auraws.aura.csi.it")]
    [global::System.SerializableAttribute()]
    public partial class ResponseBodyAssistiti : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Excluded from Serializable-style formatting; DataContractSerializer fills and writes it
        /// through ExtensionData, so unmapped elements in a record survive a round trip.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        /// <summary>
        /// Every field is OptionalField, so Serializable-style deserialization tolerates data
        /// lacking any of them. Missing strings stay null, and a missing idAura stays 0.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceRegioneField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceFiscaleField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceAslField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceEsenzioneField;
        
        /// <summary>
        /// dataInizio and dataFine are kept as raw strings. No parsing or format check happens
        /// here, so the text the service sends is stored unchanged.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataInizioField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataFineField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cognomeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nomeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long idAuraField;
        
        private global::System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;
        
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// The only member without an Order, so it is written first. The rest follow by Order 1 to
        /// 8, which matches the field declaration order.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codiceRegione {
            get {
                return this.codiceRegioneField;
            }
            set {
                // Reference comparison: an equal-text string from a different instance still
                // replaces the value and raises "codiceRegione". The same holds for every string
                // setter in this class.
                if ((object.ReferenceEquals(this.codiceRegioneField, value) != true)) {
                    this.codiceRegioneField = value;
                    this.RaisePropertyChanged("codiceRegione");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string codiceFiscale {
            get {
                return this.codiceFiscaleField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceFiscaleField, value) != true)) {
                    this.codiceFiscaleField = value;
                    this.RaisePropertyChanged("codiceFiscale");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codiceAsl {
            get {
                return this.codiceAslField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceAslField, value) != true)) {
                    this.codiceAslField = value;
                    this.RaisePropertyChanged("codiceAsl");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string codiceEsenzione {
            get {
                return this.codiceEsenzioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceEsenzioneField, value) != true)) {
                    this.codiceEsenzioneField = value;
                    this.RaisePropertyChanged("codiceEsenzione");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string dataInizio {
            get {
                return this.dataInizioField;
            }
            set {
                if ((object.ReferenceEquals(this.dataInizioField, value) != true)) {
                    this.dataInizioField = value;
                    this.RaisePropertyChanged("dataInizio");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string dataFine {
            get {
                return this.dataFineField;
            }
            set {
                if ((object.ReferenceEquals(this.dataFineField, value) != true)) {
                    this.dataFineField = value;
                    this.RaisePropertyChanged("dataFine");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string cognome {
            get {
                return this.cognomeField;
            }
            set {
                if ((object.ReferenceEquals(this.cognomeField, value) != true)) {
                    this.cognomeField = value;
                    this.RaisePropertyChanged("cognome");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string nome {
            get {
                return this.nomeField;
            }
            set {
                if ((object.ReferenceEquals(this.nomeField, value) != true)) {
                    this.nomeField = value;
                    this.RaisePropertyChanged("nome");
                }
            }
        }
        
        /// <summary>
        /// No EmitDefaultValue=false, so idAura is always serialized, 0 included.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public long idAura {
            get {
                return this.idAuraField;
            }
            set {
                // Compares by value, so reassigning the current number raises nothing.
                if ((this.idAuraField.Equals(value) != true)) {
                    this.idAuraField = value;
                    this.RaisePropertyChanged("idAura");
                }
            }
        }
        
        /// <summary>
        /// Lock-free subscription: combine from a snapshot, publish with CompareExchange, and retry
        /// if another thread replaced the delegate first, so concurrent subscribers are never lost.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                global::System.ComponentModel.PropertyChangedEventHandler current;
                global::System.ComponentModel.PropertyChangedEventHandler expected;
                current = this.propertyChangedHandler;
                do {
                    expected = current;
                    global::System.ComponentModel.PropertyChangedEventHandler combined;
                    combined = ((global::System.ComponentModel.PropertyChangedEventHandler)(global::System.Delegate.Combine(expected, value)));
                    current = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, combined, expected);
                }
                while ((object.ReferenceEquals(current, expected) != true));
            }
            // Mirror of add using Delegate.Remove. Removing a handler that was never added
            // rewrites the same reference and changes nothing.
            remove {
                global::System.ComponentModel.PropertyChangedEventHandler current;
                global::System.ComponentModel.PropertyChangedEventHandler expected;
                current = this.propertyChangedHandler;
                do {
                    expected = current;
                    global::System.ComponentModel.PropertyChangedEventHandler combined;
                    combined = ((global::System.ComponentModel.PropertyChangedEventHandler)(global::System.Delegate.Remove(expected, value)));
                    current = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, combined, expected);
                }
                while ((object.ReferenceEquals(current, expected) != true));
            }
        }
        
        /// <summary>
        /// Reading the field once into a local keeps a concurrent unsubscribe from nulling the
        /// delegate between the check and the call.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler changedEvent = this.propertyChangedHandler;
            if ((changedEvent != null)) {
                changedEvent(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
namespace BrabeVio.ListaAssistitiEsentiServiceReference {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ListaAssistitiEsentiRequest {
        
        /// <summary>
        /// IsWrapped=false adds no operation wrapper element, so this member's Name,
        /// ListaAssistitiEsenti, is the element placed directly inside the SOAP body. Renaming it
        /// or its namespace changes the XML the service receives.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="ListaAssistitiEsenti", Namespace="http://ListaAssistitiEsenti.central.services.auraws.aura.csi.it", Order=0)]
        public BrabeVio.ListaAssistitiEsentiServiceReference.ListaAssistitiEsentiRequestBody Body;
        
        /// <summary>
        /// The parameterless form leaves Body null; it must be set before sending, as the client's
        /// public ListaAssistitiEsenti method does.
        /// </summary>
        public ListaAssistitiEsentiRequest() {
        }
        
        public ListaAssistitiEsentiRequest(BrabeVio.ListaAssistitiEsentiServiceReference.ListaAssistitiEsentiRequestBody Body) {
            this.Body = Body;
        }
    }
}
namespace BrabeVio.ListaAssistitiEsentiServiceReference {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://ListaAssistitiEsenti.central.services.auraws.aura.csi.it")]
    public partial class ListaAssistitiEsentiRequestBody {
        
        /// <summary>
        /// EmitDefaultValue=false: a null medico is left out, so an empty ListaAssistitiEsenti
        /// element is sent.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public BrabeVio.ListaAssistitiEsentiServiceReference.Request medico;
        
        public ListaAssistitiEsentiRequestBody() {
        }
        
        public ListaAssistitiEsentiRequestBody(BrabeVio.ListaAssistitiEsentiServiceReference.Request medico) {
            this.medico = medico;
        }
    }
}
namespace BrabeVio.ListaAssistitiEsentiServiceReference {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ListaAssistitiEsentiResponse {
        
        /// <summary>
        /// To bind to Body, the reply's body element must carry this name and namespace.
        /// </summary>
        [global::System.ServiceModel.MessageBodyMemberAttribute(Name="ListaAssistitiEsentiResponse", Namespace="http://ListaAssistitiEsenti.central.services.auraws.aura.csi.it", Order=0)]
        public BrabeVio.ListaAssistitiEsentiServiceReference.ListaAssistitiEsentiResponseBody Body;
        
        public ListaAssistitiEsentiResponse() {
        }
        
        public ListaAssistitiEsentiResponse(BrabeVio.ListaAssistitiEsentiServiceReference.ListaAssistitiEsentiResponseBody Body) {
            this.Body = Body;
        }
    }
}
namespace BrabeVio.ListaAssistitiEsentiServiceReference {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://ListaAssistitiEsenti.central.services.auraws.aura.csi.it")]
    public partial class ListaAssistitiEsentiResponseBody {
        
        /// <summary>
        /// EmitDefaultValue=false: a null result is omitted when writing, and an absent element
        /// leaves this field null on read.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public BrabeVio.ListaAssistitiEsentiServiceReference.Response ListaAssistitiEsentiResult;
        
        public ListaAssistitiEsentiResponseBody() {
        }
        
        public ListaAssistitiEsentiResponseBody(BrabeVio.ListaAssistitiEsentiServiceReference.Response ListaAssistitiEsentiResult) {
            this.ListaAssistitiEsentiResult = ListaAssistitiEsentiResult;
        }
    }
}
namespace BrabeVio.ListaAssistitiEsentiServiceReference {
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ListaAssistitiEsentiSoapClient : global::System.ServiceModel.ClientBase<BrabeVio.ListaAssistitiEsentiServiceReference.ListaAssistitiEsentiSoap>, ListaAssistitiEsentiSoap {
        
        /// <summary>
        /// Reads the client endpoint for this contract from application configuration; ClientBase
        /// throws if no matching endpoint is configured or if more than one is.
        /// </summary>
        public ListaAssistitiEsentiSoapClient() {
        }
        
        /// <summary>
        /// Picks the configured endpoint whose name matches endpointConfigurationName, taking its
        /// binding and address from configuration.
        /// </summary>
        public ListaAssistitiEsentiSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Keeps the named endpoint's binding and behaviours from configuration but sends to
        /// remoteAddress instead of the configured address.
        /// </summary>
        public ListaAssistitiEsentiSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ListaAssistitiEsentiSoapClient(string endpointConfigurationName, global::System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Builds the client entirely in code from the given binding and address, with no
        /// configuration lookup.
        /// </summary>
        public ListaAssistitiEsentiSoapClient(global::System.ServiceModel.Channels.Binding binding, global::System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Explicit interface implementation: this message-contract overload is reachable only
        /// through ListaAssistitiEsentiSoap, leaving the simpler Request overload below as the
        /// public entry. base.Channel is the proxy ClientBase creates. The call blocks until the
        /// reply arrives, and SOAP faults or transport failures surface as exceptions.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BrabeVio.ListaAssistitiEsentiServiceReference.ListaAssistitiEsentiResponse BrabeVio.ListaAssistitiEsentiServiceReference.ListaAssistitiEsentiSoap.ListaAssistitiEsenti(BrabeVio.ListaAssistitiEsentiServiceReference.ListaAssistitiEsentiRequest request) {
            return base.Channel.ListaAssistitiEsenti(request);
        }
        
        public BrabeVio.ListaAssistitiEsentiServiceReference.Response ListaAssistitiEsenti(BrabeVio.ListaAssistitiEsentiServiceReference.Request medico) {
            // Builds the envelope in two levels, message then Body, before medico can be assigned.
            // Skipping the Body allocation would make the next line throw.
            BrabeVio.ListaAssistitiEsentiServiceReference.ListaAssistitiEsentiRequest inValue = new BrabeVio.ListaAssistitiEsentiServiceReference.ListaAssistitiEsentiRequest();
            inValue.Body = new BrabeVio.ListaAssistitiEsentiServiceReference.ListaAssistitiEsentiRequestBody();
            inValue.Body.medico = medico;
            // The cast is required because the message-contract overload is an explicit interface
            // member. Without it, the call binds to this public method, whose parameter is a
            // Request, and does not compile.
            BrabeVio.ListaAssistitiEsentiServiceReference.ListaAssistitiEsentiResponse retVal = ((BrabeVio.ListaAssistitiEsentiServiceReference.ListaAssistitiEsentiSoap)(this)).ListaAssistitiEsenti(inValue);
            // If the reply came back with no Body, this dereference throws NullReferenceException;
            // a null ListaAssistitiEsentiResult is simply returned as null.
            return retVal.Body.ListaAssistitiEsentiResult;
        }
    }
}
