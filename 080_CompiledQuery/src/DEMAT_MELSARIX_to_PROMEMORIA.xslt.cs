/*
 * Renders one XSL-FO table row of three label-and-value cells for a single source node, writing
 * straight to the XSLT runtime's output. The method ab takes the query runtime, which supplies
 * both the output writer and the table of atomized names, plus a navigator positioned on the
 * context node. Each cell holds a fixed Italian label followed by the text of the first child
 * element of that node matching a name from the runtime table, or nothing if no such child exists.
 * Every element it opens it also closes, so the writer ends at the depth it started.
 */
#pragma warning disable 1591

using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;


public static partial class DEMAT_MELSARIX_to_PROMEMORIA {
    
    /// <summary>
    /// Writes the whole row in one straight pass, whose only branches are the three child lookups.
    /// ag must be the runtime whose name table holds entries 73, 74, 75 and 1, and ah the node
    /// whose children carry the values. Nothing is returned; every effect lands on ag.Output.
    /// </summary>
    private static void ab(XmlQueryRuntime ag, XPathNavigator ah) {
        // All writes go through this one writer. The locals am, ao and aq below are further
        // references to the same object, so the order of calls is the order of output.
        XmlQueryOutput ai = ag.Output;
        // The row is opened with the checked WriteStartElement, and it is closed by the checked
        // WriteEndElement at the end. Every nested element below uses the Unchecked variants,
        // which leave well-formedness to the caller.
        ai.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        // Namespace declarations have to come before the switch to element content below. They are
        // emitted here, right after the start tag, while the row still accepts attributes and
        // declarations.
        ai.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        ai.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        ai.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        ai.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        ai.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        ai.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        ai.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        ai.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        ai.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        ai.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        // Ends the row's start tag. From here only child content can be written to the row, so any
        // attribute or declaration for it must be added above this call.
        ai.StartElementContentUnchecked();
        // First of three cells with identical layout: zero padding on all four sides, then one
        // block holding two inline runs, a fixed label and a looked-up value.
        ai.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("padding-top");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-left");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-bottom");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-right");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        // The block formatting repeats verbatim in each cell. A change to font, size, spacing or
        // language must be made in all three places to keep the cells consistent.
        ai.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("space-after");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("space-after.conditionality");
        ai.WriteStringUnchecked("retain");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("line-height");
        ai.WriteStringUnchecked("1.147");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("font-family");
        ai.WriteStringUnchecked("Helvetica");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("font-size");
        ai.WriteStringUnchecked("8pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("language");
        ai.WriteStringUnchecked("IT");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        // The label inline sets its own 8pt font-size, matching the block's.
        ai.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("font-size");
        ai.WriteStringUnchecked("8pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        // Each inline begins with an empty fo:leader whose leader-length is 0pt, and the leader is
        // closed at once with no content.
        ai.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("leader-length");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The fixed label text is written as a plain string into the open inline, after the
        // leader.
        ai.WriteStringUnchecked("N. IDENTIFICAZIONE PERSONALE: ");
        ai.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("font-size");
        ai.WriteStringUnchecked("8pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("leader-length");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // am is only another reference to ai, so writing through it continues the same inline.
        XmlQueryOutput am = ai;
        // The iterator is a struct, so default yields a zeroed value that Create must set up
        // before MoveNext is called.
        ElementContentIterator aj = default(ElementContentIterator);
        // Selects child elements of the context node whose local name and namespace are the
        // runtime's atomized names at indexes 73 and 1.
        aj.Create(ah, ag.GetAtomizedName(73), ag.GetAtomizedName(1));
        // Only the first matching child is used. When MoveNext returns true, its string value, the
        // concatenation of its descendant text, is written; when no child matches, the empty
        // string is written. For example, with two matching children holding 123 and 456 the cell
        // shows 123, and with none it shows just the label.
        am.WriteStringUnchecked(((!(aj.MoveNext() == false)) ? aj.Current.Value : ""));
        // Closing inline, then block, then table-cell mirrors the opening order. Skipping one
        // would leave the Unchecked writer out of step with the structure.
        ai.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        ai.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Second cell, with the same layout, a different label and the child named by atomized
        // name 74.
        ai.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("padding-top");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-left");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-bottom");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-right");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("space-after");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("space-after.conditionality");
        ai.WriteStringUnchecked("retain");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("line-height");
        ai.WriteStringUnchecked("1.147");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("font-family");
        ai.WriteStringUnchecked("Helvetica");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("font-size");
        ai.WriteStringUnchecked("8pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("language");
        ai.WriteStringUnchecked("IT");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("font-size");
        ai.WriteStringUnchecked("8pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("leader-length");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The label for the second cell goes into its own inline, ahead of the value inline.
        ai.WriteStringUnchecked("N. IDENTIFICAZIONE DELLA TESSERA: ");
        ai.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("font-size");
        ai.WriteStringUnchecked("8pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("leader-length");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Another alias of ai, used only for the value write below.
        XmlQueryOutput ao = ai;
        ElementContentIterator ak = default(ElementContentIterator);
        // Same first-child lookup as in the first cell, with local name 74 and namespace 1.
        ak.Create(ah, ag.GetAtomizedName(74), ag.GetAtomizedName(1));
        // The empty string is used again when the child is absent, so the cell and its label are
        // still written when there is no data.
        ao.WriteStringUnchecked(((!(ak.MoveNext() == false)) ? ak.Current.Value : ""));
        ai.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        ai.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Third cell, of the same shape, reading the child named by atomized name 75.
        ai.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("padding-top");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-left");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-bottom");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("padding-right");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("space-after");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("space-after.conditionality");
        ai.WriteStringUnchecked("retain");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("line-height");
        ai.WriteStringUnchecked("1.147");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("font-family");
        ai.WriteStringUnchecked("Helvetica");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("font-size");
        ai.WriteStringUnchecked("8pt");
        ai.WriteEndAttributeUnchecked();
        ai.WriteStartAttributeUnchecked("language");
        ai.WriteStringUnchecked("IT");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("font-size");
        ai.WriteStringUnchecked("8pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("leader-length");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Label for the third cell; like the others, it ends with a space so the value follows it
        // directly.
        ai.WriteStringUnchecked("STATO ESTERO: ");
        ai.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("font-size");
        ai.WriteStringUnchecked("8pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        ai.WriteStartAttributeUnchecked("leader-length");
        ai.WriteStringUnchecked("0pt");
        ai.WriteEndAttributeUnchecked();
        ai.StartElementContentUnchecked();
        ai.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        XmlQueryOutput aq = ai;
        ElementContentIterator al = default(ElementContentIterator);
        // Lookup for the third value, with local name 75 and namespace 1, again starting from the
        // same context node ah.
        al.Create(ah, ag.GetAtomizedName(75), ag.GetAtomizedName(1));
        // Same rule as before: the first match's string value, or the empty string.
        aq.WriteStringUnchecked(((!(al.MoveNext() == false)) ? al.Current.Value : ""));
        ai.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        ai.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closes the last cell. The row itself is still open at this point.
        ai.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Closes the row opened at the top, pairing the checked end with the checked start. After
        // this the writer is back at the depth it had on entry.
        ai.WriteEndElement();
    }
}

#pragma warning restore 1591
