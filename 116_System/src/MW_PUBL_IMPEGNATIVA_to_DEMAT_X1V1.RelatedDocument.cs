/*
 * Writes the HL7 v3 relatedDocument and componentOf elements of an output document, and hands
 * every navigator parameter on to other methods of the same class. ah first calls f with the
 * medico_intestatario fields and two fixed strings. It then writes two fixed-shape elements into
 * runtime.Output and ends by calling ai. The only input ah reads itself is effective_time; the
 * other navigators, and contextNode, are only forwarded. Because f, the writes and ai all receive
 * the same runtime, any output f and ai produce through it appears in that call order, around the
 * two elements.
 */
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

	public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1 {
		
		/// <summary>
		/// Takes one XPathNavigator per field of the prescription, the patient and the firmatario,
		/// titolare and intestatario roles. effective_time must not be null, since its Value is
		/// read directly below; the other navigators are passed on without any check here.
		/// </summary>
		private static void ah(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator tipo_di_prescrizione, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator motivo, XPathNavigator sintesi, XPathNavigator diagnosi, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator effective_time, XPathNavigator codice_mw_esenzione, XPathNavigator nome_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator descrizione_nazionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_regionale_esenzione, XPathNavigator quesito_diagnostico, XPathNavigator marca_non_esente, XPathNavigator riquadro_numero_esenzione, XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator medico_firmatario_codice_fiscale, XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_titolo, XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_asl_di_convenzione, XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_descrizione_struttura, XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_titolare_codice_fiscale, XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_asl_di_convenzione, XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_descrizione_struttura, XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_intestatario_codice_fiscale, XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_titolo, XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_asl_di_convenzione, XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_descrizione_struttura, XPathNavigator assistito_codice_fiscale, XPathNavigator assistito_codice_sanitario, XPathNavigator assistito_cognome, XPathNavigator assistito_nome, XPathNavigator assistito_sesso, XPathNavigator assistito_nascita_data, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_sigla_provincia, XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_domicilio_numero_civico, XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_cap, XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_residenza_numero_civico, XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_cap, XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_asl_appartenenza_codice_regione, XPathNavigator assistito_asl_appartenenza_sigla_provincia) {
			// Cached once so every write below goes to the writer the runtime owns; ah never
			// closes or flushes it.
			XmlQueryOutput output = runtime.Output;
			// Only the intestatario fields are passed, in an order that differs from the parameter
			// list: tipo_contratto before titolo, nome before cognome, and asl_di_convenzione
			// last. The fixed code MEDNRE and its label go with them. Any output f makes comes
			// before relatedDocument.
			IXTADOR.MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.f(runtime, "MEDNRE", "Medico titolare NRE", medico_intestatario_codice_regionale_mmg, medico_intestatario_codice_fiscale, medico_intestatario_tipo_contratto, medico_intestatario_titolo, medico_intestatario_nome, medico_intestatario_cognome, medico_intestatario_codice_struttura, medico_intestatario_descrizione_struttura, medico_intestatario_asl_di_convenzione);
			// The top-level element uses the checked WriteStartElement. The nested elements below
			// use the Unchecked variants, which rely on the strict start, attributes, content, end
			// order that each block here keeps.
			output.WriteStartElement("", "relatedDocument", "urn:hl7-org:v3");
			// Each top-level sibling repeats its own xsi and tool declarations, because namespace
			// declarations made on one sibling do not reach the next.
			output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
			// Each attribute is a start, string, end triple; leaving out the end call would merge
			// the following write into the attribute value.
			output.WriteStartAttributeUnchecked("typeCode");
			// typeCode is a fixed literal, so no input changes anything inside relatedDocument.
			output.WriteStringUnchecked("XFRM");
			output.WriteEndAttributeUnchecked();
			// Closes the attribute section of relatedDocument, so every attribute write for it has
			// to come before this call.
			output.StartElementContentUnchecked();
			output.WriteStartElementUnchecked("", "parentDocument", "urn:hl7-org:v3");
			output.WriteStartAttributeUnchecked("classCode");
			output.WriteStringUnchecked("DOCCLIN");
			output.WriteEndAttributeUnchecked();
			// classCode DOCCLIN and moodCode EVN are fixed too, so the parentDocument is always
			// written the same way.
			output.WriteStartAttributeUnchecked("moodCode");
			output.WriteStringUnchecked("EVN");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
			output.WriteStartAttributeUnchecked("nullFlavor");
			// The parent id carries only nullFlavor NA, so no identifier value is written;
			// id_univoco_del_documento is not read at this point.
			output.WriteStringUnchecked("NA");
			output.WriteEndAttributeUnchecked();
			// Content is started and then ended at once, which yields an empty id element; the
			// code and effectiveTime elements below are built the same way.
			output.StartElementContentUnchecked();
			output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
			output.WriteEndElementUnchecked("", "parentDocument", "urn:hl7-org:v3");
			// This plain WriteEndElement pairs with the checked WriteStartElement of
			// relatedDocument and closes it without naming it.
			output.WriteEndElement();
			// Second top-level sibling, written after relatedDocument has been fully closed, so
			// the two never nest.
			output.WriteStartElement("", "componentOf", "urn:hl7-org:v3");
			output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
			output.StartElementContentUnchecked();
			output.WriteStartElementUnchecked("", "encompassingEncounter", "urn:hl7-org:v3");
			output.StartElementContentUnchecked();
			// The encounter code is fixed to AMB / Ambulatory in the code system that the code
			// itself labels HL7 ActCode, so no input can select another encounter type.
			output.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
			output.WriteStartAttributeUnchecked("code");
			output.WriteStringUnchecked("AMB");
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("displayName");
			output.WriteStringUnchecked("Ambulatory");
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("codeSystem");
			output.WriteStringUnchecked("2.16.840.1.113883.5.4");
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("codeSystemName");
			output.WriteStringUnchecked("HL7 ActCode");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			output.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
			output.WriteStartElementUnchecked("", "effectiveTime", "urn:hl7-org:v3");
			output.WriteStartAttributeUnchecked("value");
			// The text of the effective_time node is copied verbatim, with no formatting.
			// data_compilazione, ora_compilazione and the Greenwich offset are not combined into
			// it here.
			output.WriteStringUnchecked(effective_time.Value);
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			output.WriteEndElementUnchecked("", "effectiveTime", "urn:hl7-org:v3");
			// encompassingEncounter holds exactly two children, code then effectiveTime, in that
			// order.
			output.WriteEndElementUnchecked("", "encompassingEncounter", "urn:hl7-org:v3");
			// Closes componentOf, matching the checked start above it.
			output.WriteEndElement();
			// Runs after both elements are complete. It receives contextNode plus every navigator
			// parameter in exactly the reverse of the declaration order, from
			// assistito_asl_appartenenza_sigla_provincia down to id_univoco_del_documento. When
			// fields are added, keep this order aligned with ai's signature: all the arguments
			// share the XPathNavigator type, so a misplaced one still compiles and silently sends
			// the wrong field.
			IXTADOR.MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.ai(runtime, contextNode, assistito_asl_appartenenza_sigla_provincia, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_codice_asl, assistito_residenza_cap, assistito_residenza_comune, assistito_residenza_numero_civico, assistito_residenza_via_piazza, assistito_domicilio_cap, assistito_domicilio_comune, assistito_domicilio_numero_civico, assistito_domicilio_via_piazza, assistito_nascita_sigla_provincia, assistito_nascita_comune, assistito_nascita_data, assistito_sesso, assistito_nome, assistito_cognome, assistito_codice_sanitario, assistito_codice_fiscale, medico_intestatario_descrizione_struttura, medico_intestatario_codice_struttura, medico_intestatario_asl_di_convenzione, medico_intestatario_tipo_contratto, medico_intestatario_titolo, medico_intestatario_nome, medico_intestatario_cognome, medico_intestatario_codice_fiscale, medico_intestatario_codice_regionale_mmg, medico_titolare_descrizione_struttura, medico_titolare_codice_struttura, medico_titolare_asl_di_convenzione, medico_titolare_tipo_contratto, medico_titolare_titolo, medico_titolare_nome, medico_titolare_cognome, medico_titolare_codice_fiscale, medico_titolare_codice_regionale_mmg, medico_firmatario_descrizione_struttura, medico_firmatario_codice_struttura, medico_firmatario_asl_di_convenzione, medico_firmatario_tipo_contratto, medico_firmatario_titolo, medico_firmatario_nome, medico_firmatario_cognome, medico_firmatario_codice_fiscale, medico_firmatario_codice_regionale_mmg, riquadro_numero_esenzione, marca_non_esente, quesito_diagnostico, descrizione_regionale_esenzione, codice_regionale_esenzione, descrizione_nazionale_esenzione, codice_nazionale_esenzione, nome_esenzione, codice_mw_esenzione, effective_time, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, diagnosi, sintesi, motivo, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipo_ricetta, tipologia_della_prescrizione_descrizione_qualifier_2, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_1, contatore_prestazioni_non_di_tipo_accesso_successivo, tipo_di_prescrizione, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_generatore_identificativo_impegnativa, OID_HL7_IT_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento);
		}
	}
