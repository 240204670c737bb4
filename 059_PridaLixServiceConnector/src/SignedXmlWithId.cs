/*
 * Extends SignedXml's lookup of reference targets so that elements marked only with a
 * wsu-namespaced Id attribute can also be found. GetIdElement first asks the base lookup, and only
 * when that returns null does it scan the whole document, taking the first wsu:Id match in
 * document order.
 */
using System.Xml;
using System.Security.Cryptography.Xml;

namespace PridaLix.ServiceConnector
{
    public class SignedXmlWithId : SignedXml
    {
        public SignedXmlWithId(XmlDocument xml) : base(xml) { }
        public SignedXmlWithId(XmlElement xmlElement) : base(xmlElement) { }
        public override XmlElement GetIdElement(XmlDocument doc, string id)
        {
            var elem = base.GetIdElement(doc, id);
            if (elem == null)
            {
                const string wsuNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
                XmlNamespaceManager nsManager = new XmlNamespaceManager(doc.NameTable);
                nsManager.AddNamespace("wsu", wsuNamespace);
                // Only elements that carry wsu:Id are visited; if none matches the id, elem stays
                // null.
                foreach (XmlNode node in doc.SelectNodes("//*[@wsu:Id]", nsManager))
                {
                    var candidate = node as XmlElement;
                    if (candidate != null && candidate.GetAttribute("Id", wsuNamespace) == id)
                    {
                        elem = candidate;
                        break;
                    }
                }
            }
            return elem;
        }
    }
}
