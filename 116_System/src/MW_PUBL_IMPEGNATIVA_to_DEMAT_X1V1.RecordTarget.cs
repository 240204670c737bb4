/*
 * Writes an HL7 v3 recordTarget element, with a patientRole inside it, by streaming start tags,
 * attributes and text to the query runtime's output writer. Every input arrives as an
 * XPathNavigator whose string Value is read directly, and an empty string decides whether an
 * optional part is written. The root of the fiscal-code identifier depends on the text that x
 * produces. That text is captured in a temporary fragment, which briefly swaps the shared output
 * writer. After the identifiers and addresses, bk writes more content inside patientRole, both
 * elements are closed, and af continues the output after recordTarget.
 */
#pragma warning disable 1591

    
    
    public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1 {
        
        /// <summary>
        /// The parameters are listed in the reverse of the order used in the calls to bk and af at
        /// the end, so the arguments there must be kept aligned with those signatures by name, not
        /// by position. The method leaves the writer where it found it: both elements it opens are
        /// closed before af runs.
        /// </summary>
        private static void ae(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_sigla_provincia, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_codice_regione, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_codice_asl, System.Xml.XPath.XPathNavigator assistito_residenza_cap, System.Xml.XPath.XPathNavigator assistito_residenza_comune, System.Xml.XPath.XPathNavigator assistito_residenza_numero_civico, System.Xml.XPath.XPathNavigator assistito_residenza_via_piazza, System.Xml.XPath.XPathNavigator assistito_domicilio_cap, System.Xml.XPath.XPathNavigator assistito_domicilio_comune, System.Xml.XPath.XPathNavigator assistito_domicilio_numero_civico, System.Xml.XPath.XPathNavigator assistito_domicilio_via_piazza, System.Xml.XPath.XPathNavigator assistito_nascita_sigla_provincia, System.Xml.XPath.XPathNavigator assistito_nascita_comune, System.Xml.XPath.XPathNavigator assistito_nascita_data, System.Xml.XPath.XPathNavigator assistito_sesso, System.Xml.XPath.XPathNavigator assistito_nome, System.Xml.XPath.XPathNavigator assistito_cognome, System.Xml.XPath.XPathNavigator assistito_codice_sanitario, System.Xml.XPath.XPathNavigator assistito_codice_fiscale, System.Xml.XPath.XPathNavigator medico_intestatario_descrizione_struttura, System.Xml.XPath.XPathNavigator medico_intestatario_codice_struttura, System.Xml.XPath.XPathNavigator medico_intestatario_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_intestatario_tipo_contratto, System.Xml.XPath.XPathNavigator medico_intestatario_titolo, System.Xml.XPath.XPathNavigator medico_intestatario_nome, System.Xml.XPath.XPathNavigator medico_intestatario_cognome, System.Xml.XPath.XPathNavigator medico_intestatario_codice_fiscale, System.Xml.XPath.XPathNavigator medico_intestatario_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_titolare_descrizione_struttura, System.Xml.XPath.XPathNavigator medico_titolare_codice_struttura, System.Xml.XPath.XPathNavigator medico_titolare_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_titolare_tipo_contratto, System.Xml.XPath.XPathNavigator medico_titolare_titolo, System.Xml.XPath.XPathNavigator medico_titolare_nome, System.Xml.XPath.XPathNavigator medico_titolare_cognome, System.Xml.XPath.XPathNavigator medico_titolare_codice_fiscale, System.Xml.XPath.XPathNavigator medico_titolare_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_firmatario_descrizione_struttura, System.Xml.XPath.XPathNavigator medico_firmatario_codice_struttura, System.Xml.XPath.XPathNavigator medico_firmatario_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_firmatario_tipo_contratto, System.Xml.XPath.XPathNavigator medico_firmatario_titolo, System.Xml.XPath.XPathNavigator medico_firmatario_nome, System.Xml.XPath.XPathNavigator medico_firmatario_cognome, System.Xml.XPath.XPathNavigator medico_firmatario_codice_fiscale, System.Xml.XPath.XPathNavigator medico_firmatario_codice_regionale_mmg, System.Xml.XPath.XPathNavigator riquadro_numero_esenzione, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator descrizione_regionale_esenzione, System.Xml.XPath.XPathNavigator codice_regionale_esenzione, System.Xml.XPath.XPathNavigator descrizione_nazionale_esenzione, System.Xml.XPath.XPathNavigator codice_nazionale_esenzione, System.Xml.XPath.XPathNavigator nome_esenzione, System.Xml.XPath.XPathNavigator codice_mw_esenzione, System.Xml.XPath.XPathNavigator effective_time, System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich, System.Xml.XPath.XPathNavigator ora_compilazione, System.Xml.XPath.XPathNavigator data_compilazione, System.Xml.XPath.XPathNavigator confidentiality_code, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator sintesi, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice, System.Xml.XPath.XPathNavigator tipo_ricetta, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, System.Xml.XPath.XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni, System.Xml.XPath.XPathNavigator id_univoco_del_documento) {
            // Kept in a local because StartRtfConstruction and EndRtfConstruction reassign it
            // through their out parameters. Reading runtime.Output again in the middle of that
            // pair would return the fragment writer, not the document writer.
            System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            // The element is bound to the HL7 v3 namespace with an empty prefix, so it becomes the
            // default namespace. The unprefixed child elements below reuse the same namespace URI
            // and need no further declarations.
            output.WriteStartElement("", "recordTarget", "urn:hl7-org:v3");
            // The unchecked form adds the declaration without checking whether the prefix is
            // already in scope. Declaring xsi and tool here keeps them available to everything
            // written below, including what bk and af emit.
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://xslt-tools.example/ns");
            // The checked form is used because nothing has been written into recordTarget yet, so
            // the writer itself ends the attribute phase of recordTarget.
            output.WriteStartElement("", "patientRole", "urn:hl7-org:v3");
            // The sanitary-code identifier is optional. An empty Value, for example "", skips the
            // whole id element, and the fiscal-code id below then becomes the first child of
            // patientRole.
            if ((assistito_codice_sanitario.Value.Length > 0)) {
                // This ends the attribute section of patientRole before its first child is
                // written. The unchecked writer calls do not do that step themselves.
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("root");
                // Each OID_HL7_IT_* helper returns a navigator, and only its string Value is
                // written as the root attribute.
                output.WriteStringUnchecked(OID_HL7_IT_codice_sanitario(runtime).Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("extension");
                output.WriteStringUnchecked(assistito_codice_sanitario.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("assigningAuthorityName");
                // The authority name comes from nome_regione, the same helper used by the second
                // id branch below.
                output.WriteStringUnchecked(nome_regione(runtime).Value);
                output.WriteEndAttributeUnchecked();
                // Called with no text after it, so the id element is written with attributes only
                // and is then closed as an empty element.
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
            }
            // The checked writer is used here because patientRole's content may or may not have
            // been started, depending on whether the sanitary id above was written. The checked
            // call handles both states. Unlike the sanitary id, this id element is always written,
            // even when the fiscal code is empty.
            output.WriteStartElement("", "id", "urn:hl7-org:v3");
            // From here until EndRtfConstruction, output points to a temporary fragment writer.
            // The string argument only serves as the base URI of that fragment.
            runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Ut" +
                    "ility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl", out output);
            // Anything x writes goes into the temporary fragment, not into the document. The only
            // use made of it is the text comparison that follows.
            x(runtime, assistito_codice_fiscale);
            // EndRtfConstruction gives back the document writer through output and returns the
            // fragment as a navigator. The comparison is ordinal and exact: only the text "true"
            // selects the first branch, and any other text, such as "True" or "", selects the
            // second. In both branches the open id element is still in its attribute phase, so its
            // attributes can be written directly.
            if (string.Equals(runtime.EndRtfConstruction(out output).Value, "true")) {
                output.WriteStartAttributeUnchecked("root");
                // In this branch the fiscal-code value is written under the root from
                // OID_HL7_IT_codice_stp, and the authority name comes from the region helper.
                output.WriteStringUnchecked(OID_HL7_IT_codice_stp(runtime).Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("extension");
                output.WriteStringUnchecked(assistito_codice_fiscale.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("assigningAuthorityName");
                output.WriteStringUnchecked(nome_regione(runtime).Value);
                output.WriteEndAttributeUnchecked();
            }
            else {
                // In this branch the root comes from OID_HL7_IT_codice_fiscale, and a fixed
                // authority name is used instead of a helper value. The extension is the same
                // fiscal-code value in both branches.
                output.WriteStartAttributeUnchecked("root");
                output.WriteStringUnchecked(OID_HL7_IT_codice_fiscale(runtime).Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("extension");
                output.WriteStringUnchecked(assistito_codice_fiscale.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("assigningAuthorityName");
                output.WriteStringUnchecked("Ministero Economia e Finanze");
                output.WriteEndAttributeUnchecked();
            }
            // The checked end call closes id correctly whichever branch wrote its attributes.
            output.WriteEndElement();
            // Only the street value is tested. If the street is non-empty and the house number,
            // city or postal code is empty, that child is still written as an empty element. The
            // domicile address is always written before the residence address.
            if ((assistito_domicilio_via_piazza.Value.Length > 0)) {
                output.WriteStartElementUnchecked("", "addr", "urn:hl7-org:v3");
                // The "HP" use code is the HL7 code for primary home.
                output.WriteStartAttributeUnchecked("use");
                output.WriteStringUnchecked("HP");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "houseNumber", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                // The children are written in a fixed order: houseNumber, streetName, city,
                // postalCode. Each one opens, has its content started, receives its text and
                // closes, with no attributes.
                output.WriteStringUnchecked(assistito_domicilio_numero_civico.Value);
                output.WriteEndElementUnchecked("", "houseNumber", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "streetName", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(assistito_domicilio_via_piazza.Value);
                output.WriteEndElementUnchecked("", "streetName", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "city", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(assistito_domicilio_comune.Value);
                output.WriteEndElementUnchecked("", "city", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "postalCode", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(assistito_domicilio_cap.Value);
                output.WriteEndElementUnchecked("", "postalCode", "urn:hl7-org:v3");
                output.WriteEndElementUnchecked("", "addr", "urn:hl7-org:v3");
            }
            // The residence address follows the same pattern and uses the same street-only test.
            // When both streets are filled, patientRole gets two addr elements, for example one
            // with use "HP" and then one with use "H".
            if ((assistito_residenza_via_piazza.Value.Length > 0)) {
                output.WriteStartElementUnchecked("", "addr", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("use");
                // The "H" use code is the HL7 code for home address, which separates this element
                // from the domicile entry above.
                output.WriteStringUnchecked("H");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "houseNumber", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(assistito_residenza_numero_civico.Value);
                output.WriteEndElementUnchecked("", "houseNumber", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "streetName", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(assistito_residenza_via_piazza.Value);
                output.WriteEndElementUnchecked("", "streetName", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "city", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(assistito_residenza_comune.Value);
                output.WriteEndElementUnchecked("", "city", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "postalCode", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(assistito_residenza_cap.Value);
                output.WriteEndElementUnchecked("", "postalCode", "urn:hl7-org:v3");
                output.WriteEndElementUnchecked("", "addr", "urn:hl7-org:v3");
            }
            // This call runs while patientRole is still open and after the addresses, so whatever
            // bk writes lands inside patientRole after them. Its arguments follow bk's own
            // parameter order, which runs from id_univoco_del_documento down to the ASL fields.
            bk(runtime, id_univoco_del_documento, id_univoco_delle_revisioni, OID_HL7_IT_generatore_identificativo_impegnativa, descrizione_generatore_identificativo_impegnativa, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, tipo_di_prescrizione, contatore_prestazioni_non_di_tipo_accesso_successivo, tipologia_della_prescrizione_codice_qualifier_1, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_2, tipo_ricetta, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, motivo, sintesi, diagnosi, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, effective_time, codice_mw_esenzione, nome_esenzione, codice_nazionale_esenzione, descrizione_nazionale_esenzione, codice_regionale_esenzione, descrizione_regionale_esenzione, quesito_diagnostico, marca_non_esente, riquadro_numero_esenzione, medico_firmatario_codice_regionale_mmg, medico_firmatario_codice_fiscale, medico_firmatario_cognome, medico_firmatario_nome, medico_firmatario_titolo, medico_firmatario_tipo_contratto, medico_firmatario_asl_di_convenzione, medico_firmatario_codice_struttura, medico_firmatario_descrizione_struttura, medico_titolare_codice_regionale_mmg, medico_titolare_codice_fiscale, medico_titolare_cognome, medico_titolare_nome, medico_titolare_titolo, medico_titolare_tipo_contratto, medico_titolare_asl_di_convenzione, medico_titolare_codice_struttura, medico_titolare_descrizione_struttura, medico_intestatario_codice_regionale_mmg, medico_intestatario_codice_fiscale, medico_intestatario_cognome, medico_intestatario_nome, medico_intestatario_titolo, medico_intestatario_tipo_contratto, medico_intestatario_asl_di_convenzione, medico_intestatario_codice_struttura, medico_intestatario_descrizione_struttura, assistito_codice_fiscale, assistito_codice_sanitario, assistito_cognome, assistito_nome, assistito_sesso, assistito_nascita_data, assistito_nascita_comune, assistito_nascita_sigla_provincia, assistito_domicilio_via_piazza, assistito_domicilio_numero_civico, assistito_domicilio_comune, assistito_domicilio_cap, assistito_residenza_via_piazza, assistito_residenza_numero_civico, assistito_residenza_comune, assistito_residenza_cap, assistito_asl_appartenenza_codice_asl, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_sigla_provincia);
            // This closes patientRole. It relies on bk leaving exactly as many elements open as it
            // found.
            output.WriteEndElement();
            // This closes recordTarget, so the xsi and tool declarations go out of scope for
            // anything written afterwards.
            output.WriteEndElement();
            // Runs after recordTarget is closed, so whatever af writes becomes a following sibling
            // at the same level. Only af receives the current context navigator, and its arguments
            // must match af's parameter order.
            af(runtime, current, id_univoco_del_documento, id_univoco_delle_revisioni, OID_HL7_IT_generatore_identificativo_impegnativa, descrizione_generatore_identificativo_impegnativa, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, tipo_di_prescrizione, contatore_prestazioni_non_di_tipo_accesso_successivo, tipologia_della_prescrizione_codice_qualifier_1, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_2, tipo_ricetta, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, motivo, sintesi, diagnosi, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, effective_time, codice_mw_esenzione, nome_esenzione, codice_nazionale_esenzione, descrizione_nazionale_esenzione, codice_regionale_esenzione, descrizione_regionale_esenzione, quesito_diagnostico, marca_non_esente, riquadro_numero_esenzione, medico_firmatario_codice_regionale_mmg, medico_firmatario_codice_fiscale, medico_firmatario_cognome, medico_firmatario_nome, medico_firmatario_titolo, medico_firmatario_tipo_contratto, medico_firmatario_asl_di_convenzione, medico_firmatario_codice_struttura, medico_firmatario_descrizione_struttura, medico_titolare_codice_regionale_mmg, medico_titolare_codice_fiscale, medico_titolare_cognome, medico_titolare_nome, medico_titolare_titolo, medico_titolare_tipo_contratto, medico_titolare_asl_di_convenzione, medico_titolare_codice_struttura, medico_titolare_descrizione_struttura, medico_intestatario_codice_regionale_mmg, medico_intestatario_codice_fiscale, medico_intestatario_cognome, medico_intestatario_nome, medico_intestatario_titolo, medico_intestatario_tipo_contratto, medico_intestatario_asl_di_convenzione, medico_intestatario_codice_struttura, medico_intestatario_descrizione_struttura, assistito_codice_fiscale, assistito_codice_sanitario, assistito_cognome, assistito_nome, assistito_sesso, assistito_nascita_data, assistito_nascita_comune, assistito_nascita_sigla_provincia, assistito_domicilio_via_piazza, assistito_domicilio_numero_civico, assistito_domicilio_comune, assistito_domicilio_cap, assistito_residenza_via_piazza, assistito_residenza_numero_civico, assistito_residenza_comune, assistito_residenza_cap, assistito_asl_appartenenza_codice_asl, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_sigla_provincia);
        }
    }

#pragma warning restore 1591
