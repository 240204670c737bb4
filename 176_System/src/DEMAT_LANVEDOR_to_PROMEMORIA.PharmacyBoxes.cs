/*
 * Writes the XSL-FO markup for one bordered cell that holds a nested eight-column table, streaming
 * it through the query runtime's output writer. p opens the outer cell and the inner table and
 * declares its columns, then calls q. q opens the table body and calls r. r opens one row, writes
 * five empty bordered cells and calls s while that row is still open. The elements nest correctly
 * only because each method closes, after its callee returns, exactly the elements it opened, so
 * the calls and closes must stay balanced in this order.
 */
using System.CodeDom.Compiler;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_LANVEDOR_to_PROMEMORIA
    {
    
    /// <summary>
    /// Takes four XPathNavigator values but reads none of them. It only passes them on to q in a
    /// different order, so all output here comes from fixed strings. When it returns, the outer
    /// fo:table-cell and the inner fo:table are both closed.
    /// </summary>
    private static void p(XmlQueryRuntime ai, XPathNavigator intestazionePrescrizione, XPathNavigator tipo_impegnativa, XPathNavigator is_fascia_c, XPathNavigator esenzione)
        {
        // p, q and r each fetch ai.Output and write to it in call order. Everything they emit
        // therefore lands in one stream, and a child element appears inside whichever element is
        // still open at that moment.
        XmlQueryOutput aj = ai.Output;
        // The outer cell is opened with the checked WriteStartElement, unlike the columns further
        // down, which use the Unchecked variants once the writer is known to be inside the table's
        // content.
        aj.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Declares ten namespace prefixes on the outer cell. The only prefix actually used in this
        // file's element names is fo, bound to the XSL-FO namespace.
        aj.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        aj.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        aj.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        aj.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        aj.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        aj.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        aj.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        aj.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        aj.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        aj.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        // Cell layout: content sits at the bottom of the cell, and all four paddings are zero. Any
        // space around the inner table therefore comes from the table's own attributes, not from
        // the cell.
        aj.WriteStartAttributeUnchecked("vertical-alignment");
        aj.WriteStringUnchecked("bottom");
        aj.WriteEndAttributeUnchecked();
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
        // The top edge only gets a style of none, with no colour or width. Left, bottom and right
        // each get a full style, colour and width set of solid, black and 0.5pt, so the cell draws
        // as a box open at the top.
        aj.WriteStartAttributeUnchecked("border-top-style");
        aj.WriteStringUnchecked("none");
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
        // The inner table starts while the cell's attribute list is still open. No
        // StartElementContentUnchecked call comes between the cell's last attribute and this call,
        // so this checked start is what moves the writer on from the cell's attributes.
        aj.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
        // space-before of 1.5cm puts vertical space above the table inside the cell. Together with
        // bottom alignment in both the cell and the table, this keeps the grid at the lower part
        // of the cell.
        aj.WriteStartAttributeUnchecked("space-before");
        aj.WriteStringUnchecked("1.5cm");
        aj.WriteEndAttributeUnchecked();
        aj.WriteStartAttributeUnchecked("vertical-alignment");
        aj.WriteStringUnchecked("bottom");
        aj.WriteEndAttributeUnchecked();
        aj.WriteStartAttributeUnchecked("font-family");
        aj.WriteStringUnchecked("Helvetica");
        aj.WriteEndAttributeUnchecked();
        aj.WriteStartAttributeUnchecked("language");
        aj.WriteStringUnchecked("IT");
        aj.WriteEndAttributeUnchecked();
        // start-indent is an inherited XSL-FO property. Setting it to 0pt here stops indentation
        // from enclosing blocks from shifting the table's content.
        aj.WriteStartAttributeUnchecked("start-indent");
        aj.WriteStringUnchecked("0pt");
        aj.WriteEndAttributeUnchecked();
        // Ends the table's attribute list. Every attribute for fo:table must be written before
        // this call, and only child elements follow.
        aj.StartElementContentUnchecked();
        // Eight fo:table-column elements follow, numbered 1 to 8. With column 1 at 1.4cm and
        // columns 2 to 7 at 0.5cm each, the first seven columns take 1.4 + 6 × 0.5 = 4.4cm.
        aj.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        aj.WriteStartAttributeUnchecked("column-number");
        aj.WriteStringUnchecked("1");
        aj.WriteEndAttributeUnchecked();
        aj.WriteStartAttributeUnchecked("column-width");
        aj.WriteStringUnchecked("1.4cm");
        aj.WriteEndAttributeUnchecked();
        // Each column element is closed straight after its content starts, so it is written with
        // attributes only and has no children.
        aj.StartElementContentUnchecked();
        aj.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        aj.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        aj.WriteStartAttributeUnchecked("column-number");
        aj.WriteStringUnchecked("2");
        aj.WriteEndAttributeUnchecked();
        aj.WriteStartAttributeUnchecked("column-width");
        aj.WriteStringUnchecked("0.5cm");
        aj.WriteEndAttributeUnchecked();
        aj.StartElementContentUnchecked();
        aj.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        aj.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        aj.WriteStartAttributeUnchecked("column-number");
        aj.WriteStringUnchecked("3");
        aj.WriteEndAttributeUnchecked();
        aj.WriteStartAttributeUnchecked("column-width");
        aj.WriteStringUnchecked("0.5cm");
        aj.WriteEndAttributeUnchecked();
        aj.StartElementContentUnchecked();
        aj.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        aj.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        aj.WriteStartAttributeUnchecked("column-number");
        aj.WriteStringUnchecked("4");
        aj.WriteEndAttributeUnchecked();
        aj.WriteStartAttributeUnchecked("column-width");
        aj.WriteStringUnchecked("0.5cm");
        aj.WriteEndAttributeUnchecked();
        aj.StartElementContentUnchecked();
        aj.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        aj.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        aj.WriteStartAttributeUnchecked("column-number");
        aj.WriteStringUnchecked("5");
        aj.WriteEndAttributeUnchecked();
        aj.WriteStartAttributeUnchecked("column-width");
        aj.WriteStringUnchecked("0.5cm");
        aj.WriteEndAttributeUnchecked();
        aj.StartElementContentUnchecked();
        aj.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        aj.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        aj.WriteStartAttributeUnchecked("column-number");
        aj.WriteStringUnchecked("6");
        aj.WriteEndAttributeUnchecked();
        aj.WriteStartAttributeUnchecked("column-width");
        aj.WriteStringUnchecked("0.5cm");
        aj.WriteEndAttributeUnchecked();
        aj.StartElementContentUnchecked();
        aj.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        aj.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        aj.WriteStartAttributeUnchecked("column-number");
        aj.WriteStringUnchecked("7");
        aj.WriteEndAttributeUnchecked();
        aj.WriteStartAttributeUnchecked("column-width");
        aj.WriteStringUnchecked("0.5cm");
        aj.WriteEndAttributeUnchecked();
        aj.StartElementContentUnchecked();
        aj.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // Column 8 gets a column-number but no column-width attribute, so its width is left to the
        // FO formatter rather than fixed here.
        aj.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        aj.WriteStartAttributeUnchecked("column-number");
        aj.WriteStringUnchecked("8");
        aj.WriteEndAttributeUnchecked();
        aj.StartElementContentUnchecked();
        aj.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // The same four navigators are passed in a new order to match q's signature: esenzione,
        // is_fascia_c, tipo_impegnativa, intestazionePrescrizione. They all share one type, so a
        // swap here still compiles and would only show up where they are finally read.
        q(ai, esenzione, is_fascia_c, tipo_impegnativa, intestazionePrescrizione);
        // These two closes run after q has closed everything it opened. The first closes fo:table
        // and the second closes the outer fo:table-cell, the reverse of the order in which they
        // were opened.
        aj.WriteEndElement();
        aj.WriteEndElement();
        }

    /// <summary>
    /// Wraps the rows of p's inner table in a single fo:table-body. It reads none of its navigators
    /// and reorders them again for r, whose signature starts with intestazionePrescrizione.
    /// </summary>
    private static void q(XmlQueryRuntime ai, XPathNavigator esenzione, XPathNavigator is_fascia_c, XPathNavigator tipo_impegnativa, XPathNavigator intestazionePrescrizione)
        {
        XmlQueryOutput aj = ai.Output;
        // Must run while p's fo:table is open and its content has started; otherwise the body
        // would not be a child of that table.
        aj.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        // Same ten prefix declarations as on the outer cell in p, written here with the checked
        // WriteNamespaceDeclaration rather than the Unchecked form.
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
        // Zero start and end indents on the body, so inherited indentation does not reach the row
        // and cell content below it.
        aj.WriteStartAttributeUnchecked("start-indent");
        aj.WriteStringUnchecked("0pt");
        aj.WriteEndAttributeUnchecked();
        aj.WriteStartAttributeUnchecked("end-indent");
        aj.WriteStringUnchecked("0pt");
        aj.WriteEndAttributeUnchecked();
        // The body's content is never started explicitly. The body's attributes are still open
        // when r runs, and r's first call is a checked WriteStartElement.
        r(ai, intestazionePrescrizione, tipo_impegnativa, is_fascia_c, esenzione);
        // Closes fo:table-body once r has closed its row. q leaves the writer at the same depth at
        // which it found it.
        aj.WriteEndElement();
        }

    /// <summary>
    /// Writes one table row: five fixed empty cells, then whatever s writes, all inside the same
    /// fo:table-row, which r then closes. None of the navigators is read here; they are passed to s
    /// in a different order.
    /// </summary>
    private static void r(XmlQueryRuntime ai, XPathNavigator intestazionePrescrizione, XPathNavigator tipo_impegnativa, XPathNavigator is_fascia_c, XPathNavigator esenzione)
        {
        XmlQueryOutput aj = ai.Output;
        aj.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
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
        // Sets a fixed row height of 0.7cm. Together with p's 1.4cm and 0.5cm column widths, this
        // sizes the row of small boxes.
        aj.WriteStartAttributeUnchecked("height");
        aj.WriteStringUnchecked("0.7cm");
        aj.WriteEndAttributeUnchecked();
        // Ends the row's attribute list so that the cells below can be written with the Unchecked
        // start and end calls.
        aj.StartElementContentUnchecked();
        // First cell, over the 1.4cm column. It has zero padding and no children, and it is closed
        // right after its content starts.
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
        // Top and bottom styles are none, while left and right are solid. This first cell
        // therefore shows only vertical lines. Its top and bottom colour and width values have no
        // visible effect while the style is none.
        aj.WriteStartAttributeUnchecked("border-top-style");
        aj.WriteStringUnchecked("none");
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
        aj.WriteStringUnchecked("none");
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
        // Second cell, over the first 0.5cm column. It differs from the first cell only in that
        // its top and bottom borders are solid, giving a closed 0.5pt black box.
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
        // Third cell. Its attributes are the same as the second cell's: a full solid 0.5pt black
        // border and zero padding.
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
        // Fourth cell, again with the same fully bordered, empty layout as the second and third
        // cells.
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
        // Fifth and last fixed cell, the same as cells two to four. After it, five of p's eight
        // declared columns have a cell in this row.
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
        // s is called while the row is still open, so anything it writes comes after the five
        // cells above and inside this fo:table-row. The navigators are passed in the order
        // esenzione, is_fascia_c, tipo_impegnativa, intestazionePrescrizione.
        s(ai, esenzione, is_fascia_c, tipo_impegnativa, intestazionePrescrizione);
        // Closes fo:table-row after s returns. This holds only if s leaves every element it opens
        // closed.
        aj.WriteEndElement();
        }
    }
