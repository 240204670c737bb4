#pragma warning disable 1591

    using System;
    using System.Xml.Xsl.Runtime;

    public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1
    {
        /// <summary>
        /// Of all these navigators, only tipo_di_prescrizione is read here, and the rest are
        /// forwarded. The calls below list them in the reverse order of this signature, starting
        /// from id_univoco_del_documento, so match arguments by name rather than by position when
        /// changing either list.
        /// </summary>
        private static void an(XmlQueryRuntime doc, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_sigla_provincia, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_codice_regione, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_codice_asl, System.Xml.XPath.XPathNavigator assistito_residenza_cap, System.Xml.XPath.XPathNavigator assistito_residenza_comune, System.Xml.XPath.XPathNavigator assistito_residenza_numero_civico, System.Xml.XPath.XPathNavigator assistito_residenza_via_piazza, System.Xml.XPath.XPathNavigator assistito_domicilio_cap, System.Xml.XPath.XPathNavigator assistito_domicilio_comune, System.Xml.XPath.XPathNavigator assistito_domicilio_numero_civico, System.Xml.XPath.XPathNavigator assistito_domicilio_via_piazza, System.Xml.XPath.XPathNavigator assistito_nascita_sigla_provincia, System.Xml.XPath.XPathNavigator assistito_nascita_comune, System.Xml.XPath.XPathNavigator assistito_nascita_data, System.Xml.XPath.XPathNavigator assistito_sesso, System.Xml.XPath.XPathNavigator assistito_nome, System.Xml.XPath.XPathNavigator assistito_cognome, System.Xml.XPath.XPathNavigator assistito_codice_sanitario, System.Xml.XPath.XPathNavigator assistito_codice_fiscale, System.Xml.XPath.XPathNavigator medico_intestatario_descrizione_struttura, System.Xml.XPath.XPathNavigator medico_intestatario_codice_struttura, System.Xml.XPath.XPathNavigator medico_intestatario_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_intestatario_tipo_contratto, System.Xml.XPath.XPathNavigator medico_intestatario_titolo, System.Xml.XPath.XPathNavigator medico_intestatario_nome, System.Xml.XPath.XPathNavigator medico_intestatario_cognome, System.Xml.XPath.XPathNavigator medico_intestatario_codice_fiscale, System.Xml.XPath.XPathNavigator medico_intestatario_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_titolare_descrizione_struttura, System.Xml.XPath.XPathNavigator medico_titolare_codice_struttura, System.Xml.XPath.XPathNavigator medico_titolare_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_titolare_tipo_contratto, System.Xml.XPath.XPathNavigator medico_titolare_titolo, System.Xml.XPath.XPathNavigator medico_titolare_nome, System.Xml.XPath.XPathNavigator medico_titolare_cognome, System.Xml.XPath.XPathNavigator medico_titolare_codice_fiscale, System.Xml.XPath.XPathNavigator medico_titolare_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_firmatario_descrizione_struttura, System.Xml.XPath.XPathNavigator medico_firmatario_codice_struttura, System.Xml.XPath.XPathNavigator medico_firmatario_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_firmatario_tipo_contratto, System.Xml.XPath.XPathNavigator medico_firmatario_titolo, System.Xml.XPath.XPathNavigator medico_firmatario_nome, System.Xml.XPath.XPathNavigator medico_firmatario_cognome, System.Xml.XPath.XPathNavigator medico_firmatario_codice_fiscale, System.Xml.XPath.XPathNavigator medico_firmatario_codice_regionale_mmg, System.Xml.XPath.XPathNavigator riquadro_numero_esenzione, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator descrizione_regionale_esenzione, System.Xml.XPath.XPathNavigator codice_regionale_esenzione, System.Xml.XPath.XPathNavigator descrizione_nazionale_esenzione, System.Xml.XPath.XPathNavigator codice_nazionale_esenzione, System.Xml.XPath.XPathNavigator nome_esenzione, System.Xml.XPath.XPathNavigator codice_mw_esenzione, System.Xml.XPath.XPathNavigator effective_time, System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich, System.Xml.XPath.XPathNavigator ora_compilazione, System.Xml.XPath.XPathNavigator data_compilazione, System.Xml.XPath.XPathNavigator confidentiality_code, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator sintesi, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice, System.Xml.XPath.XPathNavigator tipo_ricetta, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, System.Xml.XPath.XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni, System.Xml.XPath.XPathNavigator id_univoco_del_documento) {
            // These two navigators are created lazily by SyncToNavigator on the first item and
            // then repositioned for each later item, so one pair serves the whole list.
            System.Xml.XPath.XPathNavigator parent = null;
            System.Xml.XPath.XPathNavigator grandParent = null;
            // Every write in both branches goes through this one writer, so the order of the calls
            // below is the order of the emitted XML.
            XmlQueryOutput output = doc.Output;
            // An exact, case-sensitive ordinal comparison, so any other value, including an empty
            // one, takes the table branch.
            if (string.Equals(tipo_di_prescrizione.Value, "prescrizione_farmaceutica")) {
                // The outer text element is opened with the checked writer call. Its namespace
                // declarations must follow it before any content starts.
                output.WriteStartElement("", "text", "urn:hl7-org:v3");
                // The prefixes are declared on the text element so that descendants written later,
                // including those written by aq, can use them without redeclaring.
                output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                output.WriteNamespaceDeclarationUnchecked("tool", "http://www.gp-software.example/xslt-tools");
                // This closes the start tag of text, which is required before the child list
                // element can be written with the unchecked calls.
                output.StartElementContentUnchecked();
                // The list carries a fixed ID attribute, which has to be written between the start
                // of the element and StartElementContentUnchecked.
                output.WriteStartElementUnchecked("", "list", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("ID");
                output.WriteStringUnchecked("RQO");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                // The caption is the list's first child, written before any item.
                output.WriteStartElementUnchecked("", "caption", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("Prestazioni richieste");
                output.WriteEndElementUnchecked("", "caption", "urn:hl7-org:v3");
                // The counter is declared outside both loops, so numbering runs on across groups.
                // For example, two groups holding 2 and 1 items give PREST_1, PREST_2 and PREST_3.
                int counter = 0;
                ElementContentIterator groups = default(ElementContentIterator);
                // The outer iterator walks the element children of current whose local name and
                // namespace match the atomized names at indexes 82 and 1.
                groups.Create(current, doc.GetAtomizedName(82), doc.GetAtomizedName(1));
                while (groups.MoveNext()) {
                    ElementContentIterator items = default(ElementContentIterator);
                    // For each group, the inner iterator walks its element children named by index
                    // 83 in the same namespace. Each of these produces one item element.
                    items.Create(groups.Current, doc.GetAtomizedName(83), doc.GetAtomizedName(1));
                    while (items.MoveNext()) {
                        // The counter is incremented before use, so the first item is numbered 1
                        // and not 0.
                        counter++;
                        // The integer is turned into an XPath number and then into its XPath
                        // string form, so 3 becomes "3" with no decimal part. It is wrapped as a
                        // text fragment whose Value returns that same text. The second argument is
                        // the fragment's base URI.
                        System.Xml.XPath.XPathNavigator number = doc.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(counter)), @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");
                        output.WriteStartElementUnchecked("", "item", "urn:hl7-org:v3");
                        output.StartElementContentUnchecked();
                        output.WriteStartElementUnchecked("", "content", "urn:hl7-org:v3");
                        output.WriteStartAttributeUnchecked("ID");
                        // Both content IDs of an item share one number, so PREST_n and NOTA_n
                        // always belong together.
                        output.WriteStringUnchecked("PREST_" + number.Value);
                        output.WriteEndAttributeUnchecked();
                        output.StartElementContentUnchecked();

                        // Null means no description has been chosen yet. The three passes below
                        // stop setting it as soon as one of them does.
                        string description = null;
                        ElementContentIterator codes = default(ElementContentIterator);
                        codes.Create(items.Current, doc.GetAtomizedName(87), doc.GetAtomizedName(1));
                        // The first pass scans every child named by index 87 for one exact code
                        // value. A match anywhere among those children wins over the later passes,
                        // whatever the order of the children.
                        while (codes.MoveNext()) {
                            if (string.Equals(codes.Current.Value, @"983790294")) {
                                description = "ESECUZIONE TAMPONE RAPIDO RICONOSCIUTO UE PER COVID-19 A STUDENTI DI SCUOLE SECONDARIE DI I E II GRADO SU PRESCRIZIONE PLS O MMG (A CARICO SSN)";
                                break;
                            }
                        }
                        // The iterator is re-created before a second pass because the earlier pass
                        // either ran out or stopped at a match. Create restarts it at the first
                        // matching child of the same item.
                        if (description == null) {
                            // The second pass checks only for its own code value, so its
                            // description is used only when the first code is absent from every
                            // child.
                            codes.Create(items.Current, doc.GetAtomizedName(87), doc.GetAtomizedName(1));
                            while (codes.MoveNext()) {
                                if (string.Equals(codes.Current.Value, @"984144384")) {
                                    description = "TAMPONE RAPIDO UE*COVID19 STUDENTI PRIMARIE E SECOND I II SU PRESCRIZIONE PLS O MMG (A CARICO SSN)";
                                    break;
                                }
                            }
                        }
                        // The third pass runs only when neither earlier code value appears, which
                        // gives a fixed priority order across the three values.
                        if (description == null) {
                            codes.Create(items.Current, doc.GetAtomizedName(87), doc.GetAtomizedName(1));
                            while (codes.MoveNext()) {
                                if (string.Equals(codes.Current.Value, @"983800602")) {
                                    description =
                                        "ESECUZIONE TAMPONE RAPIDO RICONOSCIUTO UE PER COVID-19 A STUDENTI DI SCUOLE PRIMARIE SU PRESCRIZIONE PLS O MMG (A CARICO SSN)";
                                    break;
                                }
                            }
                        }
                        // When no fixed code value matched, the description falls back to the
                        // string value of the first child named by index 88.
                        if (description == null) {
                            ElementContentIterator names = default(ElementContentIterator);
                            names.Create(items.Current, doc.GetAtomizedName(88), doc.GetAtomizedName(1));
                            // When that child is missing, the result is an empty string rather
                            // than null, so the content element is still written, empty.
                            description = names.MoveNext() ? names.Current.Value : "";
                        }
                        // The description goes through a text fragment and back to its string
                        // before it is written, so the written text is exactly the chosen string.
                        output.WriteStringUnchecked(doc.TextRtfConstruction(description, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl").Value);
                        output.WriteEndElementUnchecked("", "content", "urn:hl7-org:v3");
                        output.WriteStartElementUnchecked("", "content", "urn:hl7-org:v3");
                        output.WriteStartAttributeUnchecked("ID");
                        // The second content element of each item holds the note and uses the same
                        // number as the first.
                        output.WriteStringUnchecked("NOTA_" + number.Value);
                        output.WriteEndAttributeUnchecked();
                        output.StartElementContentUnchecked();

                        // The note stays empty unless the search below finds an entry with a note
                        // child.
                        string note = "";
                        // The shared navigator is positioned on the current item before it moves
                        // up, because it still holds the position from the previous item.
                        parent = SyncToNavigator(parent, items.Current);
                        // The parent of an item is the group element the item came from.
                        // MoveToParent returns false only at a root, and then the note stays
                        // empty.
                        if (parent.MoveToParent()) {
                            // The grandparent is the node the groups were taken from. Because
                            // items are always two element levels below current, this is current
                            // for every item, so every item gets the same note.
                            grandParent = SyncToNavigator(grandParent, parent);
                            if (grandParent.MoveToParent()) {
                                bool found = false;
                                ElementContentIterator sections = default(ElementContentIterator);
                                // Sections are the grandparent's element children named by index
                                // 14, searched in document order.
                                sections.Create(grandParent, doc.GetAtomizedName(14), doc.GetAtomizedName(1));
                                // The found flag ends the outer loop, because the break below
                                // leaves only the inner loop over entries.
                                while (!found && sections.MoveNext()) {
                                    ElementContentIterator entries = default(ElementContentIterator);
                                    entries.Create(sections.Current, doc.GetAtomizedName(15), doc.GetAtomizedName(1));
                                    while (entries.MoveNext()) {
                                        ElementContentIterator notes = default(ElementContentIterator);
                                        notes.Create(entries.Current, doc.GetAtomizedName(28), doc.GetAtomizedName(1));
                                        // An entry without a child named by index 28 is skipped,
                                        // and the search goes on with the next entry and then the
                                        // next section.
                                        if (!notes.MoveNext()) {
                                            continue;
                                        }
                                        // Only the first note child of the first qualifying entry
                                        // is used. Its string value includes the text of all its
                                        // descendants.
                                        note = notes.Current.Value;
                                        found = true;
                                        // This break leaves the entry loop. Together with found,
                                        // it stops the whole search at the first note.
                                        break;
                                    }
                                }
                            }
                        }
                        // normalize-space trims leading and trailing whitespace and collapses
                        // inner runs to one space, so "  a   b " becomes "a b", and an empty note
                        // stays empty.
                        output.WriteStringUnchecked(doc.TextRtfConstruction(XsltFunctions.NormalizeSpace(note), @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl").Value);
                        output.WriteEndElementUnchecked("", "content", "urn:hl7-org:v3");
                        output.WriteEndElementUnchecked("", "item", "urn:hl7-org:v3");
                    }
                }

                // The end calls pair with the list start above, after every item has been closed
                // inside the loops.
                output.WriteEndElementUnchecked("", "list", "urn:hl7-org:v3");
                // This closes the outer text element with the checked call that matches the way it
                // was opened.
                output.WriteEndElement();
                // aq runs only after text is closed, so whatever it writes follows the text
                // element as a sibling rather than nesting inside it.
                aq(doc, current, id_univoco_del_documento, id_univoco_delle_revisioni, OID_HL7_IT_generatore_identificativo_impegnativa, descrizione_generatore_identificativo_impegnativa, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, tipo_di_prescrizione, contatore_prestazioni_non_di_tipo_accesso_successivo, tipologia_della_prescrizione_codice_qualifier_1, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_2, tipo_ricetta, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, motivo, sintesi, diagnosi, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, effective_time, codice_mw_esenzione, nome_esenzione, codice_nazionale_esenzione, descrizione_nazionale_esenzione, codice_regionale_esenzione, descrizione_regionale_esenzione, quesito_diagnostico, marca_non_esente, riquadro_numero_esenzione, medico_firmatario_codice_regionale_mmg, medico_firmatario_codice_fiscale, medico_firmatario_cognome, medico_firmatario_nome, medico_firmatario_titolo, medico_firmatario_tipo_contratto, medico_firmatario_asl_di_convenzione, medico_firmatario_codice_struttura, medico_firmatario_descrizione_struttura, medico_titolare_codice_regionale_mmg, medico_titolare_codice_fiscale, medico_titolare_cognome, medico_titolare_nome, medico_titolare_titolo, medico_titolare_tipo_contratto, medico_titolare_asl_di_convenzione, medico_titolare_codice_struttura, medico_titolare_descrizione_struttura, medico_intestatario_codice_regionale_mmg, medico_intestatario_codice_fiscale, medico_intestatario_cognome, medico_intestatario_nome, medico_intestatario_titolo, medico_intestatario_tipo_contratto, medico_intestatario_asl_di_convenzione, medico_intestatario_codice_struttura, medico_intestatario_descrizione_struttura, assistito_codice_fiscale, assistito_codice_sanitario, assistito_cognome, assistito_nome, assistito_sesso, assistito_nascita_data, assistito_nascita_comune, assistito_nascita_sigla_provincia, assistito_domicilio_via_piazza, assistito_domicilio_numero_civico, assistito_domicilio_comune, assistito_domicilio_cap, assistito_residenza_via_piazza, assistito_residenza_numero_civico, assistito_residenza_comune, assistito_residenza_cap, assistito_asl_appartenenza_codice_asl, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_sigla_provincia);
            } else {
                // The table branch opens the same text element with the same namespace
                // declarations as the list branch.
                output.WriteStartElement("", "text", "urn:hl7-org:v3");
                output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                output.WriteNamespaceDeclarationUnchecked("tool", "http://www.gp-software.example/xslt-tools");
                // Here the checked call for table is used directly, with no
                // StartElementContentUnchecked for text, so the writer closes the text start tag
                // itself.
                output.WriteStartElement("", "table", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                // The thead holds a single header row of six th cells, written in fixed order.
                output.WriteStartElementUnchecked("", "thead", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "tr", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                // The header cells hold fixed labels. Two of them split their label across a br
                // element, so each of those cells holds text, an empty br and text again.
                output.WriteStartElementUnchecked("", "th", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("Prestazione");
                output.WriteEndElementUnchecked("", "th", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "th", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("Codice CUP");
                output.WriteEndElementUnchecked("", "th", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "th", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("N.ro");
                // br is written as an empty element with a start, content start and end, which
                // keeps the line break inside the header cell.
                output.WriteStartElementUnchecked("", "br", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "br", "urn:hl7-org:v3");
                output.WriteStringUnchecked("Ripetizioni");
                output.WriteEndElementUnchecked("", "th", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "th", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("Priorità");
                output.WriteEndElementUnchecked("", "th", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "th", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("Quesito");
                output.WriteStartElementUnchecked("", "br", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "br", "urn:hl7-org:v3");
                output.WriteStringUnchecked("Diagnostico");
                output.WriteEndElementUnchecked("", "th", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "th", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("Nota");
                output.WriteEndElementUnchecked("", "th", "urn:hl7-org:v3");
                // The row and the thead are closed here, but the table stays open for ap.
                output.WriteEndElementUnchecked("", "tr", "urn:hl7-org:v3");
                output.WriteEndElementUnchecked("", "thead", "urn:hl7-org:v3");
                // ap is called while the table is still open, so its output lands inside the table
                // after the thead, and the header labels above describe its columns.
                ap(doc, current, id_univoco_del_documento, id_univoco_delle_revisioni, OID_HL7_IT_generatore_identificativo_impegnativa, descrizione_generatore_identificativo_impegnativa, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, tipo_di_prescrizione, contatore_prestazioni_non_di_tipo_accesso_successivo, tipologia_della_prescrizione_codice_qualifier_1, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_2, tipo_ricetta, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, motivo, sintesi, diagnosi, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, effective_time, codice_mw_esenzione, nome_esenzione, codice_nazionale_esenzione, descrizione_nazionale_esenzione, codice_regionale_esenzione, descrizione_regionale_esenzione, quesito_diagnostico, marca_non_esente, riquadro_numero_esenzione, medico_firmatario_codice_regionale_mmg, medico_firmatario_codice_fiscale, medico_firmatario_cognome, medico_firmatario_nome, medico_firmatario_titolo, medico_firmatario_tipo_contratto, medico_firmatario_asl_di_convenzione, medico_firmatario_codice_struttura, medico_firmatario_descrizione_struttura, medico_titolare_codice_regionale_mmg, medico_titolare_codice_fiscale, medico_titolare_cognome, medico_titolare_nome, medico_titolare_titolo, medico_titolare_tipo_contratto, medico_titolare_asl_di_convenzione, medico_titolare_codice_struttura, medico_titolare_descrizione_struttura, medico_intestatario_codice_regionale_mmg, medico_intestatario_codice_fiscale, medico_intestatario_cognome, medico_intestatario_nome, medico_intestatario_titolo, medico_intestatario_tipo_contratto, medico_intestatario_asl_di_convenzione, medico_intestatario_codice_struttura, medico_intestatario_descrizione_struttura, assistito_codice_fiscale, assistito_codice_sanitario, assistito_cognome, assistito_nome, assistito_sesso, assistito_nascita_data, assistito_nascita_comune, assistito_nascita_sigla_provincia, assistito_domicilio_via_piazza, assistito_domicilio_numero_civico, assistito_domicilio_comune, assistito_domicilio_cap, assistito_residenza_via_piazza, assistito_residenza_numero_civico, assistito_residenza_comune, assistito_residenza_cap, assistito_asl_appartenenza_codice_asl, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_sigla_provincia);
                // These two end calls pair with the table and text starts in this branch, closing
                // the table first and then text.
                output.WriteEndElement();
                output.WriteEndElement();
                // ao writes after the text element is closed, in the same way that aq follows it
                // in the list branch.
                ao(doc, current, id_univoco_del_documento, id_univoco_delle_revisioni, OID_HL7_IT_generatore_identificativo_impegnativa, descrizione_generatore_identificativo_impegnativa, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, tipo_di_prescrizione, contatore_prestazioni_non_di_tipo_accesso_successivo, tipologia_della_prescrizione_codice_qualifier_1, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_2, tipo_ricetta, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, motivo, sintesi, diagnosi, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, effective_time, codice_mw_esenzione, nome_esenzione, codice_nazionale_esenzione, descrizione_nazionale_esenzione, codice_regionale_esenzione, descrizione_regionale_esenzione, quesito_diagnostico, marca_non_esente, riquadro_numero_esenzione, medico_firmatario_codice_regionale_mmg, medico_firmatario_codice_fiscale, medico_firmatario_cognome, medico_firmatario_nome, medico_firmatario_titolo, medico_firmatario_tipo_contratto, medico_firmatario_asl_di_convenzione, medico_firmatario_codice_struttura, medico_firmatario_descrizione_struttura, medico_titolare_codice_regionale_mmg, medico_titolare_codice_fiscale, medico_titolare_cognome, medico_titolare_nome, medico_titolare_titolo, medico_titolare_tipo_contratto, medico_titolare_asl_di_convenzione, medico_titolare_codice_struttura, medico_titolare_descrizione_struttura, medico_intestatario_codice_regionale_mmg, medico_intestatario_codice_fiscale, medico_intestatario_cognome, medico_intestatario_nome, medico_intestatario_titolo, medico_intestatario_tipo_contratto, medico_intestatario_asl_di_convenzione, medico_intestatario_codice_struttura, medico_intestatario_descrizione_struttura, assistito_codice_fiscale, assistito_codice_sanitario, assistito_cognome, assistito_nome, assistito_sesso, assistito_nascita_data, assistito_nascita_comune, assistito_nascita_sigla_provincia, assistito_domicilio_via_piazza, assistito_domicilio_numero_civico, assistito_domicilio_comune, assistito_domicilio_cap, assistito_residenza_via_piazza, assistito_residenza_numero_civico, assistito_residenza_comune, assistito_residenza_cap, assistito_asl_appartenenza_codice_asl, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_sigla_provincia);
            }
        }
    }
