public static partial class DEMAT_VENETO_to_PROMEMORIA {
    /// <summary>
    /// Writes one bordered XSL-FO table cell to runtime.Output for the context node. The cell holds
    /// either a plain centered "Regione ..." line or a two-column layout with an image beside that
    /// text. Afterwards the same runtime and context go to z. The method opens and closes exactly
    /// one element at its own level, so the caller must have output positioned where a table-cell
    /// is allowed.
    /// </summary>
    private static void WriteRegionCell(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context) {
        const string foNamespace = "http://www.w3.org/1999/XSL/Format";
        // Both iterators are structs that each Create call resets, so regionIterator can be set up
        // in either branch without carrying over an earlier position.
        System.Xml.Xsl.Runtime.ElementContentIterator flagIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator regionIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Every attribute goes through this helper, which writes the name and value unchecked. It
        // is only valid while an element's start tag is still open, before
        // StartElementContentUnchecked is called for that element.
        System.Action<string, string> writeAttribute = (name, value) => {
            output.WriteStartAttributeUnchecked(name);
            output.WriteStringUnchecked(value);
            output.WriteEndAttributeUnchecked();
        };

        // The badge layout is chosen when any child of the context matching the first name pair
        // has the exact string value "si". The comparison is ordinal and case-sensitive, so "SI"
        // or " si" keep the plain layout, and having no such child also leaves the flag false.
        bool withBadge = false;
        flagIterator.Create(context, runtime.GetAtomizedName(58), runtime.GetAtomizedName(1));
        while (flagIterator.MoveNext()) {
            if (string.Equals(flagIterator.Current.Value, "si")) {
                withBadge = true;
                // Stopping at the first match is enough, because only the presence of one "si"
                // matters and later children are never read.
                break;
            }
        }

        // The checked WriteStartElement opens the outer cell and pairs with the checked
        // WriteEndElement at the end of the method. The namespace declarations that follow put
        // their prefixes in scope for the whole subtree of this cell.
        output.WriteStartElement("fo", "table-cell", foNamespace);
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
        // Zero padding and a 0.5pt solid black border on all four sides, with display-align center
        // placing the content vertically centered in the row.
        writeAttribute("padding-top", "0pt");
        writeAttribute("padding-left", "0pt");
        writeAttribute("padding-bottom", "0pt");
        writeAttribute("padding-right", "0pt");
        writeAttribute("border-top-style", "solid");
        writeAttribute("border-top-color", "black");
        writeAttribute("border-top-width", "0.5pt");
        writeAttribute("border-left-style", "solid");
        writeAttribute("border-left-color", "black");
        writeAttribute("border-left-width", "0.5pt");
        writeAttribute("border-bottom-style", "solid");
        writeAttribute("border-bottom-color", "black");
        writeAttribute("border-bottom-width", "0.5pt");
        writeAttribute("border-right-style", "solid");
        writeAttribute("border-right-color", "black");
        writeAttribute("border-right-width", "0.5pt");
        writeAttribute("display-align", "center");
        // Closes the cell's start tag, so no attribute can be added to the outer cell after this
        // point.
        output.StartElementContentUnchecked();

        // Plain layout: a single centered 11pt Helvetica block containing the region text.
        if (!withBadge) {
            output.WriteStartElementUnchecked("fo", "block", foNamespace);
            writeAttribute("space-after", "0pt");
            writeAttribute("space-after.conditionality", "retain");
            writeAttribute("line-height", "1.147");
            writeAttribute("font-family", "Helvetica");
            writeAttribute("font-size", "11pt");
            writeAttribute("language", "IT");
            writeAttribute("text-align", "center");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "inline", foNamespace);
            output.StartElementContentUnchecked();
            // An empty zero-length leader is written inside the inline before the text.
            output.WriteStartElementUnchecked("fo", "leader", foNamespace);
            writeAttribute("leader-length", "0pt");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", foNamespace);
            // Only the first matching child supplies the region name. If there is none, the
            // ternary gives an empty string and the text becomes "Regione " with a trailing space.
            // A child valued "X" gives "Regione X".
            regionIterator.Create(context, runtime.GetAtomizedName(59), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(string.Concat("Regione ", !regionIterator.MoveNext() ? "" : regionIterator.Current.Value));
            output.WriteEndElementUnchecked("fo", "inline", foNamespace);
            output.WriteEndElementUnchecked("fo", "block", foNamespace);
        } else {
            // Badge layout: an inner table nested in the outer cell, with a 3cm image column and a
            // 5cm text column, 8cm in total.
            output.WriteStartElementUnchecked("fo", "table", foNamespace);
            writeAttribute("font-family", "Helvetica");
            writeAttribute("language", "IT");
            writeAttribute("start-indent", "0pt");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "table-column", foNamespace);
            writeAttribute("column-number", "1");
            writeAttribute("column-width", "3cm");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", foNamespace);
            output.WriteStartElementUnchecked("fo", "table-column", foNamespace);
            writeAttribute("column-number", "2");
            writeAttribute("column-width", "5cm");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", foNamespace);
            output.WriteStartElementUnchecked("fo", "table-body", foNamespace);
            writeAttribute("start-indent", "0pt");
            writeAttribute("end-indent", "0pt");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "table-row", foNamespace);
            output.StartElementContentUnchecked();

