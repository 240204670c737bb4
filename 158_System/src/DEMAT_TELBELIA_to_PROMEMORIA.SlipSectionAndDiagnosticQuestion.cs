/*
 * Writes one section of an XSL-FO document through the shared XmlQueryOutput of an
 * XmlQueryRuntime, so the order of calls is the order of the output. g writes a five-column table
 * whose rows come from WriteAddressRow and then a thin ruled separator block. It then picks a
 * string from child elements of the input navigator, wraps it as a text-only result tree fragment,
 * and hands that navigator to aa, z and h. h writes a labelled value line and a four-column table,
 * and passes the same navigator on to w and i. Most writes use the Unchecked writer calls, so each
 * element's attributes must come before StartElementContentUnchecked and every opened element must
 * be closed in nesting order.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;
using System.CodeDom.Compiler;

public static partial class DEMAT_TELBELIA_to_PROMEMORIA {
    /// <summary>
    /// Writes everything inside one XmlQueryOutput in a fixed order: a layout table, a separator
    /// rule, a second and a third table, and then the output of h. ag supplies the writer and the
    /// atomized names, and ah is the context node whose child elements are read.
    /// </summary>
    private static void g(XmlQueryRuntime ag, XPathNavigator ah) {
        // aj scans the children tested for "1". ak is used only on the fallback path, to read a
        // different child element.
        ElementContentIterator aj = new ElementContentIterator();
        ElementContentIterator ak = new ElementContentIterator();
        // Every write below goes to this single output, so helpers called further down append at
        // the current position inside whatever element is still open.
        XmlQueryOutput ai = ag.Output;
        // The checked WriteStartElement opens the outer table. The ten namespace declarations that
        // follow are repeated on each top-level element this method writes, so each fragment
        // carries its own prefix bindings.
        ai.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
        ai.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        ai.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        ai.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        ai.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        ai.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        ai.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        ai.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        ai.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        ai.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        ai.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        // The Unchecked attribute writers do no state checks. Each attribute has to be written as
        // a start, value and end triple, and all of them must come before
        // StartElementContentUnchecked.
        ai.WriteStartAttributeUnchecked("font-family");
        ai.WriteStringUnchecked("Helvetica");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("language");
        ai.WriteStringUnchecked("IT");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("start-indent");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        // Once content has started, no more attributes can be added to the table. Everything after
        // this point is child content.
        ai.StartElementContentUnchecked();
        // Column 1 has no column-width, and neither has column 3, so their widths are left to the
        // formatter. Columns 2, 4 and 5 are fixed at 1.8cm, 1.6cm and 4.6cm.
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("1");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        // Each table-column is written as an empty element: its content is started and then closed
        // at once, with no children.
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("2");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("1.8cm");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // Column 3 gets only a column-number, like column 1, so together they share whatever width
        // the three fixed columns leave.
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("3");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("4");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("1.6cm");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("5");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("4.6cm");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // The table-body is opened with the checked writer and is deliberately left open, so that
        // the rows written next become its children.
        ai.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("start-indent");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("end-indent");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        // WriteAddressRow writes the rows into the open table-body.
        WriteAddressRow(ag, ah);
        // The first call closes table-body and the second closes the table. The number of calls
        // must match the number of elements opened here, because WriteAddressRow leaves them open.
        ai.WriteEndElement();
        ai.WriteEndElement();
        // Separator block. The outer block has a 0.75pt solid black bottom border with 1pt padding
        // and 3pt space after it. Setting conditionality to retain keeps the border, padding and
        // space where the block is split across a page break.
        ai.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
        ai.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        ai.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        ai.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        ai.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        ai.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        ai.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        ai.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        ai.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        ai.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        ai.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        ai.WriteStartAttributeUnchecked("border-after-style");
        ai.WriteStringUnchecked("solid");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-after-color");
        ai.WriteStringUnchecked("black");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-after-width");
        ai.WriteStringUnchecked("0.75pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-after-width.conditionality");
        ai.WriteStringUnchecked("retain");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-after");
        ai.WriteStringUnchecked("1pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-after.conditionality");
        ai.WriteStringUnchecked("retain");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("space-after");
        ai.WriteStringUnchecked("3pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("space-after.conditionality");
        ai.WriteStringUnchecked("retain");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        // The inner block holds only an empty leader. It uses a 1pt font, 1.0 line-height and no
        // space before or after, so the line box is tiny and the bottom border of the outer block
        // is almost all that shows.
        ai.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("space-after");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("space-after.conditionality");
        ai.WriteStringUnchecked("retain");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("line-height");
        ai.WriteStringUnchecked("1.0");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("font-family");
        ai.WriteStringUnchecked("Helvetica");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("font-size");
        ai.WriteStringUnchecked("1pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("language");
        ai.WriteStringUnchecked("IT");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("space-before");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The inner block is closed by name with the Unchecked writer. The outer block still needs
        // the checked close that follows.
        ai.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closes the outer separator block opened with the checked WriteStartElement, so the
        // writer's nesting is back at the level where this method started.
        ai.WriteEndElement();
        // am is the same runtime as ag, held under a second name for the TextRtfConstruction call.
        XmlQueryRuntime am = ag;
        // Creates an iterator over the child elements of ah whose local name and namespace are the
        // runtime's atomized names 8 and 1.
        aj.Create(ah, ag.GetAtomizedName(8), ag.GetAtomizedName(1));
        bool found = false;
        // Stops at the first child whose string value is exactly "1". For children with values
        // "0", "1", "1", the loop ends on the second child with found set to true. If there is no
        // such child, found stays false.
        while (aj.MoveNext()) {
            // string.Equals does an ordinal, exact comparison, so values such as " 1" or "01" do
            // not count as a match.
            if (string.Equals(aj.Current.Value, "1")) {
                found = true;
                break;
            }
        }
        string an;
        // A match gives the fixed text "NON ESENTE", and the name-9 child is never read.
        if (found) {
            an = "NON ESENTE";
        } else {
            // With no match, the value comes from the first child named by atomized names 9 and 1.
            // If that child is missing the value is the empty string, and any later children with
            // that name are ignored.
            ak.Create(ah, ag.GetAtomizedName(9), ag.GetAtomizedName(1));
            an = (!ak.MoveNext()) ? ("") : ak.Current.Value;
        }
        // TextRtfConstruction wraps the chosen string as a text-only result tree fragment and
        // returns a navigator over it. The second argument is the base URI. The same navigator is
        // passed to aa, z and h, so all of them see one value.
        XPathNavigator al = am.TextRtfConstruction(an, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TELBELIA_to_PROMEMORIA.xsl");
        // Second table: four columns with fixed point widths of 136.1, 105.15, 141.75 and 161.25,
        // which add up to 544.25pt. It has the same font, language and indent attributes as the
        // first table.
        ai.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
        ai.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        ai.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        ai.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        ai.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        ai.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        ai.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        ai.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        ai.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        ai.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        ai.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        ai.WriteStartAttributeUnchecked("font-family");
        ai.WriteStringUnchecked("Helvetica");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("language");
        ai.WriteStringUnchecked("IT");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("start-indent");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("1");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("136.1pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("2");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("105.15pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("3");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("141.75pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("4");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("161.25pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // This table-body is left open for aa, in the same way as the first table's body was left
        // open for WriteAddressRow.
        ai.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("start-indent");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("end-indent");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        // aa receives the fragment navigator built above along with the context node, and writes
        // into the open table-body.
        aa(ag, ah, al);
        // Closes the table-body and then the second table. These two closes must stay paired with
        // the two checked opens above.
        ai.WriteEndElement();
        ai.WriteEndElement();
        // Third table, with three columns of 224.95pt, 120.75pt and 192.95pt, for a total of
        // 538.65pt. Its namespace declarations use the checked WriteNamespaceDeclaration.
        ai.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
        ai.WriteNamespaceDeclaration("st1", "urn:schemas-microsoft-com:office:smarttags");
        ai.WriteNamespaceDeclaration("svg", "http://www.w3.org/2000/svg");
        ai.WriteNamespaceDeclaration("rx", "http://www.renderx.com/XSL/Extensions");
        ai.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
        ai.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
        ai.WriteNamespaceDeclaration("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        ai.WriteNamespaceDeclaration("aml", "http://schemas.microsoft.com/aml/2001/core");
        ai.WriteNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");
        ai.WriteNamespaceDeclaration("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        ai.WriteNamespaceDeclaration("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        ai.WriteStartAttributeUnchecked("font-family");
        ai.WriteStringUnchecked("Helvetica");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("language");
        ai.WriteStringUnchecked("IT");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("start-indent");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("1");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("224.95pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("2");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("120.75pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("3");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("192.95pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // No table-body is opened before z is called, so whatever z writes goes straight into the
        // table after its column definitions. The table is closed right after z returns.
        z(ag, ah, al);
        ai.WriteEndElement();
        // h is called after the third table is closed, so its block and table follow that table at
        // the same nesting level. It receives the same fragment navigator.
        h(ag, ah, al);
    }
    /// <summary>
    /// Writes a line labelled "QUESITO DIAGNOSTICO: " followed by a value read from the context
    /// node's children, then a four-column table filled by w, and then continues with i. esenzione
    /// is the fragment navigator built in g, and it is only passed on.
    /// </summary>
    private static void h(XmlQueryRuntime ag, XPathNavigator ah, XPathNavigator esenzione) {
        // aj tests the name-10 children for a non-empty value. al re-reads name 10 when one is
        // found, and ak reads name 11 otherwise.
        ElementContentIterator aj = new ElementContentIterator();
        ElementContentIterator ak = new ElementContentIterator();
        ElementContentIterator al = new ElementContentIterator();
        XmlQueryOutput ai = ag.Output;
        // The outer block sets an 8pt Helvetica font with 1pt of space before it. Both inlines
        // inside it override the size to 8.5pt.
        ai.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
        ai.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        ai.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        ai.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        ai.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        ai.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        ai.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        ai.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        ai.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        ai.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        ai.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        ai.WriteStartAttributeUnchecked("space-before");
        ai.WriteStringUnchecked("1pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("space-after");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("space-after.conditionality");
        ai.WriteStringUnchecked("retain");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("line-height");
        ai.WriteStringUnchecked("1.3190500000000002");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("font-family");
        ai.WriteStringUnchecked("Helvetica");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("font-size");
        ai.WriteStringUnchecked("8pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("language");
        ai.WriteStringUnchecked("IT");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        // The first inline holds a zero-length leader followed by the label text. A leader-length
        // of 0pt means the leader adds no visible fill.
        ai.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("font-size");
        ai.WriteStringUnchecked("8.5pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("leader-length");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStringUnchecked("QUESITO DIAGNOSTICO: ");
        ai.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        // The second inline holds the value. It stays open until the chosen string has been
        // written.
        ai.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("font-size");
        ai.WriteStringUnchecked("8.5pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("leader-length");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // am is the same writer as ai, under a second name. The value text is written through it.
        XmlQueryOutput am = ai;
        // Scans the child elements named by atomized names 10 and 1 for one whose string value is
        // not the empty string, and stops at the first such child.
        aj.Create(ah, ag.GetAtomizedName(10), ag.GetAtomizedName(1));
        bool found = false;
        while (aj.MoveNext()) {
            // Only an exactly empty value counts as empty here, so a value made only of spaces
            // counts as present.
            if (!string.Equals(aj.Current.Value, "")) {
                found = true;
                break;
            }
        }
        string an;
        if (found) {
            // A fresh iterator starts again at the first child named by atomized names 10 and 1
            // and takes that child's value. If it yields nothing, the value falls back to the
            // empty string.
            al.Create(ah, ag.GetAtomizedName(10), ag.GetAtomizedName(1));
            an = (!al.MoveNext()) ? ("") : al.Current.Value;
        } else {
            // If no name-10 child has a non-empty value, or none exists, the value is the first
            // child named by atomized names 11 and 1. When that child is missing too, an empty
            // string is written, so the label appears with nothing after it.
            ak.Create(ah, ag.GetAtomizedName(11), ag.GetAtomizedName(1));
            an = (!ak.MoveNext()) ? ("") : ak.Current.Value;
        }
        am.WriteStringUnchecked(an);
        // Closes the value inline by name. The checked WriteEndElement then closes the outer block
        // opened at the start of h.
        ai.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteEndElement();
        // Four-column table with widths of 136.3pt, 109.8pt, 80.1pt and 217.8pt, for a total of
        // 544pt. Its namespaces are declared with the checked writer.
        ai.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
        ai.WriteNamespaceDeclaration("st1", "urn:schemas-microsoft-com:office:smarttags");
        ai.WriteNamespaceDeclaration("svg", "http://www.w3.org/2000/svg");
        ai.WriteNamespaceDeclaration("rx", "http://www.renderx.com/XSL/Extensions");
        ai.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
        ai.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
        ai.WriteNamespaceDeclaration("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        ai.WriteNamespaceDeclaration("aml", "http://schemas.microsoft.com/aml/2001/core");
        ai.WriteNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");
        ai.WriteNamespaceDeclaration("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        ai.WriteNamespaceDeclaration("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        ai.WriteStartAttributeUnchecked("font-family");
        ai.WriteStringUnchecked("Helvetica");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("language");
        ai.WriteStringUnchecked("IT");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("start-indent");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("1");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("136.3pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("2");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("109.8pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("3");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("80.1pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("4");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("217.8pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // As with z in g, no table-body is opened here: w writes directly after the column
        // definitions and is given the fragment navigator as well as the context node.
        w(ag, ah, esenzione);
        // Closes this table. Anything w opened must already be closed when it returns, or this
        // close would end the wrong element.
        ai.WriteEndElement();
        // i is called after the table is closed, so its output follows the table at the same
        // level, and it receives the same fragment navigator.
        i(ag, ah, esenzione);
    }
}
