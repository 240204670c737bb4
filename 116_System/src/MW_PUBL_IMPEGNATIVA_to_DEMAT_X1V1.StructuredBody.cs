/*
 * Writes the opening of an HL7 v3 document body to runtime.Output and fills in its exemptions
 * section. Execute0 opens component and structuredBody. It then writes one section whose narrative
 * text and coded act are chosen by the whitespace-normalized value of marca_non_esente and by
 * comparing the exemption code fields. After closing that section it calls Execute1, which writes
 * nothing itself and hands the same navigators to Execute2, so output written during that call
 * lands inside structuredBody before Execute0 writes the two closing tags. The only shared state
 * is the single XmlQueryOutput, so the nesting of the document depends entirely on the order of
 * these writes and calls.
 */
#pragma warning disable 1591

using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1 {

    /// <summary>
    /// Some navigators are read here: marca_non_esente, nome_esenzione, riquadro_numero_esenzione,
    /// the national and regional exemption codes, and the Esenzioni LOINC code and description.
    /// Each of these must be non-null, since .Value is taken without a check; the rest are only
    /// passed along. The parameters are declared in the reverse of Execute1's order, and all share
    /// the type XPathNavigator, so a call with two arguments swapped still compiles and silently
    /// writes values into the wrong places.
    /// </summary>
    private static void Execute0(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator assistito_asl_appartenenza_sigla_provincia, XPathNavigator assistito_asl_appartenenza_codice_regione, XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_residenza_cap, XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_numero_civico, XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_domicilio_cap, XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_numero_civico, XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_nascita_sigla_provincia, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_data, XPathNavigator assistito_sesso, XPathNavigator assistito_nome, XPathNavigator assistito_cognome, XPathNavigator assistito_codice_sanitario, XPathNavigator assistito_codice_fiscale, XPathNavigator medico_intestatario_descrizione_struttura, XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_asl_di_convenzione, XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_titolo, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_codice_fiscale, XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_titolare_descrizione_struttura, XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_asl_di_convenzione, XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_codice_fiscale, XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_firmatario_descrizione_struttura, XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_asl_di_convenzione, XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_titolo, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_codice_fiscale, XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator riquadro_numero_esenzione, XPathNavigator marca_non_esente, XPathNavigator quesito_diagnostico, XPathNavigator descrizione_regionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_nazionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator nome_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator effective_time, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator diagnosi, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, XPathNavigator tipo_di_prescrizione, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento) {
        // Every write in this method goes to this one output object, so the order of statements is
        // exactly the order of markup in the result.
        XmlQueryOutput output = runtime.Output;
        // Opened with the checked WriteStartElement rather than the Unchecked variant, so it is
        // closed by the name-less WriteEndElement that runs last, after Execute1 returns.
        output.WriteStartElement(string.Empty, "component", "urn:hl7-org:v3");
        // Declared on the outermost element so both prefixes are in scope for every descendant,
        // including what is written during Execute1; no markup written in this method uses either
        // prefix.
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        // Also opened with the checked writer and closed by the first of the two WriteEndElement
        // calls after Execute1, so it encloses the exemptions component and everything written
        // after it.
        output.WriteStartElement(string.Empty, "structuredBody", "urn:hl7-org:v3");
        // Attributes may only be written between a start tag and StartElementContentUnchecked;
        // both attributes of structuredBody come before the content call below.
        output.WriteStartAttributeUnchecked(string.Empty, "moodCode", string.Empty);
        output.WriteStringUnchecked("EVN");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked(string.Empty, "classCode", string.Empty);
        output.WriteStringUnchecked("DOCBODY");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // Wraps the exemptions section in its own component, closed just before the Execute1 call,
        // so this section is always the first child of structuredBody.
        output.WriteStartElementUnchecked(string.Empty, "component", "urn:hl7-org:v3");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked(string.Empty, "section", "urn:hl7-org:v3");
        output.StartElementContentUnchecked();
        // The section code takes its value and displayName from the caller-supplied LOINC pair for
        // the exemptions section, while code system identifier, name and version are fixed
        // strings.
        output.WriteStartElementUnchecked(string.Empty, "code", "urn:hl7-org:v3");
        output.WriteStartAttributeUnchecked(string.Empty, "code", string.Empty);
        output.WriteStringUnchecked(codice_LOINC_relativo_a_section_Esenzioni.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked(string.Empty, "displayName", string.Empty);
        output.WriteStringUnchecked(descrizione_del_codice_LOINC_relativo_a_section_Esenzioni.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked(string.Empty, "codeSystem", string.Empty);
        output.WriteStringUnchecked("2.16.840.1.113883.6.1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked(string.Empty, "codeSystemName", string.Empty);
        output.WriteStringUnchecked("LOINC");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked(string.Empty, "codeSystemVersion", string.Empty);
        output.WriteStringUnchecked("2.19");
        output.WriteEndAttributeUnchecked();
        // code carries no content; starting and ending it at once yields an empty element holding
        // only the attributes above.
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked(string.Empty, "code", "urn:hl7-org:v3");
        // The title is a fixed literal and does not use the LOINC description passed in.
        output.WriteStartElementUnchecked(string.Empty, "title", "urn:hl7-org:v3");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("Esenzioni");
        output.WriteEndElementUnchecked(string.Empty, "title", "urn:hl7-org:v3");
        // text has no attributes; each branch below starts its content itself, so
        // StartElementContentUnchecked runs exactly once on either path.
        output.WriteStartElementUnchecked(string.Empty, "text", "urn:hl7-org:v3");
        // Exempt case: the value, after NormalizeSpace trims and collapses whitespace, must equal
        // "false" under an ordinal, case-sensitive comparison. For example " false " matches,
        // while "False", "0" or an empty value fall to the else branch and are rendered as no
        // exemption.
        if (string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(marca_non_esente.Value), "false")) {
            output.StartElementContentUnchecked();
            // Narrative prefix, followed by an inline content element that carries the exemption
            // name.
            output.WriteStringUnchecked("Esenzione per: ");
            output.WriteStartElementUnchecked(string.Empty, "content", "urn:hl7-org:v3");
            // The ID esenz_1 is written in both branches, so the #esenz_1 reference inside
            // originalText below always resolves to an element of this narrative.
            output.WriteStartAttributeUnchecked(string.Empty, "ID", string.Empty);
            output.WriteStringUnchecked("esenz_1");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // nome_esenzione is written exactly as received, without the whitespace normalization
            // applied to the values used in the conditions.
            output.WriteStringUnchecked(nome_esenzione.Value);
            output.WriteEndElementUnchecked(string.Empty, "content", "urn:hl7-org:v3");
        }
        else {
            // Non-exempt case, meaning any value other than "false" after normalization: same
            // content element and ID, but with fixed text and no prefix.
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked(string.Empty, "content", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked(string.Empty, "ID", string.Empty);
            output.WriteStringUnchecked("esenz_1");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("Nessuna esenzione");
            output.WriteEndElementUnchecked(string.Empty, "content", "urn:hl7-org:v3");
        }
        // The narrative is closed before the entry, so the coded act follows it inside the same
        // section.
        output.WriteEndElementUnchecked(string.Empty, "text", "urn:hl7-org:v3");
        output.WriteStartElementUnchecked(string.Empty, "entry", "urn:hl7-org:v3");
        output.StartElementContentUnchecked();
        // The entry holds a single act with classCode ACT and moodCode EVN that states the
        // exemption in coded form.
        output.WriteStartElementUnchecked(string.Empty, "act", "urn:hl7-org:v3");
        output.WriteStartAttributeUnchecked(string.Empty, "classCode", string.Empty);
        output.WriteStringUnchecked("ACT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked(string.Empty, "moodCode", string.Empty);
        output.WriteStringUnchecked("EVN");
        output.WriteEndAttributeUnchecked();
        // Opened with the checked writer, so it is closed by the name-less WriteEndElement after
        // originalText rather than by an Unchecked end call.
        output.WriteStartElement(string.Empty, "code", "urn:hl7-org:v3");
        // codeSystemName is fixed and written before the branch, so it appears on the code element
        // in both cases; the branch adds only code and codeSystem.
        output.WriteStartAttributeUnchecked(string.Empty, "codeSystemName", string.Empty);
        output.WriteStringUnchecked("Tabella esenzioni");
        output.WriteEndAttributeUnchecked();
        // Same test as the narrative text uses. The coded attributes must agree with the text
        // chosen above, so if one condition is changed the other has to change with it.
        if (string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(marca_non_esente.Value), "false")) {
            output.WriteStartAttributeUnchecked(string.Empty, "code", string.Empty);
            // The code attribute is riquadro_numero_esenzione as received; only the comparisons in
            // the codeSystem choice normalize it.
            output.WriteStringUnchecked(riquadro_numero_esenzione.Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked(string.Empty, "codeSystem", string.Empty);
            // The code system is chosen by comparing normalized values. If the regional code
            // equals riquadro_numero_esenzione, the regional OID is used. Otherwise, if the
            // national code equals it, the national OID is used. Otherwise the regional OID is
            // used again. Example: with riquadro "X1", regional "R9" and national "X1", the result
            // is the national OID. If both codes are "X1", regional wins because it is tested
            // first, and if neither matches, the result is regional.
            output.WriteStringUnchecked((!string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(codice_regionale_esenzione.Value), System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(riquadro_numero_esenzione.Value))?(!string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(codice_nazionale_esenzione.Value), System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(riquadro_numero_esenzione.Value))?OID_HL7_IT_codeSystem_esenzioni_regionali(runtime).Value:OID_HL7_IT_codeSystem_esenzioni_nazionali(runtime).Value):OID_HL7_IT_codeSystem_esenzioni_regionali(runtime).Value));
            output.WriteEndAttributeUnchecked();
        }
        else {
            // Non-exempt case: a fixed code NE with a fixed codeSystem string; none of the
            // exemption code fields are consulted.
            output.WriteStartAttributeUnchecked(string.Empty, "code", string.Empty);
            output.WriteStringUnchecked("NE");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked(string.Empty, "codeSystem", string.Empty);
            output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.2");
            output.WriteEndAttributeUnchecked();
        }
        // Ends the attribute list of code; every attribute written in either branch must come
        // before this call.
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked(string.Empty, "originalText", "urn:hl7-org:v3");
        output.StartElementContentUnchecked();
        // originalText points back to the narrative through a reference whose value is the content
        // ID prefixed with #, so this literal and the two ID literals above must change together.
        output.WriteStartElementUnchecked(string.Empty, "reference", "urn:hl7-org:v3");
        output.WriteStartAttributeUnchecked(string.Empty, "value", string.Empty);
        output.WriteStringUnchecked("#esenz_1");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked(string.Empty, "reference", "urn:hl7-org:v3");
        output.WriteEndElementUnchecked(string.Empty, "originalText", "urn:hl7-org:v3");
        // Closes code; the Unchecked end calls that follow close act, entry, section and the
        // section's component, in reverse order of opening.
        output.WriteEndElement();
        output.WriteEndElementUnchecked(string.Empty, "act", "urn:hl7-org:v3");
        output.WriteEndElementUnchecked(string.Empty, "entry", "urn:hl7-org:v3");
        output.WriteEndElementUnchecked(string.Empty, "section", "urn:hl7-org:v3");
        output.WriteEndElementUnchecked(string.Empty, "component", "urn:hl7-org:v3");
        // Arguments run in the reverse of this method's parameter order, matching Execute1's
        // declaration. Markup written during this call nests inside structuredBody, because the
        // outer elements are closed only after it returns.
        Execute1(runtime, contextNode, id_univoco_del_documento, id_univoco_delle_revisioni, OID_HL7_IT_generatore_identificativo_impegnativa, descrizione_generatore_identificativo_impegnativa, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, tipo_di_prescrizione, contatore_prestazioni_non_di_tipo_accesso_successivo, tipologia_della_prescrizione_codice_qualifier_1, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_2, tipo_ricetta, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, motivo, sintesi, diagnosi, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, effective_time, codice_mw_esenzione, nome_esenzione, codice_nazionale_esenzione, descrizione_nazionale_esenzione, codice_regionale_esenzione, descrizione_regionale_esenzione, quesito_diagnostico, marca_non_esente, riquadro_numero_esenzione, medico_firmatario_codice_regionale_mmg, medico_firmatario_codice_fiscale, medico_firmatario_cognome, medico_firmatario_nome, medico_firmatario_titolo, medico_firmatario_tipo_contratto, medico_firmatario_asl_di_convenzione, medico_firmatario_codice_struttura, medico_firmatario_descrizione_struttura, medico_titolare_codice_regionale_mmg, medico_titolare_codice_fiscale, medico_titolare_cognome, medico_titolare_nome, medico_titolare_titolo, medico_titolare_tipo_contratto, medico_titolare_asl_di_convenzione, medico_titolare_codice_struttura, medico_titolare_descrizione_struttura, medico_intestatario_codice_regionale_mmg, medico_intestatario_codice_fiscale, medico_intestatario_cognome, medico_intestatario_nome, medico_intestatario_titolo, medico_intestatario_tipo_contratto, medico_intestatario_asl_di_convenzione, medico_intestatario_codice_struttura, medico_intestatario_descrizione_struttura, assistito_codice_fiscale, assistito_codice_sanitario, assistito_cognome, assistito_nome, assistito_sesso, assistito_nascita_data, assistito_nascita_comune, assistito_nascita_sigla_provincia, assistito_domicilio_via_piazza, assistito_domicilio_numero_civico, assistito_domicilio_comune, assistito_domicilio_cap, assistito_residenza_via_piazza, assistito_residenza_numero_civico, assistito_residenza_comune, assistito_residenza_cap, assistito_asl_appartenenza_codice_asl, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_sigla_provincia);
        // Closes structuredBody, the innermost element still open once Execute1 returns; this
        // holds only if the writes made during that call leave their own elements balanced.
        output.WriteEndElement();
        // Closes the outermost component opened at the start, which ends the body written by this
        // method.
        output.WriteEndElement();
    }

    /// <summary>
    /// Takes the same navigators as Execute0, declared in the reverse order, and writes no markup
    /// of its own; it only forwards them to Execute2. Keeping these parameter lists and the calls
    /// between them aligned is essential, because a misplaced argument is still type-correct and
    /// would not be caught at compile time.
    /// </summary>
    private static void Execute1(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator tipo_di_prescrizione, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator motivo, XPathNavigator sintesi, XPathNavigator diagnosi, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator effective_time, XPathNavigator codice_mw_esenzione, XPathNavigator nome_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator descrizione_nazionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_regionale_esenzione, XPathNavigator quesito_diagnostico, XPathNavigator marca_non_esente, XPathNavigator riquadro_numero_esenzione, XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator medico_firmatario_codice_fiscale, XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_titolo, XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_asl_di_convenzione, XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_descrizione_struttura, XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_titolare_codice_fiscale, XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_asl_di_convenzione, XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_descrizione_struttura, XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_intestatario_codice_fiscale, XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_titolo, XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_asl_di_convenzione, XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_descrizione_struttura, XPathNavigator assistito_codice_fiscale, XPathNavigator assistito_codice_sanitario, XPathNavigator assistito_cognome, XPathNavigator assistito_nome, XPathNavigator assistito_sesso, XPathNavigator assistito_nascita_data, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_sigla_provincia, XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_domicilio_numero_civico, XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_cap, XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_residenza_numero_civico, XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_cap, XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_asl_appartenenza_codice_regione, XPathNavigator assistito_asl_appartenenza_sigla_provincia) {
        XmlQueryOutput output = runtime.Output;
        // runtime and contextNode are forwarded unchanged. The navigators go out from
        // assistito_asl_appartenenza_sigla_provincia to id_univoco_del_documento, the same
        // sequence as Execute0's parameter list, which undoes the reversal made by the call into
        // this method.
        Execute2(runtime, contextNode, assistito_asl_appartenenza_sigla_provincia, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_codice_asl, assistito_residenza_cap, assistito_residenza_comune, assistito_residenza_numero_civico, assistito_residenza_via_piazza, assistito_domicilio_cap, assistito_domicilio_comune, assistito_domicilio_numero_civico, assistito_domicilio_via_piazza, assistito_nascita_sigla_provincia, assistito_nascita_comune, assistito_nascita_data, assistito_sesso, assistito_nome, assistito_cognome, assistito_codice_sanitario, assistito_codice_fiscale, medico_intestatario_descrizione_struttura, medico_intestatario_codice_struttura, medico_intestatario_asl_di_convenzione, medico_intestatario_tipo_contratto, medico_intestatario_titolo, medico_intestatario_nome, medico_intestatario_cognome, medico_intestatario_codice_fiscale, medico_intestatario_codice_regionale_mmg, medico_titolare_descrizione_struttura, medico_titolare_codice_struttura, medico_titolare_asl_di_convenzione, medico_titolare_tipo_contratto, medico_titolare_titolo, medico_titolare_nome, medico_titolare_cognome, medico_titolare_codice_fiscale, medico_titolare_codice_regionale_mmg, medico_firmatario_descrizione_struttura, medico_firmatario_codice_struttura, medico_firmatario_asl_di_convenzione, medico_firmatario_tipo_contratto, medico_firmatario_titolo, medico_firmatario_nome, medico_firmatario_cognome, medico_firmatario_codice_fiscale, medico_firmatario_codice_regionale_mmg, riquadro_numero_esenzione, marca_non_esente, quesito_diagnostico, descrizione_regionale_esenzione, codice_regionale_esenzione, descrizione_nazionale_esenzione, codice_nazionale_esenzione, nome_esenzione, codice_mw_esenzione, effective_time, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, diagnosi, sintesi, motivo, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipo_ricetta, tipologia_della_prescrizione_descrizione_qualifier_2, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_1, contatore_prestazioni_non_di_tipo_accesso_successivo, tipo_di_prescrizione, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_generatore_identificativo_impegnativa, OID_HL7_IT_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento);
    }
}

#pragma warning restore 1591
