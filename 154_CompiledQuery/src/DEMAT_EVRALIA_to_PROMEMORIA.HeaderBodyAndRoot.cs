/*
 * Writes a fixed XSL-FO header row into the XmlQueryOutput of an XmlQueryRuntime, and walks a
 * source tree, choosing between one template and the built-in rules. WriteHeaderBody opens a
 * table-body and one table-row, then writes a bordered logo cell and a middle barcode cell. It
 * then calls WriteRightBarcodeCell to add a third cell before it closes the row and the body, so
 * that call must stay between those two steps. Each barcode cell reads the first child element of
 * the context node that has a given atomized name, writes its text in the Code 128 font, and adds
 * a starred caption cut from that text with XPath substring. ApplyRootTemplates sends a matching
 * element whose parent is the root to Text_Rtf_Container; for any other node it recurses through
 * children or copies text values.
 */
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_EVRALIA_to_PROMEMORIA {
    
    /// <summary>
    /// Builds the whole header as one streamed sequence of writer calls, with no intermediate tree:
    /// a table-body holding a single row of three cells (logo, left barcode, right barcode), where
    /// context is the node whose child elements supply both barcode values.
    /// </summary>
    private static void WriteHeaderBody(XmlQueryRuntime runtime, XPathNavigator context) {
        // WriteRightBarcodeCell takes the same runtime and writes through runtime.Output too, so
        // its cell lands inside the row this method leaves open.
        XmlQueryOutput output = runtime.Output;
        // Opened with the checked WriteStartElement and closed by the parameterless
        // WriteEndElement at the very end. The namespace declarations must come right after it,
        // before any attribute.
        output.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        // This same set of eight prefix declarations is repeated on the cell that
        // WriteRightBarcodeCell opens; a prefix added or changed here would need the same change
        // there to keep the two elements alike.
        output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // The row is also opened with a checked call; its parameterless WriteEndElement is the
        // first of the two at the end of the method, so the row stays open across the call to
        // WriteRightBarcodeCell.
        output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("height");
        output.WriteStringUnchecked("1.2cm");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // First cell: 0.5pt solid black borders on all four sides, no padding, and content centred
        // vertically.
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
        output.WriteStartAttributeUnchecked("display-align");
        output.WriteStringUnchecked("center");
        output.WriteEndAttributeUnchecked();
        // Ends the attribute list of the first cell. From here on only child content may be
        // written, so a further cell attribute would have to move above this call.
        output.StartElementContentUnchecked();
        // A nested single-column table, with one 7cm column, that holds only the logo image.
        output.WriteStartElementUnchecked("fo", "table", "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStringUnchecked("7cm");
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
        output.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        output.StartElementContentUnchecked();
        // The 10pt left padding is the only padding inside the nested table, and it offsets the
        // logo from the cell border.
        output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("padding-top");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left");
        output.WriteStringUnchecked("10pt");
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
        output.StartElementContentUnchecked();
        // The graphic has fixed 1.4cm height and zero padding. Its src is a relative path written
        // as-is, so where the image is found depends on whatever consumes the FO output.
        output.WriteStartElementUnchecked("fo", "external-graphic", "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartAttributeUnchecked("height");
        output.WriteStringUnchecked("1.4cm");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("src");
        output.WriteStringUnchecked("url(./xslt/img/logo_evralia.gif)");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // external-graphic has no content, so it is closed immediately after its start tag is
        // finished.
        output.WriteEndElementUnchecked("fo", "external-graphic", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Middle cell: borders on top, bottom and left only. The right cell written by
        // WriteRightBarcodeCell has no left border, so neither cell draws a line between them.
        // display-align after puts the content at the bottom of the cell.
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
        output.WriteStringUnchecked("5pt");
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
        output.WriteStartAttributeUnchecked("border-bottom-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-width");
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
        output.WriteStringUnchecked("after");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // Right-aligned, so the barcode sits against the edge this cell shares with the right
        // barcode cell.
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
        // The raw child text below is set in the font named Code 128 at 24pt. No characters are
        // added or transformed here, so whatever form that font needs must already be present in
        // the source value.
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Code 128");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("24pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // A leader of zero length takes no width; it is written as empty content just before the
        // value text.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // barcodeOutput is only another reference to the same writer, so text written through it
        // appends to the open inline.
        XmlQueryOutput barcodeOutput = output;
        ElementContentIterator barcodeIterator = default(ElementContentIterator);
        barcodeIterator.Create(context, runtime.GetAtomizedName(58), runtime.GetAtomizedName(1));
        // Only the first matching child is read, and its Value is its string value (all descendant
        // text). When no child matches, an empty string is written, so the inline is still
        // emitted, only empty.
        barcodeOutput.WriteStringUnchecked(!(barcodeIterator.MoveNext()) ? "" : barcodeIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Second block: a human-readable caption in Helvetica under the barcode, with the same
        // spacing and alignment as the barcode block.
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
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        XmlQueryOutput captionOutput = output;
        // The caption is this prefix, a slice of the value, and a star followed by two spaces.
        string prefix = "*";
        ElementContentIterator captionIterator = default(ElementContentIterator);
        captionIterator.Create(context, runtime.GetAtomizedName(58), runtime.GetAtomizedName(1));
        // XPath substring is 1-based, so start 2 and length 5 take characters 2 to 6. For example,
        // "A123456789" gives "12345" and the caption "*12345*  ". "AB" gives "*B*  ". With no
        // matching child, the slice is empty and the caption is "**  ".
        captionOutput.WriteStringUnchecked((prefix + (XsltFunctions.Substring((!(captionIterator.MoveNext())) ? "" : captionIterator.Current.Value, 2d, 5d) + "*  ")));
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closes only the middle cell; the row and body opened with checked calls are still open.
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Must run while the row is still open, because the cell it writes is the row's third
        // cell.
        WriteRightBarcodeCell(runtime, context);
        output.WriteEndElement();
        output.WriteEndElement();
    }
    
    /// <summary>
    /// Writes the third header cell, which mirrors the middle cell written by WriteHeaderBody. It
    /// reads the child matching atoms 59 and 1 instead of 58 and 1, uses left alignment and 5pt
    /// left padding, has borders on top, bottom and right, and builds its caption from a longer
    /// slice. The caller must have a table-row open, and this method leaves no element open when it
    /// returns.
    /// </summary>
    private static void WriteRightBarcodeCell(XmlQueryRuntime runtime, XPathNavigator context) {
        XmlQueryOutput output = runtime.Output;
        // A checked start that opens a cell directly inside the row left open by the caller, and
        // it is closed by the parameterless WriteEndElement at the end of this method. The
        // namespace declarations are repeated here and must precede the attributes.
        output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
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
        // The 5pt left padding matches the 5pt right padding of the middle cell, so the two
        // barcodes keep the same gap from their shared edge.
        output.WriteStartAttributeUnchecked("padding-left");
        output.WriteStringUnchecked("5pt");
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
        output.WriteStartAttributeUnchecked("border-bottom-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        // A right border but no left border, which is the counterpart of the middle cell's missing
        // right border.
        output.WriteStartAttributeUnchecked("border-right-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        // Bottom alignment matches the middle cell, so both barcodes share a baseline area.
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
        // Left-aligned, so this barcode starts at the shared edge, facing the right-aligned
        // barcode of the middle cell.
        output.WriteStartAttributeUnchecked("text-align");
        output.WriteStringUnchecked("left");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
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
        XmlQueryOutput barcodeOutput = output;
        ElementContentIterator barcodeIterator = default(ElementContentIterator);
        // Atom 59 selects a different child element of context from the middle cell's atom 58;
        // namespace atom 1 is the same.
        barcodeIterator.Create(context, runtime.GetAtomizedName(59), runtime.GetAtomizedName(1));
        // As in the middle cell, only the first match is written, and a missing child gives an
        // empty inline.
        barcodeOutput.WriteStringUnchecked(!(barcodeIterator.MoveNext()) ? "" : barcodeIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        XmlQueryOutput captionOutput = output;
        // This prefix has two leading spaces, where the middle caption has two trailing spaces,
        // and the two captions sit on either side of the shared edge.
        string prefix = "  *";
        ElementContentIterator captionIterator = default(ElementContentIterator);
        captionIterator.Create(context, runtime.GetAtomizedName(59), runtime.GetAtomizedName(1));
        // Start 2 and length 10 take characters 2 to 11. For example, "X1234567890123" gives
        // "1234567890" and the caption "  *1234567890*". A value shorter than 11 characters is cut
        // at its end, and with no matching child the caption is "  **".
        captionOutput.WriteStringUnchecked((prefix + (XsltFunctions.Substring((!(captionIterator.MoveNext())) ? "" : captionIterator.Current.Value, 2d, 10d) + "*")));
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElement();
    }
    
    /// <summary>
    /// Applies templates starting from the given node. Only the document element whose name matches
    /// atoms 45 and 1, with the document root as its parent, gets Text_Rtf_Container. For every
    /// other node, the built-in XSLT template rules apply.
    /// </summary>
    private static void ApplyRootTemplates(XmlQueryRuntime runtime, XPathNavigator context) {
        // A separate navigator variable for the upward parent check below.
        XPathNavigator parent = default(XPathNavigator);
        ContentIterator children = default(ContentIterator);
        XmlQueryOutput output = runtime.Output;
        // 0 selects Text_Rtf_Container; -1 means no template matched and the built-in handling
        // below applies.
        int templateIndex;
        if ((context.NodeType == XPathNodeType.Element)) {
            // Compares the element's name with the atoms at index 45 (local name) and 1
            // (namespace) without building strings.
            if (runtime.IsQNameEqual(context, 45, 1)) {
                parent = SyncToNavigator(parent, context);
                // MoveToParent returns false only at the root, and && then skips the type test.
                // For example, a matching document element has a Root parent and gets 0, while a
                // same-named element nested deeper has an Element parent and gets -1.
                if (parent.MoveToParent() && (parent.NodeType == XPathNodeType.Root)) {
                    templateIndex = 0;
                }
                else {
                    templateIndex = -1;
                }
            }
            else {
                templateIndex = -1;
            }
        }
        else {
            templateIndex = -1;
        }
        if ((templateIndex == 0)) {
            Text_Rtf_Container(runtime, context);
        }
        else {
            // Bit n of the mask stands for the XPathNodeType value n. 508 sets bits 2 to 8, so the
            // test is zero only for Root (0) and Element (1). Those node types write nothing
            // themselves; only their children are processed, each through this same method.
            if (((1 << (int)context.NodeType) & 508) == 0) {
                children.Create(context);
                // Children are visited in document order, and each one is matched again, so a
                // matching document element reached from the root still gets Text_Rtf_Container.
                while (children.MoveNext()) {
                    ApplyRootTemplates(runtime, children.Current);
                }
            }
            else {
                // 395 sets bits 0, 1, 3, 7 and 8 (Root, Element, Namespace, ProcessingInstruction,
                // Comment). Here that leaves Attribute, Text, SignificantWhitespace and Whitespace
                // to have their values written, while namespace, processing-instruction and
                // comment nodes produce no output.
                if (((1 << (int)context.NodeType) & 395) == 0) {
                    // Uses the checked WriteString, because this point can be reached with the
                    // writer in any state left by the caller or by earlier siblings.
                    output.WriteString(context.Value);
                }
            }
        }
    }
}
