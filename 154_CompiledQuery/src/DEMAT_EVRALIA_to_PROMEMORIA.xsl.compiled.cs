/*
 * Builds XSL-FO table rows: one row for each row element under the group children of current, then
 * one filler row at the end. s first counts the element children of those groups and derives a
 * filler height from that count. For each row, it builds a parenthesised code fragment and a label
 * fragment in temporary result trees. It then uses those fragments and the tipo_impegnativa value
 * to choose the text of the row's first cell. The fragments, the count and the height are passed
 * on to v and u for the rest of each row, and t appends the filler row after all item rows.
 */
#pragma warning disable 1591

using System;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_EVRALIA_to_PROMEMORIA
{
    /// <summary>
    /// Of the navigators passed in, only tipo_impegnativa is read here, by comparing its Value with
    /// "F". It and the other five are passed unchanged to v, u and t.
    /// </summary>
    private static void s(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator intestazionePrescrizioneTedesco, XPathNavigator esenzioneDE, XPathNavigator esenzione, XPathNavigator is_fascia_c, XPathNavigator tipo_impegnativa, XPathNavigator intestazionePrescrizione)
    {
        // Each iterator is a struct declared once and re-initialised with Create wherever it is
        // used, so one variable serves every row. Because every use starts with Create, no
        // position carries over from one row to the next.
        ElementContentIterator groupIterator = default(ElementContentIterator);
        NodeKindContentIterator childIterator = default(NodeKindContentIterator);
        ElementContentIterator rowGroupIterator = default(ElementContentIterator);
        ElementContentIterator rowIterator = default(ElementContentIterator);
        ElementContentIterator codeCheckIterator = default(ElementContentIterator);
        ElementContentIterator codeIterator = default(ElementContentIterator);
        ElementContentIterator labelCheckIterator = default(ElementContentIterator);
        ElementContentIterator labelIterator = default(ElementContentIterator);
        ElementContentIterator labelPlainIterator = default(ElementContentIterator);
        ElementContentIterator noteCheckIterator = default(ElementContentIterator);
        ElementContentIterator noteIterator = default(ElementContentIterator);
        ElementContentIterator flagIterator = default(ElementContentIterator);
        ElementContentIterator kindIterator = default(ElementContentIterator);
        ElementContentIterator detailIterator = default(ElementContentIterator);
        ElementContentIterator descriptionIterator = default(ElementContentIterator);
        ElementContentIterator secondCodeCheckIterator = default(ElementContentIterator);
        ElementContentIterator secondDescriptionIterator = default(ElementContentIterator);
        // textBuilder is reused across rows in the same way and is cleared before each use on the
        // one branch that needs it.
        StringConcat textBuilder = default(StringConcat);
        ElementContentIterator thirdDescriptionIterator = default(ElementContentIterator);
        ElementContentIterator secondDetailIterator = default(ElementContentIterator);
        ElementContentIterator altFlagIterator = default(ElementContentIterator);
        ElementContentIterator fourthDescriptionIterator = default(ElementContentIterator);
        ElementContentIterator freeTextIterator = default(ElementContentIterator);
        // StartRtfConstruction and EndRtfConstruction overwrite this local. Between the two calls,
        // writes go into a temporary tree, and EndRtfConstruction sets output back to the runtime
        // output. The FO elements must therefore be written only after both fragments are closed.
        XmlQueryOutput output = runtime.Output;
        int count = 0;
        // First pass: for each child of current that has the group name, count its element
        // children of any name. The row loop below visits only children with the row name, so this
        // tally is taken separately from it.
        groupIterator.Create(current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
        while (groupIterator.MoveNext())
        {
            childIterator.Create(groupIterator.Current, XPathNodeType.Element);
            while (childIterator.MoveNext())
            {
                // A group with no element children adds nothing. With no groups at all, count
                // stays 0 and the filler height becomes (8 - 0) * 19 = 152pt.
                count = count + 1;
            }
        }

        XPathNavigator numPrescriptions = runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(count)), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_EVRALIA_to_PROMEMORIA.xsl");
        // The filler height is (8 - count) * 19 followed by "pt", with the count read back from
        // numPrescriptions. With 3 items, (8 - 3) * 19 = 95 gives "95pt". Since each item row is
        // fixed at 19pt, the table totals 3 * 19 + 95 = 152pt.
        XPathNavigator emptyRowHeight = runtime.TextRtfConstruction(XsltConvert.ToString((8d - XsltConvert.ToDouble(numPrescriptions.Value)) * 19d) + "pt", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_EVRALIA_to_PROMEMORIA.xsl");
        // Second pass over the same group children, this time visiting only their children with
        // the row name. Each one produces one item row.
        rowGroupIterator.Create(current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
        while (rowGroupIterator.MoveNext())
        {
            // rowIterator.Current is the node that every field lookup, v and u receive for this
            // row.
            rowIterator.Create(rowGroupIterator.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
            while (rowIterator.MoveNext())
            {
                // Builds the code fragment in a temporary tree. If the row has any non-empty child
                // with the code name, "(" + value + ")" is written, e.g. "(C7)"; otherwise the
                // fragment stays empty.
                runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_EVRALIA_to_PROMEMORIA.xsl", out output);
                codeCheckIterator.Create(rowIterator.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                while (codeCheckIterator.MoveNext())
                {
                    // Empty children are skipped; this loop only decides whether anything gets
                    // written.
                    if (string.Equals(codeCheckIterator.Current.Value, ""))
                    {
                        continue;
                    }

                    // A fresh iterator restarts at the first child with the code name, so the
                    // value written comes from that first child and not from the checking loop's
                    // position. The break keeps the parentheses to one pair per row.
                    codeIterator.Create(rowIterator.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                    output.WriteStringUnchecked("(" + (!codeIterator.MoveNext() ? "" : codeIterator.Current.Value) + ")");
                    break;
                }

                // Closing the fragment yields codeText and restores output. codeText.Value is
                // either the parenthesised code or empty.
                XPathNavigator codeText = runtime.EndRtfConstruction(out output);
                // Second fragment, the label. Its format depends on whether tipo_impegnativa is
                // exactly "F", using an ordinal, case-sensitive comparison.
                runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_EVRALIA_to_PROMEMORIA.xsl", out output);
                if (string.Equals(tipo_impegnativa.Value, "F"))
                {
                    // For "F", the label uses the same scheme as the code: "(" + first label child
                    // + ")", but only when some label child is non-empty, e.g. "(L)".
                    labelCheckIterator.Create(rowIterator.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                    while (labelCheckIterator.MoveNext())
                    {
                        if (string.Equals(labelCheckIterator.Current.Value, ""))
                        {
                            continue;
                        }

                        labelIterator.Create(rowIterator.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                        output.WriteStringUnchecked("(" + (!labelIterator.MoveNext() ? "" : labelIterator.Current.Value) + ")");
                        break;
                    }
                }
                else
                {
                    // Otherwise the first label child's value is written bare, or nothing if there
                    // is none. A note follows as " (N) ", with spaces on both sides, only when a
                    // non-empty note child exists: label "L" and note "N" give "L (N) ".
                    labelPlainIterator.Create(rowIterator.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                    output.WriteStringUnchecked(!labelPlainIterator.MoveNext() ? "" : labelPlainIterator.Current.Value);
                    noteCheckIterator.Create(rowIterator.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                    while (noteCheckIterator.MoveNext())
                    {
                        if (string.Equals(noteCheckIterator.Current.Value, ""))
                        {
                            continue;
                        }

                        noteIterator.Create(rowIterator.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                        output.WriteStringUnchecked(" (" + (!noteIterator.MoveNext() ? "" : noteIterator.Current.Value) + ") ");
                        break;
                    }
                }

                // labelText now holds the label, and output again points at the runtime output,
                // where the item row starts.
                XPathNavigator labelText = runtime.EndRtfConstruction(out output);
                // The row is opened here and closed by the last WriteEndElement in the loop body.
                // The namespace declarations put these prefixes in scope on every row element.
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
                // Each item row is fixed at 19pt, the same step used in the filler-height formula.
                // Changing one without the other alters the total table height.
                output.WriteStartAttributeUnchecked("height"); output.WriteStringUnchecked("19pt");
                output.WriteEndAttributeUnchecked();
                // First cell: vertically centred, 5.4pt side padding and 0.5pt solid black borders
                // on all four sides. It stays open until after the call to v.
                output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("display-align"); output.WriteStringUnchecked("center");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("padding-top"); output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("padding-left"); output.WriteStringUnchecked("5.4pt");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("padding-bottom"); output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("padding-right"); output.WriteStringUnchecked("5.4pt");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("border-left-style"); output.WriteStringUnchecked("solid");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("border-left-color"); output.WriteStringUnchecked("black");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("border-left-width"); output.WriteStringUnchecked("0.5pt");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("border-bottom-style"); output.WriteStringUnchecked("solid");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("border-bottom-color"); output.WriteStringUnchecked("black");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("border-bottom-width"); output.WriteStringUnchecked("0.5pt");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("border-top-style"); output.WriteStringUnchecked("solid");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("border-top-color"); output.WriteStringUnchecked("black");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("border-top-width"); output.WriteStringUnchecked("0.5pt");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("border-right-style"); output.WriteStringUnchecked("solid");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("border-right-color"); output.WriteStringUnchecked("black");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("border-right-width"); output.WriteStringUnchecked("0.5pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                // The block and inline carry the 7pt Helvetica text, and a zero-length leader is
                // written ahead of the cell text.
                output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("space-after"); output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("space-after.conditionality"); output.WriteStringUnchecked("retain");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("line-height"); output.WriteStringUnchecked("1.3190500000000002");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("font-family"); output.WriteStringUnchecked("Helvetica");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("font-size"); output.WriteStringUnchecked("7pt");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("language"); output.WriteStringUnchecked("IT");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("font-size"); output.WriteStringUnchecked("7pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("leader-length"); output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                // Every branch below assigns cellText, so it is always set when it is written.
                string cellText;
                // For "F", a flag child equal to "1" leads to the code-dependent branches.
                // Otherwise a kind child equal to "MA" picks between the label form and the code
                // form.
                if (string.Equals(tipo_impegnativa.Value, "F"))
                {
                    bool isFlagged = false;
                    // isFlagged becomes true as soon as any flag child has exactly the value "1".
                    // Values such as "0" or "true" leave it false, and so does a row with no flag
                    // child.
                    flagIterator.Create(rowIterator.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
                    while (flagIterator.MoveNext())
                    {
                        if (string.Equals(flagIterator.Current.Value, "1"))
                        {
                            isFlagged = true;
                            break;
                        }
                    }

                    if (!isFlagged)
                    {
                        bool isMA = false;
                        // The same scan, this time for a kind child equal to exactly "MA".
                        kindIterator.Create(rowIterator.Current, runtime.GetAtomizedName(28), runtime.GetAtomizedName(1));
                        while (kindIterator.MoveNext())
                        {
                            if (string.Equals(kindIterator.Current.Value, "MA"))
                            {
                                isMA = true;
                                break;
                            }
                        }

                        if (!isMA)
                        {
                            // Neither flag nor "MA": the code fragment, a space, then the first
                            // detail child. codeText "(C7)" and detail "X" give "(C7) X"; without
                            // a code, the text starts with the space.
                            detailIterator.Create(rowIterator.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
                            cellText = codeText.Value + " " + (!detailIterator.MoveNext() ? "" : detailIterator.Current.Value);
                        }
                        else
                        {
                            // "MA" without the flag: the label fragment, a space, then the first
                            // description child, e.g. "(L) D".
                            descriptionIterator.Create(rowIterator.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                            cellText = labelText.Value + " " + (!descriptionIterator.MoveNext() ? "" : descriptionIterator.Current.Value);
                        }
                    }
                    else
                    {
                        bool hasCode = false;
                        // With the flag set, the choice depends on whether any code child is
                        // non-empty. This is the same test that decided whether codeText has
                        // content.
                        secondCodeCheckIterator.Create(rowIterator.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                        while (secondCodeCheckIterator.MoveNext())
                        {
                            if (!string.Equals(secondCodeCheckIterator.Current.Value, ""))
                            {
                                hasCode = true;
                                break;
                            }
                        }

                        if (!hasCode)
                        {
                            // No non-empty code: the label fragment, a space, then the first
                            // description child, as in the "MA" case.
                            secondDescriptionIterator.Create(rowIterator.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                            cellText = labelText.Value + " " + (!secondDescriptionIterator.MoveNext() ? "" : secondDescriptionIterator.Current.Value);
                        }
                        else
                        {
                            // With a code: label, space, description, " - ", code, space, detail,
                            // in that order. "(L)", "D", "(C7)" and "X" give "(L) D - (C7) X".
                            // Clearing comes first because the builder is reused across rows.
                            textBuilder.Clear();
                            textBuilder.Concat(labelText.Value);
                            textBuilder.Concat(" ");
                            thirdDescriptionIterator.Create(rowIterator.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                            textBuilder.Concat(!thirdDescriptionIterator.MoveNext() ? "" : thirdDescriptionIterator.Current.Value);
                            textBuilder.Concat(" - ");
                            textBuilder.Concat(codeText.Value);
                            textBuilder.Concat(" ");
                            secondDetailIterator.Create(rowIterator.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
                            textBuilder.Concat(!secondDetailIterator.MoveNext() ? "" : secondDetailIterator.Current.Value);
                            cellText = textBuilder.GetResult();
                        }
                    }
                }
                else
                {
                    bool isAltFlagged = false;
                    // For any other tipo_impegnativa, a different flag child equal to exactly "1"
                    // switches the cell to free text.
                    altFlagIterator.Create(rowIterator.Current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
                    while (altFlagIterator.MoveNext())
                    {
                        if (string.Equals(altFlagIterator.Current.Value, "1"))
                        {
                            isAltFlagged = true;
                            break;
                        }
                    }

                    if (!isAltFlagged)
                    {
                        // Unflagged: the label fragment, " - ", then the first description child.
                        // labelText "L (N) " and description "D" give "L (N)  - D", with two
                        // spaces, because the note part ends in a space.
                        fourthDescriptionIterator.Create(rowIterator.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                        cellText = labelText.Value + " - " + (!fourthDescriptionIterator.MoveNext() ? "" : fourthDescriptionIterator.Current.Value);
                    }
                    else
                    {
                        freeTextIterator.Create(rowIterator.Current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
                        // Flagged: only the first free-text child's value, or empty if the row has
                        // none; neither fragment appears in the cell.
                        cellText = !freeTextIterator.MoveNext() ? "" : freeTextIterator.Current.Value;
                    }
                }

                // The chosen text is written once, as the only text of the inline element, after
                // the leader.
                output.WriteStringUnchecked(cellText);
                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                // v is called while the first cell is still open, and the WriteEndElement after it
                // closes that cell. Anything v writes therefore lands inside that cell.
                v(runtime, rowIterator.Current, labelText, codeText, emptyRowHeight, numPrescriptions, intestazionePrescrizione, tipo_impegnativa, is_fascia_c, esenzione, esenzioneDE, intestazionePrescrizioneTedesco);
                output.WriteEndElement();
                // u is called after the first cell closes but while the row is still open, and the
                // following WriteEndElement closes the row. Both calls get the row node, the two
                // fragments and every computed value.
                u(runtime, rowIterator.Current, labelText, codeText, emptyRowHeight, numPrescriptions, intestazionePrescrizione, tipo_impegnativa, is_fascia_c, esenzione, esenzioneDE, intestazionePrescrizioneTedesco);
                output.WriteEndElement();
            }
        }

        // Called once, after all item rows have been written. It receives the height and count but
        // not current.
        t(runtime, emptyRowHeight, numPrescriptions, intestazionePrescrizione, tipo_impegnativa, is_fascia_c, esenzione, esenzioneDE, intestazionePrescrizioneTedesco);
    }

    /// <summary>
    /// Writes one table-row whose height is height_empty_row.Value, holding three empty cells
    /// bordered like the item cells.
    /// </summary>
    private static void t(XmlQueryRuntime runtime, XPathNavigator height_empty_row, XPathNavigator num_prescrizioni, XPathNavigator intestazionePrescrizione, XPathNavigator tipo_impegnativa, XPathNavigator is_fascia_c, XPathNavigator esenzione, XPathNavigator esenzioneDE, XPathNavigator intestazionePrescrizioneTedesco)
    {
        // Writes go straight to runtime.Output; no temporary tree is involved.
        XmlQueryOutput output = runtime.Output;
        // The same namespace declarations as on each item row, so the filler row carries the same
        // prefixes.
        output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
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
        // The height is the text built in s: with 3 counted items it is "95pt", bringing the table
        // to 152pt.
        output.WriteStartAttributeUnchecked("height"); output.WriteStringUnchecked(height_empty_row.Value);
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // First filler cell: the same padding and borders as the item cells but no display-align.
        // It has no content, so it only draws its borders.
        output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("padding-top"); output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left"); output.WriteStringUnchecked("5.4pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom"); output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right"); output.WriteStringUnchecked("5.4pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-style"); output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-color"); output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-width"); output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-style"); output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-color"); output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-width"); output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-style"); output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-color"); output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-width"); output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-style"); output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-color"); output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-width"); output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Second cell: the same padding and four borders, listed in a different order, plus
        // display-align center.
        output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("padding-top"); output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left"); output.WriteStringUnchecked("5.4pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom"); output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right"); output.WriteStringUnchecked("5.4pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-style"); output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-color"); output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-width"); output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-style"); output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-color"); output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-width"); output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-style"); output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-color"); output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-width"); output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-style"); output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-color"); output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-width"); output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("display-align"); output.WriteStringUnchecked("center");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Third cell: once more the same padding, borders and centring, again empty.
        output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("padding-top"); output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left"); output.WriteStringUnchecked("5.4pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom"); output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right"); output.WriteStringUnchecked("5.4pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-style"); output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-color"); output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-width"); output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-style"); output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-color"); output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-bottom-width"); output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-style"); output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-color"); output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-top-width"); output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-style"); output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-color"); output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-left-width"); output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("display-align"); output.WriteStringUnchecked("center");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Closes the row opened at the start of t.
        output.WriteEndElement();
    }
}

#pragma warning restore 1591
