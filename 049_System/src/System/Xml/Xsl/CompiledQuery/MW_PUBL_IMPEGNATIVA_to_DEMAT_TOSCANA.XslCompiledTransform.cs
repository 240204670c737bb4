  /*
   * Two private static methods of the partial class each take an XmlQueryRuntime, a context
   * navigator t_2_i and a long list of XPathNavigator values, and pass all of them to another
   * method: al calls an, and am calls aq. Neither method reads, tests or changes any argument, so
   * data moves only through the parameter lists. Control enters, makes one call and returns when
   * the callee returns. There are no fields or shared state here; the two methods are linked only
   * by declaring the same parameter list in the same order. Each call passes the navigators after
   * runtime and t_2_i in the reverse of their declared order.
   */
  using System.Data.SqlTypes;
  using System.Xml;
  using System.Xml.Schema;
  using System.Xml.XPath;
  using System.Xml.Xsl;
  using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {
    /// <summary>
    /// al only forwards: it passes runtime, the context node t_2_i and every var_ navigator to an,
    /// and returns nothing of its own. No argument is checked for null or emptiness here, so a null
    /// or empty navigator reaches an as it is. There is no try or catch, so any exception thrown
    /// inside an passes straight through al to its caller. The names suggest data about a
    /// prescription, its exemption, the prescriber and code systems, but al uses none of them
    /// itself.
    /// </summary>
    private static void al(XmlQueryRuntime runtime
    , XPathNavigator t_2_i
    , XPathNavigator var_AndataRitornoDescrizione
    , XPathNavigator var_AndataRitornoCodice
    , XPathNavigator var_AndataRitornoMW
    , XPathNavigator var_codice_icd9_cm
    , XPathNavigator var_codice_icd9_cm_problema_mw
    , XPathNavigator var_io_id_problema
    , XPathNavigator var_codice_locale_prestazione
    , XPathNavigator var_id_item_prescrizione_2
    , XPathNavigator var_n_prescrizione_2
    , XPathNavigator var_classCode
    , XPathNavigator var_codeSystemVersion_catalogo_locale_prestazioni
    , XPathNavigator var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni
    , XPathNavigator var_assistito_asl
    , XPathNavigator var_assistito_provincia
    , XPathNavigator var_codice_regione_di_convenzione
    , XPathNavigator var_codice_asl_di_convenzione
    , XPathNavigator var_nome_regione
    , XPathNavigator var_id_univoco_del_documento
    , XPathNavigator var_id_univoco_delle_revisioni
    , XPathNavigator var_descrizione_generatore_identificativo_impegnativa
    , XPathNavigator var_catalogo_accertamenti_nome
    , XPathNavigator var_catalogo_accertamenti_versione
    , XPathNavigator var_codice_LOINC_relativo_alla_prescrizione_farmaceutica
    , XPathNavigator var_descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica
    , XPathNavigator var_codice_LOINC_relativo_alla_prescrizione_specialistica
    , XPathNavigator var_descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica
    , XPathNavigator var_codice_LOINC_relativo_alla_prescrizione_di_ricovero
    , XPathNavigator var_descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero
    , XPathNavigator var_codice_LOINC_relativo_alla_prescrizione_riabilitativa
    , XPathNavigator var_descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa
    , XPathNavigator var_codice_LOINC_relativo_a_presidi_e_ausili
    , XPathNavigator var_descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili
    , XPathNavigator var_codice_LOINC_relativo_a_richiesta_trasporto
    , XPathNavigator var_descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto
    , XPathNavigator var_codice_LOINC_relativo_a_section_Esenzioni
    , XPathNavigator var_descrizione_del_codice_LOINC_relativo_a_section_Esenzioni
    , XPathNavigator var_codice_LOINC_relativo_a_section_Prescrizioni
    , XPathNavigator var_descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni
    , XPathNavigator var_OID_HL7_IT_codice_fiscale
    , XPathNavigator var_OID_HL7_IT_codice_regionale_mmg
    , XPathNavigator var_OID_HL7_IT_codeSystem_esenzioni_regionali
    , XPathNavigator var_OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche
    , XPathNavigator var_codeSystemVersion_catalogo_prestazioni_specialistiche
    , XPathNavigator var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche
    , XPathNavigator var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative
    , XPathNavigator var_codeSystemVersion_catalogo_locale_prestazioni_riabilitative
    , XPathNavigator var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero
    , XPathNavigator var_codeSystemVersion_catalogo_locale_prestazioni_di_ricovero
    , XPathNavigator var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto
    , XPathNavigator var_codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto
    , XPathNavigator var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili
    , XPathNavigator var_codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili
    , XPathNavigator var_OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale
    , XPathNavigator var_identificativo_organizzazione_incaricata_della_custodia_del_documento_originale
    , XPathNavigator var_OID_HL7_IT_codeSystem_note_AIFA
    , XPathNavigator var_tipologia_della_prescrizione_codice
    , XPathNavigator var_tipologia_della_prescrizione_descrizione
    , XPathNavigator var_tipologia_della_ricetta_codice
    , XPathNavigator var_tipologia_della_ricetta_descrizione
    , XPathNavigator var_tipologia_della_ricetta_amb_dom
    , XPathNavigator var_urgenza_della_prestazione_codice
    , XPathNavigator var_urgenza_della_prestazione_descrizione
    , XPathNavigator var_urgenza_della_prestazione_translation_codice
    , XPathNavigator var_urgenza_della_prestazione_translation_descrizione
    , XPathNavigator var_confidentiality_code
    , XPathNavigator var_data_compilazione
    , XPathNavigator var_ora_compilazione
    , XPathNavigator var_offset_rispetto_ora_di_greenwich
    , XPathNavigator var_medico_codice_regionale_mmg
    , XPathNavigator var_medico_codice_fiscale
    , XPathNavigator var_referring_doctor_contratto
    , XPathNavigator var_code_specializzazione
    , XPathNavigator var_code_specializzazione_displayname
    , XPathNavigator var_titolare_codice_fiscale
    , XPathNavigator var_tipo_impegnativa
    , XPathNavigator var_sintesi
    , XPathNavigator var_posologia_concatenata
    , XPathNavigator var_motivo_senza_posologia
    , XPathNavigator var_motivo
    , XPathNavigator var_oscurata
    , XPathNavigator var_DescrizioneDiagnosi
    , XPathNavigator var_CodDiagnosi
    , XPathNavigator var_tipo_di_prescrizione
    , XPathNavigator var_is_trasporto
    , XPathNavigator var_piano_AIFA
    , XPathNavigator var_assistito_regione
    , XPathNavigator var_barcode
    , XPathNavigator var_riquadro_numero_esenzione
    , XPathNavigator var_codice_mw_esenzione
    , XPathNavigator var_descrizione_mw_esenzione
    , XPathNavigator var_otto_per_regione
    , XPathNavigator var_codice_regionale_esenzione
    , XPathNavigator var_codice_nazionale_esenzione
    , XPathNavigator var_codice_esenzione
    , XPathNavigator var_codesystem_esenzione
    ) {
          // runtime has to be non-null when al is called, because reading Output from a null
          // reference throws NullReferenceException on this line, before an is ever reached. The
          // other parameters have no such requirement in this method, since they are only passed
          // along.
          XmlQueryOutput output = runtime.Output;
          // The var_ arguments are passed in the reverse of their declared order.
          // var_codesystem_esenzione, declared last, is the first argument after t_2_i, and
          // var_AndataRitornoDescrizione, declared first, is the last argument. Every one of these
          // parameters is an XPathNavigator, so if two arguments are swapped the code still
          // compiles and quietly hands one value to the other's parameter, for example an
          // exemption code into the slot meant for its description. To add or remove a value,
          // change al's signature, this argument list and an's signature together, and keep the
          // mirrored order.
          an(runtime,t_2_i,var_codesystem_esenzione,var_codice_esenzione,var_codice_nazionale_esenzione,var_codice_regionale_esenzione,var_otto_per_regione,var_descrizione_mw_esenzione,var_codice_mw_esenzione,var_riquadro_numero_esenzione,var_barcode,var_assistito_regione,var_piano_AIFA,var_is_trasporto,var_tipo_di_prescrizione,var_CodDiagnosi,var_DescrizioneDiagnosi,var_oscurata,var_motivo,var_motivo_senza_posologia,var_posologia_concatenata,var_sintesi,var_tipo_impegnativa,var_titolare_codice_fiscale,var_code_specializzazione_displayname,var_code_specializzazione,var_referring_doctor_contratto,var_medico_codice_fiscale,var_medico_codice_regionale_mmg,var_offset_rispetto_ora_di_greenwich,var_ora_compilazione,var_data_compilazione,var_confidentiality_code,var_urgenza_della_prestazione_translation_descrizione,var_urgenza_della_prestazione_translation_codice,var_urgenza_della_prestazione_descrizione,var_urgenza_della_prestazione_codice,var_tipologia_della_ricetta_amb_dom,var_tipologia_della_ricetta_descrizione,var_tipologia_della_ricetta_codice,var_tipologia_della_prescrizione_descrizione,var_tipologia_della_prescrizione_codice,var_OID_HL7_IT_codeSystem_note_AIFA,var_identificativo_organizzazione_incaricata_della_custodia_del_documento_originale,var_OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale,var_codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili,var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili,var_codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto,var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto,var_codeSystemVersion_catalogo_locale_prestazioni_di_ricovero,var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero,var_codeSystemVersion_catalogo_locale_prestazioni_riabilitative,var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative,var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche,var_codeSystemVersion_catalogo_prestazioni_specialistiche,var_OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche,var_OID_HL7_IT_codeSystem_esenzioni_regionali,var_OID_HL7_IT_codice_regionale_mmg,var_OID_HL7_IT_codice_fiscale,var_descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni,var_codice_LOINC_relativo_a_section_Prescrizioni,var_descrizione_del_codice_LOINC_relativo_a_section_Esenzioni,var_codice_LOINC_relativo_a_section_Esenzioni,var_descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto,var_codice_LOINC_relativo_a_richiesta_trasporto,var_descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili,var_codice_LOINC_relativo_a_presidi_e_ausili,var_descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa,var_codice_LOINC_relativo_alla_prescrizione_riabilitativa,var_descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero,var_codice_LOINC_relativo_alla_prescrizione_di_ricovero,var_descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica,var_codice_LOINC_relativo_alla_prescrizione_specialistica,var_descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica,var_codice_LOINC_relativo_alla_prescrizione_farmaceutica,var_catalogo_accertamenti_versione,var_catalogo_accertamenti_nome,var_descrizione_generatore_identificativo_impegnativa,var_id_univoco_delle_revisioni,var_id_univoco_del_documento,var_nome_regione,var_codice_asl_di_convenzione,var_codice_regione_di_convenzione,var_assistito_provincia,var_assistito_asl,var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni,var_codeSystemVersion_catalogo_locale_prestazioni,var_classCode,var_n_prescrizione_2,var_id_item_prescrizione_2,var_codice_locale_prestazione,var_io_id_problema,var_codice_icd9_cm_problema_mw,var_codice_icd9_cm,var_AndataRitornoMW,var_AndataRitornoCodice,var_AndataRitornoDescrizione);
        }

    /// <summary>
    /// am takes the same parameters in the same order as al, runtime and t_2_i first and then the
    /// same run of var_ navigators, but it forwards to aq instead of an. Because the lists match,
    /// both methods are called the same way. If a parameter is added to one method and not the
    /// other, their argument orders stop matching, and a call written for one could bind values
    /// wrongly when used for the other.
    /// </summary>
    private static void am(XmlQueryRuntime runtime
    , XPathNavigator t_2_i
    , XPathNavigator var_AndataRitornoDescrizione
    , XPathNavigator var_AndataRitornoCodice
    , XPathNavigator var_AndataRitornoMW
    , XPathNavigator var_codice_icd9_cm
    , XPathNavigator var_codice_icd9_cm_problema_mw
    , XPathNavigator var_io_id_problema
    , XPathNavigator var_codice_locale_prestazione
    , XPathNavigator var_id_item_prescrizione_2
    , XPathNavigator var_n_prescrizione_2
    , XPathNavigator var_classCode
    , XPathNavigator var_codeSystemVersion_catalogo_locale_prestazioni
    , XPathNavigator var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni
    , XPathNavigator var_assistito_asl
    , XPathNavigator var_assistito_provincia
    , XPathNavigator var_codice_regione_di_convenzione
    , XPathNavigator var_codice_asl_di_convenzione
    , XPathNavigator var_nome_regione
    , XPathNavigator var_id_univoco_del_documento
    , XPathNavigator var_id_univoco_delle_revisioni
    , XPathNavigator var_descrizione_generatore_identificativo_impegnativa
    , XPathNavigator var_catalogo_accertamenti_nome
    , XPathNavigator var_catalogo_accertamenti_versione
    , XPathNavigator var_codice_LOINC_relativo_alla_prescrizione_farmaceutica
    , XPathNavigator var_descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica
    , XPathNavigator var_codice_LOINC_relativo_alla_prescrizione_specialistica
    , XPathNavigator var_descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica
    , XPathNavigator var_codice_LOINC_relativo_alla_prescrizione_di_ricovero
    , XPathNavigator var_descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero
    , XPathNavigator var_codice_LOINC_relativo_alla_prescrizione_riabilitativa
    , XPathNavigator var_descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa
    , XPathNavigator var_codice_LOINC_relativo_a_presidi_e_ausili
    , XPathNavigator var_descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili
    , XPathNavigator var_codice_LOINC_relativo_a_richiesta_trasporto
    , XPathNavigator var_descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto
    , XPathNavigator var_codice_LOINC_relativo_a_section_Esenzioni
    , XPathNavigator var_descrizione_del_codice_LOINC_relativo_a_section_Esenzioni
    , XPathNavigator var_codice_LOINC_relativo_a_section_Prescrizioni
    , XPathNavigator var_descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni
    , XPathNavigator var_OID_HL7_IT_codice_fiscale
    , XPathNavigator var_OID_HL7_IT_codice_regionale_mmg
    , XPathNavigator var_OID_HL7_IT_codeSystem_esenzioni_regionali
    , XPathNavigator var_OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche
    , XPathNavigator var_codeSystemVersion_catalogo_prestazioni_specialistiche
    , XPathNavigator var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche
    , XPathNavigator var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative
    , XPathNavigator var_codeSystemVersion_catalogo_locale_prestazioni_riabilitative
    , XPathNavigator var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero
    , XPathNavigator var_codeSystemVersion_catalogo_locale_prestazioni_di_ricovero
    , XPathNavigator var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto
    , XPathNavigator var_codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto
    , XPathNavigator var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili
    , XPathNavigator var_codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili
    , XPathNavigator var_OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale
    , XPathNavigator var_identificativo_organizzazione_incaricata_della_custodia_del_documento_originale
    , XPathNavigator var_OID_HL7_IT_codeSystem_note_AIFA
    , XPathNavigator var_tipologia_della_prescrizione_codice
    , XPathNavigator var_tipologia_della_prescrizione_descrizione
    , XPathNavigator var_tipologia_della_ricetta_codice
    , XPathNavigator var_tipologia_della_ricetta_descrizione
    , XPathNavigator var_tipologia_della_ricetta_amb_dom
    , XPathNavigator var_urgenza_della_prestazione_codice
    , XPathNavigator var_urgenza_della_prestazione_descrizione
    , XPathNavigator var_urgenza_della_prestazione_translation_codice
    , XPathNavigator var_urgenza_della_prestazione_translation_descrizione
    , XPathNavigator var_confidentiality_code
    , XPathNavigator var_data_compilazione
    , XPathNavigator var_ora_compilazione
    , XPathNavigator var_offset_rispetto_ora_di_greenwich
    , XPathNavigator var_medico_codice_regionale_mmg
    , XPathNavigator var_medico_codice_fiscale
    , XPathNavigator var_referring_doctor_contratto
    , XPathNavigator var_code_specializzazione
    , XPathNavigator var_code_specializzazione_displayname
    , XPathNavigator var_titolare_codice_fiscale
    , XPathNavigator var_tipo_impegnativa
    , XPathNavigator var_sintesi
    , XPathNavigator var_posologia_concatenata
    , XPathNavigator var_motivo_senza_posologia
    , XPathNavigator var_motivo
    , XPathNavigator var_oscurata
    , XPathNavigator var_DescrizioneDiagnosi
    , XPathNavigator var_CodDiagnosi
    , XPathNavigator var_tipo_di_prescrizione
    , XPathNavigator var_is_trasporto
    , XPathNavigator var_piano_AIFA
    , XPathNavigator var_assistito_regione
    , XPathNavigator var_barcode
    , XPathNavigator var_riquadro_numero_esenzione
    , XPathNavigator var_codice_mw_esenzione
    , XPathNavigator var_descrizione_mw_esenzione
    , XPathNavigator var_otto_per_regione
    , XPathNavigator var_codice_regionale_esenzione
    , XPathNavigator var_codice_nazionale_esenzione
    , XPathNavigator var_codice_esenzione
    , XPathNavigator var_codesystem_esenzione
    ) {
          // As in al, runtime must not be null: reading Output from it would throw
          // NullReferenceException here, before aq is called. Nothing else is read or checked
          // before the call.
          XmlQueryOutput output = runtime.Output;
          // The arguments to aq follow the same reversed order as the call in al, from
          // var_codesystem_esenzione down to var_AndataRitornoDescrizione, after runtime and
          // t_2_i. Only the position of an argument decides which parameter of aq it binds to, and
          // all of them are XPathNavigator, so the compiler cannot catch a misplaced value. Keep
          // this list, am's signature and aq's parameters in step, and compare it with the call in
          // al: the two lists should differ only in the method they call. Exceptions from aq pass
          // through am unchanged.
          aq(runtime,t_2_i,var_codesystem_esenzione,var_codice_esenzione,var_codice_nazionale_esenzione,var_codice_regionale_esenzione,var_otto_per_regione,var_descrizione_mw_esenzione,var_codice_mw_esenzione,var_riquadro_numero_esenzione,var_barcode,var_assistito_regione,var_piano_AIFA,var_is_trasporto,var_tipo_di_prescrizione,var_CodDiagnosi,var_DescrizioneDiagnosi,var_oscurata,var_motivo,var_motivo_senza_posologia,var_posologia_concatenata,var_sintesi,var_tipo_impegnativa,var_titolare_codice_fiscale,var_code_specializzazione_displayname,var_code_specializzazione,var_referring_doctor_contratto,var_medico_codice_fiscale,var_medico_codice_regionale_mmg,var_offset_rispetto_ora_di_greenwich,var_ora_compilazione,var_data_compilazione,var_confidentiality_code,var_urgenza_della_prestazione_translation_descrizione,var_urgenza_della_prestazione_translation_codice,var_urgenza_della_prestazione_descrizione,var_urgenza_della_prestazione_codice,var_tipologia_della_ricetta_amb_dom,var_tipologia_della_ricetta_descrizione,var_tipologia_della_ricetta_codice,var_tipologia_della_prescrizione_descrizione,var_tipologia_della_prescrizione_codice,var_OID_HL7_IT_codeSystem_note_AIFA,var_identificativo_organizzazione_incaricata_della_custodia_del_documento_originale,var_OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale,var_codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili,var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili,var_codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto,var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto,var_codeSystemVersion_catalogo_locale_prestazioni_di_ricovero,var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero,var_codeSystemVersion_catalogo_locale_prestazioni_riabilitative,var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative,var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche,var_codeSystemVersion_catalogo_prestazioni_specialistiche,var_OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche,var_OID_HL7_IT_codeSystem_esenzioni_regionali,var_OID_HL7_IT_codice_regionale_mmg,var_OID_HL7_IT_codice_fiscale,var_descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni,var_codice_LOINC_relativo_a_section_Prescrizioni,var_descrizione_del_codice_LOINC_relativo_a_section_Esenzioni,var_codice_LOINC_relativo_a_section_Esenzioni,var_descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto,var_codice_LOINC_relativo_a_richiesta_trasporto,var_descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili,var_codice_LOINC_relativo_a_presidi_e_ausili,var_descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa,var_codice_LOINC_relativo_alla_prescrizione_riabilitativa,var_descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero,var_codice_LOINC_relativo_alla_prescrizione_di_ricovero,var_descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica,var_codice_LOINC_relativo_alla_prescrizione_specialistica,var_descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica,var_codice_LOINC_relativo_alla_prescrizione_farmaceutica,var_catalogo_accertamenti_versione,var_catalogo_accertamenti_nome,var_descrizione_generatore_identificativo_impegnativa,var_id_univoco_delle_revisioni,var_id_univoco_del_documento,var_nome_regione,var_codice_asl_di_convenzione,var_codice_regione_di_convenzione,var_assistito_provincia,var_assistito_asl,var_OID_HL7_IT_codeSystem_catalogo_locale_prestazioni,var_codeSystemVersion_catalogo_locale_prestazioni,var_classCode,var_n_prescrizione_2,var_id_item_prescrizione_2,var_codice_locale_prestazione,var_io_id_problema,var_codice_icd9_cm_problema_mw,var_codice_icd9_cm,var_AndataRitornoMW,var_AndataRitornoCodice,var_AndataRitornoDescrizione);
        }
}
