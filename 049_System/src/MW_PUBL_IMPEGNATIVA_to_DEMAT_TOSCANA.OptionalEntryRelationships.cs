/*
 * Writes up to four optional HL7 v3 entryRelationship elements into the output of an XSLT query
 * runtime, and writes each one only when the input value it depends on is non-empty. ax is the
 * entry point: it receives the runtime and a long list of XPath navigators holding string values,
 * and passes them to ay, which does all the writing. ay checks a fixed sequence of inputs in turn:
 * the number of sessions, the diagnosis description, the access-type description and the
 * prescribability note. For each input that qualifies, it opens and closes one complete subtree,
 * so the blocks are independent and any subset may appear, always in that order. The only shared
 * state is the runtime's XmlQueryOutput, read from @as.Output, and the elements are appended
 * wherever the caller has left that writer.
 */
#pragma warning disable 1591

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA
{
    
    // Methods
    private static void ax(System.Xml.Xsl.Runtime.XmlQueryRuntime @as, System.Xml.XPath.XPathNavigator DescrizioneTipoAccesso, System.Xml.XPath.XPathNavigator CodTipoAccesso, System.Xml.XPath.XPathNavigator codice_icd9_cm, System.Xml.XPath.XPathNavigator codice_icd9_cm_problema_mw, System.Xml.XPath.XPathNavigator io_id_problema, System.Xml.XPath.XPathNavigator prescrizioni_quantita, System.Xml.XPath.XPathNavigator numero_sedute, System.Xml.XPath.XPathNavigator quantita, System.Xml.XPath.XPathNavigator io_id_prescrizione_accertamento, System.Xml.XPath.XPathNavigator prescrivibilita_patologia, System.Xml.XPath.XPathNavigator prescrivibilita_erogabilita, System.Xml.XPath.XPathNavigator prescrivibilita_appropriatezza, System.Xml.XPath.XPathNavigator prescrivibilita_nota, System.Xml.XPath.XPathNavigator nota_locale_prestazione, System.Xml.XPath.XPathNavigator descrizione_locale_prestazione, System.Xml.XPath.XPathNavigator codice_locale_prestazione, System.Xml.XPath.XPathNavigator codice_mw_prestazione, System.Xml.XPath.XPathNavigator id_item_prescrizione_2, System.Xml.XPath.XPathNavigator n_prescrizione_2, System.Xml.XPath.XPathNavigator codesystem_esenzione, System.Xml.XPath.XPathNavigator codice_esenzione, System.Xml.XPath.XPathNavigator codice_nazionale_esenzione, System.Xml.XPath.XPathNavigator codice_regionale_esenzione, System.Xml.XPath.XPathNavigator otto_per_regione, System.Xml.XPath.XPathNavigator descrizione_mw_esenzione, System.Xml.XPath.XPathNavigator codice_mw_esenzione, System.Xml.XPath.XPathNavigator riquadro_numero_esenzione, System.Xml.XPath.XPathNavigator barcode, System.Xml.XPath.XPathNavigator assistito_regione, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator is_trasporto, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator CodDiagnosi, System.Xml.XPath.XPathNavigator DescrizioneDiagnosi, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator motivo_senza_posologia, System.Xml.XPath.XPathNavigator posologia_concatenata, System.Xml.XPath.XPathNavigator sintesi, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator titolare_codice_fiscale, System.Xml.XPath.XPathNavigator code_specializzazione_displayname, System.Xml.XPath.XPathNavigator code_specializzazione, System.Xml.XPath.XPathNavigator referring_doctor_contratto, System.Xml.XPath.XPathNavigator medico_codice_fiscale, System.Xml.XPath.XPathNavigator medico_codice_regionale_mmg, System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich, System.Xml.XPath.XPathNavigator ora_compilazione, System.Xml.XPath.XPathNavigator data_compilazione, System.Xml.XPath.XPathNavigator confidentiality_code, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_amb_dom, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, System.Xml.XPath.XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, System.Xml.XPath.XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_regionale_mmg, System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_fiscale, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator catalogo_accertamenti_versione, System.Xml.XPath.XPathNavigator catalogo_accertamenti_nome, System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni, System.Xml.XPath.XPathNavigator id_univoco_del_documento, System.Xml.XPath.XPathNavigator nome_regione, System.Xml.XPath.XPathNavigator codice_asl_di_convenzione, System.Xml.XPath.XPathNavigator codice_regione_di_convenzione, System.Xml.XPath.XPathNavigator assistito_provincia, System.Xml.XPath.XPathNavigator assistito_asl) {
        System.Xml.Xsl.Runtime.XmlQueryOutput br = @as.Output;
        // Passes the runtime and the navigators to ay. The first nineteen navigators keep their
        // order, and the rest are listed in a different order to match ay's parameter list. Every
        // parameter has the same XPathNavigator type, so the compiler cannot catch two swapped
        // arguments; any edit to either signature or to this call must keep each argument lined up
        // with the ay parameter of the same name.
        ay(@as, DescrizioneTipoAccesso, CodTipoAccesso, codice_icd9_cm, codice_icd9_cm_problema_mw, io_id_problema, prescrizioni_quantita, numero_sedute, quantita, io_id_prescrizione_accertamento, prescrivibilita_patologia, prescrivibilita_erogabilita, prescrivibilita_appropriatezza, prescrivibilita_nota, nota_locale_prestazione, descrizione_locale_prestazione, codice_locale_prestazione, codice_mw_prestazione, id_item_prescrizione_2, n_prescrizione_2, assistito_asl, assistito_provincia, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, posologia_concatenata, motivo_senza_posologia, motivo, oscurata, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione, is_trasporto, piano_AIFA, assistito_regione, barcode, riquadro_numero_esenzione, codice_mw_esenzione, descrizione_mw_esenzione, otto_per_regione, codice_regionale_esenzione, codice_nazionale_esenzione, codice_esenzione, codesystem_esenzione);
    }
    /// <summary>
    /// ay reads only numero_sedute, the diagnosis pair, the access-type pair and the four
    /// prescrivibilita values. numero_sedute, DescrizioneDiagnosi, DescrizioneTipoAccesso and
    /// prescrivibilita_nota have their Value read every time, so those navigators must be non-null.
    /// Each decision compares a Value string to a literal with ordinary string equality, so a value
    /// made only of spaces counts as non-empty and still produces its block.
    /// </summary>
    private static void ay(System.Xml.Xsl.Runtime.XmlQueryRuntime @as, System.Xml.XPath.XPathNavigator DescrizioneTipoAccesso, System.Xml.XPath.XPathNavigator CodTipoAccesso, System.Xml.XPath.XPathNavigator codice_icd9_cm, System.Xml.XPath.XPathNavigator codice_icd9_cm_problema_mw, System.Xml.XPath.XPathNavigator io_id_problema, System.Xml.XPath.XPathNavigator prescrizioni_quantita, System.Xml.XPath.XPathNavigator numero_sedute, System.Xml.XPath.XPathNavigator quantita, System.Xml.XPath.XPathNavigator io_id_prescrizione_accertamento, System.Xml.XPath.XPathNavigator prescrivibilita_patologia, System.Xml.XPath.XPathNavigator prescrivibilita_erogabilita, System.Xml.XPath.XPathNavigator prescrivibilita_appropriatezza, System.Xml.XPath.XPathNavigator prescrivibilita_nota, System.Xml.XPath.XPathNavigator nota_locale_prestazione, System.Xml.XPath.XPathNavigator descrizione_locale_prestazione, System.Xml.XPath.XPathNavigator codice_locale_prestazione, System.Xml.XPath.XPathNavigator codice_mw_prestazione, System.Xml.XPath.XPathNavigator id_item_prescrizione_2, System.Xml.XPath.XPathNavigator n_prescrizione_2, System.Xml.XPath.XPathNavigator assistito_asl, System.Xml.XPath.XPathNavigator assistito_provincia, System.Xml.XPath.XPathNavigator codice_regione_di_convenzione, System.Xml.XPath.XPathNavigator codice_asl_di_convenzione, System.Xml.XPath.XPathNavigator nome_regione, System.Xml.XPath.XPathNavigator id_univoco_del_documento, System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni, System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator catalogo_accertamenti_nome, System.Xml.XPath.XPathNavigator catalogo_accertamenti_versione, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_fiscale, System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_regionale_mmg, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, System.Xml.XPath.XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, System.Xml.XPath.XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_amb_dom, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione, System.Xml.XPath.XPathNavigator confidentiality_code, System.Xml.XPath.XPathNavigator data_compilazione, System.Xml.XPath.XPathNavigator ora_compilazione, System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich, System.Xml.XPath.XPathNavigator medico_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_codice_fiscale, System.Xml.XPath.XPathNavigator referring_doctor_contratto, System.Xml.XPath.XPathNavigator code_specializzazione, System.Xml.XPath.XPathNavigator code_specializzazione_displayname, System.Xml.XPath.XPathNavigator titolare_codice_fiscale, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator sintesi, System.Xml.XPath.XPathNavigator posologia_concatenata, System.Xml.XPath.XPathNavigator motivo_senza_posologia, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator DescrizioneDiagnosi, System.Xml.XPath.XPathNavigator CodDiagnosi, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator is_trasporto, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator assistito_regione, System.Xml.XPath.XPathNavigator barcode, System.Xml.XPath.XPathNavigator riquadro_numero_esenzione, System.Xml.XPath.XPathNavigator codice_mw_esenzione, System.Xml.XPath.XPathNavigator descrizione_mw_esenzione, System.Xml.XPath.XPathNavigator otto_per_regione, System.Xml.XPath.XPathNavigator codice_regionale_esenzione, System.Xml.XPath.XPathNavigator codice_nazionale_esenzione, System.Xml.XPath.XPathNavigator codice_esenzione, System.Xml.XPath.XPathNavigator codesystem_esenzione) {
        // Every write goes through this one output object. The Unchecked calls rely on each block
        // issuing start-attribute, write-string, end-attribute, start-content and end-element in
        // exactly the order shown. Reordering those lines, or writing an attribute after content
        // has started, breaks that sequence.
        System.Xml.Xsl.Runtime.XmlQueryOutput br = @as.Output;
        // Sessions block: it is skipped when numero_sedute is empty or exactly "0". For example,
        // "3" passes both tests and produces a supply whose quantity has value="3". The test
        // compares text, not a parsed number.
        if (!string.Equals(numero_sedute.Value, "") && !string.Equals(numero_sedute.Value, "0")) {
        // The outer element uses the checked WriteStartElement, which lets the output itself
        // finish any element the caller left open for attributes. Everything nested inside is
        // written with Unchecked calls whose order this block controls.
        br.WriteStartElement("p", "entryRelationship", "urn:hl7-org:v3epre");
        // Each entryRelationship declares the default namespace and the xsi prefix on itself, so
        // its subtree carries these bindings whichever blocks came before it. The elements
        // themselves are written under the p prefix with the URI urn:hl7-org:v3epre, which differs
        // from the default namespace declared here.
        br.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        br.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        // typeCode COMP is the HL7 v3 component relationship: the supply is attached as a part of
        // the enclosing entry.
        br.WriteStartAttributeUnchecked("typeCode");
        br.WriteStringUnchecked("COMP");
        br.WriteEndAttributeUnchecked();
        br.StartElementContentUnchecked();
        // The supply uses classCode SPLY and moodCode RQO, which is HL7's request mood.
        br.WriteStartElementUnchecked("p", "supply", "urn:hl7-org:v3epre");
        br.WriteStartAttributeUnchecked("classCode");
        br.WriteStringUnchecked("SPLY");
        br.WriteEndAttributeUnchecked();
        br.WriteStartAttributeUnchecked("moodCode");
        br.WriteStringUnchecked("RQO");
        br.WriteEndAttributeUnchecked();
        br.StartElementContentUnchecked();
        // indipendentInd always carries the fixed value "false"; no input affects it.
        br.WriteStartElementUnchecked("p", "indipendentInd", "urn:hl7-org:v3epre");
        br.WriteStartAttributeUnchecked("value");
        br.WriteStringUnchecked("false");
        br.WriteEndAttributeUnchecked();
        // Starting content and ending the element immediately afterwards makes indipendentInd, and
        // quantity below, empty elements that carry only a value attribute.
        br.StartElementContentUnchecked();
        br.WriteEndElementUnchecked("p", "indipendentInd", "urn:hl7-org:v3epre");
        br.WriteStartElementUnchecked("p", "quantity", "urn:hl7-org:v3epre");
        br.WriteStartAttributeUnchecked("value");
        // The quantity value is numero_sedute copied as text with no conversion, so the attribute
        // holds exactly the string that passed the guard above.
        br.WriteStringUnchecked(numero_sedute.Value);
        br.WriteEndAttributeUnchecked();
        br.StartElementContentUnchecked();
        br.WriteEndElementUnchecked("p", "quantity", "urn:hl7-org:v3epre");
        // Closes supply with the unchecked form, then closes entryRelationship with the checked
        // WriteEndElement that pairs with the checked start of this block.
        br.WriteEndElementUnchecked("p", "supply", "urn:hl7-org:v3epre");
        br.WriteEndElement();
        }
        // Diagnosis block: only the description is tested. When DescrizioneDiagnosi has text but
        // CodDiagnosi is empty, a code element with an empty code attribute is still written.
        if (!string.Equals(DescrizioneDiagnosi.Value, "")) {
        br.WriteStartElement("p", "entryRelationship", "urn:hl7-org:v3epre");
        br.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        br.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        // RSON marks the nested observation as the reason for the enclosing entry, in HL7 v3
        // act-relationship terms.
        br.WriteStartAttributeUnchecked("typeCode");
        br.WriteStringUnchecked("RSON");
        br.WriteEndAttributeUnchecked();
        br.StartElementContentUnchecked();
        // The observation is written with classCode OBS in EVN (event) mood; the diagnosis code is
        // its only child.
        br.WriteStartElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
        br.WriteStartAttributeUnchecked("classCode");
        br.WriteStringUnchecked("OBS");
        br.WriteEndAttributeUnchecked();
        br.WriteStartAttributeUnchecked("moodCode");
        br.WriteStringUnchecked("EVN");
        br.WriteEndAttributeUnchecked();
        br.StartElementContentUnchecked();
        br.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
        // The coding system is fixed by this literal and by the codeSystemName "ICD-9CM" beside
        // it; only the code and displayName attributes come from input.
        br.WriteStartAttributeUnchecked("codeSystem");
        br.WriteStringUnchecked("2.16.840.1.113883.6.103");
        br.WriteEndAttributeUnchecked();
        br.WriteStartAttributeUnchecked("codeSystemName");
        br.WriteStringUnchecked("ICD-9CM");
        br.WriteEndAttributeUnchecked();
        br.WriteStartAttributeUnchecked("code");
        // CodDiagnosi supplies the code and DescrizioneDiagnosi the displayName, both written as
        // they are with no lookup or trimming.
        br.WriteStringUnchecked(CodDiagnosi.Value);
        br.WriteEndAttributeUnchecked();
        br.WriteStartAttributeUnchecked("displayName");
        br.WriteStringUnchecked(DescrizioneDiagnosi.Value);
        br.WriteEndAttributeUnchecked();
        br.StartElementContentUnchecked();
        br.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
        // Closes code, observation and finally entryRelationship. The last close uses the checked
        // form that pairs with the block's checked start.
        br.WriteEndElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
        br.WriteEndElement();
        }
        // Access-type block: it has the same shape as the diagnosis block and is keyed on
        // DescrizioneTipoAccesso alone. CodTipoAccesso becomes the code whatever it contains,
        // including an empty string.
        if (!string.Equals(DescrizioneTipoAccesso.Value, "")) {
        br.WriteStartElement("p", "entryRelationship", "urn:hl7-org:v3epre");
        br.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        br.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        br.WriteStartAttributeUnchecked("typeCode");
        // REFR links the nested encounter to the entry as a reference rather than as a component
        // or a reason.
        br.WriteStringUnchecked("REFR");
        br.WriteEndAttributeUnchecked();
        br.StartElementContentUnchecked();
        // The encounter has classCode ENC and moodCode INT (intent).
        br.WriteStartElementUnchecked("p", "encounter", "urn:hl7-org:v3epre");
        br.WriteStartAttributeUnchecked("classCode");
        br.WriteStringUnchecked("ENC");
        br.WriteEndAttributeUnchecked();
        br.WriteStartAttributeUnchecked("moodCode");
        br.WriteStringUnchecked("INT");
        br.WriteEndAttributeUnchecked();
        br.StartElementContentUnchecked();
        br.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
        // This code has a fixed codeSystem literal and, unlike the diagnosis code, no
        // codeSystemName attribute.
        br.WriteStartAttributeUnchecked("codeSystem");
        br.WriteStringUnchecked("2.16.840.1.113883.2.9.6.3.1.4");
        br.WriteEndAttributeUnchecked();
        br.WriteStartAttributeUnchecked("code");
        br.WriteStringUnchecked(CodTipoAccesso.Value);
        br.WriteEndAttributeUnchecked();
        br.WriteStartAttributeUnchecked("displayName");
        br.WriteStringUnchecked(DescrizioneTipoAccesso.Value);
        br.WriteEndAttributeUnchecked();
        br.StartElementContentUnchecked();
        br.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
        br.WriteEndElementUnchecked("p", "encounter", "urn:hl7-org:v3epre");
        // The checked close matches the checked WriteStartElement that opened this
        // entryRelationship.
        br.WriteEndElement();
        }
        // Prescribability block: it opens only when prescrivibilita_nota has text. Erogabilita,
        // appropriatezza and patologia each add their own optional part inside the procedure
        // independently, so the block has 2×2×2 = 8 possible shapes, from a bare code up to code
        // with originalText, then text, then precondition.
        if (!string.Equals(prescrivibilita_nota.Value, "")) {
        br.WriteStartElement("p", "entryRelationship", "urn:hl7-org:v3epre");
        br.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        br.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        br.WriteStartAttributeUnchecked("typeCode");
        br.WriteStringUnchecked("REFR");
        br.WriteEndAttributeUnchecked();
        br.StartElementContentUnchecked();
        // The procedure element is given classCode OBS and moodCode EVN, the same pair used for
        // the diagnosis observation.
        br.WriteStartElementUnchecked("p", "procedure", "urn:hl7-org:v3epre");
        br.WriteStartAttributeUnchecked("classCode");
        br.WriteStringUnchecked("OBS");
        br.WriteEndAttributeUnchecked();
        br.WriteStartAttributeUnchecked("moodCode");
        br.WriteStringUnchecked("EVN");
        br.WriteEndAttributeUnchecked();
        // code is opened with the checked WriteStartElement, with no StartElementContentUnchecked
        // for procedure before it. The output therefore moves procedure from its attributes into
        // content itself. code's own content is started only when originalText follows.
        br.WriteStartElement("p", "code", "urn:hl7-org:v3epre");
        // The note text itself becomes the code attribute; this code has no codeSystem attribute.
        br.WriteStartAttributeUnchecked("code");
        br.WriteStringUnchecked(prescrivibilita_nota.Value);
        br.WriteEndAttributeUnchecked();
        // When prescrivibilita_erogabilita is empty, code keeps only its code attribute and is
        // closed below with no content.
        if (!string.Equals(prescrivibilita_erogabilita.Value, "")) {
        // Content has to be started here, inside the branch, because originalText is the only
        // child code can get. If content were started unconditionally, the empty case would
        // produce an open-then-closed element instead of one closed straight from its attributes.
        br.StartElementContentUnchecked();
        br.WriteStartElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
        br.StartElementContentUnchecked();
        br.WriteStringUnchecked(prescrivibilita_erogabilita.Value);
        br.WriteEndElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
        }
        // The checked WriteEndElement closes code in either branch: after originalText when
        // content was started, or directly from the attribute state when it was not.
        br.WriteEndElement();
        // text and precondition follow code as siblings inside procedure. They can be written
        // unchecked because procedure's content was already started when code was opened.
        if (!string.Equals(prescrivibilita_appropriatezza.Value, "")) {
        br.WriteStartElementUnchecked("p", "text", "urn:hl7-org:v3epre");
        br.StartElementContentUnchecked();
        br.WriteStringUnchecked(prescrivibilita_appropriatezza.Value);
        br.WriteEndElementUnchecked("p", "text", "urn:hl7-org:v3epre");
        }
        // A non-empty prescrivibilita_patologia becomes three nested elements, precondition,
        // criterion and text, each opened and closed here. For example, patologia "P" with the
        // other two values empty yields a procedure holding code and then
        // precondition/criterion/text with "P".
        if (!string.Equals(prescrivibilita_patologia.Value, "")) {
        br.WriteStartElementUnchecked("p", "precondition", "urn:hl7-org:v3epre");
        br.StartElementContentUnchecked();
        br.WriteStartElementUnchecked("p", "criterion", "urn:hl7-org:v3epre");
        br.StartElementContentUnchecked();
        br.WriteStartElementUnchecked("p", "text", "urn:hl7-org:v3epre");
        br.StartElementContentUnchecked();
        br.WriteStringUnchecked(prescrivibilita_patologia.Value);
        br.WriteEndElementUnchecked("p", "text", "urn:hl7-org:v3epre");
        br.WriteEndElementUnchecked("p", "criterion", "urn:hl7-org:v3epre");
        br.WriteEndElementUnchecked("p", "precondition", "urn:hl7-org:v3epre");
        }
        // Closes procedure unchecked, then entryRelationship with the checked end that pairs with
        // its checked start. Dropping either close would leave the caller's following output
        // nested inside this block.
        br.WriteEndElementUnchecked("p", "procedure", "urn:hl7-org:v3epre");
        br.WriteEndElement();
        }
    }
}
