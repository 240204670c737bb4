/*
 * Builds the oncology part of one prescription inside a compiled XSLT transform. It first renders
 * an optional summary note from the stadiazione, finalita and mutazione system names and codes. It
 * then searches the context node's document for records whose identifying attribute equals
 * io_id_prescrizione and reads eight text fields from the first match, wrapping each value as a
 * text result tree fragment so it can travel on as an XPathNavigator. When the three staging
 * values, the treatment line code, finalitaCode and mutazioneCode are all non-empty, it writes a
 * codes element with five cd children, reads five more code-system fields for them, and calls `an`
 * while codes is still open. `al` is then called on every path with the derived fragments placed
 * ahead of the original inputs.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE {
    /// <summary>
    /// Returns nothing and writes only through runtime's output; the values it derives reach later
    /// steps only as arguments to `an` and `al`. Of the inputs, only oncologico, the three system
    /// names, stadiazioneCode, finalitaCode, finalitaValue, mutazioneCode and io_id_prescrizione
    /// are read here, and the rest are passed through unchanged. contextNode is used only to reach
    /// the root of its document, so any node in that document yields the same lookups.
    /// </summary>
    private static void ak(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator oncologico, XPathNavigator mutazioneValue, XPathNavigator mutazioneCode, XPathNavigator finalitaValue, XPathNavigator finalitaCode, XPathNavigator stadiazioneValue, XPathNavigator stadiazioneCode, XPathNavigator solo_principio_attivo, XPathNavigator motivo_per_non_sostituibile, XPathNavigator non_sostituibile, IList<XPathNavigator> nome_prescrizione, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator io_id_prescrizione, XPathNavigator nota_cuf, double num_riga, XPathNavigator nota_cuf_2, XPathNavigator nota_cuf_1, XPathNavigator marca_urg, XPathNavigator marca_urg_u, XPathNavigator marca_urg_p, XPathNavigator marca_urg_d, XPathNavigator marca_urg_b, XPathNavigator marca_sra, XPathNavigator marca_sra_r, XPathNavigator marca_sra_s, XPathNavigator descrizione_icd9_cm_problema_mw, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator contratto_medico_intestatario, XPathNavigator marca_r, XPathNavigator diagnosi, XPathNavigator codice_icd9_cm_problema_mw, XPathNavigator descrTestoLiberoNote, XPathNavigator TempisticaMin, XPathNavigator TempisticaMax, XPathNavigator TempisticaTipo, XPathNavigator tempistiche, XPathNavigator descTempistiche, XPathNavigator StadiazioneSystemName, XPathNavigator FinalitaSystemName, XPathNavigator MutazioneSystemName) {
        // Base URI attached to every result tree fragment built in this method, both by
        // StartRtfConstruction and by TextRtfConstruction.
        const string baseUri = "file:///c:/Users/developer/source/repos/SharedLibrary/Example.SharedLibrary.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl";
        StringConcat concat = new StringConcat();
        // The four iterators are declared once and reused by all thirteen searches, because each
        // Create call resets an iterator to scan the child elements of a new parent.
        ElementContentIterator outerIter = default(ElementContentIterator);
        ElementContentIterator middleIter = default(ElementContentIterator);
        ElementContentIterator innerIter = default(ElementContentIterator);
        ElementContentIterator fieldIter = default(ElementContentIterator);
        // Both navigators start as null; the first SyncToNavigator call returns a clone of its
        // source, and later calls reposition the existing navigator, so one instance of each is
        // reused throughout.
        XPathNavigator rootNav = null;
        XPathNavigator attrNav = null;
        // Shared by every search and reset to false before each one; a stale true would skip the
        // loops entirely and leave that field empty.
        bool found;
        XmlQueryOutput output = runtime.Output;
        // StartRtfConstruction swaps output for a writer that records into a new result tree
        // fragment, so the text written below goes into the note and not into the main result. The
        // value taken from runtime.Output just above is replaced here.
        runtime.StartRtfConstruction(baseUri, out output);
        // Ordinal comparison against the exact string "true"; "True", "1" or an empty value all
        // leave the note fragment without text.
        if (string.Equals(oncologico.Value, "true")) {
            // Clearing the buffer before use leaves the note holding only these parts. Each pair
            // is joined as name:code, pairs are separated by " - ", and the text ends with ". ".
            // With names S, F, M and codes 2, 1, 3 the note is "S:2 - F:1 - M:3. ", trailing space
            // included; with all six values empty it is still ": - : - :. ".
            concat.Clear();
            concat.Concat(StadiazioneSystemName.Value);
            concat.Concat(":");
            concat.Concat(stadiazioneCode.Value);
            concat.Concat(" - ");
            concat.Concat(FinalitaSystemName.Value);
            concat.Concat(":");
            concat.Concat(finalitaCode.Value);
            concat.Concat(" - ");
            concat.Concat(MutazioneSystemName.Value);
            concat.Concat(":");
            concat.Concat(mutazioneCode.Value);
            concat.Concat(". ");
            output.WriteStringUnchecked(concat.GetResult());
        }
        // Closes the fragment and restores output to the main writer, so every later write lands
        // in the main result. The note is not read again in this method and is only forwarded.
        XPathNavigator oncologicoNote = runtime.EndRtfConstruction(out output);

        // Each search restarts from the document root. Re-syncing to contextNode and then moving
        // to the root makes the starting point independent of where the previous search left
        // rootNav.
        rootNav = XmlQueryRuntime.SyncToNavigator(rootNav, contextNode);
        rootNav.MoveToRoot();
        // The search walks root, then children named by atom 4, then their children named by atom
        // 80, then their children named by atom 81; every name test uses the namespace held at
        // atom 1.
        outerIter.Create(rootNav, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        // Stays empty when no record matches, when no matching record has the wanted child, or
        // when that child has no text.
        string stadiazioneTText = "";
        found = false;
        // Because found is tested at all three levels, the first hit ends all three loops at once.
        // When several records share the same id, document order decides which one supplies the
        // value.
        while (!found && outerIter.MoveNext()) {
            middleIter.Create(outerIter.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (!found && middleIter.MoveNext()) {
                // innerIter is re-created for each element yielded by middleIter, just as
                // middleIter is re-created for each element yielded by outerIter.
                innerIter.Create(middleIter.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found && innerIter.MoveNext()) {
                    // The attribute is tested on a separate navigator because MoveToAttribute
                    // moves the navigator it is called on; using attrNav keeps innerIter.Current
                    // on its element so MoveNext continues from there.
                    attrNav = XmlQueryRuntime.SyncToNavigator(attrNav, innerIter.Current);
                    // Elements without this attribute are skipped. The ordinal match also means an
                    // empty io_id_prescrizione selects only records whose attribute is empty.
                    if (attrNav.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))
                            && string.Equals(attrNav.Value, io_id_prescrizione.Value)) {
                        // Looks for the child named by atom 119 in the matched record; only the
                        // first such child is read.
                        fieldIter.Create(innerIter.Current, runtime.GetAtomizedName(119), runtime.GetAtomizedName(1));
                        // If a matched record lacks this child, found stays false and the search
                        // moves on to later records with the same id.
                        if (fieldIter.MoveNext()) {
                            stadiazioneTText = fieldIter.Current.Value;
                            found = true;
                        }
                    }
                }
            }
        }
        // Wraps the string in a text-only fragment. Reading its Value later returns the same
        // string, which the hasCodes test and the writes below depend on.
        XPathNavigator stadiazioneT = runtime.TextRtfConstruction(stadiazioneTText, baseUri);

        rootNav = XmlQueryRuntime.SyncToNavigator(rootNav, contextNode);
        rootNav.MoveToRoot();
        outerIter.Create(rootNav, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string auxValue1Text = "";
        found = false;
        while (!found && outerIter.MoveNext()) {
            middleIter.Create(outerIter.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (!found && middleIter.MoveNext()) {
                innerIter.Create(middleIter.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found && innerIter.MoveNext()) {
                    attrNav = XmlQueryRuntime.SyncToNavigator(attrNav, innerIter.Current);
                    if (attrNav.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))
                            && string.Equals(attrNav.Value, io_id_prescrizione.Value)) {
                        // This search is the same as the previous one except for the child name
                        // read (atom 120). Every lookup rescans the tree from the root, so the
                        // work grows with the number of records times the number of fields.
                        fieldIter.Create(innerIter.Current, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
                        if (fieldIter.MoveNext()) {
                            auxValue1Text = fieldIter.Current.Value;
                            found = true;
                        }
                    }
                }
            }
        }
        // Not tested or written in this method; it is only forwarded.
        XPathNavigator auxValue1 = runtime.TextRtfConstruction(auxValue1Text, baseUri);

        rootNav = XmlQueryRuntime.SyncToNavigator(rootNav, contextNode);
        rootNav.MoveToRoot();
        outerIter.Create(rootNav, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string stadiazioneNText = "";
        found = false;
        while (!found && outerIter.MoveNext()) {
            middleIter.Create(outerIter.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (!found && middleIter.MoveNext()) {
                innerIter.Create(middleIter.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found && innerIter.MoveNext()) {
                    attrNav = XmlQueryRuntime.SyncToNavigator(attrNav, innerIter.Current);
                    if (attrNav.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))
                            && string.Equals(attrNav.Value, io_id_prescrizione.Value)) {
                        // Reads the child named by atom 121, which becomes the N staging value.
                        fieldIter.Create(innerIter.Current, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
                        if (fieldIter.MoveNext()) {
                            stadiazioneNText = fieldIter.Current.Value;
                            found = true;
                        }
                    }
                }
            }
        }
        // One of the six values that must be non-empty for the codes element to be written.
        XPathNavigator stadiazioneN = runtime.TextRtfConstruction(stadiazioneNText, baseUri);

        rootNav = XmlQueryRuntime.SyncToNavigator(rootNav, contextNode);
        rootNav.MoveToRoot();
        outerIter.Create(rootNav, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string auxValue2Text = "";
        found = false;
        while (!found && outerIter.MoveNext()) {
            middleIter.Create(outerIter.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (!found && middleIter.MoveNext()) {
                innerIter.Create(middleIter.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found && innerIter.MoveNext()) {
                    attrNav = XmlQueryRuntime.SyncToNavigator(attrNav, innerIter.Current);
                    if (attrNav.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))
                            && string.Equals(attrNav.Value, io_id_prescrizione.Value)) {
                        // Reads the child named by atom 122; like the other aux fields, it does
                        // not affect the hasCodes decision.
                        fieldIter.Create(innerIter.Current, runtime.GetAtomizedName(122), runtime.GetAtomizedName(1));
                        if (fieldIter.MoveNext()) {
                            auxValue2Text = fieldIter.Current.Value;
                            found = true;
                        }
                    }
                }
            }
        }
        XPathNavigator auxValue2 = runtime.TextRtfConstruction(auxValue2Text, baseUri);

        rootNav = XmlQueryRuntime.SyncToNavigator(rootNav, contextNode);
        rootNav.MoveToRoot();
        outerIter.Create(rootNav, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string stadiazioneMText = "";
        found = false;
        while (!found && outerIter.MoveNext()) {
            middleIter.Create(outerIter.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (!found && middleIter.MoveNext()) {
                innerIter.Create(middleIter.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found && innerIter.MoveNext()) {
                    attrNav = XmlQueryRuntime.SyncToNavigator(attrNav, innerIter.Current);
                    if (attrNav.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))
                            && string.Equals(attrNav.Value, io_id_prescrizione.Value)) {
                        // Reads the child named by atom 123, the M staging value.
                        fieldIter.Create(innerIter.Current, runtime.GetAtomizedName(123), runtime.GetAtomizedName(1));
                        if (fieldIter.MoveNext()) {
                            stadiazioneMText = fieldIter.Current.Value;
                            found = true;
                        }
                    }
                }
            }
        }
        XPathNavigator stadiazioneM = runtime.TextRtfConstruction(stadiazioneMText, baseUri);

        rootNav = XmlQueryRuntime.SyncToNavigator(rootNav, contextNode);
        rootNav.MoveToRoot();
        outerIter.Create(rootNav, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string auxValue3Text = "";
        found = false;
        while (!found && outerIter.MoveNext()) {
            middleIter.Create(outerIter.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (!found && middleIter.MoveNext()) {
                innerIter.Create(middleIter.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found && innerIter.MoveNext()) {
                    attrNav = XmlQueryRuntime.SyncToNavigator(attrNav, innerIter.Current);
                    if (attrNav.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))
                            && string.Equals(attrNav.Value, io_id_prescrizione.Value)) {
                        // Reads the child named by atom 124; it is only forwarded.
                        fieldIter.Create(innerIter.Current, runtime.GetAtomizedName(124), runtime.GetAtomizedName(1));
                        if (fieldIter.MoveNext()) {
                            auxValue3Text = fieldIter.Current.Value;
                            found = true;
                        }
                    }
                }
            }
        }
        XPathNavigator auxValue3 = runtime.TextRtfConstruction(auxValue3Text, baseUri);

        rootNav = XmlQueryRuntime.SyncToNavigator(rootNav, contextNode);
        rootNav.MoveToRoot();
        outerIter.Create(rootNav, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string lineaCodeText = "";
        found = false;
        while (!found && outerIter.MoveNext()) {
            middleIter.Create(outerIter.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (!found && middleIter.MoveNext()) {
                innerIter.Create(middleIter.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found && innerIter.MoveNext()) {
                    attrNav = XmlQueryRuntime.SyncToNavigator(attrNav, innerIter.Current);
                    if (attrNav.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))
                            && string.Equals(attrNav.Value, io_id_prescrizione.Value)) {
                        // Reads the child named by atom 125, the treatment line code, which is one
                        // of the six required values.
                        fieldIter.Create(innerIter.Current, runtime.GetAtomizedName(125), runtime.GetAtomizedName(1));
                        if (fieldIter.MoveNext()) {
                            lineaCodeText = fieldIter.Current.Value;
                            found = true;
                        }
                    }
                }
            }
        }
        XPathNavigator lineaCode = runtime.TextRtfConstruction(lineaCodeText, baseUri);

        rootNav = XmlQueryRuntime.SyncToNavigator(rootNav, contextNode);
        rootNav.MoveToRoot();
        outerIter.Create(rootNav, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string lineaDisplayText = "";
        found = false;
        while (!found && outerIter.MoveNext()) {
            middleIter.Create(outerIter.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (!found && middleIter.MoveNext()) {
                innerIter.Create(middleIter.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found && innerIter.MoveNext()) {
                    attrNav = XmlQueryRuntime.SyncToNavigator(attrNav, innerIter.Current);
                    if (attrNav.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))
                            && string.Equals(attrNav.Value, io_id_prescrizione.Value)) {
                        // Reads the child named by atom 126. The display name is not required by
                        // the hasCodes test, so it can be empty while codes is still written.
                        fieldIter.Create(innerIter.Current, runtime.GetAtomizedName(126), runtime.GetAtomizedName(1));
                        if (fieldIter.MoveNext()) {
                            lineaDisplayText = fieldIter.Current.Value;
                            found = true;
                        }
                    }
                }
            }
        }
        XPathNavigator lineaDisplayName = runtime.TextRtfConstruction(lineaDisplayText, baseUri);

        // The result is "true" only when all six strings have length greater than zero. For
        // example, T "2", N "0", M "" gives "false" at the M check, so no codes element is
        // written. auxValue1 to auxValue3, finalitaValue and lineaDisplayName are not tested.
        XPathNavigator hasCodes = runtime.TextRtfConstruction(stadiazioneT.Value.Length <= 0
                    || stadiazioneN.Value.Length <= 0
                    || stadiazioneM.Value.Length <= 0
                    || finalitaCode.Value.Length <= 0
                    || lineaCode.Value.Length <= 0
                    || mutazioneCode.Value.Length <= 0
                  ? "false"
                  : "true", baseUri);
        // Compares the fragment's text, so only the literal "true" produced above opens this
        // branch.
        if (string.Equals(hasCodes.Value, "true")) {
            // Opened with the checked local-name writer and closed by the generic WriteEndElement
            // after `an` returns, so this pair encloses every cd and whatever `an` writes.
            output.WriteStartElementLocalName("codes");
            // Marks the end of the attribute section of the element just opened; it is called
            // after each start element here before any child or text is written.
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("cd");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("code");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(stadiazioneT.Value);
            output.WriteEndElementUnchecked("code");
            output.WriteStartElementUnchecked("codeSystemName");
            output.StartElementContentUnchecked();
            // The code-system names are fixed literals. Only the codeSystem values come from the
            // document.
            output.WriteStringUnchecked("Codifica Stadiazione T");
            output.WriteEndElementUnchecked("codeSystemName");
            output.WriteStartElementUnchecked("codeSystem");
            output.StartElementContentUnchecked();
            // The code-system value is looked up only inside this branch, while codeSystem is
            // already open. The search writes nothing, so the element receives only the text that
            // is found, or stays empty if none is.
            rootNav = XmlQueryRuntime.SyncToNavigator(rootNav, contextNode);
            rootNav.MoveToRoot();
            outerIter.Create(rootNav, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            string tSystemText = "";
            found = false;
            while (!found && outerIter.MoveNext()) {
                middleIter.Create(outerIter.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                while (!found && middleIter.MoveNext()) {
                    innerIter.Create(middleIter.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!found && innerIter.MoveNext()) {
                        attrNav = XmlQueryRuntime.SyncToNavigator(attrNav, innerIter.Current);
                        if (attrNav.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))
                                && string.Equals(attrNav.Value, io_id_prescrizione.Value)) {
                            // Reads the child named by atom 127 for the T entry's codeSystem.
                            fieldIter.Create(innerIter.Current, runtime.GetAtomizedName(127), runtime.GetAtomizedName(1));
                            if (fieldIter.MoveNext()) {
                                tSystemText = fieldIter.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            output.WriteStringUnchecked(tSystemText);
            output.WriteEndElementUnchecked("codeSystem");
            // Each cd is closed before the next one opens, giving five siblings in the order T, N,
            // M, finalita, linea.
            output.WriteEndElementUnchecked("cd");
            output.WriteStartElementUnchecked("cd");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("code");
            output.StartElementContentUnchecked();
            // Written from the fragment built before the branch, so it matches the value that
            // passed the hasCodes test.
            output.WriteStringUnchecked(stadiazioneN.Value);
            output.WriteEndElementUnchecked("code");
            output.WriteStartElementUnchecked("codeSystemName");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("Codifica Stadiazione N");
            output.WriteEndElementUnchecked("codeSystemName");
            output.WriteStartElementUnchecked("codeSystem");
            output.StartElementContentUnchecked();
            rootNav = XmlQueryRuntime.SyncToNavigator(rootNav, contextNode);
            rootNav.MoveToRoot();
            outerIter.Create(rootNav, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            string nSystemText = "";
            found = false;
            while (!found && outerIter.MoveNext()) {
                middleIter.Create(outerIter.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                while (!found && middleIter.MoveNext()) {
                    innerIter.Create(middleIter.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!found && innerIter.MoveNext()) {
                        attrNav = XmlQueryRuntime.SyncToNavigator(attrNav, innerIter.Current);
                        if (attrNav.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))
                                && string.Equals(attrNav.Value, io_id_prescrizione.Value)) {
                            // Reads the child named by atom 128 for the N entry's codeSystem.
                            fieldIter.Create(innerIter.Current, runtime.GetAtomizedName(128), runtime.GetAtomizedName(1));
                            if (fieldIter.MoveNext()) {
                                nSystemText = fieldIter.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            output.WriteStringUnchecked(nSystemText);
            output.WriteEndElementUnchecked("codeSystem");
            output.WriteEndElementUnchecked("cd");
            output.WriteStartElementUnchecked("cd");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("code");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(stadiazioneM.Value);
            output.WriteEndElementUnchecked("code");
            output.WriteStartElementUnchecked("codeSystemName");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("Codifica Stadiazione M");
            output.WriteEndElementUnchecked("codeSystemName");
            output.WriteStartElementUnchecked("codeSystem");
            output.StartElementContentUnchecked();
            rootNav = XmlQueryRuntime.SyncToNavigator(rootNav, contextNode);
            rootNav.MoveToRoot();
            outerIter.Create(rootNav, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            string mSystemText = "";
            found = false;
            while (!found && outerIter.MoveNext()) {
                middleIter.Create(outerIter.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                while (!found && middleIter.MoveNext()) {
                    innerIter.Create(middleIter.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!found && innerIter.MoveNext()) {
                        attrNav = XmlQueryRuntime.SyncToNavigator(attrNav, innerIter.Current);
                        if (attrNav.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))
                                && string.Equals(attrNav.Value, io_id_prescrizione.Value)) {
                            // Reads the child named by atom 129 for the M entry's codeSystem.
                            fieldIter.Create(innerIter.Current, runtime.GetAtomizedName(129), runtime.GetAtomizedName(1));
                            if (fieldIter.MoveNext()) {
                                mSystemText = fieldIter.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            output.WriteStringUnchecked(mSystemText);
            output.WriteEndElementUnchecked("codeSystem");
            output.WriteEndElementUnchecked("cd");
            output.WriteStartElementUnchecked("cd");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("code");
            output.StartElementContentUnchecked();
            // The finalita code comes directly from the parameter rather than from a document
            // lookup, unlike the staging values.
            output.WriteStringUnchecked(finalitaCode.Value);
            output.WriteEndElementUnchecked("code");
            output.WriteStartElementUnchecked("displayName");
            output.StartElementContentUnchecked();
            // Written even when finalitaValue is empty, which gives an empty displayName element.
            output.WriteStringUnchecked(finalitaValue.Value);
            output.WriteEndElementUnchecked("displayName");
            output.WriteStartElementUnchecked("codeSystemName");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("Codifica Finalita Trattamento");
            output.WriteEndElementUnchecked("codeSystemName");
            output.WriteStartElementUnchecked("codeSystem");
            output.StartElementContentUnchecked();
            rootNav = XmlQueryRuntime.SyncToNavigator(rootNav, contextNode);
            rootNav.MoveToRoot();
            outerIter.Create(rootNav, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            string finalitaSystemText = "";
            found = false;
            while (!found && outerIter.MoveNext()) {
                middleIter.Create(outerIter.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                while (!found && middleIter.MoveNext()) {
                    innerIter.Create(middleIter.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!found && innerIter.MoveNext()) {
                        attrNav = XmlQueryRuntime.SyncToNavigator(attrNav, innerIter.Current);
                        if (attrNav.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))
                                && string.Equals(attrNav.Value, io_id_prescrizione.Value)) {
                            // Reads the child named by atom 130 for the finalita entry's
                            // codeSystem.
                            fieldIter.Create(innerIter.Current, runtime.GetAtomizedName(130), runtime.GetAtomizedName(1));
                            if (fieldIter.MoveNext()) {
                                finalitaSystemText = fieldIter.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            output.WriteStringUnchecked(finalitaSystemText);
            output.WriteEndElementUnchecked("codeSystem");
            output.WriteEndElementUnchecked("cd");
            output.WriteStartElementUnchecked("cd");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("code");
            output.StartElementContentUnchecked();
            // The linea entry takes its code and displayName from the fragments read before the
            // branch.
            output.WriteStringUnchecked(lineaCode.Value);
            output.WriteEndElementUnchecked("code");
            output.WriteStartElementUnchecked("displayName");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(lineaDisplayName.Value);
            output.WriteEndElementUnchecked("displayName");
            output.WriteStartElementUnchecked("codeSystemName");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("Codifica Linea Trattamento");
            output.WriteEndElementUnchecked("codeSystemName");
            output.WriteStartElementUnchecked("codeSystem");
            output.StartElementContentUnchecked();
            rootNav = XmlQueryRuntime.SyncToNavigator(rootNav, contextNode);
            rootNav.MoveToRoot();
            outerIter.Create(rootNav, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            string lineaSystemText = "";
            found = false;
            while (!found && outerIter.MoveNext()) {
                middleIter.Create(outerIter.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                while (!found && middleIter.MoveNext()) {
                    innerIter.Create(middleIter.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!found && innerIter.MoveNext()) {
                        attrNav = XmlQueryRuntime.SyncToNavigator(attrNav, innerIter.Current);
                        if (attrNav.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1))
                                && string.Equals(attrNav.Value, io_id_prescrizione.Value)) {
                            // Reads the child named by atom 131 for the linea entry's codeSystem.
                            fieldIter.Create(innerIter.Current, runtime.GetAtomizedName(131), runtime.GetAtomizedName(1));
                            if (fieldIter.MoveNext()) {
                                lineaSystemText = fieldIter.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            output.WriteStringUnchecked(lineaSystemText);
            output.WriteEndElementUnchecked("codeSystem");
            output.WriteEndElementUnchecked("cd");
            // Called after the fifth cd and before codes is closed. The arguments are positional
            // and almost all are XPathNavigator, so their order must match the callee's parameter
            // list; swapped navigators would still compile.
            an(runtime, contextNode, hasCodes, lineaDisplayName, lineaCode, auxValue3, stadiazioneM, auxValue2, stadiazioneN, auxValue1, stadiazioneT, oncologicoNote, MutazioneSystemName, FinalitaSystemName, StadiazioneSystemName, descTempistiche, tempistiche, TempisticaTipo, TempisticaMax, TempisticaMin, descrTestoLiberoNote, codice_icd9_cm_problema_mw, diagnosi, marca_r, contratto_medico_intestatario, codRegione, io_id_paziente, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, descrizione_icd9_cm_problema_mw, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u, marca_urg, nota_cuf_1, nota_cuf_2, num_riga, nota_cuf, io_id_prescrizione, codice_nomenclatore_tariffario, nome_prescrizione, non_sostituibile, motivo_per_non_sostituibile, solo_principio_attivo, stadiazioneCode, stadiazioneValue, finalitaCode, finalitaValue, mutazioneCode, mutazioneValue, oncologico);
            // Closes the codes element opened by WriteStartElementLocalName.
            output.WriteEndElement();
        }
        // Runs whether or not codes was written, and after it has been closed. It receives the
        // same argument list as `an`, so the two calls must be kept in step when parameters
        // change.
        al(runtime, contextNode, hasCodes, lineaDisplayName, lineaCode, auxValue3, stadiazioneM, auxValue2, stadiazioneN, auxValue1, stadiazioneT, oncologicoNote, MutazioneSystemName, FinalitaSystemName, StadiazioneSystemName, descTempistiche, tempistiche, TempisticaTipo, TempisticaMax, TempisticaMin, descrTestoLiberoNote, codice_icd9_cm_problema_mw, diagnosi, marca_r, contratto_medico_intestatario, codRegione, io_id_paziente, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, descrizione_icd9_cm_problema_mw, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u, marca_urg, nota_cuf_1, nota_cuf_2, num_riga, nota_cuf, io_id_prescrizione, codice_nomenclatore_tariffario, nome_prescrizione, non_sostituibile, motivo_per_non_sostituibile, solo_principio_attivo, stadiazioneCode, stadiazioneValue, finalitaCode, finalitaValue, mutazioneCode, mutazioneValue, oncologico);
    }
}
