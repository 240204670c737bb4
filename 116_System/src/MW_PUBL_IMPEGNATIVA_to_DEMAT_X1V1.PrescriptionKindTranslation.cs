/*
 * Writes an HL7 v3 translation element that classifies a prescription. bn opens the element in the
 * urn:hl7-org:v3 namespace, declares two namespace prefixes, sets three fixed code-system
 * attributes, and derives code and displayName from the string value of tipo_di_prescrizione. It
 * then passes its whole set of navigators to bo, which forwards them to bp. Because every call
 * receives the same runtime, anything bp writes lands inside the still-open translation element
 * before bn closes it. Only tipo_di_prescrizione is read here; every other navigator passes
 * through unchanged. All writes share runtime.Output, so the order of calls is the order of the
 * output.
 */
using System;
using System.CodeDom;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1
{
    /// <summary>
    /// Emits one complete translation element. It needs the output writer to be at a point where an
    /// element may start. It also needs tipo_di_prescrizione to be non-null, because its Value is
    /// read twice without a check and a null reference would throw. The parameters arrive with the
    /// patient fields first and the document identifiers last. bo expects the reverse order, so the
    /// call below lists them backwards.
    /// </summary>
    private static void bn(
        XmlQueryRuntime runtime,
        XPathNavigator assistito_asl_appartenenza_sigla_provincia,
        XPathNavigator assistito_asl_appartenenza_codice_regione,
        XPathNavigator assistito_asl_appartenenza_codice_asl,
        XPathNavigator assistito_residenza_cap,
        XPathNavigator assistito_residenza_comune,
        XPathNavigator assistito_residenza_numero_civico,
        XPathNavigator assistito_residenza_via_piazza,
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
        XPathNavigator assistito_codice_sanitario,
        XPathNavigator assistito_codice_fiscale,
        XPathNavigator medico_intestatario_descrizione_struttura,
        XPathNavigator medico_intestatario_codice_struttura,
        XPathNavigator medico_intestatario_asl_di_convenzione,
        XPathNavigator medico_intestatario_tipo_contratto,
        XPathNavigator medico_intestatario_titolo,
        XPathNavigator medico_intestatario_nome,
        XPathNavigator medico_intestatario_cognome,
        XPathNavigator medico_intestatario_codice_fiscale,
        XPathNavigator medico_intestatario_codice_regionale_mmg,
        XPathNavigator medico_titolare_descrizione_struttura,
        XPathNavigator medico_titolare_codice_struttura,
        XPathNavigator medico_titolare_asl_di_convenzione,
        XPathNavigator medico_titolare_tipo_contratto,
        XPathNavigator medico_titolare_titolo,
        XPathNavigator medico_titolare_nome,
        XPathNavigator medico_titolare_cognome,
        XPathNavigator medico_titolare_codice_fiscale,
        XPathNavigator medico_titolare_codice_regionale_mmg,
        XPathNavigator medico_firmatario_descrizione_struttura,
        XPathNavigator medico_firmatario_codice_struttura,
        XPathNavigator medico_firmatario_asl_di_convenzione,
        XPathNavigator medico_firmatario_tipo_contratto,
        XPathNavigator medico_firmatario_titolo,
        XPathNavigator medico_firmatario_nome,
        XPathNavigator medico_firmatario_cognome,
        XPathNavigator medico_firmatario_codice_fiscale,
        XPathNavigator medico_firmatario_codice_regionale_mmg,
        XPathNavigator riquadro_numero_esenzione,
        XPathNavigator marca_non_esente,
        XPathNavigator quesito_diagnostico,
        XPathNavigator descrizione_regionale_esenzione,
        XPathNavigator codice_regionale_esenzione,
        XPathNavigator descrizione_nazionale_esenzione,
        XPathNavigator codice_nazionale_esenzione,
        XPathNavigator nome_esenzione,
        XPathNavigator codice_mw_esenzione,
        XPathNavigator effective_time,
        XPathNavigator offset_rispetto_ora_di_greenwich,
        XPathNavigator ora_compilazione,
        XPathNavigator data_compilazione,
        XPathNavigator confidentiality_code,
        XPathNavigator diagnosi,
        XPathNavigator sintesi,
        XPathNavigator motivo,
        XPathNavigator urgenza_della_prestazione_translation_descrizione,
        XPathNavigator urgenza_della_prestazione_translation_codice,
        XPathNavigator urgenza_della_prestazione_descrizione,
        XPathNavigator urgenza_della_prestazione_codice,
        XPathNavigator tipologia_della_ricetta_descrizione,
        XPathNavigator tipologia_della_ricetta_codice,
        XPathNavigator tipo_ricetta,
        XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2,
        XPathNavigator tipologia_della_prescrizione_codice_qualifier_2,
        XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1,
        XPathNavigator tipologia_della_prescrizione_codice_qualifier_1,
        XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo,
        XPathNavigator tipo_di_prescrizione,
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
        XPathNavigator descrizione_generatore_identificativo_impegnativa,
        XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa,
        XPathNavigator id_univoco_delle_revisioni,
        XPathNavigator id_univoco_del_documento)
    {
        // Every write below goes through this single output. Namespace declarations, attributes,
        // nested content and the end tag must therefore be issued in exactly this sequence.
        XmlQueryOutput output = runtime.Output;
        // The empty prefix puts translation in the HL7 v3 namespace as the default namespace.
        // Every attribute and all content until the matching WriteEndElement belong to this
        // element.
        output.WriteStartElement("", "translation", "urn:hl7-org:v3");
        // Namespace declarations go right after the start tag, before any attribute or child
        // content. This one binds the xsi prefix to the XML Schema instance namespace, so content
        // written later inside the element can use it.
        output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        // Declares the tool prefix on this element so it is in scope for anything written inside
        // it. No attribute written in this method uses it.
        output.WriteNamespaceDeclaration("tool", "http://www.sylenor.it/xslt-tools");
        // Each attribute is written as a start, value, end triple. The Unchecked calls leave
        // correct sequencing to the caller, so a value must never be written outside its start and
        // end pair. The three code-system attributes are constants, the same for every
        // prescription kind.
        output.WriteStartAttributeUnchecked("codeSystem");
        output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.1");
        output.WriteEndAttributeUnchecked();
        // codeSystemName is a readable label for the identifier set just above. Like that
        // identifier, it does not vary with tipo_di_prescrizione.
        output.WriteStartAttributeUnchecked("codeSystemName");
        output.WriteStringUnchecked("Classificazione Prescrizione");
        output.WriteEndAttributeUnchecked();
        // codeSystemVersion is fixed at 1.0. Any code added to the chains below is emitted under
        // this same version.
        output.WriteStartAttributeUnchecked("codeSystemVersion");
        output.WriteStringUnchecked("1.0");
        output.WriteEndAttributeUnchecked();
        // code is written before displayName. Both use the same chain of tests in the same order,
        // so for any input they take matching branches.
        output.WriteStartAttributeUnchecked("code");
        // Compares the value against six known kinds in order, using case-sensitive ordinal
        // comparison, and takes the first match. For example, prescrizione_di_ricovero fails the
        // first two tests, matches the third and yields PRESC_RICO;
        // prescrizione_richiesta_trasporto reaches the last test and yields PRESC_TRAS. Any other
        // value, including different casing or surrounding whitespace, gives an empty string. The
        // code attribute is still written in that case, with an empty value.
        output.WriteStringUnchecked((!string.Equals(tipo_di_prescrizione.Value, "prescrizione_farmaceutica") ? (!string.Equals(tipo_di_prescrizione.Value, "prescrizione_specialistica") ? (!string.Equals(tipo_di_prescrizione.Value, "prescrizione_di_ricovero") ? (!string.Equals(tipo_di_prescrizione.Value, "prescrizione_riabilitativa") ? (!string.Equals(tipo_di_prescrizione.Value, "prescrizione_presidi_e_ausili") ? (!string.Equals(tipo_di_prescrizione.Value, "prescrizione_richiesta_trasporto") ? "" : "PRESC_TRAS") : "PRESC_PRAU") : "PRESC_RIAB") : "PRESC_RICO") : "PRESC_SPEC") : "PRESC_FARMA"));
        output.WriteEndAttributeUnchecked();
        // displayName carries the readable counterpart of the code just written, taken from the
        // same input value.
        output.WriteStartAttributeUnchecked("displayName");
        // Repeats the decision chain used for code so the pair stays consistent. For example,
        // prescrizione_presidi_e_ausili gives PRESC_PRAU above and Prescrizione presidi e ausili
        // here. An unrecognised kind gives an empty displayName next to an empty code. Adding a
        // kind means extending both chains identically and in the same order.
        output.WriteStringUnchecked((!string.Equals(tipo_di_prescrizione.Value, "prescrizione_farmaceutica") ? (!string.Equals(tipo_di_prescrizione.Value, "prescrizione_specialistica") ? (!string.Equals(tipo_di_prescrizione.Value, "prescrizione_di_ricovero") ? (!string.Equals(tipo_di_prescrizione.Value, "prescrizione_riabilitativa") ? (!string.Equals(tipo_di_prescrizione.Value, "prescrizione_presidi_e_ausili") ? (!string.Equals(tipo_di_prescrizione.Value, "prescrizione_richiesta_trasporto") ? "" : "Prescrizione richiesta di trasporto") : "Prescrizione presidi e ausili") : "Prescrizione riabilitativa") : "Prescrizione ricovero") : "Prescrizione specialistica") : "Prescrizione farmaceutica"));
        output.WriteEndAttributeUnchecked();
        // This call must come after all attributes, because whatever it causes to be written
        // becomes child content of translation. The arguments are passed in reverse of this
        // method's parameter order to match bo's signature. All of them are XPathNavigator, so
        // swapping two would still compile but send the wrong data onward.
        bo(runtime, id_univoco_del_documento, id_univoco_delle_revisioni, OID_HL7_IT_generatore_identificativo_impegnativa, descrizione_generatore_identificativo_impegnativa, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, tipo_di_prescrizione, contatore_prestazioni_non_di_tipo_accesso_successivo, tipologia_della_prescrizione_codice_qualifier_1, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_2, tipo_ricetta, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, motivo, sintesi, diagnosi, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, effective_time, codice_mw_esenzione, nome_esenzione, codice_nazionale_esenzione, descrizione_nazionale_esenzione, codice_regionale_esenzione, descrizione_regionale_esenzione, quesito_diagnostico, marca_non_esente, riquadro_numero_esenzione, medico_firmatario_codice_regionale_mmg, medico_firmatario_codice_fiscale, medico_firmatario_cognome, medico_firmatario_nome, medico_firmatario_titolo, medico_firmatario_tipo_contratto, medico_firmatario_asl_di_convenzione, medico_firmatario_codice_struttura, medico_firmatario_descrizione_struttura, medico_titolare_codice_regionale_mmg, medico_titolare_codice_fiscale, medico_titolare_cognome, medico_titolare_nome, medico_titolare_titolo, medico_titolare_tipo_contratto, medico_titolare_asl_di_convenzione, medico_titolare_codice_struttura, medico_titolare_descrizione_struttura, medico_intestatario_codice_regionale_mmg, medico_intestatario_codice_fiscale, medico_intestatario_cognome, medico_intestatario_nome, medico_intestatario_titolo, medico_intestatario_tipo_contratto, medico_intestatario_asl_di_convenzione, medico_intestatario_codice_struttura, medico_intestatario_descrizione_struttura, assistito_codice_fiscale, assistito_codice_sanitario, assistito_cognome, assistito_nome, assistito_sesso, assistito_nascita_data, assistito_nascita_comune, assistito_nascita_sigla_provincia, assistito_domicilio_via_piazza, assistito_domicilio_numero_civico, assistito_domicilio_comune, assistito_domicilio_cap, assistito_residenza_via_piazza, assistito_residenza_numero_civico, assistito_residenza_comune, assistito_residenza_cap, assistito_asl_appartenenza_codice_asl, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_sigla_provincia);
        // Closes translation only after bo returns, so everything written during that call stays
        // nested inside this element.
        output.WriteEndElement();
    }

    /// <summary>
    /// Relays the full set of navigators to bp without reading any of them. Its parameters run from
    /// the document identifiers to the patient fields, the reverse of bn's order.
    /// </summary>
    private static void bo(
        XmlQueryRuntime runtime,
        XPathNavigator id_univoco_del_documento,
        XPathNavigator id_univoco_delle_revisioni,
        XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa,
        XPathNavigator descrizione_generatore_identificativo_impegnativa,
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
        XPathNavigator tipo_di_prescrizione,
        XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo,
        XPathNavigator tipologia_della_prescrizione_codice_qualifier_1,
        XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1,
        XPathNavigator tipologia_della_prescrizione_codice_qualifier_2,
        XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2,
        XPathNavigator tipo_ricetta,
        XPathNavigator tipologia_della_ricetta_codice,
        XPathNavigator tipologia_della_ricetta_descrizione,
        XPathNavigator urgenza_della_prestazione_codice,
        XPathNavigator urgenza_della_prestazione_descrizione,
        XPathNavigator urgenza_della_prestazione_translation_codice,
        XPathNavigator urgenza_della_prestazione_translation_descrizione,
        XPathNavigator motivo,
        XPathNavigator sintesi,
        XPathNavigator diagnosi,
        XPathNavigator confidentiality_code,
        XPathNavigator data_compilazione,
        XPathNavigator ora_compilazione,
        XPathNavigator offset_rispetto_ora_di_greenwich,
        XPathNavigator effective_time,
        XPathNavigator codice_mw_esenzione,
        XPathNavigator nome_esenzione,
        XPathNavigator codice_nazionale_esenzione,
        XPathNavigator descrizione_nazionale_esenzione,
        XPathNavigator codice_regionale_esenzione,
        XPathNavigator descrizione_regionale_esenzione,
        XPathNavigator quesito_diagnostico,
        XPathNavigator marca_non_esente,
        XPathNavigator riquadro_numero_esenzione,
        XPathNavigator medico_firmatario_codice_regionale_mmg,
        XPathNavigator medico_firmatario_codice_fiscale,
        XPathNavigator medico_firmatario_cognome,
        XPathNavigator medico_firmatario_nome,
        XPathNavigator medico_firmatario_titolo,
        XPathNavigator medico_firmatario_tipo_contratto,
        XPathNavigator medico_firmatario_asl_di_convenzione,
        XPathNavigator medico_firmatario_codice_struttura,
        XPathNavigator medico_firmatario_descrizione_struttura,
        XPathNavigator medico_titolare_codice_regionale_mmg,
        XPathNavigator medico_titolare_codice_fiscale,
        XPathNavigator medico_titolare_cognome,
        XPathNavigator medico_titolare_nome,
        XPathNavigator medico_titolare_titolo,
        XPathNavigator medico_titolare_tipo_contratto,
        XPathNavigator medico_titolare_asl_di_convenzione,
        XPathNavigator medico_titolare_codice_struttura,
        XPathNavigator medico_titolare_descrizione_struttura,
        XPathNavigator medico_intestatario_codice_regionale_mmg,
        XPathNavigator medico_intestatario_codice_fiscale,
        XPathNavigator medico_intestatario_cognome,
        XPathNavigator medico_intestatario_nome,
        XPathNavigator medico_intestatario_titolo,
        XPathNavigator medico_intestatario_tipo_contratto,
        XPathNavigator medico_intestatario_asl_di_convenzione,
        XPathNavigator medico_intestatario_codice_struttura,
        XPathNavigator medico_intestatario_descrizione_struttura,
        XPathNavigator assistito_codice_fiscale,
        XPathNavigator assistito_codice_sanitario,
        XPathNavigator assistito_cognome,
        XPathNavigator assistito_nome,
        XPathNavigator assistito_sesso,
        XPathNavigator assistito_nascita_data,
        XPathNavigator assistito_nascita_comune,
        XPathNavigator assistito_nascita_sigla_provincia,
        XPathNavigator assistito_domicilio_via_piazza,
        XPathNavigator assistito_domicilio_numero_civico,
        XPathNavigator assistito_domicilio_comune,
        XPathNavigator assistito_domicilio_cap,
        XPathNavigator assistito_residenza_via_piazza,
        XPathNavigator assistito_residenza_numero_civico,
        XPathNavigator assistito_residenza_comune,
        XPathNavigator assistito_residenza_cap,
        XPathNavigator assistito_asl_appartenenza_codice_asl,
        XPathNavigator assistito_asl_appartenenza_codice_regione,
        XPathNavigator assistito_asl_appartenenza_sigla_provincia)
    {
        XmlQueryOutput output = runtime.Output;
        // Reverses the argument order again, so bp receives the navigators in the same order bn
        // received them. bp gets the same runtime, so any output it produces goes into the
        // translation element that bn opened and has not yet closed. Any change to one of these
        // signatures has to be mirrored in the matching call, because each call depends purely on
        // argument position.
        bp(runtime, assistito_asl_appartenenza_sigla_provincia, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_codice_asl, assistito_residenza_cap, assistito_residenza_comune, assistito_residenza_numero_civico, assistito_residenza_via_piazza, assistito_domicilio_cap, assistito_domicilio_comune, assistito_domicilio_numero_civico, assistito_domicilio_via_piazza, assistito_nascita_sigla_provincia, assistito_nascita_comune, assistito_nascita_data, assistito_sesso, assistito_nome, assistito_cognome, assistito_codice_sanitario, assistito_codice_fiscale, medico_intestatario_descrizione_struttura, medico_intestatario_codice_struttura, medico_intestatario_asl_di_convenzione, medico_intestatario_tipo_contratto, medico_intestatario_titolo, medico_intestatario_nome, medico_intestatario_cognome, medico_intestatario_codice_fiscale, medico_intestatario_codice_regionale_mmg, medico_titolare_descrizione_struttura, medico_titolare_codice_struttura, medico_titolare_asl_di_convenzione, medico_titolare_tipo_contratto, medico_titolare_titolo, medico_titolare_nome, medico_titolare_cognome, medico_titolare_codice_fiscale, medico_titolare_codice_regionale_mmg, medico_firmatario_descrizione_struttura, medico_firmatario_codice_struttura, medico_firmatario_asl_di_convenzione, medico_firmatario_tipo_contratto, medico_firmatario_titolo, medico_firmatario_nome, medico_firmatario_cognome, medico_firmatario_codice_fiscale, medico_firmatario_codice_regionale_mmg, riquadro_numero_esenzione, marca_non_esente, quesito_diagnostico, descrizione_regionale_esenzione, codice_regionale_esenzione, descrizione_nazionale_esenzione, codice_nazionale_esenzione, nome_esenzione, codice_mw_esenzione, effective_time, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, diagnosi, sintesi, motivo, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipo_ricetta, tipologia_della_prescrizione_descrizione_qualifier_2, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_1, contatore_prestazioni_non_di_tipo_accesso_successivo, tipo_di_prescrizione, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_generatore_identificativo_impegnativa, OID_HL7_IT_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento);
    }
}
