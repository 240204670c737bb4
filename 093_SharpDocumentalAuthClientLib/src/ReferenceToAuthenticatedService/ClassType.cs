#pragma warning disable 1591

namespace SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RetrievedClassType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://sharpDocumental.it/auth")]
    public class ClassType {
        
        private string classNameField;
        
        public string ClassName {
            get {
                return this.classNameField;
            }
            set {
                this.classNameField = value;
            }
        }
    }
}

#pragma warning restore 1591
