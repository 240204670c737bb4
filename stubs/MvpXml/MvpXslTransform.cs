// Stand-in for the Mvp.Xml library (not served by NuGet for net48 here): the XSLT wrapper IXRIVEX (042) uses,
// MvpXslTransform with its XmlInput/XmlOutput, doing the transform with the framework's XslCompiledTransform.
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Mvp.Xml.Common.Xsl
{
    /// <summary>The input of a transform: a document or navigable node.</summary>
    public class XmlInput
    {
        public XmlInput(IXPathNavigable source)
        {
            Source = source;
        }

        public IXPathNavigable Source { get; }
    }

    /// <summary>The output of a transform: a stream the result is written to.</summary>
    public class XmlOutput
    {
        public XmlOutput(Stream destination)
        {
            Destination = destination;
        }

        public Stream Destination { get; }
    }

    public class MvpXslTransform
    {
        private readonly XslCompiledTransform transform = new XslCompiledTransform();

        public void Load(string stylesheetUri)
        {
            transform.Load(stylesheetUri, XsltSettings.TrustedXslt, new XmlUrlResolver());
        }

        public void Transform(XmlInput input, XsltArgumentList arguments, XmlOutput output)
        {
            XmlWriterSettings settings = transform.OutputSettings.Clone();
            settings.CloseOutput = false;
            using (XmlWriter writer = XmlWriter.Create(output.Destination, settings))
                transform.Transform(input.Source, arguments, writer);
        }
    }
}
