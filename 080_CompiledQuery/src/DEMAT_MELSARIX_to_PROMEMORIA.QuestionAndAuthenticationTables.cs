/*
 * Writes XSL-FO layout through the runtime's shared XmlQueryOutput, starting with a
 * prescription-validity header and followed by labelled tables and blocks. j picks a header string
 * by testing child element values of the current node, wraps that string as a text fragment, and
 * emits a three-column table and a diagnostic-question block before handing off to k. k emits a
 * four-column table, then a two-column table holding the authentication code and, when one is
 * present, the doctor's name, and finally calls l. The helpers q, p, m and l are called while an
 * enclosing element is still open or right after one closes, so the order of calls fixes where
 * their output lands. The header fragment and three navigators are passed down every call, but the
 * argument order differs between callees.
 */
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System;
using System.Xml.XPath;

public static partial class DEMAT_MELSARIX_to_PROMEMORIA
{
    /// <summary>
    /// Returns true as soon as one child element of current, named by the atomized name at
    /// nameIndex in the namespace at index 1, has a string value exactly equal to value. It returns
    /// false when no such child exists.
    /// </summary>
    private static bool ContainsElementValue(XmlQueryRuntime runtime, XPathNavigator current, int nameIndex, string value) {
        // The iterator is a struct in its default state, so it must be set up with Create before
        // MoveNext is called.
        ElementContentIterator iterator = default(ElementContentIterator);
        // Namespace index 1 is used for every child lookup in this file, so only the local-name
        // index changes between calls.
        iterator.Create(current, runtime.GetAtomizedName(nameIndex), runtime.GetAtomizedName(1));
        while (iterator.MoveNext()) {
            // The comparison is ordinal and case-sensitive, so a child holding "u" does not match
            // "U", and neither does one holding " U" with a leading space.
            if (string.Equals(iterator.Current.Value, value)) {
                return true;
            }
        }
        // Reached when there are no matching children at all, or when none of them equals value.
        return false;
    }

