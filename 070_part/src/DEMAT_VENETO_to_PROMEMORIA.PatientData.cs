/*
 * Writes patient details as XSL-FO tables to runtime.Output, choosing one of two layouts by
 * whether any child of input under atomized name 0 has the value EE, UE, NE or NX. On a match, one
 * three-column table holds an institution code and two values reformatted as day/month/year, and x
 * is called while that table's body is still open. Otherwise a two-column table holds a name cell
 * (or a fixed notice in its place) and, when a name-0 child exists, a right-aligned Code 128 cell.
 * A five-column table follows, and WriteAddressRow fills its body. Both layouts end by calling
 * WriteExemptionTable, and every call shares the same runtime and its open element nesting.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Schema;
using System.Xml.Xsl.Runtime;
using System.CodeDom.Compiler;

public static partial class DEMAT_VENETO_to_PROMEMORIA {
    
    // Methods
    private static void WritePatientData(XmlQueryRuntime runtime, XPathNavigator input) {
        // Each child lookup below has its own iterator, and Create resets it before use, so no
        // lookup carries position state from an earlier one. Every lookup passes
        // runtime.GetAtomizedName(1) as its second name argument and varies only the first, which
        // is how the code tells the looked-up fields apart.
        ElementContentIterator _0_0_ElementContentIterator = default(ElementContentIterator);
        ElementContentIterator _0_1_ElementContentIterator = default(ElementContentIterator);
        ElementContentIterator _0_2_ElementContentIterator = default(ElementContentIterator);
        ElementContentIterator _0_3_ElementContentIterator = default(ElementContentIterator);
        ElementContentIterator _0_4_ElementContentIterator = default(ElementContentIterator);
        // This accumulator builds the first reformatted value in the three-column layout. It is
        // cleared before use because it is a value held across several Concat calls and read once
        // by GetResult.
        StringConcat _0_5_StringConcat = default(StringConcat);
        ElementContentIterator _0_6_ElementContentIterator = default(ElementContentIterator);
        ElementContentIterator _0_7_ElementContentIterator = default(ElementContentIterator);
        ElementContentIterator _0_8_ElementContentIterator = default(ElementContentIterator);
        // This is the second accumulator, used the same way for the value under atomized name 4.
        // Keeping it separate from the first means a change to one formatting sequence cannot
        // leave stray text in the other.
        StringConcat _0_9_StringConcat = default(StringConcat);
        ElementContentIterator _0_10_ElementContentIterator = default(ElementContentIterator);
        ElementContentIterator _0_11_ElementContentIterator = default(ElementContentIterator);
        ElementContentIterator _0_12_ElementContentIterator = default(ElementContentIterator);
        ElementContentIterator _0_13_ElementContentIterator = default(ElementContentIterator);
        ElementContentIterator _0_14_ElementContentIterator = default(ElementContentIterator);
        ElementContentIterator _0_15_ElementContentIterator = default(ElementContentIterator);
        ElementContentIterator _0_16_ElementContentIterator = default(ElementContentIterator);
        ElementContentIterator _0_17_ElementContentIterator = default(ElementContentIterator);
        ElementContentIterator _0_18_ElementContentIterator = default(ElementContentIterator);
        ElementContentIterator _0_19_ElementContentIterator = default(ElementContentIterator);
        ElementContentIterator _0_20_ElementContentIterator = default(ElementContentIterator);
        // Every write goes to this one writer. The later calls receive the same runtime, so any
        // element left open here is still open when they run, and they must close exactly what
        // they open for the end calls below to match.
        XmlQueryOutput output = runtime.Output;
        // Stays false unless some name-0 child's value equals one of the four codes exactly. With
        // no name-0 children at all, it stays false and the two-table layout is used.
        bool isForeignInsured = false;
        // The first pass scans every name-0 child for EE and stops at the first hit. If nothing
        // matches, the scan runs to the end and the flag remains false.
        _0_0_ElementContentIterator.Create(input, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        while (_0_0_ElementContentIterator.MoveNext()) {
            // string.Equals on two strings is an ordinal, case-sensitive comparison, so "ee" or "
            // EE" with a space does not match, and the layout falls through to the next test.
            if (string.Equals(_0_0_ElementContentIterator.Current.Value, "EE")) {
                isForeignInsured = true;
                break;
            }
        }
        // Each later pass runs only when earlier passes found nothing, so the four passes together
        // act as one membership test against EE, UE, NE and NX. For children "XX" then "UE", the
        // first pass scans both and misses, and the second pass hits on the second child.
        if (!isForeignInsured) {
            _0_1_ElementContentIterator.Create(input, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (_0_1_ElementContentIterator.MoveNext()) {
                if (string.Equals(_0_1_ElementContentIterator.Current.Value, "UE")) {
                    isForeignInsured = true;
                    break;
                }
            }
        }
        // The third code is tested the same way and is reached only when neither EE nor UE
        // appeared among any of the name-0 children.
        if (!isForeignInsured) {
            _0_2_ElementContentIterator.Create(input, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (_0_2_ElementContentIterator.MoveNext()) {
                if (string.Equals(_0_2_ElementContentIterator.Current.Value, "NE")) {
                    isForeignInsured = true;
                    break;
                }
            }
        }
        // This is the last code tested. If it also misses, isForeignInsured stays false and the
        // else branch writes the two-table layout.
        if (!isForeignInsured) {
            _0_3_ElementContentIterator.Create(input, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (_0_3_ElementContentIterator.MoveNext()) {
                if (string.Equals(_0_3_ElementContentIterator.Current.Value, "NX")) {
                    isForeignInsured = true;
                    break;
                }
            }
        }
        // Three-column layout: one row of three label-and-value cells, followed by the call to x
        // inside the same table body.
        if (isForeignInsured) {
            // The checked WriteStartElement opens the table. Its matching end is the second
            // parameterless WriteEndElement after x, so anything x opens must be closed before
            // those two calls run.
            output.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
            // Each fo:table start in this method writes the same ten prefix declarations, and
            // writes them before its attributes. Keep that order if attributes or prefixes are
            // added.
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
            // Attribute triplets (start, string, end) must all come before
            // StartElementContentUnchecked. After that call the element accepts only content, so a
            // new attribute has to be inserted above it.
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
            // The first two columns get fixed widths of 7cm and 7.5cm. The third column is written
            // with only its number and no width.
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("column-width");
            output.WriteStringUnchecked("7cm");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("2");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("column-width");
            output.WriteStringUnchecked("7.5cm");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("3");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            // The body is opened with the checked call and closed by the first parameterless
            // WriteEndElement after x, not by an explicit table-body end.
            output.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("start-indent");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("end-indent");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // A single row with no height attribute holds all three cells. It is closed explicitly
            // before x is called, so x runs directly inside the table body.
            output.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            output.StartElementContentUnchecked();
            // Every cell in this row has the same shape: zero padding, a block with 8pt Helvetica
            // and 1.147 line height, then an inline for the label and another inline for the
            // value. Each inline begins with a zero-length leader before its text.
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
            // The label text is written literally, and the value follows in a separate inline with
            // the same 8pt size.
            output.WriteStringUnchecked("CODICE ISTITUZIONE COMPETENTE: ");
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
            // Only the first name-2 child is read, and extra ones are ignored. When there is none,
            // an empty string is written, so the cell still shows its label with nothing after it.
            _0_4_ElementContentIterator.Create(input, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(_0_4_ElementContentIterator.MoveNext() ? _0_4_ElementContentIterator.Current.Value : "");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // The second cell repeats the first cell's padding and block attributes. Only the
            // label and the value expression differ.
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
            // The label is followed by a value rebuilt from the first name-3 child rather than
            // written as it stands.
            output.WriteStringUnchecked("DATA DI NASCITA: ");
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
            // Clearing is required before reuse. Concat appends, so the result would otherwise
            // start with leftover text.
            _0_5_StringConcat.Clear();
            _0_6_ElementContentIterator.Create(input, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            // XsltFunctions.Substring follows XPath substring: it is 1-based and takes a start and
            // a length. Here (9,2) takes characters 9 and 10, (6,2) takes 6 and 7, and (1,4) takes
            // 1 to 4, so a value laid out as YYYY-MM-DD becomes DD/MM/YYYY.
            _0_5_StringConcat.Concat(XsltFunctions.Substring(_0_6_ElementContentIterator.MoveNext() ? _0_6_ElementContentIterator.Current.Value : "", 9, 2));
            _0_5_StringConcat.Concat("/");
            // The same child is looked up again with a fresh iterator for each part. Every part
            // therefore reads the first name-3 child, not a later one.
            _0_7_ElementContentIterator.Create(input, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            _0_5_StringConcat.Concat(XsltFunctions.Substring(_0_7_ElementContentIterator.MoveNext() ? _0_7_ElementContentIterator.Current.Value : "", 6, 2));
            _0_5_StringConcat.Concat("/");
            _0_8_ElementContentIterator.Create(input, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            // Out-of-range positions give empty strings instead of errors. A seven-character value
            // 1234567 yields "", "67" and "1234", and so "/67/1234".
            _0_5_StringConcat.Concat(XsltFunctions.Substring(_0_8_ElementContentIterator.MoveNext() ? _0_8_ElementContentIterator.Current.Value : "", 1, 4));
            // With no name-3 child, all three parts are empty and just "//" is written. The
            // separators are always emitted.
            output.WriteStringUnchecked(_0_5_StringConcat.GetResult());
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // The third cell repeats the same padding, block and inline structure as the two
            // before it.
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
            // The expiry label uses the same inline structure as the birth-date label. Its value
            // comes from name 4 instead of name 3.
            output.WriteStringUnchecked("DATA DI SCADENZA: ");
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
            // This repeats the day/month/year rebuild on the first name-4 child, with the same
            // positions and the same "//" result when the child is missing.
            _0_9_StringConcat.Clear();
            _0_10_ElementContentIterator.Create(input, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            _0_9_StringConcat.Concat(XsltFunctions.Substring(_0_10_ElementContentIterator.MoveNext() ? _0_10_ElementContentIterator.Current.Value : "", 9, 2));
            _0_9_StringConcat.Concat("/");
            _0_11_ElementContentIterator.Create(input, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            _0_9_StringConcat.Concat(XsltFunctions.Substring(_0_11_ElementContentIterator.MoveNext() ? _0_11_ElementContentIterator.Current.Value : "", 6, 2));
            _0_9_StringConcat.Concat("/");
            _0_12_ElementContentIterator.Create(input, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            _0_9_StringConcat.Concat(XsltFunctions.Substring(_0_12_ElementContentIterator.MoveNext() ? _0_12_ElementContentIterator.Current.Value : "", 1, 4));
            output.WriteStringUnchecked(_0_9_StringConcat.GetResult());
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Only the row is closed here. The table body and table remain open while x runs.
            output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            // Called with the writer positioned inside the open table body, after the single row
            // has been closed.
            x(runtime, input);
            // The first parameterless end closes the table body opened with the checked call. The
            // second closes the table itself.
            output.WriteEndElement();
            output.WriteEndElement();
        } else {
            // Two-table layout: a two-column table for the name and the Code 128 cell, then a
            // five-column table for WriteAddressRow.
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
            // Column widths are 400pt and 140pt. The second column holds the Code 128 cell, which
            // may not be written.
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("column-width");
            output.WriteStringUnchecked("400pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("2");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("column-width");
            output.WriteStringUnchecked("140pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("start-indent");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("end-indent");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // This single row has a fixed 15pt height, unlike the row in the three-column layout,
            // which sets none.
            output.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("height");
            output.WriteStringUnchecked("15.0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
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
            // The block is 11pt and left-aligned, and both inlines inside it use 9pt, so the
            // inline size is what the text shows.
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
            output.WriteStringUnchecked("11pt");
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
            output.WriteStringUnchecked("9pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            // The label is always written. The following branch decides whether it is followed by
            // a name or by a fixed notice.
            output.WriteStringUnchecked("COGNOME E NOME/INIZIALI DELL'ASSISTITO: ");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            // Set only when a name-5 child equals "1" and some name-6 child has a non-empty value.
            // For name-5 children "0","1" and name-6 children "","abc", the outer loop reaches "1"
            // and the inner loop finds "abc", so the flag becomes true.
            bool isObscured = false;
            _0_13_ElementContentIterator.Create(input, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (_0_13_ElementContentIterator.MoveNext()) {
                if (string.Equals(_0_13_ElementContentIterator.Current.Value, "1")) {
                    _0_14_ElementContentIterator.Create(input, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                    while (_0_14_ElementContentIterator.MoveNext()) {
                        if (!string.Equals(_0_14_ElementContentIterator.Current.Value, "")) {
                            isObscured = true;
                            break;
                        }
                    }
                    // The outer scan stops at the first name-5 child equal to "1", whether or not
                    // the inner scan set the flag. The inner scan does not depend on which outer
                    // child matched, so later children could not change the result.
                    break;
                }
            }
            // When the flag is set, the fixed notice text replaces the name-6 value, and no name-6
            // value is written at all.
            if (isObscured) {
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
                output.WriteStringUnchecked("DATI DELL'ASSISTITO OSCURATI AI SENSI DELL'ARTICOLO 87 DEL DL 30 giugno 2003, n.196");
                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            } else {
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
                // Otherwise the first name-6 child is written as it stands. If name 5 is "1" but
                // every name-6 value is empty, this writes the empty first value.
                _0_15_ElementContentIterator.Create(input, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                output.WriteStringUnchecked(_0_15_ElementContentIterator.MoveNext() ? _0_15_ElementContentIterator.Current.Value : "");
                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            }
            // The block and first cell are closed before the second cell is considered, so the
            // first cell is complete even when no second cell follows.
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // In this branch no name-0 child equals any of the four codes, so the first child
            // passes each nested not-equal test. The cell is therefore written once exactly when
            // at least one name-0 child exists, and with none the row has one cell.
            _0_16_ElementContentIterator.Create(input, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (_0_16_ElementContentIterator.MoveNext()) {
                if (!string.Equals(_0_16_ElementContentIterator.Current.Value, "EE")) {
                    _0_17_ElementContentIterator.Create(input, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                    while (_0_17_ElementContentIterator.MoveNext()) {
                        if (!string.Equals(_0_17_ElementContentIterator.Current.Value, "UE")) {
                            _0_18_ElementContentIterator.Create(input, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                            while (_0_18_ElementContentIterator.MoveNext()) {
                                if (!string.Equals(_0_18_ElementContentIterator.Current.Value, "NE")) {
                                    _0_19_ElementContentIterator.Create(input, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                                    while (_0_19_ElementContentIterator.MoveNext()) {
                                        if (!string.Equals(_0_19_ElementContentIterator.Current.Value, "NX")) {
                                            // The second cell has 7pt top padding and
                                            // display-align after, which places its content at the
                                            // bottom of the cell. Its block is right-aligned.
                                            output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                                            output.WriteStartAttributeUnchecked("padding-top");
                                            output.WriteStringUnchecked("7pt");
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
                                            output.WriteStartAttributeUnchecked("display-align");
                                            output.WriteStringUnchecked("after");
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
                                            output.WriteStringUnchecked("11pt");
                                            output.WriteEndAttributeUnchecked();
                                            output.WriteStartAttributeUnchecked("language");
                                            output.WriteStringUnchecked("IT");
                                            output.WriteEndAttributeUnchecked();
                                            output.WriteStartAttributeUnchecked("text-align");
                                            output.WriteStringUnchecked("right");
                                            output.WriteEndAttributeUnchecked();
                                            output.StartElementContentUnchecked();
                                            // The value is set in a font named Code 128 at 24pt,
                                            // inside an 11pt right-aligned block.
                                            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                                            output.WriteStartAttributeUnchecked("font-family");
                                            output.WriteStringUnchecked("Code 128");
                                            output.WriteEndAttributeUnchecked();
                                            output.WriteStartAttributeUnchecked("font-size");
                                            output.WriteStringUnchecked("24pt");
                                            output.WriteEndAttributeUnchecked();
                                            output.StartElementContentUnchecked();
                                            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                            output.WriteStartAttributeUnchecked("leader-length");
                                            output.WriteStringUnchecked("0pt");
                                            output.WriteEndAttributeUnchecked();
                                            output.StartElementContentUnchecked();
                                            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                                            // The first name-7 child's value is written, or an
                                            // empty string when there is none, and the cell is
                                            // still closed normally.
                                            _0_20_ElementContentIterator.Create(input, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                                            output.WriteStringUnchecked(_0_20_ElementContentIterator.MoveNext() ? _0_20_ElementContentIterator.Current.Value : "");
                                            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                                            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                                            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                                            // This break, together with the breaks in each
                                            // enclosing loop, exits all four loops after the first
                                            // cell is written, so the cell cannot be repeated for
                                            // further name-0 children.
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }
            // Both of these ends are unchecked and close the row and body explicitly. The checked
            // WriteEndElement then closes the first table.
            output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElement();
            // The second table is a sibling of the first because the first was fully closed just
            // above. It carries the same prefix declarations and table attributes.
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
            // Five columns: only the second (1.8cm) and fourth (1.6cm) are given widths, while the
            // first, third and fifth are written with numbers only.
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("2");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("column-width");
            output.WriteStringUnchecked("1.8cm");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("3");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("4");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("column-width");
            output.WriteStringUnchecked("1.6cm");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("5");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            // The table-body's attributes are written, but its content is not started here. WriteAddressRow's
            // output goes into this table-body, and the first WriteEndElement after WriteAddressRow closes it.
            output.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("start-indent");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("end-indent");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            WriteAddressRow(runtime, input);
            // This closes the table-body opened before WriteAddressRow.
            output.WriteEndElement();
            // This closes the second table, returning the writer to the level where the first
            // table started.
            output.WriteEndElement();
        }
        // WriteExemptionTable runs after either layout and writes after the last closed table, at the same level as
        // the tables.
        WriteExemptionTable(runtime, input);
    }
}
