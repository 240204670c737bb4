/*
 * Lays out the body of an XSL-FO table, one row per item of the matched parent nodes under the
 * context node, by streaming elements to the runtime's shared output. Three text fragments are
 * worked out once before the loop: a "true"/"false" separator flag, a count of element children,
 * and a filler height taken from that count. Each item then builds its quantity and priority text
 * in temporary trees. Only after both trees are closed does it write the row: a bordered
 * description cell, then a centred number cell. WritePrescriptionLine and WriteCodeCell add their
 * output inside the open row, and WriteEmptyTableRow follows the loop with the precomputed values.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_VENETO_to_PROMEMORIA {

    /// <summary>
    /// Emits one fo:table-row per item under each matched prescription node, then calls q once
    /// after all rows. Each row's text depends on tipo_impegnativa: the "F" layout differs from
    /// every other value, and the comparison is exact and case-sensitive. The three RTF values
    /// built in the loop are passed by reference to WritePrescriptionLine and r, so those helpers see the current
    /// item's values.
    /// </summary>
    private static void WritePrescriptionRows(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator intestazionePrescrizione, XPathNavigator tipo_impegnativa, XPathNavigator esenzione) {
        // Start/EndRtfConstruction swap this variable through their out parameter. Inside a
        // fragment it targets a temporary tree, and after EndRtfConstruction it targets the page
        // again, so page elements may only be written once both fragments are closed.
        XmlQueryOutput output = runtime.Output;
        // These iterators are structs declared once and reset by every Create call, so reusing one
        // in several branches, as priorityTextIter and quantityIter are, always starts from a
        // fresh scan.
        ElementContentIterator separatorIter = default(ElementContentIterator);
        ElementContentIterator countPrescrizioneIter = default(ElementContentIterator);
        NodeKindContentIterator countChildIter = default(NodeKindContentIterator);
        ElementContentIterator prescrizioneIter = default(ElementContentIterator);
        ElementContentIterator itemIter = default(ElementContentIterator);
        ElementContentIterator qtaCheckIter = default(ElementContentIterator);
        ElementContentIterator qtaIter = default(ElementContentIterator);
        ElementContentIterator prioritaCheckIter = default(ElementContentIterator);
        ElementContentIterator prioritaIter = default(ElementContentIterator);
        ElementContentIterator prioritaPlainIter = default(ElementContentIterator);
        ElementContentIterator taCheckIter = default(ElementContentIterator);
        ElementContentIterator taIter = default(ElementContentIterator);
        ElementContentIterator programIter = default(ElementContentIterator);
        ElementContentIterator positionIter = default(ElementContentIterator);
        ElementContentIterator typeIter = default(ElementContentIterator);
        ElementContentIterator quantityIter = default(ElementContentIterator);
        ElementContentIterator priorityTextIter = default(ElementContentIterator);
        ElementContentIterator qtaFilledIter = default(ElementContentIterator);
        ElementContentIterator numberIter = default(ElementContentIterator);
        XPathNavigator hasSeparatorRtf;
        XPathNavigator rowCountRtf;
        XPathNavigator fillerHeightRtf;
        XPathNavigator qtaRtf;
        XPathNavigator prioritaRtf;
        XPathNavigator programRtf;
        XPathNavigator programSuffixRtf;
        // Only the first matching child of the context is tested. With no such child the test runs
        // on "", so the flag is the text "false".
        separatorIter.Create(context, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
        hasSeparatorRtf = runtime.TextRtfConstruction(XsltFunctions.Contains(separatorIter.MoveNext() ? separatorIter.Current.Value : "", "|") ? "true" : "false", "file:///c:/Users/user1/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_VENETO_to_PROMEMORIA.xsl");
        // The count covers every element child of every parent node, whatever its name. The row
        // loop below only visits children of one name, so the count equals the rows written only
        // when those are the sole element children.
        int rowCount = 0;
        countPrescrizioneIter.Create(context, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
        while (countPrescrizioneIter.MoveNext()) {
            countChildIter.Create(countPrescrizioneIter.Current, XPathNodeType.Element);
            while (countChildIter.MoveNext()) {
                rowCount = (rowCount) + 1;
            }
        }
        // The integer passes through double and is formatted as an XPath number, so 3 becomes "3".
        // The next line parses that text back to a number.
        rowCountRtf = runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(rowCount)), "file:///c:/Users/user1/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_VENETO_to_PROMEMORIA.xsl");
        // The height is (8 - count) × 22.7 followed by "pt", using the same 22.7pt written as each
        // row's height below. For 3 items this is 5 × 22.7 = "113.5pt", 8 items give "0pt", and 10
        // items give "-45.4pt", because nothing clamps the value.
        fillerHeightRtf = runtime.TextRtfConstruction(string.Concat(XsltConvert.ToString((8d - XsltConvert.ToDouble(rowCountRtf.Value)) * 22.7), "pt"), "file:///c:/Users/user1/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_VENETO_to_PROMEMORIA.xsl");
        // This is the same selection the count loop used, restarted from the context node.
        prescrizioneIter.Create(context, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
        while (prescrizioneIter.MoveNext()) {
            itemIter.Create(prescrizioneIter.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
            while (itemIter.MoveNext()) {
                // From here to EndRtfConstruction, writes go to a temporary tree. Nothing of the
                // visible row may be written before both fragments end.
                runtime.StartRtfConstruction("file:///c:/Users/user1/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_VENETO_to_PROMEMORIA.xsl", out output);
                bool hasQta = false;
                // The scan stops at the first non-empty quantity. If all quantities are empty or
                // absent, the fragment stays empty; a quantity of 2 gives "(2)".
                qtaCheckIter.Create(itemIter.Current, runtime.GetAtomizedName(28), runtime.GetAtomizedName(1));
                while (qtaCheckIter.MoveNext()) {
                    if (!string.Equals(qtaCheckIter.Current.Value, "")) {
                        hasQta = true;
                        break;
                    }
                }
                if (hasQta) {
                    qtaIter.Create(itemIter.Current, runtime.GetAtomizedName(28), runtime.GetAtomizedName(1));
                    output.WriteStringUnchecked(string.Concat("(", qtaIter.MoveNext() ? qtaIter.Current.Value : "", ")"));
                }
                // Ending the fragment turns its text into a node whose Value later description
                // strings read, and restores output for the next fragment.
                qtaRtf = runtime.EndRtfConstruction(out output);
                runtime.StartRtfConstruction("file:///c:/Users/user1/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_VENETO_to_PROMEMORIA.xsl", out output);
                // The comparison is against the raw string value, so any other value, including an
                // empty one, takes the else branch.
                if (string.Equals(tipo_impegnativa.Value, "F")) {
                    // In the "F" layout the priority is wrapped as "(A)" only when some priority
                    // child has a non-empty value; otherwise the fragment is empty.
                    bool hasPriorita = false;
                    prioritaCheckIter.Create(itemIter.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
                    while (prioritaCheckIter.MoveNext()) {
                        if (!string.Equals(prioritaCheckIter.Current.Value, "")) {
                            hasPriorita = true;
                            break;
                        }
                    }
                    if (hasPriorita) {
                        prioritaIter.Create(itemIter.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
                        output.WriteStringUnchecked(string.Concat("(", prioritaIter.MoveNext() ? prioritaIter.Current.Value : "", ")"));
                    }
                } else {
                    // No emptiness check here. The first priority value is written as-is, or
                    // nothing if the child is absent.
                    prioritaPlainIter.Create(itemIter.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
                    output.WriteStringUnchecked(prioritaPlainIter.MoveNext() ? prioritaPlainIter.Current.Value : "");
                    // Any non-empty value of the third child adds " (X) " after the priority. For
                    // example, priority "B" and value "X" give "B (X) ", with a trailing space.
                    bool hasTa = false;
                    taCheckIter.Create(itemIter.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                    while (taCheckIter.MoveNext()) {
                        if (!string.Equals(taCheckIter.Current.Value, "")) {
                            hasTa = true;
                            break;
                        }
                    }
                    if (hasTa) {
                        taIter.Create(itemIter.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                        output.WriteStringUnchecked(string.Concat(" (", taIter.MoveNext() ? taIter.Current.Value : "", ") "));
                    }
                }
                prioritaRtf = runtime.EndRtfConstruction(out output);
                // The program text keeps what lies between the first "#" and the first "^", so
                // "A#123^Z" gives "123". With no "^", substring-before yields "", and with no "#"
                // before the "^" the result is also "".
                programIter.Create(itemIter.Current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
                programRtf = runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(XsltFunctions.SubstringBefore(programIter.MoveNext() ? programIter.Current.Value : "", "^"), "#"), "file:///c:/Users/user1/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_VENETO_to_PROMEMORIA.xsl");
                // An empty program gives no suffix; "123" gives " (123)". Only the non-"F"
                // description below uses it.
                programSuffixRtf = runtime.TextRtfConstruction(string.Equals(programRtf.Value, "") ? "" : string.Concat(" (", programRtf.Value, ")"), "file:///c:/Users/user1/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_VENETO_to_PROMEMORIA.xsl");
                // The prefixes are declared again on each row, so that WritePrescriptionLine and r can write elements
                // in those namespaces inside the row.
                output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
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
                // Each row has a fixed 22.7pt height, the same unit the filler height was computed
                // from.
                output.WriteStartAttributeUnchecked("height");
                output.WriteStringUnchecked("22.7pt");
                output.WriteEndAttributeUnchecked();
                // This first cell is left open after its block, so WritePrescriptionLine can add
                // content to it.
                output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("display-align");
                output.WriteStringUnchecked("center");
                output.WriteEndAttributeUnchecked();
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
                output.WriteStartAttributeUnchecked("border-top-style");
                output.WriteStringUnchecked("solid");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("border-top-color");
                output.WriteStringUnchecked("black");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("border-top-width");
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
                // This closes the cell's attribute list. Any new cell attribute must be written
                // above this call, because after it only content can follow.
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
                // Each branch below sets the description exactly once, and it is written as a
                // single text node inside the inline.
                string description;
                if (string.Equals(tipo_impegnativa.Value, "F")) {
                    bool isFirstPosition = false;
                    // The item counts as the first position only if some matching child's value is
                    // exactly "1"; "01" or " 1" do not match.
                    positionIter.Create(itemIter.Current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
                    while (positionIter.MoveNext()) {
                        if (string.Equals(positionIter.Current.Value, "1")) {
                            isFirstPosition = true;
                            break;
                        }
                    }
                    if (isFirstPosition) {
                        bool hasQtaFilled = false;
                        qtaFilledIter.Create(itemIter.Current, runtime.GetAtomizedName(28), runtime.GetAtomizedName(1));
                        while (qtaFilledIter.MoveNext()) {
                            if (!string.Equals(qtaFilledIter.Current.Value, "")) {
                                hasQtaFilled = true;
                                break;
                            }
                        }
                        // With a quantity, the priority and quantity parts are joined: priority
                        // fragment "(A)", text "P", quantity fragment "(2)" and text "Q" give "(A)
                        // P - (2) Q". Without one, only "(A) P" is produced.
                        if (hasQtaFilled) {
                            priorityTextIter.Create(itemIter.Current, runtime.GetAtomizedName(35), runtime.GetAtomizedName(1));
                            string priorityText = priorityTextIter.MoveNext() ? priorityTextIter.Current.Value : "";
                            quantityIter.Create(itemIter.Current, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
                            string quantityText = quantityIter.MoveNext() ? quantityIter.Current.Value : "";
                            description = string.Concat(new string[] { prioritaRtf.Value, " ", priorityText, " - ", qtaRtf.Value, " ", quantityText });
                        } else {
                            priorityTextIter.Create(itemIter.Current, runtime.GetAtomizedName(35), runtime.GetAtomizedName(1));
                            description = string.Concat(prioritaRtf.Value, " ", priorityTextIter.MoveNext() ? priorityTextIter.Current.Value : "");
                        }
                    } else {
                        // For other positions, a type child equal to "MA" selects the priority
                        // form "(A) P".
                        bool isMa = false;
                        typeIter.Create(itemIter.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
                        while (typeIter.MoveNext()) {
                            if (string.Equals(typeIter.Current.Value, "MA")) {
                                isMa = true;
                                break;
                            }
                        }
                        if (isMa) {
                            priorityTextIter.Create(itemIter.Current, runtime.GetAtomizedName(35), runtime.GetAtomizedName(1));
                            description = string.Concat(prioritaRtf.Value, " ", priorityTextIter.MoveNext() ? priorityTextIter.Current.Value : "");
                        } else {
                            // Any other type shows the quantity form "(2) Q", which becomes " Q"
                            // when the quantity fragment is empty.
                            quantityIter.Create(itemIter.Current, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
                            description = string.Concat(qtaRtf.Value, " ", quantityIter.MoveNext() ? quantityIter.Current.Value : "");
                        }
                    }
                } else {
                    // Outside the "F" layout the description is priority fragment, " - ", text and
                    // program suffix: "B", "P" and " (123)" give "B - P (123)". With a third-child
                    // value "X" it becomes "B (X)  - P (123)", with a double space.
                    priorityTextIter.Create(itemIter.Current, runtime.GetAtomizedName(35), runtime.GetAtomizedName(1));
                    description = string.Concat(prioritaRtf.Value, " - ", priorityTextIter.MoveNext() ? priorityTextIter.Current.Value : "", programSuffixRtf.Value);
                }
                output.WriteStringUnchecked(description);
                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                // WritePrescriptionLine runs while the first cell is still open, after its block has closed, so
                // anything it writes goes inside that cell. WriteEndElement then closes the cell.
                WritePrescriptionLine(runtime, itemIter.Current, programSuffixRtf, programRtf, prioritaRtf, qtaRtf, fillerHeightRtf, rowCountRtf, hasSeparatorRtf, esenzione, tipo_impegnativa, intestazionePrescrizione);
                output.WriteEndElement();
                // The second cell repeats the border and padding of the first but also centres its
                // text horizontally.
                output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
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
                // Only the first matching child is read; if the item has none, the cell holds an
                // empty inline.
                numberIter.Create(itemIter.Current, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
                output.WriteStringUnchecked(numberIter.MoveNext() ? numberIter.Current.Value : "");
                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                // This closes only the second cell; the row stays open for WriteCodeCell.
                output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                // WriteCodeCell runs after both cells and before the row closes, so its output becomes part of
                // this row.
                WriteCodeCell(runtime, itemIter.Current, programSuffixRtf, programRtf, prioritaRtf, qtaRtf, fillerHeightRtf, rowCountRtf, hasSeparatorRtf, esenzione, tipo_impegnativa, intestazionePrescrizione);
                // This closes the table-row, so each item's row is finished before the next item's
                // fragments are built.
                output.WriteEndElement();
            }
        }
        // WriteEmptyTableRow runs once, after every row. It receives the filler height and row count that were
        // computed before the loop, so it does not depend on the loop having written any rows.
        WriteEmptyTableRow(runtime, fillerHeightRtf, rowCountRtf, hasSeparatorRtf, esenzione, tipo_impegnativa, intestazionePrescrizione);
    }
}
