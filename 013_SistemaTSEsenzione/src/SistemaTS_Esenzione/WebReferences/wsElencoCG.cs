// Client proxy of the Sistema TS "elencoCertificatiEsenzione" SOAP service, written from the calls in
// SistemaTS_Esenzione.cs in the shape wsdl.exe generates (the generated Reference.cs is not in the
// repo; its delegates and enums are in ModuleSupport/TS.decompiled.cs). Only the called members.
using System;
using System.ComponentModel;
using System.Net;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SistemaTS_Esenzione.wsElencoCG
{
    [WebServiceBinding(Name = "elencoCertificatiEsenzioneSoapBinding", Namespace = "http://elencocertificatiesenzione.xsd.sanita.finanze.it")]
    public partial class elencoCertificatiEsenzione : SoapHttpClientProtocol
    {
        /// <summary>Basic authentication with the Sistema TS user and password.</summary>
        public elencoCertificatiEsenzione(string username, string password)
        {
            Credentials = new NetworkCredential(username, password);
        }

        [TraceExtension.TraceExtensionAttribute()]
        [SoapDocumentMethod("http://elencocertificatiesenzione.sanita.finanze.it/elencoCertificatiEsenzione", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ElencoCertificatiEsenzioneRicevuta", Namespace = "http://elencocertificatiesenzione.xsd.sanita.finanze.it")]
        public ElencoCertificatiEsenzioneRicevuta CallelencoCertificatiEsenzione([XmlElement("ElencoCertificatiEsenzioneRichiesta", Namespace = "http://elencocertificatiesenzione.xsd.sanita.finanze.it")] ElencoCertificatiEsenzioneRichiesta richiesta)
        {
            return (ElencoCertificatiEsenzioneRicevuta)Invoke("CallelencoCertificatiEsenzione", new object[] { richiesta })[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://tipodatielencocertificatiesenzione.xsd.sanita.finanze.it")]
    public partial class ElencoCertificatiEsenzioneRichiesta
    {
        public string cfMedicoTitolare { get; set; }
        public string idUtenteRichiedente { get; set; }
        public string pinCodeUtente { get; set; }
        public string dataDa { get; set; }
        public string dataA { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://tipodatielencocertificatiesenzione.xsd.sanita.finanze.it")]
    public partial class ElencoCertificatiEsenzioneRicevuta
    {
        public string esito { get; set; }
        public string descrizioneEsito { get; set; }
        [XmlArrayItem("certificatoEsenzione", IsNullable = false)]
        public certificatoEsenzioneType[] listaCertificatiEsenzione { get; set; }
    }

    /// <summary>One certificate in the list answer.</summary>
    [Serializable]
    [XmlType(Namespace = "http://tipodatielencocertificatiesenzione.xsd.sanita.finanze.it")]
    public partial class certificatoEsenzioneType
    {
        public string cfAssistito { get; set; }
        public string protocolloTransazione { get; set; }
        public string dataInizioValidita { get; set; }
        public string dataFineValidita { get; set; }
        public string causale { get; set; }
        public string stato { get; set; }
    }

    public partial class CallelencoCertificatiEsenzioneCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal CallelencoCertificatiEsenzioneCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public ElencoCertificatiEsenzioneRicevuta Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (ElencoCertificatiEsenzioneRicevuta)results[0];
            }
        }
    }
}
