/*
 * Two entry points of the partial static class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA each take an
 * XmlQueryRuntime and a long list of XPathNavigator values and forward them in one call:
 * __rootTemplate to __Global, and __rootTemplate_prestazioni to __Global_prestazioni. Neither
 * method reads, tests or changes any navigator, so all real work and any decisions on the values
 * happen in the callee. The only state the two share with the callee is the runtime object, which
 * is passed on whole along with everything else. The two paths differ only in classCode, which the
 * second one carries right after CONTESTO in both its signature and its call. All arguments are
 * positional and have the same type, so a signature and its forwarding call must always be edited
 * together.
 */
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA
{
    /// <summary>
    /// Apart from runtime, every parameter is an XPathNavigator, and none is checked here. A null
    /// or empty navigator reaches __Global exactly as received, so what happens with a missing
    /// value depends entirely on that routine. The order of this list matters to any caller,
    /// because the values are bound by position. From codesystem_esenzione to assistito_asl, this
    /// order is the exact reverse of the order used in the call below. Keep that in mind before
    /// inserting or moving a parameter.
    /// </summary>
    private static void __rootTemplate(
          XmlQueryRuntime runtime
        , XPathNavigator CONTESTO
        , XPathNavigator codeSystemVersion_catalogo_locale_prestazioni
        , XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni
        , XPathNavigator codesystem_esenzione
        , XPathNavigator codice_esenzione
        , XPathNavigator codice_nazionale_esenzione
        , XPathNavigator codice_regionale_esenzione
        , XPathNavigator otto_per_regione
        , XPathNavigator descrizione_mw_esenzione
        , XPathNavigator codice_mw_esenzione
        , XPathNavigator riquadro_numero_esenzione
        , XPathNavigator barcode
        , XPathNavigator assistito_regione
        , XPathNavigator piano_AIFA
        , XPathNavigator is_trasporto
        , XPathNavigator tipo_di_prescrizione
        , XPathNavigator CodDiagnosi
        , XPathNavigator DescrizioneDiagnosi
        , XPathNavigator oscurata
        , XPathNavigator motivo
        , XPathNavigator motivo_senza_posologia
        , XPathNavigator posologia_concatenata
        , XPathNavigator sintesi
        , XPathNavigator tipo_impegnativa
        , XPathNavigator titolare_codice_fiscale
        , XPathNavigator code_specializzazione_displayname
        , XPathNavigator code_specializzazione
        , XPathNavigator referring_doctor_contratto
        , XPathNavigator medico_codice_fiscale
        , XPathNavigator medico_codice_regionale_mmg
        , XPathNavigator offset_rispetto_ora_di_greenwich
        , XPathNavigator ora_compilazione
        , XPathNavigator data_compilazione
        , XPathNavigator confidentiality_code
        , XPathNavigator urgenza_della_prestazione_translation_descrizione
        , XPathNavigator urgenza_della_prestazione_translation_codice
        , XPathNavigator urgenza_della_prestazione_descrizione
        , XPathNavigator urgenza_della_prestazione_codice
        , XPathNavigator tipologia_della_ricetta_amb_dom
        , XPathNavigator tipologia_della_ricetta_descrizione
        , XPathNavigator tipologia_della_ricetta_codice
        , XPathNavigator tipologia_della_prescrizione_descrizione
        , XPathNavigator tipologia_della_prescrizione_codice
        , XPathNavigator OID_HL7_IT_codeSystem_note_AIFA
        , XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale
        , XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale
        , XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili
        , XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili
        , XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto
        , XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto
        , XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero
        , XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero
        , XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative
        , XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative
        , XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche
        , XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche
        , XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche
        , XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali
        , XPathNavigator OID_HL7_IT_codice_regionale_mmg
        , XPathNavigator OID_HL7_IT_codice_fiscale
        , XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni
        , XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni
        , XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni
        , XPathNavigator codice_LOINC_relativo_a_section_Esenzioni
        , XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto
        , XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto
        , XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili
        , XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili
        , XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa
        , XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa
        , XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero
        , XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero
        , XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica
        , XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica
        , XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica
        , XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica
        , XPathNavigator catalogo_accertamenti_versione
        , XPathNavigator catalogo_accertamenti_nome
        , XPathNavigator descrizione_generatore_identificativo_impegnativa
        , XPathNavigator id_univoco_delle_revisioni
        , XPathNavigator id_univoco_del_documento
        , XPathNavigator nome_regione
        , XPathNavigator codice_asl_di_convenzione
        , XPathNavigator codice_regione_di_convenzione
        , XPathNavigator assistito_provincia
        , XPathNavigator assistito_asl
    )
    {
      // Reads the runtime's current XmlQueryOutput writer into a local at entry. This method
      // writes nothing through that local, and the call below passes runtime rather than __output.
      // Any output the callee produces therefore goes through its own access to the runtime.
      // Reordering this line relative to the call does not change which runtime the callee sees.
      XmlQueryOutput __output = runtime.Output;
      // The first three arguments, runtime, CONTESTO and
      // codeSystemVersion_catalogo_locale_prestazioni, follow this method's parameter order, and
      // OID_HL7_IT_codeSystem_catalogo_locale_prestazioni keeps its place too. Everything after
      // that is passed in reverse order. For example, assistito_asl, the last parameter above,
      // becomes the fifth argument, and codesystem_esenzione, declared fourth, goes last. Each
      // LOINC pair flips as well: the signature lists the description before the code, while this
      // call passes the code first. Since every argument is an XPathNavigator, the compiler cannot
      // detect two swapped values, and a swap would silently move data into the wrong slot.
      __Global(runtime, CONTESTO, codeSystemVersion_catalogo_locale_prestazioni, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, assistito_asl, assistito_provincia, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, posologia_concatenata, motivo_senza_posologia, motivo, oscurata, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione, is_trasporto, piano_AIFA, assistito_regione, barcode, riquadro_numero_esenzione, codice_mw_esenzione, descrizione_mw_esenzione, otto_per_regione, codice_regionale_esenzione, codice_nazionale_esenzione, codice_esenzione, codesystem_esenzione);
    }

    /// <summary>
    /// Same pass-through as __rootTemplate, with one extra XPathNavigator, classCode, inserted
    /// directly after CONTESTO. Every other parameter keeps the same name and relative order as in
    /// __rootTemplate. Because of that, a parameter added to one method usually needs the same
    /// change in the other, in both the signature and the forwarding call. As above, no value is
    /// validated here, so null or empty navigators are handed on unchanged to __Global_prestazioni.
    /// </summary>
    private static void __rootTemplate_prestazioni(
          XmlQueryRuntime runtime
        , XPathNavigator CONTESTO
        , XPathNavigator classCode
        , XPathNavigator codeSystemVersion_catalogo_locale_prestazioni
        , XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni
        , XPathNavigator codesystem_esenzione
        , XPathNavigator codice_esenzione
        , XPathNavigator codice_nazionale_esenzione
        , XPathNavigator codice_regionale_esenzione
        , XPathNavigator otto_per_regione
        , XPathNavigator descrizione_mw_esenzione
        , XPathNavigator codice_mw_esenzione
        , XPathNavigator riquadro_numero_esenzione
        , XPathNavigator barcode
        , XPathNavigator assistito_regione
        , XPathNavigator piano_AIFA
        , XPathNavigator is_trasporto
        , XPathNavigator tipo_di_prescrizione
        , XPathNavigator CodDiagnosi
        , XPathNavigator DescrizioneDiagnosi
        , XPathNavigator oscurata
        , XPathNavigator motivo
        , XPathNavigator motivo_senza_posologia
        , XPathNavigator posologia_concatenata
        , XPathNavigator sintesi
        , XPathNavigator tipo_impegnativa
        , XPathNavigator titolare_codice_fiscale
        , XPathNavigator code_specializzazione_displayname
        , XPathNavigator code_specializzazione
        , XPathNavigator referring_doctor_contratto
        , XPathNavigator medico_codice_fiscale
        , XPathNavigator medico_codice_regionale_mmg
        , XPathNavigator offset_rispetto_ora_di_greenwich
        , XPathNavigator ora_compilazione
        , XPathNavigator data_compilazione
        , XPathNavigator confidentiality_code
        , XPathNavigator urgenza_della_prestazione_translation_descrizione
        , XPathNavigator urgenza_della_prestazione_translation_codice
        , XPathNavigator urgenza_della_prestazione_descrizione
        , XPathNavigator urgenza_della_prestazione_codice
        , XPathNavigator tipologia_della_ricetta_amb_dom
        , XPathNavigator tipologia_della_ricetta_descrizione
        , XPathNavigator tipologia_della_ricetta_codice
        , XPathNavigator tipologia_della_prescrizione_descrizione
        , XPathNavigator tipologia_della_prescrizione_codice
        , XPathNavigator OID_HL7_IT_codeSystem_note_AIFA
        , XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale
        , XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale
        , XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili
        , XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili
        , XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto
        , XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto
        , XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero
        , XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero
        , XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative
        , XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative
        , XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche
        , XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche
        , XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche
        , XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali
        , XPathNavigator OID_HL7_IT_codice_regionale_mmg
        , XPathNavigator OID_HL7_IT_codice_fiscale
        , XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni
        , XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni
        , XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni
        , XPathNavigator codice_LOINC_relativo_a_section_Esenzioni
        , XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto
        , XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto
        , XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili
        , XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili
        , XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa
        , XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa
        , XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero
        , XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero
        , XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica
        , XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica
        , XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica
        , XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica
        , XPathNavigator catalogo_accertamenti_versione
        , XPathNavigator catalogo_accertamenti_nome
        , XPathNavigator descrizione_generatore_identificativo_impegnativa
        , XPathNavigator id_univoco_delle_revisioni
        , XPathNavigator id_univoco_del_documento
        , XPathNavigator nome_regione
        , XPathNavigator codice_asl_di_convenzione
        , XPathNavigator codice_regione_di_convenzione
        , XPathNavigator assistito_provincia
        , XPathNavigator assistito_asl
    )
    {
      // As in __rootTemplate, this only captures the runtime's current output writer in a local.
      // The call below hands runtime itself to __Global_prestazioni, so output is produced there
      // and not through this variable.
      XmlQueryOutput __output = runtime.Output;
      // classCode sits third in this argument list, just as it sits right after CONTESTO in the
      // signature. Apart from that one addition, the argument order mirrors the call in
      // __rootTemplate: the first four navigators keep their order, and from assistito_asl onward
      // the rest are reversed. assistito_asl is therefore the sixth argument counting runtime, and
      // codesystem_esenzione is the last. An insertion that shifts positions here without the same
      // shift in __Global_prestazioni would pair each later value with the wrong parameter.
      __Global_prestazioni(runtime, CONTESTO, classCode, codeSystemVersion_catalogo_locale_prestazioni, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, assistito_asl, assistito_provincia, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, posologia_concatenata, motivo_senza_posologia, motivo, oscurata, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione, is_trasporto, piano_AIFA, assistito_regione, barcode, riquadro_numero_esenzione, codice_mw_esenzione, descrizione_mw_esenzione, otto_per_regione, codice_regionale_esenzione, codice_nazionale_esenzione, codice_esenzione, codesystem_esenzione);
    }
}
