/*
 * Writes XSL-FO markup for a prescription header through the XSLT runtime's output writer. j
 * writes a two-column table holding the value after the CODICE AUTENTICAZIONE label and, only when
 * it is not blank, a second cell with the doctor's name. It then derives three text values from
 * children of the context element and hands them to k. k writes a three-column table whose content
 * comes from t, then calls l. l writes a four-column table only when the type value is "F",
 * derives an exemption flag through HasDicitura, and passes everything to m. Every method writes
 * to the same srcRuntime.Output, so each must close the elements it opened before the next method
 * writes.
 */
using System;
using System.IO;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml;
    public static partial class DEMAT_LANVEDOR_to_PROMEMORIA {

        /// <summary>
        /// Writes one fo:table with a single row, then derives the type, heading and pipe flag that
        /// k and its callees need. Everything it writes goes to the runtime's shared output, so the
        /// table must be fully closed before k starts writing its own table. The esenzione
        /// navigator is not read here; it is passed through unchanged to k.
        /// </summary>
        private static void j(System.Xml.Xsl.Runtime.XmlQueryRuntime srcRuntime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator esenzione) {
            // The local only aliases srcRuntime.Output. Writes from here and from the called
            // methods all go to one stream in call order.
            System.Xml.Xsl.Runtime.XmlQueryOutput output = srcRuntime.Output;
            // The table root is opened with the checked WriteStartElement and closed with the
            // matching checked WriteEndElement after the table body. All nested elements use the
            // unchecked variants.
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
            // XmlQueryOutput accepts attributes only before StartElementContentUnchecked is called
            // for the current element. Any new table attribute must be added above that call, or
            // it would be written in the wrong place.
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
            // Column 1 has a fixed width of 100mm. Column 2 has no column-width, so its width is
            // left to the FO processor. Both columns exist even when the second cell is later
            // omitted.
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("column-width");
            output.WriteStringUnchecked("100mm");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("2");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            // The body holds exactly one row, with one cell always written and a second cell
            // written only under the doctor condition below.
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
            // This first cell is written unconditionally, so the authentication line appears even
            // when the source has no matching child element.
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
            // The same line-height, font family and size are repeated in the doctor cell's block,
            // so both cells keep matching text metrics only if they are edited together.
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
            // The label is plain 8pt text in its own inline. The value follows in a separate bold
            // 9pt inline, so label and value can be styled independently.
            output.WriteStringUnchecked("CODICE AUTENTICAZIONE: ");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("9pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("font-weight");
            output.WriteStringUnchecked("bold");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            System.Xml.Xsl.Runtime.XmlQueryOutput output1 = output;
            // ElementContentIterator walks the child elements of context whose local name and
            // namespace match the runtime's atomized names at indexes 11 and 1.
            System.Xml.Xsl.Runtime.ElementContentIterator authCodeIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            authCodeIterator.Create(context, srcRuntime.GetAtomizedName(11), srcRuntime.GetAtomizedName(1));
            // Only the first matching child is used. If there is none, MoveNext returns false and
            // an empty string is written, so the bold inline is still emitted, but empty.
            output1.WriteStringUnchecked((!authCodeIterator.MoveNext() ? "" : authCodeIterator.Current.Value));
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // Closing the first cell here keeps the optional second cell a sibling inside the same
            // row.
            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // The check iterator is consumed by the condition below. A separate iterator is
            // created to read the value again inside the branch, because an ElementContentIterator
            // cannot be rewound.
            System.Xml.Xsl.Runtime.ElementContentIterator doctorCheckIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            doctorCheckIterator.Create(context, srcRuntime.GetAtomizedName(12), srcRuntime.GetAtomizedName(1));
            System.Xml.Xsl.Runtime.ElementContentIterator doctorIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            // NormalizeSpace trims the value and collapses runs of whitespace before the length
            // test, so a value made only of spaces counts as empty. For example, "  " becomes ""
            // with length 0 and the cell is skipped, while " A  B " becomes "A B" with length 3
            // and the cell is written. A missing element gives "" and also skips the cell.
            if (System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace((!doctorCheckIterator.MoveNext() ? "" : doctorCheckIterator.Current.Value)).Length > 0) {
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
                output.WriteStartAttributeUnchecked("text-align");
                // Unlike the first cell's block, this block is right-aligned, which pushes the
                // doctor line to the far edge of column 2.
                output.WriteStringUnchecked("right");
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
                // The label stays 8pt, and the bold value that follows is also 8pt, unlike the 9pt
                // authentication value.
                output.WriteStringUnchecked("COGNOME E NOME DEL MEDICO: ");
                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("font-size");
                output.WriteStringUnchecked("8pt");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("font-weight");
                output.WriteStringUnchecked("bold");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("leader-length");
                output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                System.Xml.Xsl.Runtime.XmlQueryOutput output2 = output;
                // The iterator is created only on this branch. It re-queries the same child name
                // as the check, and the raw first value is written without NormalizeSpace, so
                // surrounding whitespace in the source is kept in the output.
                doctorIterator.Create(context, srcRuntime.GetAtomizedName(12), srcRuntime.GetAtomizedName(1));
                output2.WriteStringUnchecked((!doctorIterator.MoveNext() ? "" : doctorIterator.Current.Value));
                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            }
            // The row and body are closed on both paths. When the condition fails, the row simply
            // contains one cell.
            output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
            // The checked WriteEndElement closes the fo:table opened at the top of the method,
            // which leaves the output balanced before the derived values are computed.
            output.WriteEndElement();
            // The type value is the first child matching atomized name index 13, or "" when no
            // such child exists.
            System.Xml.Xsl.Runtime.ElementContentIterator tipoImpegnativaIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            tipoImpegnativaIterator.Create(context, srcRuntime.GetAtomizedName(13), srcRuntime.GetAtomizedName(1));
            // TextRtfConstruction wraps a plain string in a result-tree-fragment navigator, so it
            // can be passed on as a parameter. Its Value returns the same string. The second
            // argument is the base URI given to that fragment.
            System.Xml.XPath.XPathNavigator tipoImpegnativa = srcRuntime.TextRtfConstruction((!tipoImpegnativaIterator.MoveNext() ? "" : tipoImpegnativaIterator.Current.Value), "file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_LANVEDOR_to_PROMEMORIA.xsl");
            // The comparison is ordinal and case-sensitive. Only the exact value "F" selects the
            // short heading "PRESCRIZIONE". Any other value, including "", "f" or " F", selects
            // the heading with the 180-day validity text.
            System.Xml.XPath.XPathNavigator intestazionePrescrizione = srcRuntime.TextRtfConstruction((!string.Equals(tipoImpegnativa.Value, "F") ? "PRESCRIZIONE VALIDA 180 GIORNI AI FINI DELLA PRENOTAZIONE" : "PRESCRIZIONE"), "file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_LANVEDOR_to_PROMEMORIA.xsl");
            System.Xml.Xsl.Runtime.ElementContentIterator fasciaIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            // The flag is a string, not a boolean. It is "true" when the first child at atomized
            // index 14 contains a "|" anywhere and "false" otherwise. For example, "A|C" gives
            // "true", while "C" or a missing element ("") gives "false".
            fasciaIterator.Create(context, srcRuntime.GetAtomizedName(14), srcRuntime.GetAtomizedName(1));
            // The arguments follow k's parameter order: heading, type, pipe flag, then the
            // esenzione navigator this method received.
            DEMAT_LANVEDOR_to_PROMEMORIA.k(srcRuntime, context, intestazionePrescrizione, tipoImpegnativa, srcRuntime.TextRtfConstruction((!System.Xml.Xsl.Runtime.XsltFunctions.Contains((!fasciaIterator.MoveNext() ? "" : fasciaIterator.Current.Value), "|") ? "false" : "true"), "file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_LANVEDOR_to_PROMEMORIA.xsl"), esenzione);
        }

        /// <summary>
        /// Writes a three-column fo:table, lets t write the table content inside it, closes the
        /// table, and then calls l. All four text navigators are forwarded unchanged; this method
        /// reads none of them itself.
        /// </summary>
        private static void k(System.Xml.Xsl.Runtime.XmlQueryRuntime srcRuntime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator intestazionePrescrizione, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator is_fascia_c, System.Xml.XPath.XPathNavigator esenzione) {
            System.Xml.Xsl.Runtime.XmlQueryOutput output = srcRuntime.Output;
            // This table is opened with the checked WriteStartElement and must be closed by the
            // checked WriteEndElement after t returns.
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
            // Only column 1 has a fixed width of 15.6cm. Columns 2 and 3 are declared without
            // widths.
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("column-width");
            output.WriteStringUnchecked("15.6cm");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("2");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("3");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            // The call sits after all fo:table-column elements and before the table is closed. In
            // XSL-FO, table columns must come before the table body, so whatever t writes has to
            // land here, inside the open table.
            DEMAT_LANVEDOR_to_PROMEMORIA.t(srcRuntime, context, intestazionePrescrizione, tipo_impegnativa, is_fascia_c, esenzione);
            // The table is closed before l runs, so anything l writes becomes a sibling of this
            // table rather than part of it.
            output.WriteEndElement();
            // l takes its parameters in a different order from k: esenzione, pipe flag, type, then
            // heading. A change to either signature needs the positions rechecked.
            DEMAT_LANVEDOR_to_PROMEMORIA.l(srcRuntime, context, esenzione, is_fascia_c, tipo_impegnativa, intestazionePrescrizione);
        }

        /// <summary>
        /// Writes an optional extra table, then computes the exemption flag from the context's
        /// dicitura children and passes it to m together with the four forwarded navigators. The
        /// table depends only on the type, while the flag depends on both the dicitura values and
        /// the type.
        /// </summary>
        private static void l(System.Xml.Xsl.Runtime.XmlQueryRuntime srcRuntime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator esenzione, System.Xml.XPath.XPathNavigator is_fascia_c, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator intestazionePrescrizione) {
            System.Xml.Xsl.Runtime.XmlQueryOutput output = srcRuntime.Output;
            // The table below is written only when the type is exactly "F" (ordinal,
            // case-sensitive). For any other type nothing is written here, and the method goes
            // straight to the flag logic.
            if (string.Equals(tipo_impegnativa.Value, "F")) {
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
                // Columns 1 to 3 are each 4.2cm wide, which totals 12.6cm. Column 4 is declared
                // without a width.
                output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("column-number");
                output.WriteStringUnchecked("1");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("column-width");
                output.WriteStringUnchecked("4.2cm");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("column-number");
                output.WriteStringUnchecked("2");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("column-width");
                output.WriteStringUnchecked("4.2cm");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("column-number");
                output.WriteStringUnchecked("3");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("column-width");
                output.WriteStringUnchecked("4.2cm");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("column-number");
                output.WriteStringUnchecked("4");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
                // n is called between the column definitions and the closing WriteEndElement, so
                // its output lands inside this table after the columns. Unlike the other callees,
                // it is not given the context navigator.
                DEMAT_LANVEDOR_to_PROMEMORIA.n(srcRuntime, intestazionePrescrizione, tipo_impegnativa, is_fascia_c, esenzione);
                // Closes the fo:table opened under the same "F" condition, so opening and closing
                // stay paired on this branch.
                output.WriteEndElement();
            }
            // The branches are checked in order and the first match wins. A dicitura_si child
            // gives "true" regardless of type or of any other dicitura child present.
            // dicitura_solo_ter gives "true" only for type "F". dicitura_solo_acc gives "true"
            // only for types other than "F". With none of the three, the flag is "false".
            string isEsenzione;
            if (DEMAT_LANVEDOR_to_PROMEMORIA.HasDicitura(srcRuntime, context, "dicitura_si")) {
                isEsenzione = "true";
            }
            else if (DEMAT_LANVEDOR_to_PROMEMORIA.HasDicitura(srcRuntime, context, "dicitura_solo_ter")) {
                // For example, a context whose only dicitura child is dicitura_solo_ter gives
                // "true" with type "F" and "false" with type "" or any other value.
                isEsenzione = string.Equals(tipo_impegnativa.Value, "F") ? "true" : "false";
            }
            else if (DEMAT_LANVEDOR_to_PROMEMORIA.HasDicitura(srcRuntime, context, "dicitura_solo_acc")) {
                // This is the mirror of the previous case: with only a dicitura_solo_acc child,
                // type "F" gives "false" and any other type, including "", gives "true".
                isEsenzione = string.Equals(tipo_impegnativa.Value, "F") ? "false" : "true";
            }
            else {
                isEsenzione = "false";
            }
            // The flag is passed as a text fragment rather than a bool, matching how the pipe flag
            // and type travel, so m reads it through the navigator's string value.
            DEMAT_LANVEDOR_to_PROMEMORIA.m(srcRuntime, context, srcRuntime.TextRtfConstruction(isEsenzione, "file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_LANVEDOR_to_PROMEMORIA.xsl"), intestazionePrescrizione, tipo_impegnativa, is_fascia_c, esenzione);
        }

        /// <summary>
        /// Returns true when any child element of context matching atomized names 15 and 1 has a
        /// string value exactly equal to dicitura. The comparison is ordinal, so case or
        /// surrounding whitespace prevents a match: " dicitura_si" does not equal "dicitura_si". A
        /// context with no such children returns false. Each call builds a fresh iterator and
        /// rescans, so l may scan the same children up to three times.
        /// </summary>
        private static bool HasDicitura(System.Xml.Xsl.Runtime.XmlQueryRuntime srcRuntime, System.Xml.XPath.XPathNavigator context, string dicitura) {
            System.Xml.Xsl.Runtime.ElementContentIterator dicituraIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            dicituraIterator.Create(context, srcRuntime.GetAtomizedName(15), srcRuntime.GetAtomizedName(1));
            while (dicituraIterator.MoveNext()) {
                // Returns on the first match. Later children are not examined, and duplicate
                // matching values make no difference to the result.
                if (string.Equals(dicituraIterator.Current.Value, dicitura)) {
                    return true;
                }
            }
            return false;
        }
    }
