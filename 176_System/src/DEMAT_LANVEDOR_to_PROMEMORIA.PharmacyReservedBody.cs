#pragma warning disable 1591

    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Xml.Xsl.Runtime;
    
    public static partial class DEMAT_LANVEDOR_to_PROMEMORIA
    {
        
        /// <summary>
        /// Writes a complete fo:table-body onto ai's output. The four navigators are not read here
        /// and are only forwarded to o, so everything in the body after the first row comes from o
        /// and the calls it makes.
        /// </summary>
        private static void n(XmlQueryRuntime ai, System.Xml.XPath.XPathNavigator intestazionePrescrizione, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator is_fascia_c, System.Xml.XPath.XPathNavigator esenzione) {
            // Every write below goes through this one XmlQueryOutput, the same object o retrieves,
            // so whatever is left open here is what o writes into.
            XmlQueryOutput aj = ai.Output;
            // The outer element uses the checked WriteStartElement, while the nested elements
            // below use the Unchecked variants, which skip the checks the checked call performs.
            // The hand-written start and end pairs therefore have to balance exactly.
            aj.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
            // The prefix declarations sit on the outermost element, so they are in scope for every
            // descendant written below.
            aj.WriteNamespaceDeclaration("st1", "urn:schemas-microsoft-com:office:smarttags");
            aj.WriteNamespaceDeclaration("svg", "http://www.w3.org/2000/svg");
            aj.WriteNamespaceDeclaration("rx", "http://www.renderx.com/XSL/Extensions");
            aj.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
            aj.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
            aj.WriteNamespaceDeclaration("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
            aj.WriteNamespaceDeclaration("aml", "http://schemas.microsoft.com/aml/2001/core");
            aj.WriteNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");
            aj.WriteNamespaceDeclaration("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
            aj.WriteNamespaceDeclaration("w", "http://schemas.microsoft.com/office/word/2003/wordml");
            // Zero start and end indents keep the body's content flush with the table edges
            // instead of inheriting indents from enclosing blocks.
            aj.WriteStartAttributeUnchecked("start-indent");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("end-indent");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            // All attributes of the table-body must be written before this call. Once it runs, the
            // writer moves to the element's content, so an attribute added after this point would
            // be out of place.
            aj.StartElementContentUnchecked();
            // First row: four cells in a fixed order, and only the last one carries the caption
            // text.
            aj.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            // A fixed 2.5cm height gives the row its size even though three of its four cells
            // contain nothing.
            aj.WriteStartAttributeUnchecked("height");
            aj.WriteStringUnchecked("2.5cm");
            aj.WriteEndAttributeUnchecked();
            aj.StartElementContentUnchecked();
            // First cell: zero padding and a solid 0.5pt black border on every side, with no
            // content.
            aj.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // The padding and border attributes of this cell are repeated verbatim for the second
            // and third cells, and mostly for the fourth, so a style change here has to be made in
            // each of them to keep the cells matching.
            aj.WriteStartAttributeUnchecked("padding-top");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-left");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-bottom");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-right");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            // Each side's border is given as three separate attributes for style, color and width,
            // written side by side in top, left, bottom, right order.
            aj.WriteStartAttributeUnchecked("border-top-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            // No children are written between opening the content and closing the element, so the
            // cell is emitted empty.
            aj.StartElementContentUnchecked();
            // WriteEndElementUnchecked is given the same prefix, local name and namespace as the
            // matching start call; the Unchecked path relies on the caller to keep them in step.
            aj.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Second cell, identical to the first.
            aj.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            aj.WriteStartAttributeUnchecked("padding-top");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-left");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-bottom");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-right");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.StartElementContentUnchecked();
            aj.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Third cell, identical to the first two.
            aj.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            aj.WriteStartAttributeUnchecked("padding-top");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-left");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-bottom");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-right");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.StartElementContentUnchecked();
            aj.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Fourth cell: the same padding and the same top, left and right borders as the
            // others, but a different bottom edge, and the caption as content.
            aj.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            aj.WriteStartAttributeUnchecked("padding-top");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-left");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-bottom");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-right");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            // The bottom border style is none and, unlike the other cells, no bottom color or
            // width is written, so this cell draws no line along its lower edge.
            aj.WriteStartAttributeUnchecked("border-bottom-style");
            aj.WriteStringUnchecked("none");
            aj.WriteEndAttributeUnchecked();
            // The right border follows the omitted bottom color and width. Attribute order among
            // them does not matter; what matters is that all of them come before
            // StartElementContentUnchecked below.
            aj.WriteStartAttributeUnchecked("border-right-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            // The cell's content starts here, and the block below is its only child.
            aj.StartElementContentUnchecked();
            // The block holds the caption, and its attributes set where the text sits inside the
            // 2.5cm cell.
            aj.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // A space-before of 0 removes any gap above the block, so the only offset from the
            // cell's top edge is the padding-top set below.
            aj.WriteStartAttributeUnchecked("space-before");
            aj.WriteStringUnchecked("0");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("text-align");
            aj.WriteStringUnchecked("center");
            aj.WriteEndAttributeUnchecked();
            // At 5pt the caption is small next to the cell height. 2.5cm is about 71pt (2.5 / 2.54
            // × 72), so the text takes only a thin strip near the top.
            aj.WriteStartAttributeUnchecked("font-size");
            aj.WriteStringUnchecked("5pt");
            aj.WriteEndAttributeUnchecked();
            // The 0.2cm top padding, about 5.7pt (0.2 / 2.54 × 72), moves the caption down from
            // the cell's top border line.
            aj.WriteStartAttributeUnchecked("padding-top");
            aj.WriteStringUnchecked("0.2cm");
            aj.WriteEndAttributeUnchecked();
            // The block's content begins here. The caption is a literal string and is not taken
            // from any of the navigators.
            aj.StartElementContentUnchecked();
            // Fixed Italian text meaning "reserved for the pharmacy"; it is the only text node
            // this method emits.
            aj.WriteStringUnchecked("RISERVATO ALLA FARMACIA");
            // Closes the block, then the cell, then the row, in the reverse of the order they were
            // opened.
            aj.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            aj.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // After the row is closed, the table-body is still open, so the next call writes its
            // output as a sibling row.
            aj.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            // The arguments are passed in the reverse of n's own parameter order, which matches
            // o's declared order. All four share the XPathNavigator type, so a swapped argument
            // would compile without error, and any change must keep the names aligned with o's
            // parameter list.
            o(ai, esenzione, is_fascia_c, tipo_impegnativa, intestazionePrescrizione);
            // The parameterless WriteEndElement closes the element opened by the checked
            // WriteStartElement, here the fo:table-body. It runs after o has closed the row it
            // opened.
            aj.WriteEndElement();
        }
        
        /// <summary>
        /// Writes one fo:table-row into whatever element is open on ai's output, which in n's call
        /// is the table-body. Like n, it does not read the four navigators and only forwards them.
        /// </summary>
        private static void o(XmlQueryRuntime ai, System.Xml.XPath.XPathNavigator esenzione, System.Xml.XPath.XPathNavigator is_fascia_c, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator intestazionePrescrizione) {
            // Same shared writer as in n; nothing is reset, so the row nests directly inside the
            // open body.
            XmlQueryOutput aj = ai.Output;
            // Started with the checked call, like the body in n, so the row is closed at the end
            // with the parameterless WriteEndElement.
            aj.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            // The same prefix set that is on the table-body is declared again on this row.
            aj.WriteNamespaceDeclaration("st1", "urn:schemas-microsoft-com:office:smarttags");
            aj.WriteNamespaceDeclaration("svg", "http://www.w3.org/2000/svg");
            aj.WriteNamespaceDeclaration("rx", "http://www.renderx.com/XSL/Extensions");
            aj.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
            aj.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
            aj.WriteNamespaceDeclaration("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
            aj.WriteNamespaceDeclaration("aml", "http://schemas.microsoft.com/aml/2001/core");
            aj.WriteNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");
            aj.WriteNamespaceDeclaration("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
            aj.WriteNamespaceDeclaration("w", "http://schemas.microsoft.com/office/word/2003/wordml");
            // Same fixed 2.5cm height as n's first row, so both rows have equal height regardless
            // of their content.
            aj.WriteStartAttributeUnchecked("height");
            aj.WriteStringUnchecked("2.5cm");
            aj.WriteEndAttributeUnchecked();
            aj.StartElementContentUnchecked();
            // First of three empty cells, styled exactly like the fully bordered cells in n's
            // first row: zero padding and a solid 0.5pt black border on all four sides.
            aj.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            aj.WriteStartAttributeUnchecked("padding-top");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-left");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-bottom");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-right");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.StartElementContentUnchecked();
            // The cell is closed right after its content opens, so it is emitted empty.
            aj.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Second empty cell, with the same style.
            aj.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            aj.WriteStartAttributeUnchecked("padding-top");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-left");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-bottom");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-right");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.StartElementContentUnchecked();
            aj.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Third empty cell, with the same style. Unlike the fourth cell of n's row, none of
            // these three has an open bottom edge or any text.
            aj.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            aj.WriteStartAttributeUnchecked("padding-top");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-left");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-bottom");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("padding-right");
            aj.WriteStringUnchecked("0pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-top-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-left-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-bottom-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-style");
            aj.WriteStringUnchecked("solid");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-color");
            aj.WriteStringUnchecked("black");
            aj.WriteEndAttributeUnchecked();
            aj.WriteStartAttributeUnchecked("border-right-width");
            aj.WriteStringUnchecked("0.5pt");
            aj.WriteEndAttributeUnchecked();
            aj.StartElementContentUnchecked();
            aj.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // The row is still open at this call, so anything written during it lands inside this
            // row after the three cells. The four navigators are passed in this order, and because
            // they share one type, a mismatch with the callee's parameter order would not be
            // caught at compile time.
            p(ai, intestazionePrescrizione, tipo_impegnativa, is_fascia_c, esenzione);
            // Closes the row opened by the checked WriteStartElement at the top. After this o
            // returns, and n closes the table-body.
            aj.WriteEndElement();
        }
    }

#pragma warning restore 1591
