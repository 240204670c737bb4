namespace BrabeVio.ListaAssistitiEsentiServiceReference {
    using System.Runtime.Serialization;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Ens_Messagebody", Namespace="http://ListaAssistitiEsenti.central.services.auraws.aura.csi.it")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Response))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ens_Request))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Request))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ens_Response))]
    public class Ens_Messagebody : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandlers;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler current = this.propertyChangedHandlers;
                System.ComponentModel.PropertyChangedEventHandler previous = null;
                do {
                    previous = current;
                    System.ComponentModel.PropertyChangedEventHandler combined = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandlers, combined, previous);
                }
                while ((object.ReferenceEquals(current, previous) == false));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler current = this.propertyChangedHandlers;
                System.ComponentModel.PropertyChangedEventHandler previous = null;
                do {
                    previous = current;
                    System.ComponentModel.PropertyChangedEventHandler combined = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandlers, combined, previous);
                }
                while ((object.ReferenceEquals(current, previous) == false));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler e = this.propertyChangedHandlers;
            if ((e != null)) {
                e(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
namespace BrabeVio.ListaAssistitiEsentiServiceReference {
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Response))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Ens_Response", Namespace="http://ListaAssistitiEsenti.central.services.auraws.aura.csi.it")]
    public class Ens_Response : Ens_Messagebody {
    }
}
namespace BrabeVio.ListaAssistitiEsentiServiceReference {
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Request))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Ens_Request", Namespace="http://ListaAssistitiEsenti.central.services.auraws.aura.csi.it")]
    public class Ens_Request : Ens_Messagebody {
    }
}
namespace BrabeVio.ListaAssistitiEsentiServiceReference {
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Response", Namespace="http://ListaAssistitiEsenti.central.services.auraws.aura.csi.it")]
    public class Response : Ens_Response {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ResponseBody bodyField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ResponseBody body {
            get {
                return this.bodyField;
            }
            set {
                if ((object.ReferenceEquals(this.bodyField, value) != true)) {
                    this.bodyField = value;
                    this.RaisePropertyChanged(eFqAM4XuwLQtTjd01Vr.zTmqIJX8tP4fKWBrnZE.mnSXn4kyOm(1131082326 << 5 ^ 1834901252));
                }
            }
        }
    }
}
namespace BrabeVio.ListaAssistitiEsentiServiceReference {
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Request", Namespace="http://ListaAssistitiEsenti.central.services.auraws.aura.csi.it")]
    public class Request : Ens_Request {
    }
}
namespace BrabeVio.ListaAssistitiEsentiServiceReference {
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseBody", Namespace="http://ListaAssistitiEsenti.central.services.auraws.aura.csi.it")]
    public class ResponseBody : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string userIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceRegUserField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceAslUserField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceFiscaleUserField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceRitornoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descCodiceRitornoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ArrayOfassistitoResponseBodyAssistiti listaAssistitiField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandlers;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string userId {
            get {
                return this.userIdField;
            }
            set {
                if ((object.ReferenceEquals(this.userIdField, value) != true)) {
                    this.userIdField = value;
                    this.RaisePropertyChanged(eFqAM4XuwLQtTjd01Vr.zTmqIJX8tP4fKWBrnZE.mnSXn4kyOm(-1353214274 ^ -1353219218));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string codiceRegUser {
            get {
                return this.codiceRegUserField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceRegUserField, value) != true)) {
                    this.codiceRegUserField = value;
                    this.RaisePropertyChanged(eFqAM4XuwLQtTjd01Vr.zTmqIJX8tP4fKWBrnZE.mnSXn4kyOm(-1173333071 ^ -1173336495));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codiceAslUser {
            get {
                return this.codiceAslUserField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceAslUserField, value) != true)) {
                    this.codiceAslUserField = value;
                    this.RaisePropertyChanged(eFqAM4XuwLQtTjd01Vr.zTmqIJX8tP4fKWBrnZE.mnSXn4kyOm(367253090 ^ 367248284));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string codiceFiscaleUser {
            get {
                return this.codiceFiscaleUserField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceFiscaleUserField, value) != true)) {
                    this.codiceFiscaleUserField = value;
                    this.RaisePropertyChanged(eFqAM4XuwLQtTjd01Vr.zTmqIJX8tP4fKWBrnZE.mnSXn4kyOm(308590615 ^ 1158311364 ^ 1466876879));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string codiceRitorno {
            get {
                return this.codiceRitornoField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceRitornoField, value) != true)) {
                    this.codiceRitornoField = value;
                    this.RaisePropertyChanged(eFqAM4XuwLQtTjd01Vr.zTmqIJX8tP4fKWBrnZE.mnSXn4kyOm(unchecked(-699997886 - -1057332263) ^ 357329707));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string descCodiceRitorno {
            get {
                return this.descCodiceRitornoField;
            }
            set {
                if ((object.ReferenceEquals(this.descCodiceRitornoField, value) != true)) {
                    this.descCodiceRitornoField = value;
                    this.RaisePropertyChanged(eFqAM4XuwLQtTjd01Vr.zTmqIJX8tP4fKWBrnZE.mnSXn4kyOm(-323998622 << 5 ^ -1778017760));
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public ArrayOfassistitoResponseBodyAssistiti listaAssistiti {
            get {
                return this.listaAssistitiField;
            }
            set {
                if ((object.ReferenceEquals(this.listaAssistitiField, value) != true)) {
                    this.listaAssistitiField = value;
                    this.RaisePropertyChanged(eFqAM4XuwLQtTjd01Vr.zTmqIJX8tP4fKWBrnZE.mnSXn4kyOm(-1757430544 ^ 297945288 ^ -2030181698));
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler current = this.propertyChangedHandlers;
                System.ComponentModel.PropertyChangedEventHandler previous = null;
                do {
                    previous = current;
                    System.ComponentModel.PropertyChangedEventHandler combined = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandlers, combined, previous);
                }
                while ((object.ReferenceEquals(current, previous) == false));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler current = this.propertyChangedHandlers;
                System.ComponentModel.PropertyChangedEventHandler previous = null;
                do {
                    previous = current;
                    System.ComponentModel.PropertyChangedEventHandler combined = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedHandlers, combined, previous);
                }
                while ((object.ReferenceEquals(current, previous) == false));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler e = this.propertyChangedHandlers;
            if ((e != null)) {
                e(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfassistitoResponseBodyAssistiti", Namespace="http://ListaAssistitiEsenti.central.services.auraws.aura.csi.it", ItemName="assistito")]
    public class ArrayOfassistitoResponseBodyAssistiti : System.Collections.Generic.List<ResponseBodyAssistiti> {
    }
}
