using System;
using System.CodeDom.Compiler;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1 {
  private static void ag(
    XmlQueryRuntime runtime, XPathNavigator currentNode,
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
    XPathNavigator assistito_sesso, XPathNavigator assistito_nome,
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
    XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_nome,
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
    XPathNavigator riquadro_numero_esenzione, XPathNavigator marca_non_esente,
    XPathNavigator quesito_diagnostico,
    XPathNavigator descrizione_regionale_esenzione,
    XPathNavigator codice_regionale_esenzione,
    XPathNavigator descrizione_nazionale_esenzione,
    XPathNavigator codice_nazionale_esenzione,
    XPathNavigator nome_esenzione, XPathNavigator codice_mw_esenzione,
    XPathNavigator effective_time,
    XPathNavigator offset_rispetto_ora_di_greenwich,
    XPathNavigator ora_compilazione, XPathNavigator data_compilazione,
    XPathNavigator confidentiality_code, XPathNavigator diagnosi,
    XPathNavigator sintesi, XPathNavigator motivo,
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
    XPathNavigator
      descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili,
    XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili,
    XPathNavigator
      descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa,
    XPathNavigator
      codice_LOINC_relativo_alla_prescrizione_riabilitativa,
    XPathNavigator
      descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero,
    XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero,
    XPathNavigator
      descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica,
    XPathNavigator
      codice_LOINC_relativo_alla_prescrizione_specialistica,
    XPathNavigator
      descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica,
    XPathNavigator
      codice_LOINC_relativo_alla_prescrizione_farmaceutica,
    XPathNavigator
      descrizione_generatore_identificativo_impegnativa,
    XPathNavigator
      OID_HL7_IT_generatore_identificativo_impegnativa,
    XPathNavigator id_univoco_delle_revisioni,
    XPathNavigator id_univoco_del_documento) {
    XmlQueryOutput output = runtime.Output;
    output.WriteStartElement("", "legalAuthenticator", "urn:hl7-org:v3");
    output.WriteNamespaceDeclarationUnchecked(
      "xsi", "http://www.w3.org/2001/XMLSchema-instance");
    output.WriteNamespaceDeclarationUnchecked(
      "tool", "http://www.tools-vendor.example/xslt-tools");
    output.StartElementContentUnchecked();
    output.WriteStartElementUnchecked("", "time", "urn:hl7-org:v3");
    output.WriteStartAttributeUnchecked("value");
    output.WriteStringUnchecked(effective_time.Value);
    output.WriteEndAttributeUnchecked();
    output.StartElementContentUnchecked();
    output.WriteEndElementUnchecked("", "time", "urn:hl7-org:v3");
    output.WriteStartElementUnchecked("", "signatureCode", "urn:hl7-org:v3");
    output.WriteStartAttributeUnchecked("code");
    output.WriteStringUnchecked("S");
    output.WriteEndAttributeUnchecked();
    output.StartElementContentUnchecked();
    output.WriteEndElementUnchecked("", "signatureCode", "urn:hl7-org:v3");
    output.WriteStartElementUnchecked("", "assignedEntity", "urn:hl7-org:v3");
    output.StartElementContentUnchecked();
    output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
    output.WriteStartAttributeUnchecked("root");
    output.WriteStringUnchecked(OID_HL7_IT_codice_fiscale(runtime).Value);
    output.WriteEndAttributeUnchecked();
    output.WriteStartAttributeUnchecked("extension");
    output.WriteStringUnchecked(medico_firmatario_codice_fiscale.Value);
    output.WriteEndAttributeUnchecked();
    output.WriteStartAttributeUnchecked("assigningAuthorityName");
    output.WriteStringUnchecked("Ministero Economia e Finanze");
    output.WriteEndAttributeUnchecked();
    output.StartElementContentUnchecked();
    output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
    output.WriteStartElementUnchecked("", "assignedPerson", "urn:hl7-org:v3");
    output.StartElementContentUnchecked();
    output.WriteStartElementUnchecked("", "name", "urn:hl7-org:v3");
    output.StartElementContentUnchecked();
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
    output.WriteEndElementUnchecked("", "assignedEntity", "urn:hl7-org:v3");
    output.WriteEndElement();
    if (XsltFunctions.NormalizeSpace(
      assistito_asl_appartenenza_codice_asl.Value).Length > 0) {
      output.WriteStartElement("", "participant", "urn:hl7-org:v3");
      output.WriteNamespaceDeclarationUnchecked(
        "xsi", "http://www.w3.org/2001/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked(
        "tool", "http://www.tools-vendor.example/xslt-tools");
      output.WriteStartAttributeUnchecked("typeCode");
      output.WriteStringUnchecked("IND");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked(
        "", "associatedEntity", "urn:hl7-org:v3");
      output.WriteStartAttributeUnchecked("classCode");
      output.WriteStringUnchecked("GUAR");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked(
        "", "scopingOrganization", "urn:hl7-org:v3");
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
      output.WriteStartAttributeUnchecked("root");
      output.WriteStringUnchecked("2.16.840.1.113883.2.9.4.1.1");
      output.WriteEndAttributeUnchecked();
      output.WriteStartAttributeUnchecked("assigningAuthorityName");
      output.WriteStringUnchecked("Ministero della Salute");
      output.WriteEndAttributeUnchecked();
      output.WriteStartAttributeUnchecked("extension");
      output.WriteStringUnchecked(
        assistito_asl_appartenenza_codice_regione.Value +
        assistito_asl_appartenenza_codice_asl.Value);
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
      output.WriteStartElementUnchecked("", "addr", "urn:hl7-org:v3");
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("", "county", "urn:hl7-org:v3");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(
        assistito_asl_appartenenza_sigla_provincia.Value);
      output.WriteEndElementUnchecked("", "county", "urn:hl7-org:v3");
      output.WriteEndElementUnchecked("", "addr", "urn:hl7-org:v3");
      output.WriteEndElementUnchecked(
        "", "scopingOrganization", "urn:hl7-org:v3");
      output.WriteEndElementUnchecked(
        "", "associatedEntity", "urn:hl7-org:v3");
      output.WriteEndElement();
    }
    if (!string.Equals(
      medico_titolare_codice_fiscale.Value,
      medico_firmatario_codice_fiscale.Value)) {
      f(runtime, "MEDSOST", "Medico Sostituito",
        medico_titolare_codice_regionale_mmg,
        medico_titolare_codice_fiscale,
        medico_titolare_tipo_contratto,
        medico_titolare_titolo,
        medico_titolare_nome,
        medico_titolare_cognome,
        medico_titolare_codice_struttura,
        medico_titolare_descrizione_struttura,
        medico_titolare_asl_di_convenzione);
    }
    ah(runtime, currentNode,
      id_univoco_del_documento,
      id_univoco_delle_revisioni,
      OID_HL7_IT_generatore_identificativo_impegnativa,
      descrizione_generatore_identificativo_impegnativa,
      codice_LOINC_relativo_alla_prescrizione_farmaceutica,
      descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica,
      codice_LOINC_relativo_alla_prescrizione_specialistica,
      descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica,
      codice_LOINC_relativo_alla_prescrizione_di_ricovero,
      descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero,
      codice_LOINC_relativo_alla_prescrizione_riabilitativa,
      descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa,
      codice_LOINC_relativo_a_presidi_e_ausili,
      descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili,
      codice_LOINC_relativo_a_richiesta_trasporto,
      descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto,
      codice_LOINC_relativo_a_section_Esenzioni,
      descrizione_del_codice_LOINC_relativo_a_section_Esenzioni,
      codice_LOINC_relativo_a_section_Prescrizioni,
      descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni,
      tipo_di_prescrizione,
      contatore_prestazioni_non_di_tipo_accesso_successivo,
      tipologia_della_prescrizione_codice_qualifier_1,
      tipologia_della_prescrizione_descrizione_qualifier_1,
      tipologia_della_prescrizione_codice_qualifier_2,
      tipologia_della_prescrizione_descrizione_qualifier_2,
      tipo_ricetta,
      tipologia_della_ricetta_codice,
      tipologia_della_ricetta_descrizione,
      urgenza_della_prestazione_codice,
      urgenza_della_prestazione_descrizione,
      urgenza_della_prestazione_translation_codice,
      urgenza_della_prestazione_translation_descrizione,
      motivo, sintesi, diagnosi, confidentiality_code,
      data_compilazione, ora_compilazione,
      offset_rispetto_ora_di_greenwich, effective_time,
      codice_mw_esenzione, nome_esenzione,
      codice_nazionale_esenzione, descrizione_nazionale_esenzione,
      codice_regionale_esenzione, descrizione_regionale_esenzione,
      quesito_diagnostico, marca_non_esente, riquadro_numero_esenzione,
      medico_firmatario_codice_regionale_mmg,
      medico_firmatario_codice_fiscale,
      medico_firmatario_cognome,
      medico_firmatario_nome,
      medico_firmatario_titolo,
      medico_firmatario_tipo_contratto,
      medico_firmatario_asl_di_convenzione,
      medico_firmatario_codice_struttura,
      medico_firmatario_descrizione_struttura,
      medico_titolare_codice_regionale_mmg,
      medico_titolare_codice_fiscale,
      medico_titolare_cognome,
      medico_titolare_nome,
      medico_titolare_titolo,
      medico_titolare_tipo_contratto,
      medico_titolare_asl_di_convenzione,
      medico_titolare_codice_struttura,
      medico_titolare_descrizione_struttura,
      medico_intestatario_codice_regionale_mmg,
      medico_intestatario_codice_fiscale,
      medico_intestatario_cognome,
      medico_intestatario_nome,
      medico_intestatario_titolo,
      medico_intestatario_tipo_contratto,
      medico_intestatario_asl_di_convenzione,
      medico_intestatario_codice_struttura,
      medico_intestatario_descrizione_struttura,
      assistito_codice_fiscale, assistito_codice_sanitario,
      assistito_cognome, assistito_nome, assistito_sesso,
      assistito_nascita_data, assistito_nascita_comune,
      assistito_nascita_sigla_provincia,
      assistito_domicilio_via_piazza, assistito_domicilio_numero_civico,
      assistito_domicilio_comune, assistito_domicilio_cap,
      assistito_residenza_via_piazza, assistito_residenza_numero_civico,
      assistito_residenza_comune, assistito_residenza_cap,
      assistito_asl_appartenenza_codice_asl,
      assistito_asl_appartenenza_codice_regione,
      assistito_asl_appartenenza_sigla_provincia);
  }
}
