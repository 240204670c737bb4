#pragma warning disable 1591

    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Xml.Xsl.Runtime;
    
    
    public static partial class DEMAT_MELSARIX_to_PROMEMORIA {
        
        /// <summary>
        /// Only runtime and context are read in the body. Runtime supplies the output writer and
        /// the atomized names, and context is the node whose child elements fill the cells. The
        /// caller must have the output positioned where table-cell elements may be written.
        /// </summary>
        private static void u(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator line_height_prescr, XPathNavigator codicePrestazione, XPathNavigator codiceGruppoEquival, XPathNavigator height_empty_row, XPathNavigator num_prescrizioni, XPathNavigator tipo_impegnativa, XPathNavigator is_fascia_c, XPathNavigator esenzione, XPathNavigator intestazionePrescrizione) {
            // Each child lookup gets its own iterator because an iterator only moves forward.
            // These struct locals hold no position until Create is called on them.
            ElementContentIterator firstCellIterator = default(ElementContentIterator);
            ElementContentIterator descriptionCheckIterator = default(ElementContentIterator);
            ElementContentIterator descriptionIterator = default(ElementContentIterator);
            ElementContentIterator secondPartIterator = default(ElementContentIterator);
            ElementContentIterator thirdPartIterator = default(ElementContentIterator);
            ElementContentIterator codeEmptyIterator = default(ElementContentIterator);
            ElementContentIterator codePlaceholderIterator = default(ElementContentIterator);
            ElementContentIterator codeIterator = default(ElementContentIterator);
            ElementContentIterator detailIterator = default(ElementContentIterator);
            // Every write below goes to this one writer, and the aliases assigned later refer to
            // the same object.
            XmlQueryOutput output = runtime.Output;
            // This checked start call opens the first cell. The matching WriteEndElement call
            // closes it after its block content is written.
            output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Namespace declarations must be written before any attribute or content of the cell,
            // because the writer accepts no declarations once content has started.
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
            // The cell has padding, a 0.5pt solid black border on all four sides and centered
            // vertical alignment. All of these attributes must be written before
            // StartElementContentUnchecked.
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
            // From here the writer is in element content, so no more attributes can be added to
            // the cell.
            output.StartElementContentUnchecked();
            // The block sets 9pt Helvetica, Italian language, centered text and a fixed line
            // height. The same block settings are repeated for both blocks of the second cell.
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
            output.WriteStringUnchecked("9pt");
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
            output.WriteStringUnchecked("9pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // An empty zero-length leader comes first inside the inline, ahead of the text. The
            // same pattern is used in each of the three blocks.
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            XmlQueryOutput firstCellOutput = output;
            // The iterator walks the context's child elements whose local name and namespace match
            // atomized names 25 and 1 from the runtime's name table.
            firstCellIterator.Create(context, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
            // Only the first matching child is used. Its Value is the concatenated text inside it,
            // so a missing child writes "" and an extra match is ignored.
            firstCellOutput.WriteStringUnchecked(!firstCellIterator.MoveNext() ? @"" : firstCellIterator.Current.Value);
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // The parameterless checked end call closes the table-cell opened by
            // WriteStartElement. Without it, the next cell would nest inside the first.
            output.WriteEndElement();
            // The second cell has the same namespaces, padding, border values and alignment as the
            // first. Only the order in which the border attributes are written differs.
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
            output.WriteStringUnchecked("9pt");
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
            output.WriteStringUnchecked("9pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            XmlQueryOutput secondCellOutput = output;
            // This iterator only tests whether the first name-46 child has any content other than
            // whitespace.
            descriptionCheckIterator.Create(context, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
            string cellText;
            // NormalizeSpace trims the value and collapses runs of whitespace, so a child holding
            // only spaces, or no child at all, gives length 0 and takes the code branch. For
            // example, "  " becomes "", which chooses the else branch.
            if ((XsltFunctions.NormalizeSpace((!descriptionCheckIterator.MoveNext() ? @"" : descriptionCheckIterator.Current.Value)).Length > 0)) {
                // A fresh iterator re-reads the description because the check iterator has already
                // moved past it. The raw Value is used here, so leading or trailing spaces in the
                // description are kept in the output.
                descriptionIterator.Create(context, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                string description = (!descriptionIterator.MoveNext() ? @"" : descriptionIterator.Current.Value);
                string separator = @" ";
                secondPartIterator.Create(context, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                string secondPart = (!secondPartIterator.MoveNext() ? @"" : secondPartIterator.Current.Value);
                thirdPartIterator.Create(context, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                // The single space goes only between the description and the second part, and the
                // third part is appended with no separator. For example, description "Esame",
                // second part "A" and third part "B" give "Esame AB". A missing second or third
                // part adds nothing.
                cellText = (description + (separator + (secondPart + (!thirdPartIterator.MoveNext() ? @"" : thirdPartIterator.Current.Value))));
            }
            else {
                // This branch runs only when the description is blank. codeMissing becomes true if
                // any name-49 child is empty or equals "XXX".
                bool codeMissing = false;
                codeEmptyIterator.Create(context, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                // Every name-49 child is checked, not just the first. The loop stops at the first
                // child whose text is exactly empty, so a child holding only whitespace does not
                // count as empty here.
                while (codeEmptyIterator.MoveNext()) {
                    if (string.Equals((codeEmptyIterator.Current.Value), @"")) {
                        codeMissing = true;
                        break;
                    }
                }
                // The "XXX" scan is skipped once an empty child has already set the flag, and it
                // needs a new iterator because the first scan consumed its own.
                if (!codeMissing) {
                    codePlaceholderIterator.Create(context, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                    while (codePlaceholderIterator.MoveNext()) {
                        // The match is exact and case-sensitive, so "xxx" or " XXX" does not count
                        // as the placeholder.
                        if (string.Equals((codePlaceholderIterator.Current.Value), @"XXX")) {
                            codeMissing = true;
                            break;
                        }
                    }
                }
                // With no name-49 child at all, both scans leave codeMissing false, so the else
                // path runs and writes an empty string instead of "---".
                if (codeMissing) {
                    cellText = @"---";
                }
                else {
                    // When no child is empty or "XXX", the text of the first name-49 child is
                    // shown. For example, children "A1" and "B2" write "A1".
                    codeIterator.Create(context, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                    cellText = (!codeIterator.MoveNext() ? @"" : codeIterator.Current.Value);
                }
            }
            // The chosen text goes into the inline that already holds the leader, so both branches
            // share one write point.
            secondCellOutput.WriteStringUnchecked(cellText);
            // Closing the inline and then the block ends the first block, but the second cell
            // stays open for one more block.
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // This second block sits inside the same cell, below the first, and uses the same
            // font, alignment and line height.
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
            output.WriteStringUnchecked("9pt");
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
            output.WriteStringUnchecked("9pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            XmlQueryOutput detailOutput = output;
            // The detail text comes from the first name-50 child of the context. An empty string
            // is written when there is none.
            detailIterator.Create(context, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
            detailOutput.WriteStringUnchecked(!detailIterator.MoveNext() ? @"" : detailIterator.Current.Value);
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // This closes the second table-cell. After it, the writer is back at the level where
            // the caller started, with both cells complete.
            output.WriteEndElement();
        }
    }
#pragma warning restore 1591
