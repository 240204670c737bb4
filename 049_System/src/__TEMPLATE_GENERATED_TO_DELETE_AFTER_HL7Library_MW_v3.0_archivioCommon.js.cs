/*
 * Writes an exemptions section to the XSLT query output, then passes control and the same inputs
 * on to w. The section is one component element holding a LOINC-coded section header, the fixed
 * title "Esenzioni", a narrative block with the exemption description, and an entry whose act
 * carries the exemption code. That code comes from codice_esenzione when it has any non-whitespace
 * content; otherwise a fixed fallback code and code system are written. Of its many navigator
 * parameters, v reads only five, and the rest are only forwarded. All writes go in document order
 * through the shared XmlQueryOutput, so whatever w writes follows the closed component.
 */
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {
    /// <summary>
    /// Takes the query runtime, the current node and a long list of navigators, and reads each used
    /// one only through its Value string. The caller must pass navigators positioned on the wanted
    /// values, because v performs no lookups of its own.
    /// </summary>
    private static void v(XmlQueryRuntime app, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator codesystem_esenzione, System.Xml.XPath.XPathNavigator codice_esenzione, System.Xml.XPath.XPathNavigator codice_nazionale_esenzione, System.Xml.XPath.XPathNavigator codice_regionale_esenzione, System.Xml.XPath.XPathNavigator otto_per_regione, System.Xml.XPath.XPathNavigator descrizione_mw_esenzione, System.Xml.XPath.XPathNavigator codice_mw_esenzione, System.Xml.XPath.XPathNavigator riquadro_numero_esenzione, System.Xml.XPath.XPathNavigator barcode, System.Xml.XPath.XPathNavigator assistito_regione, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator is_trasporto, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator CodDiagnosi, System.Xml.XPath.XPathNavigator DescrizioneDiagnosi, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator motivo_senza_posologia, System.Xml.XPath.XPathNavigator posologia_concatenata, System.Xml.XPath.XPathNavigator sintesi, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator titolare_codice_fiscale, System.Xml.XPath.XPathNavigator code_specializzazione_displayname, System.Xml.XPath.XPathNavigator code_specializzazione, System.Xml.XPath.XPathNavigator referring_doctor_contratto, System.Xml.XPath.XPathNavigator medico_codice_fiscale, System.Xml.XPath.XPathNavigator medico_codice_regionale_mmg, System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich, System.Xml.XPath.XPathNavigator ora_compilazione, System.Xml.XPath.XPathNavigator data_compilazione, System.Xml.XPath.XPathNavigator confidentiality_code, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_amb_dom, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, System.Xml.XPath.XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, System.Xml.XPath.XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_regionale_mmg, System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_fiscale, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator catalogo_accertamenti_versione, System.Xml.XPath.XPathNavigator catalogo_accertamenti_nome, System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni, System.Xml.XPath.XPathNavigator id_univoco_del_documento, System.Xml.XPath.XPathNavigator nome_regione, System.Xml.XPath.XPathNavigator codice_asl_di_convenzione, System.Xml.XPath.XPathNavigator codice_regione_di_convenzione, System.Xml.XPath.XPathNavigator assistito_provincia, System.Xml.XPath.XPathNavigator assistito_asl) {
        // Each write below goes to this single writer in document order. A start element's
        // attributes and namespace declarations must be written before its
        // StartElementContentUnchecked call, or they can no longer be attached.
        XmlQueryOutput output = app.Output;
        // The checked WriteStartElement opens the outer component, which the plain WriteEndElement
        // closes at the very end. Every element here uses prefix p bound to urn:hl7-org:v3epre.
        output.WriteStartElement("p", "component", "urn:hl7-org:v3epre");
        // Declares the default namespace as urn:hl7-org:v3 and binds xsi to the XML Schema
        // instance namespace on component. Both declarations must come before content starts.
        output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        // From here on, component accepts only child content and no further attributes.
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("p", "section", "urn:hl7-org:v3epre");
        output.StartElementContentUnchecked();
        // The section code element has only attributes. Its StartElementContentUnchecked is
        // followed at once by the end element, so it is written with no children.
        output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("code");
        // Value is read directly, so every navigator used in this method must be non-null. A
        // NullReferenceException here would stop output with component and section still open.
        output.WriteStringUnchecked(codice_LOINC_relativo_a_section_Esenzioni.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("displayName");
        output.WriteStringUnchecked(descrizione_del_codice_LOINC_relativo_a_section_Esenzioni.Value);
        output.WriteEndAttributeUnchecked();
        // The code system OID and the name LOINC are fixed. Only code and displayName change from
        // call to call.
        output.WriteStartAttributeUnchecked("codeSystem");
        output.WriteStringUnchecked("2.16.840.1.113883.6.1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codeSystemName");
        output.WriteStringUnchecked("LOINC");
        output.WriteEndAttributeUnchecked();
        // The code system version is a constant and is not taken from any parameter.
        output.WriteStartAttributeUnchecked("codeSystemVersion");
        output.WriteStringUnchecked("2.19");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
        // The title text is fixed and does not depend on the input.
        output.WriteStartElementUnchecked("p", "title", "urn:hl7-org:v3epre");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("Esenzioni");
        output.WriteEndElementUnchecked("p", "title", "urn:hl7-org:v3epre");
        output.WriteStartElementUnchecked("p", "text", "urn:hl7-org:v3epre");
        output.StartElementContentUnchecked();
        // The ID esenz_1 is the anchor that the entry's originalText points to later as
        // "#esenz_1". Renaming one without the other breaks that link.
        output.WriteStartElementUnchecked("p", "content", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("ID");
        output.WriteStringUnchecked("esenz_1");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The narrative shows the exemption description as given. An empty value gives an empty
        // content element.
        output.WriteStringUnchecked(descrizione_mw_esenzione.Value);
        output.WriteEndElementUnchecked("p", "content", "urn:hl7-org:v3epre");
        output.WriteEndElementUnchecked("p", "text", "urn:hl7-org:v3epre");
        // The entry holds a single act that encodes the exemption shown in the text above.
        output.WriteStartElementUnchecked("p", "entry", "urn:hl7-org:v3epre");
        output.StartElementContentUnchecked();
        // The classCode ACT and moodCode EVN values are fixed for every call.
        output.WriteStartElementUnchecked("p", "act", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("classCode");
        output.WriteStringUnchecked("ACT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("moodCode");
        output.WriteStringUnchecked("EVN");
        output.WriteEndAttributeUnchecked();
        // This code element is opened with the checked WriteStartElement. The plain
        // WriteEndElement after originalText closes it, so the two calls must stay paired.
        output.WriteStartElement("p", "code", "urn:hl7-org:v3epre");
        // The codeSystemName is written first and is the same in both branches. The remaining
        // attributes depend on the test below.
        output.WriteStartAttributeUnchecked("codeSystemName");
        output.WriteStringUnchecked("Tabella esenzioni");
        output.WriteEndAttributeUnchecked();
        // NormalizeSpace trims and collapses whitespace, so this test asks whether the code has
        // any non-whitespace character. For example, "   " normalizes to "" with length 0 and
        // takes the fallback branch, while "X1" has length 2 and takes this branch.
        if (XsltFunctions.NormalizeSpace(codice_esenzione.Value).Length > 0) {
            output.WriteStartAttributeUnchecked("code");
            // The raw value is written, not the normalized one. For example, " X1 " passes the
            // test and is written with its spaces.
            output.WriteStringUnchecked(codice_esenzione.Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystem");
            // The code system comes from codesystem_esenzione without any check. An empty value is
            // written as an empty codeSystem attribute.
            output.WriteStringUnchecked(codesystem_esenzione.Value);
            output.WriteEndAttributeUnchecked();
            // Both branches write this same version string.
            output.WriteStartAttributeUnchecked("codeSystemVersion");
            output.WriteStringUnchecked("2001");
            output.WriteEndAttributeUnchecked();
        } else {
            // This fallback runs when the code is empty or only whitespace. It writes a fixed code
            // and OID and ignores codesystem_esenzione.
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked("NE");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.2");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemVersion");
            output.WriteStringUnchecked("2001");
            output.WriteEndAttributeUnchecked();
        }
        // Both branches must have finished their attributes before this call, because code's child
        // content starts here.
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
        output.StartElementContentUnchecked();
        // The reference value is the content ID from the narrative with a leading "#". This ties
        // the coded entry back to the description text.
        output.WriteStartElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("value");
        output.WriteStringUnchecked("#esenz_1");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
        output.WriteEndElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
        // Closes the code element that was opened with the checked WriteStartElement.
        output.WriteEndElement();
        output.WriteEndElementUnchecked("p", "act", "urn:hl7-org:v3epre");
        output.WriteEndElementUnchecked("p", "entry", "urn:hl7-org:v3epre");
        // Closes the section. The line after it closes the component opened at the start, so the
        // writer returns to the level where v began.
        output.WriteEndElementUnchecked("p", "section", "urn:hl7-org:v3epre");
        // This call pairs with the checked WriteStartElement for component. Removing or reordering
        // it would leave the element structure unbalanced for whatever w writes next.
        output.WriteEndElement();
        // The call passes app and current first, then every navigator parameter of v in exactly
        // the reverse of v's own parameter order, from assistito_asl back to codesystem_esenzione.
        // Any parameter added to or removed from either list must keep this mirrored order.
        w(app, current, assistito_asl, assistito_provincia, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, posologia_concatenata, motivo_senza_posologia, motivo, oscurata, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione, is_trasporto, piano_AIFA, assistito_regione, barcode, riquadro_numero_esenzione, codice_mw_esenzione, descrizione_mw_esenzione, otto_per_regione, codice_regionale_esenzione, codice_nazionale_esenzione, codice_esenzione, codesystem_esenzione);
    }
}
