/*
 * Declares the data contracts that DataContractSerializer reads and writes for one service's
 * request and reply messages. Ens_Messagebody is the shared base. It stores unmapped XML in
 * ExtensionData and raises PropertyChanged. Ens_Request and Ens_Response add no members and only
 * anchor the two branches: Request carries a single required CF string, and Response carries a
 * ResponseBody. ResponseBody holds the reply fields, including listaEsenzioni, a list whose items
 * serialize as esenzione elements. All types share one XML namespace, and every data-member setter
 * raises PropertyChanged only when the stored reference or value changes.
 */
namespace BrabeVio.EsenzioniRedditoServiceReference {
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Ens_Messagebody", Namespace="http://RicercaEsenzioniRed.central.services.auraws.aura.csi.it")]
    [global::System.SerializableAttribute()]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(BrabeVio.EsenzioniRedditoServiceReference.Response))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(BrabeVio.EsenzioniRedditoServiceReference.Ens_Response))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(BrabeVio.EsenzioniRedditoServiceReference.Request))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(BrabeVio.EsenzioniRedditoServiceReference.Ens_Request))]
    public partial class Ens_Messagebody : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// NonSerialized keeps the captured extension data out of Serializable-style formatter
        /// output; DataContractSerializer still reaches it through the ExtensionData property.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Backing delegate for PropertyChanged; the add and remove accessors below swap it
        /// atomically without a lock, and RaisePropertyChanged reads it once per call.
        /// </summary>
        private global::System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;
        
        /// <summary>
        /// On read, DataContractSerializer puts any elements it cannot map to a member here and
        /// writes them back on serialization, so unknown fields survive a read-modify-send cycle.
        /// Browsable(false) hides the property from property grids.
        /// </summary>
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
        /// Custom accessors replace the default field-like event so the handler list is updated
        /// with a compare-and-swap loop instead of a lock.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                global::System.ComponentModel.PropertyChangedEventHandler current;
                global::System.ComponentModel.PropertyChangedEventHandler expected;
                current = this.propertyChangedHandler;
                // Builds the combined delegate from a snapshot, then publishes it only if the
                // field still holds that snapshot. If another thread changed the field in between,
                // CompareExchange returns the newer value and the loop retries with it. Example:
                // two threads subscribe at once and both read null; one exchange succeeds, the
                // other sees a non-null current, combines again, and neither handler is lost.
                do {
                    expected = current;
                    global::System.ComponentModel.PropertyChangedEventHandler combined;
                    // Delegate.Combine with a null expected returns value itself, so the first
                    // subscriber needs no special case.
                    combined = ((global::System.ComponentModel.PropertyChangedEventHandler)(global::System.Delegate.Combine(expected, value)));
                    current = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandler, combined, expected);
                }
                while ((object.ReferenceEquals(current, expected) != true));
            }
            remove {
                global::System.ComponentModel.PropertyChangedEventHandler current;
                global::System.ComponentModel.PropertyChangedEventHandler expected;
                current = this.propertyChangedHandler;
                // Same retry pattern as add. Delegate.Remove drops the last occurrence of value.
                // If value was never added, combined equals expected and the exchange writes the
                // same reference back. Removing the only handler leaves the field null.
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
        /// Derived setters call this after storing the new value, so handlers already see the
        /// updated property.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // Copying to a local before the null check means a handler removed on another thread
            // between the check and the call cannot turn the invocation into a null dereference.
            global::System.ComponentModel.PropertyChangedEventHandler changedEvent = this.propertyChangedHandler;
            if ((changedEvent != null)) {
                changedEvent(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
namespace BrabeVio.EsenzioniRedditoServiceReference {
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Ens_Response", Namespace="http://RicercaEsenzioniRed.central.services.auraws.aura.csi.it")]
    [global::System.SerializableAttribute()]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(BrabeVio.EsenzioniRedditoServiceReference.Response))]
    public partial class Ens_Response : BrabeVio.EsenzioniRedditoServiceReference.Ens_Messagebody {
    }
}
namespace BrabeVio.EsenzioniRedditoServiceReference {
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Response", Namespace="http://RicercaEsenzioniRed.central.services.auraws.aura.csi.it")]
    [global::System.SerializableAttribute()]
    public partial class Response : BrabeVio.EsenzioniRedditoServiceReference.Ens_Response {
        
        /// <summary>
        /// OptionalField lets Serializable-style deserialization of data lacking this field
        /// succeed; the field then stays null.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrabeVio.EsenzioniRedditoServiceReference.ResponseBody bodyField;
        
        /// <summary>
        /// EmitDefaultValue=false omits the body element while bodyField is null, and a reply
        /// without that element leaves it null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BrabeVio.EsenzioniRedditoServiceReference.ResponseBody body {
            get {
                return this.bodyField;
            }
            set {
                // Reference comparison: assigning the same instance again raises nothing, while a
                // different instance raises "body" even if its contents are identical.
                if ((object.ReferenceEquals(this.bodyField, value) != true)) {
                    this.bodyField = value;
                    this.RaisePropertyChanged("body");
                }
            }
        }
    }
}
namespace BrabeVio.EsenzioniRedditoServiceReference {
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Ens_Request", Namespace="http://RicercaEsenzioniRed.central.services.auraws.aura.csi.it")]
    [global::System.SerializableAttribute()]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(BrabeVio.EsenzioniRedditoServiceReference.Request))]
    public partial class Ens_Request : BrabeVio.EsenzioniRedditoServiceReference.Ens_Messagebody {
    }
}
namespace BrabeVio.EsenzioniRedditoServiceReference {
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Request", Namespace="http://RicercaEsenzioniRed.central.services.auraws.aura.csi.it")]
    [global::System.SerializableAttribute()]
    public partial class Request : BrabeVio.EsenzioniRedditoServiceReference.Ens_Request {
        
