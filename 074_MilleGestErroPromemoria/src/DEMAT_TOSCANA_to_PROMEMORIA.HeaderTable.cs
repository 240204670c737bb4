/*
 * Writes one header table of an XSL-FO document to the query runtime's output, then hands control
 * to h with the same arguments. g builds the table, its three column definitions, one body and one
 * row, and fills two cells of that row itself: a bordered title cell, and a cell that prints the
 * first matching child element value of the context node twice. The first copy is set in a font
 * named "Code 128" and the second is a trimmed, asterisk-wrapped form in Helvetica.
 * WriteBarcodeCell is called while the row is still open, and h only after the table has been
 * fully closed, so the order of these two calls decides where their output lands.
 */
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_TOSCANA_to_PROMEMORIA {
	/// <summary>
	/// ad supplies the output writer and the atomized names; ae is the context node whose child
	/// elements are read. altezza_fustella is not read here and is only passed on to
	/// WriteBarcodeCell and h.
	/// </summary>
	private static void
	g(XmlQueryRuntime ad, XPathNavigator ae, XPathNavigator altezza_fustella) {
		// Every write below goes through this single writer. ai and ak are later set to this same
		// object, so all output forms one stream in call order.
		XmlQueryOutput af = ad.Output;
		XmlQueryOutput ai;
		XmlQueryOutput ak;
		string al;
		// Two separate iterators are used, one per value lookup, and each is created fresh from
		// ae. Both therefore start at the first matching child and yield the same value.
		ElementContentIterator ag = new ElementContentIterator();
		ElementContentIterator ah = new ElementContentIterator();
		// The checked start call opens the table element that the checked WriteEndElement at the
		// end of the method closes.
		af.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
		// Namespace declarations have to come after the start element and before any attribute.
		// The unchecked writers do not reorder calls, so moving these below the attributes would
		// give malformed output.
		af.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
		af.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
		af.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
		af.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
		af.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
		af.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
		af.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
		af.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
		af.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
		af.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
		// Attributes on the table are inherited defaults for its content. The cells' blocks still
		// set font-family and language themselves.
		af.WriteStartAttributeUnchecked("font-family");
		af.WriteStringUnchecked("Helvetica");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("language");
		af.WriteStringUnchecked("IT");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("start-indent");
		af.WriteStringUnchecked("-0.2pt");
		af.WriteEndAttributeUnchecked();
		af.StartElementContentUnchecked();
		// The three column widths add up to 539pt (165.85 + 173.15 + 200). This method writes only
		// two cells, so the third column is left to whatever is written into the row later.
		af.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartAttributeUnchecked("column-number");
		af.WriteStringUnchecked("1");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("column-width");
		af.WriteStringUnchecked("165.85pt");
		af.WriteEndAttributeUnchecked();
		af.StartElementContentUnchecked();
		af.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartAttributeUnchecked("column-number");
		af.WriteStringUnchecked("2");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("column-width");
		af.WriteStringUnchecked("173.15pt");
		af.WriteEndAttributeUnchecked();
		af.StartElementContentUnchecked();
		af.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartAttributeUnchecked("column-number");
		af.WriteStringUnchecked("3");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("column-width");
		af.WriteStringUnchecked("200pt");
		af.WriteEndAttributeUnchecked();
		af.StartElementContentUnchecked();
		af.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
		// The body sets both indents back to 0pt so that the table's -0.2pt start-indent is not
		// inherited by the cell content.
		af.WriteStartElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartAttributeUnchecked("start-indent");
		af.WriteStringUnchecked("0pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("end-indent");
		af.WriteStringUnchecked("0pt");
		af.WriteEndAttributeUnchecked();
		// The row has a fixed height of 42.55pt, which both cells written here must fit into.
		af.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartAttributeUnchecked("height");
		af.WriteStringUnchecked("42.55pt");
		af.WriteEndAttributeUnchecked();
		af.StartElementContentUnchecked();
		// The first cell has zero padding and a 0.5pt solid black border on all four sides. It
		// centers its content vertically through display-align center.
		af.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartAttributeUnchecked("padding-top");
		af.WriteStringUnchecked("0pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("padding-left");
		af.WriteStringUnchecked("0pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("padding-bottom");
		af.WriteStringUnchecked("0pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("padding-right");
		af.WriteStringUnchecked("0pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-top-style");
		af.WriteStringUnchecked("solid");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-top-color");
		af.WriteStringUnchecked("black");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-top-width");
		af.WriteStringUnchecked("0.5pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-left-style");
		af.WriteStringUnchecked("solid");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-left-color");
		af.WriteStringUnchecked("black");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-left-width");
		af.WriteStringUnchecked("0.5pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-bottom-style");
		af.WriteStringUnchecked("solid");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-bottom-color");
		af.WriteStringUnchecked("black");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-bottom-width");
		af.WriteStringUnchecked("0.5pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-right-style");
		af.WriteStringUnchecked("solid");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-right-color");
		af.WriteStringUnchecked("black");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-right-width");
		af.WriteStringUnchecked("0.5pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("display-align");
		af.WriteStringUnchecked("center");
		af.WriteEndAttributeUnchecked();
		af.StartElementContentUnchecked();
		// The block attributes here are repeated on every block in the row, and only text-align
		// changes between them.
		af.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartAttributeUnchecked("space-after");
		af.WriteStringUnchecked("0pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("space-after.conditionality");
		af.WriteStringUnchecked("retain");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("line-height");
		af.WriteStringUnchecked("1.147");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("font-family");
		af.WriteStringUnchecked("Helvetica");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("font-size");
		af.WriteStringUnchecked("11pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("language");
		af.WriteStringUnchecked("IT");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("text-align");
		af.WriteStringUnchecked("center");
		af.WriteEndAttributeUnchecked();
		af.StartElementContentUnchecked();
		af.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		af.StartElementContentUnchecked();
		// A zero-length leader is written before each text run in this row. It is placed inside
		// the inline, ahead of the text.
		af.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartAttributeUnchecked("leader-length");
		af.WriteStringUnchecked("0pt");
		af.WriteEndAttributeUnchecked();
		af.StartElementContentUnchecked();
		af.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		// Constant title text, so this cell never depends on the input node.
		af.WriteStringUnchecked("REGIONE TOSCANA");
		af.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		af.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		af.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
		// The second cell has top, bottom and left borders but no right border, and 5pt of right
		// padding. Content is aligned to the bottom of the 42.55pt row through display-align
		// after.
		af.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartAttributeUnchecked("padding-top");
		af.WriteStringUnchecked("0pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("padding-left");
		af.WriteStringUnchecked("0pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("padding-bottom");
		af.WriteStringUnchecked("0pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("padding-right");
		af.WriteStringUnchecked("5pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-top-style");
		af.WriteStringUnchecked("solid");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-top-color");
		af.WriteStringUnchecked("black");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-top-width");
		af.WriteStringUnchecked("0.5pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-bottom-style");
		af.WriteStringUnchecked("solid");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-bottom-color");
		af.WriteStringUnchecked("black");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-bottom-width");
		af.WriteStringUnchecked("0.5pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-left-style");
		af.WriteStringUnchecked("solid");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-left-color");
		af.WriteStringUnchecked("black");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("border-left-width");
		af.WriteStringUnchecked("0.5pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("display-align");
		af.WriteStringUnchecked("after");
		af.WriteEndAttributeUnchecked();
		af.StartElementContentUnchecked();
		af.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartAttributeUnchecked("space-after");
		af.WriteStringUnchecked("0pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("space-after.conditionality");
		af.WriteStringUnchecked("retain");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("line-height");
		af.WriteStringUnchecked("1.147");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("font-family");
		af.WriteStringUnchecked("Helvetica");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("font-size");
		af.WriteStringUnchecked("11pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("language");
		af.WriteStringUnchecked("IT");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("text-align");
		af.WriteStringUnchecked("right");
		af.WriteEndAttributeUnchecked();
		af.StartElementContentUnchecked();
		// The inline switches to the "Code 128" font at 24pt, so the value written below is drawn
		// in that font rather than Helvetica.
		af.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartAttributeUnchecked("font-family");
		af.WriteStringUnchecked("Code 128");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("font-size");
		af.WriteStringUnchecked("24pt");
		af.WriteEndAttributeUnchecked();
		af.StartElementContentUnchecked();
		af.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartAttributeUnchecked("leader-length");
		af.WriteStringUnchecked("0pt");
		af.WriteEndAttributeUnchecked();
		af.StartElementContentUnchecked();
		af.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		ai = af;
		// The iterator walks the child elements of ae that match atomized names 0 and 1 of the
		// runtime. Only the first match is read.
		ag.Create(ae, ad.GetAtomizedName(0), ad.GetAtomizedName(1));
		// If ae has no matching child, MoveNext returns false and an empty string is written. The
		// inline and block are still emitted, just with no text.
		ai.WriteStringUnchecked(! ag.MoveNext() ? "" : ag.Current.Value);
		af.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		af.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		// The second block repeats the same value as readable text, right-aligned under the first.
		af.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartAttributeUnchecked("space-after");
		af.WriteStringUnchecked("0pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("space-after.conditionality");
		af.WriteStringUnchecked("retain");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("line-height");
		af.WriteStringUnchecked("1.147");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("font-family");
		af.WriteStringUnchecked("Helvetica");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("font-size");
		af.WriteStringUnchecked("11pt");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("language");
		af.WriteStringUnchecked("IT");
		af.WriteEndAttributeUnchecked();
		af.WriteStartAttributeUnchecked("text-align");
		af.WriteStringUnchecked("right");
		af.WriteEndAttributeUnchecked();
		af.StartElementContentUnchecked();
		af.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartAttributeUnchecked("font-family");
		af.WriteStringUnchecked("Helvetica");
		af.WriteEndAttributeUnchecked();
		af.StartElementContentUnchecked();
		af.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		af.WriteStartAttributeUnchecked("leader-length");
		af.WriteStringUnchecked("0pt");
		af.WriteEndAttributeUnchecked();
		af.StartElementContentUnchecked();
		af.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		ak = af;
		// The asterisk is placed both before and after the substring, so an empty or missing value
		// still prints "**".
		al = "*";
		ah.Create(ae, ad.GetAtomizedName(0), ad.GetAtomizedName(1));
		// XsltFunctions.Substring follows XPath rules: 1-based start 2 and length 5 take
		// characters two to six. For example, "ABCDEFGH" becomes "BCDEF" and the line reads
		// "*BCDEF*". A value shorter than two characters yields "" and the line reads "**".
		ak.WriteStringUnchecked(al + XsltFunctions.Substring(!ah.MoveNext() ? "" : ah.Current.Value, 2.0, 5.0) + "*");
		af.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		af.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		// Only the cell is closed here. The row, body and table stay open for the call below.
		af.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
		// WriteBarcodeCell runs after the second cell is closed and before the row is closed, so whatever it
		// writes lands inside this row, after the barcode cell. The row and table have to stay
		// open across this call.
		WriteBarcodeCell(ad, ae, altezza_fustella);
		// This closes the table-row opened with the checked WriteStartElement. The checked form is
		// used for the row because WriteBarcodeCell writes into it in between.
		af.WriteEndElement();
		// The body is closed with the unchecked form, between the two checked closes for the row
		// and the table.
		af.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
		// The checked close ends the table opened at the start of g. After this, no output from
		// this method remains open.
		af.WriteEndElement();
		// h runs after the table is closed, so anything it writes follows the table as a sibling
		// rather than inside it.
		h(ad, ae, altezza_fustella);
	}
}
