/*
 * Writes the fixed header row of a three-column XSL-FO table, with the headings PRESCRIZIONE, QTA
 * and NOTA, to the output of an XmlQueryRuntime. Then it hands the same runtime, context and
 * esenzione on to s while the table-body element is still open. Each heading cell gets identical
 * padding, borders and text styling, written out attribute by attribute. The calls must run in
 * strict writer order: namespace declarations and attributes between an element's start and its
 * StartElementContentUnchecked, then content, then the matching end. The Unchecked calls depend on
 * the caller keeping that order.
 */
#pragma warning disable 1591

    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Xml.Xsl.Runtime;


    public static partial class DEMAT_TELBELIA_to_PROMEMORIA {
        
        /// <summary>
        /// Builds one fo:table-body that holds a single header row, then calls s for the rest of
        /// the body; context and esenzione are not read here and reach s unchanged, so anything s
        /// writes through the same runtime lands after the header row and before the table-body end
        /// tag.
        /// </summary>
        private static void r(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator esenzione) {
            // All writes go through this one XmlQueryOutput, so every element, attribute and text
            // node below is added in call order to the same output stream that s also receives via
            // runtime.
            System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            // Start Element: table-body
            output.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
            // Namespace Declaration: xmlns:st1="urn:schemas-microsoft-com:office:smarttags"
            output.WriteNamespaceDeclaration("st1", "urn:schemas-microsoft-com:office:smarttags");
            // Namespace Declaration: xmlns:svg="http://www.w3.org/2000/svg"
            output.WriteNamespaceDeclaration("svg", "http://www.w3.org/2000/svg");
            // Namespace Declaration: xmlns:rx="http://www.renderx.com/XSL/Extensions"
            output.WriteNamespaceDeclaration("rx", "http://www.renderx.com/XSL/Extensions");
            // Namespace Declaration: xmlns:o="urn:schemas-microsoft-com:office:office"
            output.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
            // Namespace Declaration: xmlns:v="urn:schemas-microsoft-com:vml"
            output.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
            // Namespace Declaration: xmlns:wx="http://schemas.microsoft.com/office/word/2003/auxHint"
            output.WriteNamespaceDeclaration("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
            // Namespace Declaration: xmlns:aml="http://schemas.microsoft.com/aml/2001/core"
            output.WriteNamespaceDeclaration("aml", "http://schemas.microsoft.com/aml/2001/core");
            // Namespace Declaration: xmlns:w10="urn:schemas-microsoft-com:office:word"
            output.WriteNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");
            // Namespace Declaration: xmlns:dt="uuid:C2F41010-65B3-11d1-A29F-00AA00C14882"
            output.WriteNamespaceDeclaration("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
            // Namespace Declaration: xmlns:w="http://schemas.microsoft.com/office/word/2003/wordml"
            output.WriteNamespaceDeclaration("w", "http://schemas.microsoft.com/office/word/2003/wordml");
            // Attribute: start-indent
            output.WriteStartAttributeUnchecked("start-indent");
            // Setting start-indent to 0pt on the table-body means indents set on enclosing blocks
            // do not shift the cell contents; end-indent below does the same on the other side.
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: end-indent
            output.WriteStartAttributeUnchecked("end-indent");
            // End indent is also zero, so the row's width is set only by the table and cell
            // padding, not by inherited indents.
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // Ends the attribute phase of table-body; from here only child content may follow, so
            // any further table-body attribute or namespace declaration has to be written above
            // this call.
            output.StartElementContentUnchecked();
            // Start Element: table-row
            output.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            // The row carries no attributes, so its content starts right after its start tag, and
            // the three cells below become its children in order.
            output.StartElementContentUnchecked();
            // Start Element: table-cell
            output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Attribute: padding-top
            output.WriteStartAttributeUnchecked("padding-top");
            // The first cell's padding is 0pt top and bottom and 5.4pt left and right, so its text
            // sits 5.4pt inside each vertical border and touches the horizontal borders.
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: padding-left
            output.WriteStartAttributeUnchecked("padding-left");
            output.WriteStringUnchecked("5.4pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: padding-bottom
            output.WriteStartAttributeUnchecked("padding-bottom");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: padding-right
            output.WriteStartAttributeUnchecked("padding-right");
            output.WriteStringUnchecked("5.4pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-top-style
            output.WriteStartAttributeUnchecked("border-top-style");
            // Each of the four sides gets its own style, color and width triple; leaving out any
            // of the three for a side would leave that side's border at the renderer's default.
            output.WriteStringUnchecked("solid");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-top-color
            output.WriteStartAttributeUnchecked("border-top-color");
            output.WriteStringUnchecked("black");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-top-width
            output.WriteStartAttributeUnchecked("border-top-width");
            // A width of 0.5pt on all four sides gives a hairline box around the heading; the same
            // value is repeated for every side of every header cell.
            output.WriteStringUnchecked("0.5pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-left-style
            output.WriteStartAttributeUnchecked("border-left-style");
            output.WriteStringUnchecked("solid");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-left-color
            output.WriteStartAttributeUnchecked("border-left-color");
            output.WriteStringUnchecked("black");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-left-width
            output.WriteStartAttributeUnchecked("border-left-width");
            output.WriteStringUnchecked("0.5pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-bottom-style
            output.WriteStartAttributeUnchecked("border-bottom-style");
            output.WriteStringUnchecked("solid");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-bottom-color
            output.WriteStartAttributeUnchecked("border-bottom-color");
            output.WriteStringUnchecked("black");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-bottom-width
            output.WriteStartAttributeUnchecked("border-bottom-width");
            output.WriteStringUnchecked("0.5pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-right-style
            output.WriteStartAttributeUnchecked("border-right-style");
            output.WriteStringUnchecked("solid");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-right-color
            output.WriteStartAttributeUnchecked("border-right-color");
            output.WriteStringUnchecked("black");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-right-width
            output.WriteStartAttributeUnchecked("border-right-width");
            output.WriteStringUnchecked("0.5pt");
            output.WriteEndAttributeUnchecked();
            // Closes the cell's attribute list after four paddings and twelve border properties,
            // sixteen in total; the block that holds the heading text is its only child.
            output.StartElementContentUnchecked();
            // Start Element: block
            output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // Attribute: space-after
            output.WriteStartAttributeUnchecked("space-after");
            // No space after the block; retain keeps that zero even where the block ends at the
            // cell's edge, instead of allowing the conditional value to be dropped.
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: space-after.conditionality
            output.WriteStartAttributeUnchecked("space-after.conditionality");
            output.WriteStringUnchecked("retain");
            output.WriteEndAttributeUnchecked();
            // Attribute: line-height
            output.WriteStartAttributeUnchecked("line-height");
            // A unitless line-height in XSL-FO is a factor of the font size; with font-size 8pt
            // below, 8 × 1.31905 gives a line height of about 10.55pt; the value is written as
            // this exact string.
            output.WriteStringUnchecked("1.3190500000000002");
            output.WriteEndAttributeUnchecked();
            // Attribute: font-family
            output.WriteStartAttributeUnchecked("font-family");
            // Helvetica at 8pt is set on the block and repeated on the inline below, so the
            // heading text uses one size at both levels.
            output.WriteStringUnchecked("Helvetica");
            output.WriteEndAttributeUnchecked();
            // Attribute: font-size
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("8pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: language
            output.WriteStartAttributeUnchecked("language");
            // The language attribute is IT, which a renderer may use for hyphenation or other
            // language-dependent text handling of the heading.
            output.WriteStringUnchecked("IT");
            output.WriteEndAttributeUnchecked();
            // Attribute: text-align
            output.WriteStartAttributeUnchecked("text-align");
            // The heading text is centered across the cell width that remains after the 5.4pt left
            // and right padding.
            output.WriteStringUnchecked("center");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // Start Element: inline
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            // Attribute: font-size
            output.WriteStartAttributeUnchecked("font-size");
            // The inline repeats font-size 8pt, the same value as its parent block, so the
            // rendered size of the heading text is unchanged.
            output.WriteStringUnchecked("8pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // Start Element: leader
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            // Attribute: leader-length
            output.WriteStartAttributeUnchecked("leader-length");
            // A leader of length 0pt takes up no width, so it adds nothing visible before the
            // heading text that follows it inside the same inline.
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // The leader's content starts and ends at once with no children, making it an empty
            // element; the heading text is written after the leader closes, as a sibling inside
            // the inline.
            output.StartElementContentUnchecked();
            // End Element: leader
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            // Text
            output.WriteStringUnchecked("PRESCRIZIONE");
            // End Element: inline
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            // End Element: block
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // End Element: table-cell
            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Start Element: table-cell
            output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Attribute: padding-top
            output.WriteStartAttributeUnchecked("padding-top");
            // The second cell repeats the first cell's padding exactly: 0pt top and bottom, 5.4pt
            // left and right.
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: padding-left
            output.WriteStartAttributeUnchecked("padding-left");
            output.WriteStringUnchecked("5.4pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: padding-bottom
            output.WriteStartAttributeUnchecked("padding-bottom");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: padding-right
            output.WriteStartAttributeUnchecked("padding-right");
            output.WriteStringUnchecked("5.4pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-top-style
            output.WriteStartAttributeUnchecked("border-top-style");
            // This cell writes its borders in the order top, bottom, left, right instead of the
            // first cell's top, left, bottom, right; attribute order has no meaning in XML, so the
            // values are the same as the first cell's.
            output.WriteStringUnchecked("solid");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-top-color
            output.WriteStartAttributeUnchecked("border-top-color");
            output.WriteStringUnchecked("black");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-top-width
            output.WriteStartAttributeUnchecked("border-top-width");
            output.WriteStringUnchecked("0.5pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-bottom-style
            output.WriteStartAttributeUnchecked("border-bottom-style");
            output.WriteStringUnchecked("solid");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-bottom-color
            output.WriteStartAttributeUnchecked("border-bottom-color");
            output.WriteStringUnchecked("black");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-bottom-width
            output.WriteStartAttributeUnchecked("border-bottom-width");
            output.WriteStringUnchecked("0.5pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-left-style
            output.WriteStartAttributeUnchecked("border-left-style");
            output.WriteStringUnchecked("solid");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-left-color
            output.WriteStartAttributeUnchecked("border-left-color");
            output.WriteStringUnchecked("black");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-left-width
            output.WriteStartAttributeUnchecked("border-left-width");
            output.WriteStringUnchecked("0.5pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-right-style
            output.WriteStartAttributeUnchecked("border-right-style");
            output.WriteStringUnchecked("solid");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-right-color
            output.WriteStartAttributeUnchecked("border-right-color");
            output.WriteStringUnchecked("black");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-right-width
            output.WriteStartAttributeUnchecked("border-right-width");
            output.WriteStringUnchecked("0.5pt");
            output.WriteEndAttributeUnchecked();
            // As in the first cell, sixteen presentation attributes come before the content
            // starts; adding one after this call would go onto the cell's content instead.
            output.StartElementContentUnchecked();
            // Start Element: block
            output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // Attribute: space-after
            output.WriteStartAttributeUnchecked("space-after");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: space-after.conditionality
            output.WriteStartAttributeUnchecked("space-after.conditionality");
            output.WriteStringUnchecked("retain");
            output.WriteEndAttributeUnchecked();
            // Attribute: line-height
            output.WriteStartAttributeUnchecked("line-height");
            // The same line-height factor and 8pt size as the first heading give about 10.55pt
            // lines, so all headings share one baseline grid.
            output.WriteStringUnchecked("1.3190500000000002");
            output.WriteEndAttributeUnchecked();
            // Attribute: font-family
            output.WriteStartAttributeUnchecked("font-family");
            output.WriteStringUnchecked("Helvetica");
            output.WriteEndAttributeUnchecked();
            // Attribute: font-size
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("8pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: language
            output.WriteStartAttributeUnchecked("language");
            output.WriteStringUnchecked("IT");
            output.WriteEndAttributeUnchecked();
            // Attribute: text-align
            output.WriteStartAttributeUnchecked("text-align");
            output.WriteStringUnchecked("center");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // Start Element: inline
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            // Attribute: font-size
            output.WriteStartAttributeUnchecked("font-size");
            // The inline's 8pt again matches its block, so the QTA heading renders at the same
            // size as the other two.
            output.WriteStringUnchecked("8pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // Start Element: leader
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            // Attribute: leader-length
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // The empty zero-width leader comes before the QTA text, just as it does in the other
            // heading cells.
            output.StartElementContentUnchecked();
            // End Element: leader
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            // Text
            output.WriteStringUnchecked("QTA");
            // End Element: inline
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            // End Element: block
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // End Element: table-cell
            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Start Element: table-cell
            output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Attribute: padding-top
            output.WriteStartAttributeUnchecked("padding-top");
            // The third cell repeats the same padding values as the other two, so all three
            // headings have matching insets.
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: padding-left
            output.WriteStartAttributeUnchecked("padding-left");
            output.WriteStringUnchecked("5.4pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: padding-bottom
            output.WriteStartAttributeUnchecked("padding-bottom");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: padding-right
            output.WriteStartAttributeUnchecked("padding-right");
            output.WriteStringUnchecked("5.4pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-top-style
            output.WriteStartAttributeUnchecked("border-top-style");
            output.WriteStringUnchecked("solid");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-top-color
            output.WriteStartAttributeUnchecked("border-top-color");
            output.WriteStringUnchecked("black");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-top-width
            output.WriteStartAttributeUnchecked("border-top-width");
            output.WriteStringUnchecked("0.5pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-right-style
            output.WriteStartAttributeUnchecked("border-right-style");
            // Here the borders come in the order top, right, bottom, left; every side still gets
            // solid black at 0.5pt, so all three cells end up with identical boxes.
            output.WriteStringUnchecked("solid");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-right-color
            output.WriteStartAttributeUnchecked("border-right-color");
            output.WriteStringUnchecked("black");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-right-width
            output.WriteStartAttributeUnchecked("border-right-width");
            output.WriteStringUnchecked("0.5pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-bottom-style
            output.WriteStartAttributeUnchecked("border-bottom-style");
            output.WriteStringUnchecked("solid");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-bottom-color
            output.WriteStartAttributeUnchecked("border-bottom-color");
            output.WriteStringUnchecked("black");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-bottom-width
            output.WriteStartAttributeUnchecked("border-bottom-width");
            output.WriteStringUnchecked("0.5pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-left-style
            output.WriteStartAttributeUnchecked("border-left-style");
            output.WriteStringUnchecked("solid");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-left-color
            output.WriteStartAttributeUnchecked("border-left-color");
            output.WriteStringUnchecked("black");
            output.WriteEndAttributeUnchecked();
            // Attribute: border-left-width
            output.WriteStartAttributeUnchecked("border-left-width");
            output.WriteStringUnchecked("0.5pt");
            output.WriteEndAttributeUnchecked();
            // The third cell's attribute phase ends here; its block and inline below repeat the
            // first two cells' text styling, so only the heading text differs between the cells.
            output.StartElementContentUnchecked();
            // Start Element: block
            output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // Attribute: space-after
            output.WriteStartAttributeUnchecked("space-after");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: space-after.conditionality
            output.WriteStartAttributeUnchecked("space-after.conditionality");
            output.WriteStringUnchecked("retain");
            output.WriteEndAttributeUnchecked();
            // Attribute: line-height
            output.WriteStartAttributeUnchecked("line-height");
            // The same unitless factor keeps the third heading at the same line height as the
            // first two.
            output.WriteStringUnchecked("1.3190500000000002");
            output.WriteEndAttributeUnchecked();
            // Attribute: font-family
            output.WriteStartAttributeUnchecked("font-family");
            output.WriteStringUnchecked("Helvetica");
            output.WriteEndAttributeUnchecked();
            // Attribute: font-size
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("8pt");
            output.WriteEndAttributeUnchecked();
            // Attribute: language
            output.WriteStartAttributeUnchecked("language");
            output.WriteStringUnchecked("IT");
            output.WriteEndAttributeUnchecked();
            // Attribute: text-align
            output.WriteStartAttributeUnchecked("text-align");
            // Centered text in this cell too, so all three headings line up the same way within
            // their columns.
            output.WriteStringUnchecked("center");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // Start Element: inline
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            // Attribute: font-size
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("8pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // Start Element: leader
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            // Attribute: leader-length
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // After the NOTA text the inline, block, cell and row close in reverse order of
            // opening; only then is s called, so s runs while table-body is still open, and the
            // final WriteEndElement after it closes the table-body that the checked
            // WriteStartElement opened at the top.
            output.StartElementContentUnchecked();
            // End Element: leader
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            // Text
            output.WriteStringUnchecked("NOTA");
            // End Element: inline
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            // End Element: block
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // End Element: table-cell
            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // End Element: table-row
            output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            // Apply Template: mode:esenzione
            s(runtime, context, esenzione);
            // End Element: table-body
            output.WriteEndElement();
        }
    }
