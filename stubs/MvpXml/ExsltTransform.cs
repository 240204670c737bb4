// Stand-in for Mvp.Xml.Exslt (not served): the EXSLT-enabled transform the FO engine (185) uses.
// It compiles and runs the stylesheet with the framework's XslCompiledTransform; the EXSLT function
// modules named in SupportedFunctions are not added.
using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Mvp.Xml.Exslt
{
    [Flags]
    public enum ExsltFunctionNamespace { None = 0, Common = 1, DatesAndTimes = 2, Math = 4, RegularExpressions = 8, Sets = 16, Strings = 32 }

    public class ExsltTransform
    {
        private readonly XslCompiledTransform transform = new XslCompiledTransform();

        public ExsltFunctionNamespace SupportedFunctions { get; set; }

        public bool MultiOutput { get; set; }

        public void Load(XmlReader stylesheet)
        {
            transform.Load(stylesheet, XsltSettings.TrustedXslt, new XmlUrlResolver());
        }

        public void Transform(IXPathNavigable input, XsltArgumentList arguments, XmlWriter output)
        {
            transform.Transform(input, arguments, output);
        }
    }
}
