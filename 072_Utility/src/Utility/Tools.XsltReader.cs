using System.IO;
using System.Xml;
using System.Xml.Xsl;

namespace Utility
{
    // DAO's DaoTools.XsltTransformWithEnableDocumentFunction hands the stylesheet as a reader.
    public static partial class Tools
    {
        /// <summary>Applies the stylesheet read from xslt, with the document() function enabled.</summary>
        public static XmlDocument XsltTransformWithEnableDocumentFunctionCore(XmlDocument input, XmlReader xslt)
        {
            var t = new XslCompiledTransform();
            t.Load(xslt, XsltSettings.TrustedXslt, new XmlUrlResolver());
            using (var sw = new StringWriter())
            {
                using (var r = XmlReader.Create(new StringReader(input.OuterXml)))
                {
                    t.Transform(r, null, sw);
                }
                var res = new XmlDocument();
                res.LoadXml(sw.ToString());
                return res;
            }
        }
    }
}
