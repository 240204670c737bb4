namespace IllnessCertificate.CertificatiMediciServiceReference
{
    using System;
    using System.Net;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    // Missing from the part: the web reference of the INPS/SOGEI "CertificatiMedici" service (send, cancel, correct,
    // search and reprint a sick-leave certificate), with only the members MedicalCertificate uses. Document/literal:
    // each operation posts its <xxxMalattiaRequest> and reads its <xxxMalattiaResponse>.

    [WebServiceBinding(Name = "CertificatiMediciSoapBinding", Namespace = CertificatiMedici.NS)]
    public class CertificatiMedici : SoapHttpClientProtocol
    {
        public const string NS = "http://inps.it/CertificatiMedici";

        /// <summary>User of the service, sent with Password as HTTP Basic authentication.</summary>
        public string Username { get; set; }
        public string Password { get; set; }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest request = base.GetWebRequest(uri);
            if (!string.IsNullOrEmpty(Username))
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Username + ":" + Password));
            return request;
        }

        [TraceExtension.TraceExtension]
        [SoapDocumentMethod(NS + "/InviaMalattia", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("invioMalattiaResponse", Namespace = NS)]
        public invioMalattiaResponse InviaMalattia([XmlElement("invioMalattiaRequest", Namespace = NS)] invioMalattiaRequest request)
        {
            return (invioMalattiaResponse)Invoke("InviaMalattia", new object[] { request })[0];
        }

        [TraceExtension.TraceExtension]
        [SoapDocumentMethod(NS + "/AnnullaMalattia", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("annullamentoMalattiaResponse", Namespace = NS)]
        public annullamentoMalattiaResponse AnnullaMalattia([XmlElement("annullamentoMalattiaRequest", Namespace = NS)] annullamentoMalattiaRequest request)
        {
            return (annullamentoMalattiaResponse)Invoke("AnnullaMalattia", new object[] { request })[0];
        }

        [TraceExtension.TraceExtension]
        [SoapDocumentMethod(NS + "/RettificaMalattia", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("rettificaMalattiaResponse", Namespace = NS)]
        public rettificaMalattiaResponse RettificaMalattia([XmlElement("rettificaMalattiaRequest", Namespace = NS)] rettificaMalattiaRequest request)
        {
            return (rettificaMalattiaResponse)Invoke("RettificaMalattia", new object[] { request })[0];
        }

        [TraceExtension.TraceExtension]
        [SoapDocumentMethod(NS + "/RicercaMalattia", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ricercaMalattiaResponse", Namespace = NS)]
        public ricercaMalattiaResponse RicercaMalattia([XmlElement("ricercaMalattiaRequest", Namespace = NS)] ricercaMalattiaRequest request)
        {
            return (ricercaMalattiaResponse)Invoke("RicercaMalattia", new object[] { request })[0];
        }

        [TraceExtension.TraceExtension]
        [SoapDocumentMethod(NS + "/RistampaMalattia", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ristampaMalattiaResponse", Namespace = NS)]
        public ristampaMalattiaResponse RistampaMalattia([XmlElement("ristampaMalattiaRequest", Namespace = NS)] ristampaMalattiaRequest request)
        {
            return (ristampaMalattiaResponse)Invoke("RistampaMalattia", new object[] { request })[0];
        }
    }

    public class lavoratore
    {
        public string codiceFiscale;
        public string cognome;
        public string nome;
        public string dataNascita;
        public string comuneNascita;
        public string provinciaNascita;
        public string sesso;
    }

    public class redattore
    {
        public string codiceFiscale;
        public string pincode;
        public string codiceRegione;
        public string codiceAsl;
    }

    public class diagnosi
    {
        public string codiceDiagnosi;
        public string noteDiagnosi;
    }

    public class malattia
    {
        public string ruoloMedico;
        public string dataRilascio;
        public string dataInizio;
        public string dataFine;
        public string visita;
        public string tipoCertificato;
        public diagnosi diagnosi;
        public string giornataLavorata;
        public string trauma;
        public string agevolazioni;
    }

    public class indirizzo
    {
        public string via;
        public string civico;
        public string cap;
        public string comune;
        public string provincia;
        public string codiceCatastale;
    }

    public class reperibilita
    {
        public string cognome;
        public indirizzo indirizzo;
    }

    public class errore
    {
        public string tipoErrore;
        public string descrizione;
    }

    public class invioMalattiaRequest
    {
        public lavoratore lavoratore;
        public malattia malattia;
        public redattore medico;
        public reperibilita reperibilita;
        public indirizzo residenza;
    }

    public class ricevutaOkInvioMalattia
    {
        public string idCertificato;
        public DateTime dataRicezione;
    }

    public class invioMalattiaResponse
    {
        [XmlElement("ricevutaNonOk")]
        public errore[] ricevutaNonOk;
        public ricevutaOkInvioMalattia ricevutaOkInvioMalattia;
    }

    public class annullamentoMalattiaRequest
    {
        public string idCertificato;
        public lavoratore lavoratore;
        public redattore medico;
    }

    public class ricevutaOkAnnullamentoMalattia
    {
        public string idAnnullamento;
        public DateTime dataRicezione;
    }

    public class annullamentoMalattiaResponse
    {
        [XmlElement("ricevutaNonOk")]
        public errore[] ricevutaNonOk;
        public ricevutaOkAnnullamentoMalattia ricevutaOkAnnullamentoMalattia;
    }

    public class rettificaMalattiaRequest
    {
        public string idCertificato;
        public string dataFine;
        public lavoratore lavoratore;
        public redattore medico;
    }

    /// <summary>The corrected certificate as the service now holds it.</summary>
    public class ricevutaOkRistampaMalattia
    {
        public string idCertificato;
        public DateTime dataRicezione;
        public lavoratore lavoratore;
        public malattia malattia;
        public indirizzo residenza;
        public reperibilita reperibilita;
    }

    public class rettificaMalattiaResponse
    {
        [XmlElement("ricevutaNonOk")]
        public errore[] ricevutaNonOk;
        public ricevutaOkRistampaMalattia ricevutaOkRettificaMalattia;
    }

    public class ricercaMalattiaRequest
    {
        public lavoratore lavoratore;
        public redattore medico;
        public string dataInizioRicerca;
        public string dataFineRicerca;
    }

    public class ricevutaOkRicercaMalattiaDatiCertificato
    {
        public string idCertificato;
        public DateTime dataRicezione;
        public string annullato;
        public malattia malattia;
    }

    public class ricercaMalattiaResponse
    {
        [XmlElement("ricevutaNonOk")]
        public errore[] ricevutaNonOk;
        [XmlArrayItem("datiCertificato")]
        public ricevutaOkRicercaMalattiaDatiCertificato[] ricevutaOkRicercaMalattia;
    }

    public class ristampaMalattiaRequest
    {
        public string idCertificato;
        public lavoratore lavoratore;
        public redattore medico;
    }

    public class ristampaMalattiaResponse
    {
        [XmlElement("ricevutaNonOk")]
        public errore[] ricevutaNonOk;
        public ricevutaOkRistampaMalattia ricevutaOkRistampaMalattia;
    }
}
