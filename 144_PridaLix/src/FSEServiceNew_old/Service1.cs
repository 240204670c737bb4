/*
 * Describes the XML message shapes that DataContractSerializer reads and writes for a service
 * exchange: seven classes that share one contract namespace, each holding optional string values
 * or references to other contract objects. On input, the serializer fills each member through its
 * property setter. Callers then read the values through the getters. On output, the same
 * properties are read back and any member left null is omitted. Every class keeps unmatched XML in
 * ExtensionData so that a read-then-write round trip does not lose it, and every setter notifies
 * PropertyChanged listeners when the stored reference changes. Warning 1591 (missing XML doc
 * comment on a public member) is switched off for the file and restored after the last class.
 */
#pragma warning disable 1591

namespace PridaLix.FSEServiceNew_old
{
    /// <summary>
    /// The contract Name is fixed to the class name, so renaming the C# class leaves the XML
    /// element name unchanged. Renaming a property changes its wire name, because no DataMember
    /// sets a Name. With no Order values, the serializer writes members in alphabetical order,
    /// which matches the declaration order here. Serializable lets the type also go through
    /// formatters that serialize fields, and the field attributes below apply to those formatters.
    /// DebuggerStepThrough makes the debugger skip these accessors when stepping.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ricoveroOrdinario", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class ricoveroOrdinario : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Receives any XML elements the data contract serializer could not match to a member, so
        /// they can be written out again unchanged. NonSerialized keeps this field out of
        /// formatters driven by the Serializable attribute.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets a field-based stream that lacks this value still deserialize: the
        /// field stays null instead of the read failing.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codEventoEmergenzaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceTipoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descTipoField;
        
        /// <summary>
        /// Holds a reference to a separate contract object rather than a copy of its values. It is
        /// null whenever the incoming XML had no such element.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoTrasferimenti elencoTrasferimentiField;
        
        /// <summary>
        /// The value is stored as text, and nothing in this class parses it as a number or checks a
        /// range, so whatever text arrives is passed on as-is.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string pesoNascitaField;
        
