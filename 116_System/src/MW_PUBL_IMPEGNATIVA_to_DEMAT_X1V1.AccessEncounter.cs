/*
 * Writes an HL7 v3 entryRelationship element with typeCode SAS into the running XSLT query output,
 * wrapping an empty encounter element of classCode ENC whose moodCode is copied from the string
 * value of prescrizioni_tipo_accesso. The writer is taken from the runtime argument, so the
 * element is appended wherever that shared writer currently stands. When the access-type value is
 * empty, nothing is written and the writer is left exactly as it was. Because the class is partial
 * and static, the method keeps no state of its own between calls.
 */
using System;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1 {
    
    /// <summary>
    /// Emits the access-type encounter. The output depends only on the runtime and the string value
    /// of prescrizioni_tipo_accesso, which must be a non-null navigator because its Value is read
    /// directly. Every caller must pass all the navigators in exactly this positional order.
    /// </summary>
    private static void be(XmlQueryRuntime runtime, XPathNavigator prescrivibilita_patologia, XPathNavigator prescrivibilita_erogabilita, XPathNavigator prescrivibilita_appropriatezza, XPathNavigator prescrivibilita_nota, XPathNavigator descrizione_icd9_cm, XPathNavigator codice_icd9_cm, XPathNavigator prescrizioni_tipo_accesso, XPathNavigator prescrizioni_annotazione_accertamento, XPathNavigator quantita_structured_part, XPathNavigator riga_impegnativa_sedute, XPathNavigator numero_sedute, XPathNavigator riga_prelievo_quantita, XPathNavigator riga_impegnativa_quantita, XPathNavigator io_id_prescrizione_accertamento, XPathNavigator descrizione_prestazione, XPathNavigator codice_locale_prestazione, XPathNavigator codice_mw_prestazione, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator n_prescrizione_2, XPathNavigator assistito_asl_appartenenza_sigla_provincia, XPathNavigator assistito_asl_appartenenza_codice_regione, XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_residenza_cap, XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_numero_civico, XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_domicilio_cap, XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_numero_civico, XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_nascita_sigla_provincia, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_data, XPathNavigator assistito_sesso, XPathNavigator assistito_nome, XPathNavigator assistito_cognome, XPathNavigator assistito_codice_sanitario, XPathNavigator assistito_codice_fiscale, XPathNavigator medico_intestatario_descrizione_struttura, XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_asl_di_convenzione, XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_titolo, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_codice_fiscale, XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_titolare_descrizione_struttura, XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_asl_di_convenzione, XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_codice_fiscale, XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_firmatario_descrizione_struttura, XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_asl_di_convenzione, XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_titolo, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_codice_fiscale, XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator riquadro_numero_esenzione, XPathNavigator marca_non_esente, XPathNavigator quesito_diagnostico, XPathNavigator descrizione_regionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_nazionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator nome_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator effective_time, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator diagnosi, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, XPathNavigator tipo_di_prescrizione, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento) {
        // Elements go to the same writer the caller uses, so each start written here has a
        // matching end before the method returns, keeping the caller's output balanced.
        XmlQueryOutput output = runtime.Output;
        // A navigator whose Value is an empty string, such as a node with no text, produces no
        // output at all. Any value of length one or more produces the whole element.
        if ((prescrizioni_tipo_accesso.Value.Length > 0)) {
            // The outer start uses the checked writer call, while the later steps use Unchecked
            // variants that skip validation. Because of that, the calls must stay in the order
            // start, namespaces and attributes, content, end.
            output.WriteStartElement(String.Empty, "entryRelationship", "urn:hl7-org:v3");
            // Namespace declarations must be written before StartElementContentUnchecked. Placing
            // them on the outer element puts them in scope for the nested encounter as well.
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
            // The typeCode attribute is always the fixed text SAS, whatever the input holds.
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("SAS");
            output.WriteEndAttributeUnchecked();
            // Closes the attribute section of entryRelationship. No further attributes or
            // namespace declarations can be added to that element after this call.
            output.StartElementContentUnchecked();
            // The empty prefix and the same HL7 namespace URI keep encounter in the default
            // namespace of its parent.
            output.WriteStartElementUnchecked(String.Empty, "encounter", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("ENC");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("moodCode");
            // The node's text is written verbatim as moodCode, with no mapping or checking, so
            // whatever the input holds appears in the output unchanged.
            output.WriteStringUnchecked(prescrizioni_tipo_accesso.Value);
            output.WriteEndAttributeUnchecked();
            // Ending the attribute section and then closing at once leaves encounter with no child
            // content.
            output.StartElementContentUnchecked();
            // The end call repeats the prefix, local name and namespace used at the start, so the
            // element closes as the one that was opened.
            output.WriteEndElementUnchecked(String.Empty, "encounter", "urn:hl7-org:v3");
            // Closes entryRelationship through the checked call that pairs with the checked start,
            // leaving the writer at the caller's original nesting level.
            output.WriteEndElement();
        }
    }
}
