/*
 * Writes a fixed XSL-FO table-body holding one table row of seven empty bordered cells, with no
 * data read from the input document. Execute_7_innerTable opens the body and the row, writes five
 * cells itself, then calls Execute_8_esenzioneBloccoCell for the last two cells before closing the
 * row and the body. Both methods write through the shared XmlQueryOutput taken from the runtime,
 * so the sequence of start, attribute, content and end calls across the two methods must stay
 * balanced. Each cell carries the same sixteen padding and border attributes; only the first cell
 * differs, by having no top or bottom border.
 */
using System.Xml.XPath;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;


public static partial class DEMAT_TELBELIA_to_PROMEMORIA
{
    /// <summary>
    /// Neither parameter is used to pick values: every element, attribute and string written here
    /// is a literal. __root is passed only so it can be handed on to Execute_8_esenzioneBloccoCell,
    /// which also ignores it. The caller must have the writer positioned where a table-body is
    /// allowed, since this method opens and closes the body itself.
    /// </summary>
    private static void Execute_7_innerTable(XmlQueryRuntime __rt, System.Xml.XPath.XPathNavigator __root)
    {
        // The output writer is read once from the runtime and shared with
        // Execute_8_esenzioneBloccoCell, which reads the same __rt.Output. That is how both
        // methods add cells to the same row.
        XmlQueryOutput __output = __rt.Output;
        // The checked WriteStartElement is used for the body and the row, not the Unchecked form
        // used for the cells. No explicit StartElementContentUnchecked call follows the body's
        // attributes; the next element start on the row is also a checked call.
        __output.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        // Ten prefixes are declared on the table-body: st1, svg, rx, o, v, wx, aml, w10, dt and w.
        // None is used by an element or attribute in this method; every element written is in the
        // fo namespace. The Unchecked form adds each declaration as given, so the list must not
        // repeat a prefix.
        __output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        __output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        __output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        __output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        __output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        __output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        __output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        __output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        __output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        __output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        // The start-indent and end-indent of 0pt must be written as attributes before any child
        // element starts. Once the row element begins, the body can no longer take attributes.
        __output.WriteStartAttributeUnchecked("start-indent");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("end-indent");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        // A single row is written, and the method has no loop. Every call to this method produces
        // exactly one row of seven cells.
        __output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        // The row height is a fixed 0.7cm, about 19.84pt (0.7 / 2.54 × 72). It is written before
        // StartElementContentUnchecked below, because attributes are only accepted while the
        // element's start tag is still open.
        __output.WriteStartAttributeUnchecked("height");
        __output.WriteStringUnchecked("0.7cm");
        __output.WriteEndAttributeUnchecked();
        // This ends the row's attribute section, so the cells that follow become content of the
        // row. The cells are then written with Unchecked calls, which do no state checks of their
        // own. Adding a row attribute after this point would therefore break the output rather
        // than raise a clear error.
        __output.StartElementContentUnchecked();
        // First of the five cells written here. It is the only cell whose top and bottom border
        // style is none, so it draws just left and right rules. It has padding 0 on all four
        // sides.
        __output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // The four padding values of 0pt mean the cell's inner area matches its border box.
        // Anything later placed in the cell would touch the borders.
        __output.WriteStartAttributeUnchecked("padding-top");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-left");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-bottom");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-right");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        // With border-top-style none, the top border is not drawn. In XSL-FO, as in CSS, a style
        // of none makes the computed width zero, so the colour and 0.5pt width written next have
        // no visible effect. Changing the style to solid would make them apply.
        __output.WriteStartAttributeUnchecked("border-top-style");
        __output.WriteStringUnchecked("none");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        // Left and right borders of this cell are solid black 0.5pt. Each cell in the row draws
        // its own left and right edges, so neighbouring cells both set a border on the edge they
        // share.
        __output.WriteStartAttributeUnchecked("border-left-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        // Bottom border style none, like the top, leaves only vertical lines for this cell. Its
        // black and 0.5pt values are again inert while the style stays none.
        __output.WriteStartAttributeUnchecked("border-bottom-style");
        __output.WriteStringUnchecked("none");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        // Opens and then at once closes content with no child written, so the cell is emitted
        // empty. Text or a block for this cell would go between this call and the
        // WriteEndElementUnchecked below.
        __output.StartElementContentUnchecked();
        // The Unchecked end call must name the same prefix, local name and namespace as the
        // matching start. The writer does not verify the pairing, so a mismatch here would produce
        // unbalanced output.
        __output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Second cell, and the first fully boxed one: all four sides are solid black 0.5pt. Cells
        // two to five below repeat exactly this attribute set. Each of them has 16 attributes:
        // four paddings plus style, colour and width for each of the four sides.
        __output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        __output.WriteStartAttributeUnchecked("padding-top");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-left");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-bottom");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-right");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        // Top border is solid here, unlike the first cell. From this cell on, the row shows a
        // complete grid box around each cell.
        __output.WriteStartAttributeUnchecked("border-top-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        // The empty content section again leaves this cell without children. The same order is
        // used for every cell: start element, sixteen attributes, start content, end element.
        __output.StartElementContentUnchecked();
        // Closes the second cell. The row element stays open, so the next start call adds a
        // sibling cell in the same row.
        __output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Third cell, with the same padding and all-solid border values as the second cell.
        // Changing a border here affects only this column, since each cell has its own copy of the
        // attributes.
        __output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        __output.WriteStartAttributeUnchecked("padding-top");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-left");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-bottom");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-right");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.StartElementContentUnchecked();
        __output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Fourth cell, again with the all-solid 0.5pt black border set and zero padding. No value
        // in it depends on the input.
        __output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        __output.WriteStartAttributeUnchecked("padding-top");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-left");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-bottom");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-right");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.StartElementContentUnchecked();
        __output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Fifth and last cell written by this method. The two remaining cells of the row come from
        // Execute_8_esenzioneBloccoCell.
        __output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        __output.WriteStartAttributeUnchecked("padding-top");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-left");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-bottom");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-right");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        // Like the cells before it, this one is closed with no content. After its end call the
        // writer sits inside the still-open row, which is what Execute_8_esenzioneBloccoCell
        // relies on.
        __output.StartElementContentUnchecked();
        // Closes the fifth cell. The row is left open on purpose, so the next call can still
        // append cells to it.
        __output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Must run after the fifth cell is closed and before the two WriteEndElement calls below.
        // Moved after them, its two cells would be written outside the row and the body. Moved
        // earlier, they would land between the cells above, or inside one of them if a cell was
        // still open.
        Execute_8_esenzioneBloccoCell(__rt, __root);
        // Closes the table-row. The checked end call finds the open element itself, so no name is
        // passed.
        __output.WriteEndElement();
        // Closes the table-body opened at the top of this method, which returns the writer to the
        // depth it had on entry.
        __output.WriteEndElement();
    }

    /// <summary>
    /// Writes two more empty table-cells into whatever element is open on the shared output, here
    /// the row left open by Execute_7_innerTable. It opens no row of its own, so calling it where
    /// cells are not expected would place them in the wrong parent. The navigator argument is not
    /// read.
    /// </summary>
    private static void Execute_8_esenzioneBloccoCell(XmlQueryRuntime __rt, System.Xml.XPath.XPathNavigator __root)
    {
        // Reads the same runtime output that the caller writes to. That shared writer is how these
        // cells end up as siblings of the five cells already in the row.
        XmlQueryOutput __output = __rt.Output;
        // Unlike the cells in the caller, these two are started with the checked WriteStartElement
        // and closed with the checked WriteEndElement. The end call needs no name and no explicit
        // content step.
        __output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // The same ten prefix declarations written on the table-body are written again on this
        // cell. Any of them changed on the body should be matched here and on the second cell, so
        // the lists stay alike.
        __output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        __output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        __output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        __output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        __output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        __output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        __output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        __output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        __output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        __output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        // The padding and border values match the fully boxed cells in the caller: zero padding
        // and solid black 0.5pt on all four sides.
        __output.WriteStartAttributeUnchecked("padding-top");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-left");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-bottom");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-right");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        // All four border styles are solid here. These last two cells therefore look like the
        // second to fifth cells, and unlike the first cell.
        __output.WriteStartAttributeUnchecked("border-top-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        // Ends the cell with no content written, giving an empty cell. Only attributes and
        // namespace declarations were added, which are all allowed before the end tag.
        __output.WriteEndElement();
        // Second cell written by this method and seventh and last in the row. Its declarations and
        // attributes are identical to the previous cell's.
        __output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // The ten declarations are repeated once more for this cell, in the same order as on the
        // previous cell and the table-body.
        __output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        __output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        __output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        __output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        __output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        __output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        __output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        __output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        __output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        __output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        __output.WriteStartAttributeUnchecked("padding-top");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-left");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-bottom");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("padding-right");
        __output.WriteStringUnchecked("0pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-top-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-left-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-bottom-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-style");
        __output.WriteStringUnchecked("solid");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-color");
        __output.WriteStringUnchecked("black");
        __output.WriteEndAttributeUnchecked();
        __output.WriteStartAttributeUnchecked("border-right-width");
        __output.WriteStringUnchecked("0.5pt");
        __output.WriteEndAttributeUnchecked();
        // Closes the seventh cell and leaves the row open. Execute_7_innerTable then closes the
        // row and the body after this method returns.
        __output.WriteEndElement();
    }
}
