/*
 * Writes one prescription row's output elements in a fixed order: TipoAccesso and NumeroNota in
 * ah, then CondErogabilita, ApproprPrescrittiva, Patologia, numsedute and modo_farmaco_stampato in
 * ai, which ah calls as its last step. ah first builds the access-type text in a temporary result
 * tree fragment, taken from tipo_accesso_pngla or from a search of the source document. It then
 * writes the elements and passes every parameter, plus that fragment, on to ai. Most values come
 * from lookups that start at the document root, walk several levels of child elements chosen by
 * atomized-name indices, and keep the first row whose key attribute equals io_id_prescrizione.
 * tipo_impegnativa decides which tree branch is searched ("A" or "V") and whether several elements
 * get any text at all. Both methods write to the same runtime output, so element order follows
 * call order.
 */
#pragma warning disable 429

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE {

    /// <summary>
    /// Of its many parameters, this method reads only context, tipo_accesso_pngla,
    /// tipo_impegnativa, marca_urg and io_id_prescrizione. The rest are passed through unchanged to
    /// ai. The iterators below are declared once and re-created with Create at each level of each
    /// search, so each search has its own set and does not disturb the others.
    /// </summary>
    private static void ah(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator tipo_accesso_pngla, System.Xml.XPath.XPathNavigator ctrl, System.Xml.XPath.XPathNavigator motivazione, System.Xml.XPath.XPathNavigator posologia, System.Xml.XPath.XPathNavigator motivazioneSostituibile, System.Xml.XPath.XPathNavigator solo_principio_attivo, System.Xml.XPath.XPathNavigator motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator non_sostituibile, System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> nome_prescrizione, System.Xml.XPath.XPathNavigator codice_nomenclatore_tariffario, System.Xml.XPath.XPathNavigator io_id_prescrizione, System.Xml.XPath.XPathNavigator nota_cuf, double num_riga, System.Xml.XPath.XPathNavigator nota_cuf_2, System.Xml.XPath.XPathNavigator nota_cuf_1, System.Xml.XPath.XPathNavigator marca_urg, System.Xml.XPath.XPathNavigator marca_urg_u, System.Xml.XPath.XPathNavigator marca_urg_p, System.Xml.XPath.XPathNavigator marca_urg_d, System.Xml.XPath.XPathNavigator marca_urg_b, System.Xml.XPath.XPathNavigator marca_sra, System.Xml.XPath.XPathNavigator marca_sra_r, System.Xml.XPath.XPathNavigator marca_sra_s, System.Xml.XPath.XPathNavigator descrizione_icd9_cm_problema_mw, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator tipo_indirizzo, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator io_id_paziente, System.Xml.XPath.XPathNavigator codRegione, System.Xml.XPath.XPathNavigator contratto_medico_intestatario, System.Xml.XPath.XPathNavigator marca_r, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator codice_icd9_cm_problema_mw, System.Xml.XPath.XPathNavigator descrTestoLiberoNote, System.Xml.XPath.XPathNavigator dpp_dopo2, System.Xml.XPath.XPathNavigator dpp_dopo3) {
        System.Xml.Xsl.Runtime.ElementContentIterator firstTop = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator firstRoot = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator firstMiddle = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator firstInner = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator firstValue = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator secondTop = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator secondRoot = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator secondMiddle = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator secondInner = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator secondValue = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator notaTopA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator notaRootA = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator notaMiddleA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator notaRowA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator notaKeyA = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator notaValueA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator notaTopV = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator notaRootV = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator notaMiddleV = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator notaRowV = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator notaKeyV = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator notaValueV = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // The runtime's current writer is captured first because StartRtfConstruction replaces it
        // through its out parameter. Until EndRtfConstruction runs, every write goes into a
        // temporary fragment and not into the final document.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl", out output);
        // A non-empty tipo_accesso_pngla is copied as it stands and both document searches are
        // skipped. The comparison is exact, so a value of only spaces still counts as non-empty
        // here.
        if (!string.Equals(tipo_accesso_pngla.Value, "")) {
            output.WriteStringUnchecked(tipo_accesso_pngla.Value);
        } else {
            // The navigator is moved to the document root so the search path is absolute and does
            // not depend on where context sits in the tree.
            firstRoot = SyncToNavigator(firstRoot, context);
            firstRoot.MoveToRoot();
            // The search descends four child levels (names 4, 0, 2, then 108) and tests each
            // leaf's string value. The !foundFirst guard in every loop condition ends all four
            // levels at the first match rather than scanning the whole tree.
            firstTop.Create(firstRoot, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            bool foundFirst = false;
            while (!foundFirst && firstTop.MoveNext()) {
                firstMiddle.Create(firstTop.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (!foundFirst && firstMiddle.MoveNext()) {
                    firstInner.Create(firstMiddle.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                    while (!foundFirst && firstInner.MoveNext()) {
                        firstValue.Create(firstInner.Current, runtime.GetAtomizedName(108), runtime.GetAtomizedName(1));
                        while (!foundFirst && firstValue.MoveNext()) {
                            // The comparison is exact and ordinal, so "2" matches but " 2" or "02"
                            // does not.
                            foundFirst = string.Equals(firstValue.Current.Value, "2");
                        }
                    }
                }
            }
            // A leaf equal to "2" anywhere on the path yields "0" and skips the second search.
            // Because of this order, a document holding both "2" and "3" leaves yields "0".
            if (foundFirst) {
                output.WriteStringUnchecked("0");
            } else {
                // The second pass walks the same four-level path again from the root with fresh
                // iterators, this time looking for a leaf equal to "3".
                secondRoot = SyncToNavigator(secondRoot, context);
                secondRoot.MoveToRoot();
                secondTop.Create(secondRoot, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
                bool foundSecond = false;
                while (!foundSecond && secondTop.MoveNext()) {
                    secondMiddle.Create(secondTop.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                    while (!foundSecond && secondMiddle.MoveNext()) {
                        secondInner.Create(secondMiddle.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                        while (!foundSecond && secondInner.MoveNext()) {
                            secondValue.Create(secondInner.Current, runtime.GetAtomizedName(108), runtime.GetAtomizedName(1));
                            while (!foundSecond && secondValue.MoveNext()) {
                                foundSecond = string.Equals(secondValue.Current.Value, "3");
                            }
                        }
                    }
                }
                // If neither "2" nor "3" is found, nothing is written, so the fragment stays
                // empty. TipoAccesso then falls back to the marca_urg rule below.
                if (foundSecond) {
                    output.WriteStringUnchecked("1");
                }
            }
        }
        // Closing the fragment returns a navigator over what was written and hands the original
        // writer back through output. Writes after this line therefore go to the real document
        // again.
        System.Xml.XPath.XPathNavigator tipoAccesso = runtime.EndRtfConstruction(out output);
        output.WriteStartElementLocalName("TipoAccesso");
        // TipoAccesso takes the fragment text when there is any. Otherwise, for any
        // tipo_impegnativa other than "F", it writes "1" when marca_urg has non-whitespace content
        // and "0" when it does not. For "F" with an empty fragment, the element is written with no
        // content.
        if (!string.Equals(tipoAccesso.Value, "")) {
            // Content is started only in branches that actually write text, so the empty-element
            // cases never call StartElementContentUnchecked.
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(tipoAccesso.Value);
        }
        else if (!string.Equals(tipo_impegnativa.Value, "F")) {
            output.StartElementContentUnchecked();
            // NormalizeSpace trims and collapses whitespace before the length test. For example,
            // marca_urg "  " becomes "" and gives "0", while " U " becomes "U" and gives "1".
            output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(marca_urg.Value).Length > 0 ? "1" : "0");
        }
        output.WriteEndElement();
        // NumeroNota gets text only when tipo_impegnativa is exactly "A" or "V". For any other
        // value, including "" and "a", the element is written empty.
        output.WriteStartElementLocalName("NumeroNota");
        if (string.Equals(tipo_impegnativa.Value, "A")) {
            output.StartElementContentUnchecked();
            // The alias refers to the same writer object as output, so text written through it
            // lands inside NumeroNota.
            System.Xml.Xsl.Runtime.XmlQueryOutput notaOutputA = output;
            notaRootA = SyncToNavigator(notaRootA, context);
            notaRootA.MoveToRoot();
            // For "A", rows are the name-81 children of name-80 elements under name-4 elements at
            // the root. The result is the text of the first name-109 child of the first row whose
            // name-79 attribute equals io_id_prescrizione.
            notaTopA.Create(notaRootA, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            string notaA = "";
            bool found = false;
            while (!found && notaTopA.MoveNext()) {
                notaMiddleA.Create(notaTopA.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                while (!found && notaMiddleA.MoveNext()) {
                    notaRowA.Create(notaMiddleA.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!found && notaRowA.MoveNext()) {
                        // A separate navigator is positioned on the row before MoveToAttribute,
                        // because that call moves the navigator it is made on. This keeps the row
                        // iterator's own navigator on the row.
                        notaKeyA = SyncToNavigator(notaKeyA, notaRowA.Current);
                        // A row is skipped when it lacks the attribute or the attribute differs
                        // from io_id_prescrizione. The comparison is exact, including case and
                        // surrounding spaces.
                        if (notaKeyA.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(notaKeyA.Value, io_id_prescrizione.Value)) {
                            notaValueA.Create(notaRowA.Current, runtime.GetAtomizedName(109), runtime.GetAtomizedName(1));
                            // A row whose key matches but that has no name-109 child leaves found
                            // false, so the search moves on. A later row with the same key can
                            // then supply the value.
                            if (notaValueA.MoveNext()) {
                                notaA = notaValueA.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            // With no matching row, notaA is still "" at this point. The element is then started
            // but written with empty text.
            notaOutputA.WriteStringUnchecked(notaA);
        }
        else if (string.Equals(tipo_impegnativa.Value, "V")) {
            output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput notaOutputV = output;
            notaRootV = SyncToNavigator(notaRootV, context);
            notaRootV.MoveToRoot();
            // The "V" branch repeats the "A" lookup exactly, except that rows come from name-83
            // containers and name-84 rows. Any change to the matching rule has to be made in both
            // branches.
            notaTopV.Create(notaRootV, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            string notaV = "";
            bool found = false;
            while (!found && notaTopV.MoveNext()) {
                notaMiddleV.Create(notaTopV.Current, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
                while (!found && notaMiddleV.MoveNext()) {
                    notaRowV.Create(notaMiddleV.Current, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
                    while (!found && notaRowV.MoveNext()) {
                        notaKeyV = SyncToNavigator(notaKeyV, notaRowV.Current);
                        if (notaKeyV.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(notaKeyV.Value, io_id_prescrizione.Value)) {
                            notaValueV.Create(notaRowV.Current, runtime.GetAtomizedName(109), runtime.GetAtomizedName(1));
                            if (notaValueV.MoveNext()) {
                                notaV = notaValueV.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            notaOutputV.WriteStringUnchecked(notaV);
        }
        output.WriteEndElement();
        // ai declares its parameters in a different order from ah, and this call lists them in
        // ai's order. Since almost all of them are XPathNavigator, swapping two would still
        // compile, so positions must be checked against ai's signature. The fragment built above
        // takes the tipo_accesso position.
        ai(runtime, context, tipoAccesso, dpp_dopo3, dpp_dopo2, descrTestoLiberoNote, codice_icd9_cm_problema_mw, diagnosi, marca_r, contratto_medico_intestatario, codRegione, io_id_paziente, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, descrizione_icd9_cm_problema_mw, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u, marca_urg, nota_cuf_1, nota_cuf_2, num_riga, nota_cuf, io_id_prescrizione, codice_nomenclatore_tariffario, nome_prescrizione, non_sostituibile, motivo_per_non_sostituibile, solo_principio_attivo, motivazioneSostituibile, posologia, motivazione, ctrl, tipo_accesso_pngla);
    }

    /// <summary>
    /// Continues the same output right after NumeroNota and writes five more sibling elements. Of
    /// its parameters, it reads only runtime, context, tipo_impegnativa and io_id_prescrizione.
    /// </summary>
    private static void ai(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator tipo_accesso, System.Xml.XPath.XPathNavigator dpp_dopo3, System.Xml.XPath.XPathNavigator dpp_dopo2, System.Xml.XPath.XPathNavigator descrTestoLiberoNote, System.Xml.XPath.XPathNavigator codice_icd9_cm_problema_mw, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator marca_r, System.Xml.XPath.XPathNavigator contratto_medico_intestatario, System.Xml.XPath.XPathNavigator codRegione, System.Xml.XPath.XPathNavigator io_id_paziente, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator tipo_indirizzo, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator descrizione_icd9_cm_problema_mw, System.Xml.XPath.XPathNavigator marca_sra_s, System.Xml.XPath.XPathNavigator marca_sra_r, System.Xml.XPath.XPathNavigator marca_sra, System.Xml.XPath.XPathNavigator marca_urg_b, System.Xml.XPath.XPathNavigator marca_urg_d, System.Xml.XPath.XPathNavigator marca_urg_p, System.Xml.XPath.XPathNavigator marca_urg_u, System.Xml.XPath.XPathNavigator marca_urg, System.Xml.XPath.XPathNavigator nota_cuf_1, System.Xml.XPath.XPathNavigator nota_cuf_2, double num_riga, System.Xml.XPath.XPathNavigator nota_cuf, System.Xml.XPath.XPathNavigator io_id_prescrizione, System.Xml.XPath.XPathNavigator codice_nomenclatore_tariffario, System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> nome_prescrizione, System.Xml.XPath.XPathNavigator non_sostituibile, System.Xml.XPath.XPathNavigator motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator solo_principio_attivo, System.Xml.XPath.XPathNavigator motivazioneSostituibile, System.Xml.XPath.XPathNavigator posologia, System.Xml.XPath.XPathNavigator motivazione, System.Xml.XPath.XPathNavigator ctrl, System.Xml.XPath.XPathNavigator tipo_accesso_pngla) {
        System.Xml.Xsl.Runtime.ElementContentIterator condTopA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator condRootA = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator condMiddleA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator condRowA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator condKeyA = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator condValueA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator condTopV = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator condRootV = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator condMiddleV = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator condRowV = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator condKeyV = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator condValueV = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator apprTopA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator apprRootA = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator apprMiddleA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator apprRowA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator apprKeyA = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator apprValueA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator apprTopV = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator apprRootV = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator apprMiddleV = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator apprRowV = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator apprKeyV = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator apprValueV = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator patTopA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator patRootA = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator patMiddleA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator patRowA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator patKeyA = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator patValueA = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator patTopV = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator patRootV = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator patMiddleV = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator patRowV = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator patKeyV = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator patValueV = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator seduteCheck = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator seduteValue = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator modoTop = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator modoRoot = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator modoMiddle = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator modoRow = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator modoKey = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator modoValue = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // CondErogabilita uses the same keyed-row lookup as NumeroNota, with the same "A" and "V"
        // branches and the same empty-element rule for other values. The only difference is the
        // value child it reads, name 110.
        output.WriteStartElementLocalName("CondErogabilita");
        if (string.Equals(tipo_impegnativa.Value, "A")) {
            output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput condOutputA = output;
            condRootA = SyncToNavigator(condRootA, context);
            condRootA.MoveToRoot();
            // For "A", the search covers root, name 4, name 80, then name-81 rows. It stops at the
            // first row whose name-79 attribute equals io_id_prescrizione and that has a name-110
            // child.
            condTopA.Create(condRootA, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            string condA = "";
            bool found = false;
            while (!found && condTopA.MoveNext()) {
                condMiddleA.Create(condTopA.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                while (!found && condMiddleA.MoveNext()) {
                    condRowA.Create(condMiddleA.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!found && condRowA.MoveNext()) {
                        condKeyA = SyncToNavigator(condKeyA, condRowA.Current);
                        if (condKeyA.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(condKeyA.Value, io_id_prescrizione.Value)) {
                            condValueA.Create(condRowA.Current, runtime.GetAtomizedName(110), runtime.GetAtomizedName(1));
                            if (condValueA.MoveNext()) {
                                condA = condValueA.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            // When no row qualifies, condA stays "" and the element is still written, with empty
            // content.
            condOutputA.WriteStringUnchecked(condA);
        }
        else if (string.Equals(tipo_impegnativa.Value, "V")) {
            output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput condOutputV = output;
            condRootV = SyncToNavigator(condRootV, context);
            condRootV.MoveToRoot();
            // The "V" branch searches name-83 containers and name-84 rows but reads the same
            // name-110 child as the "A" branch.
            condTopV.Create(condRootV, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            string condV = "";
            bool found = false;
            while (!found && condTopV.MoveNext()) {
                condMiddleV.Create(condTopV.Current, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
                while (!found && condMiddleV.MoveNext()) {
                    condRowV.Create(condMiddleV.Current, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
                    while (!found && condRowV.MoveNext()) {
                        condKeyV = SyncToNavigator(condKeyV, condRowV.Current);
                        if (condKeyV.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(condKeyV.Value, io_id_prescrizione.Value)) {
                            condValueV.Create(condRowV.Current, runtime.GetAtomizedName(110), runtime.GetAtomizedName(1));
                            if (condValueV.MoveNext()) {
                                condV = condValueV.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            condOutputV.WriteStringUnchecked(condV);
        }
        output.WriteEndElement();
        // ApproprPrescrittiva uses the same lookup again, reading the name-111 child of the
        // matching row.
        output.WriteStartElementLocalName("ApproprPrescrittiva");
        if (string.Equals(tipo_impegnativa.Value, "A")) {
            output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput apprOutputA = output;
            apprRootA = SyncToNavigator(apprRootA, context);
            apprRootA.MoveToRoot();
            // The "A" path is root, name 4, name 80, then name-81 rows keyed by attribute 79, the
            // same path as the CondErogabilita search.
            apprTopA.Create(apprRootA, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            string apprA = "";
            bool found = false;
            while (!found && apprTopA.MoveNext()) {
                apprMiddleA.Create(apprTopA.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                while (!found && apprMiddleA.MoveNext()) {
                    apprRowA.Create(apprMiddleA.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!found && apprRowA.MoveNext()) {
                        apprKeyA = SyncToNavigator(apprKeyA, apprRowA.Current);
                        if (apprKeyA.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(apprKeyA.Value, io_id_prescrizione.Value)) {
                            apprValueA.Create(apprRowA.Current, runtime.GetAtomizedName(111), runtime.GetAtomizedName(1));
                            if (apprValueA.MoveNext()) {
                                apprA = apprValueA.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            apprOutputA.WriteStringUnchecked(apprA);
        }
        else if (string.Equals(tipo_impegnativa.Value, "V")) {
            output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput apprOutputV = output;
            apprRootV = SyncToNavigator(apprRootV, context);
            apprRootV.MoveToRoot();
            // The "V" path is root, name 4, name 83, then name-84 rows. This repeats the
            // CondErogabilita search with only the value child changed.
            apprTopV.Create(apprRootV, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            string apprV = "";
            bool found = false;
            while (!found && apprTopV.MoveNext()) {
                apprMiddleV.Create(apprTopV.Current, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
                while (!found && apprMiddleV.MoveNext()) {
                    apprRowV.Create(apprMiddleV.Current, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
                    while (!found && apprRowV.MoveNext()) {
                        apprKeyV = SyncToNavigator(apprKeyV, apprRowV.Current);
                        if (apprKeyV.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(apprKeyV.Value, io_id_prescrizione.Value)) {
                            apprValueV.Create(apprRowV.Current, runtime.GetAtomizedName(111), runtime.GetAtomizedName(1));
                            if (apprValueV.MoveNext()) {
                                apprV = apprValueV.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            apprOutputV.WriteStringUnchecked(apprV);
        }
        output.WriteEndElement();
        // Patologia follows the same pattern and reads the name-112 child of the matching row.
        output.WriteStartElementLocalName("Patologia");
        if (string.Equals(tipo_impegnativa.Value, "A")) {
            output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput patOutputA = output;
            patRootA = SyncToNavigator(patRootA, context);
            patRootA.MoveToRoot();
            // The "A" branch here differs from the ones above only in the value child name. A
            // change to the row layout therefore has to be made in every one of these blocks.
            patTopA.Create(patRootA, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            string patA = "";
            bool found = false;
            while (!found && patTopA.MoveNext()) {
                patMiddleA.Create(patTopA.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                while (!found && patMiddleA.MoveNext()) {
                    patRowA.Create(patMiddleA.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!found && patRowA.MoveNext()) {
                        patKeyA = SyncToNavigator(patKeyA, patRowA.Current);
                        if (patKeyA.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(patKeyA.Value, io_id_prescrizione.Value)) {
                            patValueA.Create(patRowA.Current, runtime.GetAtomizedName(112), runtime.GetAtomizedName(1));
                            if (patValueA.MoveNext()) {
                                patA = patValueA.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            patOutputA.WriteStringUnchecked(patA);
        }
        else if (string.Equals(tipo_impegnativa.Value, "V")) {
            output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput patOutputV = output;
            patRootV = SyncToNavigator(patRootV, context);
            patRootV.MoveToRoot();
            // In the "V" branch, rows come from name-83 and name-84 elements. A key that matches
            // but has no name-112 child lets the search continue to later rows.
            patTopV.Create(patRootV, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            string patV = "";
            bool found = false;
            while (!found && patTopV.MoveNext()) {
                patMiddleV.Create(patTopV.Current, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
                while (!found && patMiddleV.MoveNext()) {
                    patRowV.Create(patMiddleV.Current, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
                    while (!found && patRowV.MoveNext()) {
                        patKeyV = SyncToNavigator(patKeyV, patRowV.Current);
                        if (patKeyV.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(patKeyV.Value, io_id_prescrizione.Value)) {
                            patValueV.Create(patRowV.Current, runtime.GetAtomizedName(112), runtime.GetAtomizedName(1));
                            if (patValueV.MoveNext()) {
                                patV = patValueV.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            patOutputV.WriteStringUnchecked(patV);
        }
        output.WriteEndElement();
        // Unlike the lookups above, numsedute reads name-99 children of context itself, not
        // elements found from the root, and it does not depend on tipo_impegnativa.
        output.WriteStartElementLocalName("numsedute");
        seduteCheck.Create(context, runtime.GetAtomizedName(99), runtime.GetAtomizedName(1));
        bool hasSedute = false;
        // The test passes when any name-99 child converts to a number greater than zero. Text that
        // is not a number converts to NaN, which fails the comparison, so "", "abc", "0" and "-1"
        // all fail.
        while (!hasSedute && seduteCheck.MoveNext()) {
            hasSedute = System.Xml.Xsl.Runtime.XsltConvert.ToDouble(seduteCheck.Current.Value) > 0;
        }
        // When no child passes the test, the element is written with no content.
        if (hasSedute) {
            output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput seduteOutput = output;
            // A fresh iterator restarts at the first name-99 child, so the text written is that
            // child's value, which need not be the child that passed the test. For example,
            // children "0" then "4" pass the test and write "0".
            seduteValue.Create(context, runtime.GetAtomizedName(99), runtime.GetAtomizedName(1));
            seduteOutput.WriteStringUnchecked(!seduteValue.MoveNext() ? "" : seduteValue.Current.Value);
        }
        output.WriteEndElement();
        // modo_farmaco_stampato always gets content, whatever tipo_impegnativa holds. Only its
        // text can be empty.
        output.WriteStartElementLocalName("modo_farmaco_stampato");
        output.StartElementContentUnchecked();
        System.Xml.Xsl.Runtime.XmlQueryOutput modoOutput = output;
        modoRoot = SyncToNavigator(modoRoot, context);
        modoRoot.MoveToRoot();
        // This lookup uses a different branch from the others: name-23 rows under name-22
        // containers under name-4 elements. It reads the name-86 child of the first row whose
        // name-79 attribute equals io_id_prescrizione.
        modoTop.Create(modoRoot, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string modo = "";
        bool modoFound = false;
        while (!modoFound && modoTop.MoveNext()) {
            modoMiddle.Create(modoTop.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
            while (!modoFound && modoMiddle.MoveNext()) {
                modoRow.Create(modoMiddle.Current, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
                while (!modoFound && modoRow.MoveNext()) {
                    // As in the other lookups, a separate navigator moves onto the attribute so
                    // the row iterator itself stays where it is.
                    modoKey = SyncToNavigator(modoKey, modoRow.Current);
                    if (modoKey.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(modoKey.Value, io_id_prescrizione.Value)) {
                        modoValue.Create(modoRow.Current, runtime.GetAtomizedName(86), runtime.GetAtomizedName(1));
                        // A matching row without a name-86 child does not end the search. A later
                        // row with the same key can still supply the value.
                        if (modoValue.MoveNext()) {
                            modo = modoValue.Current.Value;
                            modoFound = true;
                        }
                    }
                }
            }
        }
        // When no row qualifies, modo is "" and the element closes with empty text.
        modoOutput.WriteStringUnchecked(modo);
        output.WriteEndElement();
    }
}
#pragma warning restore 429
