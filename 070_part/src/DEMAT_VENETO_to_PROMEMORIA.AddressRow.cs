public static partial class DEMAT_VENETO_to_PROMEMORIA {
    /// <summary>
    /// Writes one fo:table-row with four label/value cells for INDIRIZZO, CAP, CITTA' and PROV,
    /// then lets WriteCountryMarkerCell decide whether to add a fifth cell. The row is opened with
    /// the checked WriteStartElement and closed with the checked WriteEndElement at the end. Every
    /// cell, block and inline in between uses the unchecked writer calls, so their start/end pairs
    /// must stay balanced by hand. Each value is read from the first matching child element of
    /// root; a missing child yields an empty value, not an error.
    /// </summary>
    private static void WriteAddressRow(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator root) {
        // The same XmlQueryOutput instance is shared with WriteCountryMarkerCell, which also
        // fetches it from runtime.Output, so both write into one output stream in call order.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        // These ten prefix declarations sit on the row element, so they are in scope for every
        // cell written inside it, including the one from WriteCountryMarkerCell.
        output.WriteNamespaceDeclaration("st1", "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclaration("svg", "http://www.w3.org/2000/svg");
        output.WriteNamespaceDeclaration("rx", "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclaration("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclaration("aml", "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclaration("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.WriteNamespaceDeclaration("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        // Closes the row's start tag; after this call no more attributes or namespace declarations
        // can be added to the row, only child content.
        output.StartElementContentUnchecked();
        // First cell: zero padding on all four sides. The other three cells repeat the same
        // attribute set, so a layout change must be made in all four places and in
        // WriteCountryMarkerCell.
        output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("padding-top");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The block carries the shared paragraph style: no space after, retained across breaks,
        // line-height 1.147, Helvetica 8pt, language IT. The inlines inside override the size to
        // 9pt.
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked(@"retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("line-height");
        output.WriteStringUnchecked(@"1.147");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked(@"Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked(@"8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked(@"IT");
        output.WriteEndAttributeUnchecked();
        // Attributes of the block end here; from now on only children may be written to it.
        output.StartElementContentUnchecked();
        // The first inline holds the fixed label; a second sibling inline at 64 holds the data
        // value, both at 9pt.
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked(@"9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // A leader with leader-length 0pt takes no inline space. It is written as an empty element
        // because StartElementContentUnchecked is followed directly by the end call.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Label text, including its trailing space, which separates it from the value in the next
        // inline.
        output.WriteStringUnchecked(@"INDIRIZZO: ");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        // Second inline of the first cell; it receives the address value read below.
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked(@"9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // ElementContentIterator is a struct, so default() gives a usable value that Create then
        // initialises in place.
        System.Xml.Xsl.Runtime.ElementContentIterator addressIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Iterates the element children of root whose local name and namespace match the two
        // atomized names at indexes 50 and 1 of the runtime's name table.
        addressIterator.Create(root, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
        // Only the first matching child is used; if there is none, MoveNext returns false and an
        // empty string is written, leaving the label with no value. If there are two matches, the
        // second is ignored.
        output.WriteStringUnchecked(!addressIterator.MoveNext() ? "" : addressIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        // The end calls must run in reverse order of the opens: inline, block, then table-cell.
        // Swapping them would produce malformed output, since the unchecked writer does not verify
        // nesting.
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Second cell, same layout as the first; it shows the label CAP: and the value from
        // atomized name 51.
        output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("padding-top");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked(@"retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("line-height");
        output.WriteStringUnchecked(@"1.147");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked(@"Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked(@"8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked(@"IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked(@"9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStringUnchecked(@"CAP: ");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked(@"9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        System.Xml.Xsl.Runtime.ElementContentIterator postalCodeIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Same lookup pattern as the address cell, here with name index 51 and the same namespace
        // index 1.
        postalCodeIterator.Create(root, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
        // Empty string when no child matches, as in the address cell.
        output.WriteStringUnchecked(!postalCodeIterator.MoveNext() ? "" : postalCodeIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Third cell, same layout; it shows CITTA': with the value from atomized name 52.
        output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("padding-top");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked(@"retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("line-height");
        output.WriteStringUnchecked(@"1.147");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked(@"Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked(@"8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked(@"IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked(@"9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStringUnchecked(@"CITTA': ");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked(@"9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        System.Xml.Xsl.Runtime.ElementContentIterator cityIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Looks up children with name index 52; only the first match's string value is written.
        cityIterator.Create(root, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
        output.WriteStringUnchecked(!cityIterator.MoveNext() ? "" : cityIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Fourth cell, same layout; it shows PROV: with the value from atomized name 53.
        output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("padding-top");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked(@"retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("line-height");
        output.WriteStringUnchecked(@"1.147");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked(@"Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked(@"8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked(@"IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked(@"9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStringUnchecked(@"PROV: ");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked(@"9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked(@"0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        System.Xml.Xsl.Runtime.ElementContentIterator provinceIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Looks up children with name index 53; an absent element again yields an empty value.
        provinceIterator.Create(root, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
        output.WriteStringUnchecked(!provinceIterator.MoveNext() ? "" : provinceIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Called after the fourth cell is closed but before the row is closed, so any cell it
        // writes becomes the row's fifth child. When it writes nothing, the row has only four
        // cells.
        WriteCountryMarkerCell(runtime, root);
        // Checked end call that pairs with the checked WriteStartElement of fo:table-row at the
        // top of the method.
        output.WriteEndElement();
    }
    /// <summary>
    /// Writes at most one fo:table-cell containing the text of the first child at atomized name 54,
    /// wrapped in asterisks. The cell is written only when four conditions all hold among root's
    /// children at atomized name 0: some child's value is not EE, some is not UE, some is not NE,
    /// and some is not NX. Each nested loop scans those same children from the start and stops at
    /// the first value different from its own code. With a single child valued UE, the outer loop
    /// accepts it but the UE loop finds nothing, so no cell is written. With children EE and IT,
    /// the outer loop picks IT, the inner loops each pick EE, and the cell is written.
    /// </summary>
    private static void WriteCountryMarkerCell(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator root) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Four separate iterators are needed because each nesting level restarts its own scan of
        // the same child list while the enclosing level's position is kept.
        System.Xml.Xsl.Runtime.ElementContentIterator codeIteratorEE = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator codeIteratorUE = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator codeIteratorNE = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator codeIteratorNX = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // markerIterator is created only inside the innermost loop, right before its value is
        // read.
        System.Xml.Xsl.Runtime.ElementContentIterator markerIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Outer scan: skips children whose value is exactly EE, using an ordinal, case-sensitive
        // comparison. If every child is EE, or there are no children, the loop ends and nothing is
        // written.
        for (
                codeIteratorEE.Create(root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1)); 
                codeIteratorEE.MoveNext(); ) {
            // continue moves on to the next child. Only a non-EE value reaches the nested scan,
            // which is entered at most once because of the break at 376.
            if (string.Equals(codeIteratorEE.Current.Value, "EE")) {
                continue;
            }
            // Restarts over all children from the first one, independent of the outer position,
            // looking for any value other than UE.
            for (
                    codeIteratorUE.Create(root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1)); 
                    codeIteratorUE.MoveNext(); ) {
                // A UE value is skipped. If all children are UE, this loop exhausts, control
                // reaches the break at 374, and the method returns without output.
                if (string.Equals(codeIteratorUE.Current.Value, "UE")) {
                    continue;
                }
                // Third scan over the full child list, this time skipping values equal to NE.
                for (
                        codeIteratorNE.Create(root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1)); 
                        codeIteratorNE.MoveNext(); ) {
                    if (string.Equals(codeIteratorNE.Current.Value, "NE")) {
                        continue;
                    }
                    // Innermost scan skipping NX. Reaching its body means all four checks
                    // succeeded, so this is the single point where output is produced.
                    for (
                            codeIteratorNX.Create(root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1)); 
                            codeIteratorNX.MoveNext(); ) {
                        if (string.Equals(codeIteratorNX.Current.Value, "NX")) {
                            continue;
                        }
                        // Opened with the checked writer and closed with the checked
                        // WriteEndElement at 369. The ten prefixes are declared again on this
                        // cell, repeating the set from the row.
                        output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                        output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
                        output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
                        output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
                        output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
                        output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
                        output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
                        output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
                        output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
                        output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
                        output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
                        // Same zero padding as the other cells of the row.
                        output.WriteStartAttributeUnchecked("padding-top");
                        output.WriteStringUnchecked(@"0pt");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("padding-left");
                        output.WriteStringUnchecked(@"0pt");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("padding-bottom");
                        output.WriteStringUnchecked(@"0pt");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("padding-right");
                        output.WriteStringUnchecked(@"0pt");
                        output.WriteEndAttributeUnchecked();
                        output.StartElementContentUnchecked();
                        // Unlike the other cells' blocks, this one uses 9pt and adds text-align
                        // right, so the marker sits at the right edge of the cell.
                        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                        output.WriteStartAttributeUnchecked("space-after");
                        output.WriteStringUnchecked(@"0pt");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("space-after.conditionality");
                        output.WriteStringUnchecked(@"retain");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("line-height");
                        output.WriteStringUnchecked(@"1.147");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("font-family");
                        output.WriteStringUnchecked(@"Helvetica");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("font-size");
                        output.WriteStringUnchecked(@"9pt");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("language");
                        output.WriteStringUnchecked(@"IT");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("text-align");
                        output.WriteStringUnchecked(@"right");
                        output.WriteEndAttributeUnchecked();
                        // Ends the attribute list of the right-aligned block before its inline
                        // content starts.
                        output.StartElementContentUnchecked();
                        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                        output.WriteStartAttributeUnchecked("font-size");
                        output.WriteStringUnchecked(@"9pt");
                        output.WriteEndAttributeUnchecked();
                        output.StartElementContentUnchecked();
                        // A zero-length leader again precedes the text, matching the pattern of
                        // the other cells.
                        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                        output.WriteStartAttributeUnchecked("leader-length");
                        output.WriteStringUnchecked(@"0pt");
                        output.WriteEndAttributeUnchecked();
                        output.StartElementContentUnchecked();
                        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                        // Reads the children of root at name index 54 with namespace index 1; only
                        // the first match is used.
                        markerIterator.Create(root, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
                        // The asterisks are always written. A value X becomes *X*, and a missing
                        // element becomes ** rather than an empty cell.
                        output.WriteStringUnchecked(string.Concat("*", !markerIterator.MoveNext() ? "" : markerIterator.Current.Value, "*"));
                        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                        // Pairs with the checked WriteStartElement at 307, closing the table-cell.
                        output.WriteEndElement();
                        // Stops the NX scan after the first accepted child, so at most one cell is
                        // written however many children pass the check.
                        break;
                    }
                    // Leaves the NE scan once the NX scan has finished, whether or not a cell was
                    // written.
                    break;
                }
                // Leaves the UE scan, so it never moves on to a later child after its first non-UE
                // match.
                break;
            }
            // Leaves the outer EE scan after its first non-EE child, so the nested scans run at
            // most once per call.
            break;
        }
    }
}
