namespace SistemaTS_Guarigione.wsElencoCG {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class elencoCertificatiGuarigione : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public elencoCertificatiGuarigione(System.Net.WebProxy proxy, Boolean trace) {
            this.Url = global::SistemaTS_Guarigione.Properties.Settings.Default.SistemaTS_Guarigione_wsElencoCG_elencoCertificatiGuarigione;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
            this.Proxy = proxy;
            if (trace) this.UseTrace();
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestElementName="elencoCertificatiGuarigione", RequestNamespace="http://www.vendor.example/timbro-sts/sto/ws/msg/elencoCertificatiGuarigione/v05", ResponseElementName="elencoCertificatiGuarigioneResponse", ResponseNamespace="http://www.vendor.example/timbro-sts/sto/ws/msg/elencoCertificatiGuarigione/v05", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("elencoCertificatiGuarigioneRicevuta", Namespace="http://www.vendor.example/studioM/sistema-ts/timbro/elencoCertificatiGuarigione/v05", IsNullable=false)]
        public elencoCertificatiGuarigioneRicevuta elencoCertificatiGuarigione1([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.vendor.example/studioM/sistema-ts/timbro/elencoCertificatiGuarigione/v05")] elencoCertificatiGuarigioneRichiesta elencoCertificatiGuarigioneRichiesta1) {
            object[] results = this.Invoke("elencoCertificatiGuarigione1", new object[] {
                        elencoCertificatiGuarigioneRichiesta1});
            return ((elencoCertificatiGuarigioneRicevuta)(results[0]));
        }
    }
}
