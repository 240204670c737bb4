// Client proxy of the Sistema TS "elencoCertificatiGuarigione" SOAP service, written from the calls in
// SistemaTS_Guarigione.cs in the shape wsdl.exe generates (the generated Reference.cs is not in the
// repo). Only the called members.
using System;
using System.Net;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SistemaTS_Guarigione.wsElencoCG
{
    [WebServiceBinding(Name = "elencoCertificatiGuarigioneSoapBinding", Namespace = "http://elencocertificatiguarigione.xsd.sanita.finanze.it")]
    public partial class elencoCertificatiGuarigione : SoapHttpClientProtocol
    {
        /// <summary>Basic authentication with the Sistema TS user and password.</summary>
        public elencoCertificatiGuarigione(string username, string password)
        {
            Credentials = new NetworkCredential(username, password);
        }

        [TraceExtension.TraceExtensionAttribute()]
        [SoapDocumentMethod("http://elencocertificatiguarigione.sanita.finanze.it/elencoCertificatiGuarigione", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ElencoCertificatiGuarigioneRicevuta", Namespace = "http://elencocertificatiguarigione.xsd.sanita.finanze.it")]
        public ElencoCertificatiGuarigioneRicevuta CallelencoCertificatiGuarigione([XmlElement("ElencoCertificatiGuarigioneRichiesta", Namespace = "http://elencocertificatiguarigione.xsd.sanita.finanze.it")] ElencoCertificatiGuarigioneRichiesta richiesta)
        {
            return (ElencoCertificatiGuarigioneRicevuta)Invoke("CallelencoCertificatiGuarigione", new object[] { richiesta })[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tipodatielencocertificatiguarigione.xsd.sanita.finanze.it")]
    public partial class ElencoCertificatiGuarigioneRichiesta
    {
        public string cfMedicoTitolare { get; set; }
        public string idUtenteRichiedente { get; set; }
        public string pinCodeUtente { get; set; }
        public string dataDa { get; set; }
        public string dataA { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tipodatielencocertificatiguarigione.xsd.sanita.finanze.it")]
    public partial class ElencoCertificatiGuarigioneRicevuta
    {

        [XmlArrayItem("certificatoGuarigione", IsNullable = false)]
        public certificatoGuarigioneType[] listaCertificatiGuarigione { get; set; }
    }

    /// <summary>One certificate in the list answer.</summary>
    [Serializable]
    [XmlType(Namespace = "http://tipodatielencocertificatiguarigione.xsd.sanita.finanze.it")]
    public partial class certificatoGuarigioneType
    {
        public string cfAssistito { get; set; }
        public string dataOraPrimoTestPositivo { get; set; }
        public string dataInizioValidita { get; set; }
        public string dataFineValidita { get; set; }
        public string protocolloTransazione { get; set; }
    }
}
