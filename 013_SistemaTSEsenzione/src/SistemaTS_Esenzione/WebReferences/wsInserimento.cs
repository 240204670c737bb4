// Client proxy of the Sistema TS "inserimentoCertificatoEsenzione" SOAP service, written from the calls in
// SistemaTS_Esenzione.cs in the shape wsdl.exe generates (the generated Reference.cs is not in the
// repo; its delegates and enums are in ModuleSupport/TS.decompiled.cs). Only the called members.
using System;
using System.ComponentModel;
using System.Net;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SistemaTS_Esenzione.wsInserimento
{
    [WebServiceBinding(Name = "inserimentoCertificatoEsenzioneSoapBinding", Namespace = "http://inserimentocertificatoesenzione.xsd.sanita.finanze.it")]
    public partial class inserimentoCertificatoEsenzione : SoapHttpClientProtocol
    {
        /// <summary>Basic authentication with the Sistema TS user and password.</summary>
        public inserimentoCertificatoEsenzione(string username, string password)
        {
            Credentials = new NetworkCredential(username, password);
        }

        [TraceExtension.TraceExtensionAttribute()]
        [SoapDocumentMethod("http://inserimentocertificatoesenzione.sanita.finanze.it/inserimentoCertificatoEsenzione", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("InserimentoCertificatoEsenzioneRicevuta", Namespace = "http://inserimentocertificatoesenzione.xsd.sanita.finanze.it")]
        public InserimentoCertificatoEsenzioneRicevuta CallinserimentoCertificatoEsenzione([XmlElement("InserimentoCertificatoEsenzioneRichiesta", Namespace = "http://inserimentocertificatoesenzione.xsd.sanita.finanze.it")] InserimentoCertificatoEsenzioneRichiesta richiesta)
        {
            return (InserimentoCertificatoEsenzioneRicevuta)Invoke("CallinserimentoCertificatoEsenzione", new object[] { richiesta })[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tipodatiinserimentocertificatoesenzione.xsd.sanita.finanze.it")]
    public partial class InserimentoCertificatoEsenzioneRichiesta
    {
        public string cfMedicoTitolare { get; set; }
        public string idUtenteRichiedente { get; set; }
        public string pinCodeUtente { get; set; }
        public string cfAssistito { get; set; }
        public string dataInizioValidita { get; set; }
        public string dataFineValidita { get; set; }
        public string causale { get; set; }

        [XmlArrayItem("opzione", IsNullable = false)]
        public opzioniType[] OpzioniRequest { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tipodatiinserimentocertificatoesenzione.xsd.sanita.finanze.it")]
    public partial class InserimentoCertificatoEsenzioneRicevuta
    {
        public string esito { get; set; }
        public string descrizioneEsito { get; set; }
        public string protocolloTransazione { get; set; }
    }

    /// <summary>A key/value option of the request (e.g. INVIA_MAIL).</summary>
    [Serializable]
    [XmlType(Namespace = "http://tipodatiinserimentocertificatoesenzione.xsd.sanita.finanze.it")]
    public partial class opzioniType
    {
        public string chiave { get; set; }
        public string valore { get; set; }
    }

    public partial class CallinserimentoCertificatoEsenzioneCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CallinserimentoCertificatoEsenzioneCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public InserimentoCertificatoEsenzioneRicevuta Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (InserimentoCertificatoEsenzioneRicevuta)results[0];
            }
        }
    }
}
