    /*
     * Writes the XSL-FO body of a printed page straight to the runtime's XmlQueryOutput, one
     * start, attribute, text or end call at a time, so the order of calls is the structure of the
     * result. d opens the fo:flow, fills a first block with empty page markers and a two-cell
     * title table, calls g, closes that block, and then hands off to e. e adds a second block,
     * holding a six-column table whose rows come from f, as a sibling inside the same flow. Both
     * methods write to the same runtime.Output, so each one must close exactly the elements it
     * opened before control returns to the caller. The altezza_fustella navigator is passed
     * through to g, e and f, and its value becomes a length in points in e.
     */
    using System.Xml.Xsl;
    using System.Xml.XPath;
    using System.Xml.Xsl.Runtime;

    public static partial class DEMAT_TOSCANA_to_PROMEMORIA {

        /// <summary>
        /// Emits the whole fo:flow. The element nesting is flow &gt; block(markers, title table, g
        /// output) followed by block(from e). Every Unchecked call inside the first block is closed
        /// by name before g runs, which is what lets the parameterless WriteEndElement after g
        /// close the right element. current is only passed on to g.
        /// </summary>
        private static void d(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator altezza_fustella) {
            // One writer for the whole method and for the callees g and e, which fetch the same
            // runtime.Output; their writes land wherever the element stack stands at the moment of
            // the call.
            XmlQueryOutput output = runtime.Output;
            // The checked WriteStartElement is used for the flow, so the parameterless
            // WriteEndElement at the end of d can close it.
            output.WriteStartElement("fo", "flow", "http://www.w3.org/1999/XSL/Format");
            // These prefixes are declared on the flow, so they are in scope for every descendant,
            // including the block written by e.
            output.WriteNamespaceDeclaration("rx", "http://www.renderx.com/XSL/Extensions");
            output.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
            output.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
            output.WriteNamespaceDeclaration("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
            output.WriteNamespaceDeclaration("aml", "http://schemas.microsoft.com/aml/2001/core");
            output.WriteNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");
            output.WriteNamespaceDeclaration("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
            output.WriteNamespaceDeclaration("w", "http://schemas.microsoft.com/office/word/2003/wordml");
            // Sends all of this flow's content to the page's body region of the page master.
            output.WriteStartAttributeUnchecked("", "flow-name", "");
            output.WriteStringUnchecked("xsl-region-body");
            output.WriteEndAttributeUnchecked();
            // Outer block that holds the markers, the title table and whatever g writes; it is
            // closed after the call to g.
            output.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // Widows and orphans of 2 keep at least two lines of a paragraph together at the top
            // and bottom of a page.
            output.WriteStartAttributeUnchecked("", "widows", "");
            output.WriteStringUnchecked("2");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "orphans", "");
            output.WriteStringUnchecked("2");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "font-size", "");
            output.WriteStringUnchecked("10pt");
            output.WriteEndAttributeUnchecked();
            // The line-height is a factor of the font size, so with 10pt text each line is 10 ×
            // 1.147 = 11.47pt tall.
            output.WriteStartAttributeUnchecked("", "line-height", "");
            output.WriteStringUnchecked("1.147");
            output.WriteEndAttributeUnchecked();
            // With collapse turned off, runs of spaces in the text are kept as written instead of
            // being merged into one.
            output.WriteStartAttributeUnchecked("", "white-space-collapse", "");
            output.WriteStringUnchecked("false");
            output.WriteEndAttributeUnchecked();
            // Ends the attribute list of the block. After this call only child content may be
            // written, so every attribute must come before it.
            output.StartElementContentUnchecked();
            // In XSL-FO, fo:marker elements must be the first children of their parent, so all six
            // come before the table. Each marker and the table declare st1 and svg themselves,
            // because a declaration on one sibling does not reach the next.
            output.WriteStartElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
            output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
            output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
            output.WriteStartAttributeUnchecked("", "marker-class-name", "");
            output.WriteStringUnchecked("first-page-header");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // The marker is closed with no content, so a retrieve for first-page-header gets an
            // empty marker from this block on; the five markers that follow do the same for the
            // other class names.
            output.WriteEndElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
            output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
            output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
            output.WriteStartAttributeUnchecked("", "marker-class-name", "");
            output.WriteStringUnchecked("first-page-footer");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
            output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
            output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
            output.WriteStartAttributeUnchecked("", "marker-class-name", "");
            output.WriteStringUnchecked("odd-page-header");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
            output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
            output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
            output.WriteStartAttributeUnchecked("", "marker-class-name", "");
            output.WriteStringUnchecked("odd-page-footer");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
            output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
            output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
            output.WriteStartAttributeUnchecked("", "marker-class-name", "");
            output.WriteStringUnchecked("even-page-header");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
            output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
            output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
            output.WriteStartAttributeUnchecked("", "marker-class-name", "");
            output.WriteStringUnchecked("even-page-footer");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "marker", "http://www.w3.org/1999/XSL/Format");
            // One-row title table set in Helvetica and tagged as Italian. start-indent 0pt stops
            // it from inheriting any indent from the enclosing block.
            output.WriteStartElementUnchecked("fo", "table", "http://www.w3.org/1999/XSL/Format");
            output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
            output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
            output.WriteStartAttributeUnchecked("", "font-family", "");
            output.WriteStringUnchecked("Helvetica");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "language", "");
            output.WriteStringUnchecked("IT");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "start-indent", "");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // Fixed column widths: 177.2pt for the left cell and 361.45pt for the right, 538.65pt
            // in all.
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "column-number", "");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "column-width", "");
            output.WriteStringUnchecked("177.2pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "column-number", "");
            output.WriteStringUnchecked("2");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "column-width", "");
            output.WriteStringUnchecked("361.45pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            // Indents are reset to 0pt on the body so the cell blocks do not take the table's
            // indent as their own.
            output.WriteStartElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "start-indent", "");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "end-indent", "");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // A single row with no attributes, so its content starts at once.
            output.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            output.StartElementContentUnchecked();
            // Zero padding on all four sides lets the text sit right against the cell edges.
            output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "padding-top", "");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "padding-left", "");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "padding-bottom", "");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "padding-right", "");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // Block settings repeat the outer block's font, size and line height so the cell looks
            // the same even where table properties would change them. A conditionality of retain
            // keeps the space-after even at a page or column break.
            output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "space-after", "");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "space-after.conditionality", "");
            output.WriteStringUnchecked("retain");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "line-height", "");
            output.WriteStringUnchecked("1.147");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "font-family", "");
            output.WriteStringUnchecked("Helvetica");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "font-size", "");
            output.WriteStringUnchecked("10pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "language", "");
            output.WriteStringUnchecked("IT");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "font-size", "");
            output.WriteStringUnchecked("10pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // A leader with length 0pt takes up no width, so the text that follows starts at the
            // cell's start edge.
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "leader-length", "");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            // Fixed heading text for the left column; it is not taken from the input.
            output.WriteStringUnchecked("SERVIZIO SANITARIO NAZIONALE");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "padding-top", "");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "padding-left", "");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "padding-bottom", "");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "padding-right", "");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // The right cell's block has the same settings as the left one, plus text-align right,
            // so the title sits flush with the right end of the 361.45pt column.
            output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "space-after", "");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "space-after.conditionality", "");
            output.WriteStringUnchecked("retain");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "line-height", "");
            output.WriteStringUnchecked("1.147");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "font-family", "");
            output.WriteStringUnchecked("Helvetica");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "font-size", "");
            output.WriteStringUnchecked("10pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "language", "");
            output.WriteStringUnchecked("IT");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "text-align", "");
            output.WriteStringUnchecked("right");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "font-size", "");
            output.WriteStringUnchecked("10pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "leader-length", "");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            // The escaped quote is just an apostrophe in the written text.
            output.WriteStringUnchecked("RICETTA ELETTRONICA-PROMEMORIA PER L\'ASSISTITO");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Closing row, body and table in this order unwinds the nesting opened above. Leaving
            // one open would shift every later end call by one level.
            output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table", "http://www.w3.org/1999/XSL/Format");
            // The call comes after the title table is closed and before the outer block is closed,
            // so anything written during it becomes later content of that block.
            g(runtime, current, altezza_fustella);
            // Closes the outer block opened with the checked WriteStartElement; this works only
            // because g returns with its own elements closed.
            output.WriteEndElement();
            // Called after the first block is closed, so the fustelle block becomes its sibling
            // directly inside the flow.
            e(runtime, altezza_fustella);
            // Closes the fo:flow, the last element still open from d.
            output.WriteEndElement();
        }

        /// <summary>
        /// Writes a block with the id fustelle that wraps a six-column table, and passes the
        /// table's row content to f. It reads altezza_fustella.Value, so a null navigator throws a
        /// NullReferenceException here. Two parameterless WriteEndElement calls close the table and
        /// then the block, so f must return with everything it opened already closed.
        /// </summary>
        private static void e(XmlQueryRuntime runtime, XPathNavigator altezza_fustella) {
            XmlQueryOutput output = runtime.Output;
            // The namespace prefixes are declared again on this block with the Unchecked form; the
            // matching checked WriteStartElement lets the final WriteEndElement close it.
            output.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
            output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
            output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
            output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
            output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
            output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
            output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
            output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
            // The fixed id fustelle lets other formatting objects refer to this block, for example
            // by an id-based reference.
            output.WriteStartAttributeUnchecked("", "id", "");
            output.WriteStringUnchecked("fustelle");
            output.WriteEndAttributeUnchecked();
            // The table is opened with the checked call, so the first of the two trailing
            // WriteEndElement calls closes it.
            output.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
            output.WriteNamespaceDeclaration("st1", "urn:schemas-microsoft-com:office:smarttags");
            output.WriteNamespaceDeclaration("svg", "http://www.w3.org/2000/svg");
            output.WriteStartAttributeUnchecked("", "font-family", "");
            output.WriteStringUnchecked("Helvetica");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "language", "");
            output.WriteStringUnchecked("IT");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "start-indent", "");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // Six equal columns of 90.7pt each, 6 × 90.7 = 544.2pt in all, which is 5.55pt wider
            // than the 538.65pt title table above.
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "column-number", "");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "column-width", "");
            output.WriteStringUnchecked("90.7pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "column-number", "");
            output.WriteStringUnchecked("2");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "column-width", "");
            output.WriteStringUnchecked("90.7pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "column-number", "");
            output.WriteStringUnchecked("3");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "column-width", "");
            output.WriteStringUnchecked("90.7pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "column-number", "");
            output.WriteStringUnchecked("4");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "column-width", "");
            output.WriteStringUnchecked("90.7pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "column-number", "");
            output.WriteStringUnchecked("5");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "column-width", "");
            output.WriteStringUnchecked("90.7pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("", "column-number", "");
            output.WriteStringUnchecked("6");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("", "column-width", "");
            output.WriteStringUnchecked("90.7pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            // The navigator's string value gets a "pt" suffix and is wrapped with
            // TextRtfConstruction into a text-only result tree fragment, with the given string as
            // its base URI. For example, a value of 42.5 yields a fragment holding 42.5pt. The
            // fragment is passed to f together with the raw navigator.
            f(runtime, runtime.TextRtfConstruction(altezza_fustella.Value + "pt", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TOSCANA_to_PROMEMORIA.xsl"), altezza_fustella);
            // The first call closes the table and the second closes the fustelle block, in reverse
            // order of opening.
            output.WriteEndElement();
            output.WriteEndElement();
        }
    }
