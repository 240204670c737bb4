using System.Xml;

namespace Eu.Teltaza.MilleCommons.Utility
{
    // DAO's DaoTools writes IHE metadata with prefixed paths.
    public static partial class MilleUtils
    {
        /// <summary>
        /// SetValue for a path with namespace prefixes resolved by namespaceManager. The node or
        /// attribute must exist (prefixed elements cannot be created from the path alone); the
        /// document is returned unchanged when it does not.
        /// </summary>
        public static XmlDocument SetValue(XmlDocument xmlDocument, XmlNamespaceManager namespaceManager, string xPath, string value)
        {
            XmlNode node = xmlDocument.SelectSingleNode(xPath, namespaceManager);
            if (node != null)
            {
                if (node is XmlAttribute)
                {
                    node.Value = value ?? string.Empty;
                }
                else
                {
                    node.InnerText = value ?? string.Empty;
                }
            }
            return xmlDocument;
        }
    }
}
