public static partial class DEMAT_VENETO_to_PROMEMORIA {
    /// <summary>
    /// Writes the whole body-region flow of an XSL-FO page through runtime.Output, in this order:
    /// six empty page markers, a two-cell heading table, a three-column table whose one row
    /// WriteRegionCell fills, a 6pt spacer, WritePatientData's content, and a final empty block
    /// with a fixed id. The method reads nothing from current itself. It only passes runtime and
    /// current on unchanged to the two helpers, so what those helpers write is the only part of the
    /// flow that can depend on the input.
    /// </summary>
    private static void WriteBodyFlow(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        // Every write in this method goes through this local. The two helpers are handed runtime
        // rather than this variable.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // This uses the checked WriteStartElement because it is closed by the plain
        // WriteEndElement at the bottom of the method. Both the flow and the outer block opened
        // below stay open around the calls to WriteRegionCell and WritePatientData, so those calls write inside them.
        output.WriteStartElement("fo", "flow", "http://www.w3.org/1999/XSL/Format");
        // These prefixes are declared on fo:flow, so they are in scope for every descendant. The
        // Unchecked writers skip the state checks of the checked ones, so the order used
        // throughout has to be kept by hand: start element, namespace declarations and attributes,
        // StartElementContentUnchecked, children, then the matching end element.
        output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        // In XSL-FO, flow-name ties this flow to the page master's body region. If the value
        // matched no region of the page master, this content would have nowhere to be placed.
        output.WriteStartAttributeUnchecked("flow-name");
        output.WriteStringUnchecked("xsl-region-body");
        output.WriteEndAttributeUnchecked();
        // This second checked start opens the outer block, and the checked WriteEndElement after
        // WritePatientData closes it. Widows and orphans of 2 keep at least two lines of a
        // paragraph together at a page break. white-space-collapse false keeps runs of spaces in
        // the text as written.
        output.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("widows");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("orphans");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("10pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("line-height");
        output.WriteStringUnchecked("1.147");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("white-space-collapse");
        output.WriteStringUnchecked("false");
        output.WriteEndAttributeUnchecked();
        // After this call the outer block can take no more attributes. Everything written from
        // here on is its content.
        output.StartElementContentUnchecked();
        // XSL-FO allows fo:marker only as the first children of a formatting object inside a flow,
        // so these six markers have to stay ahead of the tables that follow. Each marker is empty,
        // so any header or footer that retrieves one of these classes gets nothing from this page.
        output.WriteStartElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
        // Each marker and each table declares the same st1 and svg prefixes again on its own
        // element. If one of them changes, the others have to be kept in step by hand.
        output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        output.WriteStartAttributeUnchecked("marker-class-name");
        output.WriteStringUnchecked("first-page-header");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
        // The markers come in pairs of header and footer for the first, odd and even pages. Each
        // one is opened, given its class name and closed empty, in the same pattern.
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
        // This is the heading table. Its two columns add up to 177.2 + 361.45 = 538.65pt. Setting
        // start-indent to 0pt keeps any indent inherited from outer blocks off the table. Language
        // IT is the value used for text handling such as hyphenation.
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
        // The column widths are fixed lengths rather than proportional ones, so the table does not
        // adjust to the page width.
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
        // Start and end indents are inherited in XSL-FO. Resetting them to 0pt on the body keeps
        // the table's own indent from being added again to the text in the cells.
        output.WriteStartElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The single row holds two cells. The left cell has a left-aligned title and the right
        // cell has a right-aligned title.
        output.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        output.StartElementContentUnchecked();
        // Padding is zero on all four sides, so the text touches the cell edges and the two titles
        // line up with the table's outer bounds.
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
        // The cell block sets its own font, size, language and line-height of 1.147 again instead
        // of relying only on inheritance. space-after with conditionality retain keeps that space
        // even at a page or column break.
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
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("10pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The leader has a length of 0pt, so it adds no width. The literal text that follows
        // starts right at the cell edge.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // This title is a fixed literal. No value from current is written into this table.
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
        // This cell's block has the same settings as the left one, plus text-align right. That
        // pushes the second title against the right edge of the 361.45pt column.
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
        // The backslash only escapes the apostrophe in the C# literal. The output holds a single
        // plain apostrophe.
        output.WriteStringUnchecked("RICETTA ELETTRONICA-PROMEMORIA PER L\'ASSISTITO");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // The row, the body and the table are closed in the reverse order of opening. Each
        // unchecked end call has to name the element it closes.
        output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table", "http://www.w3.org/1999/XSL/Format");
        // This second table has three columns that add up to 185.85 + 153.15 + 200 = 539pt. Its
        // start-indent of -0.2pt moves it 0.2pt to the left, unlike the heading table, which sits
        // at 0pt.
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
        output.WriteStringUnchecked("-0.2pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("185.85pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("153.15pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("3");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("200pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // As in the heading table, the body resets both indents to 0pt. The table's -0.2pt shift
        // then does not carry into the cell contents.
        output.WriteStartElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // The row is opened with the checked call and has a fixed height of 42.55pt. The row's
        // contents are left to WriteRegionCell. The plain WriteEndElement right after WriteRegionCell closes this row, so WriteRegionCell
        // has to leave the element nesting balanced.
        output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        // StartElementContentUnchecked is not called after the height attribute. The row's
        // attribute section is still open when WriteRegionCell starts, and the checked writer
        // handles the change into content.
        output.WriteStartAttributeUnchecked("height");
        output.WriteStringUnchecked("42.55pt");
        output.WriteEndAttributeUnchecked();
        // WriteRegionCell writes into the open table-row, after its height attribute.
        WriteRegionCell(runtime, current);
        // This checked WriteEndElement takes no name and closes whatever element is innermost. If
        // WriteRegionCell left an extra element open, that element would be closed here instead of
        // the row, and every close after this one would be off by one.
        output.WriteEndElement();
        // From here the unchecked end calls again name their elements. They close the body and
        // then the three-column table that were opened before the row.
        output.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table", "http://www.w3.org/1999/XSL/Format");
        // This is a spacer block between the details table and the content written by WritePatientData. It holds
        // only an empty leader, at 6pt.
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("line-height");
        // The line-height is written exactly as this literal. It differs from the 1.147 used by
        // the other blocks.
        output.WriteStringUnchecked("1.3190500000000002");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("6pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The leader gives the spacer block inline content, so it produces a line set in 6pt type.
        // The block does not rely on being empty.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // WritePatientData writes inside the outer 10pt block opened at the top of the method, so it inherits
        // that block's font size, line height, widows/orphans and white-space settings.
        WritePatientData(runtime, current);
        // This closes the outer 10pt block opened near the top of the method. So the markers, both
        // tables, the spacer and WritePatientData's output are all its children.
        output.WriteEndElement();
        // An id has to be unique in the whole formatting-object document. This empty block is
        // written once per call, so running WriteBodyFlow more than once in a single output gives duplicate
        // ids.
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // A fixed id can be the target of a ref-id elsewhere in the formatting-object document,
        // for example a page-number citation. The block is written after WritePatientData, so it
        // marks the end of the body content and adds nothing visible.
        output.WriteStartAttributeUnchecked("id");
        output.WriteStringUnchecked("IDACQQDC");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // This closes fo:flow. The three checked WriteEndElement calls pair up in reverse order
        // with the three checked starts: the row, then the outer block, then the flow.
        output.WriteEndElement();
    }
}
