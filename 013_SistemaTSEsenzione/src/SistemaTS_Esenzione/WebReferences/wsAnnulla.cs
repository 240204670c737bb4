// Client proxy of the Sistema TS "cancellazioneCertificatoEsenzione" SOAP service, written from the calls in
// SistemaTS_Esenzione.cs in the shape wsdl.exe generates (the generated Reference.cs is not in the
// repo; its delegates and enums are in ModuleSupport/TS.decompiled.cs). Only the called members.
using System;
using System.ComponentModel;
using System.Net;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SistemaTS_Esenzione.wsAnnulla
{
    [WebServiceBinding(Name = "cancellazioneCertificatoEsenzioneSoapBinding", Namespace = "http://cancellazionecertificatoesenzione.xsd.sanita.finanze.it")]
    public partial class cancellazioneCertificatoEsenzione : SoapHttpClientProtocol
    {
        /// <summary>Basic authentication with the Sistema TS user and password.</summary>
        public cancellazioneCertificatoEsenzione(string username, string password)
        {
            Credentials = new NetworkCredential(username, password);
        }

        [TraceExtension.TraceExtensionAttribute()]
        [SoapDocumentMethod("http://cancellazionecertificatoesenzione.sanita.finanze.it/cancellazioneCertificatoEsenzione", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("CancellazioneCertificatoEsenzioneRicevuta", Namespace = "http://cancellazionecertificatoesenzione.xsd.sanita.finanze.it")]
        public CancellazioneCertificatoEsenzioneRicevuta CallcancellazioneCertificatoEsenzione([XmlElement("CancellazioneCertificatoEsenzioneRichiesta", Namespace = "http://cancellazionecertificatoesenzione.xsd.sanita.finanze.it")] CancellazioneCertificatoEsenzioneRichiesta richiesta)
        {
            return (CancellazioneCertificatoEsenzioneRicevuta)Invoke("CallcancellazioneCertificatoEsenzione", new object[] { richiesta })[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tipodaticancellazionecertificatoesenzione.xsd.sanita.finanze.it")]
    public partial class CancellazioneCertificatoEsenzioneRichiesta
    {
        public string cfMedicoTitolare { get; set; }
        public string idUtenteRichiedente { get; set; }
        public string pinCodeUtente { get; set; }
        public string protocolloTransazione { get; set; }
        public string cfAssistito { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tipodaticancellazionecertificatoesenzione.xsd.sanita.finanze.it")]
    public partial class CancellazioneCertificatoEsenzioneRicevuta
    {
        public string esito { get; set; }
        public string descrizioneEsito { get; set; }
        public string protocolloTransazione { get; set; }
    }

    public partial class CallcancellazioneCertificatoEsenzioneCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CallcancellazioneCertificatoEsenzioneCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public CancellazioneCertificatoEsenzioneRicevuta Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (CancellazioneCertificatoEsenzioneRicevuta)results[0];
            }
        }
    }
}
