/*
 * Writes an HL7 prescription-classification translation for an impegnativa into an XSLT query
 * output. WriteTranslationDisplayName adds a displayName attribute to whatever element is
 * currently open, then calls WriteTranslationElement. That method opens a p:translation child,
 * writes its fixed codeSystem attributes and a code, passes every navigator on to bn, and closes
 * the element. The displayName and the code both depend only on tipo_di_prescrizione, so the two
 * lookup chains must cover the same prescription types. Of the many navigators, only
 * tipo_di_prescrizione and six LOINC description navigators are read here; the rest are passed
 * through unchanged.
 */
using System;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
using ts = System.Text.RegularExpressions;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {

    /// <summary>
    /// Must be called while an element is open in runtime.Output and before any child content is
    /// written to it, because the attribute goes on that open element. Every parameter is an
    /// XPathNavigator, so swapping two arguments still compiles. Callers must match this exact
    /// order. The navigators read here, tipo_di_prescrizione and the chosen description, must be
    /// non-null, or reading .Value throws NullReferenceException.
    /// </summary>
    private static void WriteTranslationDisplayName(
          XmlQueryRuntime 
          runtime,
          XPathNavigator codice_regione_di_convenzione,
          XPathNavigator codice_asl_di_convenzione,
          XPathNavigator nome_regione,
          XPathNavigator id_univoco_del_documento,
          XPathNavigator id_univoco_delle_revisioni,
          XPathNavigator descrizione_generatore_identificativo_impegnativa,
          XPathNavigator catalogo_accertamenti_nome,
          XPathNavigator catalogo_accertamenti_versione,
          XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica,
          XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica,
          XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica,
          XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica,
          XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero,
          XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero,
          XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa,
          XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa,
          XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili,
          XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili,
          XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto,
          XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto,
          XPathNavigator codice_LOINC_relativo_a_section_Esenzioni,
          XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni,
          XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni,
          XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni,
          XPathNavigator OID_HL7_IT_codice_fiscale,
          XPathNavigator OID_HL7_IT_codice_regionale_mmg,
          XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali,
          XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche,
          XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche,
          XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche,
          XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative,
          XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative,
          XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero,
          XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero,
          XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto,
          XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto,
          XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili,
          XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili,
          XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale,
          XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale,
          XPathNavigator OID_HL7_IT_codeSystem_note_AIFA,
          XPathNavigator tipologia_della_prescrizione_codice,
          XPathNavigator tipologia_della_prescrizione_descrizione,
          XPathNavigator tipologia_della_ricetta_codice,
          XPathNavigator tipologia_della_ricetta_descrizione,
          XPathNavigator tipologia_della_ricetta_amb_dom,
          XPathNavigator urgenza_della_prestazione_codice,
          XPathNavigator urgenza_della_prestazione_descrizione,
          XPathNavigator urgenza_della_prestazione_translation_codice,
          XPathNavigator urgenza_della_prestazione_translation_descrizione,
          XPathNavigator confidentiality_code,
          XPathNavigator data_compilazione,
          XPathNavigator ora_compilazione,
          XPathNavigator offset_rispetto_ora_di_greenwich,
          XPathNavigator medico_codice_regionale_mmg,
          XPathNavigator medico_codice_fiscale,
          XPathNavigator referring_doctor_contratto,
          XPathNavigator code_specializzazione,
          XPathNavigator code_specializzazione_displayname,
          XPathNavigator titolare_codice_fiscale,
          XPathNavigator tipo_impegnativa,
          XPathNavigator sintesi,
          XPathNavigator posologia_concatenata,
          XPathNavigator motivo_senza_posologia,
          XPathNavigator motivo,
          XPathNavigator oscurata,
          XPathNavigator DescrizioneDiagnosi,
          XPathNavigator CodDiagnosi,
          XPathNavigator tipo_di_prescrizione,
          XPathNavigator is_trasporto,
          XPathNavigator piano_AIFA
      ) {
      // Uses the single shared output of the runtime, so the attribute and the later element both
      // land in the same stream, in call order.
      XmlQueryOutput output = runtime.Output;
      // The attribute is written in the empty namespace with no prefix, so it serializes as a
      // plain displayName attribute.
      output.WriteStartAttribute("", "displayName", "");
      // Picks the LOINC description for the prescription type with ordinal, case-sensitive
      // string.Equals checks, tested in order: farmaceutica, specialistica, specialistica_A,
      // di_ricovero, riabilitativa, presidi_e_ausili, richiesta_trasporto. For example,
      // "prescrizione_di_ricovero" fails the first three tests, matches the fourth, and yields
      // descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero.Value.
      // "prescrizione_specialistica_A" reuses the specialistica description. Any other value,
      // including different casing, gives an empty displayName rather than an error.
      // WriteStringUnchecked skips the output's state checks, so this call must stay between the
      // start and end attribute calls.
      output.WriteStringUnchecked(!string.Equals(tipo_di_prescrizione.Value, "prescrizione_farmaceutica") ? !string.Equals(tipo_di_prescrizione.Value, "prescrizione_specialistica") ? !string.Equals(tipo_di_prescrizione.Value, "prescrizione_specialistica_A") ? !string.Equals(tipo_di_prescrizione.Value, "prescrizione_di_ricovero") ? !string.Equals(tipo_di_prescrizione.Value, "prescrizione_riabilitativa") ? !string.Equals(tipo_di_prescrizione.Value, "prescrizione_presidi_e_ausili") ? !string.Equals(tipo_di_prescrizione.Value, "prescrizione_richiesta_trasporto") ? "" : descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto.Value : descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili.Value : descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa.Value : descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero.Value : descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica.Value : descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica.Value : descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica.Value);
      // The attribute has to be closed before WriteTranslationElement starts a child element.
      // Otherwise the element would be written while the attribute is still open.
      output.WriteEndAttribute();
      // Passes the navigators in the reverse of this method's own parameter order, because
      // WriteTranslationElement declares them reversed. Adding, removing or reordering a parameter
      // means updating this call, the callee's signature and its bn call together.
      WriteTranslationElement(runtime, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione);
    }

    /// <summary>
    /// Opens and fully closes one p:translation element under the element that is currently open.
    /// The parameters are declared in reverse of WriteTranslationDisplayName's order, and the bn
    /// call below restores the original order. Only tipo_di_prescrizione is read directly; all
    /// other navigators are handed to bn unchanged.
    /// </summary>
    private static void WriteTranslationElement(
          XmlQueryRuntime 
          runtime,
          XPathNavigator piano_AIFA,
          XPathNavigator is_trasporto,
          XPathNavigator tipo_di_prescrizione,
          XPathNavigator CodDiagnosi,
          XPathNavigator DescrizioneDiagnosi,
          XPathNavigator oscurata,
          XPathNavigator motivo,
          XPathNavigator motivo_senza_posologia,
          XPathNavigator posologia_concatenata,
          XPathNavigator sintesi,
          XPathNavigator tipo_impegnativa,
          XPathNavigator titolare_codice_fiscale,
          XPathNavigator code_specializzazione_displayname,
          XPathNavigator code_specializzazione,
          XPathNavigator referring_doctor_contratto,
          XPathNavigator medico_codice_fiscale,
          XPathNavigator medico_codice_regionale_mmg,
          XPathNavigator offset_rispetto_ora_di_greenwich,
          XPathNavigator ora_compilazione,
          XPathNavigator data_compilazione,
          XPathNavigator confidentiality_code,
          XPathNavigator urgenza_della_prestazione_translation_descrizione,
          XPathNavigator urgenza_della_prestazione_translation_codice,
          XPathNavigator urgenza_della_prestazione_descrizione,
          XPathNavigator urgenza_della_prestazione_codice,
          XPathNavigator tipologia_della_ricetta_amb_dom,
          XPathNavigator tipologia_della_ricetta_descrizione,
          XPathNavigator tipologia_della_ricetta_codice,
          XPathNavigator tipologia_della_prescrizione_descrizione,
          XPathNavigator tipologia_della_prescrizione_codice,
          XPathNavigator OID_HL7_IT_codeSystem_note_AIFA,
          XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale,
          XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale,
          XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili,
          XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili,
          XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto,
          XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto,
          XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero,
          XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero,
          XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative,
          XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative,
          XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche,
          XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche,
          XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche,
          XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali,
          XPathNavigator OID_HL7_IT_codice_regionale_mmg,
          XPathNavigator OID_HL7_IT_codice_fiscale,
          XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni,
          XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni,
          XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni,
          XPathNavigator codice_LOINC_relativo_a_section_Esenzioni,
          XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto,
          XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto,
          XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili,
          XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili,
          XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa,
          XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa,
          XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero,
          XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero,
          XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica,
          XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica,
          XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica,
          XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica,
          XPathNavigator catalogo_accertamenti_versione,
          XPathNavigator catalogo_accertamenti_nome,
          XPathNavigator descrizione_generatore_identificativo_impegnativa,
          XPathNavigator id_univoco_delle_revisioni,
          XPathNavigator id_univoco_del_documento,
          XPathNavigator nome_regione,
          XPathNavigator codice_asl_di_convenzione,
          XPathNavigator codice_regione_di_convenzione
      ) {
      // Takes the same runtime.Output the caller wrote displayName to, so this element becomes a
      // child of the element that holds that attribute.
      XmlQueryOutput output = runtime.Output;
      // The element goes in namespace urn:hl7-org:v3epre under prefix p. Its children take their
      // namespace from the declarations that follow.
      output.WriteStartElement("p", "translation", "urn:hl7-org:v3epre");
      // Declares urn:hl7-org:v3 as the default namespace on this element. Unprefixed names written
      // inside it, including anything produced through bn, resolve to that namespace.
      output.WriteNamespaceDeclaration("", "urn:hl7-org:v3");
      // Binds the xsi prefix on this element so that descendants can use it without declaring it
      // again. Namespace declarations must come before the attributes and content of the element.
      output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/2001/XMLSchema-instance");
      // The codeSystem, codeSystemName and codeSystemVersion attributes are constants. They do not
      // change with the input navigators.
      output.WriteStartAttribute("", "codeSystem", "");
      // A fixed code-system identifier, written as given.
      output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.1");
      output.WriteEndAttribute();
      // Fixed display name of the classification code system, paired with the codeSystem written
      // just above.
      output.WriteStartAttribute("", "codeSystemName", "");
      output.WriteStringUnchecked("Classificazione Prescrizione");
      output.WriteEndAttribute();
      // The version of the classification, written as a constant.
      output.WriteStartAttribute("", "codeSystemVersion", "");
      // The version is always "1.0" here, whatever catalogue versions are passed in as parameters.
      output.WriteStringUnchecked("1.0");
      output.WriteEndAttribute();
      // The code attribute is chosen from the same tipo_di_prescrizione value that chose
      // displayName in WriteTranslationDisplayName. Keep the two chains in step so code and
      // displayName describe the same type.
      output.WriteStartAttribute("", "code", "");
      // Maps the prescription type to a classification code using the same ordered, ordinal
      // comparisons as the displayName chain. For example, "prescrizione_di_ricovero" gives
      // "PRESC_RICO", and "prescrizione_richiesta_trasporto" falls through six failed tests to
      // "PRESC_TRAS". Both "prescrizione_specialistica" and "prescrizione_specialistica_A" give
      // "PRESC_SPEC". Any unlisted value gives an empty code attribute, with no exception.
      output.WriteStringUnchecked(!string.Equals(tipo_di_prescrizione.Value, "prescrizione_farmaceutica") ? !string.Equals(tipo_di_prescrizione.Value, "prescrizione_specialistica") ? !string.Equals(tipo_di_prescrizione.Value, "prescrizione_specialistica_A") ? !string.Equals(tipo_di_prescrizione.Value, "prescrizione_di_ricovero") ? !string.Equals(tipo_di_prescrizione.Value, "prescrizione_riabilitativa") ? !string.Equals(tipo_di_prescrizione.Value, "prescrizione_presidi_e_ausili") ? !string.Equals(tipo_di_prescrizione.Value, "prescrizione_richiesta_trasporto") ? "" : "PRESC_TRAS" : "PRESC_PRAU" : "PRESC_RIAB" : "PRESC_RICO" : "PRESC_SPEC" : "PRESC_SPEC" : "PRESC_FARMA");
      // All attributes must be closed before bn is called, because anything written after this
      // point is element content.
      output.WriteEndAttribute();
      // Forwards every navigator, in the order WriteTranslationDisplayName received them, while
      // p:translation is still open. Because every argument has the same type, a misordered
      // argument is not caught at compile time.
      bn(runtime, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, posologia_concatenata, motivo_senza_posologia, motivo, oscurata, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione, is_trasporto, piano_AIFA);
      // Closes the p:translation element opened above. It must follow the bn call so that output
      // from that call stays inside the element, and it leaves the caller's element open for
      // whatever it writes next.
      output.WriteEndElement();
    }
}
