/*
 * Builds part of an XML prescription record through the runtime's XmlQueryOutput, looking values
 * up in the default data source. Render writes six empty elements, then CodCatalogoPrescr and
 * TipoAccesso. It fills these by scanning the source tree for the option whose attribute matches
 * io_id_prescrizione, then hands on to Render_2. Render_2 writes NumeroNota, CondErogabilita and
 * ApproprPrescrittiva from a section chosen by tipo_impegnativa, then calls Render_3. No fields
 * are shared: every value travels as an XPathNavigator argument, and elements are emitted in call
 * order, so reordering the calls reorders the output.
 */
using System;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX {
    /// <summary>
    /// Every input arrives as an XPathNavigator whose Value is read as a string. Only
    /// defaultDataSource, io_id_prescrizione, codRegione, tipo_impegnativa and marca_urg are read
    /// here; the rest are only forwarded. It writes eight sibling elements in sequence and leaves
    /// the writer after TipoAccesso for Render_2.
    /// </summary>
    static void Render(XmlQueryRuntime runtime, XPathNavigator defaultDataSource, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator io_id_prescrizione, XPathNavigator marca_urg_u, XPathNavigator marca_urg_p, XPathNavigator marca_urg_d, XPathNavigator marca_urg_b, XPathNavigator marca_sra, XPathNavigator marca_sra_r, XPathNavigator marca_sra_s, XPathNavigator urgenza, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator testata_2, XPathNavigator codice_pacc, XPathNavigator motivo, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator referring_doctor_contratto, XPathNavigator codEsenzione, XPathNavigator opzione_icd9, XPathNavigator farmaci_lista_56, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_stampa_icd9, XPathNavigator diagnosiConRao, XPathNavigator marca_urg, XPathNavigator nota_cuf_1, XPathNavigator nota_cuf_2) {
        // Navigator and iterators for the CodCatalogoPrescr lookup. Each iterator is a struct
        // reset by Create before every use, so starting from default is enough.
        XPathNavigator catalogRootNavigator = null;
        ElementContentIterator catalogRootIterator = default(ElementContentIterator);
        ElementContentIterator catalogSectionIterator = default(ElementContentIterator);
        ElementContentIterator catalogOptionIterator = default(ElementContentIterator);
        XPathNavigator catalogCodeNavigator = null;
        ElementContentIterator catalogValueIterator = default(ElementContentIterator);
        ElementContentIterator catalogTextIterator = default(ElementContentIterator);
        // A separate set for the TipoAccesso lookup, so the second scan starts again from the
        // document root instead of reusing positions left by the first.
        XPathNavigator accessRootNavigator = null;
        ElementContentIterator accessRootIterator = default(ElementContentIterator);
        ElementContentIterator accessSectionIterator = default(ElementContentIterator);
        ElementContentIterator accessOptionIterator = default(ElementContentIterator);
        XPathNavigator accessCodeNavigator = null;
        ElementContentIterator accessValueIterator = default(ElementContentIterator);

        // Captures the current writer. It is swapped for a fragment writer while TipoAccesso's
        // value is built, and the out parameter of EndRtfConstruction hands the document writer
        // back.
        XmlQueryOutput output = runtime.Output;
        // Each of these six elements is opened, given the tool namespace declaration and closed
        // with no content, so they come out empty and in this fixed order.
        output.WriteStartElementLocalName("NonSost");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.WriteEndElement();
        output.WriteStartElementLocalName("MotivazNote");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.WriteEndElement();
        output.WriteStartElementLocalName("CodMotivazione");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.WriteEndElement();
        output.WriteStartElementLocalName("NotaProd");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.WriteEndElement();
        output.WriteStartElementLocalName("Prescrizione1");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.WriteEndElement();
        output.WriteStartElementLocalName("Prescrizione2");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.WriteEndElement();
        // CodCatalogoPrescr stays open across the lookup below; StartElementContentUnchecked ends
        // its attribute and namespace part so that text can follow.
        output.WriteStartElementLocalName("CodCatalogoPrescr");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.StartElementContentUnchecked();

        // Defaults to an empty string, so the element is written empty when no option matches or
        // the matching option has no text under it.
        string catalogCode = "";
        // One flag stops all loop levels at once: each while condition checks it before advancing,
        // so the first hit wins and later matches are never read.
        bool catalogFound = false;
        // SyncToNavigator positions the reusable navigator on the data source and MoveToRoot
        // climbs to the document root, so the scan never depends on where the caller's navigator
        // pointed.
        catalogRootNavigator = XmlQueryRuntime.SyncToNavigator(catalogRootNavigator, defaultDataSource);
        catalogRootNavigator.MoveToRoot();
        // Walks child elements with atomized names 5, then 81, then 82 below the root, all in the
        // namespace held at atomized name 1.
        catalogRootIterator.Create(catalogRootNavigator, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        // If the root has no child named 5, every inner loop is skipped and the empty default is
        // written.
        while (!catalogFound && catalogRootIterator.MoveNext()) {
            catalogSectionIterator.Create(catalogRootIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
            while (!catalogFound && catalogSectionIterator.MoveNext()) {
                catalogOptionIterator.Create(catalogSectionIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                while (!catalogFound && catalogOptionIterator.MoveNext()) {
                    // Re-synced to the current option on every pass, since MoveToAttribute below
                    // may have left it on an attribute of the previous option.
                    catalogCodeNavigator = XmlQueryRuntime.SyncToNavigator(catalogCodeNavigator, catalogOptionIterator.Current);
                    // Match rule: the option must carry attribute 63, and its value must equal
                    // io_id_prescrizione's string exactly (ordinal, case-sensitive). An option
                    // without the attribute is skipped.
                    if (catalogCodeNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(catalogCodeNavigator.Value, io_id_prescrizione.Value)) {
                        // Within a matching option it looks at each child 120 for a child 121. If
                        // no 120 has one, the flag stays false and the scan goes on to later
                        // options.
                        catalogValueIterator.Create(catalogOptionIterator.Current, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
                        while (!catalogFound && catalogValueIterator.MoveNext()) {
                            catalogTextIterator.Create(catalogValueIterator.Current, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
                            // Only the first 121 under each 120 is considered; any further 121
                            // siblings are never read.
                            if (catalogTextIterator.MoveNext()) {
                                // Value of an element navigator is the concatenated text of all
                                // its descendants, not just its first text node.
                                catalogCode = catalogTextIterator.Current.Value;
                                catalogFound = true;
                            }
                        }
                    }
                }
            }
        }
        // Example: if the first matching option holds 120/121 with text "ABC", "ABC" is written
        // here; otherwise the element closes with no text.
        output.WriteStringUnchecked(catalogCode);
        output.WriteEndElement();

        // Same scan as above, but it reads child 124 directly under the matching option; if that
        // option lacks it, later matching options are still tried.
        string accessCode = "";
        bool accessFound = false;
        accessRootNavigator = XmlQueryRuntime.SyncToNavigator(accessRootNavigator, defaultDataSource);
        accessRootNavigator.MoveToRoot();
        accessRootIterator.Create(accessRootNavigator, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (!accessFound && accessRootIterator.MoveNext()) {
            accessSectionIterator.Create(accessRootIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
            while (!accessFound && accessSectionIterator.MoveNext()) {
                accessOptionIterator.Create(accessSectionIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                while (!accessFound && accessOptionIterator.MoveNext()) {
                    accessCodeNavigator = XmlQueryRuntime.SyncToNavigator(accessCodeNavigator, accessOptionIterator.Current);
                    if (accessCodeNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(accessCodeNavigator.Value, io_id_prescrizione.Value)) {
                        // Child 124 sits directly under the option, with no intermediate element
                        // as in the catalog lookup.
                        accessValueIterator.Create(accessOptionIterator.Current, runtime.GetAtomizedName(124), runtime.GetAtomizedName(1));
                        // Unlike the catalog scan there is no loop here, so only the first 124
                        // child of an option counts.
                        if (accessValueIterator.MoveNext()) {
                            accessCode = accessValueIterator.Current.Value;
                            accessFound = true;
                        }
                    }
                }
            }
        }
        // Wraps the found code as a text-only result tree fragment, so it can be compared by Value
        // below and forwarded to Render_2 and Render_3. The second argument is only the fragment's
        // base URI.
        XPathNavigator tipo_accesso_pngla = runtime.TextRtfConstruction(accessCode, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");
        // From here until EndRtfConstruction, output writes into a new fragment rather than the
        // document, so the chosen text becomes the value of tipo_accesso instead of being emitted
        // directly.
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        // A non-empty 124 value from the data source takes priority over every derived rule below.
        if (!string.Equals(tipo_accesso_pngla.Value, "")) {
            output.WriteStringUnchecked(tipo_accesso_pngla.Value);
        } else {
            // Fallback rules apply only when no 124 value was found. Each scan walks the names 5,
            // 0, 2 and then 105 from the document root.
            XPathNavigator firstRootNavigator = null;
            ElementContentIterator firstRootIterator = default(ElementContentIterator);
            ElementContentIterator firstSectionIterator = default(ElementContentIterator);
            ElementContentIterator firstOptionIterator = default(ElementContentIterator);
            ElementContentIterator firstValueIterator = default(ElementContentIterator);

            // Becomes true once any 105 element reached along that path has the exact string value
            // "2"; all loops stop at the first such element.
            bool hasOptionTwo = false;
            firstRootNavigator = XmlQueryRuntime.SyncToNavigator(firstRootNavigator, defaultDataSource);
            firstRootNavigator.MoveToRoot();
            firstRootIterator.Create(firstRootNavigator, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (!hasOptionTwo && firstRootIterator.MoveNext()) {
                firstSectionIterator.Create(firstRootIterator.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (!hasOptionTwo && firstSectionIterator.MoveNext()) {
                    firstOptionIterator.Create(firstSectionIterator.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                    while (!hasOptionTwo && firstOptionIterator.MoveNext()) {
                        firstValueIterator.Create(firstOptionIterator.Current, runtime.GetAtomizedName(105), runtime.GetAtomizedName(1));
                        while (!hasOptionTwo && firstValueIterator.MoveNext()) {
                            if (string.Equals(firstValueIterator.Current.Value, "2")) {
                                hasOptionTwo = true;
                            }
                        }
                    }
                }
            }
            // A "2" wins over a "3", because the second scan runs only when no "2" was seen.
            // Example: with both "3" and "2" present the result is "0".
            if (hasOptionTwo) {
                output.WriteStringUnchecked("0");
            } else {
                // Same walk as the first scan, this time looking for the string "3".
                XPathNavigator secondRootNavigator = null;
                ElementContentIterator secondRootIterator = default(ElementContentIterator);
                ElementContentIterator secondSectionIterator = default(ElementContentIterator);
                ElementContentIterator secondOptionIterator = default(ElementContentIterator);
                ElementContentIterator secondValueIterator = default(ElementContentIterator);

                bool hasOptionThree = false;
                secondRootNavigator = XmlQueryRuntime.SyncToNavigator(secondRootNavigator, defaultDataSource);
                secondRootNavigator.MoveToRoot();
                secondRootIterator.Create(secondRootNavigator, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                while (!hasOptionThree && secondRootIterator.MoveNext()) {
                    secondSectionIterator.Create(secondRootIterator.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                    while (!hasOptionThree && secondSectionIterator.MoveNext()) {
                        secondOptionIterator.Create(secondSectionIterator.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                        while (!hasOptionThree && secondOptionIterator.MoveNext()) {
                            secondValueIterator.Create(secondOptionIterator.Current, runtime.GetAtomizedName(105), runtime.GetAtomizedName(1));
                            while (!hasOptionThree && secondValueIterator.MoveNext()) {
                                // Exact ordinal comparison, so values such as " 3" or "03" do not
                                // match.
                                if (string.Equals(secondValueIterator.Current.Value, "3")) {
                                    hasOptionThree = true;
                                }
                            }
                        }
                    }
                }
                // With neither "2" nor "3" found, a value is written only when codRegione is
                // exactly "010" and tipo_impegnativa is not "F". Otherwise the fragment stays
                // empty and TipoAccesso is written empty.
                if (hasOptionThree) {
                    output.WriteStringUnchecked("1");
                } else if (string.Equals(codRegione.Value, "010") && !string.Equals(tipo_impegnativa.Value, "F")) {
                    // A marca_urg of "B", "D" or "U" gives "1"; any other value, including empty,
                    // gives "0". Example: codRegione "010", tipo_impegnativa "A" and marca_urg "D"
                    // yield "1".
                    output.WriteStringUnchecked(!string.Equals(marca_urg.Value, "B") && !string.Equals(marca_urg.Value, "D") && !string.Equals(marca_urg.Value, "U") ? "0" : "1");
                }
            }
        }
        // Closes the fragment and restores the document writer through the out parameter. The
        // fragment now carries whichever text was chosen, or none.
        XPathNavigator tipo_accesso = runtime.EndRtfConstruction(out output);
        // TipoAccesso repeats the fragment's string value as text, so the decision above appears
        // both here and in the navigator passed to later methods.
        output.WriteStartElementLocalName("TipoAccesso");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        // Writes the fragment's Value, which is an empty string when no rule produced text.
        output.WriteStringUnchecked(tipo_accesso.Value);
        output.WriteEndElement();
        // Arguments are passed in a different order from Render's own parameter list, to match
        // Render_2's signature. tipo_accesso and tipo_accesso_pngla are added so later elements
        // can reuse both the raw code and the derived value.
        Render_2(runtime, defaultDataSource, tipo_accesso, tipo_accesso_pngla, nota_cuf_2, nota_cuf_1, marca_urg, diagnosiConRao, farmaci_stampa_icd9, farmaci_lista_antibiotici, farmaci_lista_56, opzione_icd9, codEsenzione, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, marca_r, diagnosi, urgenza, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u, io_id_prescrizione, codice_nomenclatore_tariffario);
    }
    
    /// <summary>
    /// Continues the same output stream where Render stopped. The three elements it writes depend
    /// only on tipo_impegnativa and the option matched by io_id_prescrizione; every other
    /// parameter, including tipo_accesso, is only passed on.
    /// </summary>
    static void Render_2(XmlQueryRuntime runtime, XPathNavigator defaultDataSource, XPathNavigator tipo_accesso, XPathNavigator tipo_accesso_pngla, XPathNavigator nota_cuf_2, XPathNavigator nota_cuf_1, XPathNavigator marca_urg, XPathNavigator diagnosiConRao, XPathNavigator farmaci_stampa_icd9, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_lista_56, XPathNavigator opzione_icd9, XPathNavigator codEsenzione, XPathNavigator referring_doctor_contratto, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator motivo, XPathNavigator codice_pacc, XPathNavigator testata_2, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator marca_r, XPathNavigator diagnosi, XPathNavigator urgenza, XPathNavigator marca_sra_s, XPathNavigator marca_sra_r, XPathNavigator marca_sra, XPathNavigator marca_urg_b, XPathNavigator marca_urg_d, XPathNavigator marca_urg_p, XPathNavigator marca_urg_u, XPathNavigator io_id_prescrizione, XPathNavigator codice_nomenclatore_tariffario) {
        // Takes the writer from the runtime rather than from Render; by this point Render has
        // already ended its fragment with EndRtfConstruction.
        XmlQueryOutput output = runtime.Output;
        // The start tag and namespace are written before the branch, but content is started only
        // in the "A" and "V" branches. Any other tipo_impegnativa leaves NumeroNota empty.
        output.WriteStartElementLocalName("NumeroNota");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        // "A" searches sections 81/82, the same ones Render searched, while "V" uses sections
        // 116/117. Both read child 125 of the matching option.
        if (string.Equals(tipo_impegnativa.Value, "A")) {
            output.StartElementContentUnchecked();
            XPathNavigator rootNavigator = null;
            ElementContentIterator rootIterator = default(ElementContentIterator);
            ElementContentIterator sectionIterator = default(ElementContentIterator);
            ElementContentIterator optionIterator = default(ElementContentIterator);
            XPathNavigator codeNavigator = null;
            ElementContentIterator valueIterator = default(ElementContentIterator);

            // Empty default: no matching option, or a match without a 125 child, gives an element
            // with empty text.
            string value = "";
            bool found = false;
            // Restarts from the document root each time, since every lookup here builds fresh
            // locals and shares no position with the others.
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, defaultDataSource);
            rootNavigator.MoveToRoot();
            rootIterator.Create(rootNavigator, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (!found && rootIterator.MoveNext()) {
                sectionIterator.Create(rootIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found && sectionIterator.MoveNext()) {
                    optionIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                    while (!found && optionIterator.MoveNext()) {
                        codeNavigator = XmlQueryRuntime.SyncToNavigator(codeNavigator, optionIterator.Current);
                        // Same match rule as Render: attribute 63 must equal io_id_prescrizione
                        // exactly, and options without it are skipped.
                        if (codeNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(codeNavigator.Value, io_id_prescrizione.Value)) {
                            valueIterator.Create(optionIterator.Current, runtime.GetAtomizedName(125), runtime.GetAtomizedName(1));
                            // Only the first 125 child is read. When a matching option has none,
                            // the loops continue and a later matching option may supply the value.
                            if (valueIterator.MoveNext()) {
                                value = valueIterator.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            output.WriteStringUnchecked(value);
        } else if (string.Equals(tipo_impegnativa.Value, "V")) {
            output.StartElementContentUnchecked();
            XPathNavigator rootNavigator = null;
            ElementContentIterator rootIterator = default(ElementContentIterator);
            ElementContentIterator sectionIterator = default(ElementContentIterator);
            ElementContentIterator optionIterator = default(ElementContentIterator);
            XPathNavigator codeNavigator = null;
            ElementContentIterator valueIterator = default(ElementContentIterator);

            string value = "";
            bool found = false;
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, defaultDataSource);
            rootNavigator.MoveToRoot();
            rootIterator.Create(rootNavigator, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (!found && rootIterator.MoveNext()) {
                // Sections 116 and options 117 replace 81 and 82; the rest of the lookup is the
                // same as in the "A" branch.
                sectionIterator.Create(rootIterator.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                while (!found && sectionIterator.MoveNext()) {
                    optionIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                    while (!found && optionIterator.MoveNext()) {
                        codeNavigator = XmlQueryRuntime.SyncToNavigator(codeNavigator, optionIterator.Current);
                        if (codeNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(codeNavigator.Value, io_id_prescrizione.Value)) {
                            valueIterator.Create(optionIterator.Current, runtime.GetAtomizedName(125), runtime.GetAtomizedName(1));
                            if (valueIterator.MoveNext()) {
                                value = valueIterator.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            // Writes the found 125 value, or an empty string when the "V" lookup found nothing.
            output.WriteStringUnchecked(value);
        }
        // Closes NumeroNota in every case, including the empty one where content was never
        // started.
        output.WriteEndElement();
        // CondErogabilita follows the same A/V branching as NumeroNota but reads child 126 of the
        // matching option.
        output.WriteStartElementLocalName("CondErogabilita");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        if (string.Equals(tipo_impegnativa.Value, "A")) {
            output.StartElementContentUnchecked();
            XPathNavigator rootNavigator = null;
            ElementContentIterator rootIterator = default(ElementContentIterator);
            ElementContentIterator sectionIterator = default(ElementContentIterator);
            ElementContentIterator optionIterator = default(ElementContentIterator);
            XPathNavigator codeNavigator = null;
            ElementContentIterator valueIterator = default(ElementContentIterator);

            string value = "";
            bool found = false;
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, defaultDataSource);
            rootNavigator.MoveToRoot();
            rootIterator.Create(rootNavigator, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (!found && rootIterator.MoveNext()) {
                sectionIterator.Create(rootIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found && sectionIterator.MoveNext()) {
                    optionIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                    while (!found && optionIterator.MoveNext()) {
                        codeNavigator = XmlQueryRuntime.SyncToNavigator(codeNavigator, optionIterator.Current);
                        if (codeNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(codeNavigator.Value, io_id_prescrizione.Value)) {
                            // For "A", child 126 is read under the matching 81/82 option.
                            valueIterator.Create(optionIterator.Current, runtime.GetAtomizedName(126), runtime.GetAtomizedName(1));
                            if (valueIterator.MoveNext()) {
                                value = valueIterator.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            output.WriteStringUnchecked(value);
        } else if (string.Equals(tipo_impegnativa.Value, "V")) {
            output.StartElementContentUnchecked();
            XPathNavigator rootNavigator = null;
            ElementContentIterator rootIterator = default(ElementContentIterator);
            ElementContentIterator sectionIterator = default(ElementContentIterator);
            ElementContentIterator optionIterator = default(ElementContentIterator);
            XPathNavigator codeNavigator = null;
            ElementContentIterator valueIterator = default(ElementContentIterator);

            string value = "";
            bool found = false;
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, defaultDataSource);
            rootNavigator.MoveToRoot();
            rootIterator.Create(rootNavigator, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (!found && rootIterator.MoveNext()) {
                sectionIterator.Create(rootIterator.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                while (!found && sectionIterator.MoveNext()) {
                    optionIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                    while (!found && optionIterator.MoveNext()) {
                        codeNavigator = XmlQueryRuntime.SyncToNavigator(codeNavigator, optionIterator.Current);
                        if (codeNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(codeNavigator.Value, io_id_prescrizione.Value)) {
                            // For "V", child 126 is read under the matching 116/117 option.
                            valueIterator.Create(optionIterator.Current, runtime.GetAtomizedName(126), runtime.GetAtomizedName(1));
                            if (valueIterator.MoveNext()) {
                                value = valueIterator.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            output.WriteStringUnchecked(value);
        }
        // Closes CondErogabilita; for a tipo_impegnativa other than "A" or "V" the element has no
        // content.
        output.WriteEndElement();
        // ApproprPrescrittiva repeats the pattern with child 127. Example: tipo_impegnativa "V"
        // with a matching 117 option whose 127 child reads "ABC" writes "ABC"; tipo_impegnativa
        // "F" writes an empty element.
        output.WriteStartElementLocalName("ApproprPrescrittiva");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        if (string.Equals(tipo_impegnativa.Value, "A")) {
            output.StartElementContentUnchecked();
            XPathNavigator rootNavigator = null;
            ElementContentIterator rootIterator = default(ElementContentIterator);
            ElementContentIterator sectionIterator = default(ElementContentIterator);
            ElementContentIterator optionIterator = default(ElementContentIterator);
            XPathNavigator codeNavigator = null;
            ElementContentIterator valueIterator = default(ElementContentIterator);

            string value = "";
            bool found = false;
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, defaultDataSource);
            rootNavigator.MoveToRoot();
            rootIterator.Create(rootNavigator, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (!found && rootIterator.MoveNext()) {
                sectionIterator.Create(rootIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found && sectionIterator.MoveNext()) {
                    optionIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                    while (!found && optionIterator.MoveNext()) {
                        codeNavigator = XmlQueryRuntime.SyncToNavigator(codeNavigator, optionIterator.Current);
                        if (codeNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(codeNavigator.Value, io_id_prescrizione.Value)) {
                            // For "A", child 127 is read under the matching 81/82 option.
                            valueIterator.Create(optionIterator.Current, runtime.GetAtomizedName(127), runtime.GetAtomizedName(1));
                            if (valueIterator.MoveNext()) {
                                value = valueIterator.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            output.WriteStringUnchecked(value);
        } else if (string.Equals(tipo_impegnativa.Value, "V")) {
            output.StartElementContentUnchecked();
            XPathNavigator rootNavigator = null;
            ElementContentIterator rootIterator = default(ElementContentIterator);
            ElementContentIterator sectionIterator = default(ElementContentIterator);
            ElementContentIterator optionIterator = default(ElementContentIterator);
            XPathNavigator codeNavigator = null;
            ElementContentIterator valueIterator = default(ElementContentIterator);

            string value = "";
            bool found = false;
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, defaultDataSource);
            rootNavigator.MoveToRoot();
            rootIterator.Create(rootNavigator, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (!found && rootIterator.MoveNext()) {
                sectionIterator.Create(rootIterator.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                while (!found && sectionIterator.MoveNext()) {
                    optionIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                    while (!found && optionIterator.MoveNext()) {
                        codeNavigator = XmlQueryRuntime.SyncToNavigator(codeNavigator, optionIterator.Current);
                        if (codeNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(codeNavigator.Value, io_id_prescrizione.Value)) {
                            // For "V", child 127 is read under the matching 116/117 option.
                            valueIterator.Create(optionIterator.Current, runtime.GetAtomizedName(127), runtime.GetAtomizedName(1));
                            if (valueIterator.MoveNext()) {
                                value = valueIterator.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            output.WriteStringUnchecked(value);
        }
        // Closes ApproprPrescrittiva; the three elements always appear in this order, whether
        // empty or not.
        output.WriteEndElement();
        // Hands on to Render_3 with the arguments back in Render's original order, followed by
        // tipo_accesso_pngla and tipo_accesso. When any signature changes, argument positions must
        // be checked against it.
        Render_3(runtime, defaultDataSource, codice_nomenclatore_tariffario, io_id_prescrizione, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, urgenza, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao, marca_urg, nota_cuf_1, nota_cuf_2, tipo_accesso_pngla, tipo_accesso);
    }
}
