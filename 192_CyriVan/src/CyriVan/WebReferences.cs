// Missing from the part: the bodies of the SAC web references whose *.Designer.cs delegates are in
// the code (NRE lot request, summary and detailed send status) and SOAPPort, the 59-bis sender's
// name for the authenticated riceviPip client; written from the members Sal and SAL59BisSender use.
using System;
using System.Net;
using System.Text;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace CyriVan
{
    /// <summary>SOAP client that sends Username/Password as Basic authorization on every request.</summary>
    public class BasicAuthSoapClient : SoapHttpClientProtocol
    {
        public string Username { get; set; }
        public string Password { get; set; }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest request = base.GetWebRequest(uri);
            if (!string.IsNullOrEmpty(Username))
                request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Username + ":" + Password)));
            return request;
        }
    }

    internal class SOAPPort : Client.AuthenticatedRiceviPipService { }
}

namespace CyriVan.NreRichiestaLottoWebReference
{
    [WebServiceBinding(Name = "nreRichiestaLottoPortSoapBinding", Namespace = "http://lottorichiesta.wsdl.nre.mirsac.sanita.finanze.it")]
    public class nreRichiestaLottoPort : BasicAuthSoapClient
    {
        [SoapDocumentMethod("http://lottorichiesta.wsdl.nre.mirsac.sanita.finanze.it/LottoRichiesta", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [TraceExtension.TraceExtension]
        [return: XmlElement("LottoRicevutaNRE", Namespace = "http://lottoricevuta.xsd.nre.mirsac.sanita.finanze.it")]
        public LottoRicevutaNRE richiestaLotto([XmlElement(Namespace = "http://lottorichiesta.xsd.nre.mirsac.sanita.finanze.it")] LottoRichiestaNRE LottoRichiestaNRE)
        {
            return (LottoRicevutaNRE)Invoke("richiestaLotto", new object[] { LottoRichiestaNRE })[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = "http://lottorichiesta.xsd.nre.mirsac.sanita.finanze.it")]
    public class LottoRichiestaNRE
    {
        public string CodRegione { get; set; }
        public string IdentificativoLotto { get; set; }
        public string CFMedico { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://lottoricevuta.xsd.nre.mirsac.sanita.finanze.it")]
    public class LottoRicevutaNRE
    {
        public string CodRegione { get; set; }
        public string CodRagLotto { get; set; }
        public string IdentificativoLotto { get; set; }
        public string CodLotto { get; set; }
        public string CFMedico { get; set; }
        public string CodEsito { get; set; }
        public string Esito { get; set; }
    }

    public class richiestaLottoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal richiestaLottoCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }
}

namespace CyriVan.ElencoSinteticoStatoInviiWebReference
{
    [WebServiceBinding(Name = "ElencoSinteticoStatoInviiServiceSoapBinding", Namespace = "http://elencosinteticostatoinvii.ejb.auxservices.mir.sanita.finanze.it")]
    public class ElencoSinteticoStatoInviiService : BasicAuthSoapClient
    {
        [SoapDocumentMethod("visualizzaElencoStatoInvii", RequestNamespace = "http://elencosinteticostatoinvii.ejb.auxservices.mir.sanita.finanze.it", ResponseNamespace = "http://elencosinteticostatoinvii.ejb.auxservices.mir.sanita.finanze.it", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [TraceExtension.TraceExtension]
        [return: XmlElement("visualizzaElencoStatoInviiReturn", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ElencoSinteticoStatoInviiDTO visualizzaElencoStatoInvii([XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] ElencoSinteticoStatoInviiDTO elencoSinteticoStatoInviiDTO)
        {
            return (ElencoSinteticoStatoInviiDTO)Invoke("visualizzaElencoStatoInvii", new object[] { elencoSinteticoStatoInviiDTO })[0];
        }
    }

    public class MessageObj
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string codiceMessaggio { get; set; }
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string descrizioneMessaggio { get; set; }
    }

    [XmlType(Namespace = "http://elencosinteticostatoinvii.dto.auxservices.mir.sanita.finanze.it")]
    public class ElencoSinteticoStatoInviiDTO
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string dataIniRange { get; set; }
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string dataFineRange { get; set; }
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string pinCodeIn { get; set; }
        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public MessageObj[] listaMessaggi { get; set; }
        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public ElencoStatoInviiRecord[] arrayRecordStatoInvii { get; set; }
    }

    public class ElencoStatoInviiRecord
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string dataInvio { get; set; }
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string protocolloSac { get; set; }
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string statoInvio { get; set; }
    }

    public class visualizzaElencoStatoInviiCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal visualizzaElencoStatoInviiCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }
}

namespace CyriVan.ElencoAnaliticoStatoInviiWebReference
{
    [WebServiceBinding(Name = "ElencoAnaliticoEsitoRicetteServiceSoapBinding", Namespace = "http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it")]
    public class ElencoAnaliticoEsitoRicetteService : BasicAuthSoapClient
    {
        [SoapDocumentMethod("visualizzaElencoStatoRicette", RequestNamespace = "http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it", ResponseNamespace = "http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [TraceExtension.TraceExtension]
        [return: XmlElement("visualizzaElencoStatoRicetteReturn", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ElencoAnaliticoEsitoRicetteDTO visualizzaElencoStatoRicette([XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] ElencoAnaliticoEsitoRicetteDTO elencoAnaliticoEsitoRicetteDTO)
        {
            return (ElencoAnaliticoEsitoRicetteDTO)Invoke("visualizzaElencoStatoRicette", new object[] { elencoAnaliticoEsitoRicetteDTO })[0];
        }
    }

    [XmlType(Namespace = "http://elencoanaliticoesitoricette.dto.auxservices.mir.sanita.finanze.it")]
    public class ElencoAnaliticoEsitoRicetteDTO
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string dataIniRange { get; set; }
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string dataFineRange { get; set; }
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string pinCodeIn { get; set; }
        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public ElencoSinteticoStatoInviiWebReference.MessageObj[] listaMessaggi { get; set; }
        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public ElencoEsitoRicetteRecord[] elencoEsitoRicetteRecords { get; set; }
    }

    public class ElencoEsitoRicetteRecord
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string dataAccoglienza { get; set; }
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string protocolloSac { get; set; }
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string codRicetta { get; set; }
        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified), XmlArrayItem(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public Errori[] errori { get; set; }
    }

    public class Errori
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string codice { get; set; }
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] public string descrizione { get; set; }
    }

    public class visualizzaElencoStatoRicetteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal visualizzaElencoStatoRicetteCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }
}