            // The first column holds the image at 1.5cm height, referenced by a relative path that
            // the formatter resolves.
            output.WriteStartElementUnchecked("fo", "table-cell", foNamespace);
            writeAttribute("padding-top", "0pt");
            writeAttribute("padding-left", "0.3cm");
            writeAttribute("padding-bottom", "0pt");
            writeAttribute("padding-right", "0pt");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "block", foNamespace);
            writeAttribute("space-after", "0pt");
            writeAttribute("space-after.conditionality", "retain");
            writeAttribute("line-height", "1.147");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "external-graphic", foNamespace);
            writeAttribute("padding-top", "0pt");
            writeAttribute("padding-left", "0cm");
            writeAttribute("padding-bottom", "0pt");
            writeAttribute("padding-right", "0pt");
            writeAttribute("height", "1.5cm");
            writeAttribute("src", "url(./xslt/img/bollino_skmzero_1.gif)");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "external-graphic", foNamespace);
            output.WriteEndElementUnchecked("fo", "block", foNamespace);
            output.WriteEndElementUnchecked("fo", "table-cell", foNamespace);

            // The second column repeats the region text with a 0.4cm font size instead of 11pt,
            // and adds 0.3cm left padding to separate it from the image.
            output.WriteStartElementUnchecked("fo", "table-cell", foNamespace);
            writeAttribute("padding-top", "0cm");
            writeAttribute("padding-left", "0.3cm");
            writeAttribute("padding-bottom", "0pt");
            writeAttribute("padding-right", "0pt");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "block", foNamespace);
            writeAttribute("space-after", "0pt");
            writeAttribute("line-height", "1.147");
            writeAttribute("font-family", "Helvetica");
            writeAttribute("language", "IT");
            writeAttribute("font-size", "0.4cm");
            output.StartElementContentUnchecked();
            // The iterator is created again here, with the same first-match and empty-fallback
            // rule as the plain branch.
            regionIterator.Create(context, runtime.GetAtomizedName(59), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(string.Concat("Regione ", !regionIterator.MoveNext() ? "" : regionIterator.Current.Value));
            output.WriteEndElementUnchecked("fo", "block", foNamespace);
            output.WriteEndElementUnchecked("fo", "table-cell", foNamespace);

            // End tags close in reverse order of opening (row, body, table), which keeps the
            // nesting balanced before the outer cell is closed.
            output.WriteEndElementUnchecked("fo", "table-row", foNamespace);
            output.WriteEndElementUnchecked("fo", "table-body", foNamespace);
            output.WriteEndElementUnchecked("fo", "table", foNamespace);
        }

        // Closes the outer table-cell that was opened with the checked call above.
        output.WriteEndElement();
        // z runs only after the cell is fully closed, so anything it writes follows the cell
        // rather than appearing inside it.
        z(runtime, context);
    }
}
