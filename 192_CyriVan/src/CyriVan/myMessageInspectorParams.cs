/*
 * Static strings shared by every SamlMessageInspector: the last request and reply text, and the
 * two values OperazioniXML appends to the test attribute. They all start empty and keep their
 * values until they are overwritten.
 */
using System.Net.Mail;
using System.Web.UI.WebControls;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Utility;
using System.Security.Cryptography.Xml;



namespace CyriVan
{
    public static class myMessageInspectorParams
    {
        public static string xmlRequest = string.Empty;
        public static string xmlResponse = string.Empty;
        public static string saml2_nodo = string.Empty;
        public static string saml2_attributo = string.Empty;
    }
}
