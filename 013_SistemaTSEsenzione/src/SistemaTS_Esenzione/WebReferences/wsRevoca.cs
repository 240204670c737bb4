// Client proxy of the Sistema TS "revocaCertificatoEsenzione" SOAP service, written from the calls in
// SistemaTS_Esenzione.cs in the shape wsdl.exe generates (the generated Reference.cs is not in the
// repo; its delegates and enums are in ModuleSupport/TS.decompiled.cs). Only the called members.
using System;
using System.ComponentModel;
using System.Net;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SistemaTS_Esenzione.wsRevoca
{
    [WebServiceBinding(Name = "revocaCertificatoEsenzioneSoapBinding", Namespace = "http://revocacertificatoesenzione.xsd.sanita.finanze.it")]
    public partial class revocaCertificatoEsenzione : SoapHttpClientProtocol
    {
        /// <summary>Basic authentication with the Sistema TS user and password.</summary>
        public revocaCertificatoEsenzione(string username, string password)
        {
            Credentials = new NetworkCredential(username, password);
        }

        [TraceExtension.TraceExtensionAttribute()]
        [SoapDocumentMethod("http://revocacertificatoesenzione.sanita.finanze.it/revocaCertificatoEsenzione", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("RevocaCertificatoEsenzioneRicevuta", Namespace = "http://revocacertificatoesenzione.xsd.sanita.finanze.it")]
        public RevocaCertificatoEsenzioneRicevuta CallrevocaCertificatoEsenzione([XmlElement("RevocaCertificatoEsenzioneRichiesta", Namespace = "http://revocacertificatoesenzione.xsd.sanita.finanze.it")] RevocaCertificatoEsenzioneRichiesta richiesta)
        {
            return (RevocaCertificatoEsenzioneRicevuta)Invoke("CallrevocaCertificatoEsenzione", new object[] { richiesta })[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tipodatirevocacertificatoesenzione.xsd.sanita.finanze.it")]
    public partial class RevocaCertificatoEsenzioneRichiesta
    {
        public string cfMedicoTitolare { get; set; }
        public string idUtenteRichiedente { get; set; }
        public string pinCodeUtente { get; set; }
        public string protocolloTransazione { get; set; }
        public string cfAssistito { get; set; }
        public string motivazione { get; set; }
        public string dataFineValidita { get; set; }

        [XmlArrayItem("opzione", IsNullable = false)]
        public opzioniType[] OpzioniRequest { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tipodatirevocacertificatoesenzione.xsd.sanita.finanze.it")]
    public partial class RevocaCertificatoEsenzioneRicevuta
    {
        public string esito { get; set; }
        public string descrizioneEsito { get; set; }
        public string protocolloTransazione { get; set; }
    }

    /// <summary>A key/value option of the request (e.g. INVIA_MAIL).</summary>
    [Serializable]
    [XmlType(Namespace = "http://tipodatirevocacertificatoesenzione.xsd.sanita.finanze.it")]
    public partial class opzioniType
    {
        public string chiave { get; set; }
        public string valore { get; set; }
    }

    public partial class CallrevocaCertificatoEsenzioneCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CallrevocaCertificatoEsenzioneCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public RevocaCertificatoEsenzioneRicevuta Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (RevocaCertificatoEsenzioneRicevuta)results[0];
            }
        }
    }
}
