// Pieces of DEMAT_EVRALIA_to_PROMEMORIA that no first-commit file holds. MakeoneRtfString follows the
// layout-master-set in fo:root: it writes the page sequence over the masters declared there (with the
// static regions those masters name, as the sibling memos do) and the body flow, whose content starts
// with WriteHeaderTables (header, details table, spacer, then g and the rest of the memo). x is called for
// the second table of h, but nothing says what it wrote, so it writes nothing.
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_EVRALIA_to_PROMEMORIA {

    private const string Fo = "http://www.w3.org/1999/XSL/Format";

    private static void MakeoneRtfString(XmlQueryRuntime runtime, XPathNavigator context) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("fo", "page-sequence", Fo);
        WriteAttribute(output, "master-reference", "section1-page-sequence-master");
        WriteAttribute(output, "format", "1");
        output.StartElementContentUnchecked();
        foreach (string region in new[] { "first-page-header", "first-page-footer", "odd-page-header", "odd-page-footer", "even-page-header", "even-page-footer" }) {
            output.WriteStartElementUnchecked("fo", "static-content", Fo);
            WriteAttribute(output, "flow-name", region);
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "retrieve-marker", Fo);
            WriteAttribute(output, "retrieve-class-name", region);
            WriteAttribute(output, "retrieve-position", "first-including-carryover");
            WriteAttribute(output, "retrieve-boundary", "page");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "retrieve-marker", Fo);
            output.WriteEndElementUnchecked("fo", "static-content", Fo);
        }
        output.WriteStartElementUnchecked("fo", "flow", Fo);
        WriteAttribute(output, "flow-name", "xsl-region-body");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "block", Fo);
        WriteAttribute(output, "font-size", "10pt");
        WriteAttribute(output, "line-height", "1.147");
        WriteAttribute(output, "white-space-collapse", "false");
        output.StartElementContentUnchecked();
        WriteHeaderTables(runtime, context);
        output.WriteEndElementUnchecked("fo", "block", Fo);
        output.WriteEndElementUnchecked("fo", "flow", Fo);
        output.WriteEndElement();
    }

    private static void x(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator exemption, XPathNavigator exemptionDe) {
    }
}
