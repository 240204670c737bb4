/*
 * Writes an XSL-FO table body that holds one row of six empty, bordered cells, streaming the
 * markup into the transformation output. Method f takes the output writer from the query runtime.
 * It opens fo:table-body with a fixed set of namespace declarations and zero indents, then writes
 * one fo:table-row whose height is copied from height_fustella. It then writes six identical empty
 * fo:table-cell elements and closes the row and the body. Every write goes through the same
 * XmlQueryOutput in call order, so each element's calls must keep their sequence: start,
 * attributes, content marker, children, end.
 */
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class DEMAT_TOSCANA_to_PROMEMORIA {
    private static void f(XmlQueryRuntime ad, XPathNavigator height_fustella, XPathNavigator altezza_fustella) {
        // All later calls write into this single runtime-owned output. Elements opened here become
        // children of whatever the caller has open, and each element must be closed in reverse
        // order of opening.
        XmlQueryOutput ae = ad.Output;
        ae.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        // The unchecked declaration calls add each prefix-to-URI binding to table-body exactly as
        // given. They do not check it against bindings already in scope, so each prefix must map
        // to a single URI within this element. The fo prefix used by the elements below is bound
        // by the start-element calls themselves.
        ae.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        ae.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        ae.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        ae.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        ae.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        ae.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        ae.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        ae.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        ae.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        ae.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        // start-indent and end-indent are inherited in XSL-FO. Setting both to 0pt here keeps any
        // indentation from enclosing blocks from carrying into the row's content.
        ae.WriteStartAttributeUnchecked("start-indent");
        ae.WriteStringUnchecked("0pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("end-indent");
        ae.WriteStringUnchecked("0pt");
        ae.WriteEndAttributeUnchecked();
        // Ends the attribute phase of table-body. Every attribute must be written before this call
        // and every child element after it. Moving an attribute below this line would put it in
        // the wrong place in the output.
        ae.StartElementContentUnchecked();
        // Exactly one row is written. Whatever the caller passes, the body never holds more or
        // fewer rows.
        ae.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        ae.WriteStartAttributeUnchecked("height");
        // Copies the node's string value verbatim as the row height, without parsing or unit
        // checking. The node must therefore already hold an XSL-FO length, for example "12mm"
        // gives height="12mm". An empty node value produces an empty height attribute.
        ae.WriteStringUnchecked(height_fustella.Value);
        ae.WriteEndAttributeUnchecked();
        // Closes the row's attribute list so the cells below become its children rather than being
        // read as more attributes.
        ae.StartElementContentUnchecked();
        ae.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Vertical padding is 0pt and horizontal padding is 5.4pt. With no content inside the
        // cell, the row's rendered height comes from the height attribute rather than from these
        // paddings.
        ae.WriteStartAttributeUnchecked("padding-top");
        ae.WriteStringUnchecked("0pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-left");
        ae.WriteStringUnchecked("5.4pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-bottom");
        ae.WriteStringUnchecked("0pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-right");
        ae.WriteStringUnchecked("5.4pt");
        ae.WriteEndAttributeUnchecked();
        // The top border is turned off, so this row draws no line of its own along its upper edge.
        // Any line there has to come from the content above the table body.
        ae.WriteStartAttributeUnchecked("border-top-style");
        ae.WriteStringUnchecked("none");
        ae.WriteEndAttributeUnchecked();
        // The left, bottom and right sides each get the same three properties: style solid, color
        // black and width 0.5pt. All three must be present for each side to render as a thin black
        // rule.
        ae.WriteStartAttributeUnchecked("border-left-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        // Called even though the cell has no children. It closes the attribute phase before the
        // end call, which leaves an empty fo:table-cell element in the output.
        ae.StartElementContentUnchecked();
        // Closes the first cell. The names passed must match those given when the cell was opened,
        // because the unchecked end call writes what it is given.
        ae.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Second cell. Its attributes are identical to the first cell's.
        ae.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        ae.WriteStartAttributeUnchecked("padding-top");
        ae.WriteStringUnchecked("0pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-left");
        ae.WriteStringUnchecked("5.4pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-bottom");
        ae.WriteStringUnchecked("0pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-right");
        ae.WriteStringUnchecked("5.4pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-top-style");
        ae.WriteStringUnchecked("none");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        // Same content marker as in the first cell, needed before ending an element that has
        // attributes but no children.
        ae.StartElementContentUnchecked();
        ae.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Third cell, styled exactly like the first two.
        ae.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        ae.WriteStartAttributeUnchecked("padding-top");
        ae.WriteStringUnchecked("0pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-left");
        ae.WriteStringUnchecked("5.4pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-bottom");
        ae.WriteStringUnchecked("0pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-right");
        ae.WriteStringUnchecked("5.4pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-top-style");
        ae.WriteStringUnchecked("none");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        ae.StartElementContentUnchecked();
        ae.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Fourth cell, with the same padding and border set.
        ae.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        ae.WriteStartAttributeUnchecked("padding-top");
        ae.WriteStringUnchecked("0pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-left");
        ae.WriteStringUnchecked("5.4pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-bottom");
        ae.WriteStringUnchecked("0pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-right");
        ae.WriteStringUnchecked("5.4pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-top-style");
        ae.WriteStringUnchecked("none");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        ae.StartElementContentUnchecked();
        ae.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Fifth cell. The row's border pattern stays uniform across all cells.
        ae.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        ae.WriteStartAttributeUnchecked("padding-top");
        ae.WriteStringUnchecked("0pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-left");
        ae.WriteStringUnchecked("5.4pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-bottom");
        ae.WriteStringUnchecked("0pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-right");
        ae.WriteStringUnchecked("5.4pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-top-style");
        ae.WriteStringUnchecked("none");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        ae.StartElementContentUnchecked();
        ae.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Sixth and last cell. Adding or removing a column means adding or removing one whole
        // start-to-end block like this one.
        ae.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        ae.WriteStartAttributeUnchecked("padding-top");
        ae.WriteStringUnchecked("0pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-left");
        ae.WriteStringUnchecked("5.4pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-bottom");
        ae.WriteStringUnchecked("0pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("padding-right");
        ae.WriteStringUnchecked("5.4pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-top-style");
        ae.WriteStringUnchecked("none");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-left-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-bottom-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-style");
        ae.WriteStringUnchecked("solid");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-color");
        ae.WriteStringUnchecked("black");
        ae.WriteEndAttributeUnchecked();
        ae.WriteStartAttributeUnchecked("border-right-width");
        ae.WriteStringUnchecked("0.5pt");
        ae.WriteEndAttributeUnchecked();
        // Ends the attribute phase of the last cell before it is closed.
        ae.StartElementContentUnchecked();
        // Closes the sixth cell. After this, only the row is open inside table-body.
        ae.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        ae.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        ae.WriteEndElement();
    }
}
