/*
 * Writes, through the XSLT runtime's output writer, the HL7 v3 entryRelationship elements that
 * follow one drug prescription: a reason entry carrying an ICD-9CM code, an optional annotation
 * entry, and a supply entry with the package quantity. The reason entry is an observation when the
 * prescription number converts to 1 and an act otherwise. All writing goes into runtime.Output in
 * sequence, so the sibling elements appear exactly in the order the calls are made. After the
 * supply entry, the method passes its whole parameter set, reordered, to bj, whose output follows
 * directly in the same stream.
 */
#pragma warning disable 1591

using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1
{
    /// <summary>
    /// Only five of these parameters are read here: the ICD-9CM code and description, the
    /// prescription number, the annotation text and the package quantity. Every other navigator is
    /// only forwarded to bj. The five that are read are dereferenced through Value without a null
    /// check, so they must be non-null.
    /// </summary>
    private static void WritePrescriptionReasonAndSupply(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator descrizione_icd9_cm, XPathNavigator descrizione_icd9_cm_problema_mw, XPathNavigator codice_icd9_cm, XPathNavigator codice_icd9_cm_problema_mw, XPathNavigator io_id_problema, XPathNavigator posologia, XPathNavigator codice_nota_AIFA, XPathNavigator confezioni_quantita, XPathNavigator io_id_prescrizione_farmaco, XPathNavigator motivo_per_non_sostituibile, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator nome_equivalenza, XPathNavigator codice_equivalenza, XPathNavigator modo_farmaco_stampato, XPathNavigator descrizione_farmaco, XPathNavigator prescrizioni_annotazione_farmaco, XPathNavigator codice_atc_principio_attivo, XPathNavigator codice_aic_farmaco, XPathNavigator n_prescrizione_2, XPathNavigator assistito_asl_appartenenza_sigla_provincia, XPathNavigator assistito_asl_appartenenza_codice_regione, XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_residenza_cap, XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_numero_civico, XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_domicilio_cap, XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_numero_civico, XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_nascita_sigla_provincia, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_data, XPathNavigator assistito_sesso, XPathNavigator assistito_nome, XPathNavigator assistito_cognome, XPathNavigator assistito_codice_sanitario, XPathNavigator assistito_codice_fiscale, XPathNavigator medico_intestatario_descrizione_struttura, XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_asl_di_convenzione, XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_titolo, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_codice_fiscale, XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_titolare_descrizione_struttura, XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_asl_di_convenzione, XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_codice_fiscale, XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_firmatario_descrizione_struttura, XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_asl_di_convenzione, XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_titolo, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_codice_fiscale, XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator riquadro_numero_esenzione, XPathNavigator marca_non_esente, XPathNavigator quesito_diagnostico, XPathNavigator descrizione_regionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_nazionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator nome_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator effective_time, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator diagnosi, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, XPathNavigator tipo_di_prescrizione, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento)
    {
        // Caches the runtime's writer. Every element below is appended at its current position, so
        // the caller must have an element open that can take entryRelationship children when this
        // method runs.
        XmlQueryOutput output = runtime.Output;
        if (XsltConvert.ToDouble(n_prescrizione_2.Value) == 1.0) {
            // The outer element uses the checked WriteStartElement, and the matching checked
            // WriteEndElement closes it. The nested elements use the Unchecked forms, which rely
            // on the exact start, attributes, content and end order written here.
            output.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
            // The xsi and tool prefixes are declared again on each entryRelationship this method
            // writes, so every one of these elements carries both declarations.
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
            // typeCode RSON marks this relationship as a reason for the enclosing entry.
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("RSON");
            output.WriteEndAttributeUnchecked();
            // All attributes of an element are written before StartElementContentUnchecked, and
            // its children only after it. Empty elements such as id and code below still call it
            // before being closed.
            output.StartElementContentUnchecked();
            // Only the element name and classCode (observation with OBS) differ from the else
            // branch. The id and code children are written identically in both branches.
            output.WriteStartElementUnchecked("", "observation", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("OBS");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("moodCode");
            output.WriteStringUnchecked("EVN");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // The id's root and extension are fixed strings that do not depend on any input, so
            // every reason entry written here has the same identifier.
            output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("root");
            output.WriteStringUnchecked("1.2.3.4");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("extension");
            output.WriteStringUnchecked("imp_1");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
            // The code element names the code system by both its identifier and the name ICD-9CM,
            // then copies the diagnosis code and description from the input.
            output.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.6.103");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("ICD-9CM");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("code");
            // Code and displayName are copied as given. An empty navigator value produces an empty
            // attribute, and the element is still written.
            output.WriteStringUnchecked(codice_icd9_cm.Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("displayName");
            output.WriteStringUnchecked(descrizione_icd9_cm.Value);
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
            // Elements are closed innermost first: code, then observation, then the
            // entryRelationship through the checked WriteEndElement that pairs with the checked
            // start above.
            output.WriteEndElementUnchecked("", "observation", "urn:hl7-org:v3");
            output.WriteEndElement();
        }
        else {
            // This branch has the same structure as the one above, with act and ACT in place of
            // observation and OBS. A change to the id or code written here needs the same change
            // in both branches.
            output.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("RSON");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // In this branch the reason is written as an act with classCode ACT instead of an
            // observation.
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
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
            // Closes act and then the entryRelationship, mirroring the close order of the
            // observation branch.
            output.WriteEndElementUnchecked("", "act", "urn:hl7-org:v3");
            output.WriteEndElement();
        }
        // Tests the length of the string value. An empty annotation skips this block entirely,
        // while any non-empty text, even whitespace only, produces the annotation entry.
        if (prescrizioni_annotazione_farmaco.Value.Length > 0) {
            // This entry is written after the reason entry and before the supply entry, so when
            // present it sits between them.
            output.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("SUBJ");
            output.WriteEndAttributeUnchecked();
            // Besides typeCode SUBJ, this relationship sets inversionInd to true. Neither the
            // reason entry nor the supply entry sets it.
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
            // The act is coded with the fixed LOINC code displayed as Annotation Comment. The
            // code, code system, system name and version are all constant strings.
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
            output.WriteStartAttributeUnchecked("codeSystemVersion");
            output.WriteStringUnchecked("2.19");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
            // The annotation text itself is not written inline. The text element holds only a
            // reference element whose value is built from the prescription number.
            output.WriteStartElementUnchecked("", "text", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "reference", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("value");
            // Plain string concatenation of the prefix with the raw prescription-number text. A
            // value of "3" gives "#NOTA_3", and "3.0" would give "#NOTA_3.0", because no numeric
            // conversion happens here, unlike the branch test above.
            output.WriteStringUnchecked("#NOTA_"+n_prescrizione_2.Value);
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "reference", "urn:hl7-org:v3");
            output.WriteEndElementUnchecked("", "text", "urn:hl7-org:v3");
            output.WriteEndElementUnchecked("", "act", "urn:hl7-org:v3");
            // Closes the annotation entryRelationship, after reference, text and act have been
            // closed in that order.
            output.WriteEndElement();
        }
        // The supply entry is written unconditionally: after the reason entry, and after the
        // annotation when one is present.
        output.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.WriteStartAttributeUnchecked("typeCode");
        // typeCode COMP ties the supply to the enclosing entry as a component.
        output.WriteStringUnchecked("COMP");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "supply", "urn:hl7-org:v3");
        output.WriteStartAttributeUnchecked("classCode");
        output.WriteStringUnchecked("SPLY");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("moodCode");
        // moodCode RQO (request) differs from the EVN used by the reason and annotation elements
        // above.
        output.WriteStringUnchecked("RQO");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // independentInd is always written with the fixed value false.
        output.WriteStartElementUnchecked("", "independentInd", "urn:hl7-org:v3");
        output.WriteStartAttributeUnchecked("value");
        output.WriteStringUnchecked("false");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("", "independentInd", "urn:hl7-org:v3");
        output.WriteStartElementUnchecked("", "quantity", "urn:hl7-org:v3");
        output.WriteStartAttributeUnchecked("value");
        // The quantity is copied verbatim, with no numeric conversion or range check. "2" stays
        // "2", and an empty input yields an empty value attribute.
        output.WriteStringUnchecked(confezioni_quantita.Value);
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("", "quantity", "urn:hl7-org:v3");
        output.WriteEndElementUnchecked("", "supply", "urn:hl7-org:v3");
        // Closes the supply entryRelationship. The writer is then back at the level of the
        // caller's open element, which is where bj continues writing.
        output.WriteEndElement();
        // bj runs only after all three entries, so whatever it writes follows them in the output.
        // The arguments are passed in an order that differs from this method's parameter list,
        // with document identifiers first and the ICD-9CM description last. Adding or moving a
        // parameter therefore means editing both lists separately.
        bj(runtime, context, id_univoco_del_documento, id_univoco_delle_revisioni, OID_HL7_IT_generatore_identificativo_impegnativa, descrizione_generatore_identificativo_impegnativa, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, tipo_di_prescrizione, contatore_prestazioni_non_di_tipo_accesso_successivo, tipologia_della_prescrizione_codice_qualifier_1, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_2, tipo_ricetta, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, motivo, sintesi, diagnosi, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, effective_time, codice_mw_esenzione, nome_esenzione, codice_nazionale_esenzione, descrizione_nazionale_esenzione, codice_regionale_esenzione, descrizione_regionale_esenzione, quesito_diagnostico, marca_non_esente, riquadro_numero_esenzione, medico_firmatario_codice_regionale_mmg, medico_firmatario_codice_fiscale, medico_firmatario_cognome, medico_firmatario_nome, medico_firmatario_titolo, medico_firmatario_tipo_contratto, medico_firmatario_asl_di_convenzione, medico_firmatario_codice_struttura, medico_firmatario_descrizione_struttura, medico_titolare_codice_regionale_mmg, medico_titolare_codice_fiscale, medico_titolare_cognome, medico_titolare_nome, medico_titolare_titolo, medico_titolare_tipo_contratto, medico_titolare_asl_di_convenzione, medico_titolare_codice_struttura, medico_titolare_descrizione_struttura, medico_intestatario_codice_regionale_mmg, medico_intestatario_codice_fiscale, medico_intestatario_cognome, medico_intestatario_nome, medico_intestatario_titolo, medico_intestatario_tipo_contratto, medico_intestatario_asl_di_convenzione, medico_intestatario_codice_struttura, medico_intestatario_descrizione_struttura, assistito_codice_fiscale, assistito_codice_sanitario, assistito_cognome, assistito_nome, assistito_sesso, assistito_nascita_data, assistito_nascita_comune, assistito_nascita_sigla_provincia, assistito_domicilio_via_piazza, assistito_domicilio_numero_civico, assistito_domicilio_comune, assistito_domicilio_cap, assistito_residenza_via_piazza, assistito_residenza_numero_civico, assistito_residenza_comune, assistito_residenza_cap, assistito_asl_appartenenza_codice_asl, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_sigla_provincia, n_prescrizione_2, codice_aic_farmaco, codice_atc_principio_attivo, prescrizioni_annotazione_farmaco, descrizione_farmaco, modo_farmaco_stampato, codice_equivalenza, nome_equivalenza, codice_motivo_per_non_sostituibile, motivo_per_non_sostituibile, io_id_prescrizione_farmaco, confezioni_quantita, codice_nota_AIFA, posologia, io_id_problema, codice_icd9_cm_problema_mw, codice_icd9_cm, descrizione_icd9_cm_problema_mw, descrizione_icd9_cm);
    }
}

#pragma warning restore 1591
