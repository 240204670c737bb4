/*
 * Turns a list of prescription entries under the context node into XSL-FO table rows, one per
 * entry, plus one final filler row. s first reads the context node into text fragments: a
 * "true"/"false" flag, a type code, an entry count, and a filler height computed from that count.
 * For each entry it builds two bracketed strings, writes a row with a first cell whose text
 * depends on the type code and on flag children, and hands the rest of the row to v and u. After
 * the loop it calls t, which writes the filler row using the computed height.
 */
using System;
using System.Data.Sql;
using System.Data.SqlTypes;
using System.IO;
using System.Security.Permissions;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
public static partial class DEMAT_TELBELIA_to_PROMEMORIA {
    /// <summary>
    /// Writes all entry rows for the context node and then the filler row. The values derived here
    /// are wrapped as text fragment navigators and passed unchanged to v, u and t. esenzione is
    /// only forwarded and is never read here.
    /// </summary>
    private static void s(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator esenzione) {
        // These iterators are structs, and Create re-initializes them, so each one is reused for
        // every entry without any leftover state. Most are used once per entry, at one point in
        // the branch logic.
        ElementContentIterator fasciaIterator = default(ElementContentIterator), tipoIterator = default(ElementContentIterator), countListIterator = default(ElementContentIterator);
        NodeKindContentIterator countChildIterator = default(NodeKindContentIterator);
        ElementContentIterator listIterator = default(ElementContentIterator), prescriptionIterator = default(ElementContentIterator), firstCheckIterator = default(ElementContentIterator), firstValueIterator = default(ElementContentIterator), secondCheckIterator = default(ElementContentIterator), flagIterator = default(ElementContentIterator), firstNonEmptyIterator = default(ElementContentIterator), dashedValueIterator = default(ElementContentIterator), secondValueIterator = default(ElementContentIterator), fFlagIterator = default(ElementContentIterator), maIterator = default(ElementContentIterator), firstDescIterator = default(ElementContentIterator), secondDescIterator = default(ElementContentIterator), fFirstCheckIterator = default(ElementContentIterator), fSecondDescIterator = default(ElementContentIterator);
        // Shared across loop iterations, so it is cleared before each use.
        StringConcat builder = default(StringConcat);
        ElementContentIterator combinedSecondDescIterator = default(ElementContentIterator), combinedFirstDescIterator = default(ElementContentIterator), otherFlagIterator = default(ElementContentIterator), otherDescIterator = default(ElementContentIterator), otherAltIterator = default(ElementContentIterator);
        // Local handle to the current writer. StartRtfConstruction and EndRtfConstruction reassign
        // it through their out parameters, so every write goes to whichever target is active at
        // that moment.
        XmlQueryOutput output = runtime.Output;
        // Reads the first child named by atomized entry 17. If there is no such child, the empty
        // string is used, Contains returns false, and the flag becomes "false".
        fasciaIterator.Create(context, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
        // The flag is stored as the text "true" or "false" rather than a bool, because v, u and t
        // take XPathNavigator arguments. The second argument is the stylesheet's base URI.
        XPathNavigator is_fascia_c = runtime.TextRtfConstruction(!XsltFunctions.Contains(!fasciaIterator.MoveNext() ? "" : fasciaIterator.Current.Value, "|") ? "false" : "true", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TELBELIA_to_PROMEMORIA.xsl");
        // The value of the first child named by entry 18, or "" if there is none. It is compared
        // with "F" below to choose how each row's text is built.
        tipoIterator.Create(context, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
        XPathNavigator tipo_impegnativa = runtime.TextRtfConstruction(!tipoIterator.MoveNext() ? "" : tipoIterator.Current.Value, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TELBELIA_to_PROMEMORIA.xsl");
        // Counts every element child, of any name, of every child named by entry 19. The loop
        // further down walks only entry-20 children of the same nodes, so the two figures can
        // differ.
        int count = 0;
        countListIterator.Create(context, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
        while (countListIterator.MoveNext()) {
            countChildIterator.Create(countListIterator.Current, XPathNodeType.Element);
            while (countChildIterator.MoveNext()) {
                count = count + 1;
            }
        }
        
        // The integer count goes through double to XPath string form, so 2 becomes "2". It is
        // parsed back as a double on the next line.
        XPathNavigator num_prescrizioni = runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(count)), "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TELBELIA_to_PROMEMORIA.xsl");
        // The filler height is (2 − count) × 0.7 followed by "cm". A count of 0 gives "1.4cm", 1
        // gives "0.7cm" and 2 gives "0cm", so the entry rows plus the filler add up to 1.4cm while
        // there are at most two entries.
        XPathNavigator height_empty_row = runtime.TextRtfConstruction(string.Concat(XsltConvert.ToString((2.0 - XsltConvert.ToDouble(num_prescrizioni.Value)) * 0.7), "cm"), "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TELBELIA_to_PROMEMORIA.xsl");
        listIterator.Create(context, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
        while (listIterator.MoveNext()) {
            // One table row is written for each entry-20 child of each entry-19 list.
            prescriptionIterator.Create(listIterator.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
            while (prescriptionIterator.MoveNext()) {
                // Redirects output into a temporary fragment so the bracketed text can be captured
                // as a string instead of going into the document.
                runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TELBELIA_to_PROMEMORIA.xsl", out output);
                firstCheckIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                // True if any entry-21 child is non-empty.
                bool hasFirst = false;
                while (firstCheckIterator.MoveNext()) {
                    if (!string.Equals(firstCheckIterator.Current.Value, "")) {
                        hasFirst = true;
                        break;
                    }
                }
                
                if (hasFirst) {
                    // A fresh iterator writes the value of the first entry-21 child, which can be
                    // empty even when a later one set hasFirst. For example, a value AB gives
                    // "(AB)"; if no child is non-empty, the fragment stays empty.
                    firstValueIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                    output.WriteStringUnchecked(string.Concat("(", !firstValueIterator.MoveNext() ? "" : firstValueIterator.Current.Value, ")"));
                }
                
                // Closes the fragment and restores output to the outer writer. The row elements
                // below rely on this restore, or they would be written into the fragment.
                XPathNavigator bracketedFirst = runtime.EndRtfConstruction(out output);
                // The second bracketed string is captured the same way, from entry-22 children.
                runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TELBELIA_to_PROMEMORIA.xsl", out output);
                secondCheckIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
                bool hasSecond = false;
                while (secondCheckIterator.MoveNext()) {
                    if (!string.Equals(secondCheckIterator.Current.Value, "")) {
                        hasSecond = true;
                        break;
                    }
                }
                
                if (hasSecond) {
                    flagIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
                    // dashed is true only when some entry-23 child equals "1" and some entry-21
                    // child is non-empty. The outer loop stops at the first "1", whether or not
                    // the inner search succeeds.
                    bool dashed = false;
                    while (flagIterator.MoveNext()) {
                        if (string.Equals(flagIterator.Current.Value, "1")) {
                            firstNonEmptyIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                            while (firstNonEmptyIterator.MoveNext()) {
                                if (!string.Equals(firstNonEmptyIterator.Current.Value, "")) {
                                    dashed = true;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    
                    string secondText;
                    // With dashed set, a value X gives " - (X)"; otherwise it gives "(X)". In both
                    // cases the value comes from the first entry-22 child.
                    if (dashed) {
                        dashedValueIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
                        secondText = string.Concat(" - (", !dashedValueIterator.MoveNext() ? "" : dashedValueIterator.Current.Value, ")");
                    } else {
                        secondValueIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
                        secondText = string.Concat("(", !secondValueIterator.MoveNext() ? "" : secondValueIterator.Current.Value, ")");
                    }
                    output.WriteStringUnchecked(secondText);
                }
                
                // Both bracketed strings are now fixed for this entry and are reused in the row
                // text and in the calls to v and u.
                XPathNavigator bracketedSecond = runtime.EndRtfConstruction(out output);
                // The checked WriteStartElement is used here, so the writer itself closes any
                // pending content. The namespace declarations are placed on each row element.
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
                // Every entry row gets a fixed 0.7cm height, which is the unit height_empty_row is
                // based on.
                output.WriteStartAttributeUnchecked("height");
                output.WriteStringUnchecked("0.7cm");
                output.WriteEndAttributeUnchecked();
                // First cell of the row: 5.4pt left and right padding and a 0.5pt solid black
                // border on all four sides. It is started with the checked call, so no explicit
                // StartElementContentUnchecked is needed after the row's height attribute.
                output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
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
                // The unchecked writers do not close the attribute section themselves, so this
                // call must come before writing the child block.
                output.StartElementContentUnchecked();
                // The block sets the paragraph font, spacing and language. The inline inside it
                // overrides the size to 7.9pt for the row text.
                output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("space-after");
                output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("space-after.conditionality");
                output.WriteStringUnchecked("retain");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("line-height");
                // The line-height is written exactly as this literal string.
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
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("font-size");
                output.WriteStringUnchecked("7.9pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                // A zero-length leader written as an empty element ahead of the text.
                output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("leader-length");
                output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                // rowText is assigned on every branch below before it is written, so it is always
                // set.
                string rowText;
                // Compared against the text of tipo_impegnativa, which is "" when the entry-18
                // child is absent; that case falls into the else branch.
                if (string.Equals(tipo_impegnativa.Value, "F")) {
                    fFlagIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
                    bool fFlag = false;
                    // fFlag is true if any entry-23 child equals "1", the same test that fed
                    // dashed.
                    while (fFlagIterator.MoveNext()) {
                        if (string.Equals(fFlagIterator.Current.Value, "1")) {
                            fFlag = true;
                            break;
                        }
                    }
                    
                    if (!fFlag) {
                        // With no flag, an entry-24 child equal to "MA" selects the second
                        // bracketed string and the first entry-26 child. For example, X and D2
                        // with "MA" give "(X) D2".
                        maIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                        bool isMa = false;
                        while (maIterator.MoveNext()) {
                            if (string.Equals(maIterator.Current.Value, "MA")) {
                                isMa = true;
                                break;
                            }
                        }
                        
                        if (!isMa) {
                            // Otherwise the text is bracketedFirst, a space, and the first
                            // entry-25 child, such as "(AB) D1".
                            firstDescIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                            rowText = string.Concat(bracketedFirst.Value, " ", !firstDescIterator.MoveNext() ? "" : firstDescIterator.Current.Value);
                        } else {
                            secondDescIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                            rowText = string.Concat(bracketedSecond.Value, " ", !secondDescIterator.MoveNext() ? "" : secondDescIterator.Current.Value);
                        }
                    } else {
                        // With the flag set, the result depends on whether any entry-21 child is
                        // non-empty, which is the same condition that made dashed true.
                        fFirstCheckIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                        bool fHasFirst = false;
                        while (fFirstCheckIterator.MoveNext()) {
                            if (!string.Equals(fFirstCheckIterator.Current.Value, "")) {
                                fHasFirst = true;
                                break;
                            }
                        }
                        
                        if (!fHasFirst) {
                            // No non-empty entry-21 child: the text is bracketedSecond, a space,
                            // and the first entry-26 child.
                            fSecondDescIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                            rowText = string.Concat(bracketedSecond.Value, " ", !fSecondDescIterator.MoveNext() ? "" : fSecondDescIterator.Current.Value);
                        } else {
                            // Otherwise both parts are joined: bracketedSecond, a space, the
                            // entry-26 value, " - ", bracketedFirst, a space, and the entry-25
                            // value. Here bracketedSecond already carries its own " - " prefix
                            // whenever it is not empty.
                            builder.Clear();
                            builder.Concat(bracketedSecond.Value);
                            builder.Concat(" ");
                            combinedSecondDescIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                            builder.Concat(!combinedSecondDescIterator.MoveNext() ? "" : combinedSecondDescIterator.Current.Value);
                            builder.Concat(" - ");
                            builder.Concat(bracketedFirst.Value);
                            builder.Concat(" ");
                            combinedFirstDescIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                            builder.Concat(!combinedFirstDescIterator.MoveNext() ? "" : combinedFirstDescIterator.Current.Value);
                            rowText = builder.GetResult();
                        }
                    }
                } else {
                    // Any type code other than "F" checks entry-27 children for "1" instead of
                    // entry-23.
                    otherFlagIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
                    bool otherFlag = false;
                    while (otherFlagIterator.MoveNext()) {
                        if (string.Equals(otherFlagIterator.Current.Value, "1")) {
                            otherFlag = true;
                            break;
                        }
                    }
                    
                    if (!otherFlag) {
                        // Without that flag, the text is bracketedSecond, a space, and the first
                        // entry-26 child.
                        otherDescIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                        rowText = string.Concat(bracketedSecond.Value, " ", !otherDescIterator.MoveNext() ? "" : otherDescIterator.Current.Value);
                    } else {
                        // With the flag, the text is only the first entry-28 child's value, or ""
                        // if there is none, with no bracketed prefix.
                        otherAltIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(28), runtime.GetAtomizedName(1));
                        rowText = !otherAltIterator.MoveNext() ? "" : otherAltIterator.Current.Value;
                    }
                }
                // Written as plain text inside the inline element.
                output.WriteStringUnchecked(rowText);
                // Only the inline and block are closed here. The first cell opened above is still
                // open when v is called.
                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                // v receives the entry node and every value computed so far, written into the same
                // output between the block and the next WriteEndElement.
                v(runtime, prescriptionIterator.Current, bracketedSecond, bracketedFirst, height_empty_row, num_prescrizioni, tipo_impegnativa, is_fascia_c, esenzione);
                // Closes the innermost element still open after v returns.
                output.WriteEndElement();
                // u receives the same arguments as v.
                u(runtime, prescriptionIterator.Current, bracketedSecond, bracketedFirst, height_empty_row, num_prescrizioni, tipo_impegnativa, is_fascia_c, esenzione);
                // Closes the innermost element still open after u, which ends this entry's output.
                output.WriteEndElement();
            }
        }
        
        // Runs once after all entries, including when there are none, so the filler row is always
        // written.
        t(runtime, height_empty_row, num_prescrizioni, tipo_impegnativa, is_fascia_c, esenzione);
    }
    
    /// <summary>
    /// Writes one table row of three empty cells whose height is height_empty_row, for example
    /// "1.4cm" when there are no entries. Only height_empty_row is read; the other parameters are
    /// not used here.
    /// </summary>
    private static void t(XmlQueryRuntime runtime, XPathNavigator height_empty_row, XPathNavigator num_prescrizioni, XPathNavigator tipo_impegnativa, XPathNavigator is_fascia_c, XPathNavigator esenzione) {
        XmlQueryOutput output = runtime.Output;
        // Like the entry rows, this is a checked start with the same namespace declarations.
        // Because unchecked declaration writers are used here, the order must stay the same:
        // declarations, then attributes, then content.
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
        output.WriteStartAttributeUnchecked("height");
        output.WriteStringUnchecked(height_empty_row.Value);
        output.WriteEndAttributeUnchecked();
        // Must come before the first unchecked cell, since the unchecked calls do not close the
        // row's attribute section on their own.
        output.StartElementContentUnchecked();
        // The first cell matches the entry rows' first cell: same padding, borders on all sides,
        // and no vertical alignment.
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
        // The cell has no content. Its content section is opened and closed immediately, so only
        // its borders and height show.
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // The second cell adds display-align center to the same padding and four borders.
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
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // The third cell has the same properties as the second, with its border attributes written
        // in a different order.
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
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Closes the row with the checked writer, balancing the checked WriteStartElement that
        // opened it.
        output.WriteEndElement();
    }
}
