	/*
	 * Builds one XSL-FO table row for a single source node and writes it straight to the XSLT
	 * runtime's output writer. WriteAddressRow opens an fo:table-row and writes four padded cells.
	 * Each of these cells holds a fixed label followed by the text of one child element of the
	 * node. It then calls WriteCenteredCell, which adds a fifth cell holding another child's text,
	 * centred and without a label, before the row is closed. Both methods write through the same
	 * runtime.Output object, so the order of calls decides how the elements nest. A missing child
	 * element still yields its cell, with empty text, so the row always has five cells.
	 */
	using System.Xml;
	using System.Xml.Xsl;
	using System.Xml.Xsl.Runtime;
	using System.Xml.XPath;

	public static partial class DEMAT_TELBELIA_to_PROMEMORIA
	{
		/// <summary>
		/// Writes a complete fo:table-row for the given node: opening tag, five cells and closing
		/// tag. The caller's output must be positioned where a table-row element is allowed, for
		/// example inside an fo:table-body. The node is only read, never moved: each lookup builds
		/// its own iterator from it.
		/// </summary>
		private static void WriteAddressRow(XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator node)
		{
			// Every write below goes to this one writer, shared with WriteCenteredCell. An element
			// opened here stays open until a matching end call on the same object.
			XmlQueryOutput output = runtime.Output;
			// Uses the checked WriteStartElement because the writer's state on entry is set by the
			// caller. The Unchecked calls used later rely on the state that this method has built
			// up itself.
			output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
			// Namespace declarations must come after the start tag and before
			// StartElementContentUnchecked. The prefixes are declared once on the row, so every
			// element written inside it shares that scope.
			output.WriteNamespaceDeclaration("st1", "urn:schemas-microsoft-com:office:smarttags");
			output.WriteNamespaceDeclaration("svg", "http://www.w3.org/2000/svg");
			output.WriteNamespaceDeclaration("rx", "http://www.renderx.com/XSL/Extensions");
			output.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
			output.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
			output.WriteNamespaceDeclaration("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
			output.WriteNamespaceDeclaration("aml", "http://schemas.microsoft.com/aml/2001/core");
			output.WriteNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");
			output.WriteNamespaceDeclaration("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
			output.WriteNamespaceDeclaration("w", "http://schemas.microsoft.com/office/word/2003/wordml");
			// Ends the row's attribute section; no more attributes or namespace declarations may
			// be added to the row after this call.
			output.StartElementContentUnchecked();

			// First of the four labelled cells. All four set padding to 0pt on each of the four
			// sides, so the cell content starts flush with the cell edge.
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
			// Attributes have to be finished before child content starts. Writing another
			// attribute on the cell after this call would be out of order for the writer.
			output.StartElementContentUnchecked();

			// The block carries the shared text settings: font, the 8pt base size, line-height
			// 1.147, language IT and a space-after of 0pt. The inlines inside it only change the
			// font size.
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

			// The label inline uses 8.5pt, so the label is a little larger than the 8pt value
			// inline that follows it in the same block.
			output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
			output.WriteStartAttributeUnchecked("font-size");
			output.WriteStringUnchecked("8.5pt");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();

			// A zero-length fo:leader is written as an empty element at the start of the inline.
			// With leader-length 0pt it takes no width before the label text.
			output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
			output.WriteStartAttributeUnchecked("leader-length");
			output.WriteStringUnchecked("0pt");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");

			// The label is written literally, trailing space included. That space separates the
			// label from the value in the next inline.
			output.WriteStringUnchecked("INDIRIZZO: ");
			output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
			// The second inline of the cell holds the value at 8pt. It begins with the same
			// zero-length leader as the label inline.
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

			// This alias refers to the same writer object as output, so writes through either name
			// land in the same stream at the same position.
			XmlQueryOutput addressOutput = output;
			// ElementContentIterator is a struct. default(...) gives an unset value, and Create
			// must run on it before MoveNext is called.
			ElementContentIterator addressIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
			// Create sets the iterator over the node's child elements whose local name and
			// namespace match the two atomized names held by the runtime at indices 45 and 1. Only
			// element children are matched, not attributes or deeper descendants.
			addressIterator.Create(node, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
			// Only the first matching child is used: with children "A" and "B", "A" is written and
			// "B" is ignored. With no match, an empty string is written and the inline stays
			// empty. Value is the XPath string value, so all text inside the child, nested text
			// included, is joined together.
			addressOutput.WriteStringUnchecked(addressIterator.MoveNext() ? addressIterator.Current.Value : "");
			// Closes the value inline, then the block and the cell, in that order, because each
			// end call closes the innermost element still open.
			output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
			output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
			output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
			// Second labelled cell, laid out the same way as the first. Only the label and the
			// child name index (46) differ.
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
			output.WriteStringUnchecked("8.5pt");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();

			output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
			output.WriteStartAttributeUnchecked("leader-length");
			output.WriteStringUnchecked("0pt");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");

			// Fixed label for this cell, written the same way as the first cell's label.
			output.WriteStringUnchecked("CAP: ");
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

			XmlQueryOutput postalCodeOutput = output;
			ElementContentIterator postalCodeIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
			// Same lookup pattern as the first cell, using atomized name index 46 and the same
			// namespace index 1.
			postalCodeIterator.Create(node, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
			// An empty string is written when no child matches. The label is always written, so a
			// row can show a label with nothing after it.
			postalCodeOutput.WriteStringUnchecked(postalCodeIterator.MoveNext() ? postalCodeIterator.Current.Value : "");
			output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
			output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
			output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
			// Third labelled cell. It follows the same pattern with the child name index set to
			// 47.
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
			output.WriteStringUnchecked("8.5pt");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();

			output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
			output.WriteStartAttributeUnchecked("leader-length");
			output.WriteStringUnchecked("0pt");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");

			// The apostrophe is part of the literal label text. The writer escapes text as needed
			// when it produces the output.
			output.WriteStringUnchecked("CITTA': ");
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

			XmlQueryOutput cityOutput = output;
			ElementContentIterator cityIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
			// Lookup for the third cell's value, using atomized name index 47.
			cityIterator.Create(node, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
			// Only the first match is taken, and a missing child gives an empty value, as in the
			// other cells.
			cityOutput.WriteStringUnchecked(cityIterator.MoveNext() ? cityIterator.Current.Value : "");
			output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
			output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
			output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
			// Fourth labelled cell, using child name index 48. It is the last cell written
			// directly by this method.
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
			output.WriteStringUnchecked("8.5pt");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();

			output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
			output.WriteStartAttributeUnchecked("leader-length");
			output.WriteStringUnchecked("0pt");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");

			// Fixed label for the fourth cell.
			output.WriteStringUnchecked("PROV: ");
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

			XmlQueryOutput provinceOutput = output;
			ElementContentIterator provinceIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
			// Lookup for the fourth cell's value, using atomized name index 48.
			provinceIterator.Create(node, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
			// After this, the fourth cell's inline, block and cell are closed, leaving only the
			// row open.
			provinceOutput.WriteStringUnchecked(provinceIterator.MoveNext() ? provinceIterator.Current.Value : "");
			output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
			output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
			output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
			// Must be called after the fourth cell is closed and before the row is closed. The
			// centred cell then nests as the row's fifth and last child. Calling it after the
			// row's end would place the cell outside the row.
			DEMAT_TELBELIA_to_PROMEMORIA.WriteCenteredCell(runtime, node);

			// The checked end call pairs with the checked WriteStartElement that opened the row.
			// It closes the fo:table-row, which by now is the innermost open element.
			output.WriteEndElement();
		}

		/// <summary>
		/// Writes one fo:table-cell holding the text of a single child of the node, centred and
		/// without a label. The caller must have an fo:table-row open on runtime.Output;
		/// WriteAddressRow calls it as the row's last step.
		/// </summary>
		private static void WriteCenteredCell(XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator node)
		{
			XmlQueryOutput output = runtime.Output;
			// The cell is opened with the checked call because its surrounding state comes from
			// the caller, matching the checked WriteEndElement at the end of this method.
			output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
			// These are the same prefixes as on the row, declared here with the Unchecked variant
			// so they are also in scope on this cell.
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

			// The padding is the same as on the four labelled cells, so all five cells line up
			// with no inner spacing.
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
			// Ends the cell's attribute section. After this only child content may be written to
			// the cell.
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
			// text-align center is the only attribute that sets this block apart from the labelled
			// cells' blocks, and it centres the value within the cell.
			output.WriteStartAttributeUnchecked("text-align");
			output.WriteStringUnchecked("center");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();

			// The value here is written inside an 8.5pt inline, the size the labelled cells use
			// for their labels. There is no second 8pt inline.
			output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
			output.WriteStartAttributeUnchecked("font-size");
			output.WriteStringUnchecked("8.5pt");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();

			// Same zero-length leader as in the labelled cells, written before the value text.
			output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
			output.WriteStartAttributeUnchecked("leader-length");
			output.WriteStringUnchecked("0pt");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");

			XmlQueryOutput valueOutput = output;
			ElementContentIterator valueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
			// Reads the child element named by atomized name index 49, in the namespace at index
			// 1, from the same node the row was built for.
			valueIterator.Create(node, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
			// As in the other cells, the first match is written, a missing child gives an empty
			// but still present cell, and extra matches are ignored.
			valueOutput.WriteStringUnchecked(valueIterator.MoveNext() ? valueIterator.Current.Value : "");
			output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
			// Closes the block. The inline was closed on the line above, so only the cell remains
			// open from this method.
			output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
			// The checked end call closes the cell opened at the start of this method and leaves
			// the caller's row open, so WriteAddressRow can close it.
			output.WriteEndElement();
		}
	}
