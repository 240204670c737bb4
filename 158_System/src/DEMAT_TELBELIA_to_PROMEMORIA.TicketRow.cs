public static partial class DEMAT_TELBELIA_to_PROMEMORIA {
    private static void n(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator esenzione) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Opens a single fo:table-body in the XSL-FO namespace. It uses the checked
        // WriteStartElement because the writer may be in any state when n is entered, and the
        // checked call settles that state itself. The unchecked calls further down assume the call
        // sequence is already correct and do not settle it.
        output.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        // The start call binds the fo prefix itself. These ten declarations only put the other
        // prefixes in scope for the body and everything written beneath it, including the cells
        // written here with unchecked calls, which declare nothing of their own.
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
        // Zero start and end indents on the body stop any inherited indentation from shifting the
        // table content. Both are written before any child element, as attributes must be.
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // No StartElementContentUnchecked follows the body's attributes, because the checked start
        // call for the row handles that move itself. The row stays open until the first of the two
        // parameterless WriteEndElement calls at the end of this method.
        output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        // The 0.7cm height is about 19.8pt (0.7 / 2.54 × 72). It applies to all eight cells of the
        // row, including the three that o adds. The 5pt label and 0.2cm top padding written in o
        // fit inside it.
        output.WriteStartAttributeUnchecked("height");
        output.WriteStringUnchecked("0.7cm");
        output.WriteEndAttributeUnchecked();
        // Closes the row's attribute list. From here the unchecked element calls may add children,
        // and any further attribute written on the row would be out of order.
        output.StartElementContentUnchecked();
        // First of five cells written here. All four paddings are 0pt, so the borders sit on the
        // cell edge. Left and right are solid while top and bottom are none, so this cell is
        // closed off at its sides but open above and below.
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
        // Because the style is none, this 0.5pt width and the black color have no visible effect,
        // since under the XSL-FO border rules a none style gives a computed width of zero. Each
        // cell still carries the full set of twelve border attributes, and only the style values
        // differ between cells.
        output.WriteStartAttributeUnchecked("border-top-style");
        output.WriteStringUnchecked("none");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        // The left border stays solid here and the right one further down does too, which gives
        // the first cell its two vertical edge lines.
        output.WriteStartAttributeUnchecked("border-left-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-style");
        output.WriteStringUnchecked("none");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        // Entering content and then ending at once yields an empty cell that still takes its place
        // in the row and draws its borders. The unchecked end call must repeat the exact prefix,
        // local name and namespace of the element it closes.
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Second cell. Unlike the first, it sets all four sides to solid 0.5pt black, giving a
        // fully boxed empty cell. The third, fourth and fifth cells repeat this attribute set
        // exactly.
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
        // A solid top border, and further down a solid bottom border, are what separate this
        // cell's attributes from the first cell's. Each cell writes its own complete attribute
        // set, so editing one cell's borders leaves the others unchanged.
        output.WriteStartAttributeUnchecked("border-top-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Third cell, identical to the second: empty and bordered solid on all four sides.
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
        output.WriteStartAttributeUnchecked("border-top-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Fourth cell, with the same padding and border values as the second and third.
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
        output.WriteStartAttributeUnchecked("border-top-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Fifth cell, with the same values again. Once it closes, the row holds five cells and is
        // still open for o to add to.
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
        output.WriteStartAttributeUnchecked("border-top-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        // As with the other cells here, content is started and ended with nothing in between, so
        // the fifth cell is empty.
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // o runs while the row is open and in content state, so the three cells it writes become
        // the sixth, seventh and eighth cells of this same row. esenzione is passed on unchanged.
        o(runtime, esenzione);
        // The parameterless checked end call closes whichever element is innermost. After o
        // returns that is the row, so no names need to be repeated here.
        output.WriteEndElement();
        // The second end call closes the body and returns the writer to the level it was at when n
        // was entered. Dropping either of these two calls would leave an element unclosed.
        output.WriteEndElement();
    }
    /// <summary>
    /// Writes three fo:table-cell elements into the row that is open in the output when it is
    /// called, as n does after its fifth cell. The first two are empty boxed cells. The third has
    /// only a left border and holds a centred 5pt block with the text TICKET. o opens no row of its
    /// own, so it relies on its caller to have one open and to close it afterwards.
    /// </summary>
    private static void o(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator esenzione) {
        // This is the same runtime-owned writer that n uses, so these cells follow n's fifth cell
        // in document order.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Each cell in o is opened with the checked WriteStartElement. That lets o run straight
        // after n's unchecked calls without depending on a particular writer state.
        output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // The ten prefix bindings declared on n's body are declared again on each of o's three
        // cells. When o runs inside that body, they restate bindings already in scope rather than
        // adding new ones.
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
        // The padding and the twelve border attributes match n's boxed cells value for value: 0pt
        // padding and solid black 0.5pt on all four sides.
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
        output.WriteStartAttributeUnchecked("border-top-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        // The cell is closed right after its attributes with the checked end call and no
        // StartElementContentUnchecked, so it is written as an empty element. n's empty cells
        // reach the same result by entering content and then ending.
        output.WriteEndElement();
        // Seventh cell of the row, with the same namespace declarations and the same fully solid
        // border set as the sixth.
        output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartAttributeUnchecked("border-top-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        // Closed the same way as the sixth cell, so it is empty too.
        output.WriteEndElement();
        // Eighth and last cell of the row. It is the only cell in o with content, and its
        // attributes differ from the others in setting the top, bottom and right border styles to
        // none.
        output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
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
        // With top, bottom and right set to none and only left solid, the cell draws a single
        // vertical line at its left edge. The 0.5pt widths and black colours on the three none
        // sides have no visible effect.
        output.WriteStartAttributeUnchecked("border-top-style");
        output.WriteStringUnchecked("none");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-style");
        output.WriteStringUnchecked("none");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        // The right border is the third none side, so the row's last cell draws no line at its own
        // right edge.
        output.WriteStartAttributeUnchecked("border-right-style");
        output.WriteStringUnchecked("none");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        // Unlike the other two cells in o, this one enters content state so that a child can
        // follow. The unchecked start call below needs that state to be open already.
        output.StartElementContentUnchecked();
        // The fo:block holds the label, and center alignment places it in the middle of the cell's
        // width.
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("text-align");
        output.WriteStringUnchecked("center");
        output.WriteEndAttributeUnchecked();
        // Worked fit: the row is 0.7cm, about 19.8pt, tall, and the 0.2cm top padding, about
        // 5.7pt, leaves about 14.2pt. Text at 5pt with XSL-FO's normal line height of 1.2 needs
        // about 6pt, so the label fits within the row height set in n.
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("5pt");
        output.WriteEndAttributeUnchecked();
        // This padding is on the block, not the cell, so it moves the text down from the cell top
        // while the cell's own four paddings stay at 0pt.
        output.WriteStartAttributeUnchecked("padding-top");
        output.WriteStringUnchecked("0.2cm");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // This literal is the only text written in the row. The other seven cells are empty.
        output.WriteStringUnchecked("TICKET");
        // The unchecked end call must name the block's exact prefix, local name and namespace. It
        // closes the block only and leaves the eighth cell open.
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closes the eighth cell. The row stays open, and n closes it with its first parameterless
        // WriteEndElement after o returns.
        output.WriteEndElement();
    }
}
