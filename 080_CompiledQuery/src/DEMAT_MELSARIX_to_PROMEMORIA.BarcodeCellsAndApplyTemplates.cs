/*
 * Writes XSL-FO table cells that show values taken from child elements of the context node, and
 * walks a node tree so that one element directly under the root is handed to b. ad writes a first
 * cell only when some child with atomized-name index 0 has the value "030". It always writes a
 * second cell, then calls ae for a third, so one call to ad yields two or three cells in a row.
 * Each cell holds two blocks: the full child value set in a 24pt "Code 128" font, and a shortened
 * part of the same value in Helvetica. All writes go through the runtime's one shared
 * XmlQueryOutput, so every start must be matched by its end in order. af visits a node: a matching
 * root-level element goes to b, the root and elements are descended child by child, and attribute,
 * text and whitespace nodes have their string value written.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_MELSARIX_to_PROMEMORIA
{
    /// <summary>
    /// Writes the two right-aligned cells for the context node and then calls ae. Elements opened
    /// here are all closed before ae runs, so each cell is complete and ae's cell follows as a
    /// sibling rather than nesting inside. The caller must have the output positioned where table
    /// cells may be written.
    /// </summary>
    private static void ad(XmlQueryRuntime xmlQueryRuntime, XPathNavigator xpathNavigator)
    {
        // Each lookup below uses its own iterator and reads only the first matching child. A later
        // child with the same name is never seen, and no iterator is reused after it finishes.
        ElementContentIterator elementContentIterator = default;
        ElementContentIterator elementContentIterator2 = default;
        ElementContentIterator elementContentIterator3 = default;
        ElementContentIterator elementContentIterator4 = default;
        ElementContentIterator elementContentIterator5 = default;
        // Every method in this file takes output from the same runtime, so writes from ad, ae and
        // af all land in one output stream in call order.
        XmlQueryOutput output = xmlQueryRuntime.Output;
        // Iterates every child element whose name is atomized-name index 0 in the namespace at
        // index 1. Non-element children and children with other names are skipped by the iterator
        // itself.
        elementContentIterator.Create(xpathNavigator, xmlQueryRuntime.GetAtomizedName(0), xmlQueryRuntime.GetAtomizedName(1));
        bool found = false;
        while (elementContentIterator.MoveNext())
        {
            // The comparison is ordinal and exact, so "30", " 030" or "0300" do not count. The
            // loop stops at the first hit, so duplicates make no difference.
            if (string.Equals(elementContentIterator.Current.Value, "030"))
            {
                found = true;
                break;
            }
        }
        // With no matching child, including when there are no such children at all, this whole
        // cell is skipped and the row starts with the unconditional cell below. The row then has
        // two cells instead of three.
        if (found)
        {
            // The namespace declarations must come before any attribute, and all attributes must
            // come before StartElementContentUnchecked. The same eight extra prefixes are declared
            // on every cell written in this file, although only the fo prefix is used inside.
            output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
            output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
            output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
            output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
            output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
            output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
            output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
            output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
            // Padding is 5pt on the right only. Borders are drawn on the top, bottom and left,
            // with no right border, so the cell that follows supplies the line on this cell's
            // right.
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
            // display-align "after" places the blocks at the bottom edge of the cell, so a shorter
            // cell lines up with its neighbours along the bottom.
            output.WriteStartAttributeUnchecked("display-align");
            output.WriteStringUnchecked("after");
            output.WriteEndAttributeUnchecked();
            // Closes the cell's start tag. From here only child content may follow, and writing
            // another attribute would come after content.
            output.StartElementContentUnchecked();
            // The first block is right-aligned with 11pt Helvetica line settings. Its inline child
            // below overrides the font for the value itself.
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
            // The inline switches to the "Code 128" font at 24pt, so the raw value written below
            // is rendered with that font's glyphs.
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("font-family");
            output.WriteStringUnchecked("Code 128");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("24pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // A fo:leader with leader-length 0pt is written before the value in every inline in
            // this file. With zero length it takes no horizontal space.
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            // xmlQueryOutput is the same object as output, kept under a second name for the write
            // of the looked-up value.
            XmlQueryOutput xmlQueryOutput = output;
            string text;
            // Looks up the first child with atomized-name index 77 in namespace index 1. If there
            // is none, the empty string is used and the inline holds only the leader.
            elementContentIterator2.Create(xpathNavigator, xmlQueryRuntime.GetAtomizedName(77), xmlQueryRuntime.GetAtomizedName(1));
            if (!elementContentIterator2.MoveNext())
            {
                text = "";
            }
            else
            {
                // Value is the concatenated text of the element and all its descendants, not just
                // its first text node.
                text = elementContentIterator2.Current.Value;
            }
            // The value is written exactly as read. No characters are added or removed before it
            // is set in the barcode font.
            xmlQueryOutput.WriteStringUnchecked(text);
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // The second block repeats the first block's settings, but its inline uses Helvetica
            // at the block's 11pt. It shows part of the same value as readable text.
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
            XmlQueryOutput xmlQueryOutput2 = output;
            string s;
            // Looks up the same child again with a fresh iterator, since the earlier one has
            // already moved past it. It still takes the first match only.
            elementContentIterator3.Create(xpathNavigator, xmlQueryRuntime.GetAtomizedName(77), xmlQueryRuntime.GetAtomizedName(1));
            if (!elementContentIterator3.MoveNext())
            {
                s = "";
            }
            else
            {
                s = elementContentIterator3.Current.Value;
            }
            // XPath substring counts from 1. For "1234567890123" the result is "2345678901": the
            // first character is dropped and at most ten are kept. A value of length 0 or 1 gives
            // "", and a short value such as "12345" gives "2345".
            xmlQueryOutput2.WriteStringUnchecked(XsltFunctions.Substring(s, 2.0, 10.0));
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // Closes the conditional cell. The checked WriteEndElement pairs with the checked
            // WriteStartElement that opened it.
            output.WriteEndElement();
        }
        // This cell is written in every case. It has the same padding, borders and two-block
        // layout as the conditional cell, but reads the child with atomized-name index 78.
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
        XmlQueryOutput xmlQueryOutput3 = output;
        string text2;
        // Reads the first child with atomized-name index 78. If none exists, an empty string is
        // written inside the barcode inline.
        elementContentIterator4.Create(xpathNavigator, xmlQueryRuntime.GetAtomizedName(78), xmlQueryRuntime.GetAtomizedName(1));
        if (!elementContentIterator4.MoveNext())
        {
            text2 = "";
        }
        else
        {
            text2 = elementContentIterator4.Current.Value;
        }
        xmlQueryOutput3.WriteStringUnchecked(text2);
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
        XmlQueryOutput xmlQueryOutput4 = output;
        string s2;
        // The same child is read a second time for the shortened Helvetica text.
        elementContentIterator5.Create(xpathNavigator, xmlQueryRuntime.GetAtomizedName(78), xmlQueryRuntime.GetAtomizedName(1));
        if (!elementContentIterator5.MoveNext())
        {
            s2 = "";
        }
        else
        {
            s2 = elementContentIterator5.Current.Value;
        }
        // Takes up to five characters starting at the second, then appends two spaces. "ABCDEFGH"
        // gives "BCDEF  ", "AB" gives "B  ", and a missing or empty value still yields "  ".
        xmlQueryOutput4.WriteStringUnchecked(string.Concat(XsltFunctions.Substring(s2, 2.0, 5.0), "  "));
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closes the second cell before ae opens the third. This keeps the cells siblings in the
        // output.
        output.WriteEndElement();
        // ae always runs last, so its left-aligned cell is the final one written for this context
        // node.
        DEMAT_MELSARIX_to_PROMEMORIA.ae(xmlQueryRuntime, xpathNavigator);
    }

    /// <summary>
    /// Writes the final cell for the context node from the child with atomized-name index 79. It
    /// uses the same two-block structure as ad's cells, but mirrors their alignment and borders.
    /// </summary>
    private static void ae(XmlQueryRuntime xmlQueryRuntime, XPathNavigator xpathNavigator)
    {
        XmlQueryOutput output = xmlQueryRuntime.Output;
        output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        // Padding is 5pt on the left only, the mirror of ad's cells. Borders are on the top,
        // bottom and right, with none on the left.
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
        // ad's cells carry only left borders and this cell only a right border. In the order ad
        // then ae, each vertical line between and around the cells is therefore drawn once.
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
        // Both blocks in this cell are left-aligned, while both blocks in ad's cells are
        // right-aligned.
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
        XmlQueryOutput xmlQueryOutput = output;
        string text;
        ElementContentIterator elementContentIterator = default;
        // Reads the first child with atomized-name index 79 in namespace index 1. A missing child
        // gives the empty string, so only the leader remains in the barcode inline.
        elementContentIterator.Create(xpathNavigator, xmlQueryRuntime.GetAtomizedName(79), xmlQueryRuntime.GetAtomizedName(1));
        if (!elementContentIterator.MoveNext())
        {
            text = "";
        }
        else
        {
            text = elementContentIterator.Current.Value;
        }
        xmlQueryOutput.WriteStringUnchecked(text);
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
        XmlQueryOutput xmlQueryOutput2 = output;
        // Here the two spaces go before the substring, whereas ad's second cell appends them
        // after.
        string text2 = "  ";
        string s;
        ElementContentIterator elementContentIterator2 = default;
        // The child is looked up again for the Helvetica block. It is the same first match as
        // above.
        elementContentIterator2.Create(xpathNavigator, xmlQueryRuntime.GetAtomizedName(79), xmlQueryRuntime.GetAtomizedName(1));
        if (!elementContentIterator2.MoveNext())
        {
            s = "";
        }
        else
        {
            s = elementContentIterator2.Current.Value;
        }
        // For "ABCDEFGHIJKLM" the written text is "  BCDEFGHIJK": two spaces, then up to ten
        // characters starting at the second. A missing or one-character value writes just "  ".
        xmlQueryOutput2.WriteStringUnchecked(text2 + XsltFunctions.Substring(s, 2.0, 10.0));
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closes the cell. ae writes nothing after it, so control returns to ad's caller with all
        // elements balanced.
        output.WriteEndElement();
    }

    /// <summary>
    /// Visits one node. An element with the name at index 59 whose parent is the root is passed to
    /// b. Any other node gets the fallback handling: its children are walked, or its value is
    /// written, or nothing happens, depending on its node type.
    /// </summary>
    private static void af(XmlQueryRuntime xmlQueryRuntime, XPathNavigator xpathNavigator)
    {
        XmlQueryOutput output = xmlQueryRuntime.Output;
        // num records the branch taken: 0 means the node matched and goes to b, and -1 means
        // fallback handling.
        int num;
        if (xpathNavigator.NodeType == XPathNodeType.Element)
        {
            // A match needs an element whose name equals atomized-name index 59 in namespace index
            // 1. Any other node type skips the name test.
            if (xmlQueryRuntime.IsQNameEqual(xpathNavigator, 59, 1))
            {
                XPathNavigator left = default;
                // The navigator obtained from SyncToNavigator is moved to the parent. The node
                // matches only if that move succeeds and lands on the root. For example, the
                // document element with this name goes to b, while the same name nested one level
                // deeper gives -1 and only its children are walked.
                left = DEMAT_MELSARIX_to_PROMEMORIA.SyncToNavigator(left, xpathNavigator);
                if (left.MoveToParent() && left.NodeType == XPathNodeType.Root)
                {
                    num = 0;
                }
                else
                {
                    num = -1;
                }
            }
            else
            {
                num = -1;
            }
        }
        else
        {
            num = -1;
        }
        if (num == 0)
        {
            // The return keeps a matched node from also getting the fallback handling.
            DEMAT_MELSARIX_to_PROMEMORIA.b(xmlQueryRuntime, xpathNavigator);
            return;
        }
        // The mask 508 has bits 2 through 8 set, so only Root (0) and Element (1) fail this test
        // and are descended. For an Element, 1 << 1 = 2 and 2 & 508 = 0. For Text, 1 << 4 = 16,
        // which falls inside the mask.
        if ((1 << (int)xpathNavigator.NodeType & 508) == 0)
        {
            ContentIterator contentIterator = default;
            // The content iterator yields child nodes in document order, and each is passed back
            // to af. Recursion depth grows with tree depth, and since a match needs a root parent,
            // only a direct child of the root can ever reach b.
            contentIterator.Create(xpathNavigator);
            while (contentIterator.MoveNext())
            {
                DEMAT_MELSARIX_to_PROMEMORIA.af(xmlQueryRuntime, contentIterator.Current);
            }
            return;
        }
        // The mask 395 covers Root, Element, Namespace, ProcessingInstruction and Comment. So
        // Attribute, Text, SignificantWhitespace and Whitespace have their value written: for
        // Text, 16 & 395 = 0. Comments, for example, give 256 & 395 = 256 and produce nothing.
        if ((1 << (int)xpathNavigator.NodeType & 395) == 0)
        {
            // The string value goes into whatever element the caller currently has open.
            // Attributes are reached only when af is called on one directly, because the content
            // iterator does not return them.
            output.WriteString(xpathNavigator.Value);
        }
    }
}