    /// <summary>
    /// Chooses the header text, emits a three-column table whose contents come from q, then a
    /// "QUESITO DIAGNOSTICO:" block filled by p, and then calls k. Only tipo_impegnativa is read
    /// directly here; the other two navigators are only passed on.
    /// </summary>
    private static void j(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator tipo_impegnativa, XPathNavigator is_fascia_c, XPathNavigator esenzione) {
        // Every write below goes through this one writer, the same one that q, p and k fetch from
        // the runtime, so all their output interleaves in call order.
        XmlQueryOutput output = runtime.Output;
        XmlQueryRuntime textRuntime = runtime;
        string header;
        // A value of "F" overrides every child test, so the header is plain "PRESCRIZIONE"
        // whatever the child elements hold.
        if (string.Equals(tipo_impegnativa.Value, "F")) {
            header = "PRESCRIZIONE";
        }
        else if (ContainsElementValue(runtime, current, 0, "150")) {
            // The letters are tested in the order U, B, D, P, and the first one found wins. A node
            // with index-14 children "B" and "U" therefore gets the 10-day text.
            if (ContainsElementValue(runtime, current, 14, "U")) {
                header = "PRESCRIZIONE VALIDA 10 GIORNI PER LA PRENOTAZIONE";
            }
            else if (ContainsElementValue(runtime, current, 14, "B")) {
                header = "PRESCRIZIONE VALIDA 30 GIORNI PER LA PRENOTAZIONE";
            }
            else if (ContainsElementValue(runtime, current, 14, "D")) {
                header = "PRESCRIZIONE VALIDA 30 GIORNI PER LA PRENOTAZIONE";
            }
            else if (ContainsElementValue(runtime, current, 14, "P")) {
                header = "PRESCRIZIONE VALIDA 90 GIORNI PER LA PRENOTAZIONE";
            }
            else {
                // Used when no index-14 child holds one of the four letters, including when there
                // is no such child at all.
                header = "PRESCRIZIONE VALIDA 180 GIORNI AI FINI DELLA PRENOTAZIONE";
            }
        }
        else if (ContainsElementValue(runtime, current, 0, "060")) {
            // Same letters as the "150" branch but with different day counts. For example,
            // tipo_impegnativa "X", an index-0 child "060" and an index-14 child "B" give the
            // 4-day text.
            if (ContainsElementValue(runtime, current, 14, "U")) {
                header = "PRESCRIZIONE VALIDA 3 GIORNI AI FINI DELLA PRENOTAZIONE";
            }
            else if (ContainsElementValue(runtime, current, 14, "B")) {
                header = "PRESCRIZIONE VALIDA 4 GIORNI AI FINI DELLA PRENOTAZIONE";
            }
            else if (ContainsElementValue(runtime, current, 14, "D")) {
                header = "PRESCRIZIONE VALIDA 30 GIORNI AI FINI DELLA PRENOTAZIONE";
            }
            else if (ContainsElementValue(runtime, current, 14, "P")) {
                header = "PRESCRIZIONE VALIDA 120 GIORNI AI FINI DELLA PRENOTAZIONE";
            }
            else {
                header = "PRESCRIZIONE VALIDA 180 GIORNI AI FINI DELLA PRENOTAZIONE";
            }
        }
        else {
            // Neither "150" nor "060" was found, so the 180-day wording is used, identical to both
            // inner fallbacks.
            header = "PRESCRIZIONE VALIDA 180 GIORNI AI FINI DELLA PRENOTAZIONE";
        }
        // Wraps the chosen string as a text result-tree fragment that can be passed around as a
        // navigator. It is built once and shared with q, p and k, and through k it also reaches m
        // and l.
        XPathNavigator headerFragment = textRuntime.TextRtfConstruction(header, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_MELSARIX_to_PROMEMORIA.xsl");
        // A checked start, closed by the checked WriteEndElement after q returns. The elements
        // nested inside use the unchecked writers.
        output.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
        // The same ten prefix declarations are written on each outermost element here and in k, so
        // these prefixes are in scope in every fragment.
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
        // Attributes must all be written before StartElementContentUnchecked, so any new table
        // attribute belongs in this run.
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // Ends the attribute list of fo:table. From here on only child content may be written.
        output.StartElementContentUnchecked();
        // The three column widths add up to 544.25pt (446.8 + 35.4 + 62.05).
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
        // Called after the column definitions, while fo:table is still open, so whatever q writes
        // ends up inside the table. It takes the fragment, esenzione, is_fascia_c and
        // tipo_impegnativa in that order, which is the reverse of this method's parameter order.
        q(runtime, current, headerFragment, esenzione, is_fascia_c, tipo_impegnativa);
        // Closes the fo:table opened above. It must come after q so that q's output stays inside
        // the table.
        output.WriteEndElement();
        // A separate block placed after the table. Its attributes give an 8pt Helvetica line with
        // 1mm of space before it.
        output.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("line-height");
        output.WriteStringUnchecked("1.2");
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
        output.WriteStartAttributeUnchecked("space-before");
        output.WriteStringUnchecked("1mm");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The label inline starts with a zero-length fo:leader and then the literal text.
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
        // Called after the label inline has closed and while the block is open, so p's output
        // follows the label inside the same block.
        p(runtime, current, headerFragment, esenzione, is_fascia_c, tipo_impegnativa);
        // Closes the diagnostic block, which must happen before k so that k's tables come after it
        // instead of inside it.
        output.WriteEndElement();
        // Gets the same four values in the same order as q and p.
        k(runtime, current, headerFragment, esenzione, is_fascia_c, tipo_impegnativa);
    }
    /// <summary>
    /// Emits a four-column table filled by m, then a second table with one row: an
    /// authentication-code cell that is always written, and a doctor-name cell written only when
    /// that value holds non-whitespace text. It ends by calling l.
    /// </summary>
    private static void k(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator intestazionePrescrizione, XPathNavigator esenzione, XPathNavigator is_fascia_c, XPathNavigator tipo_impegnativa) {
        XmlQueryOutput output = runtime.Output;
        // The first table has space-before 1pt and uses a checked start and end, like the tables
        // in j.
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
        output.WriteStringUnchecked("1pt");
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
        // The four widths add up to 544pt (136.3 + 109.8 + 80.1 + 217.8), which is close to the
        // 544.25pt total of the table in j.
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
        // Called after the four column definitions and before the table closes, so m's output is
        // the table's content.
        m(runtime, current, intestazionePrescrizione, esenzione, is_fascia_c, tipo_impegnativa);
        // Closes the four-column table. Anything written after this point is a sibling of it.
        output.WriteEndElement();
        // The second table has space-before 2pt and writes its declarations through the unchecked
        // writer.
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
        output.WriteStartAttributeUnchecked("space-before");
        output.WriteStringUnchecked("2pt");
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
        output.WriteStringUnchecked("260pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // Column 2 has no column-width attribute, unlike column 1 at 260pt.
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // This table writes its own body and a single row directly instead of delegating to a
        // helper.
        output.WriteStartElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        output.StartElementContentUnchecked();
        // The first cell is written unconditionally, so the code label appears even when no code
        // value exists.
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
        output.WriteStringUnchecked("1.2");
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
        output.WriteStringUnchecked("CODICE AUTENTICAZIONE:");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        // The value goes in its own 9pt inline, one point larger than the 8pt label.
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
        XmlQueryOutput codeOutput = output;
        ElementContentIterator codeIterator = default(ElementContentIterator);
        // Only the first child at index 15 is read. If there is none, an empty string is written,
        // leaving the label followed by an empty inline.
        codeIterator.Create(current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
        codeOutput.WriteStringUnchecked(codeIterator.MoveNext()?codeIterator.Current.Value:"");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // This iterator is used only for the presence test. A second iterator reads the value for
        // output.
        ElementContentIterator doctorCheckIterator = default(ElementContentIterator);
        doctorCheckIterator.Create(current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        ElementContentIterator doctorIterator = default(ElementContentIterator);
        // NormalizeSpace trims the value and collapses inner whitespace, so an absent child or one
        // holding only spaces gives length 0. In that case the row keeps just the code cell.
        if (XsltFunctions.NormalizeSpace(doctorCheckIterator.MoveNext()?doctorCheckIterator.Current.Value:"").Length > 0) {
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
            output.WriteStringUnchecked("1.2");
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
            output.WriteStringUnchecked("COGNOME E NOME DEL MEDICO:");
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
            XmlQueryOutput doctorOutput = output;
            // A fresh iterator over the same index-16 children. The value is written raw, not
            // normalized, so "  AB  " passes the test as "AB" but is printed with its surrounding
            // spaces.
            doctorIterator.Create(current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
            doctorOutput.WriteStringUnchecked(doctorIterator.MoveNext()?doctorIterator.Current.Value:"");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        }
        // The row and body are closed on both paths, whether or not the second cell was written.
        output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        // The checked end that matches the second table's checked start.
        output.WriteEndElement();
        // Called after both tables are closed, so l's output follows them. Unlike q, p and m, l
        // receives tipo_impegnativa, is_fascia_c and esenzione in j's order, with the fragment
        // last.
        l(runtime, current, tipo_impegnativa, is_fascia_c, esenzione, intestazionePrescrizione);
    }
}
