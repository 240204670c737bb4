/*
 * Builds part of a prescription reminder as XSL-FO markup written through the XmlQueryRuntime
 * output stream. j writes a one-row, three-column table holding the prescription-type cell and the
 * "ALTRO:" cell, lets w append to that row, and then calls k with a text fragment made from the
 * first value under atomized name 9. k writes a three-column table filled by q, a
 * diagnostic-question block with a computed diagnosis, and a four-column table filled by n, then
 * calls l. Every method writes to the same sequential output, so each element opened here must be
 * closed in order around the calls to w, q, n and l. The esenzione and altezza_fustella navigators
 * are passed along unchanged, but their position differs from one parameter list to the next.
 */
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_TOSCANA_to_PROMEMORIA {
    /// <summary>
    /// Writes a table whose single row holds the prescription-type cell, the "ALTRO:" cell and
    /// whatever w adds, closes the table, then calls k. esenzione and altezza_fustella are never
    /// read here. They go to w as (esenzione, altezza_fustella) and to k as (altezza_fustella,
    /// esenzione), matching each callee's signature.
    /// </summary>
    private static void j(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator esenzione, XPathNavigator altezza_fustella) {
        // Each iterator is reset by Create just before its scan, so every scan starts again at the
        // first matching child of current and is independent of the others.
        ElementContentIterator suggestionIterator = default;
        ElementContentIterator recoveryIterator = default;
        ElementContentIterator otherIterator = default;
        ElementContentIterator impegnativaIterator = default;
        // output is replaced through the out parameters of StartRtfConstruction and
        // EndRtfConstruction below, so later writes must go through this local and not through an
        // earlier copy of the writer.
        XmlQueryOutput output = runtime.Output;
        // Namespace declarations and attributes must all be written before
        // StartElementContentUnchecked, because only child content may follow it.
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
        // The table's children follow in this order: three fo:table-column elements, then the body
        // with its single row.
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("6.5cm");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("4.5cm");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("3");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // The body is closed near the end of the method, after the row and before the table. That
        // row is opened with the checked WriteStartElement.
        output.WriteStartElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // The row stays open while the prescription type is computed and while w runs. It is
        // closed by the first WriteEndElement after w returns.
        output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        // Sends output into a temporary result-tree fragment so the prescription type exists as
        // text before any cell is written. Nothing written until EndRtfConstruction reaches the
        // table, and the open fo:table-row is left pending on the outer writer.
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TOSCANA_to_PROMEMORIA.xsl", out output);
        bool isSuggestion = false;
        // Scans child elements of current whose local name and namespace are atomized names 7 and
        // 1. The scan stops at the first child whose string value is exactly "S". With no such
        // children, or none equal to "S", isSuggestion stays false.
        suggestionIterator.Create(current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
        while (suggestionIterator.MoveNext()) {
            // string.Equals is an ordinal, case-sensitive comparison, so "s" or " S" does not
            // count.
            if (string.Equals(suggestionIterator.Current.Value, "S")) {
                isSuggestion = true;
                break;
            }
        }
        // S takes precedence over H. Children with values "H" then "S" still give SUGG, because
        // the H scan runs only when no S was found.
        if (isSuggestion) {
            output.WriteStringUnchecked("SUGG");
        } else {
            bool isRecovery = false;
            // The same children are scanned again from the start with a fresh iterator, this time
            // for an exact "H".
            recoveryIterator.Create(current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            while (recoveryIterator.MoveNext()) {
                if (string.Equals(recoveryIterator.Current.Value, "H")) {
                    isRecovery = true;
                    break;
                }
            }
            // When neither S nor H occurs, nothing is written, so the fragment's text, and later
            // the value run in the first cell, is empty.
            if (isRecovery) {
                output.WriteStringUnchecked("RICOV");
            }
        }
        // Restores the outer writer into output and returns the fragment as a navigator. Its Value
        // is "SUGG", "RICOV" or "". The same navigator is passed to w later.
        XPathNavigator prescriptionType = runtime.EndRtfConstruction(out output);
        // The first cell is opened with the checked WriteStartElement and closed by the checked
        // WriteEndElement after its block, so that pair must stay matched. Its padding is zero on
        // all four sides.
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
        // The block holds two fo:inline runs, each starting with a zero-length fo:leader: the
        // fixed label, then the computed value.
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
        // The label names the two codes tested above. The value goes in a separate 9pt inline
        // right after it.
        output.WriteStringUnchecked("TIPOLOGIA PRESCRIZIONE(S,H):");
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
        // Writes the text captured in the fragment before this cell was opened.
        output.WriteStringUnchecked(prescriptionType.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closes the first fo:table-cell, which was opened with the checked WriteStartElement.
        output.WriteEndElement();
        // The second cell repeats the first cell's padding, block and inline styling, with the
        // label "ALTRO:" and an optional mark.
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
        output.WriteStringUnchecked("ALTRO:");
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
        // Any child under atomized name 8 with a non-empty string value sets the mark. For
        // example, values "" then "note" give X once the second child is reached. If there are no
        // such children, or all are empty, the cell holds only the label.
        bool hasOther = false;
        otherIterator.Create(current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
        while (otherIterator.MoveNext()) {
            if (!string.Equals(otherIterator.Current.Value, "")) {
                hasOther = true;
                break;
            }
        }
        if (hasOther) {
            output.WriteStringUnchecked("X");
        }
        // Closes the inline, the block and the cell in reverse order of opening. These unchecked
        // end calls must exactly mirror the unchecked starts.
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // w writes into the still-open fo:table-row after the two cells written here. It receives
        // the prescription-type fragment together with esenzione and altezza_fustella.
        w(runtime, current, prescriptionType, esenzione, altezza_fustella);
        // Closes the fo:table-row that was opened before the fragment was built. The body and the
        // table are closed next, so w must return with only the row still open.
        output.WriteEndElement();
        output.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        // Closes the fo:table opened at the start of the method.
        output.WriteEndElement();
        // Only the first child under atomized name 9 is read, and the empty string is used when
        // there is none. The value is wrapped in a text fragment because k and the methods it
        // calls take it as an XPathNavigator.
        impegnativaIterator.Create(current, runtime.GetAtomizedName(9), runtime.GetAtomizedName(1));
        // Both arguments after the fragment are XPathNavigator. Swapping altezza_fustella and
        // esenzione would still compile but would hand each callee the wrong value.
        k(runtime, current, runtime.TextRtfConstruction((!impegnativaIterator.MoveNext()) ? "" : impegnativaIterator.Current.Value, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TOSCANA_to_PROMEMORIA.xsl"), altezza_fustella, esenzione);
    }

    /// <summary>
    /// Writes, in order, a three-column table filled by q, a block with the diagnostic-question
    /// label and the diagnosis, and a four-column table filled by n. l then adds content after the
    /// second table. prescriptionLabel, esenzione, altezza_fustella and tipo_impegnativa are passed
    /// to q, n and l in an order that differs from k's own parameters.
    /// </summary>
    private static void k(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator tipo_impegnativa, XPathNavigator altezza_fustella, XPathNavigator esenzione) {
        // One iterator per scan. The diagnosis logic reads the children under atomized names 10
        // and 11 several times, and each scan starts again from the first child.
        ElementContentIterator descriptionIterator = default;
        ElementContentIterator codeOnlyIterator = default;
        ElementContentIterator codeIterator = default;
        ElementContentIterator descriptionCheckIterator = default;
        ElementContentIterator codeCheckIterator = default;
        ElementContentIterator codeTextIterator = default;
        ElementContentIterator descriptionTextIterator = default;
        ElementContentIterator descriptionOnlyIterator = default;
        XmlQueryOutput output = runtime.Output;
        // prescriptionLabel is built once as a text fragment and shared by q, n and l, which all
        // take it as an XPathNavigator.
        XPathNavigator prescriptionLabel = runtime.TextRtfConstruction((!string.Equals(tipo_impegnativa.Value, "F")) ? "PRESCRIZIONE" : "PRESCRIZIONE", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TOSCANA_to_PROMEMORIA.xsl");
        // This table and the later one use the checked WriteNamespaceDeclaration, matching the
        // checked WriteStartElement that opens them. The declarations still have to come before
        // StartElementContentUnchecked.
        output.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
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
        // The three column widths, 446.8pt, 35.4pt and 62.05pt, add up to 544.25pt.
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("446.8pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("35.4pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("3");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("62.05pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // q writes everything after the column definitions. The checked WriteEndElement that
        // follows closes this table, so q must return with the table as the innermost open
        // element.
        q(runtime, current, prescriptionLabel, esenzione, altezza_fustella, tipo_impegnativa);
        output.WriteEndElement();
        // The diagnostic-question block sits between the two tables, with 1pt of space before it.
        // It is closed by the checked WriteEndElement after the diagnosis is written.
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
        output.WriteStartAttributeUnchecked("space-before");
        output.WriteStringUnchecked("1pt");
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
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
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
        output.WriteStringUnchecked("QUESITO DIAGNOSTICO:");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        // The diagnosis goes in a second inline that differs from the label run only by its italic
        // style.
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-style");
        output.WriteStringUnchecked("italic");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Every branch below assigns diagnosis, so it always has a value before it is written.
        string diagnosis;
        // hasDescription becomes true if any child under atomized name 10 is non-empty. The
        // description text read afterwards always comes from the first such child.
        bool hasDescription = false;
        descriptionIterator.Create(current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
        while (descriptionIterator.MoveNext()) {
            if (!string.Equals(descriptionIterator.Current.Value, "")) {
                hasDescription = true;
                break;
            }
        }
        // Without a non-empty description, the first child under name 11 is used as-is, or "" when
        // there is none. For example, a lone code A12 gives "A12".
        if (!hasDescription) {
            codeOnlyIterator.Create(current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            diagnosis = (!codeOnlyIterator.MoveNext()) ? "" : codeOnlyIterator.Current.Value;
        } else {
            // hasCode is true if any child under name 11 is non-empty. combined records whether
            // the bracketed form was built. diagnosis is preset to "" so it has a value before the
            // checks run.
            bool hasCode = false;
            codeIterator.Create(current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (codeIterator.MoveNext()) {
                if (!string.Equals(codeIterator.Current.Value, "")) {
                    hasCode = true;
                    break;
                }
            }
            bool combined = false;
            diagnosis = "";
            if (hasCode) {
                // The bracketed form is used only when the first description does not contain the
                // first code as a case-sensitive substring. Code A12 with description Cough gives
                // "[A12] - Cough". With description "A12 Cough", the description alone is used. An
                // empty first code is contained in every string, so it also falls through to the
                // description alone.
                descriptionCheckIterator.Create(current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                string description = (!descriptionCheckIterator.MoveNext()) ? "" : descriptionCheckIterator.Current.Value;
                codeCheckIterator.Create(current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                if (!XsltFunctions.Contains(description, (!codeCheckIterator.MoveNext()) ? "" : codeCheckIterator.Current.Value)) {
                    // Code and description are read again with new iterators for the
                    // concatenation, and again each read takes the first child.
                    codeTextIterator.Create(current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                    string code = (!codeTextIterator.MoveNext()) ? "" : codeTextIterator.Current.Value;
                    descriptionTextIterator.Create(current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                    diagnosis = "[" + code + "] - " + ((!descriptionTextIterator.MoveNext()) ? "" : descriptionTextIterator.Current.Value);
                    combined = true;
                }
            }
            // Reached when no code is non-empty or when the description already contains the code.
            // In both cases the first description value is used unchanged.
            if (!combined) {
                descriptionOnlyIterator.Create(current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                diagnosis = (!descriptionOnlyIterator.MoveNext()) ? "" : descriptionOnlyIterator.Current.Value;
            }
        }
        // The diagnosis passes through a text fragment and is written from that fragment's Value
        // as the italic inline's text.
        output.WriteStringUnchecked(runtime.TextRtfConstruction(diagnosis, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TOSCANA_to_PROMEMORIA.xsl").Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        // Closes the diagnostic-question block. The inline inside it was already closed with the
        // unchecked call just before.
        output.WriteEndElement();
        // The second table has 4pt of space before it and four columns of 136.3pt, 109.8pt, 80.1pt
        // and 217.8pt, 544pt in total.
        output.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartAttributeUnchecked("space-before");
        output.WriteStringUnchecked("4pt");
        output.WriteEndAttributeUnchecked();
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
        output.WriteStringUnchecked("136.3pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("109.8pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("3");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("80.1pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("4");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("217.8pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // n writes this table's content after the column definitions, with the same arguments as
        // q. The checked WriteEndElement then closes the table, so n must return with the table as
        // the innermost open element.
        n(runtime, current, prescriptionLabel, esenzione, altezza_fustella, tipo_impegnativa);
        output.WriteEndElement();
        // l is called after the second table has been closed, so its output follows the table at
        // the same level instead of landing inside it.
        l(runtime, current, prescriptionLabel, esenzione, altezza_fustella, tipo_impegnativa);
    }
}
