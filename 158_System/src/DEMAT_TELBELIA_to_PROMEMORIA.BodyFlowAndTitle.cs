public static partial class DEMAT_TELBELIA_to_PROMEMORIA {
    /// <summary>
    /// Streams the XSL-FO body flow of a prescription reminder through runtime.Output in document
    /// order. It opens an fo:flow bound to the body region and an outer block carrying default
    /// typography. Into that block it writes six empty markers and a one-row, two-column title
    /// table with fixed texts, then calls e(runtime, current) for the remaining content. After
    /// closing the outer block it adds an empty block with a fixed id and closes the flow. Every
    /// start call must be matched by an end call in reverse order, so any new element inserted here
    /// has to be closed before the next sibling begins.
    /// </summary>
    private static void d(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // The flow is opened with the checked WriteStartElement and closed by the matching checked
        // WriteEndElement at the very end of the method; the Unchecked calls in between rely on
        // the writer already being inside an element.
        output.WriteStartElement("fo", "flow", "http://www.w3.org/1999/XSL/Format");
        // These prefixes are declared on the flow element itself, so they are in scope for every
        // descendant, including whatever e writes later inside the outer block.
        output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        // flow-name ties this content to the page master's body region; if it named a region the
        // page master lacks, the flow content would have nowhere to be placed.
        output.WriteStartAttributeUnchecked("flow-name");
        output.WriteStringUnchecked("xsl-region-body");
        output.WriteEndAttributeUnchecked();
        // The outer block is opened with the checked call because it stays open across the call to
        // e and is closed by the checked WriteEndElement right after that call returns.
        output.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // widows and orphans of 2 ask the formatter to leave at least two lines of a paragraph on
        // each side of a page break.
        output.WriteStartAttributeUnchecked("widows");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("orphans");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("10pt");
        output.WriteEndAttributeUnchecked();
        // A unitless line-height is a multiplier of the font size, so with 10pt text each line is
        // about 11.47pt tall; the same value is repeated on the title blocks.
        output.WriteStartAttributeUnchecked("line-height");
        output.WriteStringUnchecked("1.147");
        output.WriteEndAttributeUnchecked();
        // Turning off white-space collapsing keeps runs of spaces in the text as written instead
        // of merging them into one.
        output.WriteStartAttributeUnchecked("white-space-collapse");
        output.WriteStringUnchecked("false");
        output.WriteEndAttributeUnchecked();
        // Ends the attribute section of the outer block; any attribute written after this point
        // would be rejected, so all block properties must come before it.
        output.StartElementContentUnchecked();
        // XSL-FO requires markers to be the first children of their parent, which is why all six
        // are written before the table and before anything from e. Each is empty, so its class
        // carries no content from this flow.
        output.WriteStartElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
        // st1 and svg are redeclared on each marker and on the table instead of once on the flow;
        // removing one copy changes only where that prefix is in scope.
        output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        output.WriteStartAttributeUnchecked("marker-class-name");
        output.WriteStringUnchecked("first-page-header");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        output.WriteStartAttributeUnchecked("marker-class-name");
        output.WriteStringUnchecked("first-page-footer");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        output.WriteStartAttributeUnchecked("marker-class-name");
        output.WriteStringUnchecked("odd-page-header");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        output.WriteStartAttributeUnchecked("marker-class-name");
        output.WriteStringUnchecked("odd-page-footer");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        output.WriteStartAttributeUnchecked("marker-class-name");
        output.WriteStringUnchecked("even-page-header");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        output.WriteStartAttributeUnchecked("marker-class-name");
        output.WriteStringUnchecked("even-page-footer");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
        // The title table sets the Helvetica font and Italian language for its cells, and a zero
        // start-indent so it does not pick up an indent inherited from the enclosing block.
        output.WriteStartElementUnchecked("fo", "table", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The two fixed column widths add up to 177.2pt + 361.45pt = 538.65pt, which is the total
        // width the table takes on the page.
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("177.2pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("361.45pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // Zero start and end indents on the body keep cell content from inheriting the table's
        // inherited indents, so text lines up with the cell edges.
        output.WriteStartElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The body holds a single row with two cells: the left one carries the service name and
        // the right one the document title.
        output.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        output.StartElementContentUnchecked();
        // All four paddings are zero so the text sits directly against the cell edges; the second
        // cell repeats the same settings.
        output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("padding-top");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // space-after is zero, and conditionality retain keeps that space rather than discarding
        // it at a page or column break.
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("line-height");
        output.WriteStringUnchecked("1.147");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("10pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("10pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // A leader of zero length produces no visible fill; it comes before the text in both cells
        // and adds no width.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The left cell's text is a fixed literal and does not depend on the current node.
        output.WriteStringUnchecked("SERVIZIO SANITARIO NAZIONALE");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("padding-top");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("line-height");
        output.WriteStringUnchecked("1.147");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("10pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        // Only the second cell's block is right-aligned, which pushes the title to the right edge
        // of the 361.45pt column while the left text stays flush left.
        output.WriteStartAttributeUnchecked("text-align");
        output.WriteStringUnchecked("right");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("10pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The title is a fixed literal; the apostrophe is written as plain text and escaped by the
        // writer if needed.
        output.WriteStringUnchecked("RICETTA ELETTRONICA-PROMEMORIA PER L'ASSISTITO");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // The row, body and table are closed in reverse order of opening, which the writer
        // requires before any sibling content of the table can follow.
        output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table", "http://www.w3.org/1999/XSL/Format");
        // e receives the same runtime and context node and writes the rest of the document inside
        // the still-open outer block; it must run after the markers and table and before the block
        // is closed at the next step.
        e(runtime, current);
        // Closes the outer block opened before the markers, ending all content produced by this
        // method and by e.
        output.WriteEndElement();
        // An empty block with a fixed id placed after all other content of the flow, so the id
        // names the last position in the body; it sits outside the outer block as a direct child
        // of the flow.
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("id");
        output.WriteStringUnchecked("IDACQQDC");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closes the fo:flow opened at the start of the method, which balances the last open
        // checked element.
        output.WriteEndElement();
    }
}
