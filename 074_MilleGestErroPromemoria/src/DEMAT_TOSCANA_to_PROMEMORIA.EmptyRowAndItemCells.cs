/*
 * Produces XSL-FO table markup through the XmlQueryOutput held by the XmlQueryRuntime passed in. t
 * writes a complete fo:table-row of a caller-given height holding three empty bordered cells. u
 * writes two bordered cells whose text comes from child elements of a context node, the second
 * cell stacking two lines. Both write strictly in sequence to the runtime's single output, so each
 * element's namespace declarations and attributes must be written before
 * StartElementContentUnchecked, and every start call needs its matching end call before the next
 * sibling begins; u writes cells only and relies on its caller to have a row open around them.
 */
using System.CodeDom.Compiler;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using msxsl = System.Xml.Xsl.Runtime.XsltFunctions;

public static partial class DEMAT_TOSCANA_to_PROMEMORIA
{
    /// <summary>
    /// Writes one blank table row: the row takes its height from height_empty_row, and its three
    /// cells carry padding and 0.5pt black borders but no text, so the row reserves a bordered band
    /// of fixed height in the table.
    /// </summary>
    private static void t(XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator height_empty_row, System.Xml.XPath.XPathNavigator num_righe, System.Xml.XPath.XPathNavigator num_prescrizioni, System.Xml.XPath.XPathNavigator tipo_ricetta_MW, System.Xml.XPath.XPathNavigator is_fascia_c, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator altezza_fustella, System.Xml.XPath.XPathNavigator esenzione, System.Xml.XPath.XPathNavigator intestazionePrescrizione)
    {
        // Every write below goes to this one writer at its current position, so the statement
        // order is the document order; moving a write changes where, or whether, it lands in the
        // output.
        XmlQueryOutput output = runtime.Output;
        // The checked overload opens the row and is paired with the checked WriteEndElement at the
        // end of the method; the Unchecked calls in between assume this sequence is already well
        // formed.
        output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        // The ten prefix declarations are attached to the row element itself, so the emitted row
        // carries them wherever it lands; like attributes, they are only accepted before
        // StartElementContentUnchecked is called.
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
        // The navigator's string value is written verbatim with no unit added, so the caller must
        // supply a complete length: a value of "12pt" yields height="12pt", and an empty value
        // yields an empty height attribute.
        output.WriteStartAttributeUnchecked("height");
        output.WriteStringUnchecked(height_empty_row.Value);
        output.WriteEndAttributeUnchecked();
        // Ends the attribute and namespace phase of the row; from here on only child elements may
        // be written, and any further attribute write for the row would be out of sequence.
        output.StartElementContentUnchecked();
        // First cell: padding of 0pt top and bottom and 5.4pt left and right, plus solid 0.5pt
        // black borders on all four sides; unlike the other two cells it sets no display-align,
        // which makes no visible difference while the cell stays empty.
        output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("padding-top");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left");
        output.WriteStringUnchecked("5.4pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right");
        output.WriteStringUnchecked("5.4pt");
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
        output.WriteStartAttributeUnchecked("border-top-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-width");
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
        // The content phase is opened and closed straight away, so the cell has no child block and
        // shows only its borders and padding.
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Second cell: the same padding and borders as the first, written in a different attribute
        // order, plus display-align="center"; attribute order does not change the resulting cell.
        output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("padding-top");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left");
        output.WriteStringUnchecked("5.4pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right");
        output.WriteStringUnchecked("5.4pt");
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
        output.WriteStartAttributeUnchecked("border-right-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("display-align");
        output.WriteStringUnchecked("center");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // Closes the second cell, still empty; the row stays open so the third cell becomes its
        // sibling.
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Third cell: the same attribute set as the second, starting with the right border;
        // keeping its styling identical to the second cell keeps their borders matching when the
        // row is rendered.
        output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("padding-top");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left");
        output.WriteStringUnchecked("5.4pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right");
        output.WriteStringUnchecked("5.4pt");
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
        output.WriteStartAttributeUnchecked("border-bottom-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-width");
        output.WriteStringUnchecked("0.5pt");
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
        output.WriteStartAttributeUnchecked("display-align");
        output.WriteStringUnchecked("center");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // Closes the third and last cell; all three cells must be closed before the row end below,
        // or the row end would not match its start.
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Closes the row opened by the checked WriteStartElement at the top, leaving the writer
        // back where it was before the method ran.
        output.WriteEndElement();
    }

    /// <summary>
    /// Writes two table cells for the node in context. The first shows the first child element
    /// matching atomized name 19; the second holds two stacked blocks, one with text built from
    /// names 34 to 37 and one with the first child matching name 38. The row around the cells is
    /// left to the caller.
    /// </summary>
    private static void u(XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator codicePrestazione, System.Xml.XPath.XPathNavigator codiceGruppoEquival, System.Xml.XPath.XPathNavigator height_empty_row, System.Xml.XPath.XPathNavigator num_righe, System.Xml.XPath.XPathNavigator num_prescrizioni, System.Xml.XPath.XPathNavigator tipo_ricetta_MW, System.Xml.XPath.XPathNavigator is_fascia_c, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator altezza_fustella, System.Xml.XPath.XPathNavigator esenzione, System.Xml.XPath.XPathNavigator intestazionePrescrizione)
    {
        // Each lookup gets its own ElementContentIterator struct, default-initialised here and set
        // up by Create just before its first use; reusing one iterator for two lookups would
        // require calling Create again to restart it.
        ElementContentIterator firstCellIterator = default(ElementContentIterator), checkIterator = default(ElementContentIterator), firstPartIterator = default(ElementContentIterator), secondPartIterator = default(ElementContentIterator), thirdPartIterator = default(ElementContentIterator), emptyValueIterator = default(ElementContentIterator), placeholderIterator = default(ElementContentIterator), fallbackIterator = default(ElementContentIterator), lastCellIterator = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;
        // The checked overload opens the first cell, paired with the checked WriteEndElement after
        // its block; the same ten prefix declarations as in t are repeated on each cell u writes.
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
        // The cell styling matches t's bordered cells with display-align="center", so these cells
        // line up visually with a blank row written by t.
        output.WriteStartAttributeUnchecked("padding-top");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left");
        output.WriteStringUnchecked("5.4pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right");
        output.WriteStringUnchecked("5.4pt");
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
        output.WriteStartAttributeUnchecked("border-right-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("display-align");
        output.WriteStringUnchecked("center");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // Each block is centered 9pt text marked as language IT with no space kept after it; the
        // inline and leader below follow the same pattern in all three blocks of this method.
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("line-height");
        // A unitless line-height is a factor applied to the font size: 9pt × 1.31905 gives about
        // 11.87pt per line, and the same literal string is used in every block here.
        output.WriteStringUnchecked("1.3190500000000002");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("9pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("text-align");
        output.WriteStringUnchecked("center");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The inline repeats the block's 9pt font size, so the text inside it keeps that size even
        // if the block's font-size is changed.
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // A leader of zero length takes up no width; it is written ahead of the text in every
        // block of this method.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // An alias of the same writer, not a separate buffer; writing through it appends at the
        // same position as output.
        XmlQueryOutput firstCellOutput = output;
        // Walks the element children of context whose local name and namespace are the atomized
        // names at indexes 19 and 1; only the first match is read.
        firstCellIterator.Create(context, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
        // With no matching child the empty string is written, so the cell still gets its block,
        // inline and leader and is simply blank.
        firstCellOutput.WriteStringUnchecked(!firstCellIterator.MoveNext() ? "" : firstCellIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closes the first cell with the checked call that pairs with its checked opening; the
        // second cell then starts as a sibling under the caller's row.
        output.WriteEndElement();
        // The second cell repeats the first cell's namespace declarations and styling but holds
        // two blocks, each written in the same block, inline and leader shape as before.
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
        output.WriteStringUnchecked("5.4pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right");
        output.WriteStringUnchecked("5.4pt");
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
        output.WriteStartAttributeUnchecked("border-bottom-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-width");
        output.WriteStringUnchecked("0.5pt");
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
        output.WriteStartAttributeUnchecked("display-align");
        output.WriteStringUnchecked("center");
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
        output.WriteStringUnchecked("9pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("text-align");
        output.WriteStringUnchecked("center");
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
        // Another alias of the same writer, used for the composed text of the second cell's upper
        // block.
        XmlQueryOutput middleCellOutput = output;
        // The check reads the first child matching atomized name 34; that child's value decides
        // between the composed text and the fallback branch.
        checkIterator.Create(context, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
        string cellText;
        // The value is whitespace-normalised before its length is tested, so a child holding only
        // spaces counts as empty: "   " normalises to "" with length 0 and sends control to the
        // else branch.
        if (msxsl.NormalizeSpace(!checkIterator.MoveNext() ? "" : checkIterator.Current.Value).Length > 0)
        {
            // A fresh iterator reads the same child again, this time without normalising, so any
            // leading, trailing or internal runs of spaces in its value reach the output
            // unchanged.
            firstPartIterator.Create(context, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
            string firstPart = !firstPartIterator.MoveNext() ? "" : firstPartIterator.Current.Value;
            // The single space goes only between the first and second parts; the third part is
            // appended with no separator.
            string separator = " ";
            secondPartIterator.Create(context, runtime.GetAtomizedName(35), runtime.GetAtomizedName(1));
            string secondPart = !secondPartIterator.MoveNext() ? "" : secondPartIterator.Current.Value;
            thirdPartIterator.Create(context, runtime.GetAtomizedName(36), runtime.GetAtomizedName(1));
            // Example: values "A", "B" and "C" give "A BC"; if the name-35 child is missing the
            // result is "A " followed by the third part, and a missing name-36 child adds nothing.
            cellText = firstPart + separator + secondPart + (!thirdPartIterator.MoveNext() ? "" : thirdPartIterator.Current.Value);
        }
        else
        {
            // Scans every child matching atomized name 37, not only the first, stopping at the
            // first one whose value is exactly empty.
            emptyValueIterator.Create(context, runtime.GetAtomizedName(37), runtime.GetAtomizedName(1));
            bool missingValue = false;
            while (emptyValueIterator.MoveNext())
            {
                // The comparison is exact: an element with no text matches, but one holding only
                // whitespace does not.
                if (string.Equals(emptyValueIterator.Current.Value, ""))
                {
                    missingValue = true;
                    break;
                }
            }
            // The second scan runs only when the first found no empty value, and looks for a child
            // whose value is exactly the literal XXX, case-sensitive and untrimmed.
            if (!missingValue)
            {
                placeholderIterator.Create(context, runtime.GetAtomizedName(37), runtime.GetAtomizedName(1));
                while (placeholderIterator.MoveNext())
                {
                    if (string.Equals(placeholderIterator.Current.Value, "XXX"))
                    {
                        missingValue = true;
                        break;
                    }
                }
            }
            // Either an empty child or an XXX child makes the whole text "---"; example: children
            // valued "5" and "" give "---" even though the first child has a value.
            if (missingValue)
            {
                // The dashes replace the whole text, so none of the name-37 values appear once any
                // single one matches.
                cellText = "---";
            }
            else
            {
                // When neither scan matched, the first name-37 child's value is used: children "5"
                // and "7" give "5". With no name-37 child at all, neither loop sets the flag and
                // this lookup yields "", so the block is blank rather than "---".
                fallbackIterator.Create(context, runtime.GetAtomizedName(37), runtime.GetAtomizedName(1));
                cellText = !fallbackIterator.MoveNext() ? "" : fallbackIterator.Current.Value;
            }
        }
        // cellText is assigned on every path through the if/else above, so exactly one string is
        // written after the leader.
        middleCellOutput.WriteStringUnchecked(cellText);
        // Only the inline and the block are closed here; the second cell stays open so a second
        // block can be stacked beneath the first inside the same cell.
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // The lower block uses the same attributes as the upper one, so both lines share font,
        // size, spacing and centering.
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
        output.WriteStringUnchecked("9pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("text-align");
        output.WriteStringUnchecked("center");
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
        // A third alias of the same writer; despite the iterator's name, this text goes into the
        // second cell's lower block, not into a third cell.
        XmlQueryOutput lastCellOutput = output;
        // Reads only the first child matching atomized name 38; when there is none the lower block
        // gets the empty string and stays blank below the upper line.
        lastCellIterator.Create(context, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
        lastCellOutput.WriteStringUnchecked(!lastCellIterator.MoveNext() ? "" : lastCellIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // The checked WriteEndElement closes the second cell, pairing with its checked opening;
        // any enclosing row remains for the caller to close.
        output.WriteEndElement();
    }
}
