/*
 * Turns each entry of an input document into an output entry for a request, one at a time and in
 * document order. For every entry it gathers values from the input: a running sequence number, the
 * entry's identifier attribute, a code looked up in a sibling branch that shares that identifier,
 * a code and description, a round-trip flag and a translated description. It writes the start of a
 * p:entry element and a p:act element to the runtime's shared output, then writes a complete
 * p:code element. It then hands the entry and all of these values, together with its many
 * unchanged parameters, to ai. Finally it closes p:act and p:entry. Everything ai writes to
 * runtime.Output in between therefore ends up nested inside p:act.
 */
#pragma warning disable 1591

    using System;
    using System.Xml.Xsl;
    using System.Xml.XPath;
    using System.Xml;
    
    
    public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {
        
        /// <summary>
        /// Every parameter after runtime and br is passed on unchanged to ai, apart from classCode,
        /// which is also written directly here. br is the root whose grandchildren are the entries
        /// to convert. Values from the input are read through Value, so an absent node shows up as
        /// an empty string rather than null.
        /// </summary>
        private static void ah(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator br, global::System.Xml.XPath.XPathNavigator classCode, global::System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, global::System.Xml.XPath.XPathNavigator assistito_asl, global::System.Xml.XPath.XPathNavigator assistito_provincia, global::System.Xml.XPath.XPathNavigator codice_regione_di_convenzione, global::System.Xml.XPath.XPathNavigator codice_asl_di_convenzione, global::System.Xml.XPath.XPathNavigator nome_regione, global::System.Xml.XPath.XPathNavigator id_univoco_del_documento, global::System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni, global::System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa, global::System.Xml.XPath.XPathNavigator catalogo_accertamenti_nome, global::System.Xml.XPath.XPathNavigator catalogo_accertamenti_versione, global::System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, global::System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, global::System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, global::System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, global::System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, global::System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, global::System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, global::System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, global::System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, global::System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, global::System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, global::System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, global::System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, global::System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, global::System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, global::System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_fiscale, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_regionale_mmg, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, global::System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, global::System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, global::System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, global::System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, global::System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, global::System.Xml.XPath.XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, global::System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice, global::System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_amb_dom, global::System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice, global::System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione, global::System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice, global::System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione, global::System.Xml.XPath.XPathNavigator confidentiality_code, global::System.Xml.XPath.XPathNavigator data_compilazione, global::System.Xml.XPath.XPathNavigator ora_compilazione, global::System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich, global::System.Xml.XPath.XPathNavigator medico_codice_regionale_mmg, global::System.Xml.XPath.XPathNavigator medico_codice_fiscale, global::System.Xml.XPath.XPathNavigator referring_doctor_contratto, global::System.Xml.XPath.XPathNavigator code_specializzazione, global::System.Xml.XPath.XPathNavigator code_specializzazione_displayname, global::System.Xml.XPath.XPathNavigator titolare_codice_fiscale, global::System.Xml.XPath.XPathNavigator tipo_impegnativa, global::System.Xml.XPath.XPathNavigator sintesi, global::System.Xml.XPath.XPathNavigator posologia_concatenata, global::System.Xml.XPath.XPathNavigator motivo_senza_posologia, global::System.Xml.XPath.XPathNavigator motivo, global::System.Xml.XPath.XPathNavigator oscurata, global::System.Xml.XPath.XPathNavigator DescrizioneDiagnosi, global::System.Xml.XPath.XPathNavigator CodDiagnosi, global::System.Xml.XPath.XPathNavigator tipo_di_prescrizione, global::System.Xml.XPath.XPathNavigator is_trasporto, global::System.Xml.XPath.XPathNavigator piano_AIFA, global::System.Xml.XPath.XPathNavigator assistito_regione, global::System.Xml.XPath.XPathNavigator barcode, global::System.Xml.XPath.XPathNavigator riquadro_numero_esenzione, global::System.Xml.XPath.XPathNavigator codice_mw_esenzione, global::System.Xml.XPath.XPathNavigator descrizione_mw_esenzione, global::System.Xml.XPath.XPathNavigator otto_per_regione, global::System.Xml.XPath.XPathNavigator codice_regionale_esenzione, global::System.Xml.XPath.XPathNavigator codice_nazionale_esenzione, global::System.Xml.XPath.XPathNavigator codice_esenzione, global::System.Xml.XPath.XPathNavigator codesystem_esenzione) {
            // The six iterators are reused. Each Create call restarts one from a new parent, so
            // the same variable can drive several separate searches for one entry.
            global::System.Xml.Xsl.Runtime.ElementContentIterator sectionIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
            global::System.Xml.Xsl.Runtime.ElementContentIterator entryIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
            global::System.Xml.Xsl.Runtime.ElementContentIterator level1Iterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
            global::System.Xml.Xsl.Runtime.ElementContentIterator level2Iterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
            global::System.Xml.Xsl.Runtime.ElementContentIterator level3Iterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
            global::System.Xml.Xsl.Runtime.ElementContentIterator level4Iterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
            global::System.Xml.XPath.XPathNavigator attributeNavigator = null;
            global::System.Xml.XPath.XPathNavigator parentNavigator = null;
            global::System.Xml.XPath.XPathNavigator grandParentNavigator = null;
            global::System.Xml.XPath.XPathNavigator candidateNavigator = null;
            global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            // Counts entries across all sections and is never reset. For example, two entries in
            // the first section and three in the second are numbered 1 to 5.
            int position = 0;
            
            // The outer loop visits children of br named by atomized name 21. The inner loop
            // visits their children named by atomized name 22, and each of those is treated as one
            // entry.
            sectionIterator.Create(br, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
            while (sectionIterator.MoveNext()) {
                entryIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
                while (entryIterator.MoveNext()) {
                    bool found;
                    position++;
                    // The counter is formatted through the XPath number-to-string rule, so a whole
                    // number such as 3 becomes "3" with no decimal part. TextRtfConstruction wraps
                    // the string so it can be passed like the other navigator parameters and read
                    // back through Value.
                    global::System.Xml.XPath.XPathNavigator numero_prestazione = runtime.TextRtfConstruction(global::System.Xml.Xsl.Runtime.XsltConvert.ToString(global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position)), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

                    attributeNavigator = SyncToNavigator(attributeNavigator, entryIterator.Current);
                    // Takes the entry's attribute named by atomized name 87 as its identifier. If
                    // the attribute is missing, the identifier is the empty string.
                    global::System.Xml.XPath.XPathNavigator prestaz_id = runtime.TextRtfConstruction(attributeNavigator.MoveToAttribute(runtime.GetAtomizedName(87), runtime.GetAtomizedName(1)) ? attributeNavigator.Value : "", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

                    // Looks for a related value starting from the entry's grandparent. It searches
                    // children named by atomized name 31, then their children named by atomized
                    // name 32. When one of these has an attribute 87 equal to the entry's
                    // identifier, it takes the text of that node's first child named by atomized
                    // name 33. If the entry has no grandparent or nothing matches, the value stays
                    // empty.
                    string valore_correlato = "";
                    parentNavigator = SyncToNavigator(parentNavigator, entryIterator.Current);
                    if (parentNavigator.MoveToParent()) {
                        grandParentNavigator = SyncToNavigator(grandParentNavigator, parentNavigator);
                        if (grandParentNavigator.MoveToParent()) {
                            found = false;
                            level1Iterator.Create(grandParentNavigator, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
                            while (!found && level1Iterator.MoveNext()) {
                                level2Iterator.Create(level1Iterator.Current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
                                while (!found && level2Iterator.MoveNext()) {
                                    candidateNavigator = SyncToNavigator(candidateNavigator, level2Iterator.Current);
                                    // The comparison is an exact, case-sensitive string match. A
                                    // candidate that matches but has no child 33 does not end the
                                    // search, so a later candidate with the same identifier can
                                    // still supply the value.
                                    if (candidateNavigator.MoveToAttribute(runtime.GetAtomizedName(87), runtime.GetAtomizedName(1)) && string.Equals(candidateNavigator.Value, prestaz_id.Value)) {
                                        level3Iterator.Create(level2Iterator.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
                                        if (level3Iterator.MoveNext()) {
                                            valore_correlato = level3Iterator.Current.Value;
                                            found = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // An empty string here later selects the default code "799.9" for
                    // cd_erogataer.
                    global::System.Xml.XPath.XPathNavigator codice_correlato = runtime.TextRtfConstruction(valore_correlato, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

                    // The p prefix is bound to urn:hl7-org:v3epre. The default namespace and the
                    // xsi namespace are declared on the entry element so that its descendants can
                    // use them.
                    output.WriteStartElement("p", "entry", "urn:hl7-org:v3epre");
                    output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
                    output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");

                    // The act element always gets moodCode "RQO". Its classCode comes from the
                    // classCode parameter, which is also passed on to ai at the end.
                    output.WriteStartElement("p", "act", "urn:hl7-org:v3epre");
                    output.WriteStartAttributeUnchecked("moodCode");
                    output.WriteStringUnchecked("RQO");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("classCode");
                    output.WriteStringUnchecked(classCode.Value);
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();

                    // Opens the code attribute before its value is known. This works because the
                    // search below only reads the input, so the writer is still inside the open
                    // attribute when the result is written.
                    output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                    output.WriteStartAttributeUnchecked("code");

                    // Takes the first node named by atomized name 91 found along the path 88/89/90
                    // below the entry, in document order. If none exists, the code attribute is
                    // written empty.
                    string valore_codice = "";
                    found = false;
                    level1Iterator.Create(entryIterator.Current, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
                    while (!found && level1Iterator.MoveNext()) {
                        level2Iterator.Create(level1Iterator.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
                        while (!found && level2Iterator.MoveNext()) {
                            level3Iterator.Create(level2Iterator.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
                            while (!found && level3Iterator.MoveNext()) {
                                level4Iterator.Create(level3Iterator.Current, runtime.GetAtomizedName(91), runtime.GetAtomizedName(1));
                                if (level4Iterator.MoveNext()) {
                                    valore_codice = level4Iterator.Current.Value;
                                    found = true;
                                }
                            }
                        }
                    }
                    output.WriteStringUnchecked(valore_codice);

                    output.WriteEndAttributeUnchecked();
                    // The codeSystem attribute is a fixed OID, whatever the input contains.
                    output.WriteStartAttributeUnchecked("codeSystem");
                    output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.90.4.99.07");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("displayName");

                    // Uses the same 88/89/90 path as the code but reads the node named by atomized
                    // name 92 instead. The first such node found becomes displayName, even if it
                    // lies under a different branch than the node that gave the code.
                    string valore_descrizione = "";
                    found = false;
                    level1Iterator.Create(entryIterator.Current, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
                    while (!found && level1Iterator.MoveNext()) {
                        level2Iterator.Create(level1Iterator.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
                        while (!found && level2Iterator.MoveNext()) {
                            level3Iterator.Create(level2Iterator.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
                            while (!found && level3Iterator.MoveNext()) {
                                level4Iterator.Create(level3Iterator.Current, runtime.GetAtomizedName(92), runtime.GetAtomizedName(1));
                                if (level4Iterator.MoveNext()) {
                                    valore_descrizione = level4Iterator.Current.Value;
                                    found = true;
                                }
                            }
                        }
                    }
                    output.WriteStringUnchecked(valore_descrizione);

                    output.WriteEndAttributeUnchecked();
                    // The code element is closed right after its attributes, so it has no content.
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");

                    // Reads the first node named by atomized name 93 along the same 88/89/90 path.
                    // Its text decides how the trip type is shown below.
                    string valore_andata_ritorno = "";
                    found = false;
                    level1Iterator.Create(entryIterator.Current, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
                    while (!found && level1Iterator.MoveNext()) {
                        level2Iterator.Create(level1Iterator.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
                        while (!found && level2Iterator.MoveNext()) {
                            level3Iterator.Create(level2Iterator.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
                            while (!found && level3Iterator.MoveNext()) {
                                level4Iterator.Create(level3Iterator.Current, runtime.GetAtomizedName(93), runtime.GetAtomizedName(1));
                                if (level4Iterator.MoveNext()) {
                                    valore_andata_ritorno = level4Iterator.Current.Value;
                                    found = true;
                                }
                            }
                        }
                    }
                    global::System.Xml.XPath.XPathNavigator andata_ritorno = runtime.TextRtfConstruction(valore_andata_ritorno, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

                    global::System.Xml.XPath.XPathNavigator current = entryIterator.Current;
                    // Only the exact text "true" selects "ANDATA E RITORNO" and "A/R". Anything
                    // else, including "TRUE" or an empty value, gives "SOLO ANDATA" and "A".
                    global::System.Xml.XPath.XPathNavigator val_tipologia_della_prestazione = runtime.TextRtfConstruction(string.Equals(andata_ritorno.Value, "true") ? "ANDATA E RITORNO" : "SOLO ANDATA", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                    global::System.Xml.XPath.XPathNavigator val_tipologia_della_prestazione_codice = runtime.TextRtfConstruction(string.Equals(andata_ritorno.Value, "true") ? "A/R" : "A", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                    // Uses the related code found in the sibling branch when it is non-empty, and
                    // "799.9" otherwise. For example, if no matching node 33 was found,
                    // cd_erogataer is "799.9".
                    global::System.Xml.XPath.XPathNavigator cd_erogataer = runtime.TextRtfConstruction(codice_correlato.Value.Length > 0 ? codice_correlato.Value : "799.9", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");

                    // Reads the first node named by atomized name 95 under children of the entry
                    // named by atomized name 94, in document order.
                    string localizedValue = "";
                    found = false;
                    level1Iterator.Create(entryIterator.Current, runtime.GetAtomizedName(94), runtime.GetAtomizedName(1));
                    while (!found && level1Iterator.MoveNext()) {
                        level2Iterator.Create(level1Iterator.Current, runtime.GetAtomizedName(95), runtime.GetAtomizedName(1));
                        if (level2Iterator.MoveNext()) {
                            localizedValue = level2Iterator.Current.Value;
                            found = true;
                        }
                    }

                    // When that first search found text, the search is repeated along the same
                    // path, so the same first value is used as the translated description.
                    string presaz_translation_descrizione;
                    if (localizedValue.Length > 0) {
                        presaz_translation_descrizione = "";
                        found = false;
                        level1Iterator.Create(entryIterator.Current, runtime.GetAtomizedName(94), runtime.GetAtomizedName(1));
                        while (!found && level1Iterator.MoveNext()) {
                            level2Iterator.Create(level1Iterator.Current, runtime.GetAtomizedName(95), runtime.GetAtomizedName(1));
                            if (level2Iterator.MoveNext()) {
                                presaz_translation_descrizione = level2Iterator.Current.Value;
                                found = true;
                            }
                        }
                    }
                    else {
                        presaz_translation_descrizione = "TODO";
                    }

                    // The argument order here is roughly the reverse of this method's own
                    // parameter list, so any change to ai's signature must be matched here
                    // position by position. The entry id passed on is "prest_" followed by the
                    // sequence number, for example "prest_4" for the fourth entry. The entry
                    // itself is passed as current.
                    ai(runtime, current, val_tipologia_della_prestazione, val_tipologia_della_prestazione_codice, andata_ritorno, cd_erogataer, codice_correlato, prestaz_id, runtime.TextRtfConstruction(presaz_translation_descrizione, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"), runtime.TextRtfConstruction("prest_" + numero_prestazione.Value, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"), numero_prestazione, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, codeSystemVersion_catalogo_locale_prestazioni, classCode);

                    // The first call closes p:act and the second closes p:entry. Both elements
                    // were opened earlier for this entry, so ai must leave the writer's element
                    // nesting as it found it.
                    output.WriteEndElement();
                    output.WriteEndElement();
                }
            }
        }
    }

#pragma warning restore 1591
