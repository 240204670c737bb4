/*
 * Builds XSL-FO table markup for an Italian address row and a barcode cell, and walks a node tree,
 * writing everything straight to the runtime's XmlQueryOutput. ae writes a table-body holding one
 * table-row with four label/value cells (INDIRIZZO, CITTA', PROV, CAP), then calls af to add a
 * fifth, centred value cell before closing the row and body. ag writes a separate cell that shows
 * one child element's text twice: once in a Code 128 font and once in Helvetica as a short
 * excerpt. ah walks nodes: an element with one particular name sitting directly under the document
 * root goes to b, the root and other elements recurse into their children, and text-like nodes are
 * copied as strings. The methods share only the runtime's output writer, so each fragment lands
 * wherever that writer is positioned when the method is called.
 */
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_LANVEDOR_to_PROMEMORIA {
    /// <summary>
    /// Emits one fo:table-body holding a single fo:table-row for the context node. Each of the four
    /// cells has the same shape: a plain 8pt Helvetica label block followed by a bold 8pt value
    /// block. The value is the string value of the first child element with the cell's name, or an
    /// empty string when no such child exists, so a missing field still produces an empty bold
    /// block and the column layout stays intact.
    /// </summary>
    private static void ae(XmlQueryRuntime runtime, XPathNavigator context) {
        XmlQueryOutput output = runtime.Output;
        // The body is opened with the checked WriteStartElement, so the output writer validates
        // this first element; the nested elements after it use the unchecked writers and rely on
        // the fixed call order below.
        output.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        // These declarations put the listed prefixes in scope on the table-body, so the row and
        // cells nested inside it inherit them without declaring them again.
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
        // Attributes of an element must all be written before StartElementContentUnchecked is
        // called, because once content begins nothing more can be attached to that element; each
        // block below keeps this attribute-then-content order.
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // The row is closed by the second-to-last WriteEndElement at the end of the method, after
        // af has added its cell, so the row holds five cells in total.
        output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        output.StartElementContentUnchecked();
        // All four label cells set their padding on every side to zero, so spacing between columns
        // comes only from the table and block settings.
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
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The label is fixed text; only the bold block that follows depends on the input.
        output.WriteStringUnchecked("INDIRIZZO:");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-weight");
        output.WriteStringUnchecked("bold");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The child element is looked up through the runtime's atomized name table (local name
        // index 49 in namespace index 1), which lets the iterator match names by reference rather
        // than by string comparison.
        XmlQueryOutput addressOutput = output;
        ElementContentIterator addressIterator = default(ElementContentIterator);
        addressIterator.Create(context, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
        // Only the first matching child is used: if MoveNext returns false the empty string is
        // written, and any later siblings with the same name are ignored. XPathNavigator.Value on
        // an element joins all its descendant text, so nested markup inside the field is flattened
        // to plain text.
        addressOutput.WriteStringUnchecked(!addressIterator.MoveNext() ? "" : addressIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closing the cell here before opening the next one keeps the cells as siblings inside the
        // row rather than nesting them.
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The apostrophe is escaped in the literal, so the label reads CITTA' with a trailing
        // colon.
        output.WriteStringUnchecked("CITTA\':");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-weight");
        output.WriteStringUnchecked("bold");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        XmlQueryOutput cityOutput = output;
        ElementContentIterator cityIterator = default(ElementContentIterator);
        // Same first-child-or-empty lookup as the address cell, but for the element at atomized
        // name index 50.
        cityIterator.Create(context, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
        cityOutput.WriteStringUnchecked(!cityIterator.MoveNext() ? "" : cityIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // Third cell: same label/value layout, filled from the element at name index 51.
        output.WriteStringUnchecked("PROV:");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-weight");
        output.WriteStringUnchecked("bold");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        XmlQueryOutput provinceOutput = output;
        ElementContentIterator provinceIterator = default(ElementContentIterator);
        // A missing province element yields an empty string, not an exception, so the cell is
        // still emitted.
        provinceIterator.Create(context, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
        provinceOutput.WriteStringUnchecked(!provinceIterator.MoveNext() ? "" : provinceIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // Fourth cell: same layout, filled from the element at name index 52.
        output.WriteStringUnchecked("CAP:");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-weight");
        output.WriteStringUnchecked("bold");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        XmlQueryOutput postalCodeOutput = output;
        ElementContentIterator postalCodeIterator = default(ElementContentIterator);
        // As with the other fields, the value is written as text; it is not parsed or checked, so
        // leading zeros or letters pass through unchanged.
        postalCodeIterator.Create(context, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
        postalCodeOutput.WriteStringUnchecked(!postalCodeIterator.MoveNext() ? "" : postalCodeIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // af writes its own complete fo:table-cell, so it must be called while the row is still
        // open, after the fourth cell has closed and before the row's end tag.
        af(runtime, context);
        // The first WriteEndElement closes the table-row and the second closes the table-body;
        // removing either would leave the surrounding FO document unbalanced.
        output.WriteEndElement();
        output.WriteEndElement();
    }

    /// <summary>
    /// Writes a single fo:table-cell containing one centred 8pt Helvetica block whose text comes
    /// from the first child element at name index 53, or an empty string if there is none. It
    /// produces only the cell, so the caller must already have a table-row open, as ae has when it
    /// calls this method.
    /// </summary>
    private static void af(XmlQueryRuntime runtime, XPathNavigator context) {
        XmlQueryOutput output = runtime.Output;
        // Opened with the checked writer and given its own namespace declarations, so the cell
        // carries the same prefix set as the body from ae even when written elsewhere.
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
        output.StartElementContentUnchecked();
        // Unlike the label blocks in ae, this block keeps its zero space-after with conditionality
        // retain and centres its text.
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
        output.WriteStartAttributeUnchecked("text-align");
        output.WriteStringUnchecked("center");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The inline raises the text to 8.5pt inside an 8pt block, so only the value runs at the
        // larger size.
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8.5pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // A leader of length 0pt is placed before the value; with zero length it adds no visible
        // width to the line.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        XmlQueryOutput valueOutput = output;
        ElementContentIterator valueIterator = default(ElementContentIterator);
        // The value is looked up as in ae: the first child element with this name, else an empty
        // string.
        valueIterator.Create(context, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
        valueOutput.WriteStringUnchecked(!valueIterator.MoveNext() ? "" : valueIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closes the table-cell opened at the start of the method; the inline and block were
        // already closed with their explicit names.
        output.WriteEndElement();
    }

    /// <summary>
    /// Writes a standalone fo:table-cell with solid 0.5pt black borders on top, bottom and right
    /// (none on the left), 5pt left padding and bottom-aligned content. It prints the same child
    /// element (name index 54) twice: first in full in a 24pt Code 128 font, then in an 11pt
    /// Helvetica line showing two spaces followed by part of that same text. The method is not
    /// called from the other methods shown, and like af it only writes a cell, so a table-row must
    /// already be open.
    /// </summary>
    private static void ag(XmlQueryRuntime runtime, XPathNavigator context) {
        XmlQueryOutput output = runtime.Output;
        // This cell declares eight prefixes instead of the ten used by ae and af; st1 and svg are
        // not declared here.
        output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        // Only the left padding is non-zero, giving a 5pt gap between the missing left border and
        // the content.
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
        // Because no left border is set, placing this cell next to another bordered cell gives a
        // continuous frame only if that neighbour draws the shared edge.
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
        output.WriteStartAttributeUnchecked("border-right-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        // display-align after pushes both blocks to the bottom of the cell when the row is taller
        // than its content.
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
        // The enclosing block is set to 11pt; the 24pt size on the inline below overrides it for
        // the barcode text only.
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
        // The text inside this inline is rendered with the Code 128 font family, so whether it
        // appears as bars depends on that font being available to the FO renderer.
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Code 128");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("24pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // Same zero-length leader as in af, written before the text.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        XmlQueryOutput barcodeOutput = output;
        ElementContentIterator barcodeIterator = default(ElementContentIterator);
        // The full string value of the first matching child, or an empty string, is written
        // unchanged in the barcode font.
        barcodeIterator.Create(context, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
        barcodeOutput.WriteStringUnchecked(!barcodeIterator.MoveNext() ? "" : barcodeIterator.Current.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Second block: the same element again, this time in Helvetica as readable text.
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
        // Only font-family is set on this inline, so it takes its 11pt size from the block around
        // it.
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
        XmlQueryOutput codeOutput = output;
        // The two-space prefix is added as literal text before the excerpt, so it appears even
        // when the element is missing.
        string prefix = "  ";
        ElementContentIterator codeIterator = default(ElementContentIterator);
        codeIterator.Create(context, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
        // XsltFunctions.Substring follows XPath rules: positions are one-based, so this takes up
        // to ten characters starting at the second one. For "ABCDEFGHIJKLMN" it yields
        // "BCDEFGHIJK" and the line reads "  BCDEFGHIJK"; for "AB" it yields "B"; for a missing
        // element it yields "" and only the two spaces are written. The lookup runs a second time
        // with a fresh iterator because the first iterator was already used for the barcode text.
        codeOutput.WriteStringUnchecked(prefix + XsltFunctions.Substring(!codeIterator.MoveNext() ? "" : codeIterator.Current.Value, 2, 10));
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closes the table-cell opened with the checked writer at the start of the method.
        output.WriteEndElement();
    }

    /// <summary>
    /// Processes one node and, through recursion, its whole subtree. An element whose name matches
    /// atomized name index 55 in namespace index 1 and whose parent is the document root is passed
    /// to b. Every other node falls through to a default rule chosen by its XPathNodeType: the root
    /// and elements visit their children, attributes, text and whitespace are copied as text, and
    /// namespace, processing-instruction and comment nodes produce nothing.
    /// </summary>
    private static void ah(XmlQueryRuntime runtime, XPathNavigator context) {
        XmlQueryOutput output = runtime.Output;
        int match;
        // match starts as -1 for every case except a name match whose parent is the root, which
        // sets it to 0; only 0 selects the b branch below.
        if (context.NodeType == XPathNodeType.Element) {
            if (runtime.IsQNameEqual(context, 55, 1)) {
                XPathNavigator parent = default(XPathNavigator);
                // A separate navigator is used so that MoveToParent does not move context, which
                // is still needed afterwards for b or for walking the children.
                parent = SyncToNavigator(parent, context);
                // The root check limits the match to the top-level element; the same element name
                // nested deeper is not sent to b but is walked by the default rule instead.
                if (parent.MoveToParent() && parent.NodeType == XPathNodeType.Root) {
                    match = 0;
                } else {
                    match = -1;
                }
            } else {
                match = -1;
            }
        } else {
            match = -1;
        }
        // When the element matches, its children are not visited here; anything below it is
        // handled only by whatever b does.
        if (match == 0) {
            b(runtime, context);
        } else {
            // Each XPathNodeType value is turned into one bit (1 << type) and tested against a
            // mask. 508 has bits 2 through 8 set (Attribute, Namespace, Text,
            // SignificantWhitespace, Whitespace, ProcessingInstruction, Comment), so the result is
            // zero only for Root (0) and Element (1). For an element, 1 << 1 = 2 and 2 & 508 = 0,
            // so its children are visited.
            if ((1 << (int) (context.NodeType) & 508) == 0) {
                ContentIterator children = default(ContentIterator);
                children.Create(context);
                // Each child is processed by a recursive call, so the recursion depth grows with
                // the depth of the tree, and children are visited in document order.
                while (children.MoveNext()) {
                    ah(runtime, children.Current);
                }
            } else if ((1 << (int) (context.NodeType) & 395) == 0) {
                // Uses the checked WriteString because this can run at any point in the output,
                // such as inside an open element or an attribute, where the writer must check its
                // own state.
                output.WriteString(context.Value);
            }
        }
    }
}