        private string CFField;
        
        /// <summary>
        /// IsRequired together with EmitDefaultValue=false means CF must be non-null before
        /// serializing. DataContractSerializer throws rather than silently omit a required member,
        /// and input lacking the CF element also fails to deserialize.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string CF {
            get {
                return this.CFField;
            }
            set {
                // For strings this compares references, not text. Setting a separately built
                // string with the same characters as the current value still stores it and raises
                // "CF".
                if ((object.ReferenceEquals(this.CFField, value) != true)) {
                    this.CFField = value;
                    this.RaisePropertyChanged("CF");
                }
            }
        }
    }
}
namespace BrabeVio.EsenzioniRedditoServiceReference {
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ResponseBody", Namespace="http://RicercaEsenzioniRed.central.services.auraws.aura.csi.it")]
    [global::System.SerializableAttribute()]
    public partial class ResponseBody : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Same role as in Ens_Messagebody; ResponseBody does not derive from it and so keeps its
        /// own copy.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceRitornoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descCodiceRitornoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceRegioneField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceFiscaleField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceAslField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cognomeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nomeField;
        
        /// <summary>
        /// A value type, so it always holds a number; 0 is what remains when the element was absent
        /// on read.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long idAuraField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrabeVio.EsenzioniRedditoServiceReference.ArrayOfesenzioneResponseBodyEsenzioni listaEsenzioniField;
        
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
        /// Members without an Order, this one and descCodiceRitorno, are written before all ordered
        /// members, alphabetically among themselves. The resulting element sequence is
        /// codiceRitorno, descCodiceRitorno, then codiceRegione (2) through listaEsenzioni (8).
        /// Changing an Order value changes the sequence the serializer writes and expects.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codiceRitorno {
            get {
                return this.codiceRitornoField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceRitornoField, value) != true)) {
                    this.codiceRitornoField = value;
                    this.RaisePropertyChanged("codiceRitorno");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descCodiceRitorno {
            get {
                return this.descCodiceRitornoField;
            }
            set {
                if ((object.ReferenceEquals(this.descCodiceRitornoField, value) != true)) {
                    this.descCodiceRitornoField = value;
                    this.RaisePropertyChanged("descCodiceRitorno");
                }
            }
        }
        
        /// <summary>
        /// Only the relative order of Order values matters, so numbering starting at 2 leaves no
        /// gap in the XML.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codiceRegione {
            get {
                return this.codiceRegioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceRegioneField, value) != true)) {
                    this.codiceRegioneField = value;
                    this.RaisePropertyChanged("codiceRegione");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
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
        /// Without EmitDefaultValue=false, idAura is always written, including when it is 0.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public long idAura {
            get {
                return this.idAuraField;
            }
            set {
                // Value comparison via long.Equals, unlike the string setters: assigning 5 when
                // the field already holds 5 raises nothing.
                if ((this.idAuraField.Equals(value) != true)) {
                    this.idAuraField = value;
                    this.RaisePropertyChanged("idAura");
                }
            }
        }
        
        /// <summary>
        /// The list is held by reference. Adding or removing items inside it does not pass through
        /// this setter and raises no PropertyChanged.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public BrabeVio.EsenzioniRedditoServiceReference.ArrayOfesenzioneResponseBodyEsenzioni listaEsenzioni {
            get {
                return this.listaEsenzioniField;
            }
            set {
                if ((object.ReferenceEquals(this.listaEsenzioniField, value) != true)) {
                    this.listaEsenzioniField = value;
                    this.RaisePropertyChanged("listaEsenzioni");
                }
            }
        }
        
        /// <summary>
        /// Same lock-free subscription pattern as Ens_Messagebody, duplicated here because this
        /// class has its own base.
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
        /// Snapshot-then-invoke, as in Ens_Messagebody; each data-member setter in this class calls
        /// it with its own property name.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler changedEvent = this.propertyChangedHandler;
            if ((changedEvent != null)) {
                changedEvent(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
namespace BrabeVio.EsenzioniRedditoServiceReference {
    /// <summary>
    /// CollectionDataContract makes the serializer treat this type as a bare XML list. Each
    /// ResponseBodyEsenzioni item is written as an esenzione element in the contract namespace, and
    /// the list adds no fields of its own. An empty list writes an empty element, while a null
    /// listaEsenzioni is omitted entirely by its EmitDefaultValue=false.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfesenzioneResponseBodyEsenzioni", Namespace="http://RicercaEsenzioniRed.central.services.auraws.aura.csi.it", ItemName="esenzione")]
    [global::System.SerializableAttribute()]
    public class ArrayOfesenzioneResponseBodyEsenzioni : System.Collections.Generic.List<BrabeVio.EsenzioniRedditoServiceReference.ResponseBodyEsenzioni> {
    }
}
