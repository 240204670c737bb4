// The request of ElencoPazientiCronici, the piece of the generated proxy that is missing: it
// carries only the doctor's Header (credentials and section), as the service lists the chronic
// patients of the doctor who asks.
namespace IntegrazioneFENRATRA.ServicePrinelin {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PazientiCroniciRequest", Namespace="http://schemas.datacontract.org/2004/07/Prinelin.CCE.Integrazione.CartelleClinicheMM" +
        "G")]
    public class PazientiCroniciRequest : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Header Header { get; set; }
    }
}
