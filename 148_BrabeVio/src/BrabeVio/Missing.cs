// Missing from the part, written from its callers:
// - BrabeVio.Protection.RuntimeGuard: an obfuscator runtime initialiser; Initialize() does nothing.
// - RalbeVel.Basic, Message.INSPECTOR, MobiliApi: names the obfuscator gave to the Basic transport
//   credential type, to LogEndpointBehavior and to the request/reply it logs (Tracciamento.MessageLog).
// - The pathology-exemption request/response (same shape as the income-exemption ones), the income
//   service's contract messages, client and exemption row, and the summary-status proxy types.
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BrabeVio.Protection
{
    internal static class RuntimeGuard
    {
        internal static void Initialize() { }
    }
}

namespace BrabeVio
{
    internal static class RalbeVel
    {
        internal const HttpClientCredentialType Basic = HttpClientCredentialType.Basic;
    }

    internal static class MobiliApi
    {
        internal static string REQ_ESENZIONI_MEDICO { get { return Tracciamento.MessageLog.LastRequest; } }
        internal static string RESP_ESENZIONI_MEDICO { get { return Tracciamento.MessageLog.LastReply; } }
    }
}

namespace BrabeVio.Message
{
    internal class INSPECTOR : LogEndpointBehavior { }
}

namespace BrabeVio.EsenzioniPatologiaServiceReference
{
    [DataContract(Namespace = "http://RicercaEsenzioniPato.central.services.auraws.aura.csi.it")]
    public class Request
    {
        [DataMember(IsRequired = true, EmitDefaultValue = false)] public string CF { get; set; }
    }

    [DataContract(Namespace = "http://RicercaEsenzioniPato.central.services.auraws.aura.csi.it")]
    public class Response
    {
        [DataMember(EmitDefaultValue = false)] public ResponseBody body { get; set; }
    }

    [DataContract(Namespace = "http://RicercaEsenzioniPato.central.services.auraws.aura.csi.it")]
    public class ResponseBody
    {
        [DataMember] public string codiceFiscaleRichiedente { get; set; }
        [DataMember] public string codiceFiscaleEsente { get; set; }
        [DataMember] public string cognomeEsente { get; set; }
        [DataMember] public string nomeEsente { get; set; }
        [DataMember] public long idAuraEsente { get; set; }
        [DataMember] public List<ResponseBodyEsenzioni> listaEsenzioni { get; set; }
    }
}

namespace BrabeVio.EsenzioniRedditoServiceReference
{
    [DataContract(Namespace = "http://RicercaEsenzioniRed.central.services.auraws.aura.csi.it")]
    public class ResponseBodyEsenzioni
    {
        [DataMember] public string codiceEsenzione { get; set; }
        [DataMember] public string dataInizioEse { get; set; }
        [DataMember] public string dataFineEse { get; set; }
    }

    [MessageContract(IsWrapped = false)]
    public class RicercaEsenzioniRedRequest
    {
        [MessageBodyMember(Name = "RicercaEsenzioniRed", Namespace = "http://RicercaEsenzioniRed.central.services.auraws.aura.csi.it", Order = 0)]
        public RicercaEsenzioniRedRequestBody Body;
    }

    [DataContract(Namespace = "http://RicercaEsenzioniRed.central.services.auraws.aura.csi.it")]
    public class RicercaEsenzioniRedRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)] public Request assistito;
    }

    [MessageContract(IsWrapped = false)]
    public class RicercaEsenzioniRedResponse
    {
        [MessageBodyMember(Name = "RicercaEsenzioniRedResponse", Namespace = "http://RicercaEsenzioniRed.central.services.auraws.aura.csi.it", Order = 0)]
        public RicercaEsenzioniRedResponseBody Body;
    }

    [DataContract(Namespace = "http://RicercaEsenzioniRed.central.services.auraws.aura.csi.it")]
    public class RicercaEsenzioniRedResponseBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)] public Response RicercaEsenzioniRedResult;
    }

    public class RicercaEsenzioniRedSoapClient : ClientBase<RicercaEsenzioniRedSoap>
    {
        public RicercaEsenzioniRedSoapClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        public Response RicercaEsenzioniRed(Request assistito)
        {
            return Channel.RicercaEsenzioniRed(new RicercaEsenzioniRedRequest { Body = new RicercaEsenzioniRedRequestBody { assistito = assistito } }).Body.RicercaEsenzioniRedResult;
        }
    }
}

