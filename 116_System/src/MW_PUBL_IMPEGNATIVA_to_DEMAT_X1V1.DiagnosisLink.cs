/*
 * Writes the HL7 v3 entryRelationship elements that attach a diagnosis reason, and optionally an
 * annotation reference, to one prescription line, into the XSLT runtime's output stream. bd picks
 * an observation or an act wrapper depending on whether n_prescrizione_2 is numerically 1. It
 * codes that wrapper with the ICD-9-CM value or a nullFlavor, and adds a SUBJ annotation link when
 * annotation text exists. It then calls be with the same navigators in reversed order. All writing
 * goes through the shared runtime.Output, so these elements reach the output in call order, ahead
 * of anything be writes.
 */
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;
public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1 {
    
    /// <summary>
    /// Of the many navigators, only n_prescrizione_2, codice_icd9_cm, descrizione_icd9_cm and
    /// prescrizioni_annotazione_accertamento are read here; every other one is only forwarded to
    /// be. Each of those four is dereferenced through .Value, so a null navigator makes the method
    /// throw NullReferenceException before or midway through writing. descrizione_icd9_cm is
    /// touched only when the ICD-9 code is non-empty, and n_prescrizione_2 is read twice: once as a
    /// number and once as raw text.
    /// </summary>
    private static void bd(XmlQueryRuntime runtime, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator tipo_di_prescrizione, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator motivo, XPathNavigator sintesi, XPathNavigator diagnosi, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator effective_time, XPathNavigator codice_mw_esenzione, XPathNavigator nome_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator descrizione_nazionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_regionale_esenzione, XPathNavigator quesito_diagnostico, XPathNavigator marca_non_esente, XPathNavigator riquadro_numero_esenzione, XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator medico_firmatario_codice_fiscale, XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_titolo, XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_asl_di_convenzione, XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_descrizione_struttura, XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_titolare_codice_fiscale, XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_asl_di_convenzione, XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_descrizione_struttura, XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_intestatario_codice_fiscale, XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_titolo, XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_asl_di_convenzione, XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_descrizione_struttura, XPathNavigator assistito_codice_fiscale, XPathNavigator assistito_codice_sanitario, XPathNavigator assistito_cognome, XPathNavigator assistito_nome, XPathNavigator assistito_sesso, XPathNavigator assistito_nascita_data, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_sigla_provincia, XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_domicilio_numero_civico, XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_cap, XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_residenza_numero_civico, XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_cap, XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_asl_appartenenza_codice_regione, XPathNavigator assistito_asl_appartenenza_sigla_provincia, XPathNavigator n_prescrizione_2, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator codice_mw_prestazione, XPathNavigator codice_locale_prestazione, XPathNavigator descrizione_prestazione, XPathNavigator io_id_prescrizione_accertamento, XPathNavigator riga_impegnativa_quantita, XPathNavigator riga_prelievo_quantita, XPathNavigator numero_sedute, XPathNavigator riga_impegnativa_sedute, XPathNavigator quantita_structured_part, XPathNavigator prescrizioni_annotazione_accertamento, XPathNavigator prescrizioni_tipo_accesso, XPathNavigator codice_icd9_cm, XPathNavigator descrizione_icd9_cm, XPathNavigator prescrivibilita_nota, XPathNavigator prescrivibilita_appropriatezza, XPathNavigator prescrivibilita_erogabilita, XPathNavigator prescrivibilita_patologia) {
        // Every write below goes to this one XmlQueryOutput, so the order of the calls is the
        // order of the emitted XML.
        XmlQueryOutput output = runtime.Output;
        if ((XsltConvert.ToDouble(n_prescrizione_2.Value) == 1)) {
            // The outer element uses the checked WriteStartElement, and it is closed by the
            // matching checked WriteEndElement further down. The inner elements use the unchecked
            // writers, which rely on the caller to keep the sequence: start tag, attributes,
            // StartElementContentUnchecked, content, end tag.
            output.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
            // Both namespace declarations are emitted on every entryRelationship written by this
            // method, in both branches and in the annotation block.
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("RSON");
            output.WriteEndAttributeUnchecked();
            // Closes the attribute list of entryRelationship. Any attribute written after this
            // call would be out of sequence for the unchecked writer.
            output.StartElementContentUnchecked();
            // In this branch the reason is an observation with classCode OBS. The else branch
            // writes the same structure but uses an act with classCode ACT.
            output.WriteStartElementUnchecked("", "observation", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("OBS");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("moodCode");
            output.WriteStringUnchecked("EVN");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // The id uses fixed literal root and extension values. They do not vary with
            // n_prescrizione_2 or any other input, so every call writes the same id.
            output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("root");
            output.WriteStringUnchecked("1.2.3.4");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("extension");
            output.WriteStringUnchecked("imp_1");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
            // The code element carries either the full ICD-9-CM coding or a single nullFlavor
            // attribute, never both. The choice depends only on whether codice_icd9_cm is
            // non-empty.
            output.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
            // This is a plain length check: a code consisting only of whitespace still counts as
            // present and is written as the code attribute.
            if ((codice_icd9_cm.Value.Length > 0)) {
                output.WriteStartAttributeUnchecked("codeSystem");
                output.WriteStringUnchecked("2.16.840.1.113883.6.103");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemName");
                output.WriteStringUnchecked("ICD-9CM");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("code");
                output.WriteStringUnchecked(codice_icd9_cm.Value);
                output.WriteEndAttributeUnchecked();
                // displayName is written whenever a code exists, even if descrizione_icd9_cm is
                // empty. In that case the attribute appears with an empty value.
                output.WriteStartAttributeUnchecked("displayName");
                output.WriteStringUnchecked(descrizione_icd9_cm.Value);
                output.WriteEndAttributeUnchecked();
            }
            else {
                // When there is no ICD-9 code, the element still gets written, marked nullFlavor
                // "OTH", so the entryRelationship is always emitted with a code child.
                output.WriteStartAttributeUnchecked("nullFlavor");
                output.WriteStringUnchecked("OTH");
                output.WriteEndAttributeUnchecked();
            }
            // code has no child content; this call ends its attribute list so that
            // WriteEndElementUnchecked can close it as an empty element.
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
            output.WriteEndElementUnchecked("", "observation", "urn:hl7-org:v3");
            // Closes the outer entryRelationship with the checked writer, pairing with the checked
            // WriteStartElement that opened it.
            output.WriteEndElement();
        }
        else {
            // The act branch duplicates the observation branch step for step. Only the wrapper
            // element name and its classCode differ, so a change to the id or code logic has to be
            // made in both branches.
            output.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("RSON");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "act", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("ACT");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("moodCode");
            output.WriteStringUnchecked("EVN");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("root");
            output.WriteStringUnchecked("1.2.3.4");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("extension");
            output.WriteStringUnchecked("imp_1");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
            output.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
            // This is the same ICD-9 presence test as in the observation branch, with the same
            // whitespace and empty-description behaviour.
            if ((codice_icd9_cm.Value.Length > 0)) {
                output.WriteStartAttributeUnchecked("codeSystem");
                output.WriteStringUnchecked("2.16.840.1.113883.6.103");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemName");
                output.WriteStringUnchecked("ICD-9CM");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("code");
                output.WriteStringUnchecked(codice_icd9_cm.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("displayName");
                output.WriteStringUnchecked(descrizione_icd9_cm.Value);
                output.WriteEndAttributeUnchecked();
            }
            else {
                // Same fallback as the observation branch: no ICD-9 code gives nullFlavor "OTH" on
                // the code element.
                output.WriteStartAttributeUnchecked("nullFlavor");
                output.WriteStringUnchecked("OTH");
                output.WriteEndAttributeUnchecked();
            }
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
            output.WriteEndElementUnchecked("", "act", "urn:hl7-org:v3");
            output.WriteEndElement();
        }
        // The annotation link is independent of the branch above. It is written, after the reason
        // element, whenever the annotation text has at least one character, whatever value
        // n_prescrizione_2 holds.
        if ((prescrizioni_annotazione_accertamento.Value.Length > 0)) {
            output.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("SUBJ");
            output.WriteEndAttributeUnchecked();
            // typeCode SUBJ with inversionInd "true" is written as two attributes before
            // StartElementContentUnchecked, as the unchecked writer requires all attributes to
            // precede content.
            output.WriteStartAttributeUnchecked("inversionInd");
            output.WriteStringUnchecked("true");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "act", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("ACT");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("moodCode");
            output.WriteStringUnchecked("EVN");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // The act is coded with the LOINC value 48767-8, labelled "Annotation Comment",
            // through fixed attributes. Only the reference value below depends on input.
            output.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked("48767-8");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.6.1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("LOINC");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("displayName");
            output.WriteStringUnchecked("Annotation Comment");
            output.WriteEndAttributeUnchecked();
            // codeSystemVersion is a fixed literal and is written only on this annotation code,
            // not on the ICD-9 codes above.
            output.WriteStartAttributeUnchecked("codeSystemVersion");
            output.WriteStringUnchecked("2.19");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
            // The annotation text itself is not copied here. The text element holds only a
            // reference whose value points to an anchor named after the prescription number.
            output.WriteStartElementUnchecked("", "text", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "reference", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("value");
            // The anchor is built from the raw string of n_prescrizione_2, not from its numeric
            // value. For example, "3" gives "#NOTA_3", but "1.0" gives "#NOTA_1.0" even though the
            // branch test above treated it as 1.
            output.WriteStringUnchecked(string.Concat("#NOTA_", n_prescrizione_2.Value));
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "reference", "urn:hl7-org:v3");
            output.WriteEndElementUnchecked("", "text", "urn:hl7-org:v3");
            output.WriteEndElementUnchecked("", "act", "urn:hl7-org:v3");
            // Closes the annotation entryRelationship with the checked writer, matching its
            // checked WriteStartElement.
            output.WriteEndElement();
        }
        // be receives every parameter of bd in exactly reversed order: bd's last parameter,
        // prescrivibilita_patologia, is passed first, and its first parameter,
        // id_univoco_del_documento, is passed last. Adding or moving a parameter therefore needs
        // the mirrored position here. The call runs on every path, after the reason entry and any
        // annotation entry, so whatever be writes follows them in the output.
        be(runtime, prescrivibilita_patologia, prescrivibilita_erogabilita, prescrivibilita_appropriatezza, prescrivibilita_nota, descrizione_icd9_cm, codice_icd9_cm, prescrizioni_tipo_accesso, prescrizioni_annotazione_accertamento, quantita_structured_part, riga_impegnativa_sedute, numero_sedute, riga_prelievo_quantita, riga_impegnativa_quantita, io_id_prescrizione_accertamento, descrizione_prestazione, codice_locale_prestazione, codice_mw_prestazione, codice_nomenclatore_tariffario, n_prescrizione_2, assistito_asl_appartenenza_sigla_provincia, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_codice_asl, assistito_residenza_cap, assistito_residenza_comune, assistito_residenza_numero_civico, assistito_residenza_via_piazza, assistito_domicilio_cap, assistito_domicilio_comune, assistito_domicilio_numero_civico, assistito_domicilio_via_piazza, assistito_nascita_sigla_provincia, assistito_nascita_comune, assistito_nascita_data, assistito_sesso, assistito_nome, assistito_cognome, assistito_codice_sanitario, assistito_codice_fiscale, medico_intestatario_descrizione_struttura, medico_intestatario_codice_struttura, medico_intestatario_asl_di_convenzione, medico_intestatario_tipo_contratto, medico_intestatario_titolo, medico_intestatario_nome, medico_intestatario_cognome, medico_intestatario_codice_fiscale, medico_intestatario_codice_regionale_mmg, medico_titolare_descrizione_struttura, medico_titolare_codice_struttura, medico_titolare_asl_di_convenzione, medico_titolare_tipo_contratto, medico_titolare_titolo, medico_titolare_nome, medico_titolare_cognome, medico_titolare_codice_fiscale, medico_titolare_codice_regionale_mmg, medico_firmatario_descrizione_struttura, medico_firmatario_codice_struttura, medico_firmatario_asl_di_convenzione, medico_firmatario_tipo_contratto, medico_firmatario_titolo, medico_firmatario_nome, medico_firmatario_cognome, medico_firmatario_codice_fiscale, medico_firmatario_codice_regionale_mmg, riquadro_numero_esenzione, marca_non_esente, quesito_diagnostico, descrizione_regionale_esenzione, codice_regionale_esenzione, descrizione_nazionale_esenzione, codice_nazionale_esenzione, nome_esenzione, codice_mw_esenzione, effective_time, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, diagnosi, sintesi, motivo, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipo_ricetta, tipologia_della_prescrizione_descrizione_qualifier_2, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_1, contatore_prestazioni_non_di_tipo_accesso_successivo, tipo_di_prescrizione, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_generatore_identificativo_impegnativa, OID_HL7_IT_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento);
    }
}