        /// <summary>
        /// Browsable(false) hides this property from property grids. Unlike the data members, its
        /// setter neither compares values nor raises PropertyChanged, so replacing the extension
        /// data is silent to listeners.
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
        /// EmitDefaultValue=false means a null value is left out of the outgoing XML entirely
        /// rather than written as a nil element. An empty string is not the default for string, so
        /// it is still written as an empty element.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codEventoEmergenza {
            get {
                return this.codEventoEmergenzaField;
            }
            set {
                // ReferenceEquals compares identity, not content. Assigning the instance already
                // stored does nothing, and null over null raises nothing. A different string
                // object with the same text, such as one built at runtime, still counts as a
                // change: it is stored and the event fires.
                if ((object.ReferenceEquals(this.codEventoEmergenzaField, value) != true)) {
                    this.codEventoEmergenzaField = value;
                    this.RaisePropertyChanged("codEventoEmergenza");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codiceTipo {
            get {
                return this.codiceTipoField;
            }
            set {
                // Same identity test as the other setters: the field is updated first and the
                // notification follows. A listener therefore always sees the new value when it
                // reads codiceTipo.
                if ((object.ReferenceEquals(this.codiceTipoField, value) != true)) {
                    this.codiceTipoField = value;
                    this.RaisePropertyChanged("codiceTipo");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descTipo {
            get {
                return this.descTipoField;
            }
            set {
                // Only this member's name is passed to RaisePropertyChanged. Listeners that watch
                // codiceTipo are not told when descTipo changes, even though the two are read
                // together.
                if ((object.ReferenceEquals(this.descTipoField, value) != true)) {
                    this.descTipoField = value;
                    this.RaisePropertyChanged("descTipo");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public elencoTrasferimenti elencoTrasferimenti {
            get {
                return this.elencoTrasferimentiField;
            }
            set {
                // Only replacing the whole object triggers the notification. Edits made later
                // inside the referenced elencoTrasferimenti object raise nothing on this parent,
                // because no handler links them.
                if ((object.ReferenceEquals(this.elencoTrasferimentiField, value) != true)) {
                    this.elencoTrasferimentiField = value;
                    this.RaisePropertyChanged("elencoTrasferimenti");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string pesoNascita {
            get {
                return this.pesoNascitaField;
            }
            set {
                // Setting pesoNascita to null later removes it from the next serialized message,
                // because of EmitDefaultValue=false on the property.
                if ((object.ReferenceEquals(this.pesoNascitaField, value) != true)) {
                    this.pesoNascitaField = value;
                    this.RaisePropertyChanged("pesoNascita");
                }
            }
        }
        
        /// <summary>
        /// Stays null until a handler subscribes. RaisePropertyChanged checks for that, so a setter
        /// called with no listeners only stores the value.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copies the delegate into a local before testing it. A handler removed by another thread
        /// between the test and the call then cannot cause a NullReferenceException. Handlers run
        /// synchronously on the caller's thread, so an exception thrown by one escapes from the
        /// property setter after the field has already changed.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Four optional strings with the same contract, notification and extension-data behaviour as
    /// ricoveroOrdinario. Each member is independent: nothing here keeps a code and its description
    /// consistent or requires either one to be present.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="diagnosi", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class diagnosi : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Stores unknown elements found while reading a diagnosi element, and writes them back
        /// when the same object is serialized again.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Code and description arrive as separate strings. Either one can be null while the other
        /// is set, and each is omitted from the output on its own when null.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceDiagnosiField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrizioneDiagnosiField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string flagTipoDiagnosiField;
        
        /// <summary>
        /// Kept as text, so a value such as "01" keeps its leading zero. Nothing converts it to an
        /// integer or checks that it is unique among sibling elements.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numeroDiagnosiField;
        
        /// <summary>
        /// Hidden from designers, and assigned directly without a change test, exactly as in the
        /// other contract classes.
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
        /// A null value produces no codiceDiagnosi element in the output. A reader of that XML
        /// therefore gets null back, not an empty string.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codiceDiagnosi {
            get {
                return this.codiceDiagnosiField;
            }
            set {
                // Reference comparison here means that two diagnosi objects holding equal codes
                // are still different instances, and each raises its own events.
                if ((object.ReferenceEquals(this.codiceDiagnosiField, value) != true)) {
                    this.codiceDiagnosiField = value;
                    this.RaisePropertyChanged("codiceDiagnosi");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descrizioneDiagnosi {
            get {
                return this.descrizioneDiagnosiField;
            }
            set {
                if ((object.ReferenceEquals(this.descrizioneDiagnosiField, value) != true)) {
                    this.descrizioneDiagnosiField = value;
                    this.RaisePropertyChanged("descrizioneDiagnosi");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string flagTipoDiagnosi {
            get {
                return this.flagTipoDiagnosiField;
            }
            set {
                // As with every setter here, the stored field changes before listeners are called.
                // A handler that throws cannot roll the value back.
                if ((object.ReferenceEquals(this.flagTipoDiagnosiField, value) != true)) {
                    this.flagTipoDiagnosiField = value;
                    this.RaisePropertyChanged("flagTipoDiagnosi");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string numeroDiagnosi {
            get {
                return this.numeroDiagnosiField;
            }
            set {
                if ((object.ReferenceEquals(this.numeroDiagnosiField, value) != true)) {
                    this.numeroDiagnosiField = value;
                    this.RaisePropertyChanged("numeroDiagnosi");
                }
            }
        }
        
        /// <summary>
        /// Each diagnosi instance has its own event, so subscribing to one diagnosis does not
        /// observe any other.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Same copy-then-invoke pattern as the other classes. The protected access lets a derived
        /// type raise notifications for names of its own choosing.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// The smallest of the list-item shapes: two optional strings under the shared namespace. An
    /// element with neither value set serializes with no child elements, apart from anything held
    /// in ExtensionData.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="endoprotesi", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class endoprotesi : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Not written by field-based formatters. After such a round trip, any unmatched XML
        /// captured earlier is gone.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrizioneEndoprotesiField;
        
        /// <summary>
        /// Like the other number-like members, this is text. Ordering or counting endoprotesi items
        /// by this value would need parsing outside this class.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numeroEndoprotesiField;
        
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
        /// EmitDefaultValue=false drops the element whenever the description is null, so receivers
        /// must treat its absence as "not given".
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descrizioneEndoprotesi {
            get {
                return this.descrizioneEndoprotesiField;
            }
            set {
                // Reassigning the same string instance raises no event, so code that relies on the
                // notification to refresh a view must assign a new value.
                if ((object.ReferenceEquals(this.descrizioneEndoprotesiField, value) != true)) {
                    this.descrizioneEndoprotesiField = value;
                    this.RaisePropertyChanged("descrizioneEndoprotesi");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string numeroEndoprotesi {
            get {
                return this.numeroEndoprotesiField;
            }
            set {
                if ((object.ReferenceEquals(this.numeroEndoprotesiField, value) != true)) {
                    this.numeroEndoprotesiField = value;
                    this.RaisePropertyChanged("numeroEndoprotesi");
                }
            }
        }
        
        /// <summary>
        /// The backing delegate of this field-like event belongs to the instance. Subscribers keep
        /// a reference to it only as long as they stay subscribed.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Property names are passed as literal strings. Renaming a property without changing the
        /// literal makes listeners receive a name that no longer exists.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Five optional strings describing one item. It follows the same pattern as the other classes:
    /// identity-based change detection, omission of nulls and capture of unknown XML.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="intervento", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class intervento : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceInterventoField;
        
        /// <summary>
        /// The date travels as text in whatever form the XML carried, with no parsing or validation
        /// here. Comparing or sorting by it uses string order unless the caller converts it first.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataInterventoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrizioneInterventoField;
        
        /// <summary>
        /// A flag stored as an arbitrary string. The class accepts any value, including empty,
        /// without checking it against a set of allowed codes.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string flagTipoInterventoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numeroInterventoField;
        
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
        /// With no Name in DataMember, the element is written as codiceIntervento. Changing the
        /// property name changes the XML that other parties must accept.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codiceIntervento {
            get {
                return this.codiceInterventoField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceInterventoField, value) != true)) {
                    this.codiceInterventoField = value;
                    this.RaisePropertyChanged("codiceIntervento");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataIntervento {
            get {
                return this.dataInterventoField;
            }
            set {
                // The identity test applies to the date string as to any other. A reparsed but
                // identical date string built at runtime still triggers a notification.
                if ((object.ReferenceEquals(this.dataInterventoField, value) != true)) {
                    this.dataInterventoField = value;
                    this.RaisePropertyChanged("dataIntervento");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descrizioneIntervento {
            get {
                return this.descrizioneInterventoField;
            }
            set {
                if ((object.ReferenceEquals(this.descrizioneInterventoField, value) != true)) {
                    this.descrizioneInterventoField = value;
                    this.RaisePropertyChanged("descrizioneIntervento");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string flagTipoIntervento {
            get {
                return this.flagTipoInterventoField;
            }
            set {
                // Notification fires only after the flag is stored, so a handler reading
                // flagTipoIntervento sees the new flag.
                if ((object.ReferenceEquals(this.flagTipoInterventoField, value) != true)) {
                    this.flagTipoInterventoField = value;
                    this.RaisePropertyChanged("flagTipoIntervento");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string numeroIntervento {
            get {
                return this.numeroInterventoField;
            }
            set {
                if ((object.ReferenceEquals(this.numeroInterventoField, value) != true)) {
                    this.numeroInterventoField = value;
                    this.RaisePropertyChanged("numeroIntervento");
                }
            }
        }
        
        /// <summary>
        /// One event serves all five properties, so handlers tell them apart by the PropertyName in
        /// the event arguments.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Invoked only from this class's setters and any derived class. The ExtensionData setter
        /// never calls it.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// A single-member shape. When dataAccesso is null the element is still written, but it
    /// contains only whatever ExtensionData holds.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="accessoInDH", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class accessoInDH : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Because this contract has only one known member, almost any extra child element in the
        /// incoming XML ends up here rather than on a property.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataAccessoField;
        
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
        /// The date stays a string, so its format is whatever the sender used and is not checked
        /// when it is read or written.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataAccesso {
            get {
                return this.dataAccessoField;
            }
            set {
                // Assigning null after a value clears the field and raises the event. The next
                // serialization then omits dataAccesso completely.
                if ((object.ReferenceEquals(this.dataAccessoField, value) != true)) {
                    this.dataAccessoField = value;
                    this.RaisePropertyChanged("dataAccesso");
                }
            }
        }
        
        /// <summary>
        /// Null for freshly deserialized objects until code subscribes, so reading a message raises
        /// no notifications.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Identical in behaviour to the helper in the other classes. Each class carries its own
        /// copy because none shares a base class apart from object.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Five optional strings for one item. Code, description, number and date are stored side by
    /// side with no rule tying them together.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="trasferimentoInterno", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class trasferimentoInterno : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// The code and descRepartoTrasferimento are independent. Setting one does not fill, clear
        /// or check the other.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codSpecialitaTrasferimentoField;
        
        /// <summary>
        /// Kept as text, so a missing date is null, an empty one is "", and only the null case is
        /// dropped from the XML.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataTrasferimentoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descRepartoTrasferimentoField;
        
        /// <summary>
        /// The number is a string, so numeric ordering of several transfers requires conversion by
        /// the caller. In string order, "10" sorts before "9".
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numeroTrasferimentoField;
        
        /// <summary>
        /// Each field is written only when set. A receiver must cope with any subset of these five
        /// elements.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string progrRepartoTrasferimentoField;
        
        /// <summary>
        /// Not notified on change. A listener that tracks this object sees edits to the five data
        /// members but not replacements of the extension data.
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codSpecialitaTrasferimento {
            get {
                return this.codSpecialitaTrasferimentoField;
            }
            set {
                // Reference comparison, not string equality, decides whether the event fires.
                // Equal text held in a new instance still counts as a change.
                if ((object.ReferenceEquals(this.codSpecialitaTrasferimentoField, value) != true)) {
                    this.codSpecialitaTrasferimentoField = value;
                    this.RaisePropertyChanged("codSpecialitaTrasferimento");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataTrasferimento {
            get {
                return this.dataTrasferimentoField;
            }
            set {
                if ((object.ReferenceEquals(this.dataTrasferimentoField, value) != true)) {
                    this.dataTrasferimentoField = value;
                    this.RaisePropertyChanged("dataTrasferimento");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descRepartoTrasferimento {
            get {
                return this.descRepartoTrasferimentoField;
            }
            set {
                if ((object.ReferenceEquals(this.descRepartoTrasferimentoField, value) != true)) {
                    this.descRepartoTrasferimentoField = value;
                    this.RaisePropertyChanged("descRepartoTrasferimento");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string numeroTrasferimento {
            get {
                return this.numeroTrasferimentoField;
            }
            set {
                if ((object.ReferenceEquals(this.numeroTrasferimentoField, value) != true)) {
                    this.numeroTrasferimentoField = value;
                    this.RaisePropertyChanged("numeroTrasferimento");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string progrRepartoTrasferimento {
            get {
                return this.progrRepartoTrasferimentoField;
            }
            set {
                if ((object.ReferenceEquals(this.progrRepartoTrasferimentoField, value) != true)) {
                    // As the last member in alphabetical order, progrRepartoTrasferimento is also
                    // written last in the XML element.
                    this.progrRepartoTrasferimentoField = value;
                    this.RaisePropertyChanged("progrRepartoTrasferimento");
                }
            }
        }
        
        /// <summary>
        /// Subscribers receive the sender and the member name only. The previous value is not
        /// passed, so a handler needing it must have kept it itself.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// The null test guards only the delegate. A null propertyName would still be wrapped and
        /// delivered to handlers unchanged.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// The widest shape in this namespace: fifteen optional strings plus two references to other
    /// contract objects. Because the serializer orders members alphabetically, a new member lands
    /// by name, not at the end: one called codEsito would be written between codCdaRefertoValido
    /// and codPrestazione.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="eventoSpecialisticoResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class eventoSpecialisticoResponse : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Any element in a response that is not among the seventeen declared members is kept here
        /// and written back if the object is serialized again.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// The content sits in cdaInstance and a related code in codCdaInstance as two unrelated
        /// fields. Nothing checks that both are present together.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cdaInstanceField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cdaRefertoIntegratoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cdaRefertoValidoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codBrancaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codCdaInstanceField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codCdaRefertoIntegratoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codCdaRefertoValidoField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codPrestazioneField;
        
        /// <summary>
        /// Status code and status description (descStato) are separate strings. Nothing here
        /// derives one from the other.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codStatoField;
        
        /// <summary>
        /// Both the provision date and the event date are text. Nothing compares them or requires
        /// one to precede the other.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataErogazioneField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataEventoField;
        
        /// <summary>
        /// Holds a reference to another contract object. It is null when the response carried no
        /// such element, so readers must test it before using its members.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private datiAssistibile datiAssistibileField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descBrancaField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descPrestazioneField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descStatoField;
        
        /// <summary>
        /// Another nested reference. As with datiAssistibile, edits inside the referenced object do
        /// not raise events on this response.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private erogatore erogatoreField;
        
        /// <summary>
        /// A quantity held as text. It is not parsed, so "1", "1.0" and "" are all accepted and
        /// passed through unchanged.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string quantitaErogataField;
        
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
        /// The element is omitted when null, so a response lacking it cannot be told apart from one
        /// that sent an explicit nil.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string cdaInstance {
            get {
                return this.cdaInstanceField;
            }
            set {
                // The same identity check as every other setter. Large payload strings are
                // compared by reference only, never character by character, so the test costs the
                // same regardless of length.
                if ((object.ReferenceEquals(this.cdaInstanceField, value) != true)) {
                    this.cdaInstanceField = value;
                    this.RaisePropertyChanged("cdaInstance");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string cdaRefertoIntegrato {
            get {
                return this.cdaRefertoIntegratoField;
            }
            set {
                if ((object.ReferenceEquals(this.cdaRefertoIntegratoField, value) != true)) {
                    this.cdaRefertoIntegratoField = value;
                    this.RaisePropertyChanged("cdaRefertoIntegrato");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string cdaRefertoValido {
            get {
                return this.cdaRefertoValidoField;
            }
            set {
                // The field is updated before the event is raised. A handler reading
                // cdaRefertoValido or any other member sees the new state.
                if ((object.ReferenceEquals(this.cdaRefertoValidoField, value) != true)) {
                    this.cdaRefertoValidoField = value;
                    this.RaisePropertyChanged("cdaRefertoValido");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codBranca {
            get {
                return this.codBrancaField;
            }
            set {
                if ((object.ReferenceEquals(this.codBrancaField, value) != true)) {
                    this.codBrancaField = value;
                    this.RaisePropertyChanged("codBranca");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codCdaInstance {
            get {
                return this.codCdaInstanceField;
            }
            set {
                if ((object.ReferenceEquals(this.codCdaInstanceField, value) != true)) {
                    this.codCdaInstanceField = value;
                    this.RaisePropertyChanged("codCdaInstance");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codCdaRefertoIntegrato {
            get {
                return this.codCdaRefertoIntegratoField;
            }
            set {
                if ((object.ReferenceEquals(this.codCdaRefertoIntegratoField, value) != true)) {
                    this.codCdaRefertoIntegratoField = value;
                    this.RaisePropertyChanged("codCdaRefertoIntegrato");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codCdaRefertoValido {
            get {
                return this.codCdaRefertoValidoField;
            }
            set {
                // Each code member raises its own name, so listeners watching codCdaRefertoValido
                // are not woken by changes to cdaRefertoValido.
                if ((object.ReferenceEquals(this.codCdaRefertoValidoField, value) != true)) {
                    this.codCdaRefertoValidoField = value;
                    this.RaisePropertyChanged("codCdaRefertoValido");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codPrestazione {
            get {
                return this.codPrestazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codPrestazioneField, value) != true)) {
                    this.codPrestazioneField = value;
                    this.RaisePropertyChanged("codPrestazione");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codStato {
            get {
                return this.codStatoField;
            }
            set {
                if ((object.ReferenceEquals(this.codStatoField, value) != true)) {
                    this.codStatoField = value;
                    this.RaisePropertyChanged("codStato");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataErogazione {
            get {
                return this.dataErogazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.dataErogazioneField, value) != true)) {
                    this.dataErogazioneField = value;
                    this.RaisePropertyChanged("dataErogazione");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataEvento {
            get {
                return this.dataEventoField;
            }
            set {
                if ((object.ReferenceEquals(this.dataEventoField, value) != true)) {
                    this.dataEventoField = value;
                    this.RaisePropertyChanged("dataEvento");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public datiAssistibile datiAssistibile {
            get {
                return this.datiAssistibileField;
            }
            set {
                // Replacing datiAssistibile with a different object raises the event even if both
                // objects hold identical values, because only references are compared.
                if ((object.ReferenceEquals(this.datiAssistibileField, value) != true)) {
                    this.datiAssistibileField = value;
                    this.RaisePropertyChanged("datiAssistibile");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descBranca {
            get {
                return this.descBrancaField;
            }
            set {
                if ((object.ReferenceEquals(this.descBrancaField, value) != true)) {
                    this.descBrancaField = value;
                    this.RaisePropertyChanged("descBranca");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descPrestazione {
            get {
                return this.descPrestazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.descPrestazioneField, value) != true)) {
                    this.descPrestazioneField = value;
                    this.RaisePropertyChanged("descPrestazione");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descStato {
            get {
                return this.descStatoField;
            }
            set {
                if ((object.ReferenceEquals(this.descStatoField, value) != true)) {
                    this.descStatoField = value;
                    this.RaisePropertyChanged("descStato");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public erogatore erogatore {
            get {
                return this.erogatoreField;
            }
            set {
                // Setting erogatore to null removes the element from the next serialized response,
                // since null is the default for a reference type.
                if ((object.ReferenceEquals(this.erogatoreField, value) != true)) {
                    this.erogatoreField = value;
                    this.RaisePropertyChanged("erogatore");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string quantitaErogata {
            get {
                return this.quantitaErogataField;
            }
            set {
                // quantitaErogata is the last member alphabetically and is therefore written last
                // in the response element.
                if ((object.ReferenceEquals(this.quantitaErogataField, value) != true)) {
                    this.quantitaErogataField = value;
                    this.RaisePropertyChanged("quantitaErogata");
                }
            }
        }
        
        /// <summary>
        /// A single event reports all seventeen data members. Handlers filter on PropertyName to
        /// react to a specific one.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// The local copy of the delegate makes the check and the call use the same handler list,
        /// even if subscriptions change on another thread meanwhile.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

#pragma warning restore 1591
