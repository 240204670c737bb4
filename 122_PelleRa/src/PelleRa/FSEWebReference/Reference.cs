// SOAP client of the NORLEBEX health-record (FSE) service: patient summary upload, document list
// and document content, written from Servizi's FSE calls.
namespace PelleRa.FSEWebReference {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [WebServiceBinding(Name = "FSESecureWSSoap", Namespace = "http://localhost/SecureFSE/FSESecureWS")]
    public class FSESecureWS : SoapHttpClientProtocol {
        private const string Ns = "http://localhost/SecureFSE/FSESecureWS";

        [TraceExtension.TraceExtension()]
        [SoapDocumentMethod(Ns + "/insertPatientSummary", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public PatientSummaryResponse insertPatientSummary(PatientSummaryRequest richiesta) {
            return (PatientSummaryResponse)Invoke("insertPatientSummary", new object[] { richiesta })[0];
        }

        [TraceExtension.TraceExtension()]
        [SoapDocumentMethod(Ns + "/getEntries", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public EntriesResponse getEntries(EntriesRequest richiesta) {
            return (EntriesResponse)Invoke("getEntries", new object[] { richiesta })[0];
        }

        [TraceExtension.TraceExtension()]
        [SoapDocumentMethod(Ns + "/getContenutoDocumento", RequestNamespace = Ns, ResponseNamespace = Ns, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ContenutoDocumentoResponse getContenutoDocumento(ContenutoDocumentoRequest richiesta) {
            return (ContenutoDocumentoResponse)Invoke("getContenutoDocumento", new object[] { richiesta })[0];
        }
    }

    public class Utente {
        public string idUtente { get; set; }
        public string idStruttura { get; set; }
        public string applicazioneChiamante { get; set; }
    }

    public class PresaInCarico {
        public string motivazione { get; set; }
    }

    public class Messaggio {
        public string codice { get; set; }
        public string descrizione { get; set; }
    }

    public class Risposta {
        public int codiceRitorno { get; set; }
        public Messaggio[] errori { get; set; }
        public Messaggio[] avvisi { get; set; }
    }

    public class DocumentoPatientSummary {
        public byte[] documento { get; set; }
        public bool oscuramento { get; set; }
        public bool firmato { get; set; }
        public DateTime dataContatto { get; set; }
    }

    public class PatientSummaryRequest {
        public string idAssistito { get; set; }
        public Utente utente { get; set; }
        public DocumentoPatientSummary documento { get; set; }
    }

    public class PatientSummaryResponse : Risposta {
        public string idDocumento { get; set; }
    }

    public class EntriesRequest {
        public string idAssistito { get; set; }
        public Utente utente { get; set; }
        public PresaInCarico presaInCarico { get; set; }
    }

    public class EntriesResponse : Risposta {
        public Entry[] entries { get; set; }
    }

    [XmlType(Namespace = "http://localhost/SecureFSE/FSESecureWS/f0230vmc/entries")]
    public class Entry {
        public string idDocumento { get; set; }
        public string idRepository { get; set; }
        public MetadatiDocumento[] metadatiDocumento { get; set; }
    }

    [XmlType(Namespace = "http://localhost/SecureFSE/FSESecureWS/f0230vmc/entries")]
    public class MetadatiDocumento {
        public string tipoDocumento { get; set; }
        public string formatoDocumento { get; set; }
        public DateTime dataDocumento { get; set; }
    }

    public class ChiaveDocumento {
        public string idDocumento { get; set; }
        public string idRepository { get; set; }
    }

    public class ContenutoDocumentoRequest {
        public string idAssistito { get; set; }
        public Utente utente { get; set; }
        public PresaInCarico presaInCarico { get; set; }
        public ChiaveDocumento documento { get; set; }
    }

    public class ContenutoDocumento {
        public byte[] documento { get; set; }
    }

    public class ContenutoDocumentoResponse : Risposta {
        public ContenutoDocumento documento { get; set; }
    }
}
