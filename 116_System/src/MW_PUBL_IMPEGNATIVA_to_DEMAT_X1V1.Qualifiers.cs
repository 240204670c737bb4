/*
 * Writes coded qualifier elements in the urn:hl7-org:v3 namespace into the XmlQueryOutput of an
 * XmlQueryRuntime, and walks a node tree to copy its text. bp and bq together emit one qualifier
 * sequence. bp writes a fixed TI qualifier and an optional TP qualifier, then hands every value on
 * to bq, which may add a second TP and a TR. Each qualifier is a name/value pair of empty elements
 * that carry the same code-system attributes. br walks a node recursively, sending elements with
 * one particular name to b and writing the string value of attribute, text and whitespace nodes.
 * Every method appends at the writer's current position, so the call order fixes the element order
 * in the result.
 */
#pragma warning disable 1591

    using System.Xml;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Xml.Xsl.Runtime;
    
    public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1
    {
        
        /// <summary>
        /// Starts the qualifier sequence with the TI qualifier, which is written every time. A TP
        /// qualifier follows only when the qualifier 1 code is non-empty, and bq then adds its own
        /// qualifiers. Of all its navigator parameters, only the two qualifier 1 values are read
        /// here; everything is forwarded to bq. Reading .Value on a null navigator throws
        /// NullReferenceException. A null qualifier 1 code therefore fails after the TI qualifier
        /// has already been written, leaving partial output.
        /// </summary>
        private static void bp(XmlQueryRuntime runtime, XPathNavigator assistito_asl_appartenenza_sigla_provincia, XPathNavigator assistito_asl_appartenenza_codice_regione, XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_residenza_cap, XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_numero_civico, XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_domicilio_cap, XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_numero_civico, XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_nascita_sigla_provincia, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_data, XPathNavigator assistito_sesso, XPathNavigator assistito_nome, XPathNavigator assistito_cognome, XPathNavigator assistito_codice_sanitario, XPathNavigator assistito_codice_fiscale, XPathNavigator medico_intestatario_descrizione_struttura, XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_asl_di_convenzione, XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_titolo, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_codice_fiscale, XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_titolare_descrizione_struttura, XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_asl_di_convenzione, XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_codice_fiscale, XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_firmatario_descrizione_struttura, XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_asl_di_convenzione, XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_titolo, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_codice_fiscale, XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator riquadro_numero_esenzione, XPathNavigator marca_non_esente, XPathNavigator quesito_diagnostico, XPathNavigator descrizione_regionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_nazionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator nome_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator effective_time, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator diagnosi, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, XPathNavigator tipo_di_prescrizione, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento)
        {
            // Output is fetched once, and every write below goes to this same XmlQueryOutput, so
            // the order of these calls is exactly the order of nodes in the result.
            XmlQueryOutput output = runtime.Output;
            // The checked start opens the outer qualifier with an empty prefix in the HL7 v3
            // namespace. The inner name and value elements use the same prefix and namespace, so
            // they need no declaration of their own.
            output.WriteStartElement("", "qualifier", "urn:hl7-org:v3");
            // The xsi and tool prefixes are declared on this qualifier, and the same two
            // declarations are repeated on every qualifier this file writes, so each qualifier
            // element carries both on its own.
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
            // Ends the qualifier's own attribute and namespace section. Declarations must come
            // before this call, and the name and value children only after it.
            output.StartElementContentUnchecked();
            // The name child carries the fixed code TI and its label. The name and value elements
            // both write their five attributes in this order: codeSystem, codeSystemName,
            // codeSystemVersion, code, displayName.
            output.WriteStartElementUnchecked("", "name", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("Classificazione Prescrizione");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemVersion");
            output.WriteStringUnchecked("1.0");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked("TI");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("displayName");
            output.WriteStringUnchecked("Tipologia intestazione");
            output.WriteEndAttributeUnchecked();
            // Starting element content and ending the element at once gives an empty name element
            // that holds only attributes; every name and value in this file follows this pattern.
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "name", "urn:hl7-org:v3");
            // The value child repeats the name's three code-system attributes; only its code and
            // displayName carry data.
            output.WriteStartElementUnchecked("", "value", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("Classificazione Prescrizione");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemVersion");
            output.WriteStringUnchecked("1.0");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("code");
            // The value code comes from codice_regione_di_convenzione, which is called with the
            // runtime on each pass; only its string Value is written.
            output.WriteStringUnchecked(@codice_regione_di_convenzione(runtime).Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("displayName");
            // displayName joins the fixed prefix with nome_regione's Value. For a value R the
            // attribute reads "Ricetta SSN - R"; an empty value leaves "Ricetta SSN - " with its
            // trailing space.
            output.WriteStringUnchecked("Ricetta SSN - " + @nome_regione(runtime).Value);
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "value", "urn:hl7-org:v3");
            // The checked end closes the TI qualifier opened by the checked start above. No
            // condition guards it, so within bp it always comes first, ahead of any TP.
            output.WriteEndElement();
            // Only the code's length decides whether this is written. An empty string value skips
            // the qualifier even when its description is set, while a code made only of whitespace
            // has length above zero and is written.
            if (tipologia_della_prescrizione_codice_qualifier_1.Value.Length > 0)
            {
                // Same layout as the TI qualifier; only the name's fixed code and label and the
                // value's code and displayName differ.
                output.WriteStartElement("", "qualifier", "urn:hl7-org:v3");
                output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "name", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("codeSystem");
                output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.1");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemName");
                output.WriteStringUnchecked("Classificazione Prescrizione");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemVersion");
                output.WriteStringUnchecked("1.0");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("code");
                output.WriteStringUnchecked("TP");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("displayName");
                output.WriteStringUnchecked("Tipologia prescrizione");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "name", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "value", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("codeSystem");
                output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.1");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemName");
                output.WriteStringUnchecked("Classificazione Prescrizione");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemVersion");
                output.WriteStringUnchecked("1.0");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("code");
                // Code and displayName are copied verbatim from the qualifier 1 navigators; an
                // empty description still produces an empty displayName attribute.
                output.WriteStringUnchecked(@tipologia_della_prescrizione_codice_qualifier_1.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("displayName");
                output.WriteStringUnchecked(@tipologia_della_prescrizione_descrizione_qualifier_1.Value);
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "value", "urn:hl7-org:v3");
                output.WriteEndElement();
            }
            // All values go on to bq, whose parameter list runs in a different order. Because
            // every parameter is an XPathNavigator, the compiler cannot catch a swapped argument,
            // so any change to either signature must keep each argument matched by name. Calling
            // this after the qualifier 1 block keeps the order TI, first TP, then bq's qualifiers.
            bq(runtime, id_univoco_del_documento, id_univoco_delle_revisioni, OID_HL7_IT_generatore_identificativo_impegnativa, descrizione_generatore_identificativo_impegnativa, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, tipo_di_prescrizione, contatore_prestazioni_non_di_tipo_accesso_successivo, tipologia_della_prescrizione_codice_qualifier_1, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_2, tipo_ricetta, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, motivo, sintesi, diagnosi, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, effective_time, codice_mw_esenzione, nome_esenzione, codice_nazionale_esenzione, descrizione_nazionale_esenzione, codice_regionale_esenzione, descrizione_regionale_esenzione, quesito_diagnostico, marca_non_esente, riquadro_numero_esenzione, medico_firmatario_codice_regionale_mmg, medico_firmatario_codice_fiscale, medico_firmatario_cognome, medico_firmatario_nome, medico_firmatario_titolo, medico_firmatario_tipo_contratto, medico_firmatario_asl_di_convenzione, medico_firmatario_codice_struttura, medico_firmatario_descrizione_struttura, medico_titolare_codice_regionale_mmg, medico_titolare_codice_fiscale, medico_titolare_cognome, medico_titolare_nome, medico_titolare_titolo, medico_titolare_tipo_contratto, medico_titolare_asl_di_convenzione, medico_titolare_codice_struttura, medico_titolare_descrizione_struttura, medico_intestatario_codice_regionale_mmg, medico_intestatario_codice_fiscale, medico_intestatario_cognome, medico_intestatario_nome, medico_intestatario_titolo, medico_intestatario_tipo_contratto, medico_intestatario_asl_di_convenzione, medico_intestatario_codice_struttura, medico_intestatario_descrizione_struttura, assistito_codice_fiscale, assistito_codice_sanitario, assistito_cognome, assistito_nome, assistito_sesso, assistito_nascita_data, assistito_nascita_comune, assistito_nascita_sigla_provincia, assistito_domicilio_via_piazza, assistito_domicilio_numero_civico, assistito_domicilio_comune, assistito_domicilio_cap, assistito_residenza_via_piazza, assistito_residenza_numero_civico, assistito_residenza_comune, assistito_residenza_cap, assistito_asl_appartenenza_codice_asl, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_sigla_provincia);
        }
        
        /// <summary>
        /// Continues bp's qualifier sequence with two optional qualifiers, in this order: a second
        /// TP built from the qualifier 2 values, then TR built from the ricetta values. Each is
        /// skipped on its own when its code's string value is empty. Together with bp, the sequence
        /// therefore holds zero, one or two TP qualifiers and at most one TR. Among its navigator
        /// parameters it reads only those four values.
        /// </summary>
        private static void bq(XmlQueryRuntime runtime, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator tipo_di_prescrizione, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator motivo, XPathNavigator sintesi, XPathNavigator diagnosi, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator effective_time, XPathNavigator codice_mw_esenzione, XPathNavigator nome_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator descrizione_nazionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_regionale_esenzione, XPathNavigator quesito_diagnostico, XPathNavigator marca_non_esente, XPathNavigator riquadro_numero_esenzione, XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator medico_firmatario_codice_fiscale, XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_titolo, XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_asl_di_convenzione, XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_descrizione_struttura, XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_titolare_codice_fiscale, XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_asl_di_convenzione, XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_descrizione_struttura, XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_intestatario_codice_fiscale, XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_titolo, XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_asl_di_convenzione, XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_descrizione_struttura, XPathNavigator assistito_codice_fiscale, XPathNavigator assistito_codice_sanitario, XPathNavigator assistito_cognome, XPathNavigator assistito_nome, XPathNavigator assistito_sesso, XPathNavigator assistito_nascita_data, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_sigla_provincia, XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_domicilio_numero_civico, XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_cap, XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_residenza_numero_civico, XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_cap, XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_asl_appartenenza_codice_regione, XPathNavigator assistito_asl_appartenenza_sigla_provincia)
        {
            XmlQueryOutput output = runtime.Output;
            // Uses the same TP name code as bp's optional qualifier. When both qualifier codes are
            // non-empty, the output holds two consecutive TP qualifiers that differ only in their
            // value code and displayName.
            if (tipologia_della_prescrizione_codice_qualifier_2.Value.Length > 0)
            {
                output.WriteStartElement("", "qualifier", "urn:hl7-org:v3");
                output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "name", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("codeSystem");
                output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.1");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemName");
                output.WriteStringUnchecked("Classificazione Prescrizione");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemVersion");
                output.WriteStringUnchecked("1.0");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("code");
                output.WriteStringUnchecked("TP");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("displayName");
                output.WriteStringUnchecked("Tipologia prescrizione");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "name", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "value", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("codeSystem");
                output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.1");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemName");
                output.WriteStringUnchecked("Classificazione Prescrizione");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemVersion");
                output.WriteStringUnchecked("1.0");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("code");
                // Code and displayName come verbatim from the qualifier 2 navigators; an empty
                // description is written as an empty attribute.
                output.WriteStringUnchecked(@tipologia_della_prescrizione_codice_qualifier_2.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("displayName");
                output.WriteStringUnchecked(@tipologia_della_prescrizione_descrizione_qualifier_2.Value);
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "value", "urn:hl7-org:v3");
                output.WriteEndElement();
            }
            // The TR qualifier depends on tipologia_della_ricetta_codice alone. Its description
            // may be empty and is then written as an empty displayName.
            if (tipologia_della_ricetta_codice.Value.Length > 0)
            {
                output.WriteStartElement("", "qualifier", "urn:hl7-org:v3");
                output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "name", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("codeSystem");
                output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.1");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemName");
                output.WriteStringUnchecked("Classificazione Prescrizione");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemVersion");
                output.WriteStringUnchecked("1.0");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("code");
                // The name gets the fixed code TR labelled Tipo ricetta; the value element below
                // carries the actual ricetta code and description.
                output.WriteStringUnchecked("TR");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("displayName");
                output.WriteStringUnchecked("Tipo ricetta");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "name", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "value", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("codeSystem");
                output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.1");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemName");
                output.WriteStringUnchecked("Classificazione Prescrizione");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemVersion");
                output.WriteStringUnchecked("1.0");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("code");
                output.WriteStringUnchecked(@tipologia_della_ricetta_codice.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("displayName");
                output.WriteStringUnchecked(@tipologia_della_ricetta_descrizione.Value);
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "value", "urn:hl7-org:v3");
                output.WriteEndElement();
            }
        }
        
        /// <summary>
        /// Walks a node recursively. An element whose name matches the runtime's name entries 0 and
        /// 1 is passed to b. Root nodes and all other elements are descended child by child.
        /// Attribute, text and whitespace nodes have their string value written. Namespace,
        /// processing-instruction and comment nodes produce no output. Recursion goes as deep as
        /// the tree nests below the starting node.
        /// </summary>
        private static void br(XmlQueryRuntime runtime, XPathNavigator navigator)
        {
            XmlQueryOutput output = runtime.Output;
            // The node-type test runs first, so IsQNameEqual is asked only about elements. On a
            // match the walk stops at this node, and its children are not visited here.
            if (navigator.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(navigator, 0, 1))
            {
                b(runtime, navigator);
                return;
            }
            // The iterator is a struct and is set up only on the branch that walks children.
            ContentIterator contentIterator = default(ContentIterator);
            // Bit test over XPathNodeType values: 508 sets bits 2 through 8 (Attribute, Namespace,
            // Text, SignificantWhitespace, Whitespace, ProcessingInstruction, Comment), so the
            // result is zero only for Root (0) and Element (1). Example: an Element gives 1 << 1 =
            // 2, and 2 & 508 = 0, so its children are visited.
            if (((1 << (int)navigator.NodeType) & 508) == 0)
            {
                // Visits the node's content children in document order. Each child goes through
                // the same dispatch, so matching elements nested at any depth still reach b.
                contentIterator.Create(navigator);
                while (contentIterator.MoveNext())
                {
                    br(runtime, contentIterator.Current);
                }
            }
            else
            {
                // 395 sets bits 0, 1, 3, 7 and 8 (Root, Element, Namespace, ProcessingInstruction,
                // Comment). Root and Element were handled above, so zero here means Attribute,
                // Text, SignificantWhitespace or Whitespace. Example: Text gives 1 << 4 = 16, and
                // 16 & 395 = 0, so it is written; Comment gives 256, which is non-zero, so nothing
                // is written.
                if (((1 << (int)navigator.NodeType) & 395) == 0)
                {
                    // The checked WriteString emits the value as text at the writer's current
                    // position, so an attribute node reached here contributes its value as text
                    // content, not as an attribute.
                    output.WriteString(navigator.Value);
                }
            }
        }
    }
#pragma warning restore 1591
