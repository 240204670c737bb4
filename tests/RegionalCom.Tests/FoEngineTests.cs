using System.Text;
using Xunit;

namespace RegionalCom.Tests
{
    public class FoEngineTests
    {
        private const string Xsl = "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform' xmlns:fo='http://www.w3.org/1999/XSL/Format'>"
            + "<xsl:template match='/'><fo:root><fo:page-sequence master-reference='A4'><fo:flow flow-name='body'>"
            + "<xsl:for-each select='ricetta/farmaco'><fo:block><xsl:value-of select='.'/></fo:block></xsl:for-each></fo:flow></fo:page-sequence></fo:root></xsl:template></xsl:stylesheet>";

        [Fact]
        public void XmlThroughTheStylesheetBecomesAPdf()
        {
            var engine = new ElveTia.Fo.FOEngine();

            string pdf = Encoding.GetEncoding(1252).GetString(engine.RenderToBytes(Xsl, "<ricetta><farmaco>Tachipirina 500</farmaco><farmaco>Aspirina</farmaco></ricetta>"));

            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("(Tachipirina 500) Tj", pdf);
            Assert.Contains("(Aspirina) Tj", pdf);
        }

        [Fact]
        public void InvalidXmlGivesAnEmptyPdfAndAnError()
        {
            var engine = new ElveTia.Fo.FOEngine();

            Assert.Empty(engine.RenderToBytes(Xsl, "<ricetta>"));
            Assert.StartsWith("FO error: ", engine.GetLastError());
        }
    }
}
