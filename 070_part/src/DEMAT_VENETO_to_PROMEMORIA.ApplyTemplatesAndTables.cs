// Pieces of DEMAT_VENETO_to_PROMEMORIA that no first-commit file holds (the pieces whose base URIs name
// DEMAT_SELRIVO_to_PROMEMORIA.xsl belong to this same transform: they share its name table and call each
// other's templates).
// ApplyTemplates is the apply-templates dispatcher Root calls, on the pattern of the sibling memos. WriteTablesAndNotice is the template
// WritePrescriptionTypeRow hands the validity heading, type code and exemption to; the templates it led to are all in the pieces
// (the summary row, the prescription table, the legal notice), so WriteTablesAndNotice writes the two tables around their
// bodies and then the notice. x and z are called by the pieces, but nothing says what they wrote, so they
// write nothing.
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_VENETO_to_PROMEMORIA {

    // The document element (QName 60/1) goes to Element_0, which writes the whole fo:root; every other
    // node follows the built-in rules.
    private static void ApplyTemplates(XmlQueryRuntime runtime, XPathNavigator context) {
        XmlQueryOutput output = runtime.Output;
        if (context.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(context, 60, 1)) {
            XPathNavigator parent = default(XPathNavigator);
            parent = SyncToNavigator(parent, context);
            if (parent.MoveToParent() && parent.NodeType == XPathNodeType.Root) {
                Element_0(runtime, context);
                return;
            }
        }
        if ((1 << (int)(context.NodeType) & 508) == 0) {
            ContentIterator children = default(ContentIterator);
            children.Create(context);
            while (children.MoveNext()) {
                ApplyTemplates(runtime, children.Current);
            }
        } else if ((1 << (int)(context.NodeType) & 395) == 0) {
            output.WriteString(context.Value);
        }
    }

    private static void WriteTablesAndNotice(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator intestazionePrescrizione, XPathNavigator tipo_impegnativa, XPathNavigator esenzione) {
        XmlQueryOutput output = runtime.Output;
        WriteTableStart(output, 4);
        WriteSummaryTableBody(runtime, context, esenzione, tipo_impegnativa, intestazionePrescrizione);
        output.WriteEndElement();
        WriteTableStart(output, 3);
        WritePrescriptionTableBody(runtime, context, intestazionePrescrizione, tipo_impegnativa, esenzione);
        output.WriteEndElement();
        WriteLegalNoticeAndNotes(runtime, context, intestazionePrescrizione, tipo_impegnativa, esenzione);
    }

    private static void WriteTableStart(XmlQueryOutput output, int columns) {
        output.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
        WriteAttribute(output, "font-family", "Helvetica");
        WriteAttribute(output, "language", "IT");
        output.StartElementContentUnchecked();
        for (int column = 1; column <= columns; column++) {
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            WriteAttribute(output, "column-number", column.ToString());
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        }
    }

    private static void x(XmlQueryRuntime runtime, XPathNavigator input) {
    }

    private static void z(XmlQueryRuntime runtime, XPathNavigator context) {
    }
}
