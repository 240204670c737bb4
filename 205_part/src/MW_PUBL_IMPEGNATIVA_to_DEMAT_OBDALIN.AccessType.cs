/*
 * Works out an access-type code for one prescription, writes it as a TipoAccesso element, and then
 * hands off to cp. The work runs in two stacked result-tree fragments. The first, text_0, holds a
 * raw value: either a column read from the row whose attribute equals io_id_prescrizione, or, for
 * region "050", that lookup or the class codes found in the document mapped to "0" or "1". The
 * second, tipoAccesso, refines text_0 or falls back to a class scan when text_0 is empty. Each
 * EndRtfConstruction hands back the writer that was active before its matching
 * StartRtfConstruction, so the calls must stay paired and nested as written.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_OBDALIN {
    /// <summary>
    /// Of all these parameters, only input, codRegione, tipo_impegnativa and io_id_prescrizione are
    /// read here. The rest go to cp unchanged, in an order that differs from this signature, so
    /// match them by name when editing either list.
    /// </summary>
    private static void co(XmlQueryRuntime runtime, XPathNavigator input, XPathNavigator informazioni_aggiuntive, XPathNavigator nota_insulina, XPathNavigator codice_atc, XPathNavigator farmaco_continuazione, XPathNavigator informazioni_aggiuntive_1, XPathNavigator codice_ter, XPathNavigator motivazione, XPathNavigator motivo_senza_posologia, XPathNavigator posologia_concatenata, XPathNavigator posologia, XPathNavigator descrizione, XPathNavigator nota_accertamento, XPathNavigator nota_accertamento_qta, XPathNavigator solo_principio_attivo, XPathNavigator motivo_per_non_sostituibile, XPathNavigator non_sostituibile, IList<XPathNavigator> nome_prescrizione, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator io_id_prescrizione, XPathNavigator nota_cuf, double num_riga, XPathNavigator nota_cuf_2, XPathNavigator nota_cuf_1, XPathNavigator marca_urg, XPathNavigator diagnosiConRao, XPathNavigator farmaci_stampa_icd9, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_lista_56, XPathNavigator opzione_icd9, XPathNavigator codEsenzione, XPathNavigator referring_doctor_contratto, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator motivo, XPathNavigator codice_pacc, XPathNavigator testata_2, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator marca_r, XPathNavigator diagnosi, XPathNavigator urgenza, XPathNavigator marca_sra_s, XPathNavigator marca_sra_r, XPathNavigator marca_sra, XPathNavigator marca_urg_b, XPathNavigator marca_urg_d, XPathNavigator marca_urg_p, XPathNavigator marca_urg_u, XPathNavigator catalog, XPathNavigator numero_nota, XPathNavigator numero_sedute, XPathNavigator motivazioneSostituibile, XPathNavigator dpp_dopo2, XPathNavigator dpp_dopo3) {
        // StartRtfConstruction replaces this writer at once. After the last fragment is closed,
        // output points back at the writer that was active before the first fragment, and
        // TipoAccesso is written there.
        XmlQueryOutput output = runtime.Output;
        // Opens the fragment that becomes text_0. Anything written before its matching
        // EndRtfConstruction, including the "0"/"1" produced in the region "050" branch, ends up
        // in text_0.
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        // For region "050" the looked-up value is not written straight into text_0. It is first
        // collected in a nested fragment and then translated.
        if (string.Equals(codRegione.Value, "050")) {
            // The nested fragment becomes accessoRegionale. Closing it returns output to the
            // text_0 writer.
            runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
            if (string.Equals(tipo_impegnativa.Value, "A")) {
                // A separate navigator synced to input is moved to the root, so input's own
                // position is not changed.
                XPathNavigator rootNav = XmlQueryRuntime.SyncToNavigator(null, input);
                rootNav.MoveToRoot();
                XPathNavigator rigaNav = null;
                // There are three element levels (root, map, row) plus the value child. Every
                // element name is taken from the runtime's atomized-name table by index and
                // matched together with the namespace name at index 1.
                ElementContentIterator radici = default(ElementContentIterator), mappe = default(ElementContentIterator), righe = default(ElementContentIterator), valori = default(ElementContentIterator);
                string prefisso = "";
                bool trovato = false;
                // Finds the first row, over all roots and maps, whose id attribute equals
                // io_id_prescrizione and that has a value child. trovato ends every loop level at
                // once. A matching row with no value child does not stop the search; later rows
                // are still tried.
                radici.Create(rootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                while (!trovato && radici.MoveNext()) {
                    mappe.Create(radici.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!trovato && mappe.MoveNext()) {
                        righe.Create(mappe.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                        while (!trovato && righe.MoveNext()) {
                            // MoveToAttribute moves the navigator it is called on. The test
                            // therefore runs on a synced copy, and righe.Current stays on the row
                            // element for the value lookup that follows.
                            rigaNav = XmlQueryRuntime.SyncToNavigator(rigaNav, righe.Current);
                            // Rows without the attribute are skipped. The comparison is exact and
                            // ordinal.
                            if (rigaNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))
                                && string.Equals(rigaNav.Value, io_id_prescrizione.Value)) {
                                valori.Create(righe.Current, runtime.GetAtomizedName(141), runtime.GetAtomizedName(1));
                                if (valori.MoveNext()) {
                                    // Only the first value child is read. Its Value is the
                                    // element's full text content.
                                    prefisso = valori.Current.Value;
                                    trovato = true;
                                }
                            }
                        }
                    }
                }
                // If no row matched, an empty string is written, so accessoRegionale stays empty
                // and the class scan below decides the result.
                output.WriteStringUnchecked(prefisso);
            } else if (string.Equals(tipo_impegnativa.Value, "V")) {
                // Same search as for "A", but through the second pair of map and row names used
                // for tipo "V".
                XPathNavigator rootNav = XmlQueryRuntime.SyncToNavigator(null, input);
                rootNav.MoveToRoot();
                XPathNavigator rigaNav = null;
                ElementContentIterator radici = default(ElementContentIterator), mappe = default(ElementContentIterator), righe = default(ElementContentIterator), valori = default(ElementContentIterator);
                string prefisso = "";
                bool trovato = false;
                radici.Create(rootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                while (!trovato && radici.MoveNext()) {
                    mappe.Create(radici.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                    while (!trovato && mappe.MoveNext()) {
                        righe.Create(mappe.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                        while (!trovato && righe.MoveNext()) {
                            rigaNav = XmlQueryRuntime.SyncToNavigator(rigaNav, righe.Current);
                            if (rigaNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))
                                && string.Equals(rigaNav.Value, io_id_prescrizione.Value)) {
                                valori.Create(righe.Current, runtime.GetAtomizedName(141), runtime.GetAtomizedName(1));
                                if (valori.MoveNext()) {
                                    prefisso = valori.Current.Value;
                                    trovato = true;
                                }
                            }
                        }
                    }
                }
                output.WriteStringUnchecked(prefisso);
            }
            // From here, output is the text_0 writer again, so the mapped result lands in text_0.
            XPathNavigator accessoRegionale = runtime.EndRtfConstruction(out output);
            // Mapping: "1" becomes "0" and "2" becomes "1". Any other value falls through to the
            // class scan. That includes an empty one, which occurs when tipo_impegnativa is
            // neither "A" nor "V" or no row matched.
            if (string.Equals(accessoRegionale.Value, "1")) {
                output.WriteStringUnchecked("0");
            } else if (string.Equals(accessoRegionale.Value, "2")) {
                output.WriteStringUnchecked("1");
            } else {
                // Scans every code element under every class under every service under every root,
                // and stops at the first value "2".
                XPathNavigator rootNav = XmlQueryRuntime.SyncToNavigator(null, input);
                rootNav.MoveToRoot();
                ElementContentIterator radici = default(ElementContentIterator), prestazioni = default(ElementContentIterator), classi = default(ElementContentIterator), codici = default(ElementContentIterator);
                bool classe2 = false;
                radici.Create(rootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                while (!classe2 && radici.MoveNext()) {
                    prestazioni.Create(radici.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                    while (!classe2 && prestazioni.MoveNext()) {
                        classi.Create(prestazioni.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                        while (!classe2 && classi.MoveNext()) {
                            codici.Create(classi.Current, runtime.GetAtomizedName(105), runtime.GetAtomizedName(1));
                            while (!classe2 && codici.MoveNext()) {
                                classe2 = string.Equals(codici.Current.Value, "2");
                            }
                        }
                    }
                }
                // A "2" anywhere takes precedence over a "3" anywhere, whatever their document
                // order. For example, codes "3" then "2" give "0".
                if (classe2) {
                    output.WriteStringUnchecked("0");
                } else {
                    // The second pass restarts from the document root, reusing the same navigator
                    // and iterators.
                    rootNav = XmlQueryRuntime.SyncToNavigator(rootNav, input);
                    rootNav.MoveToRoot();
                    bool classe3 = false;
                    radici.Create(rootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                    while (!classe3 && radici.MoveNext()) {
                        prestazioni.Create(radici.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                        while (!classe3 && prestazioni.MoveNext()) {
                            classi.Create(prestazioni.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                            while (!classe3 && classi.MoveNext()) {
                                codici.Create(classi.Current, runtime.GetAtomizedName(105), runtime.GetAtomizedName(1));
                                while (!classe3 && codici.MoveNext()) {
                                    classe3 = string.Equals(codici.Current.Value, "3");
                                }
                            }
                        }
                    }
                    // When neither "2" nor "3" is present, nothing is written. text_0 is then
                    // empty and the second fragment runs its own fallback.
                    if (classe3) {
                        output.WriteStringUnchecked("1");
                    }
                }
            }
        } else if (string.Equals(tipo_impegnativa.Value, "A")) {
            XPathNavigator rootNav = XmlQueryRuntime.SyncToNavigator(null, input);
            rootNav.MoveToRoot();
            XPathNavigator rigaNav = null;
            ElementContentIterator radici = default(ElementContentIterator), mappe = default(ElementContentIterator), righe = default(ElementContentIterator), valori = default(ElementContentIterator);
            string colonna = "";
            bool trovato = false;
            radici.Create(rootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            while (!trovato && radici.MoveNext()) {
                mappe.Create(radici.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!trovato && mappe.MoveNext()) {
                    righe.Create(mappe.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                    while (!trovato && righe.MoveNext()) {
                        rigaNav = XmlQueryRuntime.SyncToNavigator(rigaNav, righe.Current);
                        if (rigaNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))
                            && string.Equals(rigaNav.Value, io_id_prescrizione.Value)) {
                            valori.Create(righe.Current, runtime.GetAtomizedName(124), runtime.GetAtomizedName(1));
                            if (valori.MoveNext()) {
                                colonna = valori.Current.Value;
                                trovato = true;
                            }
                        }
                    }
                }
            }
            // Empty if no matching row has that column.
            output.WriteStringUnchecked(colonna);
        } else if (string.Equals(tipo_impegnativa.Value, "V")) {
            // Same lookup through the "V" map and row names.
            XPathNavigator rootNav = XmlQueryRuntime.SyncToNavigator(null, input);
            rootNav.MoveToRoot();
            XPathNavigator rigaNav = null;
            ElementContentIterator radici = default(ElementContentIterator), mappe = default(ElementContentIterator), righe = default(ElementContentIterator), valori = default(ElementContentIterator);
            string colonna = "";
            bool trovato = false;
            radici.Create(rootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            while (!trovato && radici.MoveNext()) {
                mappe.Create(radici.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                while (!trovato && mappe.MoveNext()) {
                    righe.Create(mappe.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                    while (!trovato && righe.MoveNext()) {
                        rigaNav = XmlQueryRuntime.SyncToNavigator(rigaNav, righe.Current);
                        if (rigaNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))
                            && string.Equals(rigaNav.Value, io_id_prescrizione.Value)) {
                            valori.Create(righe.Current, runtime.GetAtomizedName(124), runtime.GetAtomizedName(1));
                            if (valori.MoveNext()) {
                                colonna = valori.Current.Value;
                                trovato = true;
                            }
                        }
                    }
                }
            }
            output.WriteStringUnchecked(colonna);
        }
        // Closing the outer fragment returns output to the caller's writer before the second
        // fragment is opened.
        XPathNavigator text_0 = runtime.EndRtfConstruction(out output);
        // Opens the fragment that becomes tipoAccesso, the value that is actually emitted.
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        // A non-empty text_0 is passed through unchanged, except for the region "010" exclusion
        // below.
        if (!string.Equals(text_0.Value, "")) {
            string valore;
            // For region "010", unless tipo_impegnativa is "F", the "A"-type map names are scanned
            // for a column value "11". Any hit blanks the result. For example, text_0 "0" with
            // such a value gives an empty TipoAccesso.
            if (string.Equals(codRegione.Value, "010") && !string.Equals(tipo_impegnativa.Value, "F")) {
                XPathNavigator rootNav = XmlQueryRuntime.SyncToNavigator(null, input);
                rootNav.MoveToRoot();
                ElementContentIterator radici = default(ElementContentIterator), mappe = default(ElementContentIterator), righe = default(ElementContentIterator), valori = default(ElementContentIterator);
                bool escluso = false;
                radici.Create(rootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                while (!escluso && radici.MoveNext()) {
                    mappe.Create(radici.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!escluso && mappe.MoveNext()) {
                        righe.Create(mappe.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                        // Only the first row of each map is examined here, and io_id_prescrizione
                        // is not compared. The check therefore covers the document's rows, not
                        // just the current prescription.
                        if (righe.MoveNext()) {
                            valori.Create(righe.Current, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
                            while (!escluso && valori.MoveNext()) {
                                escluso = string.Equals(valori.Current.Value, "11");
                            }
                        }
                    }
                }
                // escluso true writes an empty string, which leaves tipoAccesso empty.
                valore = escluso ? "" : text_0.Value;
            } else {
                valore = text_0.Value;
            }
            output.WriteStringUnchecked(valore);
        } else {
            // Fallback for an empty text_0. rootNav is moved to the root only inside the "150"
            // branch; the branch after it re-syncs and moves to the root itself.
            XPathNavigator rootNav = XmlQueryRuntime.SyncToNavigator(null, input);
            ElementContentIterator radici = default(ElementContentIterator), prestazioni = default(ElementContentIterator), classi = default(ElementContentIterator), codici = default(ElementContentIterator);
            bool prestazioneP = false;
            // Only region "150" looks at the codes at name index 104. A "P" there suppresses any
            // output.
            if (string.Equals(codRegione.Value, "150")) {
                rootNav.MoveToRoot();
                radici.Create(rootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                while (!prestazioneP && radici.MoveNext()) {
                    prestazioni.Create(radici.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                    while (!prestazioneP && prestazioni.MoveNext()) {
                        classi.Create(prestazioni.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                        while (!prestazioneP && classi.MoveNext()) {
                            codici.Create(classi.Current, runtime.GetAtomizedName(104), runtime.GetAtomizedName(1));
                            while (!prestazioneP && codici.MoveNext()) {
                                prestazioneP = string.Equals(codici.Current.Value, "P");
                            }
                        }
                    }
                }
            }
            // Writing an empty string leaves tipoAccesso empty.
            if (prestazioneP) {
                output.WriteStringUnchecked("");
            } else {
                // Same "2"-before-"3" precedence as the region "050" class scan: "2" anywhere
                // gives "0".
                rootNav = XmlQueryRuntime.SyncToNavigator(rootNav, input);
                rootNav.MoveToRoot();
                bool classe2 = false;
                radici.Create(rootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                while (!classe2 && radici.MoveNext()) {
                    prestazioni.Create(radici.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                    while (!classe2 && prestazioni.MoveNext()) {
                        classi.Create(prestazioni.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                        while (!classe2 && classi.MoveNext()) {
                            codici.Create(classi.Current, runtime.GetAtomizedName(105), runtime.GetAtomizedName(1));
                            while (!classe2 && codici.MoveNext()) {
                                classe2 = string.Equals(codici.Current.Value, "2");
                            }
                        }
                    }
                }
                if (classe2) {
                    output.WriteStringUnchecked("0");
                } else {
                    rootNav = XmlQueryRuntime.SyncToNavigator(rootNav, input);
                    rootNav.MoveToRoot();
                    bool classe3 = false;
                    radici.Create(rootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                    while (!classe3 && radici.MoveNext()) {
                        prestazioni.Create(radici.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                        while (!classe3 && prestazioni.MoveNext()) {
                            classi.Create(prestazioni.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                            while (!classe3 && classi.MoveNext()) {
                                codici.Create(classi.Current, runtime.GetAtomizedName(105), runtime.GetAtomizedName(1));
                                while (!classe3 && codici.MoveNext()) {
                                    classe3 = string.Equals(codici.Current.Value, "3");
                                }
                            }
                        }
                    }
                    // With no "2" or "3", nothing is written and TipoAccesso comes out with empty
                    // content.
                    if (classe3) {
                        output.WriteStringUnchecked("1");
                    }
                }
            }
        }
        // The last fragment closes here, so the element below goes to the caller's writer.
        XPathNavigator tipoAccesso = runtime.EndRtfConstruction(out output);
        // The element carries a namespace declaration for the "tool" prefix. Its content is the
        // string value of tipoAccesso, possibly empty.
        output.WriteStartElementLocalName("TipoAccesso");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(tipoAccesso.Value);
        output.WriteEndElement();
        // A third lookup on the same matching row reads the column at name index 88. For a
        // tipo_impegnativa other than "A" or "V", valoreRiga stays empty.
        string valoreRiga = "";
        if (string.Equals(tipo_impegnativa.Value, "A")) {
            // Same row match as above: root, then map, then row, with the id attribute equal to
            // io_id_prescrizione.
            XPathNavigator rootNav = XmlQueryRuntime.SyncToNavigator(null, input);
            rootNav.MoveToRoot();
            XPathNavigator rigaNav = null;
            ElementContentIterator radici = default(ElementContentIterator), mappe = default(ElementContentIterator), righe = default(ElementContentIterator), valori = default(ElementContentIterator);
            bool trovato = false;
            radici.Create(rootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            while (!trovato && radici.MoveNext()) {
                mappe.Create(radici.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!trovato && mappe.MoveNext()) {
                    righe.Create(mappe.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                    while (!trovato && righe.MoveNext()) {
                        // Copy synced again so that the attribute move does not disturb
                        // righe.Current.
                        rigaNav = XmlQueryRuntime.SyncToNavigator(rigaNav, righe.Current);
                        if (rigaNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))
                            && string.Equals(rigaNav.Value, io_id_prescrizione.Value)) {
                            // Only the first such child of the matched row is used. The search
                            // continues past matching rows that lack it.
                            valori.Create(righe.Current, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
                            if (valori.MoveNext()) {
                                valoreRiga = valori.Current.Value;
                                trovato = true;
                            }
                        }
                    }
                }
            }
        } else if (string.Equals(tipo_impegnativa.Value, "V")) {
            // Same lookup through the "V" map and row names.
            XPathNavigator rootNav = XmlQueryRuntime.SyncToNavigator(null, input);
            rootNav.MoveToRoot();
            XPathNavigator rigaNav = null;
            ElementContentIterator radici = default(ElementContentIterator), mappe = default(ElementContentIterator), righe = default(ElementContentIterator), valori = default(ElementContentIterator);
            bool trovato = false;
            radici.Create(rootNav, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            while (!trovato && radici.MoveNext()) {
                mappe.Create(radici.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                while (!trovato && mappe.MoveNext()) {
                    righe.Create(mappe.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                    while (!trovato && righe.MoveNext()) {
                        rigaNav = XmlQueryRuntime.SyncToNavigator(rigaNav, righe.Current);
                        if (rigaNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))
                            && string.Equals(rigaNav.Value, io_id_prescrizione.Value)) {
                            valori.Create(righe.Current, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
                            if (valori.MoveNext()) {
                                valoreRiga = valori.Current.Value;
                                trovato = true;
                            }
                        }
                    }
                }
            }
        }
        // cp receives the emitted tipoAccesso fragment, valoreRiga wrapped as a text fragment, and
        // the raw text_0, so it can use both the refined value and the unrefined one.
        cp(runtime, input, tipoAccesso, runtime.TextRtfConstruction(valoreRiga, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl"), text_0, dpp_dopo3, dpp_dopo2, motivazioneSostituibile, numero_sedute, numero_nota, catalog, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, urgenza, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao, marca_urg, nota_cuf_1, nota_cuf_2, num_riga, nota_cuf, io_id_prescrizione, codice_nomenclatore_tariffario, nome_prescrizione, non_sostituibile, motivo_per_non_sostituibile, solo_principio_attivo, nota_accertamento_qta, nota_accertamento, descrizione, posologia, posologia_concatenata, motivo_senza_posologia, motivazione, codice_ter, informazioni_aggiuntive_1, farmaco_continuazione, codice_atc, nota_insulina, informazioni_aggiuntive);
    }
}