namespace BrabeVio.ElencoAnaliticoServiceReference
{
    public partial class ElencoAnaliticoEsitoRicetteDTO
    {
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)] public string protocolloSac { get; set; }
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)] public string dataIniRange { get; set; }
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)] public string dataFineRange { get; set; }
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)] public string pinCodeIn { get; set; }
        [System.Xml.Serialization.XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true), System.Xml.Serialization.XmlArrayItem(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public MessageObj[] listaMessaggi { get; set; }
        [System.Xml.Serialization.XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true), System.Xml.Serialization.XmlArrayItem(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public ElencoEsitoRicetteRecord[] elencoEsitoRicetteRecords { get; set; }
    }

    public class MessageObj
    {
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string codiceMessaggio { get; set; }
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string descrizioneMessaggio { get; set; }
    }

    public class Errori
    {
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string codice { get; set; }
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string descrizione { get; set; }
    }

    public class ElencoEsitoRicetteRecord
    {
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string dataAccoglienza { get; set; }
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string protocolloSac { get; set; }
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string codRicetta { get; set; }
        [System.Xml.Serialization.XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), System.Xml.Serialization.XmlArrayItem(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public Errori[] errori { get; set; }
    }

    public class visualizzaElencoStatoRicetteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private readonly object[] results;
        internal visualizzaElencoStatoRicetteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public ElencoAnaliticoEsitoRicetteDTO Result { get { RaiseExceptionIfNecessary(); return (ElencoAnaliticoEsitoRicetteDTO)results[0]; } }
    }
}

namespace BrabeVio.ElencoSinteticoServiceReference
{
    using ElencoAnaliticoServiceReference;

    [System.Xml.Serialization.XmlType(Namespace = "http://elencosinteticostatoinvii.dto.auxservices.mir.sanita.finanze.it")]
    public class ElencoSinteticoStatoInviiDTO
    {
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string protocolloSac { get; set; }
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string dataIniRange { get; set; }
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string dataFineRange { get; set; }
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string pinCodeIn { get; set; }
        [System.Xml.Serialization.XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), System.Xml.Serialization.XmlArrayItem(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public MessageObj[] listaMessaggi { get; set; }
        [System.Xml.Serialization.XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), System.Xml.Serialization.XmlArrayItem(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public ElencoStatoInviiRecord[] arrayRecordStatoInvii { get; set; }
    }

    public class ElencoStatoInviiRecord
    {
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string dataInvio { get; set; }
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string protocolloSac { get; set; }
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string statoInvio { get; set; }
    }

    public class visualizzaElencoStatoInviiCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal visualizzaElencoStatoInviiCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    [System.Web.Services.WebServiceBinding(Name = "ElencoSinteticoServiceSoapBinding", Namespace = "http://elencosinteticostatoinvii.ejb.auxservices.mir.sanita.finanze.it")]
    public class ElencoSinteticoService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string Username { get; set; }
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string Password { get; set; }

        protected override System.Net.WebRequest GetWebRequest(System.Uri uri)
        {
            var request = base.GetWebRequest(uri);
            if (!string.IsNullOrEmpty(Username))
                request.Headers.Add("Authorization", "Basic " + System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Username + ":" + Password)));
            return request;
        }

        [System.Web.Services.Protocols.SoapDocumentMethod("visualizzaElencoStatoInvii", RequestNamespace = "http://elencosinteticostatoinvii.ejb.auxservices.mir.sanita.finanze.it", ResponseNamespace = "http://elencosinteticostatoinvii.ejb.auxservices.mir.sanita.finanze.it", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [TraceExtension.TraceExtension]
        [return: System.Xml.Serialization.XmlElement("visualizzaElencoStatoInviiReturn", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ElencoSinteticoStatoInviiDTO visualizzaElencoStatoInvii([System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] ElencoSinteticoStatoInviiDTO elencoSinteticoStatoInviiDTO)
        {
            return (ElencoSinteticoStatoInviiDTO)Invoke("visualizzaElencoStatoInvii", new object[] { elencoSinteticoStatoInviiDTO })[0];
        }
    }
}
