/*
 * Writes three sibling HL7 elements for the prescribing doctor into the current query output: a
 * realmCode carrying the doctor's registration code, an addr built from the address navigators,
 * and a telecom whose value is a phone number. bh is the entry point and passes its navigators
 * straight to bi, which does all the writing through the runtime's XmlQueryOutput. Elements are
 * opened, filled with attributes, then given content in the order the output writer needs, so the
 * written XML matches the call sequence exactly. Every navigator read here must be non-null,
 * because each one's Value is read directly.
 */
#pragma warning disable 1591

    using System.Xml;
    using System.Xml.Xsl;
    using System.Xml.Xsl.Runtime;
    using System.Xml.XPath;
    
    public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA
    {
        /// <summary>
        /// Takes the full set of prescription navigators and forwards all of them to bi, in a
        /// different parameter order, without writing anything itself. Any change to bi's signature
        /// has to be mirrored in the argument list below, matching by name rather than by position.
        /// </summary>
        private static void bh(XmlQueryRuntime runtime, XPathNavigator medico_cellulare, XPathNavigator medico_telefono, XPathNavigator medico_provincia, XPathNavigator medico_comune, XPathNavigator medico_cap, XPathNavigator medico_civico, XPathNavigator medico_via, XPathNavigator medico_iscrizione, XPathNavigator medico_titoli_professionali, XPathNavigator piano_AIFA, XPathNavigator is_trasporto, XPathNavigator tipo_di_prescrizione, XPathNavigator CodDiagnosi, XPathNavigator DescrizioneDiagnosi, XPathNavigator oscurata, XPathNavigator motivo, XPathNavigator motivo_senza_posologia, XPathNavigator posologia_concatenata, XPathNavigator sintesi, XPathNavigator tipo_impegnativa, XPathNavigator titolare_codice_fiscale, XPathNavigator code_specializzazione_displayname, XPathNavigator code_specializzazione, XPathNavigator referring_doctor_contratto, XPathNavigator medico_codice_fiscale, XPathNavigator medico_codice_regionale_mmg, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator catalogo_accertamenti_versione, XPathNavigator catalogo_accertamenti_nome, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento, XPathNavigator nome_regione, XPathNavigator codice_asl_di_convenzione, XPathNavigator codice_regione_di_convenzione)
        {
            XmlQueryOutput output = runtime.Output;
            // The arguments are reordered to bi's parameter order: the nine medico_ address and
            // telecom values first, then the rest grouped by topic. Because every parameter has
            // the same XPathNavigator type, a swapped argument would still compile and would
            // silently write the wrong value.
            bi(runtime, medico_cellulare, medico_telefono, medico_provincia, medico_comune, medico_cap, medico_civico, medico_via, medico_iscrizione, medico_titoli_professionali, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, posologia_concatenata, motivo_senza_posologia, motivo, oscurata, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione, is_trasporto, piano_AIFA);
        }
        /// <summary>
        /// Writes realmCode, addr and telecom, in that order, at the writer's current position, so
        /// the caller decides which parent element they land in. Only medico_iscrizione, the five
        /// address navigators and the two phone navigators affect what is written here.
        /// </summary>
        private static void bi(XmlQueryRuntime runtime, XPathNavigator medico_cellulare, XPathNavigator medico_telefono, XPathNavigator medico_provincia, XPathNavigator medico_comune, XPathNavigator medico_cap, XPathNavigator medico_civico, XPathNavigator medico_via, XPathNavigator medico_iscrizione, XPathNavigator medico_titoli_professionali, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator posologia_concatenata, XPathNavigator motivo_senza_posologia, XPathNavigator motivo, XPathNavigator oscurata, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione, XPathNavigator is_trasporto, XPathNavigator piano_AIFA)
        {
            XmlQueryOutput output = runtime.Output;
            // Top-level elements here are opened with the checked WriteStartElement and closed
            // with WriteEndElement, while children inside addr use the Unchecked variants and must
            // be closed with the same prefix, local name and namespace they were opened with.
            output.WriteStartElement("p", "realmCode", "urn:hl7-org:v3epre");
            // The default namespace and the xsi prefix are declared again on each of the three
            // top-level elements, so each one carries its own declarations alongside the
            // p-prefixed namespace it lives in.
            output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // Attributes must be written before any element content is started. realmCode has no
            // content, so it closes straight after its two attributes without calling
            // StartElementContentUnchecked.
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.90.4.99.01");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("code");
            // The code attribute is the doctor's registration value copied verbatim. An empty
            // value still produces code="" rather than leaving the attribute out.
            output.WriteStringUnchecked(medico_iscrizione.Value);
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
            // The address element repeats the same namespace declarations, then switches to
            // content mode so that its four child elements can follow.
            output.WriteStartElement("p", "addr", "urn:hl7-org:v3epre");
            output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // This marks the end of addr's attributes. Any attribute added to addr has to go above
            // this call, or the writer will be in content mode when it arrives.
            output.StartElementContentUnchecked();
            // The child order is county, streetName, postalCode, city. Each child is written even
            // when its source value is empty, which gives an empty element rather than no element.
            output.WriteStartElementUnchecked("p", "county", "urn:hl7-org:v3epre");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(medico_provincia.Value);
            output.WriteEndElementUnchecked("p", "county", "urn:hl7-org:v3epre");
            output.WriteStartElementUnchecked("p", "streetName", "urn:hl7-org:v3epre");
            output.StartElementContentUnchecked();
            // The street and the house number are joined with a comma and a space. For example,
            // via "Via Roma" and civico "5" give "Via Roma, 5". With an empty civico the separator
            // is kept, giving "Via Roma, ".
            output.WriteStringUnchecked((((medico_via.Value + ", ") + medico_civico.Value)));
            output.WriteEndElementUnchecked("p", "streetName", "urn:hl7-org:v3epre");
            // The postal code and the city below are copied unchanged from their navigators, with
            // no trimming or reformatting.
            output.WriteStartElementUnchecked("p", "postalCode", "urn:hl7-org:v3epre");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(medico_cap.Value);
            output.WriteEndElementUnchecked("p", "postalCode", "urn:hl7-org:v3epre");
            output.WriteStartElementUnchecked("p", "city", "urn:hl7-org:v3epre");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(medico_comune.Value);
            output.WriteEndElementUnchecked("p", "city", "urn:hl7-org:v3epre");
            // This closes addr with the checked call, matching the checked WriteStartElement that
            // opened it.
            output.WriteEndElement();
            // The telecom element, like realmCode, has only an attribute and no content, so it
            // goes straight from the namespace declarations to writing its value attribute.
            output.WriteStartElement("p", "telecom", "urn:hl7-org:v3epre");
            output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // The value attribute is opened once. Exactly one of the two conditions that follow
            // writes its text, so the attribute always holds a single "+39|"-prefixed number.
            output.WriteStartAttributeUnchecked("value");
            // NormalizeSpace trims and collapses whitespace, so a telephone value of only spaces
            // counts as blank here. When the value is not blank, the raw, untrimmed value is what
            // gets written. For example, " 055 123 " is written as "+39| 055 123 ".
            if ((XsltFunctions.NormalizeSpace(medico_telefono.Value).Length > 0))
            {
                output.WriteStringUnchecked((("+39|" + medico_telefono.Value)));
            }
            // This condition is the exact complement of the one above, so the mobile number is
            // used only when the landline is empty or only whitespace. If the mobile value is
            // empty as well, the attribute becomes just "+39|". medico_cellulare is read only on
            // this branch.
            if ((XsltFunctions.NormalizeSpace(medico_telefono.Value).Length == 0))
            {
                output.WriteStringUnchecked((("+39|" + medico_cellulare.Value)));
            }
            // The attribute must be ended before the element, so this closing order cannot be
            // swapped. After telecom closes, the writer is back at the caller's level, ready for
            // the next sibling.
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
        }
    }
