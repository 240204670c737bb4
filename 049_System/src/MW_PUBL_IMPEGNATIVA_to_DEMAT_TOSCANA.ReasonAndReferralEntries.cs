/*
 * Writes up to two HL7 entryRelationship elements into the running XSLT query output: a reason
 * entry that wraps a diagnosis observation coded in ICD-9CM, and a referral entry that wraps an
 * intended encounter for the access type. WriteEntryRelationships takes the full navigator set and
 * forwards every argument to WriteReasonAndReferralEntries, which does the writing. Its output
 * depends only on the diagnosis code and description and on the access-type code and description.
 * Each entry is guarded by its own description being non-empty, so the result is zero, one or two
 * entries, with the diagnosis entry always first. Both methods append to runtime.Output at
 * whatever position the caller has reached.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA
{
    /// <summary>
    /// Entry point for this output step. It passes its navigators through unchanged and writes
    /// nothing itself, so any entries that appear come from WriteReasonAndReferralEntries.
    /// </summary>
    private static void WriteEntryRelationships(XmlQueryRuntime runtime, XPathNavigator DescrizioneTipoAccesso, XPathNavigator CodTipoAccesso, XPathNavigator codice_icd9_cm, XPathNavigator codice_icd9_cm_problema_mw, XPathNavigator io_id_problema, XPathNavigator numero_sedute, XPathNavigator prescrizioni_quantita, XPathNavigator io_id_prescrizione_accertamento, XPathNavigator prescrivibilita_patologia, XPathNavigator prescrivibilita_erogabilita, XPathNavigator prescrivibilita_appropriatezza, XPathNavigator prescrivibilita_nota, XPathNavigator nota_locale_prestazione, XPathNavigator descrizione_locale_prestazione, XPathNavigator codice_locale_prestazione, XPathNavigator codice_mw_prestazione, XPathNavigator id_item_prescrizione_2, XPathNavigator n_prescrizione_2, XPathNavigator codesystem_esenzione, XPathNavigator codice_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator otto_per_regione, XPathNavigator descrizione_mw_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator riquadro_numero_esenzione, XPathNavigator barcode, XPathNavigator assistito_regione, XPathNavigator piano_AIFA, XPathNavigator is_trasporto, XPathNavigator tipo_di_prescrizione, XPathNavigator CodDiagnosi, XPathNavigator DescrizioneDiagnosi, XPathNavigator oscurata, XPathNavigator motivo, XPathNavigator motivo_senza_posologia, XPathNavigator posologia_concatenata, XPathNavigator sintesi, XPathNavigator tipo_impegnativa, XPathNavigator titolare_codice_fiscale, XPathNavigator code_specializzazione_displayname, XPathNavigator code_specializzazione, XPathNavigator referring_doctor_contratto, XPathNavigator medico_codice_fiscale, XPathNavigator medico_codice_regionale_mmg, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator catalogo_accertamenti_versione, XPathNavigator catalogo_accertamenti_nome, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento, XPathNavigator nome_regione, XPathNavigator codice_asl_di_convenzione, XPathNavigator codice_regione_di_convenzione, XPathNavigator assistito_provincia, XPathNavigator assistito_asl)
    {
        XmlQueryOutput writer = runtime.Output;
        // Arguments are matched by position, and the callee lists its parameters in a different
        // order from this method. Every parameter is an XPathNavigator, so swapping two arguments
        // still compiles and silently sends the wrong value. When adding or moving a parameter,
        // update both signatures and this call together, checking each name against the callee's
        // list.
        WriteReasonAndReferralEntries(runtime, DescrizioneTipoAccesso, CodTipoAccesso, codice_icd9_cm, codice_icd9_cm_problema_mw, io_id_problema, numero_sedute, prescrizioni_quantita, io_id_prescrizione_accertamento, prescrivibilita_patologia, prescrivibilita_erogabilita, prescrivibilita_appropriatezza, prescrivibilita_nota, nota_locale_prestazione, descrizione_locale_prestazione, codice_locale_prestazione, codice_mw_prestazione, id_item_prescrizione_2, n_prescrizione_2, assistito_asl, assistito_provincia, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, posologia_concatenata, motivo_senza_posologia, motivo, oscurata, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione, is_trasporto, piano_AIFA, assistito_regione, barcode, riquadro_numero_esenzione, codice_mw_esenzione, descrizione_mw_esenzione, otto_per_regione, codice_regionale_esenzione, codice_nazionale_esenzione, codice_esenzione, codesystem_esenzione);
    }

    /// <summary>
    /// Emits the reason entry, then the referral entry, as sibling elements at the writer's current
    /// position. Each block opens its outer element with the checked WriteStartElement, adds
    /// namespace declarations and attributes, and starts content. It then nests one act element and
    /// one empty code element, and closes all three in reverse order. The two blocks share no
    /// state, so either can be changed or removed without affecting the other.
    /// </summary>
    private static void WriteReasonAndReferralEntries(XmlQueryRuntime runtime, XPathNavigator DescrizioneTipoAccesso, XPathNavigator CodTipoAccesso, XPathNavigator codice_icd9_cm, XPathNavigator codice_icd9_cm_problema_mw, XPathNavigator io_id_problema, XPathNavigator numero_sedute, XPathNavigator prescrizioni_quantita, XPathNavigator io_id_prescrizione_accertamento, XPathNavigator prescrivibilita_patologia, XPathNavigator prescrivibilita_erogabilita, XPathNavigator prescrivibilita_appropriatezza, XPathNavigator prescrivibilita_nota, XPathNavigator nota_locale_prestazione, XPathNavigator descrizione_locale_prestazione, XPathNavigator codice_locale_prestazione, XPathNavigator codice_mw_prestazione, XPathNavigator id_item_prescrizione_2, XPathNavigator n_prescrizione_2, XPathNavigator assistito_asl, XPathNavigator assistito_provincia, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator posologia_concatenata, XPathNavigator motivo_senza_posologia, XPathNavigator motivo, XPathNavigator oscurata, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione, XPathNavigator is_trasporto, XPathNavigator piano_AIFA, XPathNavigator assistito_regione, XPathNavigator barcode, XPathNavigator riquadro_numero_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator descrizione_mw_esenzione, XPathNavigator otto_per_regione, XPathNavigator codice_regionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_esenzione, XPathNavigator codesystem_esenzione)
    {
        // This is the same XmlQueryOutput the caller writes into, so the elements below become
        // children of whatever element the caller currently has open.
        XmlQueryOutput writer = runtime.Output;
        // The only test is the description text. For example, if DescrizioneDiagnosi is "" the
        // whole reason entry is skipped, even when CodDiagnosi has a value. If the description is
        // "Bronchitis" and the code is empty, the entry is still written, with code="".
        if (!string.Equals(DescrizioneDiagnosi.Value, ""))
        {
            // The checked WriteStartElement opens the outer element with prefix p in the namespace
            // given here. The parameterless WriteEndElement at the end of this block closes it, so
            // the two calls must stay paired.
            writer.WriteStartElement("p", "entryRelationship", "urn:hl7-org:v3epre");
            // Namespace declarations belong to this element and must be written before
            // StartElementContentUnchecked. They bring urn:hl7-org:v3 into scope as the default
            // namespace and the standard xsi prefix into scope for the descendants. The elements
            // themselves are written in the p-prefixed namespace, not in this default one.
            writer.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
            writer.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // typeCode uses the HL7 v3 relationship code RSON, which marks the nested observation
            // as a reason. The referral block below uses REFR in the same place.
            writer.WriteStartAttributeUnchecked("typeCode");
            writer.WriteStringUnchecked("RSON");
            writer.WriteEndAttributeUnchecked();
            // Ends the attribute section of entryRelationship. From here on only child content is
            // valid, so any further attribute on this element has to be written above this call.
            writer.StartElementContentUnchecked();
            // The observation uses classCode OBS and moodCode EVN, the HL7 pair for an observation
            // that has taken place. Both attributes have to be written before its own
            // StartElementContentUnchecked.
            writer.WriteStartElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
            writer.WriteStartAttributeUnchecked("classCode");
            writer.WriteStringUnchecked("OBS");
            writer.WriteEndAttributeUnchecked();
            writer.WriteStartAttributeUnchecked("moodCode");
            writer.WriteStringUnchecked("EVN");
            writer.WriteEndAttributeUnchecked();
            writer.StartElementContentUnchecked();
            // The coded diagnosis goes on a single element with four attributes. The codeSystem
            // identifier is a fixed string paired with codeSystemName ICD-9CM, and the code and
            // displayName come from the two diagnosis navigators.
            writer.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
            writer.WriteStartAttributeUnchecked("codeSystem");
            writer.WriteStringUnchecked("2.16.840.1.113883.6.103");
            writer.WriteEndAttributeUnchecked();
            writer.WriteStartAttributeUnchecked("codeSystemName");
            writer.WriteStringUnchecked("ICD-9CM");
            writer.WriteEndAttributeUnchecked();
            writer.WriteStartAttributeUnchecked("code");
            // CodDiagnosi is written as it is, with no check of its own. Whatever text the
            // navigator holds, empty included, becomes the code attribute.
            writer.WriteStringUnchecked(CodDiagnosi.Value);
            writer.WriteEndAttributeUnchecked();
            writer.WriteStartAttributeUnchecked("displayName");
            // displayName repeats the description that the guard above has already checked to be
            // non-empty.
            writer.WriteStringUnchecked(DescrizioneDiagnosi.Value);
            writer.WriteEndAttributeUnchecked();
            // Content is started and then closed straight away with nothing written in between, so
            // code comes out as an element that carries only attributes.
            writer.StartElementContentUnchecked();
            // Closing must run in reverse order of opening: code, then observation, then
            // entryRelationship. The unchecked calls name the element they close, and a mismatch
            // would produce malformed output.
            writer.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
            writer.WriteEndElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
            // Closes the entryRelationship opened by the checked WriteStartElement. After this the
            // writer is back at the caller's level, ready for the next sibling.
            writer.WriteEndElement();
        }
        // This guard is independent of the diagnosis check, so a referral entry can appear with or
        // without a reason entry. When both are written, the reason entry comes first. An empty
        // DescrizioneTipoAccesso suppresses the block even if CodTipoAccesso holds a value.
        if (!string.Equals(DescrizioneTipoAccesso.Value, ""))
        {
            // Same outer envelope as the reason entry, with the same prefix, namespace and
            // declarations. Only the typeCode differs.
            writer.WriteStartElement("p", "entryRelationship", "urn:hl7-org:v3epre");
            writer.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
            writer.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // REFR is the HL7 v3 refers-to relationship code. It links the enclosing act to the
            // encounter nested below.
            writer.WriteStartAttributeUnchecked("typeCode");
            writer.WriteStringUnchecked("REFR");
            writer.WriteEndAttributeUnchecked();
            writer.StartElementContentUnchecked();
            // The encounter uses classCode ENC with moodCode INT, which in HL7 marks an encounter
            // that is intended rather than one that has happened. This contrasts with the EVN mood
            // used for the diagnosis observation.
            writer.WriteStartElementUnchecked("p", "encounter", "urn:hl7-org:v3epre");
            writer.WriteStartAttributeUnchecked("classCode");
            writer.WriteStringUnchecked("ENC");
            writer.WriteEndAttributeUnchecked();
            writer.WriteStartAttributeUnchecked("moodCode");
            writer.WriteStringUnchecked("INT");
            writer.WriteEndAttributeUnchecked();
            writer.StartElementContentUnchecked();
            // Unlike the diagnosis code, this element carries a fixed codeSystem identifier but no
            // codeSystemName. Only the code and displayName attributes vary.
            writer.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
            writer.WriteStartAttributeUnchecked("codeSystem");
            writer.WriteStringUnchecked("2.16.840.1.113883.2.9.6.3.1.4");
            writer.WriteEndAttributeUnchecked();
            writer.WriteStartAttributeUnchecked("code");
            // CodTipoAccesso is copied without a check, so an empty access-type code still yields
            // a code attribute with an empty value whenever the description is present.
            writer.WriteStringUnchecked(CodTipoAccesso.Value);
            writer.WriteEndAttributeUnchecked();
            writer.WriteStartAttributeUnchecked("displayName");
            writer.WriteStringUnchecked(DescrizioneTipoAccesso.Value);
            writer.WriteEndAttributeUnchecked();
            // As with the diagnosis code, content starts and ends immediately, leaving an
            // attribute-only code element.
            writer.StartElementContentUnchecked();
            writer.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
            // Closes encounter after code, the reverse of the opening order, before the outer
            // element is closed.
            writer.WriteEndElementUnchecked("p", "encounter", "urn:hl7-org:v3epre");
            // Closes the referral entryRelationship, which returns the writer to the caller's
            // element with both entries, if any were written, as its children.
            writer.WriteEndElement();
        }
    }
}
