// Client proxy of the Sistema TS "inserimentoCertificatoGuarigione" SOAP service, written from the calls in
// SistemaTS_Guarigione.cs in the shape wsdl.exe generates (the generated Reference.cs is not in the
// repo). Only the called members.
using System;
using System.Net;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SistemaTS_Guarigione.wsInserimento
{
    [WebServiceBinding(Name = "inserimentoCertificatoGuarigioneSoapBinding", Namespace = "http://inserimentocertificatoguarigione.xsd.sanita.finanze.it")]
    public partial class inserimentoCertificatoGuarigione : SoapHttpClientProtocol
    {
        /// <summary>Basic authentication with the Sistema TS user and password.</summary>
        public inserimentoCertificatoGuarigione(string username, string password)
        {
            Credentials = new NetworkCredential(username, password);
        }

        [TraceExtension.TraceExtensionAttribute()]
        [SoapDocumentMethod("http://inserimentocertificatoguarigione.sanita.finanze.it/inserimentoCertificatoGuarigione", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("InserimentoCertificatoGuarigioneRicevuta", Namespace = "http://inserimentocertificatoguarigione.xsd.sanita.finanze.it")]
        public InserimentoCertificatoGuarigioneRicevuta CallinserimentoCertificatoGuarigione([XmlElement("InserimentoCertificatoGuarigioneRichiesta", Namespace = "http://inserimentocertificatoguarigione.xsd.sanita.finanze.it")] InserimentoCertificatoGuarigioneRichiesta richiesta)
        {
            return (InserimentoCertificatoGuarigioneRicevuta)Invoke("CallinserimentoCertificatoGuarigione", new object[] { richiesta })[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tipodatiinserimentocertificatoguarigione.xsd.sanita.finanze.it")]
    public partial class InserimentoCertificatoGuarigioneRichiesta
    {
        public string cfMedicoTitolare { get; set; }
        public string idUtenteRichiedente { get; set; }
        public string pinCodeUtente { get; set; }
        public string cfAssistito { get; set; }
        public string dataInizioValidita { get; set; }
        public string dataFineValidita { get; set; }
        public string dataOraPrimoTestPositivo { get; set; }
        public string malattia { get; set; }

        [XmlArrayItem("opzione", IsNullable = false)]
        public opzioniType[] OpzioniRequest { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tipodatiinserimentocertificatoguarigione.xsd.sanita.finanze.it")]
    public partial class InserimentoCertificatoGuarigioneRicevuta
    {
        public string esito { get; set; }
        public string descrizioneEsito { get; set; }
        public string protocolloTransazione { get; set; }
        [XmlElement(DataType = "base64Binary")]
        public byte[] pdfCertificato { get; set; }
    }

    /// <summary>A key/value option of the request (e.g. email).</summary>
    [Serializable]
    [XmlType(Namespace = "http://tipodatiinserimentocertificatoguarigione.xsd.sanita.finanze.it")]
    public partial class opzioniType
    {
        public string chiave { get; set; }
        public string valore { get; set; }
    }
}
