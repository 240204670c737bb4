public static partial class DEMAT_VENETO_to_PROMEMORIA {
    /// <summary>
    /// Writes the fixed legal-notice block and then, depending on the input, an optional centred
    /// title block and an optional left-aligned note block, all at the current output position.
    /// Each block's content is read from child elements of current, and the title and note use only
    /// the first matching child. The caller must have the output positioned where a sequence of
    /// fo:block elements may appear, because each block is opened with the checked
    /// WriteStartElement and closed with WriteEndElement.
    /// </summary>
    private static void WriteLegalNoticeAndNotes(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator intestazionePrescrizione, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator esenzione) {
        // All writes go through the runtime's current output writer, so the blocks land wherever
        // the caller left that writer.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // The outer block is opened with the checked WriteStartElement, and the same set of
        // prefixes is declared on it as on every other top-level block in this class, so
        // descendants can use those prefixes.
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
        output.WriteStartAttributeUnchecked("text-align");
        output.WriteStringUnchecked("center");
        output.WriteEndAttributeUnchecked();
        // From here on only child content may be written to the outer block; its attributes are
        // closed.
        output.StartElementContentUnchecked();
        // The italic 8pt inline wraps the whole notice; the inner elements use the unchecked
        // writer because the outer element was already opened and validated.
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-style");
        output.WriteStringUnchecked("italic");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // An empty fo:leader of length 0pt comes before the text, the same pattern used before
        // every inline text in this class.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The notice text is a literal and does not depend on the input; it is always written,
        // even when the title and note below are skipped.
        output.WriteStringUnchecked("Rilasciato ai sensi dell'art.11, comma 16 del DL 31 mag 2010, n.78 e dell’art.1, comma 4 del DM 2 nov 2011");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElement();
        System.Xml.Xsl.Runtime.ElementContentIterator titleCheckIterator = default;
        // Looks for child elements of current whose local name and namespace are the atomized
        // names at indexes 18 and 1; only the first match is ever read.
        titleCheckIterator.Create(current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
        System.Xml.Xsl.Runtime.ElementContentIterator titleIterator = default;
        // The title block is written only when the first match, after normalize-space, is
        // non-empty, so a missing element, an empty one or one made only of spaces all skip the
        // block; for example a value of three spaces normalizes to "" and nothing is written.
        if (System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(!titleCheckIterator.MoveNext() ? "" : titleCheckIterator.Current.Value).Length > 0) {
            // The title block repeats the namespace declarations of the notice block because it is
            // a separate top-level element opened with the checked writer.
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
            // Unlike the notice block, this block adds 1mm of space before it, which separates the
            // title from the notice above.
            output.WriteStartAttributeUnchecked("space-before");
            output.WriteStringUnchecked("1mm");
            output.WriteEndAttributeUnchecked();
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
            output.WriteStartAttributeUnchecked("language");
            output.WriteStringUnchecked("IT");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("text-align");
            output.WriteStringUnchecked("center");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // The title text is bold at 9pt, one point larger than the notice and note text.
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("font-weight");
            output.WriteStringUnchecked("bold");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("9pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("margin-top");
            output.WriteStringUnchecked("0cm");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            System.Xml.Xsl.Runtime.XmlQueryOutput titleOutput = output;
            titleIterator.Create(current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            // The raw value is written, not the normalized one, so leading, trailing and inner
            // runs of whitespace reach the output unchanged; the "" branch only runs if the
            // element vanished between the check and here.
            titleOutput.WriteStringUnchecked(!titleIterator.MoveNext() ? "" : titleIterator.Current.Value);
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            // Closes the title fo:block; the fo:inline was closed just before with the unchecked
            // writer.
            output.WriteEndElement();
        }
        System.Xml.Xsl.Runtime.ElementContentIterator noteCheckIterator = default;
        // The note text comes from the child at atomized name index 19; it is tested the same way
        // as the title.
        noteCheckIterator.Create(current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
        System.Xml.Xsl.Runtime.ElementContentIterator flagIterator = default, noteIterator = default;
        // With no note text, or text that normalizes to empty, the flag elements are never read
        // and no note block appears.
        if (System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(!noteCheckIterator.MoveNext() ? "" : noteCheckIterator.Current.Value).Length > 0) {
            // Flag elements are the children at atomized name index 20; there may be none, one or
            // several.
            flagIterator.Create(current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
            // The loop writes the note at most once: flags whose numeric value is 1 are skipped,
            // the first flag with any other value writes the block and the break ends the loop,
            // and running out of flags also reaches the break without writing; so the note appears
            // only if at least one flag is not 1.
            while (true) {
                if (flagIterator.MoveNext()) {
                    if (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(flagIterator.Current.Value) == 1d) {
                        // Skips a flag equal to 1 and goes back to read the next flag; for flags
                        // "1","1","0" the third one triggers the note, and for "1","1" nothing is
                        // written.
                        continue;
                    }
                    // The note block has the same font, size and spacing as the notice block, but
                    // no space-before and left alignment instead of centred.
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
                    output.WriteStartAttributeUnchecked("text-align");
                    output.WriteStringUnchecked("left");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                    output.WriteStartAttributeUnchecked("font-size");
                    output.WriteStringUnchecked("8pt");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                    output.WriteStartAttributeUnchecked("leader-length");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                    System.Xml.Xsl.Runtime.XmlQueryOutput noteOutput = output;
                    noteIterator.Create(current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                    // Only the first note element's raw value is written; any other note elements
                    // are ignored.
                    noteOutput.WriteStringUnchecked(!noteIterator.MoveNext() ? "" : noteIterator.Current.Value);
                    output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                    // Closes the note block; control then falls out of the inner if to the break,
                    // so a second non-1 flag never writes a second copy.
                    output.WriteEndElement();
                }
                // Reached both after writing the note and when the flags run out, which makes the
                // while (true) a single pass that can skip ahead over flags equal to 1.
                break;
            }
        }
    }
    private static void WriteSummaryTableBody(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator esenzione, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator intestazionePrescrizione) {
        // The aggregator collects the numeric sum shown in the first cell.
        System.Xml.Xsl.Runtime.DoubleAggregator quantitySum = default;
        System.Xml.Xsl.Runtime.ElementContentIterator outerIterator = default, middleIterator = default, quantityIterator = default, typeCheckIterator = default, typeIterator = default;
        // Collects the date parts so they can be written as one string.
        System.Xml.Xsl.Runtime.StringConcat dateBuilder = default;
        System.Xml.Xsl.Runtime.ElementContentIterator dayIterator = default, monthIterator = default, yearIterator = default;
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // The table-body is opened with the checked writer and carries the namespace declarations
        // for everything inside it; only it and the row use the checked calls, and they are closed
        // by the two WriteEndElement calls at the end.
        output.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // The row has no attributes, so its content starts right away.
        output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        output.StartElementContentUnchecked();
        // First cell: all four paddings are zero, the same as in the other two cells written here.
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
        // Each cell holds one block with an inline label at 7pt followed by an inline value at
        // 8pt.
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
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The trailing space in the label separates it from the value in the next inline.
        output.WriteStringUnchecked("N.CONFEZIONI/PRESTAZIONI: ");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Alias of the same output writer, used only for the computed quantity text.
        System.Xml.Xsl.Runtime.XmlQueryOutput quantityOutput = output;
        // Starting the sum with 0 makes the result 0 when no quantity elements exist, instead of
        // an empty aggregate.
        quantitySum.Create();
        quantitySum.Sum(0d);
        // The quantities are found three levels down, one child step per level, using the atomized
        // names at indexes 21, 22 and 23; each level can have several matches, and every one of
        // them is visited.
        outerIterator.Create(current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
        // A fresh middle iterator is created for each outer element, and a fresh inner one for
        // each middle element, so all combinations are covered.
        while (outerIterator.MoveNext()) {
            middleIterator.Create(outerIterator.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
            while (middleIterator.MoveNext()) {
                quantityIterator.Create(middleIterator.Current, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
                while (quantityIterator.MoveNext()) {
                    // Each quantity is converted with XPath number rules; for example "2" and "3"
                    // sum to 5, but one non-numeric or empty value turns the whole sum into NaN.
                    quantitySum.Sum(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(quantityIterator.Current.Value));
                }
            }
        }
        // XsltConvert.ToString prints XPath-style numbers, so 5 becomes "5" rather than "5.0", 2.5
        // becomes "2.5", and a NaN sum prints as "NaN".
        quantityOutput.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltConvert.ToString(quantitySum.SumResult));
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Alias of the runtime, used only to build the recipe-type text fragment.
        System.Xml.Xsl.Runtime.XmlQueryRuntime typeRuntime = runtime;
        // The recipe type comes from children at atomized name index 0.
        typeCheckIterator.Create(current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        bool typeIsEmpty = false;
        // Scans every matching child, not just the first, and stops at the first one whose value
        // is exactly the empty string.
        while (typeCheckIterator.MoveNext()) {
            // The comparison is exact, so a value made only of spaces does not count as empty.
            if (string.Equals(typeCheckIterator.Current.Value, "")) {
                typeIsEmpty = true;
                break;
            }
        }
        string recipeType;
        if (typeIsEmpty) {
            // Any empty match selects the fixed label "Assist.SSN"; when no matching element
            // exists at all, typeIsEmpty stays false and the else branch yields "".
            recipeType = "Assist.SSN";
        } else {
            typeIterator.Create(current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            // When no child is empty, the first match's raw value is used, even if later matches
            // differ.
            recipeType = !typeIterator.MoveNext() ? "" : typeIterator.Current.Value;
        }
        System.Xml.XPath.XPathNavigator recipeTypeFragment = typeRuntime.TextRtfConstruction(recipeType, "file:///c:/Users/j.doe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_SELRIVO_to_PROMEMORIA.xsl");
        // Second cell: same layout as the first, with the recipe-type label.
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
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Label for the recipe type value.
        output.WriteStringUnchecked("TIPO RICETTA: ");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Prints the fragment's string value, which is the recipeType chosen above.
        output.WriteStringUnchecked(recipeTypeFragment.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Third cell: same layout, holding the formatted date.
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
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Label for the date value.
        output.WriteStringUnchecked("DATA: ");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Alias of the output writer, used only for the date string.
        System.Xml.Xsl.Runtime.XmlQueryOutput dateOutput = output;
        // Clear readies the concatenation buffer before the three parts are added.
        dateBuilder.Clear();
        dayIterator.Create(current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
        // XPath substring is 1-based, so positions 9 and 10 are taken first; with an input of the
        // form "YYYY-MM-DD" this picks "DD".
        dateBuilder.Concat(System.Xml.Xsl.Runtime.XsltFunctions.Substring(!dayIterator.MoveNext() ? "" : dayIterator.Current.Value, 9d, 2d));
        dateBuilder.Concat("/");
        monthIterator.Create(current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
        // Positions 6 and 7 give "MM" for the same input shape; each part re-reads the first date
        // element with a new iterator.
        dateBuilder.Concat(System.Xml.Xsl.Runtime.XsltFunctions.Substring(!monthIterator.MoveNext() ? "" : monthIterator.Current.Value, 6d, 2d));
        dateBuilder.Concat("/");
        yearIterator.Create(current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
        // Positions 1 to 4 give "YYYY", so "YYYY-MM-DD" is printed as "DD/MM/YYYY"; a missing or
        // short value gives empty parts, for example "//" when there is no date element.
        dateBuilder.Concat(System.Xml.Xsl.Runtime.XsltFunctions.Substring(!yearIterator.MoveNext() ? "" : yearIterator.Current.Value, 1d, 4d));
        // The joined date is written as a single text node.
        dateOutput.WriteStringUnchecked(dateBuilder.GetResult());
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // The remaining cells go into the same row before it is closed; the recipe-type fragment
        // is passed in the slot named tipoAssistitoRicetta, and the other arguments are reordered
        // to match the callee.
        WriteRemainingSummaryCells(runtime, current, recipeTypeFragment, intestazionePrescrizione, tipo_impegnativa, esenzione);
        output.WriteEndElement();
        output.WriteEndElement();
    }
    /// <summary>
    /// Takes the recipe-type fragment from WriteSummaryTableBody as tipoAssistitoRicetta, so the
    /// cells it produces are added to the row that caller still has open.
    /// </summary>
    private static void WriteRemainingSummaryCells(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator tipoAssistitoRicetta, System.Xml.XPath.XPathNavigator intestazionePrescrizione, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator esenzione) {
        // Passes every argument on to WriteDoctorCodeCell, placing esenzione before
        // tipo_impegnativa and intestazionePrescrizione last, which is the reverse of the order in
        // which they arrive.
        WriteDoctorCodeCell(runtime, current, tipoAssistitoRicetta, esenzione, tipo_impegnativa, intestazionePrescrizione);
    }
}
