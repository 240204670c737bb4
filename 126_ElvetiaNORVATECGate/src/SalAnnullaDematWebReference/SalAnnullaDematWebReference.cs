// Client of the OBDALIN cancellation service (demAnnullaPrescritto), missing from the repo: the
// members the gate calls, in the form of the part's send reference (SalInvioDematWebReference:
// address from the settings, basic authentication from Username/Password, SOAP trace).
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Elvetia.NORVATEC.Gate.SalAnnullaDematWebReference
{
    [WebServiceBinding(Name = "demAnnullaPrescrittoSoapBinding", Namespace = "http://annullaprescritto.wsdl.dem.sanita.finanze.it")]
    public class demAnnullaPrescritto : SoapHttpClientProtocol
    {
        public string Username { get; set; }
        public string Password { get; set; }

        public demAnnullaPrescritto()
        {
            this.Url = Elvetia.NORVATEC.Gate.Properties.Settings.Default.DEMAT_OBDALIN_SalAnnullaDematWebReference_demAnnullaPrescritto;
        }

        protected override System.Net.WebRequest GetWebRequest(Uri uri)
        {
            System.Net.WebRequest webRequest = base.GetWebRequest(uri);
            if (!string.IsNullOrEmpty(Username))
                webRequest.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(new System.Text.UTF8Encoding().GetBytes(Username + ":" + Password)));
            return webRequest;
        }

        [TraceExtension.TraceExtensionAttribute()]
        [SoapDocumentMethod("http://annullaprescritto.wsdl.dem.sanita.finanze.it/AnnullaPrescritto", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("AnnullaPrescrittoRicevuta", Namespace = "http://annullaprescrittoricevuta.xsd.dem.sanita.finanze.it")]
        public AnnullaPrescrittoRicevuta annullaPrescritto([XmlElement(Namespace = "http://annullaprescrittorichiesta.xsd.dem.sanita.finanze.it")] AnnullaPrescrittoRichiesta AnnullaPrescrittoRichiesta)
        {
            return (AnnullaPrescrittoRicevuta)Invoke("annullaPrescritto", new object[] { AnnullaPrescrittoRichiesta })[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = "http://annullaprescrittorichiesta.xsd.dem.sanita.finanze.it")]
    public class AnnullaPrescrittoRichiesta
    {
        public string pinCode { get; set; }
        public string cfMedico { get; set; }
        public string nre { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://annullaprescrittoricevuta.xsd.dem.sanita.finanze.it")]
    public class AnnullaPrescrittoRicevuta
    {
        public string nre { get; set; }
        public string codEsitoAnnullamento { get; set; }
        [XmlArrayItem("ErroreRicetta", Namespace = "http://tipodati.xsd.dem.sanita.finanze.it", IsNullable = false)]
        public erroreRicettaType[] ElencoErroriRicette { get; set; }
    }

    [XmlType(Namespace = "http://tipodati.xsd.dem.sanita.finanze.it")]
    public class erroreRicettaType
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
    }
}
