using System.Xml;

namespace Utility
{
    public static partial class Tools
    {
        /// <summary>Sets the inner text of the node the XPath selects, in the document itself, and returns it.</summary>
        public static XmlDocument SetValue(XmlDocument doc, string xpath, string value)
        {
            var n = doc.SelectSingleNode(xpath);
            if (n != null) n.InnerText = value;
            return doc;
        }
    }
}
