/*
 * Emits XSL-FO markup for one section of a printed document by writing straight to the runtime's
 * output writer. j writes a four-column table whose single fixed-height row holds three empty
 * bordered cells. It calls m inside that open row and l inside the open body, then writes a
 * centered italic note with a fixed Italian legal citation, and finally calls k. k reads child
 * elements of the context node ah and may add a centered bold block and a left-aligned block, each
 * only when the text it would show isn't blank. Everything goes to the shared ag.Output in call
 * order, so the order of calls is the order of elements in the result, and m and l must leave the
 * nesting as they found it.
 */
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_TELBELIA_to_PROMEMORIA {

    /// <summary>
    /// Builds the table and the note that follows it; ah is passed only to k, and esenzione is
    /// passed on to m, l and k.
    /// </summary>
    private static void j(XmlQueryRuntime ag, XPathNavigator ah, XPathNavigator esenzione) {
        // Every write below goes through this one writer, so elements appear in the output in
        // exactly the order of these calls.
        XmlQueryOutput ai = ag.Output;
        // Opened with the nameless-close form of the call, so the last of the three
        // WriteEndElement calls near the end closes it, after the row and the body.
        ai.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
        ai.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        ai.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        ai.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        ai.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        ai.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        ai.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        ai.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        ai.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        ai.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        ai.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        // Table-level attributes come after the namespace declarations and before content starts,
        // since no attribute can be added once element content has begun.
        ai.WriteStartAttributeUnchecked("font-family");
        ai.WriteStringUnchecked("Helvetica");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("language");
        ai.WriteStringUnchecked("IT");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("start-indent");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        // From here on only child elements of the table are written.
        ai.StartElementContentUnchecked();
        // Columns 1 to 3 are each fixed at 4.3cm, 12.9cm in all.
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("1");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("4.3cm");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("2");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("4.3cm");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("3");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("column-width");
        ai.WriteStringUnchecked("4.3cm");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // Only its number is given; with no column-width, this column's width is left to the
        // formatter rather than fixed like the first three.
        ai.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("column-number");
        ai.WriteStringUnchecked("4");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // Stays open across the row and the l call, and is closed by the second of the three
        // WriteEndElement calls near the end.
        ai.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("start-indent");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("end-indent");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        // One row with a fixed 2.9cm height; it is still open when m runs, so anything m writes
        // lands inside this row.
        ai.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("height");
        ai.WriteStringUnchecked("2.9cm");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        // Each of the three cells has zero padding and a 0.5pt solid black border on all four
        // sides, and is closed straight after its content starts, so it renders as an empty
        // bordered box; changing the cell style means editing all three copies.
        ai.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("padding-top");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-left");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-bottom");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-right");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-top-style");
        ai.WriteStringUnchecked("solid");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-top-color");
        ai.WriteStringUnchecked("black");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-top-width");
        ai.WriteStringUnchecked("0.5pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-left-style");
        ai.WriteStringUnchecked("solid");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-left-color");
        ai.WriteStringUnchecked("black");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-left-width");
        ai.WriteStringUnchecked("0.5pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-bottom-style");
        ai.WriteStringUnchecked("solid");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-bottom-color");
        ai.WriteStringUnchecked("black");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-bottom-width");
        ai.WriteStringUnchecked("0.5pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-right-style");
        ai.WriteStringUnchecked("solid");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-right-color");
        ai.WriteStringUnchecked("black");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-right-width");
        ai.WriteStringUnchecked("0.5pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Second empty bordered cell, with the same attributes as the first.
        ai.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("padding-top");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-left");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-bottom");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-right");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-top-style");
        ai.WriteStringUnchecked("solid");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-top-color");
        ai.WriteStringUnchecked("black");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-top-width");
        ai.WriteStringUnchecked("0.5pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-left-style");
        ai.WriteStringUnchecked("solid");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-left-color");
        ai.WriteStringUnchecked("black");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-left-width");
        ai.WriteStringUnchecked("0.5pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-bottom-style");
        ai.WriteStringUnchecked("solid");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-bottom-color");
        ai.WriteStringUnchecked("black");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-bottom-width");
        ai.WriteStringUnchecked("0.5pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-right-style");
        ai.WriteStringUnchecked("solid");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-right-color");
        ai.WriteStringUnchecked("black");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-right-width");
        ai.WriteStringUnchecked("0.5pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Third empty bordered cell; nothing else in the row is written by this method itself.
        ai.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("padding-top");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-left");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-bottom");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-right");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-top-style");
        ai.WriteStringUnchecked("solid");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-top-color");
        ai.WriteStringUnchecked("black");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-top-width");
        ai.WriteStringUnchecked("0.5pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-left-style");
        ai.WriteStringUnchecked("solid");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-left-color");
        ai.WriteStringUnchecked("black");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-left-width");
        ai.WriteStringUnchecked("0.5pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-bottom-style");
        ai.WriteStringUnchecked("solid");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-bottom-color");
        ai.WriteStringUnchecked("black");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-bottom-width");
        ai.WriteStringUnchecked("0.5pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-right-style");
        ai.WriteStringUnchecked("solid");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-right-color");
        ai.WriteStringUnchecked("black");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("border-right-width");
        ai.WriteStringUnchecked("0.5pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Runs with table-row as the innermost open element, so m must leave the nesting unchanged
        // for the next call to close the row and not something else.
        m(ag, esenzione);
        // Closes the table-row.
        ai.WriteEndElement();
        // Runs inside table-body after the row is closed; l must also leave the body as the
        // innermost open element.
        l(ag, esenzione);
        // Closes table-body; the next call closes the table, so the note block below is a sibling
        // of the table, not part of it.
        ai.WriteEndElement();
        ai.WriteEndElement();
        // Centered 8pt note under the table; it repeats the table's namespace declarations because
        // it is a separate top-level element.
        ai.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
        ai.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        ai.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        ai.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        ai.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        ai.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        ai.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        ai.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        ai.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        ai.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        ai.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        // A space-after of 0pt with retain conditionality keeps that spacing rule in force even
        // where the block ends at a page or column break.
        ai.WriteStartAttributeUnchecked("space-after");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("space-after.conditionality");
        ai.WriteStringUnchecked("retain");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("line-height");
        ai.WriteStringUnchecked("1.3190500000000002");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("font-family");
        ai.WriteStringUnchecked("Helvetica");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("font-size");
        ai.WriteStringUnchecked("8pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("language");
        ai.WriteStringUnchecked("IT");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("text-align");
        ai.WriteStringUnchecked("center");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        // Italic inline at the same 8pt size as its block.
        ai.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("font-style");
        ai.WriteStringUnchecked("italic");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("font-size");
        ai.WriteStringUnchecked("8pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        // A zero-length leader, so it adds no width before the text.
        ai.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("leader-length");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Constant text, not read from ah or esenzione, so it appears every time this method runs.
        ai.WriteStringUnchecked("Rilasciato ai sensi dell\'art.11, comma 16 del DL 31 mag 2010, n.78 e dell’art.1, comma 4 del DM 2 nov 2011");
        ai.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteEndElement();
        // k runs last, so its optional blocks always follow the note in the output.
        k(ag, ah, esenzione);
    }

    /// <summary>
    /// Writes up to two optional blocks from children of ah: the first depends only on the name-14
    /// child's text, the second on the name-15 child's text and the name-16 children.
    /// </summary>
    private static void k(XmlQueryRuntime ag, XPathNavigator ah, XPathNavigator esenzione) {
        XmlQueryOutput ai = ag.Output;
        // Iterates children of ah whose local name and namespace are the runtime's atomized names
        // 14 and 1; only the first match is ever read.
        ElementContentIterator aj = default(ElementContentIterator);
        aj.Create(ah, ag.GetAtomizedName(14), ag.GetAtomizedName(1));
        // Created only inside the if below, where it re-reads the same first child for output.
        ElementContentIterator ak = default(ElementContentIterator);
        // Tests normalize-space of the first match, or of the empty string when there is none; a
        // missing child, an empty one or one holding only spaces gives length 0 and nothing is
        // written.
        if (XsltFunctions.NormalizeSpace(aj.MoveNext() ? aj.Current.Value : "").Length > 0) {
            ai.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
            ai.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
            ai.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
            ai.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
            ai.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
            ai.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
            ai.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
            ai.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
            ai.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
            ai.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
            ai.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
            // Starts 1mm below whatever precedes it, unlike the other blocks written here.
            ai.WriteStartAttributeUnchecked("space-before");
            ai.WriteStringUnchecked("1mm");
            ai.WriteEndAttributeUnchecked();
            ai.WriteStartAttributeUnchecked("space-after");
            ai.WriteStringUnchecked("0pt");
            ai.WriteEndAttributeUnchecked();
            ai.WriteStartAttributeUnchecked("space-after.conditionality");
            ai.WriteStringUnchecked("retain");
            ai.WriteEndAttributeUnchecked();
            ai.WriteStartAttributeUnchecked("line-height");
            ai.WriteStringUnchecked("1.3190500000000002");
            ai.WriteEndAttributeUnchecked();
            ai.WriteStartAttributeUnchecked("font-family");
            ai.WriteStringUnchecked("Helvetica");
            ai.WriteEndAttributeUnchecked();
            ai.WriteStartAttributeUnchecked("language");
            ai.WriteStringUnchecked("IT");
            ai.WriteEndAttributeUnchecked();
            ai.WriteStartAttributeUnchecked("text-align");
            ai.WriteStringUnchecked("center");
            ai.WriteEndAttributeUnchecked();
            ai.StartElementContentUnchecked();
            // Bold at 9pt, one point larger than the note text written by j.
            ai.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            ai.WriteStartAttributeUnchecked("font-weight");
            ai.WriteStringUnchecked("bold");
            ai.WriteEndAttributeUnchecked();
            ai.WriteStartAttributeUnchecked("font-size");
            ai.WriteStringUnchecked("9pt");
            ai.WriteEndAttributeUnchecked();
            ai.WriteStartAttributeUnchecked("margin-top");
            ai.WriteStringUnchecked("0cm");
            ai.WriteEndAttributeUnchecked();
            ai.StartElementContentUnchecked();
            ai.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            ai.WriteStartAttributeUnchecked("leader-length");
            ai.WriteStringUnchecked("0pt");
            ai.WriteEndAttributeUnchecked();
            ai.StartElementContentUnchecked();
            ai.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            XmlQueryOutput ap = ai;
            // A fresh iterator fetches the same first child, and its raw value is written rather
            // than the normalized one: a value of "  ABC " passes the test as "ABC" (length 3) but
            // prints with its spaces.
            ak.Create(ah, ag.GetAtomizedName(14), ag.GetAtomizedName(1));
            ap.WriteStringUnchecked(ak.MoveNext() ? ak.Current.Value : "");
            ai.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            ai.WriteEndElement();
        }
        // Same first-match lookup for the name-15 child, whose text becomes the content of the
        // second block.
        ElementContentIterator al = default(ElementContentIterator);
        al.Create(ah, ag.GetAtomizedName(15), ag.GetAtomizedName(1));
        // am walks the name-16 children; an is created only when the block is written, to fetch
        // the name-15 text again.
        ElementContentIterator am = default(ElementContentIterator), an = default(ElementContentIterator);
        // The name-15 text must be non-blank after normalize-space before any name-16 child is
        // looked at.
        if (XsltFunctions.NormalizeSpace(al.MoveNext() ? al.Current.Value : "").Length > 0) {
            am.Create(ah, ag.GetAtomizedName(16), ag.GetAtomizedName(1));
            // Visits name-16 children in document order until one is not numerically 1; with no
            // such children the body never runs and no block is written.
            while (am.MoveNext()) {
                // Uses XPath number conversion: "1" and "1.0" both give 1 and are skipped, while
                // an empty or non-numeric value gives NaN, which never equals 1 and so triggers
                // the block; with values "1" then "2", the first is skipped and the block is
                // written on the second.
                if (XsltConvert.ToDouble(am.Current.Value) == 1) {
                    continue;
                }
                // Left-aligned 8pt block with no space-before, unlike the centered bold block
                // above.
                ai.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
                ai.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
                ai.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
                ai.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
                ai.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
                ai.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
                ai.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
                ai.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
                ai.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
                ai.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
                ai.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
                ai.WriteStartAttributeUnchecked("space-after");
                ai.WriteStringUnchecked("0pt");
                ai.WriteEndAttributeUnchecked();
                ai.WriteStartAttributeUnchecked("space-after.conditionality");
                ai.WriteStringUnchecked("retain");
                ai.WriteEndAttributeUnchecked();
                ai.WriteStartAttributeUnchecked("line-height");
                ai.WriteStringUnchecked("1.3190500000000002");
                ai.WriteEndAttributeUnchecked();
                ai.WriteStartAttributeUnchecked("font-family");
                ai.WriteStringUnchecked("Helvetica");
                ai.WriteEndAttributeUnchecked();
                ai.WriteStartAttributeUnchecked("font-size");
                ai.WriteStringUnchecked("8pt");
                ai.WriteEndAttributeUnchecked();
                ai.WriteStartAttributeUnchecked("language");
                ai.WriteStringUnchecked("IT");
                ai.WriteEndAttributeUnchecked();
                ai.WriteStartAttributeUnchecked("text-align");
                ai.WriteStringUnchecked("left");
                ai.WriteEndAttributeUnchecked();
                ai.StartElementContentUnchecked();
                ai.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                ai.WriteStartAttributeUnchecked("font-size");
                ai.WriteStringUnchecked("8pt");
                ai.WriteEndAttributeUnchecked();
                ai.StartElementContentUnchecked();
                ai.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                ai.WriteStartAttributeUnchecked("leader-length");
                ai.WriteStringUnchecked("0pt");
                ai.WriteEndAttributeUnchecked();
                ai.StartElementContentUnchecked();
                ai.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                XmlQueryOutput @as = ai;
                // Re-reads the first name-15 child and writes its raw value, not the normalized
                // text that passed the check.
                an.Create(ah, ag.GetAtomizedName(15), ag.GetAtomizedName(1));
                @as.WriteStringUnchecked(an.MoveNext() ? an.Current.Value : "");
                ai.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                ai.WriteEndElement();
                // Leaves after the first qualifying child, so this block is written at most once
                // however many name-16 values differ from 1.
                break;
            }
        }
    }
}
