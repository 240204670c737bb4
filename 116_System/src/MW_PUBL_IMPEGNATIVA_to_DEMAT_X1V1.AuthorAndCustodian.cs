/*
 * Writes the author and custodian header elements of an HL7 v3 document (namespace urn:hl7-org:v3)
 * through the XSLT runtime's XmlQueryOutput, then calls ag to carry on with the same data. The
 * single method af takes one XPathNavigator per input field, but only a few feed this part:
 * effective_time, the firmatario fields, and values returned by helpers that take only the
 * runtime. Every element is built as start tag, then attributes, then
 * StartElementContentUnchecked, then content or end tag, and the order of these calls must follow
 * the nesting of the output. Two blocks depend on whether codice_regione_di_convenzione equals
 * "100": the call to e and a representedOrganization element. Once custodian is closed, every
 * navigator goes on to ag, so whatever ag writes follows custodian in the output.
 */
#pragma warning disable 1591

    using System;
    using System.Xml.Schema;
    using System.Xml.Xsl;
    using System.Xml.Xsl.Runtime;
    using System.Xml.XPath;
    
    
    public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1 {
                /// <summary>
                /// Takes each field as an XPathNavigator and reads its Value directly, so every
                /// parameter used here must be non-null or a NullReferenceException is thrown. An
                /// empty value is not an error: most empty strings come out as empty attributes or
                /// empty elements. The parameter order here is the reverse of the order ag expects
                /// after root, so a new parameter must go into both lists at matching positions.
                /// </summary>
                private static void af(XmlQueryRuntime runtime, XPathNavigator root, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator tipo_di_prescrizione, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator motivo, XPathNavigator sintesi, XPathNavigator diagnosi, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator effective_time, XPathNavigator codice_mw_esenzione, XPathNavigator nome_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator descrizione_nazionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_regionale_esenzione, XPathNavigator quesito_diagnostico, XPathNavigator marca_non_esente, XPathNavigator riquadro_numero_esenzione, XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator medico_firmatario_codice_fiscale, XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_titolo, XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_asl_di_convenzione, XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_descrizione_struttura, XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_titolare_codice_fiscale, XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_asl_di_convenzione, XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_descrizione_struttura, XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_intestatario_codice_fiscale, XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_titolo, XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_asl_di_convenzione, XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_descrizione_struttura, XPathNavigator assistito_codice_fiscale, XPathNavigator assistito_codice_sanitario, XPathNavigator assistito_cognome, XPathNavigator assistito_nome, XPathNavigator assistito_sesso, XPathNavigator assistito_nascita_data, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_sigla_provincia, XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_domicilio_numero_civico, XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_cap, XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_residenza_numero_civico, XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_cap, XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_asl_appartenenza_codice_regione, XPathNavigator assistito_asl_appartenenza_sigla_provincia) {
            // All writes below go to this one shared writer, so the order of calls fixes the shape
            // of the document.
            XmlQueryOutput output = runtime.Output;
            // The checked WriteStartElement opens the top-level author element. The xsi and tool
            // prefixes are declared on it and again on custodian, because the two are siblings and
            // neither inherits the other's declarations.
            output.WriteStartElement("", "author", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
            output.StartElementContentUnchecked();
            // time has a value attribute and no content, so content is started and the element is
            // closed right away, giving an empty element with only the attribute.
            output.WriteStartElementUnchecked("", "time", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("value");
            output.WriteStringUnchecked(effective_time.Value);
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "time", "urn:hl7-org:v3");
            // assignedAuthor is opened with the checked call. Whether its content has started yet
            // depends on the branch below.
            output.WriteStartElement("", "assignedAuthor", "urn:hl7-org:v3");
            // The regional id element appears only when the regional code is non-empty. For
            // example, "" skips the whole id element, while "12345" writes it with extension
            // "12345".
            if ((medico_firmatario_codice_regionale_mmg.Value.Length > 0)) {
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("root");
                // root and assigningAuthorityName come from helper members that take only the
                // runtime, not from the parameters.
                output.WriteStringUnchecked(OID_HL7_IT_codice_regionale_mmg(runtime).Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("extension");
                output.WriteStringUnchecked(medico_firmatario_codice_regionale_mmg.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("assigningAuthorityName");
                output.WriteStringUnchecked(nome_regione(runtime).Value);
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
            }
            // The checked WriteStartElement is needed here: if the branch above was skipped,
            // assignedAuthor is still taking attributes, and the checked form lets the writer
            // start its content before opening id. The unchecked form would assume content had
            // already begun.
            output.WriteStartElement("", "id", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("root");
            output.WriteStringUnchecked(OID_HL7_IT_codice_fiscale(runtime).Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("extension");
            output.WriteStringUnchecked(medico_firmatario_codice_fiscale.Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("assigningAuthorityName");
            // Unlike the regional id, this fiscal-code id is always written. Its authority name is
            // a fixed literal, and its extension is written even when the fiscal code is empty.
            output.WriteStringUnchecked("Ministero Economia e Finanze");
            output.WriteEndAttributeUnchecked();
            // Closes the id opened with the checked call, so the checked end call is used to match
            // it.
            output.WriteEndElement();
            // An ordinal string comparison. Only the exact value "100" passes, so "100 " or "0100"
            // skips the call to e. The helper is called again for the same test further down
            // instead of being cached.
            if (string.Equals(codice_regione_di_convenzione(runtime).Value, "100")) {
                e(runtime, medico_firmatario_tipo_contratto);
            }
            // assignedPerson is written on every path, after the ids and after anything e writes,
            // and before the optional organization, so its position under assignedAuthor does not
            // depend on the region.
            output.WriteStartElementUnchecked("", "assignedPerson", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "name", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            // name always holds prefix, given and family, in that order. Empty title or name
            // values give empty elements, not missing ones.
            output.WriteStartElementUnchecked("", "prefix", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(medico_firmatario_titolo.Value);
            output.WriteEndElementUnchecked("", "prefix", "urn:hl7-org:v3");
            output.WriteStartElementUnchecked("", "given", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(medico_firmatario_nome.Value);
            output.WriteEndElementUnchecked("", "given", "urn:hl7-org:v3");
            output.WriteStartElementUnchecked("", "family", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(medico_firmatario_cognome.Value);
            output.WriteEndElementUnchecked("", "family", "urn:hl7-org:v3");
            output.WriteEndElementUnchecked("", "name", "urn:hl7-org:v3");
            output.WriteEndElementUnchecked("", "assignedPerson", "urn:hl7-org:v3");
            // The same "100" test as above decides whether representedOrganization is written.
            // Both blocks are therefore written together or both skipped.
            if (string.Equals(codice_regione_di_convenzione(runtime).Value, "100")) {
                output.WriteStartElementUnchecked("", "representedOrganization", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("root");
                // In this branch, the organization id uses a fixed root and the authority name
                // "Regione Umbria" as literals. Only the extension, the firmatario's structure
                // code, comes from the input.
                output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.100.4.12");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("assigningAuthorityName");
                output.WriteStringUnchecked("Regione Umbria");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("extension");
                output.WriteStringUnchecked(medico_firmatario_codice_struttura.Value);
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "name", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                // The structure description goes in as element text, so an empty description gives
                // an empty name element.
                output.WriteStringUnchecked(medico_firmatario_descrizione_struttura.Value);
                output.WriteEndElementUnchecked("", "name", "urn:hl7-org:v3");
                // asOrganizationPartOf nests a second id inside the organization, with a fixed
                // root and the literal authority "Ministero della Salute".
                output.WriteStartElementUnchecked("", "asOrganizationPartOf", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("root");
                output.WriteStringUnchecked("2.16.840.1.113883.2.9.4.1.1");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("assigningAuthorityName");
                output.WriteStringUnchecked("Ministero della Salute");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("extension");
                // The extension is the region code joined to the ASL code with no separator. Since
                // this branch runs only when the region code is "100", an ASL value of "201" gives
                // "100201", and an empty ASL value gives just "100".
                output.WriteStringUnchecked((codice_regione_di_convenzione(runtime).Value + medico_firmatario_asl_di_convenzione.Value));
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
                output.WriteEndElementUnchecked("", "asOrganizationPartOf", "urn:hl7-org:v3");
                output.WriteEndElementUnchecked("", "representedOrganization", "urn:hl7-org:v3");
            }
            // The first call closes assignedAuthor and the second closes author. Both use the
            // checked form, matching the checked calls that opened those elements.
            output.WriteEndElement();
            output.WriteEndElement();
            // custodian is a second top-level sibling of author, with its own namespace
            // declarations, and it is opened with the checked call.
            output.WriteStartElement("", "custodian", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
            output.StartElementContentUnchecked();
            // assignedCustodian and representedCustodianOrganization hold just one id. The code
            // writes nothing else inside them.
            output.WriteStartElementUnchecked("", "assignedCustodian", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "representedCustodianOrganization", "urn:hl7-org:v3");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("root");
            // The custodian id's root and extension come from runtime-only helpers, so they do not
            // depend on any of the navigators passed in. Only the authority name is a literal.
            output.WriteStringUnchecked(OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale(runtime).Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("extension");
            output.WriteStringUnchecked(identificativo_organizzazione_incaricata_della_custodia_del_documento_originale(runtime).Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("assigningAuthorityName");
            output.WriteStringUnchecked("Ministero della Salute");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
            output.WriteEndElementUnchecked("", "representedCustodianOrganization", "urn:hl7-org:v3");
            output.WriteEndElementUnchecked("", "assignedCustodian", "urn:hl7-org:v3");
            // Closes custodian with the checked call that pairs with its checked start. After
            // this, author and custodian are both complete.
            output.WriteEndElement();
            // Passes root and every navigator to ag in reverse of af's parameter order, ending
            // with id_univoco_del_documento. Because the author and custodian end tags are already
            // written, ag's output becomes their following sibling content.
            ag(runtime, root, assistito_asl_appartenenza_sigla_provincia, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_codice_asl, assistito_residenza_cap, assistito_residenza_comune, assistito_residenza_numero_civico, assistito_residenza_via_piazza, assistito_domicilio_cap, assistito_domicilio_comune, assistito_domicilio_numero_civico, assistito_domicilio_via_piazza, assistito_nascita_sigla_provincia, assistito_nascita_comune, assistito_nascita_data, assistito_sesso, assistito_nome, assistito_cognome, assistito_codice_sanitario, assistito_codice_fiscale, medico_intestatario_descrizione_struttura, medico_intestatario_codice_struttura, medico_intestatario_asl_di_convenzione, medico_intestatario_tipo_contratto, medico_intestatario_titolo, medico_intestatario_nome, medico_intestatario_cognome, medico_intestatario_codice_fiscale, medico_intestatario_codice_regionale_mmg, medico_titolare_descrizione_struttura, medico_titolare_codice_struttura, medico_titolare_asl_di_convenzione, medico_titolare_tipo_contratto, medico_titolare_titolo, medico_titolare_nome, medico_titolare_cognome, medico_titolare_codice_fiscale, medico_titolare_codice_regionale_mmg, medico_firmatario_descrizione_struttura, medico_firmatario_codice_struttura, medico_firmatario_asl_di_convenzione, medico_firmatario_tipo_contratto, medico_firmatario_titolo, medico_firmatario_nome, medico_firmatario_cognome, medico_firmatario_codice_fiscale, medico_firmatario_codice_regionale_mmg, riquadro_numero_esenzione, marca_non_esente, quesito_diagnostico, descrizione_regionale_esenzione, codice_regionale_esenzione, descrizione_nazionale_esenzione, codice_nazionale_esenzione, nome_esenzione, codice_mw_esenzione, effective_time, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, diagnosi, sintesi, motivo, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipo_ricetta, tipologia_della_prescrizione_descrizione_qualifier_2, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_1, contatore_prestazioni_non_di_tipo_accesso_successivo, tipo_di_prescrizione, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_generatore_identificativo_impegnativa, OID_HL7_IT_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento);
        }
    }

#pragma warning restore 1591
