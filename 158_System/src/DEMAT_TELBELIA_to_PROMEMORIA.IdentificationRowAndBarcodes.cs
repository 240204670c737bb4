/*
 * Emits XSL-FO markup for a form whose text blocks carry language IT. One method writes a table
 * row of three labelled fields. The other writes two bordered table cells, each showing a barcode
 * over a short line of readable text. Both take the query runtime and a context node, read field
 * values from named child elements of that node, and stream elements, attributes and text straight
 * into the runtime's output writer in document order. Each lookup takes only the first matching
 * child and falls back to an empty string, so missing data gives blank fields rather than an
 * error.
 */
using System.CodeDom.Compiler;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_TELBELIA_to_PROMEMORIA {
    /// <summary>
    /// Writes one fo:table-row holding three identically styled cells. Each cell has a fixed label
    /// inline followed by a value inline. The values come from children of context selected by
    /// atomized names 50, 51 and 52 in namespace 1. The row is written at the caller's current
    /// output position, so the caller has to be inside an element where a table row is allowed.
    /// </summary>
    private static void ad(XmlQueryRuntime runtime, XPathNavigator context) {
        // Every write in this method goes through this one writer. The aliases taken before each
        // value lookup refer to this same object, so element nesting depends only on the order of
        // calls.
        XmlQueryOutput output = runtime.Output;
        // The checked start lets the writer validate this element against its current state, since
        // the caller's open context is unknown here. Everything nested below uses unchecked calls
        // that skip those checks and rely on the exact order written here.
        output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        // Namespace declarations must come after the element start and before
        // StartElementContentUnchecked. Once content has started, no more declarations or
        // attributes can be added to the row.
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
        // The row carries no attributes of its own, so its content starts right after the
        // declarations.
        output.StartElementContentUnchecked();
        // First cell. All three cells repeat the same padding and block settings, so a style
        // change has to be made in each of them to keep the row uniform.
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
        // Padding is zero on every side, so any spacing between the fields has to come from
        // outside this cell.
        output.StartElementContentUnchecked();
        // The block sets the text style for the whole cell: Helvetica at 8pt with language IT. The
        // inlines below restate 8pt and inherit the family.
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
        // A leader with zero length adds no visible width. It is the first child of every inline
        // in both methods.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The fixed label ends in a space so the value in the next inline does not run into it.
        // Label and value are kept in separate inlines.
        output.WriteStringUnchecked("N. IDENTIFICAZIONE PERSONALE: ");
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
        // This alias is the same writer, so the value text lands inside the inline that is
        // currently open.
        XmlQueryOutput personalIdOutput = output;
        // The iterator is a value type. default(...) only gives an empty instance, and Create has
        // to initialise it before MoveNext is called.
        ElementContentIterator personalIdIterator = default(ElementContentIterator);
        // Selects child elements of context whose name is entry 50, in namespace entry 1, of the
        // runtime's atomized name table. The numbers are indexes into that table, not literal
        // names.
        personalIdIterator.Create(context, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
        // Only the first match is used. A single MoveNext either yields it, and its string value
        // (all its descendant text joined) is written, or returns false, and an empty string is
        // written. In the empty case the label stands alone. Later matching children are ignored.
        personalIdOutput.WriteStringUnchecked((personalIdIterator.MoveNext() == false) ? "" : personalIdIterator.Current.Value);
        // Closing order has to mirror opening order: inline, then block, then cell. An unchecked
        // end in the wrong order would produce mismatched markup.
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Second cell, with the same structure and styling as the first.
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
        // Label for the second field. It also ends in a space before the value inline.
        output.WriteStringUnchecked("N. IDENTIFICAZIONE DELLA TESSERA: ");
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
        XmlQueryOutput cardIdOutput = output;
        ElementContentIterator cardIdIterator = default(ElementContentIterator);
        // Same lookup pattern using name entry 51. A missing element gives an empty value, exactly
        // as in the first cell.
        cardIdIterator.Create(context, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
        cardIdOutput.WriteStringUnchecked((cardIdIterator.MoveNext() == false) ? "" : cardIdIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Third cell, again identical in structure.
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
        output.WriteStringUnchecked("STATO ESTERO: ");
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
        XmlQueryOutput countryOutput = output;
        ElementContentIterator countryIterator = default(ElementContentIterator);
        // Name entry 52 supplies the value printed after the "STATO ESTERO: " label.
        countryIterator.Create(context, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
        // As in the other cells, only the first matching child is written, and an absent one
        // writes an empty string.
        countryOutput.WriteStringUnchecked((countryIterator.MoveNext() == false) ? "" : countryIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // The checked end closes the fo:table-row opened by the checked start at the top. Every
        // unchecked start inside has already been matched by this point.
        output.WriteEndElement();
    }
    /// <summary>
    /// Writes two adjacent fo:table-cell elements with no enclosing row, so the caller has to
    /// supply the row. Each cell holds two blocks. The first draws a barcode by setting a child
    /// element's text in the "Code 128" font at 24pt. The second shows a Helvetica slice of that
    /// same value. The left cell reads name entry 53 and the right cell reads entry 54, both in
    /// namespace entry 1. Each block uses its own iterator.
    /// </summary>
    private static void ae(XmlQueryRuntime runtime, XPathNavigator context) {
        // Both cells are written through this single writer, one after the other.
        XmlQueryOutput output = runtime.Output;
        // The left cell is opened with the checked call because it is the first element this
        // method emits at the caller's position.
        output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        // In these cells the attributes follow the namespace declarations directly. Both must
        // precede StartElementContentUnchecked, because nothing can be added to the cell's start
        // tag after content starts.
        output.WriteStartAttributeUnchecked("padding-top");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // Right padding of 5pt keeps the left barcode off the inner edge. The right cell mirrors
        // this with 5pt of left padding.
        output.WriteStartAttributeUnchecked("padding-right");
        output.WriteStringUnchecked("5pt");
        output.WriteEndAttributeUnchecked();
        // This cell has borders on the top, bottom and left only. The right cell draws top, bottom
        // and right. Together the two cells form one box with no line between them.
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
        // display-align after pushes the blocks to the bottom of the cell. If one cell is taller,
        // the other cell's content still sits at the bottom.
        output.WriteStartAttributeUnchecked("display-align");
        output.WriteStringUnchecked("after");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // Barcode block. Right alignment places the barcode against the inner edge, next to the
        // right cell's left-aligned barcode.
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
        // Only this inline switches to the barcode font and size. The 11pt set on the block does
        // not apply to it.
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
        XmlQueryOutput firstBarcodeOutput = output;
        ElementContentIterator firstBarcodeIterator = default(ElementContentIterator);
        firstBarcodeIterator.Create(context, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
        // The raw value is written with no encoding step, so the font alone turns its characters
        // into bars. An absent element writes an empty string, and no barcode appears.
        firstBarcodeOutput.WriteStringUnchecked((firstBarcodeIterator.MoveNext() == false) ? "" : firstBarcodeIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Text block under the barcode. It uses the same block settings as the barcode block,
        // including right alignment.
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
        // Only the family is set here, so the block's 11pt size applies to the text.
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
        XmlQueryOutput firstTextOutput = output;
        ElementContentIterator firstTextIterator = default(ElementContentIterator);
        // A fresh iterator re-reads name entry 53 because the earlier one served the barcode
        // block. Both see the same first matching child.
        firstTextIterator.Create(context, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
        // XPath substring counts from 1. Start 2 with length 5 takes characters 2 through 6, so a
        // value like "*ABCDEFG*" prints as "ABCDE". Shorter input yields fewer characters, and an
        // empty value yields an empty string. Two spaces are appended; with right alignment they
        // sit at the inner edge of the cell.
        firstTextOutput.WriteStringUnchecked(XsltFunctions.Substring((firstTextIterator.MoveNext() == false) ? "" : firstTextIterator.Current.Value, 2, 5) + "  ");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // The checked end closes the left cell. The right cell that follows is again opened with a
        // checked start.
        output.WriteEndElement();
        // Right cell. It mirrors the left one: the border moves to the right side and the inner
        // padding moves to the left.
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
        // Right border instead of left, completing the outer box begun by the left cell.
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
        // Left alignment places this cell's content against the inner edge, facing the left cell's
        // right-aligned content.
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
        XmlQueryOutput secondBarcodeOutput = output;
        ElementContentIterator secondBarcodeIterator = default(ElementContentIterator);
        // Name entry 54 supplies this barcode. It is read independently of entry 53, so either
        // cell can be blank while the other is filled.
        secondBarcodeIterator.Create(context, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
        secondBarcodeOutput.WriteStringUnchecked((secondBarcodeIterator.MoveNext() == false) ? "" : secondBarcodeIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Text block under the second barcode, left-aligned like the barcode above it.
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
        XmlQueryOutput secondTextOutput = output;
        // Here the two spaces go before the slice, on the inner side of left-aligned text. This
        // matches the trailing spaces in the left cell's text line.
        string padding = "  ";
        ElementContentIterator secondTextIterator = default(ElementContentIterator);
        secondTextIterator.Create(context, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
        // Start 2 with length 10 takes characters 2 through 11, so a value like "X0123456789Y"
        // prints as "  0123456789". An empty or missing value yields just the two spaces.
        secondTextOutput.WriteStringUnchecked(padding + XsltFunctions.Substring((secondTextIterator.MoveNext() == false) ? "" : secondTextIterator.Current.Value, 2, 10));
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closes the right cell. The method leaves the output at the same depth it started from,
        // ready for the caller's next sibling or end tag.
        output.WriteEndElement();
    }
}
