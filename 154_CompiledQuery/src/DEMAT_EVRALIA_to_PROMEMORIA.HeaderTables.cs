/*
 * Writes the fixed XSL-FO heading of the output straight into the XmlQueryOutput of an XSLT query
 * runtime, one element, attribute and text node at a time, with no reads from the input document.
 * WriteHeaderTables emits a two-column caption table and then opens a second, three-column table.
 * It hands that open table to WriteHeaderBody, closes it, and then calls WriteSpacerBlock.
 * WriteSpacerBlock writes an empty block and passes control on to g. Every method shares the one
 * output writer held by runtime, so each call must leave the element nesting exactly as it found
 * it. The navigator current is never read here; it is only passed along to the next writer in the
 * chain.
 */
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
using System.CodeDom.Compiler;
using Microsoft.CSharp;

public static partial class DEMAT_EVRALIA_to_PROMEMORIA {
    
    /// <summary>
    /// Expects runtime.Output to be positioned where an fo:table may start as a child. It returns
    /// with two sibling fo:table elements and one fo:block written after them. Each caption string
    /// is a literal, so the output of the first table never varies between runs.
    /// </summary>
    private static void WriteHeaderTables(XmlQueryRuntime runtime, XPathNavigator current) {
        // The writer is fetched once and reused for every call below. All methods in this chain
        // write to the same runtime.Output, so their order of calls is the order of the resulting
        // XML.
        XmlQueryOutput output = runtime.Output;
        // The outer table is opened with the checked WriteStartElement and closed with the checked
        // WriteEndElement further down. Everything in between uses the Unchecked variants, which
        // skip the writer's state checks. For that reason the exact sequence of namespaces, then
        // attributes, then StartElementContentUnchecked, then children must be kept by hand.
        output.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
        // Ten prefixes are declared on this table, and they must all come before the first
        // attribute of the element. A declaration written after an attribute would break the order
        // that the unchecked writer relies on.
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
        // These table-level defaults set the font, the language and a zero start indent. In XSL-FO
        // these traits are inherited, so the cells below repeat font-family and language only on
        // their blocks.
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // Ends the attribute phase of fo:table. Any attribute written after this call would land
        // in the wrong place, because the unchecked writer does not reject it.
        output.StartElementContentUnchecked();
        // Column 1 is 177.2pt wide and column 2 is 361.45pt wide, so the table is 538.65pt across
        // in total. Changing one width without the other changes the overall table width.
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("177.2pt");
        output.WriteEndAttributeUnchecked();
        // Even an empty element such as fo:table-column goes through StartElementContentUnchecked
        // before WriteEndElementUnchecked. This keeps the writer's start, attributes, content and
        // end sequence intact.
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("361.45pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // The body gets zero start and end indents, so the cells line up with the table edges and
        // do not inherit the outer indent.
        output.WriteStartElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // First caption row: the left cell is left-aligned by default, and the right cell sets
        // text-align right. The row carries no attributes, so StartElementContentUnchecked follows
        // its start tag directly.
        output.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        output.StartElementContentUnchecked();
        // All four paddings are set to 0pt, so the cell text sits on the column boundary. The same
        // four-padding pattern is repeated for every cell in this table.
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
        // The block declares font-size 10pt, but the only text sits in a 7pt inline. The glyphs
        // therefore render at 7pt, while the 10pt value, times line-height 1.147, still affects
        // the line box of the block.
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
        output.WriteStringUnchecked("10pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // A leader of length 0pt takes up no space. It is written before the caption text inside
        // the same inline, and it must be closed before the text string is written.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // A plain text node written unchecked into the open fo:inline. It is not escaped or
        // changed by any code shown here.
        output.WriteStringUnchecked("STAATLICHER GESUNDHEITSDIENST");
        // Closes run innermost first: inline, block, then table-cell. Reordering these end calls
        // would mismatch the names passed to the unchecked writer.
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // The second cell repeats the first cell's structure and adds only text-align right on its
        // block. This pushes its caption to the far edge of the 361.45pt column.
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
        output.WriteStringUnchecked("10pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("text-align");
        output.WriteStringUnchecked("right");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStringUnchecked("ELEKTRONISCHE VERSCHREIBUNG - MERKZETTEL FÜR DEN BETREUTEN");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Closes the first row before the second opens; fo:table-row elements are siblings inside
        // fo:table-body, not nested.
        output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        // The second row repeats the layout of the first. The one difference is font-size 8pt
        // instead of 10pt on both blocks; the inline text stays at 7pt.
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
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("line-height");
        output.WriteStringUnchecked("1.147");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        // Only the block size differs from row one. For example, 8pt times 1.147 gives a smaller
        // line box than 10pt times 1.147, so this row can sit tighter than the first.
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStringUnchecked("SERVIZIO SANITARIO NAZIONALE");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStringUnchecked("right");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The backslash-apostrophe is a C# escape, so the output text holds a plain apostrophe and
        // no backslash.
        output.WriteStringUnchecked("RICETTA ELETTRONICA-PROMEMORIA PER L\'ASSISTITO");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        // After table-body closes, the matching checked WriteEndElement ends the fo:table opened
        // at the top. This unchecked-then-checked close order mirrors how the element was opened.
        output.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElement();
        // The second table uses the checked WriteNamespaceDeclaration and declares eight prefixes,
        // with st1 and svg left out. The checked call lets the writer handle each mapping itself,
        // rather than trusting the caller as the unchecked form does.
        output.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclaration("rx", "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclaration("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclaration("aml", "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclaration("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.WriteNamespaceDeclaration("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        // A start-indent of -0.2pt shifts this table slightly left of the first one. display-align
        // center centres cell content vertically within each row.
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("-0.2pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("display-align");
        output.WriteStringUnchecked("center");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // Columns 1 and 2 are 7cm and 8cm wide. Column 3 is declared below with a number but no
        // column-width.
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
        // Column 3 has no width attribute, so its width is left to the formatter's column-width
        // rules. It must still be declared so that the body written next can place cells in a
        // third column.
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("3");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        // WriteHeaderBody is called only after all three table-column elements, because table content has to
        // follow the column definitions. It writes into this open fo:table and must leave the
        // element nesting balanced, otherwise the WriteEndElement below closes the wrong element.
        WriteHeaderBody(runtime, current);
        // Closes the second fo:table with the checked writer. This is only correct if
        // WriteHeaderBody left exactly this table open.
        output.WriteEndElement();
        // The spacer block is written after the second table has closed, so it becomes a sibling
        // of both tables and not part of either.
        WriteSpacerBlock(runtime, current);
    }
    
    /// <summary>
    /// Writes a single fo:block that contains only an empty leader, giving one 7pt line of vertical
    /// space, and then calls g with the same runtime and navigator. As with WriteHeaderTables, the
    /// element is opened with the checked call and closed with the checked WriteEndElement.
    /// </summary>
    private static void WriteSpacerBlock(XmlQueryRuntime runtime, XPathNavigator current) {
        XmlQueryOutput output = runtime.Output;
        // This block declares the same ten namespace prefixes as the first header table, each
        // written unchecked before any attribute.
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
        // The line height goes out as this exact literal string, so every digit appears in the
        // output attribute unchanged and no number formatting takes place at run time.
        output.WriteStringUnchecked("1.3190500000000002");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        // The 7pt font size, together with the line height above, sets the height of the empty
        // line that this block contributes.
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The leader has no attributes and no text. StartElementContentUnchecked is still called
        // between its start and end so that the writer's element sequence stays valid.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Closes the fo:block. It must come before the call to g, so that nothing g writes ends up
        // inside this block.
        output.WriteEndElement();
        // Runs after the spacer block is complete and receives the unchanged runtime and current.
        // Its output therefore follows the spacer in document order.
        g(runtime, current);
    }
}
