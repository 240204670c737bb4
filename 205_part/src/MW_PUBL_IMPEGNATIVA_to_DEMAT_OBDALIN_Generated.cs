/*
 * Builds an XML list of Prescrizione elements from an input document. br opens the list element
 * and walks items two levels below parent_of_cfg. For each item it reads an identifier attribute
 * and searches the whole document for entries with the same identifier, deriving a tariff code,
 * the collected names, a not-substitutable flag with its reason, and an active-ingredient-only
 * flag. It writes CodProdPrest itself and hands the rest to bt with the global parameters. bt
 * forwards to ce; after the loop, bs forwards to bu. Arguments match by position while the
 * globals' order changes between methods.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;
using System.Collections.Generic;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_OBDALIN {
    /// <summary>
    /// Writes one ElencoPrescrizioni element holding one Prescrizione per item, then whatever bs
    /// adds. tipo_impegnativa picks the lookups: "A" and "V" fill a tariff code, while "F" fills
    /// the name flag, its reason, the active-ingredient flag and the product code. Any other value
    /// leaves those texts empty and writes no CodProdPrest. Every lookup restarts from the document
    /// root, so the work grows with the number of items times the size of the document.
    /// </summary>
    private static void br(XmlQueryRuntime runtime, XPathNavigator parent_of_cfg, XPathNavigator nota_cuf_2, XPathNavigator nota_cuf_1, XPathNavigator marca_urg, XPathNavigator diagnosiConRao, XPathNavigator farmaci_stampa_icd9, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_lista_56, XPathNavigator opzione_icd9, XPathNavigator codEsenzione, XPathNavigator referring_doctor_contratto, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator motivo, XPathNavigator codice_pacc, XPathNavigator testata_2, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator marca_r, XPathNavigator diagnosi, XPathNavigator urgenza, XPathNavigator marca_sra_s, XPathNavigator marca_sra_r, XPathNavigator marca_sra, XPathNavigator marca_urg_b, XPathNavigator marca_urg_d, XPathNavigator marca_urg_p, XPathNavigator marca_urg_u) {
        // Iterators and navigators are declared once and re-created or re-synced on each pass.
        // Each lookup has its own set, because a navigator left on an attribute or deep in a
        // search cannot serve as another search's starting point.
        ElementContentIterator groupIter = default, itemIter = default;
        XPathNavigator idNav = default;
        ElementContentIterator aRootIter = default;
        XPathNavigator aRootNav = default;
        ElementContentIterator aGroupIter = default, aItemIter = default;
        XPathNavigator aItemNav = default;
        ElementContentIterator aCodeIter = default, vRootIter = default;
        XPathNavigator vRootNav = default;
        ElementContentIterator vGroupIter = default, vItemIter = default;
        XPathNavigator vItemNav = default;
        ElementContentIterator vCodeIter = default;
        XmlQueryNodeSequence names = default;
        ElementContentIterator nameRootIter = default;
        XPathNavigator nameRootNav = default;
        ElementContentIterator nameGroupIter = default, nameItemIter = default;
        XPathNavigator nameItemNav = default;
        ElementContentIterator nameIter = default, principleRootIter = default;
        XPathNavigator principleRootNav = default;
        ElementContentIterator principleGroupIter = default, principleItemIter = default;
        XPathNavigator principleItemNav = default;
        ElementContentIterator principleFlagIter = default, codeRootIter = default;
        XPathNavigator codeRootNav = default;
        ElementContentIterator codeGroupIter = default, codeItemIter = default;
        XPathNavigator codeItemNav = default;
        ElementContentIterator codeIter = default, anyRootIter = default;
        XPathNavigator anyRootNav = default;
        ElementContentIterator anyFirstIter = default, anySecondIter = default, anyValueIter = default, emptyRootIter = default;
        XPathNavigator emptyRootNav = default;
        ElementContentIterator emptyFirstIter = default, emptySecondIter = default, emptyValueIter = default, firstRootIter = default;
        XPathNavigator firstRootNav = default;
        ElementContentIterator firstFirstIter = default, firstSecondIter = default, firstValueIter = default, starRootIter = default;
        XPathNavigator starRootNav = default;
        ElementContentIterator starFirstIter = default, starSecondIter = default, starValueIter = default, charRootIter = default;
        XPathNavigator charRootNav = default;
        ElementContentIterator charFirstIter = default, charSecondIter = default, charValueIter = default;
        XmlQueryOutput output = runtime.Output;
        // The list element stays open until after bs returns, so every Prescrizione and anything
        // written during bs become its children.
        output.WriteStartElementLocalName("ElencoPrescrizioni");
        output.WriteNamespaceDeclaration("tool", "http://tools.example/xslt-tools");
        // counter is never reset between groups, so positions run across the whole input. With two
        // items in the first group and one in the second, the third Prescrizione gets position 3.
        int counter = 0;
        // The outer loop walks the named children of parent_of_cfg and the inner loop the named
        // children of each. Only items reached along this two-level path produce a Prescrizione.
        groupIter.Create(parent_of_cfg, runtime.GetAtomizedName(61), runtime.GetAtomizedName(1));
        while (groupIter.MoveNext()) {
            itemIter.Create(groupIter.Current, runtime.GetAtomizedName(62), runtime.GetAtomizedName(1));
            while (itemIter.MoveNext()) {
                counter++;
                // Kept as a double because bt takes num_riga as Double and the note choice below
                // compares it with 1d and 2d.
                double position = XsltConvert.ToDouble(counter);
                output.WriteStartElementLocalName("Prescrizione");
                // idNav is re-synced to each item because MoveToAttribute leaves it sitting on the
                // attribute.
                idNav = SyncToNavigator(idNav, itemIter.Current);
                // This is the item's identifier attribute, or "" when the item has none. Wrapped
                // as a text fragment, its Value is compared by every lookup below and passed on to
                // bt. An item without the attribute matches only entries whose attribute exists
                // but is empty.
                XPathNavigator prescriptionId = runtime.TextRtfConstruction(!idNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) ? "" : idNav.Value, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

                // For "A", the code is the first named child of the first matching entry that has
                // such a child. "V" runs the same search under other group and item names. Any
                // other type leaves the text empty.
                string tariffCodeText = "";
                if (String.Equals(tipo_impegnativa.Value, "A")) {
                    aRootNav = SyncToNavigator(aRootNav, itemIter.Current);
                    // Moving to the root makes the search cover the whole document that holds the
                    // item, not just the item's subtree.
                    aRootNav.MoveToRoot();
                    bool foundA = false;
                    aRootIter.Create(aRootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                    // Every loop level tests !foundA, so the first hit ends all three loops
                    // together and leaves aCodeIter on the matching node for the read below.
                    while (!foundA && aRootIter.MoveNext()) {
                        aGroupIter.Create(aRootIter.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                        while (!foundA && aGroupIter.MoveNext()) {
                            aItemIter.Create(aGroupIter.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                            while (!foundA && aItemIter.MoveNext()) {
                                aItemNav = SyncToNavigator(aItemNav, aItemIter.Current);
                                if (aItemNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && String.Equals(aItemNav.Value, prescriptionId.Value)) {
                                    aCodeIter.Create(aItemIter.Current, runtime.GetAtomizedName(115), runtime.GetAtomizedName(1));
                                    // MoveNext decides the result. An entry that matches but has
                                    // no code child leaves foundA false, and the search continues
                                    // with later entries.
                                    foundA = aCodeIter.MoveNext();
                                }
                            }
                        }
                    }
                    if (foundA) {
                        // Read only on a hit, because otherwise aCodeIter may never have been
                        // created for a match or may be past its end.
                        tariffCodeText = aCodeIter.Current.Value;
                    }
                } else if (String.Equals(tipo_impegnativa.Value, "V")) {
                    vRootNav = SyncToNavigator(vRootNav, itemIter.Current);
                    vRootNav.MoveToRoot();
                    bool foundV = false;
                    // Same search as for "A", except the group and item element names differ; the
                    // identifier attribute and code child names are shared.
                    vRootIter.Create(vRootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                    while (!foundV && vRootIter.MoveNext()) {
                        vGroupIter.Create(vRootIter.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                        while (!foundV && vGroupIter.MoveNext()) {
                            vItemIter.Create(vGroupIter.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                            while (!foundV && vItemIter.MoveNext()) {
                                vItemNav = SyncToNavigator(vItemNav, vItemIter.Current);
                                if (vItemNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && String.Equals(vItemNav.Value, prescriptionId.Value)) {
                                    vCodeIter.Create(vItemIter.Current, runtime.GetAtomizedName(115), runtime.GetAtomizedName(1));
                                    foundV = vCodeIter.MoveNext();
                                }
                            }
                        }
                    }
                    if (foundV) {
                        tariffCodeText = vCodeIter.Current.Value;
                    }
                }
                // Holds "" unless one of the two searches hit.
                XPathNavigator tariffCode = runtime.TextRtfConstruction(tariffCodeText, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

                // Collects every name child of every matching entry with no early stop, so
                // repeated identifiers contribute all their names in document order. CreateOrReuse
                // lets one sequence object serve all items.
                names = XmlQueryNodeSequence.CreateOrReuse(names);
                nameRootNav = SyncToNavigator(nameRootNav, itemIter.Current);
                nameRootNav.MoveToRoot();
                nameRootIter.Create(nameRootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                while (nameRootIter.MoveNext()) {
                    nameGroupIter.Create(nameRootIter.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                    while (nameGroupIter.MoveNext()) {
                        nameItemIter.Create(nameGroupIter.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                        while (nameItemIter.MoveNext()) {
                            nameItemNav = SyncToNavigator(nameItemNav, nameItemIter.Current);
                            if (nameItemNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && String.Equals(nameItemNav.Value, prescriptionId.Value)) {
                                nameIter.Create(nameItemIter.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
                                while (nameIter.MoveNext()) {
                                    // AddClone stores a copy, so the stored nodes stay put when
                                    // nameIter moves on.
                                    names.AddClone(nameIter.Current);
                                }
                            }
                        }
                    }
                }

                string notSubstitutableText = "";
                if (String.Equals(tipo_impegnativa.Value, "F")) {
                    // Only the first collected name is tested: "si" when it contains "®",
                    // otherwise "". With no names the test runs on "" and yields "". Example: a
                    // first name "X®" gives "si", while the symbol in a second name is ignored.
                    notSubstitutableText = !XsltFunctions.Contains(names.Count == 0 ? "" : names[0].Value, "®") ? "" : "si";
                }
                XPathNavigator notSubstitutable = runtime.TextRtfConstruction(notSubstitutableText, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

                // Unlike the other searches, every flag child of a matching entry is checked. If
                // none equals "A", the search moves on to later matching entries, and the first
                // "A" anywhere sets "si".
                string activeIngredientOnlyText = "";
                if (String.Equals(tipo_impegnativa.Value, "F")) {
                    principleRootNav = SyncToNavigator(principleRootNav, itemIter.Current);
                    principleRootNav.MoveToRoot();
                    bool foundPrinciple = false;
                    principleRootIter.Create(principleRootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                    while (!foundPrinciple && principleRootIter.MoveNext()) {
                        principleGroupIter.Create(principleRootIter.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                        while (!foundPrinciple && principleGroupIter.MoveNext()) {
                            principleItemIter.Create(principleGroupIter.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                            while (!foundPrinciple && principleItemIter.MoveNext()) {
                                principleItemNav = SyncToNavigator(principleItemNav, principleItemIter.Current);
                                if (principleItemNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && String.Equals(principleItemNav.Value, prescriptionId.Value)) {
                                    principleFlagIter.Create(principleItemIter.Current, runtime.GetAtomizedName(64), runtime.GetAtomizedName(1));
                                    while (!foundPrinciple && principleFlagIter.MoveNext()) {
                                        // The comparison is exact, so "a" or " A" does not set the
                                        // flag.
                                        foundPrinciple = String.Equals(principleFlagIter.Current.Value, "A");
                                    }
                                }
                            }
                        }
                    }
                    if (foundPrinciple) {
                        activeIngredientOnlyText = "si";
                    }
                }
                XPathNavigator activeIngredientOnly = runtime.TextRtfConstruction(activeIngredientOnlyText, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

                // For "F", an active-ingredient-only item gets an empty CodProdPrest. Otherwise
                // the element holds the code of the first matching entry that has a code child.
                if (String.Equals(tipo_impegnativa.Value, "F")) {
                    if (String.Equals(activeIngredientOnly.Value, "si")) {
                        output.WriteStartElementLocalName("CodProdPrest");
                        output.WriteEndElement();
                    } else {
                        output.WriteStartElementLocalName("CodProdPrest");
                        output.StartElementContentUnchecked();
                        codeRootNav = SyncToNavigator(codeRootNav, itemIter.Current);
                        codeRootNav.MoveToRoot();
                        bool foundCode = false;
                        codeRootIter.Create(codeRootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                        while (!foundCode && codeRootIter.MoveNext()) {
                            codeGroupIter.Create(codeRootIter.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                            while (!foundCode && codeGroupIter.MoveNext()) {
                                codeItemIter.Create(codeGroupIter.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                                while (!foundCode && codeItemIter.MoveNext()) {
                                    codeItemNav = SyncToNavigator(codeItemNav, codeItemIter.Current);
                                    if (codeItemNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && String.Equals(codeItemNav.Value, prescriptionId.Value)) {
                                        codeIter.Create(codeItemIter.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                                        foundCode = codeIter.MoveNext();
                                    }
                                }
                            }
                        }
                        // With no match the element is still written, with an empty string as its
                        // text.
                        string productCode = foundCode ? codeIter.Current.Value : "";
                        output.WriteStringUnchecked(productCode);
                        output.WriteEndElement();
                    }
                } else if (String.Equals(tipo_impegnativa.Value, "A")) {
                    output.WriteStartElementLocalName("CodProdPrest");
                    // A tariff code is written only when it is non-empty and starts with neither
                    // "MW" nor "DRG"; otherwise CodProdPrest stays empty. Example: "89.7" is
                    // written, while "MW12" and "DRG3" give an empty element.
                    if (tariffCode.Value.Length > 0 && !XsltFunctions.StartsWith(tariffCode.Value, "MW") && !XsltFunctions.StartsWith(tariffCode.Value, "DRG")) {
                        output.StartElementContentUnchecked();
                        output.WriteStringUnchecked(tariffCode.Value);
                    }
                    output.WriteEndElement();
                } else if (String.Equals(tipo_impegnativa.Value, "V")) {
                    // Identical to the "A" branch. A type outside "F", "A" and "V" gets no
                    // CodProdPrest at all.
                    output.WriteStartElementLocalName("CodProdPrest");
                    if (tariffCode.Value.Length > 0 && !XsltFunctions.StartsWith(tariffCode.Value, "MW") && !XsltFunctions.StartsWith(tariffCode.Value, "DRG")) {
                        output.StartElementContentUnchecked();
                        output.WriteStringUnchecked(tariffCode.Value);
                    }
                    output.WriteEndElement();
                }

                // The reason is computed only when notSubstitutable is "si", which only type "F"
                // can produce. The checks run in order: "4" when no value element exists, "4" when
                // any value element is empty, and only then is a character taken from a value.
                string reasonText = "";
                if (String.Equals(notSubstitutable.Value, "si")) {
                    anyRootNav = SyncToNavigator(anyRootNav, itemIter.Current);
                    anyRootNav.MoveToRoot();
                    bool hasValue = false;
                    anyRootIter.Create(anyRootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                    // True as soon as any value element exists along the fixed path from the root.
                    // No identifier is compared, so the check concerns the whole document, not
                    // this item.
                    while (!hasValue && anyRootIter.MoveNext()) {
                        anyFirstIter.Create(anyRootIter.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                        while (!hasValue && anyFirstIter.MoveNext()) {
                            anySecondIter.Create(anyFirstIter.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                            while (!hasValue && anySecondIter.MoveNext()) {
                                anyValueIter.Create(anySecondIter.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                                hasValue = anyValueIter.MoveNext();
                            }
                        }
                    }
                    if (!hasValue) {
                        reasonText = "4";
                    } else {
                        emptyRootNav = SyncToNavigator(emptyRootNav, itemIter.Current);
                        emptyRootNav.MoveToRoot();
                        bool hasEmpty = false;
                        emptyRootIter.Create(emptyRootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                        // Unlike the existence check, value elements are visited one by one until
                        // an empty one turns up, so a single empty value anywhere yields "4". A
                        // value holding only spaces is not empty.
                        while (!hasEmpty && emptyRootIter.MoveNext()) {
                            emptyFirstIter.Create(emptyRootIter.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                            while (!hasEmpty && emptyFirstIter.MoveNext()) {
                                emptySecondIter.Create(emptyFirstIter.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                                while (!hasEmpty && emptySecondIter.MoveNext()) {
                                    emptyValueIter.Create(emptySecondIter.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                                    while (!hasEmpty && emptyValueIter.MoveNext()) {
                                        hasEmpty = String.Equals(emptyValueIter.Current.Value, "");
                                    }
                                }
                            }
                        }
                        if (hasEmpty) {
                            reasonText = "4";
                        } else {
                            bool reasonSet = false;
                            // The special rule applies only when codRegione is exactly "180" and
                            // the first value element contains " *". Then the reason is the third
                            // character after that marker.
                            if (String.Equals(codRegione.Value, "180")) {
                                firstRootNav = SyncToNavigator(firstRootNav, itemIter.Current);
                                firstRootNav.MoveToRoot();
                                bool foundFirst = false;
                                firstRootIter.Create(firstRootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                                while (!foundFirst && firstRootIter.MoveNext()) {
                                    firstFirstIter.Create(firstRootIter.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                                    while (!foundFirst && firstFirstIter.MoveNext()) {
                                        firstSecondIter.Create(firstFirstIter.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                                        while (!foundFirst && firstSecondIter.MoveNext()) {
                                            firstValueIter.Create(firstSecondIter.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                                            foundFirst = firstValueIter.MoveNext();
                                        }
                                    }
                                }
                                string firstValue = foundFirst ? firstValueIter.Current.Value : "";
                                if (XsltFunctions.Contains(firstValue, " *")) {
                                    // This search repeats the one just above and lands on the same
                                    // first value element, so starValue equals firstValue.
                                    starRootNav = SyncToNavigator(starRootNav, itemIter.Current);
                                    starRootNav.MoveToRoot();
                                    bool foundStar = false;
                                    starRootIter.Create(starRootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                                    while (!foundStar && starRootIter.MoveNext()) {
                                        starFirstIter.Create(starRootIter.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                                        while (!foundStar && starFirstIter.MoveNext()) {
                                            starSecondIter.Create(starFirstIter.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                                            while (!foundStar && starSecondIter.MoveNext()) {
                                                starValueIter.Create(starSecondIter.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                                                foundStar = starValueIter.MoveNext();
                                            }
                                        }
                                    }
                                    string starValue = foundStar ? starValueIter.Current.Value : "";
                                    // XPath substring counts from 1. Example: "AB *xy5z" leaves
                                    // "xy5z" after the marker, and position 3 gives "5"; a shorter
                                    // tail such as "xy" yields "".
                                    reasonText = XsltFunctions.Substring(XsltFunctions.SubstringAfter(starValue, " *"), 3d, 1d);
                                    reasonSet = true;
                                }
                            }
                            // Reached for every other region, and for "180" without the marker.
                            // The reason is the first character of the first value element, e.g.
                            // "2 text" gives "2".
                            if (!reasonSet) {
                                charRootNav = SyncToNavigator(charRootNav, itemIter.Current);
                                charRootNav.MoveToRoot();
                                bool foundChar = false;
                                charRootIter.Create(charRootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                                while (!foundChar && charRootIter.MoveNext()) {
                                    charFirstIter.Create(charRootIter.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                                    while (!foundChar && charFirstIter.MoveNext()) {
                                        charSecondIter.Create(charFirstIter.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                                        while (!foundChar && charSecondIter.MoveNext()) {
                                            charValueIter.Create(charSecondIter.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                                            foundChar = charValueIter.MoveNext();
                                        }
                                    }
                                }
                                string charValue = foundChar ? charValueIter.Current.Value : "";
                                reasonText = XsltFunctions.Substring(charValue, 1d, 1d);
                            }
                        }
                    }
                }
                XPathNavigator notSubstitutableReason = runtime.TextRtfConstruction(reasonText, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");
                XPathNavigator currentItem = itemIter.Current;
                // StartRtfConstruction swaps output to a temporary fragment writer, so the note
                // text goes into a fragment rather than into Prescrizione. Position 1 takes
                // nota_cuf_1 and position 2 takes nota_cuf_2. Every later position gets an empty
                // fragment, and an empty note writes nothing.
                runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
                if (position == 1d && !String.Equals(nota_cuf_1.Value, "")) {
                    output.WriteStringUnchecked(nota_cuf_1.Value);
                }
                if (position == 2d && !String.Equals(nota_cuf_2.Value, "")) {
                    output.WriteStringUnchecked(nota_cuf_2.Value);
                }
                // EndRtfConstruction runs as an argument before bt starts; it restores output to
                // the enclosing writer and yields the fragment as nota_cuf. By position,
                // currentItem becomes parent_of_cfg, activeIngredientOnly solo_principio_attivo,
                // notSubstitutableReason motivo_per_non_sostituibile, notSubstitutable
                // non_sostituibile, names nome_prescrizione, tariffCode
                // codice_nomenclatore_tariffario, prescriptionId io_id_prescrizione and position
                // num_riga.
                bt(runtime, currentItem, activeIngredientOnly, notSubstitutableReason, notSubstitutable, names, tariffCode, prescriptionId, runtime.EndRtfConstruction(out output), position, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, urgenza, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao, marca_urg, nota_cuf_1, nota_cuf_2);
                // Closes the Prescrizione opened at the top of the loop. This relies on output
                // having been restored by EndRtfConstruction just above.
                output.WriteEndElement();
            }
        }
        // Runs once after all items, still inside ElencoPrescrizioni, so anything written during
        // bs follows the last Prescrizione.
        bs(runtime, parent_of_cfg, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, urgenza, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao, marca_urg, nota_cuf_1, nota_cuf_2);
        // Written even when no items were found, giving a list element with no Prescrizione
        // children.
        output.WriteEndElement();
    }
    /// <summary>
    /// Passes parent_of_cfg and every global on to bu and writes nothing itself. Only the order of
    /// the globals changes.
    /// </summary>
    private static void bs(XmlQueryRuntime runtime, XPathNavigator parent_of_cfg, XPathNavigator marca_urg_u, XPathNavigator marca_urg_p, XPathNavigator marca_urg_d, XPathNavigator marca_urg_b, XPathNavigator marca_sra, XPathNavigator marca_sra_r, XPathNavigator marca_sra_s, XPathNavigator urgenza, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator testata_2, XPathNavigator codice_pacc, XPathNavigator motivo, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator referring_doctor_contratto, XPathNavigator codEsenzione, XPathNavigator opzione_icd9, XPathNavigator farmaci_lista_56, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_stampa_icd9, XPathNavigator diagnosiConRao, XPathNavigator marca_urg, XPathNavigator nota_cuf_1, XPathNavigator nota_cuf_2) {
        XmlQueryOutput output = runtime.Output;
        // The globals go out in the reverse of the order bs received them, which is br's parameter
        // order. Swapping two navigators here would still compile but hand over the wrong value.
        bu(runtime, parent_of_cfg, nota_cuf_2, nota_cuf_1, marca_urg, diagnosiConRao, farmaci_stampa_icd9, farmaci_lista_antibiotici, farmaci_lista_56, opzione_icd9, codEsenzione, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, marca_r, diagnosi, urgenza, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u);
    }
    /// <summary>
    /// Receives the per-item values computed in br plus the globals and passes all of them to ce
    /// unchanged.
    /// </summary>
    private static void bt(XmlQueryRuntime runtime, XPathNavigator parent_of_cfg, XPathNavigator solo_principio_attivo, XPathNavigator motivo_per_non_sostituibile, XPathNavigator non_sostituibile, IList<XPathNavigator> nome_prescrizione, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator io_id_prescrizione, XPathNavigator nota_cuf, Double num_riga, XPathNavigator marca_urg_u, XPathNavigator marca_urg_p, XPathNavigator marca_urg_d, XPathNavigator marca_urg_b, XPathNavigator marca_sra, XPathNavigator marca_sra_r, XPathNavigator marca_sra_s, XPathNavigator urgenza, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator testata_2, XPathNavigator codice_pacc, XPathNavigator motivo, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator referring_doctor_contratto, XPathNavigator codEsenzione, XPathNavigator opzione_icd9, XPathNavigator farmaci_lista_56, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_stampa_icd9, XPathNavigator diagnosiConRao, XPathNavigator marca_urg, XPathNavigator nota_cuf_1, XPathNavigator nota_cuf_2) {
        XmlQueryOutput output = runtime.Output;
        // The first nine arguments keep their order. The globals follow in the reverse of bt's own
        // parameter order, starting with nota_cuf_2.
        ce(runtime, parent_of_cfg, solo_principio_attivo, motivo_per_non_sostituibile, non_sostituibile, nome_prescrizione, codice_nomenclatore_tariffario, io_id_prescrizione, nota_cuf, num_riga, nota_cuf_2, nota_cuf_1, marca_urg, diagnosiConRao, farmaci_stampa_icd9, farmaci_lista_antibiotici, farmaci_lista_56, opzione_icd9, codEsenzione, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, marca_r, diagnosi, urgenza, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u);
    }
}
