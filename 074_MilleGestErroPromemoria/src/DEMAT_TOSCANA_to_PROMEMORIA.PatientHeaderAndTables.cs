/*
 * Writes the patient header of an XSL-FO page, plus the tables and separator that follow it, to
 * the runtime's output. h writes a small spacer block, then a two-column table. Its left cell
 * holds the patient name or a fixed notice; its right cell holds a code value set in the Code 128
 * font. h then hands off to i. i writes a five-column table whose body is left open while
 * WriteAddressRow runs, then a bordered separator block, then a four-column table whose body is
 * left open while x runs, and finally calls j. All writes go to the one XmlQueryOutput from
 * runtime.Output, and the prescription navigator is the context of every child-element lookup.
 */
using System;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
using System.Collections.Concurrent;
using System.CodeDom.Compiler;

public static partial class DEMAT_TOSCANA_to_PROMEMORIA {
    /// <summary>
    /// Needs the output positioned where block-level FO content may go, since it starts a block and
    /// a table directly. It reads three kinds of child element of prescription and writes its last
    /// element before calling i, so i's content follows the header table.
    /// </summary>
    private static void h(XmlQueryRuntime runtime, XPathNavigator prescription, XPathNavigator altezza_fustella) {
        // ElementContentIterator is a struct, so default(...) is an unbound value until Create
        // ties it to a context node, a local name and a namespace URI. Each iterator here is
        // created just before its one use.
        ElementContentIterator privacyIterator = default(ElementContentIterator);
        ElementContentIterator surnameCheckIterator = default(ElementContentIterator);
        ElementContentIterator surnameIterator = default(ElementContentIterator);
        ElementContentIterator recipeCodeIterator = default(ElementContentIterator);
        // Every write in h, and in i through the same runtime, goes to this single output object,
        // so the start and end calls across methods share one nesting stack.
        XmlQueryOutput output = runtime.Output;
        // The checked start call lets the writer track state for a new top-level element. The
        // unchecked calls after it skip those checks, so attributes must come before
        // StartElementContentUnchecked and every start needs its matching end in nesting order.
        output.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // The same ten prefix declarations are repeated on each top-level block and table in this
        // file, so every such element carries the full prefix set.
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
        // space-after of 0pt with conditionality retain keeps the spacing fixed instead of letting
        // it be discarded at a page or column boundary.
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
        output.WriteStringUnchecked("6pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        // This block's only content is an empty leader, so it gives one 6pt line of vertical space
        // before the table: about 6 × 1.31905 ≈ 7.91pt at the line-height set above.
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The checked end call pairs with the checked start that opened the spacer block. Mixing a
        // checked start with an unchecked end, or the reverse, would put the writer's state out of
        // step.
        output.WriteEndElement();
        // Header table with two fixed columns, 340pt and 200pt, 540pt wide in all. Its attributes
        // are inherited by the cells inside it.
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
        // start-indent is reset to 0pt on the table and again on the body because indents inherit
        // in XSL-FO and would otherwise shift cell content inward.
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // A table-column has no content, so StartElementContentUnchecked is followed straight by
        // its end call. column-number ties each width to its position.
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("340pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("200pt");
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
        // The header has a single row with a fixed height of 15pt, which the right cell's bottom
        // alignment works against.
        output.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("height");
        output.WriteStringUnchecked("15.0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The left cell has all four paddings at 0pt, so its text starts flush at the column edge.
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
        // Block defaults are 11pt Helvetica with line-height 1.147. Each inline below overrides
        // the font size for its own text.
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
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // A zero-length leader adds no width. The same empty leader opens each inline in this
        // file, ahead of that inline's text.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The label is written in 8pt in every case. Only what follows it depends on the checks
        // below.
        output.WriteStringUnchecked("COGNOME E NOME/INIZIALI DELL\'ASSISTITO: ");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        // Walks the child elements of prescription that have atomized name 2 in the namespace of
        // atomized name 1. For example, values "0" then "1" set isReserved on the second child and
        // stop. Values like " 1" or "true", or no such child at all, leave it false.
        privacyIterator.Create(prescription, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
        bool isReserved = false;
        while (privacyIterator.MoveNext()) {
            // string.Equals on two strings is an exact ordinal comparison, so case and surrounding
            // whitespace count.
            if (string.Equals(privacyIterator.Current.Value, "1")) {
                isReserved = true;
                break;
            }
        }
        // isObscured needs both the flag above and at least one non-empty child with atomized name
        // 3. For example, flag "1" with only empty name-3 children leaves it false; the else
        // branch then writes the first child's empty value, and the cell shows only the label.
        bool isObscured = false;
        if (isReserved) {
            // Only searched when the flag is set. This looks up the same element name that the
            // else branch prints, so the notice stands in for exactly the text that would
            // otherwise appear.
            surnameCheckIterator.Create(prescription, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            while (surnameCheckIterator.MoveNext()) {
                // Any non-empty value is enough, and the loop stops at the first one found. The
                // order of children only affects how far the walk goes, not the result.
                if (!string.Equals(surnameCheckIterator.Current.Value, "")) {
                    isObscured = true;
                    break;
                }
            }
        }
        // On this path a fixed notice is written in 6pt and no name-3 value is copied to the
        // output.
        if (isObscured) {
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("6pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStringUnchecked("DATI DELL\'ASSISTITO OSCURATI AI SENSI DELL\'ARTICOLO 87 DEL DL 30 giugno 2003, n.196");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        } else {
            // The name path uses 9pt, larger than both the 8pt label and the 6pt notice.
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
            // surnameOutput refers to the same object as output. The write through it lands in the
            // open inline just like any other write here.
            XmlQueryOutput surnameOutput = output;
            // Only the first matching child is written and later ones are ignored. With no match
            // the empty string is written, so the inline still closes with nothing inside it.
            surnameIterator.Create(prescription, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            surnameOutput.WriteStringUnchecked(!surnameIterator.MoveNext() ? "" : surnameIterator.Current.Value);
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        }
        // Both branches write only a complete inline, so these two ends close the block and the
        // left cell opened before the label whichever branch ran.
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // The right cell has 7pt top padding and display-align after, which places its block at
        // the bottom of the 15pt row.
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
        // text-align right pushes the code toward the right edge of the 200pt column.
        output.WriteStartAttributeUnchecked("text-align");
        output.WriteStringUnchecked("right");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The code value is set in the font family named Code 128 at 24pt, so how it looks on the
        // page depends on that font being available where the FO is rendered.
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
        XmlQueryOutput codeOutput = output;
        // Takes the first child element with atomized name 4 in the same namespace. When there is
        // none, an empty string is written and the barcode inline stays empty.
        recipeCodeIterator.Create(prescription, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        // codeOutput is the same object as output, so the value lands inside the open inline.
        codeOutput.WriteStringUnchecked(!recipeCodeIterator.MoveNext() ? "" : recipeCodeIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Unwinds the row and body with unchecked ends, then closes the table with the checked end
        // that pairs with its checked start.
        output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElement();
        // The same runtime, prescription and altezza_fustella go on unchanged to i, which
        // continues on the same output stream.
        i(runtime, prescription, altezza_fustella);
    }
    /// <summary>
    /// Called at the end of h with h's own arguments. It writes three pieces one after another: a
    /// five-column table, a bordered block and a four-column table. Two of these have their body
    /// left open while another method runs, and the last step calls j.
    /// </summary>
    private static void i(XmlQueryRuntime runtime, XPathNavigator prescription, XPathNavigator altezza_fustella) {
        // Two more struct iterators, each bound with Create just before its one use, as in h.
        ElementContentIterator privacyIterator = default(ElementContentIterator);
        ElementContentIterator noteIterator = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;
        // Five fixed columns: 245.9 + 50.2 + 100.55 + 46.1 + 100.5 = 543.25pt in all. Rows written
        // into the body must fit this column count.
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
        output.WriteStringUnchecked("245.9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("50.2pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("3");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("100.55pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("4");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("46.1pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("5");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("100.5pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // The table-body is opened with the checked call and left open while WriteAddressRow runs. Its content
        // comes from WriteAddressRow, so the attributes must be written before WriteAddressRow is called.
        output.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // altezza_fustella is passed through untouched. Whatever WriteAddressRow writes goes
        // straight into the open table-body.
        WriteAddressRow(runtime, prescription, altezza_fustella);
        // The first end call closes the table-body around WriteAddressRow's output and the second closes the
        // item table. Their order must match the start calls.
        output.WriteEndElement();
        output.WriteEndElement();
        // A separator block with a solid black 0.75pt bottom border, 1pt padding after and 3pt
        // space after. Its only content is a 1pt-font block holding an empty leader, so the block
        // adds almost no height beyond its border.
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
        output.WriteStartAttributeUnchecked("border-after-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-after-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-after-width");
        output.WriteStringUnchecked("0.75pt");
        output.WriteEndAttributeUnchecked();
        // Conditionality retain keeps the border width and padding where the block meets a break,
        // instead of letting them be discarded.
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
        // The 1pt font with line-height 1.0 keeps the inner line about 1pt tall, so the separator
        // is mostly its border.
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
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElement();
        // queryRuntime is the same runtime object. It is used for building the result-tree
        // fragment below.
        XmlQueryRuntime queryRuntime = runtime;
        // The same first-"1" test as in h, but on children with atomized name 5. Only an exact "1"
        // value sets the flag.
        privacyIterator.Create(prescription, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        bool isReserved = false;
        while (privacyIterator.MoveNext()) {
            if (string.Equals(privacyIterator.Current.Value, "1")) {
                isReserved = true;
                break;
            }
        }
        // Derived in two steps. Flag set: the text is "NON ESENTE" whatever the name-6 children
        // hold. Flag unset: it is the first name-6 child's value, or empty when there is none. For
        // example, no name-5 child and a name-6 child "ABC" gives "ABC".
        string exemptionText;
        if (isReserved) {
            exemptionText = "NON ESENTE";
        } else {
            noteIterator.Create(prescription, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
            exemptionText = !noteIterator.MoveNext() ? "" : noteIterator.Current.Value;
        }
        // TextRtfConstruction wraps the string in a result-tree fragment navigator so it can be
        // passed as a node value. The second argument is only the base URI recorded for that
        // fragment. It is built once before the table and shared by x and j.
        XPathNavigator exemptionFragment = queryRuntime.TextRtfConstruction(exemptionText, "file:///c:/Users/developer/source/repos/Commons/Example.Commons.Utility/Sources/DEMAT_TOSCANA_to_PROMEMORIA.xsl");
        // Four fixed columns: 136.1 + 105.15 + 141.75 + 161.25 = 544.25pt, close to the 543.25pt
        // of the table above.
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
        // Opened with the checked call and left open across the call to x, like the body around
        // WriteAddressRow. Its attributes must come before that call.
        output.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // x runs while the table-body is open, so anything it writes lands inside it. The two end
        // calls after it close the body and then the table, in that order.
        x(runtime, prescription, exemptionFragment, altezza_fustella);
        output.WriteEndElement();
        output.WriteEndElement();
        // j runs after the four-column table is closed, so its output follows the table. It gets
        // the same exemption fragment and altezza_fustella that x received.
        j(runtime, prescription, exemptionFragment, altezza_fustella);
    }
}
