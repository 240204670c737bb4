/*
 * Writes the opening CDA header elements of a document into the XSLT runtime's output, then hands
 * control to p with every input it received. Method o emits four sibling elements:
 * confidentialityCode, languageCode, setId and versionNumber. Each is written in namespace
 * "urn:hl7-org:v3epre" under prefix "p" and re-declares the default "urn:hl7-org:v3" namespace and
 * the "xsi" prefix. Only three of the incoming navigators feed these elements, together with fixed
 * literals; the rest travel on unchanged. Output goes through the single writer held by runtime,
 * so whatever p writes lands directly after versionNumber.
 */
#pragma warning disable 1591

using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA
{
    /// <summary>
    /// Takes one XPathNavigator per header or catalogue setting plus the context node br, and calls
    /// Value on only confidentiality_code, descrizione_generatore_identificativo_impegnativa and
    /// id_univoco_delle_revisioni, so a null in any of those three throws NullReferenceException
    /// before the element that uses it is closed.
    /// </summary>
    static void o(XmlQueryRuntime runtime, XPathNavigator br, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator posologia_concatenata, XPathNavigator motivo_senza_posologia, XPathNavigator motivo, XPathNavigator oscurata, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione, XPathNavigator is_trasporto, XPathNavigator piano_AIFA) {
        // All writes below go to this one output object, so the order of the calls is exactly the
        // order of elements and attributes in the result.
        XmlQueryOutput output = runtime.Output;
        // Each element opens here, and its namespace declarations and attributes must follow
        // before the matching WriteEndElement, because nothing can be added to an element once it
        // is closed.
        output.WriteStartElement("p", "confidentialityCode", "urn:hl7-org:v3epre");
        // The four elements are siblings rather than nested, so a declaration on one does not
        // reach the next, which is why both declarations repeat on every element.
        output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        output.WriteStartAttributeUnchecked("codeSystem");
        // The code system identifier, its name and its version are fixed literals; only the code
        // itself comes from input.
        output.WriteStringUnchecked("2.16.840.1.113883.5.25");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codeSystemName");
        output.WriteStringUnchecked("Confidentiality");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codeSystemVersion");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("code");
        // The code attribute copies the navigator's string value as it is, with no check against
        // an allowed list, so a value of "N" yields code="N" and an empty value yields code="".
        output.WriteStringUnchecked(confidentiality_code.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        // The language code below is a constant and does not depend on any input.
        output.WriteStartElement("p", "languageCode", "urn:hl7-org:v3epre");
        output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        output.WriteStartAttributeUnchecked("code");
        output.WriteStringUnchecked("it-IT");
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        // setId combines a fixed root with two input values, so documents from the same input
        // source share the root and differ only in extension.
        output.WriteStartElement("p", "setId", "urn:hl7-org:v3epre");
        output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        output.WriteStartAttributeUnchecked("root");
        // The root is a fixed literal, and any change here changes the identity of every setId
        // this method writes.
        output.WriteStringUnchecked("2.16.840.1.113883.2.9.99.99.99.4.8");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("assigningAuthorityName");
        // The display name of the issuing authority is taken from the identifier-generator
        // description and written without trimming.
        output.WriteStringUnchecked(descrizione_generatore_identificativo_impegnativa.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("extension");
        // The extension comes from the revision identifier, not from id_univoco_del_documento, so
        // with a revision value of "R-7" the output is setId root="…" extension="R-7".
        output.WriteStringUnchecked(id_univoco_delle_revisioni.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        // versionNumber is written as a literal "1", whatever revision identifier went into setId
        // above.
        output.WriteStartElement("p", "versionNumber", "urn:hl7-org:v3epre");
        output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        output.WriteStartAttributeUnchecked("value");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        // Every argument is passed back in reverse order, from piano_AIFA down to
        // codice_regione_di_convenzione with br first. Because all of them have the same
        // XPathNavigator type, the compiler cannot catch two swapped arguments, so this list must
        // be kept aligned with p's parameter order by hand.
        p(runtime, br, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione);
    }
}

#pragma warning restore 1591
