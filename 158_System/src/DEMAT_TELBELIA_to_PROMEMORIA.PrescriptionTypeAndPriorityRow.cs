/*
 * Renders one fixed table body in XSL-FO with a single row of three cells, each holding a
 * bold-free label inline followed by a value inline read from child elements of the current node.
 * The first cell prints SUGG or RICOV depending on whether some matching child has the value S or
 * H. It builds this text in a temporary result-tree fragment and then copies the fragment's text
 * back into the main output. The second cell prints X when a second group of children holds any
 * non-empty value. The third prints the value of the first child in a third group. All writes go
 * through one XmlQueryOutput, whose start, attribute, content and end calls must stay strictly
 * nested and ordered.
 */
#pragma warning disable 1591

    using System;
    using System.Xml;
    using System.Xml.Xsl;
    using System.Xml.Xsl.Runtime;
    using System.Xml.XPath;
    
    
    public static partial class DEMAT_TELBELIA_to_PROMEMORIA {
        
        /// <summary>
        /// Writes the whole table-body subtree for the node in current; the runtime supplies the
        /// output writer and the atomized names that select which children are read.
        /// </summary>
        private static void z(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator esenzione) {
            XmlQueryOutput output = runtime.Output;
            // The outer element is opened with the checked writer call and closed at the end with
            // the matching checked WriteEndElement; the namespace declarations placed here are in
            // scope for every descendant written below.
            output.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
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
            // Attributes must all be written before StartElementContentUnchecked; once content has
            // started, another attribute on this element would be out of order for the writer.
            output.WriteStartAttributeUnchecked("start-indent");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("end-indent");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            output.StartElementContentUnchecked();
            // Each of the three cells repeats the same zero padding and the same block styling, so
            // a change to one cell's look has to be copied to the other two to keep the row
            // uniform.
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
            // This line-height string is passed to the formatter as written; the same literal
            // appears in all three blocks.
            output.WriteStringUnchecked("1.3190500000000002");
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
            // A leader of zero length is opened and closed with no content before the label text,
            // in this inline and in each inline below.
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            // The label lists S and H, the two values tested below to choose the text of this
            // cell.
            output.WriteStringUnchecked("TIPOLOGIA PRESCRIZIONE(S,H): ");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            // Second inline of the first cell: it will hold the computed type text, and it stays
            // open across the fragment construction until the closing call after
            // EndRtfConstruction.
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
            // Keep a reference to the real writer, because StartRtfConstruction replaces output
            // with a writer into a temporary fragment; the computed text has to be written back
            // through this saved reference.
            XmlQueryOutput typeOutput = output;
            ElementContentIterator suggestedIterator = default(ElementContentIterator);
            // From here until EndRtfConstruction every write to output lands in the fragment, not
            // in the open inline element.
            runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/" +
                    "Sources/DEMAT_TELBELIA_to_PROMEMORIA.xsl", out output);
            // Walks the child elements of current whose local name and namespace are atomized
            // names 39 and 1, in document order.
            suggestedIterator.Create(current, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
            bool isSuggested = false;
            // True as soon as any child's string value equals S exactly; the ordinal,
            // case-sensitive compare means s or a value with spaces around S does not match.
            while (suggestedIterator.MoveNext()) {
                if (String.Equals(suggestedIterator.Current.Value, "S")) {
                    isSuggested = true;
                    break;
                }
            }
            // S wins over H: with children H and S the loop above still finds S, so the cell reads
            // SUGG and the H branch is never tried.
            if (isSuggested) {
                output.WriteStringUnchecked("SUGG");
            }
            else {
                // A fresh iterator restarts over the same children, since the first one may have
                // stopped early or run to the end.
                ElementContentIterator recoveryIterator = default(ElementContentIterator);
                recoveryIterator.Create(current, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
                bool isRecovery = false;
                while (recoveryIterator.MoveNext()) {
                    if (String.Equals(recoveryIterator.Current.Value, "H")) {
                        isRecovery = true;
                        break;
                    }
                }
                // When no child is S or H, or there are no such children, nothing is written and
                // the fragment stays empty.
                if (isRecovery) {
                    output.WriteStringUnchecked("RICOV");
                }
            }
            // EndRtfConstruction hands the original writer back through output and returns the
            // fragment; its text value (SUGG, RICOV or empty) is written into the inline that was
            // left open.
            typeOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
            // This closes the inline opened before the fragment, now on the restored writer,
            // followed by the block and the first cell.
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Second cell, styled like the first, holding the ALTRO label and a mark.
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
            output.WriteStringUnchecked("1.3190500000000002");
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
            output.WriteStringUnchecked("ALTRO: ");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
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
            // Children named by atomized names 40 and 1 are read straight into the main output
            // here; no fragment is needed because at most one fixed string is written.
            ElementContentIterator otherIterator = default(ElementContentIterator);
            otherIterator.Create(current, runtime.GetAtomizedName(40), runtime.GetAtomizedName(1));
            bool hasOther = false;
            while (otherIterator.MoveNext()) {
                // Any child with a value that is not the empty string sets the mark, including a
                // value made only of spaces; empty children alone, or none at all, leave the cell
                // without a mark.
                if (!String.Equals(otherIterator.Current.Value, "")) {
                    hasOther = true;
                    break;
                }
            }
            // Only a single X is written however many non-empty children exist, for example
            // children "", "a" and "b" still give one X.
            if (hasOther) {
                output.WriteStringUnchecked("X");
            }
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Third cell, styled like the first two, for the priority label and value.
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
            output.WriteStringUnchecked("1.3190500000000002");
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
            // The label lists U, B, D and P, but the value written below is copied as found,
            // without checking it against these letters.
            output.WriteStringUnchecked("PRIORITA\' PRESCRIZIONE (U,B,D,P): ");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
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
            // Here output is the main writer again, so this alias and output name the same writer.
            XmlQueryOutput priorityOutput = output;
            ElementContentIterator priorityIterator = default(ElementContentIterator);
            // Children named by atomized names 41 and 1 are read, but only the first one is used.
            priorityIterator.Create(current, runtime.GetAtomizedName(41), runtime.GetAtomizedName(1));
            // Without any such child an empty string is written; with children U then B only U
            // appears and the rest are ignored.
            priorityOutput.WriteStringUnchecked(!priorityIterator.MoveNext() ? "" : priorityIterator.Current.Value);
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Closes the only row; the table body has exactly this one row.
            output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            // The checked close pairs with the checked WriteStartElement that opened table-body,
            // ending the subtree this method produced.
            output.WriteEndElement();
        }
    }
#pragma warning restore 1591
