/*
 * Forwards two long sets of XPathNavigator values from av to ba and from aw to bb, one navigator
 * per argument, and passes the XmlQueryRuntime through unchanged as the first argument. Neither
 * method reads, tests or changes any value; each only rearranges the order of the arguments. A
 * leading group of code, catalogue and prescription-number navigators keeps its declared order.
 * Every parameter after that group is passed in exactly reversed order. Both methods are void and
 * keep no state, so any effect comes from what ba or bb do with the arguments.
 */
using System.CodeDom.Compiler;
using System.Data.SqlTypes;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
    public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1
    {
        /// <summary>
        /// The parameters come in a fixed grouped order. Eight leading navigators run from
        /// descrizione_icd9_cm to OID_HL7_IT_codeSystem_catalogo_locale_prestazioni. After them
        /// come the document and revision identifiers, the LOINC code and description pairs, the
        /// prescription, ricetta and urgency fields, the compilation date and time, the exemption
        /// data, three doctor blocks (firmatario, titolare, intestatario) and the assistito block.
        /// Every parameter has the same type, so a caller that swaps two positions still compiles
        /// but hands ba the wrong value. Match each argument by name. No null or empty check is
        /// made here, so each value reaches ba as given.
        /// </summary>
        private static void av(XmlQueryRuntime runtime,
            XPathNavigator descrizione_icd9_cm, XPathNavigator codice_icd9_cm,
            XPathNavigator codice_locale_prestazione, XPathNavigator codice_nomenclatore_tariffario,
            XPathNavigator n_prescrizione_2, XPathNavigator classCode,
            XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni,
            XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni,
            XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator descrizione_generatore_identificativo_impegnativa,
            XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica,
            XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica,
            XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero,
            XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa,
            XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili,
            XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto,
            XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni,
            XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni,
            XPathNavigator tipo_di_prescrizione, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo,
            XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1,
            XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2,
            XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione,
            XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione,
            XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione,
            XPathNavigator motivo, XPathNavigator sintesi, XPathNavigator diagnosi, XPathNavigator confidentiality_code,
            XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator effective_time,
            XPathNavigator codice_mw_esenzione, XPathNavigator nome_esenzione,
            XPathNavigator codice_nazionale_esenzione, XPathNavigator descrizione_nazionale_esenzione,
            XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_regionale_esenzione,
            XPathNavigator quesito_diagnostico, XPathNavigator marca_non_esente, XPathNavigator riquadro_numero_esenzione,
            XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator medico_firmatario_codice_fiscale,
            XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_titolo,
            XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_asl_di_convenzione,
            XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_descrizione_struttura,
            XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_titolare_codice_fiscale,
            XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_titolo,
            XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_asl_di_convenzione,
            XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_descrizione_struttura,
            XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_intestatario_codice_fiscale,
            XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_titolo,
            XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_asl_di_convenzione,
            XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_descrizione_struttura,
            XPathNavigator assistito_codice_fiscale, XPathNavigator assistito_codice_sanitario,
            XPathNavigator assistito_cognome, XPathNavigator assistito_nome, XPathNavigator assistito_sesso,
            XPathNavigator assistito_nascita_data, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_sigla_provincia,
            XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_domicilio_numero_civico,
            XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_cap,
            XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_residenza_numero_civico,
            XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_cap,
            XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_asl_appartenenza_codice_regione,
            XPathNavigator assistito_asl_appartenenza_sigla_provincia)
        {
            // The call keeps the eight leading navigators in their declared order and reverses
            // everything after them. For example, assistito_asl_appartenenza_sigla_provincia is
            // the last parameter but is passed straight after
            // OID_HL7_IT_codeSystem_catalogo_locale_prestazioni. In the other direction,
            // id_univoco_del_documento is the first parameter after that group but is passed as
            // the last argument. The reversal also holds inside each block. medico_firmatario
            // fields arrive from codice_regionale_mmg to descrizione_struttura and leave from
            // descrizione_struttura back to codice_regionale_mmg, and each codice/descrizione pair
            // leaves descrizione first. If one list changes without a mirrored change in the
            // other, every later value shifts into a neighbouring slot of ba.
            ba(runtime, descrizione_icd9_cm, codice_icd9_cm, codice_locale_prestazione, codice_nomenclatore_tariffario, n_prescrizione_2, classCode,
                codeSystemVersion_catalogo_locale_prestazioni, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni,
                assistito_asl_appartenenza_sigla_provincia, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_codice_asl,
                assistito_residenza_cap, assistito_residenza_comune, assistito_residenza_numero_civico, assistito_residenza_via_piazza,
                assistito_domicilio_cap, assistito_domicilio_comune, assistito_domicilio_numero_civico, assistito_domicilio_via_piazza,
                assistito_nascita_sigla_provincia, assistito_nascita_comune, assistito_nascita_data,
                assistito_sesso, assistito_nome, assistito_cognome, assistito_codice_sanitario, assistito_codice_fiscale,
                medico_intestatario_descrizione_struttura, medico_intestatario_codice_struttura, medico_intestatario_asl_di_convenzione,
                medico_intestatario_tipo_contratto, medico_intestatario_titolo, medico_intestatario_nome, medico_intestatario_cognome,
                medico_intestatario_codice_fiscale, medico_intestatario_codice_regionale_mmg,
                medico_titolare_descrizione_struttura, medico_titolare_codice_struttura, medico_titolare_asl_di_convenzione,
                medico_titolare_tipo_contratto, medico_titolare_titolo, medico_titolare_nome, medico_titolare_cognome,
                medico_titolare_codice_fiscale, medico_titolare_codice_regionale_mmg,
                medico_firmatario_descrizione_struttura, medico_firmatario_codice_struttura, medico_firmatario_asl_di_convenzione,
                medico_firmatario_tipo_contratto, medico_firmatario_titolo, medico_firmatario_nome, medico_firmatario_cognome,
                medico_firmatario_codice_fiscale, medico_firmatario_codice_regionale_mmg,
                riquadro_numero_esenzione, marca_non_esente, quesito_diagnostico,
                descrizione_regionale_esenzione, codice_regionale_esenzione, descrizione_nazionale_esenzione, codice_nazionale_esenzione,
                nome_esenzione, codice_mw_esenzione,
                effective_time, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione,
                confidentiality_code, diagnosi, sintesi, motivo,
                urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice,
                urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice,
                tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipo_ricetta,
                tipologia_della_prescrizione_descrizione_qualifier_2, tipologia_della_prescrizione_codice_qualifier_2,
                tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_1,
                contatore_prestazioni_non_di_tipo_accesso_successivo, tipo_di_prescrizione,
                descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni,
                descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni,
                descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto,
                descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili,
                descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa,
                descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero,
                descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica,
                descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica,
                descrizione_generatore_identificativo_impegnativa, OID_HL7_IT_generatore_identificativo_impegnativa,
                id_univoco_delle_revisioni, id_univoco_del_documento);
        }

        /// <summary>
        /// Same shape as av, but the leading group has nine navigators. quantita_structured_part
        /// and io_id_prescrizione_accertamento sit between codice_icd9_cm and
        /// codice_locale_prestazione, and there is no classCode. After
        /// OID_HL7_IT_codeSystem_catalogo_locale_prestazioni the parameters follow the same
        /// sequence as in av, from id_univoco_del_documento to
        /// assistito_asl_appartenenza_sigla_provincia. The two signatures differ only in the
        /// leading group, so a call switched between av and aw must add or drop values there while
        /// the long tail stays as it is. As in av, the values go on to bb with no null or content
        /// checks.
        /// </summary>
        private static void aw(XmlQueryRuntime runtime,
            XPathNavigator descrizione_icd9_cm, XPathNavigator codice_icd9_cm,
            XPathNavigator quantita_structured_part, XPathNavigator io_id_prescrizione_accertamento,
            XPathNavigator codice_locale_prestazione, XPathNavigator codice_nomenclatore_tariffario,
            XPathNavigator n_prescrizione_2,
            XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni,
            XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni,
            XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator descrizione_generatore_identificativo_impegnativa,
            XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica,
            XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica,
            XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero,
            XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa,
            XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili,
            XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto,
            XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni,
            XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni,
            XPathNavigator tipo_di_prescrizione, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo,
            XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1,
            XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2,
            XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione,
            XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione,
            XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione,
            XPathNavigator motivo, XPathNavigator sintesi, XPathNavigator diagnosi, XPathNavigator confidentiality_code,
            XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator effective_time,
            XPathNavigator codice_mw_esenzione, XPathNavigator nome_esenzione,
            XPathNavigator codice_nazionale_esenzione, XPathNavigator descrizione_nazionale_esenzione,
            XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_regionale_esenzione,
            XPathNavigator quesito_diagnostico, XPathNavigator marca_non_esente, XPathNavigator riquadro_numero_esenzione,
            XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator medico_firmatario_codice_fiscale,
            XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_titolo,
            XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_asl_di_convenzione,
            XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_descrizione_struttura,
            XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_titolare_codice_fiscale,
            XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_titolo,
            XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_asl_di_convenzione,
            XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_descrizione_struttura,
            XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_intestatario_codice_fiscale,
            XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_titolo,
            XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_asl_di_convenzione,
            XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_descrizione_struttura,
            XPathNavigator assistito_codice_fiscale, XPathNavigator assistito_codice_sanitario,
            XPathNavigator assistito_cognome, XPathNavigator assistito_nome, XPathNavigator assistito_sesso,
            XPathNavigator assistito_nascita_data, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_sigla_provincia,
            XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_domicilio_numero_civico,
            XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_cap,
            XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_residenza_numero_civico,
            XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_cap,
            XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_asl_appartenenza_codice_regione,
            XPathNavigator assistito_asl_appartenenza_sigla_provincia)
        {
            // Passes the nine leading navigators to bb in declared order, so
            // quantita_structured_part and io_id_prescrizione_accertamento stay the third and
            // fourth navigators. The tail is then reversed exactly as av does for ba. The
            // assistito values go first, from assistito_asl_appartenenza_sigla_provincia down to
            // assistito_codice_fiscale. They are followed by the intestatario, titolare and
            // firmatario doctors, the exemption and quesito fields, the times, the confidentiality
            // and clinical text fields, the urgency, ricetta and prescription-type fields, and the
            // LOINC pairs. The list ends with the generator pair and the two identifiers,
            // id_univoco_del_documento last. Keep this order matched to bb's parameters whenever
            // either side changes.
            bb(runtime, descrizione_icd9_cm, codice_icd9_cm, quantita_structured_part, io_id_prescrizione_accertamento,
                codice_locale_prestazione, codice_nomenclatore_tariffario, n_prescrizione_2,
                codeSystemVersion_catalogo_locale_prestazioni, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni,
                assistito_asl_appartenenza_sigla_provincia, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_codice_asl,
                assistito_residenza_cap, assistito_residenza_comune, assistito_residenza_numero_civico, assistito_residenza_via_piazza,
                assistito_domicilio_cap, assistito_domicilio_comune, assistito_domicilio_numero_civico, assistito_domicilio_via_piazza,
                assistito_nascita_sigla_provincia, assistito_nascita_comune, assistito_nascita_data,
                assistito_sesso, assistito_nome, assistito_cognome, assistito_codice_sanitario, assistito_codice_fiscale,
                medico_intestatario_descrizione_struttura, medico_intestatario_codice_struttura, medico_intestatario_asl_di_convenzione,
                medico_intestatario_tipo_contratto, medico_intestatario_titolo, medico_intestatario_nome, medico_intestatario_cognome,
                medico_intestatario_codice_fiscale, medico_intestatario_codice_regionale_mmg,
                medico_titolare_descrizione_struttura, medico_titolare_codice_struttura, medico_titolare_asl_di_convenzione,
                medico_titolare_tipo_contratto, medico_titolare_titolo, medico_titolare_nome, medico_titolare_cognome,
                medico_titolare_codice_fiscale, medico_titolare_codice_regionale_mmg,
                medico_firmatario_descrizione_struttura, medico_firmatario_codice_struttura, medico_firmatario_asl_di_convenzione,
                medico_firmatario_tipo_contratto, medico_firmatario_titolo, medico_firmatario_nome, medico_firmatario_cognome,
                medico_firmatario_codice_fiscale, medico_firmatario_codice_regionale_mmg,
                riquadro_numero_esenzione, marca_non_esente, quesito_diagnostico,
                descrizione_regionale_esenzione, codice_regionale_esenzione, descrizione_nazionale_esenzione, codice_nazionale_esenzione,
                nome_esenzione, codice_mw_esenzione,
                effective_time, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione,
                confidentiality_code, diagnosi, sintesi, motivo,
                urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice,
                urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice,
                tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipo_ricetta,
                tipologia_della_prescrizione_descrizione_qualifier_2, tipologia_della_prescrizione_codice_qualifier_2,
                tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_1,
                contatore_prestazioni_non_di_tipo_accesso_successivo, tipo_di_prescrizione,
                descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni,
                descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni,
                descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto,
                descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili,
                descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa,
                descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero,
                descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica,
                descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica,
                descrizione_generatore_identificativo_impegnativa, OID_HL7_IT_generatore_identificativo_impegnativa,
                id_univoco_delle_revisioni, id_univoco_del_documento);
        }
    }
