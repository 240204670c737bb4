/*
 * Builds pieces of an XSL-FO document by writing straight to the runtime's XmlQueryOutput, taking
 * text from child elements of the current source node. u writes a pair of bordered, centred table
 * cells, v writes one text block whose content comes from a chain of tests on its string
 * parameters and on child elements, and w opens a table body and hands its rows to ad. Child
 * elements are found through ElementContentIterator using atomized-name indices from the runtime's
 * name table, always in namespace atom 1. Where one value is read, the first matching child
 * supplies it, with "" when there is none. Each method closes every element it opens, innermost
 * first, so the writer is balanced again when it returns.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;


public static partial class DEMAT_TELBELIA_to_PROMEMORIA {
    
    /// <summary>
    /// Writes two sibling fo:table-cell elements for the current node, each holding block, inline
    /// and a zero-length leader followed by text. Both cells get padding 0pt top and bottom, 5.4pt
    /// left and right, 0.5pt solid black borders on all four sides and centred vertical alignment.
    /// The first cell shows the first atom-29 child's text. The second shows "---" when any atom-30
    /// child is empty or equals "XXX", and otherwise the first atom-30 child's text. For example,
    /// atom-30 values ["", "B"] or ["A", "XXX"] give "---", ["B"] gives "B", and no atom-30 child
    /// at all gives an empty cell.
    /// </summary>
    private static void u(
                System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, 
                System.Xml.XPath.XPathNavigator current, 
                System.Xml.XPath.XPathNavigator codicePrestazione, 
                System.Xml.XPath.XPathNavigator codiceGruppoEquival, 
                System.Xml.XPath.XPathNavigator height_empty_row, 
                System.Xml.XPath.XPathNavigator num_prescrizioni, 
                System.Xml.XPath.XPathNavigator tipo_impegnativa, 
                System.Xml.XPath.XPathNavigator is_fascia_c, 
                System.Xml.XPath.XPathNavigator esenzione) {
        // Each lookup below gets its own iterator struct, so every scan starts again from the
        // first child rather than from where an earlier scan stopped.
        System.Xml.Xsl.Runtime.ElementContentIterator valueIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator emptyCheckIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator placeholderCheckIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator codeIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Cached once: u never swaps the writer, so every later write and the two aliases below go
        // to this same output.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Namespace declarations and attributes have to be written after the start tag and before
        // StartElementContentUnchecked, because nothing can be added to the start tag once content
        // begins.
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
        // Attribute values are fixed literals. The same border and padding set is written again
        // for the second cell, so a style change has to be made in both places.
        output.WriteStartAttributeUnchecked("padding-top");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left");
        output.WriteStringUnchecked("5.4pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right");
        output.WriteStringUnchecked("5.4pt");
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
        // The block carries the font, size, language and centred alignment. The inline nested in
        // it repeats the 8.5pt size.
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStringUnchecked("8.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("text-align");
        output.WriteStringUnchecked("center");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8.5pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The leader is emitted empty, with zero length, ahead of the cell text inside the same
        // inline.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Same writer as output. The text is written between the leader's end and the inline's
        // end, so it becomes the inline's content.
        System.Xml.Xsl.Runtime.XmlQueryOutput firstCellOutput = output;
        // Only the first atom-29 child is read. Extra matches are ignored, and a missing one
        // writes an empty string.
        valueIter.Create(current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
        firstCellOutput.WriteStringUnchecked(valueIter.MoveNext() ? valueIter.Current.Value : "");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closes the first table-cell with the checked WriteEndElement, matching the checked
        // WriteStartElement that opened it. The block and inline inside were closed with the
        // unchecked variants that name their element.
        output.WriteEndElement();
        // The second cell repeats the first one's namespaces and styling, listing the border
        // attributes in a different order but with the same values.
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
        output.WriteStringUnchecked("5.4pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right");
        output.WriteStringUnchecked("5.4pt");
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
        output.WriteStartAttributeUnchecked("border-bottom-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-width");
        output.WriteStringUnchecked("0.5pt");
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
        output.WriteStartAttributeUnchecked("display-align");
        output.WriteStringUnchecked("center");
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
        output.WriteStringUnchecked("1.3190500000000002");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("text-align");
        output.WriteStringUnchecked("center");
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
        System.Xml.Xsl.Runtime.XmlQueryOutput secondCellOutput = output;
        // Set by either of two full scans over the atom-30 children. Both scans test every child,
        // not just the first, so one empty or "XXX" child anywhere is enough to switch to the
        // placeholder.
        bool usePlaceholder = false;
        // First scan: stops at the first atom-30 child whose string value is empty.
        emptyCheckIter.Create(current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
        while (emptyCheckIter.MoveNext()) {
            if (string.Equals(emptyCheckIter.Current.Value, "")) {
                usePlaceholder = true;
                break;
            }
        }
        // The second scan runs only if the first found nothing, and it looks for the literal
        // "XXX".
        if (!usePlaceholder) {
            placeholderCheckIter.Create(current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
            while (placeholderCheckIter.MoveNext()) {
                if (string.Equals(placeholderCheckIter.Current.Value, "XXX")) {
                    usePlaceholder = true;
                    break;
                }
            }
        }
        // "---" stays as the cell text whenever a placeholder condition held. Otherwise it is
        // replaced by the first atom-30 child's value.
        string cellText = "---";
        if (!usePlaceholder) {
            // This point is reached only when neither scan matched. If there are no atom-30
            // children at all, MoveNext fails and the cell gets "" rather than "---".
            codeIter.Create(current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
            cellText = codeIter.MoveNext() ? codeIter.Current.Value : "";
        }
        secondCellOutput.WriteStringUnchecked(cellText);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closes the second table-cell. After this the writer is back at the depth it had on
        // entry.
        output.WriteEndElement();
    }
    
    /// <summary>
    /// Writes one fo:block in Helvetica 9pt, language IT, containing a 7.9pt inline with a
    /// zero-length leader and then a single text string. When tipo_impegnativa is "F", the text
    /// depends on a non-substitutable flag, on the prestation code and description, on is_fascia_c
    /// and on a type value. Otherwise a marker code is searched for in the document's top-level
    /// element, and the text is taken from one of two child elements. The note suffix is built in a
    /// temporary result tree fragment, so output is swapped while that fragment is being written.
    /// </summary>
    private static void v(
                System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, 
                System.Xml.XPath.XPathNavigator current, 
                System.Xml.XPath.XPathNavigator codicePrestazione, 
                System.Xml.XPath.XPathNavigator codiceGruppoEquival, 
                System.Xml.XPath.XPathNavigator height_empty_row, 
                System.Xml.XPath.XPathNavigator num_prescrizioni, 
                System.Xml.XPath.XPathNavigator tipo_impegnativa, 
                System.Xml.XPath.XPathNavigator is_fascia_c, 
                System.Xml.XPath.XPathNavigator esenzione) {
        // One iterator per lookup keeps each query independent. Several branches read the same
        // child name, such as atom 26 or atom 31, through different iterators.
        System.Xml.Xsl.Runtime.ElementContentIterator nonSubstitutableIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator descriptionIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator noteFallbackIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator noteCheckIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator noteIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Reused buffer for the is_fascia_c branch. It is cleared before use, so nothing carries
        // over from an earlier call.
        System.Xml.Xsl.Runtime.StringConcat textBuilder = new System.Xml.Xsl.Runtime.StringConcat();
        System.Xml.Xsl.Runtime.ElementContentIterator fasciaDescriptionIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator fasciaSuffixIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator typeIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator descriptionTextIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator groupDescriptionIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator reasonIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator reasonNoteIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator rootChildIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Stays null until the non-"F" branch syncs it to current and moves it to the root.
        System.Xml.XPath.XPathNavigator rootNavigator = null;
        System.Xml.Xsl.Runtime.ElementContentIterator codeIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator defaultTextIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator alternateTextIter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Opened with the checked writer and closed by the checked WriteEndElement at the end,
        // while the inline and leader inside use the unchecked calls.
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
        output.WriteStringUnchecked("9pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7.9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Holds the main writer before output can be replaced by StartRtfConstruction. The final
        // text write goes through this alias so it lands inside the inline and not in the
        // temporary fragment.
        System.Xml.Xsl.Runtime.XmlQueryOutput textOutput = output;
        // Stays null only if no branch assigns it. Every path below does assign it before the
        // final write.
        string text = default(string);
        // Exact, case-sensitive comparison: only the string "F" takes this branch, and any other
        // value, including "", falls through to the root-level code search.
        if (string.Equals(tipo_impegnativa.Value, "F")) {
            bool nonSubstitutable = false;
            // Scans every atom-23 child for the value "1", so a "1" anywhere among them marks the
            // entry.
            nonSubstitutableIter.Create(current, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
            while (nonSubstitutableIter.MoveNext()) {
                if (string.Equals(nonSubstitutableIter.Current.Value, "1")) {
                    nonSubstitutable = true;
                    break;
                }
            }
            if (nonSubstitutable) {
                reasonIter.Create(current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
                string reason = reasonIter.MoveNext() ? reasonIter.Current.Value : "";
                reasonNoteIter.Create(current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
                // Formed as the fixed prefix, the first atom-33 value, a space and the first
                // atom-31 value. With reason "R" and no atom-31 child, the text is "NON
                // SOSTITUIBILE - R " with a trailing space.
                text = "NON SOSTITUIBILE - " + reason + " " + (reasonNoteIter.MoveNext() ? reasonNoteIter.Current.Value : "");
            }
            else {
                descriptionIter.Create(current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                // The joined string equals " " only when both codicePrestazione and the first
                // atom-26 value are empty. For example, "" + " " + "" matches, but "" + " " + "X"
                // does not. In that case the text falls back to the first atom-31 value alone.
                if (string.Equals(codicePrestazione.Value + " " + (descriptionIter.MoveNext() ? descriptionIter.Current.Value : ""), " ")) {
                    noteFallbackIter.Create(current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
                    text = noteFallbackIter.MoveNext() ? noteFallbackIter.Current.Value : "";
                }
                else {
                    // Sends output to a new result tree fragment, so the note suffix written below
                    // is collected rather than emitted into the block. The matching
                    // EndRtfConstruction restores the previous writer.
                    runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TELBELIA_to_PROMEMORIA.xsl", out output);
                    bool hasNote = false;
                    // The suffix is written only if at least one atom-31 child has a non-empty
                    // value. Otherwise the fragment stays empty and adds nothing to the text.
                    noteCheckIter.Create(current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
                    while (noteCheckIter.MoveNext()) {
                        if (!string.Equals(noteCheckIter.Current.Value, "")) {
                            hasNote = true;
                            break;
                        }
                    }
                    if (hasNote) {
                        System.Xml.Xsl.Runtime.XmlQueryOutput noteOutput = output;
                        // Writes " - " followed by the first atom-31 child's value into the
                        // fragment. For example, a first atom-31 value of "urgente" gives " -
                        // urgente".
                        noteIter.Create(current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
                        noteOutput.WriteStringUnchecked(" - " + (noteIter.MoveNext() ? noteIter.Current.Value : ""));
                    }
                    // Ends the fragment and gives back the saved writer through output.
                    // noteRtf.Value is the fragment's text, either "" or the " - …" suffix.
                    System.Xml.XPath.XPathNavigator noteRtf = runtime.EndRtfConstruction(out output);
                    // Literal "true" only. Any other value of is_fascia_c goes on to the type
                    // test.
                    if (string.Equals(is_fascia_c.Value, "true")) {
                        textBuilder.Clear();
                        textBuilder.Concat(codicePrestazione.Value);
                        textBuilder.Concat(" ");
                        fasciaDescriptionIter.Create(current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                        textBuilder.Concat(fasciaDescriptionIter.MoveNext() ? fasciaDescriptionIter.Current.Value : "");
                        // Order here is code, space, description, note suffix, space, then the
                        // first atom-32 value. Code "P1", description "D", no note and suffix "S"
                        // give "P1 D S". With no atom-32 child, the text ends in a trailing space.
                        textBuilder.Concat(noteRtf.Value);
                        textBuilder.Concat(" ");
                        fasciaSuffixIter.Create(current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
                        textBuilder.Concat(fasciaSuffixIter.MoveNext() ? fasciaSuffixIter.Current.Value : "");
                        text = textBuilder.GetResult();
                    }
                    else {
                        // Scans all atom-24 children for "MA". A match switches the code and
                        // description to codiceGruppoEquival and the first atom-25 value.
                        bool isGroupType = false;
                        typeIter.Create(current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                        while (typeIter.MoveNext()) {
                            if (string.Equals(typeIter.Current.Value, "MA")) {
                                isGroupType = true;
                                break;
                            }
                        }
                        if (isGroupType) {
                            groupDescriptionIter.Create(current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                            // Same layout as the plain case, code, space, description, then the
                            // note suffix, with no trailing separator.
                            text = codiceGruppoEquival.Value + " " + (groupDescriptionIter.MoveNext() ? groupDescriptionIter.Current.Value : "") + noteRtf.Value;
                        }
                        else {
                            descriptionTextIter.Create(current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                            text = codicePrestazione.Value + " " + (descriptionTextIter.MoveNext() ? descriptionTextIter.Current.Value : "") + noteRtf.Value;
                        }
                    }
                }
            }
        }
        else {
            // The root lookup runs on rootNavigator, which is synced to current and then moved to
            // the root. The atom-36 and atom-28 reads after the search still start from current.
            rootNavigator = SyncToNavigator(rootNavigator, current);
            rootNavigator.MoveToRoot();
            bool codeFound = false;
            // Element children of the root node, in a well-formed document just the document
            // element, are taken only if their name matches atom 34.
            rootChildIter.Create(rootNavigator, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
            // The outer loop stops as soon as a marker is found. The inner loop breaks on the
            // first atom-35 child equal to "020".
            while (!codeFound && rootChildIter.MoveNext()) {
                codeIter.Create(rootChildIter.Current, runtime.GetAtomizedName(35), runtime.GetAtomizedName(1));
                while (codeIter.MoveNext()) {
                    if (string.Equals(codeIter.Current.Value, "020")) {
                        codeFound = true;
                        break;
                    }
                }
            }
            // If an atom-35 child of a top-level atom-34 element equals "020", the text is the
            // first atom-36 child of current. Otherwise it is the first atom-28 child. A missing
            // child gives "" in either case.
            if (codeFound) {
                alternateTextIter.Create(current, runtime.GetAtomizedName(36), runtime.GetAtomizedName(1));
                text = alternateTextIter.MoveNext() ? alternateTextIter.Current.Value : "";
            }
            else {
                defaultTextIter.Create(current, runtime.GetAtomizedName(28), runtime.GetAtomizedName(1));
                text = defaultTextIter.MoveNext() ? defaultTextIter.Current.Value : "";
            }
        }
        // Exactly one string is written after the leader, whichever branch produced it.
        textOutput.WriteStringUnchecked(text);
        // Writing through output is correct here because EndRtfConstruction has already restored
        // the main writer on the path that swapped it.
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElement();
    }
    
    /// <summary>
    /// Opens a table body with zero indents and delegates its rows to ad using the same context.
    /// The body is closed only after ad returns, so ad must leave its own
    /// elements balanced.
    /// </summary>
    private static void w(
                System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, 
                System.Xml.XPath.XPathNavigator current, 
                System.Xml.XPath.XPathNavigator esenzione) {
        // Read before ad runs and reused afterwards to close the body, so ad has to leave
        // runtime.Output as the same writer.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
        // These use the checked WriteNamespaceDeclaration, unlike the unchecked calls in u and v.
        // All ten are written before the indent attributes and before any content from ad.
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
        // start-indent and end-indent are inherited XSL-FO properties. Setting both to 0pt here
        // stops indents from enclosing blocks from reaching the rows.
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // ad receives only runtime and current, and it writes the body's content.
        ad(runtime, current);
        // Closes the table-body opened above, ending the element w started.
        output.WriteEndElement();
    }
}
