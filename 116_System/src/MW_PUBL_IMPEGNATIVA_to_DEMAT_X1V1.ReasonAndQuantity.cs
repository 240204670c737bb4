#pragma warning disable 1591

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1 {
    
    /// <summary>
    /// Takes the runtime, a context navigator and one XPathNavigator per value. It returns nothing
    /// and writes nothing itself. Its only effect is the call to bc below, so anything bc emits
    /// goes to runtime.Output at the writer position set by whoever called ax.
    /// </summary>
    private static void ax(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator prescrivibilita_patologia, System.Xml.XPath.XPathNavigator prescrivibilita_erogabilita, System.Xml.XPath.XPathNavigator prescrivibilita_appropriatezza, System.Xml.XPath.XPathNavigator prescrivibilita_nota, System.Xml.XPath.XPathNavigator descrizione_icd9_cm, System.Xml.XPath.XPathNavigator codice_icd9_cm, System.Xml.XPath.XPathNavigator prescrizioni_tipo_accesso, System.Xml.XPath.XPathNavigator prescrizioni_annotazione_accertamento, System.Xml.XPath.XPathNavigator quantita_structured_part, System.Xml.XPath.XPathNavigator riga_impegnativa_sedute, System.Xml.XPath.XPathNavigator numero_sedute, System.Xml.XPath.XPathNavigator riga_prelievo_quantita, System.Xml.XPath.XPathNavigator riga_impegnativa_quantita, System.Xml.XPath.XPathNavigator io_id_prescrizione_accertamento, System.Xml.XPath.XPathNavigator descrizione_prestazione, System.Xml.XPath.XPathNavigator codice_locale_prestazione, System.Xml.XPath.XPathNavigator codice_mw_prestazione, System.Xml.XPath.XPathNavigator codice_nomenclatore_tariffario, System.Xml.XPath.XPathNavigator n_prescrizione_2, System.Xml.XPath.XPathNavigator id_univoco_del_documento, System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni, System.Xml.XPath.XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, System.Xml.XPath.XPathNavigator tipo_ricetta, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator sintesi, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator confidentiality_code, System.Xml.XPath.XPathNavigator data_compilazione, System.Xml.XPath.XPathNavigator ora_compilazione, System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich, System.Xml.XPath.XPathNavigator effective_time, System.Xml.XPath.XPathNavigator codice_mw_esenzione, System.Xml.XPath.XPathNavigator nome_esenzione, System.Xml.XPath.XPathNavigator codice_nazionale_esenzione, System.Xml.XPath.XPathNavigator descrizione_nazionale_esenzione, System.Xml.XPath.XPathNavigator codice_regionale_esenzione, System.Xml.XPath.XPathNavigator descrizione_regionale_esenzione, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator riquadro_numero_esenzione, System.Xml.XPath.XPathNavigator medico_firmatario_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_firmatario_codice_fiscale, System.Xml.XPath.XPathNavigator medico_firmatario_cognome, System.Xml.XPath.XPathNavigator medico_firmatario_nome, System.Xml.XPath.XPathNavigator medico_firmatario_titolo, System.Xml.XPath.XPathNavigator medico_firmatario_tipo_contratto, System.Xml.XPath.XPathNavigator medico_firmatario_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_firmatario_codice_struttura, System.Xml.XPath.XPathNavigator medico_firmatario_descrizione_struttura, System.Xml.XPath.XPathNavigator medico_titolare_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_titolare_codice_fiscale, System.Xml.XPath.XPathNavigator medico_titolare_cognome, System.Xml.XPath.XPathNavigator medico_titolare_nome, System.Xml.XPath.XPathNavigator medico_titolare_titolo, System.Xml.XPath.XPathNavigator medico_titolare_tipo_contratto, System.Xml.XPath.XPathNavigator medico_titolare_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_titolare_codice_struttura, System.Xml.XPath.XPathNavigator medico_titolare_descrizione_struttura, System.Xml.XPath.XPathNavigator medico_intestatario_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_intestatario_codice_fiscale, System.Xml.XPath.XPathNavigator medico_intestatario_cognome, System.Xml.XPath.XPathNavigator medico_intestatario_nome, System.Xml.XPath.XPathNavigator medico_intestatario_titolo, System.Xml.XPath.XPathNavigator medico_intestatario_tipo_contratto, System.Xml.XPath.XPathNavigator medico_intestatario_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_intestatario_codice_struttura, System.Xml.XPath.XPathNavigator medico_intestatario_descrizione_struttura, System.Xml.XPath.XPathNavigator assistito_codice_fiscale, System.Xml.XPath.XPathNavigator assistito_codice_sanitario, System.Xml.XPath.XPathNavigator assistito_cognome, System.Xml.XPath.XPathNavigator assistito_nome, System.Xml.XPath.XPathNavigator assistito_sesso, System.Xml.XPath.XPathNavigator assistito_nascita_data, System.Xml.XPath.XPathNavigator assistito_nascita_comune, System.Xml.XPath.XPathNavigator assistito_nascita_sigla_provincia, System.Xml.XPath.XPathNavigator assistito_domicilio_via_piazza, System.Xml.XPath.XPathNavigator assistito_domicilio_numero_civico, System.Xml.XPath.XPathNavigator assistito_domicilio_comune, System.Xml.XPath.XPathNavigator assistito_domicilio_cap, System.Xml.XPath.XPathNavigator assistito_residenza_via_piazza, System.Xml.XPath.XPathNavigator assistito_residenza_numero_civico, System.Xml.XPath.XPathNavigator assistito_residenza_comune, System.Xml.XPath.XPathNavigator assistito_residenza_cap, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_codice_asl, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_codice_regione, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_sigla_provincia) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // bc receives these arguments by position. The context and the first twenty-one values,
        // from prescrivibilita_patologia through n_prescrizione_2, keep the order of ax's own
        // parameters. All the remaining values are passed in reverse, from
        // assistito_asl_appartenenza_sigla_provincia down to id_univoco_del_documento, so each
        // LOINC code and description pair arrives description first. Since every parameter has the
        // same XPathNavigator type, adding or moving one means placing it at the mirrored position
        // here; otherwise a value reaches the wrong bc parameter with no compile error.
        bc(runtime, context, prescrivibilita_patologia, prescrivibilita_erogabilita, prescrivibilita_appropriatezza, prescrivibilita_nota, descrizione_icd9_cm, codice_icd9_cm, prescrizioni_tipo_accesso, prescrizioni_annotazione_accertamento, quantita_structured_part, riga_impegnativa_sedute, numero_sedute, riga_prelievo_quantita, riga_impegnativa_quantita, io_id_prescrizione_accertamento, descrizione_prestazione, codice_locale_prestazione, codice_mw_prestazione, codice_nomenclatore_tariffario, n_prescrizione_2, assistito_asl_appartenenza_sigla_provincia, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_codice_asl, assistito_residenza_cap, assistito_residenza_comune, assistito_residenza_numero_civico, assistito_residenza_via_piazza, assistito_domicilio_cap, assistito_domicilio_comune, assistito_domicilio_numero_civico, assistito_domicilio_via_piazza, assistito_nascita_sigla_provincia, assistito_nascita_comune, assistito_nascita_data, assistito_sesso, assistito_nome, assistito_cognome, assistito_codice_sanitario, assistito_codice_fiscale, medico_intestatario_descrizione_struttura, medico_intestatario_codice_struttura, medico_intestatario_asl_di_convenzione, medico_intestatario_tipo_contratto, medico_intestatario_titolo, medico_intestatario_nome, medico_intestatario_cognome, medico_intestatario_codice_fiscale, medico_intestatario_codice_regionale_mmg, medico_titolare_descrizione_struttura, medico_titolare_codice_struttura, medico_titolare_asl_di_convenzione, medico_titolare_tipo_contratto, medico_titolare_titolo, medico_titolare_nome, medico_titolare_cognome, medico_titolare_codice_fiscale, medico_titolare_codice_regionale_mmg, medico_firmatario_descrizione_struttura, medico_firmatario_codice_struttura, medico_firmatario_asl_di_convenzione, medico_firmatario_tipo_contratto, medico_firmatario_titolo, medico_firmatario_nome, medico_firmatario_cognome, medico_firmatario_codice_fiscale, medico_firmatario_codice_regionale_mmg, riquadro_numero_esenzione, marca_non_esente, quesito_diagnostico, descrizione_regionale_esenzione, codice_regionale_esenzione, descrizione_nazionale_esenzione, codice_nazionale_esenzione, nome_esenzione, codice_mw_esenzione, effective_time, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, diagnosi, sintesi, motivo, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipo_ricetta, tipologia_della_prescrizione_descrizione_qualifier_2, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_1, contatore_prestazioni_non_di_tipo_accesso_successivo, tipo_di_prescrizione, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_generatore_identificativo_impegnativa, OID_HL7_IT_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento);
    }
    /// <summary>
    /// Uses the same reversed layout for the patient, doctor, exemption and LOINC values that ax
    /// passes on, but what is written depends on n_prescrizione_2, codice_icd9_cm,
    /// descrizione_icd9_cm and quantita_structured_part. Each of these must be non-null, because
    /// Value is read directly and a null reference throws NullReferenceException. Every call writes
    /// exactly two sibling top-level elements, entryRelationship then quantity, so the caller must
    /// be inside element content where both are allowed.
    /// </summary>
    private static void ay(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator descrizione_icd9_cm, System.Xml.XPath.XPathNavigator codice_icd9_cm, System.Xml.XPath.XPathNavigator quantita_structured_part, System.Xml.XPath.XPathNavigator io_id_prescrizione_accertamento, System.Xml.XPath.XPathNavigator descrizione_locale_prestazione, System.Xml.XPath.XPathNavigator codice_locale_prestazione, System.Xml.XPath.XPathNavigator codice_nomenclatore_tariffario, System.Xml.XPath.XPathNavigator n_prescrizione_2, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_sigla_provincia, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_codice_regione, System.Xml.XPath.XPathNavigator assistito_asl_appartenenza_codice_asl, System.Xml.XPath.XPathNavigator assistito_residenza_cap, System.Xml.XPath.XPathNavigator assistito_residenza_comune, System.Xml.XPath.XPathNavigator assistito_residenza_numero_civico, System.Xml.XPath.XPathNavigator assistito_residenza_via_piazza, System.Xml.XPath.XPathNavigator assistito_domicilio_cap, System.Xml.XPath.XPathNavigator assistito_domicilio_comune, System.Xml.XPath.XPathNavigator assistito_domicilio_numero_civico, System.Xml.XPath.XPathNavigator assistito_domicilio_via_piazza, System.Xml.XPath.XPathNavigator assistito_nascita_sigla_provincia, System.Xml.XPath.XPathNavigator assistito_nascita_comune, System.Xml.XPath.XPathNavigator assistito_nascita_data, System.Xml.XPath.XPathNavigator assistito_sesso, System.Xml.XPath.XPathNavigator assistito_nome, System.Xml.XPath.XPathNavigator assistito_cognome, System.Xml.XPath.XPathNavigator assistito_codice_sanitario, System.Xml.XPath.XPathNavigator assistito_codice_fiscale, System.Xml.XPath.XPathNavigator medico_intestatario_descrizione_struttura, System.Xml.XPath.XPathNavigator medico_intestatario_codice_struttura, System.Xml.XPath.XPathNavigator medico_intestatario_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_intestatario_tipo_contratto, System.Xml.XPath.XPathNavigator medico_intestatario_titolo, System.Xml.XPath.XPathNavigator medico_intestatario_nome, System.Xml.XPath.XPathNavigator medico_intestatario_cognome, System.Xml.XPath.XPathNavigator medico_intestatario_codice_fiscale, System.Xml.XPath.XPathNavigator medico_intestatario_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_titolare_descrizione_struttura, System.Xml.XPath.XPathNavigator medico_titolare_codice_struttura, System.Xml.XPath.XPathNavigator medico_titolare_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_titolare_tipo_contratto, System.Xml.XPath.XPathNavigator medico_titolare_titolo, System.Xml.XPath.XPathNavigator medico_titolare_nome, System.Xml.XPath.XPathNavigator medico_titolare_cognome, System.Xml.XPath.XPathNavigator medico_titolare_codice_fiscale, System.Xml.XPath.XPathNavigator medico_titolare_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_firmatario_descrizione_struttura, System.Xml.XPath.XPathNavigator medico_firmatario_codice_struttura, System.Xml.XPath.XPathNavigator medico_firmatario_asl_di_convenzione, System.Xml.XPath.XPathNavigator medico_firmatario_tipo_contratto, System.Xml.XPath.XPathNavigator medico_firmatario_titolo, System.Xml.XPath.XPathNavigator medico_firmatario_nome, System.Xml.XPath.XPathNavigator medico_firmatario_cognome, System.Xml.XPath.XPathNavigator medico_firmatario_codice_fiscale, System.Xml.XPath.XPathNavigator medico_firmatario_codice_regionale_mmg, System.Xml.XPath.XPathNavigator riquadro_numero_esenzione, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator descrizione_regionale_esenzione, System.Xml.XPath.XPathNavigator codice_regionale_esenzione, System.Xml.XPath.XPathNavigator descrizione_nazionale_esenzione, System.Xml.XPath.XPathNavigator codice_nazionale_esenzione, System.Xml.XPath.XPathNavigator nome_esenzione, System.Xml.XPath.XPathNavigator codice_mw_esenzione, System.Xml.XPath.XPathNavigator effective_time, System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich, System.Xml.XPath.XPathNavigator ora_compilazione, System.Xml.XPath.XPathNavigator data_compilazione, System.Xml.XPath.XPathNavigator confidentiality_code, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator sintesi, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice, System.Xml.XPath.XPathNavigator tipo_ricetta, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, System.Xml.XPath.XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni, System.Xml.XPath.XPathNavigator id_univoco_del_documento) {
        // All writes go through this one writer in sequence. The Unchecked variants used below
        // expect the start-element, attribute, content and end-element calls in a valid order, so
        // steps must not be reordered.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if ((System.Xml.Xsl.Runtime.XsltConvert.ToDouble(n_prescrizione_2.Value) == 1)) {
            // The outer element is opened with the checked WriteStartElement, unlike the nested
            // ones, and is closed by the unnamed WriteEndElement at the end of the branch.
            output.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
            // Both prefixes are declared on each top-level element this method starts,
            // entryRelationship here and quantity later, instead of being left to a parent
            // element.
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools-vendor.example/xslt-tools");
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("RSON");
            output.WriteEndAttributeUnchecked();
            // Ends the attribute phase of entryRelationship, so typeCode RSON must be written
            // before this call; after it only child content can be added.
            output.StartElementContentUnchecked();
            // In this branch the reason is an observation with fixed classCode OBS and moodCode
            // EVN. The else branch writes an act with classCode ACT and the same moodCode.
            output.WriteStartElementUnchecked("", "observation", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("OBS");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("moodCode");
            output.WriteStringUnchecked("EVN");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // The id's root and extension are fixed literals, the same in both branches and on
            // every call, so repeated calls produce entries with identical ids.
            output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("root");
            output.WriteStringUnchecked("1.2.3.4");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("extension");
            output.WriteStringUnchecked("imp_1");
            output.WriteEndAttributeUnchecked();
            // Starting content and ending straight away leaves id with attributes only and no
            // children.
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
            // code is opened before the branch below because its attributes depend on whether an
            // ICD-9-CM code is present, and all of them must be written before its content phase
            // starts.
            output.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
            // A code counts as present when its string has at least one character, so a
            // whitespace-only value passes and is written as is, while an empty value takes the
            // nullFlavor path. For example, codice_icd9_cm "X1" with descrizione_icd9_cm "Y" gives
            // code="X1" and displayName="Y", plus the fixed codeSystem and
            // codeSystemName="ICD-9CM".
            if ((codice_icd9_cm.Value.Length > 0)) {
                output.WriteStartAttributeUnchecked("codeSystem");
                output.WriteStringUnchecked("2.16.840.1.113883.6.103");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemName");
                output.WriteStringUnchecked("ICD-9CM");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("code");
                output.WriteStringUnchecked(codice_icd9_cm.Value);
                output.WriteEndAttributeUnchecked();
                // displayName is written even when descrizione_icd9_cm is empty, which gives
                // displayName="" rather than omitting the attribute.
                output.WriteStartAttributeUnchecked("displayName");
                output.WriteStringUnchecked(descrizione_icd9_cm.Value);
                output.WriteEndAttributeUnchecked();
            }
            else {
                // With no code, the element carries nullFlavor="OTH" and none of codeSystem, code
                // or displayName, so descrizione_icd9_cm is not read on this path.
                output.WriteStartAttributeUnchecked("nullFlavor");
                output.WriteStringUnchecked("OTH");
                output.WriteEndAttributeUnchecked();
            }
            // Ends the attribute phase of code whichever branch ran; code stays empty and is
            // closed immediately.
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
            // Inner elements close innermost first, with names matching their start calls: code,
            // then observation. Only then does the checked WriteEndElement close
            // entryRelationship, matching the checked start.
            output.WriteEndElementUnchecked("", "observation", "urn:hl7-org:v3");
            output.WriteEndElement();
        }
        else {
            // Same entryRelationship wrapper as the observation branch, with identical namespace
            // declarations and typeCode; only the child element differs.
            output.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools-vendor.example/xslt-tools");
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("RSON");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // act takes the place of observation here, so any prescription number other than 1
            // carries the reason as an ACT, still with moodCode EVN.
            output.WriteStartElementUnchecked("", "act", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("ACT");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("moodCode");
            output.WriteStringUnchecked("EVN");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // Same fixed id literals as in the observation branch.
            output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("root");
            output.WriteStringUnchecked("1.2.3.4");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("extension");
            output.WriteStringUnchecked("imp_1");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
            output.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
            // Same presence test and attribute set as the observation branch. A change to one copy
            // must be repeated in the other, or the two outputs will differ for the same input
            // code.
            if ((codice_icd9_cm.Value.Length > 0)) {
                output.WriteStartAttributeUnchecked("codeSystem");
                output.WriteStringUnchecked("2.16.840.1.113883.6.103");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemName");
                output.WriteStringUnchecked("ICD-9CM");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("code");
                output.WriteStringUnchecked(codice_icd9_cm.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("displayName");
                output.WriteStringUnchecked(descrizione_icd9_cm.Value);
                output.WriteEndAttributeUnchecked();
            }
            else {
                // An empty code falls back to nullFlavor OTH here as well.
                output.WriteStartAttributeUnchecked("nullFlavor");
                output.WriteStringUnchecked("OTH");
                output.WriteEndAttributeUnchecked();
            }
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
            // The name passed must match the element opened in this branch, act rather than
            // observation, before entryRelationship is closed.
            output.WriteEndElementUnchecked("", "act", "urn:hl7-org:v3");
            output.WriteEndElement();
        }
        // quantity is written after the if/else, so it appears on every call as a sibling
        // following entryRelationship, not inside it. Like entryRelationship, it is opened with
        // the checked WriteStartElement and gets its own xsi and tool declarations.
        output.WriteStartElement("", "quantity", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools-vendor.example/xslt-tools");
        output.WriteStartAttributeUnchecked("value");
        // The text of quantita_structured_part is copied verbatim, without the number conversion
        // applied to n_prescrizione_2. So "3" gives value="3", "3,5" is copied unchanged, and an
        // empty value gives value="".
        output.WriteStringUnchecked(quantita_structured_part.Value);
        output.WriteEndAttributeUnchecked();
        // No content phase is started before this end, so quantity closes with only its namespace
        // declarations and value attribute and no child content.
        output.WriteEndElement();
    }
}

#pragma warning restore 1591
