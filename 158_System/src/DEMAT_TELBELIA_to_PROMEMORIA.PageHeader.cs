/*
 * Writes a fixed page header as XSL-FO straight into the XSLT runtime's output writer. The header
 * is a bordered outer table whose first cell holds a nested table with a logo image beside the
 * text REGIONE TELBELIA, followed by a small block that holds an empty leader. Nothing is read
 * from the input here; the runtime and context node are only passed on, unchanged, to ae while the
 * header row is still open and to f once the trailing block is closed. Most writes use the
 * Unchecked methods, so the order start element, namespaces, attributes, start content, children,
 * end element is kept by hand throughout.
 */
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;
using System.Xml.Schema;

public static partial class DEMAT_TELBELIA_to_PROMEMORIA
{
	/// <summary>
	/// Runs straight through with no branching, so each call writes the same markup apart from
	/// whatever ae and f add. It opens an fo:table at the writer's current position, so it belongs
	/// where a block-level element may appear.
	/// </summary>
	private static void e(XmlQueryRuntime runtime, XPathNavigator current)
	{
		// The single writer for everything below; ae and f get the same runtime, so they see the
		// same stack of open elements that e leaves behind.
		XmlQueryOutput output = runtime.Output;
		// Opened with the checked call and closed later by a nameless WriteEndElement, which takes
		// the element name from the writer's own stack rather than from arguments.
		output.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
		// Namespace declarations must be written before any attribute of the element. None of
		// these prefixes is used by the elements e writes itself.
		output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
		output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
		output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
		output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
		output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
		output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
		output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
		output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
		output.WriteStartAttributeUnchecked("font-family");
		output.WriteStringUnchecked("Helvetica");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("language");
		output.WriteStringUnchecked("IT");
		output.WriteEndAttributeUnchecked();
		// A small negative start indent shifts the whole table 0.2pt toward the start edge.
		// Because start-indent is inherited in XSL-FO, the body and nested table below reset it to
		// 0pt.
		output.WriteStartAttributeUnchecked("start-indent");
		output.WriteStringUnchecked("-0.2pt");
		output.WriteEndAttributeUnchecked();
		// Closes the attribute list of the table; with the unchecked writer, an attribute written
		// after this point would be out of sequence.
		output.StartElementContentUnchecked();
		// The outer grid is three columns: 7cm, 8cm, and a third that is given only its number.
		output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("column-number");
		output.WriteStringUnchecked("1");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("column-width");
		output.WriteStringUnchecked("7cm");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("column-number");
		output.WriteStringUnchecked("2");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("column-width");
		output.WriteStringUnchecked("8cm");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
		// Column 3 carries no column-width attribute, unlike the first two.
		output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("column-number");
		output.WriteStringUnchecked("3");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
		// Setting start-indent and end-indent to 0pt here keeps the -0.2pt inherited from the
		// table from shifting the cell contents.
		output.WriteStartElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("start-indent");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("end-indent");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		// The row is begun with the checked call and given a height of 1.4cm, the same as the logo
		// below. It stays open across the call to ae and is closed by the first nameless
		// WriteEndElement after it.
		output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("height");
		output.WriteStringUnchecked("1.4cm");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		// First outer cell: zero padding, a 0.5pt solid black border on each of the four sides,
		// and display-align center so the nested table sits vertically centred within the row.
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
		output.StartElementContentUnchecked();
		// Nested two-column table inside the first cell, 1.2cm for the logo and 6.8cm for the
		// title, 8cm together. Its own start-indent of 0pt overrides the -0.2pt inherited from the
		// outer table.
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
		output.WriteStringUnchecked("1.2cm");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("column-number");
		output.WriteStringUnchecked("2");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("column-width");
		output.WriteStringUnchecked("6.8cm");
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
		// The inner row has no height attribute, unlike the outer row.
		output.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
		output.StartElementContentUnchecked();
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
		// retain keeps the zero space-after even where the block ends a reference area, instead of
		// letting it be discarded there.
		output.WriteStartAttributeUnchecked("space-after.conditionality");
		output.WriteStringUnchecked("retain");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("line-height");
		output.WriteStringUnchecked("1.147");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		// The logo is referenced through a relative url, so the formatter resolves it against its
		// own base location when rendering. Its 1.4cm height equals the outer row height.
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
		output.WriteStringUnchecked("url(./xslt/img/logo_telbelia.jpg)");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteEndElementUnchecked("fo", "external-graphic", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
		// Second inner cell, for the title. Its padding-top is written as 0cm where the others use
		// 0pt; both are zero.
		output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("padding-top");
		output.WriteStringUnchecked("0cm");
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
		output.WriteStartAttributeUnchecked("line-height");
		output.WriteStringUnchecked("1.147");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("font-family");
		output.WriteStringUnchecked("Helvetica");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("language");
		output.WriteStringUnchecked("IT");
		output.WriteEndAttributeUnchecked();
		// 0.6cm is about 17pt (0.6 / 2.54 × 72 ≈ 17.0), much larger than the 6pt used by the
		// trailing block.
		output.WriteStartAttributeUnchecked("font-size");
		output.WriteStringUnchecked("0.6cm");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		// The title is a literal string; no value from the input document is read for it.
		output.WriteStringUnchecked("REGIONE TELBELIA");
		output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
		// Closes the nested table and then the first outer cell, leaving the outer row and body
		// open for ae.
		output.WriteEndElementUnchecked("fo", "table", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
		// ae is called after the first cell is complete and before the row ends, so anything it
		// writes through the same output lands inside that row. current is forwarded unchanged.
		ae(runtime, current);
		// Closes the table-row begun with the checked WriteStartElement. This pairs correctly only
		// if ae returns with that row as the innermost open element.
		output.WriteEndElement();
		output.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
		// Closes the outer fo:table opened at the top of the method.
		output.WriteEndElement();
		// A separate block after the table, declaring the same prefixes as the table plus st1 and
		// svg. With font-size 6pt and the written line-height factor, one line is 6 × 1.31905 ≈
		// 7.9pt tall.
		output.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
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
		output.WriteStringUnchecked("6pt");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("language");
		output.WriteStringUnchecked("IT");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		// An empty fo:leader gives the block an inline child, so it produces a line of that height
		// as spacing below the table.
		output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		output.StartElementContentUnchecked();
		output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		// Closes the block opened with the checked WriteStartElement.
		output.WriteEndElement();
		// f is called once the header is complete, with the writer back at the nesting level where
		// the outer table began.
		f(runtime, current);
	}
}
