/*
 * Builds the HL7 patient element of a prescription document from values held in XPathNavigator
 * objects, writing them directly into the query runtime's XmlQueryOutput. bj only forwards its
 * navigators to bk in a different parameter order, so the two signatures have to be kept in step
 * by name, not by position. Inside one p:patient element, bk writes the person's name, gender
 * code, birth time and birthplace, in that order, and then closes the element, so the output ends
 * at the nesting depth it started at. When the oscurata value is exactly "true", name and
 * birthplace carry only a nullFlavor of MSK, while gender and birth time are written either way.
 */
using System;
using System.CodeDom.Compiler;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {

    /// <summary>
    /// Forwards all of its navigator arguments to bk and writes nothing itself. The two parameter
    /// lists hold the same names in different orders: bk takes the assistito values first, in the
    /// same order as here, and then every remaining value in exactly the reverse of its order here.
    /// Every parameter has the type XPathNavigator, so the compiler cannot catch a swapped slot.
    /// Any reordering of either signature has to be mirrored by hand in the call below.
    /// </summary>
    private static void bj(
        XmlQueryRuntime runtime,
        XPathNavigator assistito_codice_tessera,
        XPathNavigator assistito_stato_estero,
        XPathNavigator assistito_domicilio_cap,
        XPathNavigator assistito_domicilio_comune,
        XPathNavigator assistito_domicilio_numero_civico,
        XPathNavigator assistito_domicilio_via_piazza,
        XPathNavigator assistito_nascita_sigla_provincia,
        XPathNavigator assistito_nascita_comune,
        XPathNavigator assistito_nascita_data,
        XPathNavigator assistito_sesso,
        XPathNavigator assistito_nome,
        XPathNavigator assistito_cognome,
        XPathNavigator assistito_codice_fiscale,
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
        XmlQueryOutput output = runtime.Output;
        // Because bk writes through runtime.Output, the patient element appears wherever the
        // caller's output stream is positioned when bj is called. The inline names let each slot
        // be checked against bk's parameter list.
        @MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.@bk(
            runtime,
            /*assistito_codice_tessera*/ assistito_codice_tessera,
            /*assistito_stato_estero*/ assistito_stato_estero,
            /*assistito_domicilio_cap*/ assistito_domicilio_cap,
            /*assistito_domicilio_comune*/ assistito_domicilio_comune,
            /*assistito_domicilio_numero_civico*/ assistito_domicilio_numero_civico,
            /*assistito_domicilio_via_piazza*/ assistito_domicilio_via_piazza,
            /*assistito_nascita_sigla_provincia*/ assistito_nascita_sigla_provincia,
            /*assistito_nascita_comune*/ assistito_nascita_comune,
            /*assistito_nascita_data*/ assistito_nascita_data,
            /*assistito_sesso*/ assistito_sesso,
            /*assistito_nome*/ assistito_nome,
            /*assistito_cognome*/ assistito_cognome,
            /*assistito_codice_fiscale*/ assistito_codice_fiscale,
            /*piano_AIFA*/ piano_AIFA,
            /*is_trasporto*/ is_trasporto,
            /*tipo_di_prescrizione*/ tipo_di_prescrizione,
            /*CodDiagnosi*/ CodDiagnosi,
            /*DescrizioneDiagnosi*/ DescrizioneDiagnosi,
            /*oscurata*/ oscurata,
            /*motivo*/ motivo,
            /*motivo_senza_posologia*/ motivo_senza_posologia,
            /*posologia_concatenata*/ posologia_concatenata,
            /*sintesi*/ sintesi,
            /*tipo_impegnativa*/ tipo_impegnativa,
            /*titolare_codice_fiscale*/ titolare_codice_fiscale,
            /*code_specializzazione_displayname*/ code_specializzazione_displayname,
            /*code_specializzazione*/ code_specializzazione,
            /*referring_doctor_contratto*/ referring_doctor_contratto,
            /*medico_codice_fiscale*/ medico_codice_fiscale,
            /*medico_codice_regionale_mmg*/ medico_codice_regionale_mmg,
            /*offset_rispetto_ora_di_greenwich*/ offset_rispetto_ora_di_greenwich,
            /*ora_compilazione*/ ora_compilazione,
            /*data_compilazione*/ data_compilazione,
            /*confidentiality_code*/ confidentiality_code,
            /*urgenza_della_prestazione_translation_descrizione*/ urgenza_della_prestazione_translation_descrizione,
            /*urgenza_della_prestazione_translation_codice*/ urgenza_della_prestazione_translation_codice,
            /*urgenza_della_prestazione_descrizione*/ urgenza_della_prestazione_descrizione,
            /*urgenza_della_prestazione_codice*/ urgenza_della_prestazione_codice,
            /*tipologia_della_ricetta_amb_dom*/ tipologia_della_ricetta_amb_dom,
            /*tipologia_della_ricetta_descrizione*/ tipologia_della_ricetta_descrizione,
            /*tipologia_della_ricetta_codice*/ tipologia_della_ricetta_codice,
            /*tipologia_della_prescrizione_descrizione*/ tipologia_della_prescrizione_descrizione,
            /*tipologia_della_prescrizione_codice*/ tipologia_della_prescrizione_codice,
            /*OID_HL7_IT_codeSystem_note_AIFA*/ OID_HL7_IT_codeSystem_note_AIFA,
            /*identificativo_organizzazione_incaricata_della_custodia_del_documento_originale*/ identificativo_organizzazione_incaricata_della_custodia_del_documento_originale,
            /*OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale*/ OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale,
            /*codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili*/ codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili,
            /*OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili*/ OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili,
            /*codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto*/ codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto,
            /*OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto*/ OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto,
            /*codeSystemVersion_catalogo_locale_prestazioni_di_ricovero*/ codeSystemVersion_catalogo_locale_prestazioni_di_ricovero,
            /*OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero*/ OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero,
            /*codeSystemVersion_catalogo_locale_prestazioni_riabilitative*/ codeSystemVersion_catalogo_locale_prestazioni_riabilitative,
            /*OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative*/ OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative,
            /*OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche*/ OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche,
            /*codeSystemVersion_catalogo_prestazioni_specialistiche*/ codeSystemVersion_catalogo_prestazioni_specialistiche,
            /*OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche*/ OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche,
            /*OID_HL7_IT_codeSystem_esenzioni_regionali*/ OID_HL7_IT_codeSystem_esenzioni_regionali,
            /*OID_HL7_IT_codice_regionale_mmg*/ OID_HL7_IT_codice_regionale_mmg,
            /*OID_HL7_IT_codice_fiscale*/ OID_HL7_IT_codice_fiscale,
            /*descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni*/ descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni,
            /*codice_LOINC_relativo_a_section_Prescrizioni*/ codice_LOINC_relativo_a_section_Prescrizioni,
            /*descrizione_del_codice_LOINC_relativo_a_section_Esenzioni*/ descrizione_del_codice_LOINC_relativo_a_section_Esenzioni,
            /*codice_LOINC_relativo_a_section_Esenzioni*/ codice_LOINC_relativo_a_section_Esenzioni,
            /*descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto*/ descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto,
            /*codice_LOINC_relativo_a_richiesta_trasporto*/ codice_LOINC_relativo_a_richiesta_trasporto,
            /*descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili*/ descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili,
            /*codice_LOINC_relativo_a_presidi_e_ausili*/ codice_LOINC_relativo_a_presidi_e_ausili,
            /*descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa*/ descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa,
            /*codice_LOINC_relativo_alla_prescrizione_riabilitativa*/ codice_LOINC_relativo_alla_prescrizione_riabilitativa,
            /*descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero*/ descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero,
            /*codice_LOINC_relativo_alla_prescrizione_di_ricovero*/ codice_LOINC_relativo_alla_prescrizione_di_ricovero,
            /*descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica*/ descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica,
            /*codice_LOINC_relativo_alla_prescrizione_specialistica*/ codice_LOINC_relativo_alla_prescrizione_specialistica,
            /*descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica*/ descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica,
            /*codice_LOINC_relativo_alla_prescrizione_farmaceutica*/ codice_LOINC_relativo_alla_prescrizione_farmaceutica,
            /*catalogo_accertamenti_versione*/ catalogo_accertamenti_versione,
            /*catalogo_accertamenti_nome*/ catalogo_accertamenti_nome,
            /*descrizione_generatore_identificativo_impegnativa*/ descrizione_generatore_identificativo_impegnativa,
            /*id_univoco_delle_revisioni*/ id_univoco_delle_revisioni,
            /*id_univoco_del_documento*/ id_univoco_del_documento,
            /*nome_regione*/ nome_regione,
            /*codice_asl_di_convenzione*/ codice_asl_di_convenzione,
            /*codice_regione_di_convenzione*/ codice_regione_di_convenzione
        );
    }

    /// <summary>
    /// Writes one p:patient element to runtime.Output, taking every text and attribute value from a
    /// navigator's Value string. If a navigator that is read here is null, the Value access throws
    /// partway through. The elements opened up to that point are then left unclosed on the output.
    /// </summary>
    private static void bk(
        XmlQueryRuntime runtime,
        XPathNavigator assistito_codice_tessera,
        XPathNavigator assistito_stato_estero,
        XPathNavigator assistito_domicilio_cap,
        XPathNavigator assistito_domicilio_comune,
        XPathNavigator assistito_domicilio_numero_civico,
        XPathNavigator assistito_domicilio_via_piazza,
        XPathNavigator assistito_nascita_sigla_provincia,
        XPathNavigator assistito_nascita_comune,
        XPathNavigator assistito_nascita_data,
        XPathNavigator assistito_sesso,
        XPathNavigator assistito_nome,
        XPathNavigator assistito_cognome,
        XPathNavigator assistito_codice_fiscale,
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
        // Every step below goes through this writer in document order. XmlQueryOutput is a
        // forward-only stream, so an element cannot be revisited once its content has started.
        XmlQueryOutput output = runtime.Output;
        // The outer element uses the checked WriteStartElement, which tracks namespace scope and
        // writer state itself. Elements whose shape is fixed use the Unchecked calls instead,
        // which rely on this code to keep the start, attribute, content and end calls in the right
        // order.
        output.WriteStartElement("p", "patient", "urn:hl7-org:v3epre");
        // Declares urn:hl7-org:v3 as the default namespace on patient, so unprefixed element names
        // inside it would fall in that namespace. Every element written here carries the p prefix
        // bound to urn:hl7-org:v3epre instead, and unprefixed attributes are in no namespace
        // either way.
        output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        // Binds the xsi prefix to the XML Schema instance namespace on patient, so it is in scope
        // for all of patient's descendants.
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        // name is opened with the checked call because what follows differs by branch: either one
        // attribute and no content, or content and no attribute.
        output.WriteStartElement("p", "name", "urn:hl7-org:v3epre");
        // The static string.Equals compares ordinally and is case-sensitive, so only the exact
        // value "true" masks the name, while "True", "1" or "yes" leave it visible. For example,
        // oscurata "true" yields a name element with nullFlavor="MSK" and no children, and "false"
        // yields a name element with family and given children.
        if (string.Equals(/*oscurata*/ oscurata.Value, "true")) {
            output.WriteStartAttributeUnchecked("nullFlavor");
            output.WriteStringUnchecked("MSK");
            output.WriteEndAttributeUnchecked();
        }
        // The test is repeated instead of using an else above because the attribute has to be
        // written while name is still in its attribute phase, and content may only start after
        // that. The empty then-part means a masked name gets no children at all.
        if (string.Equals(/*oscurata*/ oscurata.Value, "true")) {
        }
        else {
            // StartElementContentUnchecked ends the attribute phase of name and has to come before
            // the first child. In the masked case it is never called, so the element closes with
            // only its attribute.
            output.StartElementContentUnchecked();
            // family comes before given, and each is a child element whose text is the navigator's
            // Value. An empty Value still produces the element, just with no text.
            output.WriteStartElementUnchecked("p", "family", "urn:hl7-org:v3epre");
            output.StartElementContentUnchecked();
            // The surname text is written as it comes from the navigator, with no trimming or case
            // change.
            output.WriteStringUnchecked(/*assistito_cognome*/ assistito_cognome.Value);
            output.WriteEndElementUnchecked("p", "family", "urn:hl7-org:v3epre");
            // given follows the same open, content, text, end sequence as family, using the
            // first-name value.
            output.WriteStartElementUnchecked("p", "given", "urn:hl7-org:v3epre");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(/*assistito_nome*/ assistito_nome.Value);
            output.WriteEndElementUnchecked("p", "given", "urn:hl7-org:v3epre");
        }
        // This checked WriteEndElement closes name in both branches, whether it ended up with the
        // nullFlavor attribute or with family and given children.
        output.WriteEndElement();
        // Gender is written even when oscurata is "true", because only name and birthplace are
        // masked.
        output.WriteStartElementUnchecked("p", "administrativeGenderCode", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("codeSystem");
        // The codeSystem attribute is a fixed literal, and only the code attribute below varies
        // with the input.
        output.WriteStringUnchecked("2.16.840.1.113883.5.1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("code");
        // The sex value is copied into code without any mapping or check. A value has to be valid
        // in the code system named above before it reaches this method.
        output.WriteStringUnchecked(/*assistito_sesso*/ assistito_sesso.Value);
        output.WriteEndAttributeUnchecked();
        // Both administrativeGenderCode and birthTime are empty elements that carry only
        // attributes. Calling the content start immediately followed by the end call closes an
        // attribute-only element with the unchecked writer.
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "administrativeGenderCode", "urn:hl7-org:v3epre");
        output.WriteStartElementUnchecked("p", "birthTime", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("value");
        // The birth date is copied verbatim into the value attribute. Any formatting has to happen
        // before this method is called, and the date is not masked by oscurata.
        output.WriteStringUnchecked(/*assistito_nascita_data*/ assistito_nascita_data.Value);
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "birthTime", "urn:hl7-org:v3epre");
        // birthplace follows the same pattern as name: a checked start, an optional MSK attribute,
        // and children only when the value is not masked.
        output.WriteStartElement("p", "birthplace", "urn:hl7-org:v3epre");
        // This is the same ordinal test used for name, so oscurata "true" always masks name and
        // birthplace together.
        if (string.Equals(/*oscurata*/ oscurata.Value, "true")) {
            output.WriteStartAttributeUnchecked("nullFlavor");
            output.WriteStringUnchecked("MSK");
            output.WriteEndAttributeUnchecked();
        }
        if (string.Equals(/*oscurata*/ oscurata.Value, "true")) {
        }
        else {
            // When the birthplace is not masked, four levels are nested here: place, addr, city
            // and county. city takes the birth comune and county takes the province abbreviation,
            // each as element text.
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("p", "place", "urn:hl7-org:v3epre");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("p", "addr", "urn:hl7-org:v3epre");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("p", "city", "urn:hl7-org:v3epre");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(/*assistito_nascita_comune*/ assistito_nascita_comune.Value);
            output.WriteEndElementUnchecked("p", "city", "urn:hl7-org:v3epre");
            output.WriteStartElementUnchecked("p", "county", "urn:hl7-org:v3epre");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(/*assistito_nascita_sigla_provincia*/ assistito_nascita_sigla_provincia.Value);
            output.WriteEndElementUnchecked("p", "county", "urn:hl7-org:v3epre");
            // addr and place are closed innermost first. The unchecked end calls name each element
            // explicitly, so the names have to match the open elements in reverse order of
            // opening.
            output.WriteEndElementUnchecked("p", "addr", "urn:hl7-org:v3epre");
            output.WriteEndElementUnchecked("p", "place", "urn:hl7-org:v3epre");
        }
        // This checked end closes birthplace in both branches, just as the earlier WriteEndElement
        // did for name.
        output.WriteEndElement();
        // This final end closes patient, balancing the start at the top, so the caller's output
        // returns to its own nesting level.
        output.WriteEndElement();
    }
}
