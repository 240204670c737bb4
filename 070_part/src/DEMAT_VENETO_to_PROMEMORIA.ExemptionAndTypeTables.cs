public static partial class DEMAT_VENETO_to_PROMEMORIA {
    /// <summary>
    /// This writes a thin bottom-bordered separator, the four-column exemption table, and then
    /// hands off to WritePrescriptionTypeRow. The table body is left to WriteExemptionRow, which receives the exemption text.
    /// </summary>
    private static void WriteExemptionTable(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context) {
        // Both iterators start as default structs. Each must be initialised with Create before its
        // first MoveNext, and codeIterator is only initialised on the branch that reads a code.
        System.Xml.Xsl.Runtime.ElementContentIterator flagIterator = default, codeIterator = default;
        // The writer is read once and cached. TextRtfConstruction below builds its fragment
        // without swapping this writer, so the cached reference stays valid for the whole method.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // The outer separator block is opened with the checked WriteStartElement and closed by the
        // checked WriteEndElement after the leader. It repeats the same ten prefix declarations as
        // the two tables in this file, although only the fo prefix is used by the elements written
        // here.
        output.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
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
        // These attributes draw a 0.75pt solid black rule under the block, followed by 1pt of
        // padding and 3pt of space after it. Each ".conditionality" is set to "retain", which in
        // XSL-FO keeps that border, padding or space when the block meets a break instead of
        // discarding it.
        output.WriteStartAttributeUnchecked("border-after-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-after-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-after-width");
        output.WriteStringUnchecked("0.75pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-after-width.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-after");
        output.WriteStringUnchecked("1pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-after.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("3pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The inner block uses a 1pt font and line-height 1.0, so its single line is about 1pt
        // tall. The separator's height is therefore about 1pt of line plus 1pt of padding plus the
        // 0.75pt rule, or about 2.75pt, with 3pt of space below.
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("line-height");
        output.WriteStringUnchecked("1.0");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("1pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-before");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The empty leader gives the inner block inline content, so it produces its 1pt line
        // rather than holding no content at all.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // This closes the outer separator block opened at the start. The exemption lookups below
        // run only after the separator is complete.
        output.WriteEndElement();
        // The iterator walks the child elements of context that match atomized name 8 in namespace
        // name 1. The loop stops at the first one whose string value is exactly "1".
        flagIterator.Create(context, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
        // The flag starts false, so an input with no matching child, or none equal to "1", falls
        // through to the code lookup.
        bool nonEsente = false;
        while (flagIterator.MoveNext()) {
            // string.Equals is an exact ordinal match, so values such as " 1", "01" or "true" do
            // not set the flag.
            if (string.Equals(flagIterator.Current.Value, "1")) {
                nonEsente = true;
                break;
            }
        }
        string esenzioneText;
        if (nonEsente) {
            esenzioneText = "NON ESENTE";
        } else {
            // The code lookup runs only when no flag is "1". It reads atomized name 9 and takes
            // only the first matching child; any later ones are ignored.
            codeIterator.Create(context, runtime.GetAtomizedName(9), runtime.GetAtomizedName(1));
            // When no child matches, the text is the empty string. The exemption row then shows no
            // code rather than failing.
            esenzioneText = !codeIterator.MoveNext() ? "" : codeIterator.Current.Value;
        }
        // The exemption text is frozen into a text result-tree fragment here so WriteExemptionRow and WritePrescriptionTypeRow both
        // receive the same value. A "1" in any flag element wins over any code: with flags "0","1"
        // and code "E01", the text is "NON ESENTE".
        System.Xml.XPath.XPathNavigator esenzione = runtime.TextRtfConstruction(esenzioneText, "file:///c:/Users/developer/source/repos/MilleCommons/MilleCommons.Utility/Sources/DEMAT_SELRIVO_to_PROMEMORIA.xsl");
        // This is a second top-level element, a sibling of the separator. Its four fixed columns
        // of 136.1pt, 105.15pt, 141.75pt and 161.25pt add up to 544.25pt.
        output.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // All table attributes must be written before StartElementContentUnchecked. After this
        // call only child elements such as the table-column entries may follow.
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("136.1pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("105.15pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("3");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("141.75pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("4");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("161.25pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // The checked WriteStartElement is paired with the checked WriteEndElement after WriteExemptionRow. The
        // start and end indents are reset to 0pt so the table's own start-indent does not carry
        // into the cell content.
        output.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // WriteExemptionRow writes its row content into the table-body that is still open. It is
        // called only after the body's attributes, because attributes cannot be added once child
        // content has started.
        WriteExemptionRow(runtime, context, esenzione);
        // This checked end closes the table-body, and the next one closes the four-column table.
        output.WriteEndElement();
        output.WriteEndElement();
        // WritePrescriptionTypeRow is called only after this table is fully closed, so its own
        // table becomes a following sibling. It gets the same exemption fragment that was passed
        // to WriteExemptionRow.
        WritePrescriptionTypeRow(runtime, context, esenzione);
    }
    /// <summary>
    /// This writes the prescription-type and "other" row, delegating its remaining cells to WritePriorityCell.
    /// After the table it computes the validity heading and passes it to WriteTablesAndNotice with the type code and
    /// the exemption text.
    /// </summary>
    private static void WritePrescriptionTypeRow(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator esenzione) {
        // The four iterators are default structs, each initialised by its own Create call just
        // before it is used. suggIterator and ricovIterator read the same atomized name in two
        // separate passes.
        System.Xml.Xsl.Runtime.ElementContentIterator suggIterator = default, ricovIterator = default, altroIterator = default, tipoRicettaIterator = default;
        // This local is passed by reference to StartRtfConstruction and EndRtfConstruction below.
        // Every write must go through it rather than through runtime.Output captured elsewhere.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // The table has three columns of 6.0cm, 3.0cm and a third with no column-width. The third
        // column's width is left to the formatter.
        output.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("6.0cm");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("3.0cm");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("3");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // The table-body is opened with the unchecked call and later closed with the unchecked
        // WriteEndElementUnchecked. The table-row inside it uses the checked pair.
        output.WriteStartElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // The row is opened on the main writer and stays open while the type fragment is built. It
        // is closed only after WritePriorityCell has added its cells.
        output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        // From here, output points to a new writer that builds a result-tree fragment. The text
        // written until EndRtfConstruction goes into that fragment, not into the row.
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/MilleCommons.Utility/Sources/DEMAT_SELRIVO_to_PROMEMORIA.xsl", out output);
        // The first pass looks at every child matching atomized name 10 for a value of exactly
        // "S". Because this pass finishes before "H" is ever checked, "S" wins regardless of
        // order: values "H","S" yield "SUGG".
        suggIterator.Create(context, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
        bool suggerita = false;
        while (suggIterator.MoveNext()) {
            if (string.Equals(suggIterator.Current.Value, "S")) {
                suggerita = true;
                break;
            }
        }
        if (suggerita) {
            output.WriteStringUnchecked("SUGG");
        } else {
            // The second pass runs only when no "S" was found. It writes "RICOV" at the first
            // child equal to "H"; if there is neither value, the fragment stays empty.
            ricovIterator.Create(context, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
            while (ricovIterator.MoveNext()) {
                if (string.Equals(ricovIterator.Current.Value, "H")) {
                    output.WriteStringUnchecked("RICOV");
                    break;
                }
            }
        }
        // This returns a navigator over the finished fragment and resets output to the main
        // writer. tipologia.Value is then "SUGG", "RICOV" or the empty string.
        System.Xml.XPath.XPathNavigator tipologia = runtime.EndRtfConstruction(out output);
        // This cell is opened with the checked WriteStartElement, unlike its siblings, as the
        // first write after the writer swap. The first two cells hold the type label and the
        // "other" marker; WritePriorityCell writes the rest of the same row.
        output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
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
        // The block sets 8pt text with a unitless line-height of 1.31905, which applies as a
        // factor of font size. That gives about 10.55pt for 8pt text and about 11.87pt for the 9pt
        // inlines inside it.
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("line-height");
        output.WriteStringUnchecked("1.3190500000000002");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // A leader with leader-length 0pt adds no visible width before the label text.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStringUnchecked("TIPOLOGIA PRESCRIZIONE(S,H): ");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The type value is written as plain text after the label. When the fragment is empty,
        // only "TIPOLOGIA PRESCRIZIONE(S,H): " appears.
        output.WriteStringUnchecked(tipologia.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElement();
        // The second cell has the same zero padding and block settings as the first. It is opened
        // and closed with the unchecked calls.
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
        output.WriteStringUnchecked("1.3190500000000002");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStringUnchecked("ALTRO: ");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The loop scans the children matching atomized name 11 and stops at the first one with a
        // non-empty value. It writes a single "X", so several non-empty values still produce one
        // mark.
        altroIterator.Create(context, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
        while (altroIterator.MoveNext()) {
            // Only an exactly empty string is skipped. A value made only of spaces counts as
            // present and produces the "X".
            if (!string.Equals(altroIterator.Current.Value, "")) {
                output.WriteStringUnchecked("X");
                break;
            }
        }
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // WritePriorityCell adds the remaining cells of this row and needs both the type fragment and the
        // exemption fragment. It must run before the row, body and table are closed below.
        WritePriorityCell(runtime, context, tipologia, esenzione);
        // The checked end closes the table-row. The next two calls close the table-body and then
        // the table, in the reverse of the order they were opened.
        output.WriteEndElement();
        output.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElement();
        // The type code comes from the first child matching atomized name 12. It falls back to the
        // empty string when there is none, and is frozen into a text fragment so it can be passed
        // on as a navigator.
        tipoRicettaIterator.Create(context, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
        System.Xml.XPath.XPathNavigator tipoRicetta = runtime.TextRtfConstruction(!tipoRicettaIterator.MoveNext() ? "" : tipoRicettaIterator.Current.Value, "file:///c:/Users/developer/source/repos/MilleCommons/MilleCommons.Utility/Sources/DEMAT_SELRIVO_to_PROMEMORIA.xsl");
        // Only an exact "F" selects the short heading "PRESCRIZIONE". Any other value, including
        // "", "f" or a missing code, selects the 180-day validity heading, which is passed on
        // together with the type code and exemption fragments.
        WriteTablesAndNotice(runtime, context, runtime.TextRtfConstruction(!string.Equals(tipoRicetta.Value, "F") ? "PRESCRIZIONE VALIDA 180 GIORNI AI FINI DELLA PRENOTAZIONE" : "PRESCRIZIONE", "file:///c:/Users/developer/source/repos/MilleCommons/MilleCommons.Utility/Sources/DEMAT_SELRIVO_to_PROMEMORIA.xsl"), tipoRicetta, esenzione);
    }
}
