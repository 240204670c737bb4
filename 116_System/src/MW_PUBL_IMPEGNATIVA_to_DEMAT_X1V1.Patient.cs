#pragma warning disable 1591

    using System.Runtime.CompilerServices;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Xsl;
    using System.Xml.Xsl.Runtime;
    using System.Xml.XPath;
    
    public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1 {
        
        /// <summary>
        /// Writes one complete patient element at the current position of the runtime output.
        /// Precondition: each of the six navigators it reads must be non-null, because .Value is
        /// read from them directly. A null navigator throws NullReferenceException partway through
        /// and leaves a half-written element in the stream. An empty node gives an empty string, so
        /// the element or attribute is still written, only without text. Values are copied as they
        /// are, with no trimming, mapping or format check, so any cleanup must happen before the
        /// navigators reach this method.
        /// </summary>
        private static void WritePatient(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_sigla_provincia, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_codice_regione, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_codice_asl, System.Xml.XPath.XPathNavigator assistito_residenza_cap, System.Xml.XPath.XPathNavigator assistito_residenza_comune, System.Xml.XPath.XPathNavigator assistito_residenza_numero_civico, System.Xml.XPath.XPathNavigator assistito_residenza_via_piazza, System.Xml.XPath.XPathNavigator assistito_domicilio_cap, System.Xml.XPath.XPathNavigator assistito_domicilio_comune, System.Xml.XPath.XPathNavigator assistito_domicilio_numero_civico, System.Xml.XPath.XPathNavigator assistito_domicilio_via_piazza, System.Xml.XPath.XPathNavigator assistito_nascita_sigla_provincia, System.Xml.XPath.XPathNavigator assistito_nascita_comune, System.Xml.XPath.XPathNavigator assistito_nascita_data, System.Xml.XPath.XPathNavigator assistito_sesso, System.Xml.XPath.XPathNavigator assistito_nome, System.Xml.XPath.XPathNavigator assistito_cognome, System.Xml.XPath.XPathNavigator assistito_codice_sanitario, System.Xml.XPath.XPathNavigator assistito_codice_fiscale, System.Xml.XPath.XPathNavigator medico_intestatario_descrizione_struttura, System.Xml.XPath.XPathNavigator medico_intestatario_codice_struttura, System.Xml.XPath.XPathNavigator medico_intestatario_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_intestatario_tipo_contratto, System.Xml.XPath.XPathNavigator medico_intestatario_titolo, System.Xml.XPath.XPathNavigator medico_intestatario_nome, System.Xml.XPath.XPathNavigator medico_intestatario_cognome, System.Xml.XPath.XPathNavigator medico_intestatario_codice_fiscale, System.Xml.XPath.XPathNavigator medico_intestatario_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_titolare_descrizione_struttura, System.Xml.XPath.XPathNavigator medico_titolare_codice_struttura, System.Xml.XPath.XPathNavigator medico_titolare_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_titolare_tipo_contratto, System.Xml.XPath.XPathNavigator medico_titolare_titolo, System.Xml.XPath.XPathNavigator medico_titolare_nome, System.Xml.XPath.XPathNavigator medico_titolare_cognome, System.Xml.XPath.XPathNavigator medico_titolare_codice_fiscale, System.Xml.XPath.XPathNavigator medico_titolare_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_firmatario_descrizione_struttura, System.Xml.XPath.XPathNavigator medico_firmatario_codice_struttura, System.Xml.XPath.XPathNavigator medico_firmatario_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_firmatario_tipo_contratto, System.Xml.XPath.XPathNavigator medico_firmatario_titolo, System.Xml.XPath.XPathNavigator medico_firmatario_nome, System.Xml.XPath.XPathNavigator medico_firmatario_cognome, System.Xml.XPath.XPathNavigator medico_firmatario_codice_fiscale, System.Xml.XPath.XPathNavigator medico_firmatario_codice_regionale_mmg, System.Xml.XPath.XPathNavigator riquadro_numero_esenzione, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator descrizione_regionale_esenzione, System.Xml.XPath.XPathNavigator codice_regionale_esenzione, System.Xml.XPath.XPathNavigator descrizione_nazionale_esenzione, System.Xml.XPath.XPathNavigator codice_nazionale_esenzione, System.Xml.XPath.XPathNavigator nome_esenzione, System.Xml.XPath.XPathNavigator codice_mw_esenzione, System.Xml.XPath.XPathNavigator effective_time, System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich, System.Xml.XPath.XPathNavigator ora_compilazione, System.Xml.XPath.XPathNavigator data_compilazione, System.Xml.XPath.XPathNavigator confidentiality_code, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator sintesi, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice, System.Xml.XPath.XPathNavigator tipo_ricetta, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, System.Xml.XPath.XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni, System.Xml.XPath.XPathNavigator id_univoco_del_documento) {
            // The output is read from the runtime once, so every write below goes to the same
            // XmlQueryOutput. That output is a forward-only stream, so the calls must stay in
            // exactly this order, and nothing already written can be revised later.
            System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            // The opening uses the checked WriteStartElement, and the last line uses the checked
            // WriteEndElement. The boundaries of the patient element therefore go through the
            // output's own state handling. The calls between them are Unchecked forms, which leave
            // correct nesting and ordering to this method. Keep that checked pair around the body
            // when editing it.
            output.WriteStartElement("", "patient", "urn:hl7-org:v3");
            // Like attributes, namespace declarations must come after the start tag and before
            // StartElementContentUnchecked. Declaring both prefixes on patient puts them in scope
            // for every descendant written inside it.
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
            // This ends the start tag of patient. From here on no attribute or namespace can be
            // added to patient, and only child content follows.
            output.StartElementContentUnchecked();
            // name holds family first and given second. With a surname node X and a given-name
            // node Y it produces <name><family>X</family><given>Y</given></name>, and each child
            // needs its own start, content-start and end call.
            output.WriteStartElementUnchecked("", "name", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "family", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            // The string value of the surname navigator becomes the text content of family. If
            // that node is empty, family is still written, as an element with no text.
            output.WriteStringUnchecked(assistito_cognome.Value);
            output.WriteEndElementUnchecked("", "family", "urn:hl7-org:v3");
            output.WriteStartElementUnchecked("", "given", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(assistito_nome.Value);
            output.WriteEndElementUnchecked("", "given", "urn:hl7-org:v3");
            // This closes name only after both of its children are closed; ending it earlier would
            // break the nesting that the Unchecked calls do not check.
            output.WriteEndElementUnchecked("", "name", "urn:hl7-org:v3");
            // administrativeGenderCode is an empty element with two attributes. One is a fixed
            // codeSystem identifier, written as a literal, and the other is a code taken from the
            // sex navigator.
            output.WriteStartElementUnchecked("", "administrativeGenderCode", "urn:hl7-org:v3");
            // Each attribute is written as a start, string and end triple. All of them must come
            // before the StartElementContentUnchecked call further down, because an attribute
            // written after content has started would be out of order for the stream.
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.5.1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("code");
            // The sex value is copied into code exactly as the node holds it, with no mapping or
            // check. Any text, including an empty string, becomes the attribute value.
            output.WriteStringUnchecked(assistito_sesso.Value);
            output.WriteEndAttributeUnchecked();
            // Content is started and then ended at once with nothing written in between, so the
            // element has no children and only its attributes carry data.
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "administrativeGenderCode", "urn:hl7-org:v3");
            // birthTime uses the same pattern of an empty element with one attribute. The birth
            // date string goes into value unchanged, so any reformatting has to happen before the
            // data reaches this navigator.
            output.WriteStartElementUnchecked("", "birthTime", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("value");
            output.WriteStringUnchecked(assistito_nascita_data.Value);
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "birthTime", "urn:hl7-org:v3");
            // The birthplace path nests four levels deep, from birthplace to place to addr, with
            // addr holding city and then county. Each level needs its own start, content-start and
            // matching end call, in that order.
            output.WriteStartElementUnchecked("", "birthplace", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "place", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "addr", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "city", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            // city receives the birth town. The province goes into county just below, and swapping
            // the two navigators would still give well-formed XML, so the output would not catch
            // that mistake.
            output.WriteStringUnchecked(assistito_nascita_comune.Value);
            output.WriteEndElementUnchecked("", "city", "urn:hl7-org:v3");
            output.WriteStartElementUnchecked("", "county", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            // The birth province abbreviation becomes the text of county. An empty value still
            // leaves a county element with no text.
            output.WriteStringUnchecked(assistito_nascita_sigla_provincia.Value);
            output.WriteEndElementUnchecked("", "county", "urn:hl7-org:v3");
            // addr, place and birthplace are closed in the reverse of the order they were opened,
            // as the nesting requires. Each end call names the element it closes.
            output.WriteEndElementUnchecked("", "addr", "urn:hl7-org:v3");
            output.WriteEndElementUnchecked("", "place", "urn:hl7-org:v3");
            output.WriteEndElementUnchecked("", "birthplace", "urn:hl7-org:v3");
            // The parameterless checked WriteEndElement closes patient, the element opened by the
            // first write. It must be the last call, so the whole patient subtree is complete
            // before control returns to the caller.
            output.WriteEndElement();
        }
        
        /// <summary>
        /// An entry point whose parameters run in the opposite order from those of WritePatient. It
        /// computes nothing itself, returns nothing and writes nothing directly, so any output
        /// comes from bn.
        /// </summary>
        private static void CallPatientTemplate(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator id_univoco_del_documento, System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni, System.Xml.XPath.XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, System.Xml.XPath.XPathNavigator tipo_ricetta, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator sintesi, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator confidentiality_code, System.Xml.XPath.XPathNavigator data_compilazione, System.Xml.XPath.XPathNavigator ora_compilazione, System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich, System.Xml.XPath.XPathNavigator effective_time, System.Xml.XPath.XPathNavigator codice_mw_esenzione, System.Xml.XPath.XPathNavigator nome_esenzione, System.Xml.XPath.XPathNavigator codice_nazionale_esenzione, System.Xml.XPath.XPathNavigator descrizione_nazionale_esenzione, System.Xml.XPath.XPathNavigator codice_regionale_esenzione, System.Xml.XPath.XPathNavigator descrizione_regionale_esenzione, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator riquadro_numero_esenzione, System.Xml.XPath.XPathNavigator medico_firmatario_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_firmatario_codice_fiscale, System.Xml.XPath.XPathNavigator medico_firmatario_cognome, System.Xml.XPath.XPathNavigator medico_firmatario_nome, System.Xml.XPath.XPathNavigator medico_firmatario_titolo, System.Xml.XPath.XPathNavigator medico_firmatario_tipo_contratto, System.Xml.XPath.XPathNavigator medico_firmatario_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_firmatario_codice_struttura, System.Xml.XPath.XPathNavigator medico_firmatario_descrizione_struttura, System.Xml.XPath.XPathNavigator medico_titolare_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_titolare_codice_fiscale, System.Xml.XPath.XPathNavigator medico_titolare_cognome, System.Xml.XPath.XPathNavigator medico_titolare_nome, System.Xml.XPath.XPathNavigator medico_titolare_titolo, System.Xml.XPath.XPathNavigator medico_titolare_tipo_contratto, System.Xml.XPath.XPathNavigator medico_titolare_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_titolare_codice_struttura, System.Xml.XPath.XPathNavigator medico_titolare_descrizione_struttura, System.Xml.XPath.XPathNavigator medico_intestatario_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_intestatario_codice_fiscale, System.Xml.XPath.XPathNavigator medico_intestatario_cognome, System.Xml.XPath.XPathNavigator medico_intestatario_nome, System.Xml.XPath.XPathNavigator medico_intestatario_titolo, System.Xml.XPath.XPathNavigator medico_intestatario_tipo_contratto, System.Xml.XPath.XPathNavigator medico_intestatario_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_intestatario_codice_struttura, System.Xml.XPath.XPathNavigator medico_intestatario_descrizione_struttura, System.Xml.XPath.XPathNavigator assistito_codice_fiscale, System.Xml.XPath.XPathNavigator assistito_codice_sanitario, System.Xml.XPath.XPathNavigator assistito_cognome, System.Xml.XPath.XPathNavigator assistito_nome, System.Xml.XPath.XPathNavigator assistito_sesso, System.Xml.XPath.XPathNavigator assistito_nascita_data, System.Xml.XPath.XPathNavigator assistito_nascita_comune, System.Xml.XPath.XPathNavigator assistito_nascita_sigla_provincia, System.Xml.XPath.XPathNavigator assistito_domicilio_via_piazza, System.Xml.XPath.XPathNavigator assistito_domicilio_numero_civico, System.Xml.XPath.XPathNavigator assistito_domicilio_comune, System.Xml.XPath.XPathNavigator assistito_domicilio_cap, System.Xml.XPath.XPathNavigator assistito_residenza_via_piazza, System.Xml.XPath.XPathNavigator assistito_residenza_numero_civico, System.Xml.XPath.XPathNavigator assistito_residenza_comune, System.Xml.XPath.XPathNavigator assistito_residenza_cap, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_codice_asl, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_codice_regione, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_sigla_provincia) {
            // The arguments go to bn in the exact reverse of this method's parameter list. For
            // example, the last parameter, assistito_asl_appartenenza_sigla_provincia, is passed
            // first, and the first parameter, id_univoco_del_documento, is passed last. Every
            // argument has the same XPathNavigator type, so swapping two of them would still
            // compile without warning. Any edit must therefore keep the reversal exact.
            MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.bn(runtime, assistito_asl_appartenenza_sigla_provincia, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_codice_asl, assistito_residenza_cap, assistito_residenza_comune, assistito_residenza_numero_civico, assistito_residenza_via_piazza, assistito_domicilio_cap, assistito_domicilio_comune, assistito_domicilio_numero_civico, assistito_domicilio_via_piazza, assistito_nascita_sigla_provincia, assistito_nascita_comune, assistito_nascita_data, assistito_sesso, assistito_nome, assistito_cognome, assistito_codice_sanitario, assistito_codice_fiscale, medico_intestatario_descrizione_struttura, medico_intestatario_codice_struttura, medico_intestatario_asl_di_convenzione, medico_intestatario_tipo_contratto, medico_intestatario_titolo, medico_intestatario_nome, medico_intestatario_cognome, medico_intestatario_codice_fiscale, medico_intestatario_codice_regionale_mmg, medico_titolare_descrizione_struttura, medico_titolare_codice_struttura, medico_titolare_asl_di_convenzione, medico_titolare_tipo_contratto, medico_titolare_titolo, medico_titolare_nome, medico_titolare_cognome, medico_titolare_codice_fiscale, medico_titolare_codice_regionale_mmg, medico_firmatario_descrizione_struttura, medico_firmatario_codice_struttura, medico_firmatario_asl_di_convenzione, medico_firmatario_tipo_contratto, medico_firmatario_titolo, medico_firmatario_nome, medico_firmatario_cognome, medico_firmatario_codice_fiscale, medico_firmatario_codice_regionale_mmg, riquadro_numero_esenzione, marca_non_esente, quesito_diagnostico, descrizione_regionale_esenzione, codice_regionale_esenzione, descrizione_nazionale_esenzione, codice_nazionale_esenzione, nome_esenzione, codice_mw_esenzione, effective_time, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, diagnosi, sintesi, motivo, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipo_ricetta, tipologia_della_prescrizione_descrizione_qualifier_2, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_1, contatore_prestazioni_non_di_tipo_accesso_successivo, tipo_di_prescrizione, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_generatore_identificativo_impegnativa, OID_HL7_IT_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento);
        }
    }

#pragma warning restore 1591
