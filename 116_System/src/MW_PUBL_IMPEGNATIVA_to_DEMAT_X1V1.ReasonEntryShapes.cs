/*
 * Writes an HL7 v3 entryRelationship with typeCode "RSON" into the XSLT query output, wrapping
 * either an observation or an act that carries a fixed id and a code element filled from an
 * ICD-9-CM diagnosis. Both methods take the runtime and a long list of navigators, and the markup
 * they write depends on n_prescrizione_2, codice_icd9_cm and descrizione_icd9_cm. When
 * n_prescrizione_2 converts to the number 1 the child is an observation (classCode OBS), otherwise
 * an act (classCode ACT). In either case a non-empty codice_icd9_cm yields code attributes, and an
 * empty one yields nullFlavor "OTH". az and ba follow the same branches and write the same markup
 * for the same inputs, each closing every element it opens before returning.
 */
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1
{
	/// <summary>
	/// Emits one balanced entryRelationship fragment at the current position of runtime.Output and
	/// returns nothing; the whole result is the side effect on the output writer. The shape of the
	/// fragment depends on n_prescrizione_2 (observation or act) and codice_icd9_cm (code
	/// attributes or nullFlavor).
	/// </summary>
	private static void az(XmlQueryRuntime runtime, XPathNavigator descrizione_icd9_cm, XPathNavigator codice_icd9_cm, XPathNavigator codice_locale_prestazione, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator n_prescrizione_2, XPathNavigator classCode, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, XPathNavigator assistito_asl_appartenenza_sigla_provincia, XPathNavigator assistito_asl_appartenenza_codice_regione, XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_residenza_cap, XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_numero_civico, XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_domicilio_cap, XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_numero_civico, XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_nascita_sigla_provincia, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_data, XPathNavigator assistito_sesso, XPathNavigator assistito_nome, XPathNavigator assistito_cognome, XPathNavigator assistito_codice_sanitario, XPathNavigator assistito_codice_fiscale, XPathNavigator medico_intestatario_descrizione_struttura, XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_asl_di_convenzione, XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_titolo, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_codice_fiscale, XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_titolare_descrizione_struttura, XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_asl_di_convenzione, XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_codice_fiscale, XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_firmatario_descrizione_struttura, XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_asl_di_convenzione, XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_titolo, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_codice_fiscale, XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator riquadro_numero_esenzione, XPathNavigator marca_non_esente, XPathNavigator quesito_diagnostico, XPathNavigator descrizione_regionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_nazionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator nome_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator effective_time, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator diagnosi, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, XPathNavigator tipo_di_prescrizione, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento)
	{
		// Every write below goes through this one writer, so the calls must stay in the order
		// shown: namespace declarations and attributes first, then StartElementContentUnchecked,
		// then child elements, then the matching end element.
		XmlQueryOutput output = runtime.Output;
		// The string value is converted with XPath number rules, so "1" or "1.0" becomes 1.0 and
		// takes the observation branch. An empty or non-numeric value becomes NaN, which never
		// equals 1.0, so it falls through to the act branch. For example, "2" gives 2.0 and also
		// produces an act.
		if (XsltConvert.ToDouble(n_prescrizione_2.Value) == 1.0)
		{
			// The checked WriteStartElement opens the outer element. Everything nested inside it
			// uses the unchecked calls, which skip the writer's state validation, so correctness
			// rests on the fixed call order in this block.
			output.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
			// These two prefix bindings are declared on entryRelationship before its first
			// attribute; the unchecked writer expects namespace declarations to come before
			// attributes on the same element.
			output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
			// typeCode is the same in both branches; only the child element differs between them.
			output.WriteStartAttributeUnchecked("typeCode");
			output.WriteStringUnchecked("RSON");
			output.WriteEndAttributeUnchecked();
			// Ends the attribute list of entryRelationship. No attribute may be written to it
			// after this call, and its children begin here.
			output.StartElementContentUnchecked();
			// Observation branch. classCode "OBS" and moodCode "EVN" are literals; none of the
			// inputs affect them.
			output.WriteStartElementUnchecked("", "observation", "urn:hl7-org:v3");
			output.WriteStartAttributeUnchecked("classCode");
			output.WriteStringUnchecked("OBS");
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("moodCode");
			output.WriteStringUnchecked("EVN");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			// The id carries a constant root and extension. Every fragment written by this method
			// therefore has the same identifier, whatever the inputs are.
			output.WriteStartElementUnchecked("", "id", "urn:hl7-org:v3");
			output.WriteStartAttributeUnchecked("root");
			output.WriteStringUnchecked("1.2.3.4");
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("extension");
			output.WriteStringUnchecked("imp_1");
			output.WriteEndAttributeUnchecked();
			// id holds no content. Its attribute list is still closed with
			// StartElementContentUnchecked before it is ended, which keeps the call sequence
			// uniform across elements.
			output.StartElementContentUnchecked();
			output.WriteEndElementUnchecked("", "id", "urn:hl7-org:v3");
			// code is opened here, but its attributes are chosen by the test below. Exactly one of
			// the two attribute sets is written before its content is started.
			output.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
			// Only emptiness is tested. A code of any non-zero length, even whitespace, takes the
			// first branch. In that case descrizione_icd9_cm is written as displayName even if it
			// is empty.
			if (codice_icd9_cm.Value.Length > 0)
			{
				output.WriteStartAttributeUnchecked("codeSystem");
				output.WriteStringUnchecked("2.16.840.1.113883.6.103");
				output.WriteEndAttributeUnchecked();
				output.WriteStartAttributeUnchecked("codeSystemName");
				output.WriteStringUnchecked("ICD-9CM");
				output.WriteEndAttributeUnchecked();
				output.WriteStartAttributeUnchecked("code");
				// The input value is written as-is into the code attribute, with no trimming or
				// validation.
				output.WriteStringUnchecked(codice_icd9_cm.Value);
				output.WriteEndAttributeUnchecked();
				output.WriteStartAttributeUnchecked("displayName");
				// displayName comes from a separate navigator, so a code and description that do
				// not match are passed through unchanged.
				output.WriteStringUnchecked(descrizione_icd9_cm.Value);
				output.WriteEndAttributeUnchecked();
			}
			else
			{
				// With an empty code, the codeSystem, code and displayName attributes are all
				// omitted, and nullFlavor "OTH" is the only attribute on code.
				output.WriteStartAttributeUnchecked("nullFlavor");
				output.WriteStringUnchecked("OTH");
				output.WriteEndAttributeUnchecked();
			}
			// Closes the attribute list of code. It has no children, so it is ended right away.
			output.StartElementContentUnchecked();
			output.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
			// Elements are closed innermost first (code, then observation, then the outer
			// element); swapping these calls would produce unbalanced output.
			output.WriteEndElementUnchecked("", "observation", "urn:hl7-org:v3");
			// Closes entryRelationship with the checked call that matches the checked
			// WriteStartElement used to open it.
			output.WriteEndElement();
			// Returns so that the act branch below is not also written; without this return the
			// output would hold two entryRelationship elements.
			return;
		}
		// Act branch, reached whenever n_prescrizione_2 is not numerically 1. It writes the same
		// outer element with the same namespace declarations and typeCode.
		output.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
		output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
		output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
		output.WriteStartAttributeUnchecked("typeCode");
		output.WriteStringUnchecked("RSON");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		// The child here is act with classCode "ACT" in place of observation. Its attributes, id
		// and code content match the observation branch.
		output.WriteStartElementUnchecked("", "act", "urn:hl7-org:v3");
		output.WriteStartAttributeUnchecked("classCode");
		output.WriteStringUnchecked("ACT");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("moodCode");
		output.WriteStringUnchecked("EVN");
		output.WriteEndAttributeUnchecked();
		// Attributes of act are complete here, so the id child may follow.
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
		// The code element of the act is filled by the same empty or non-empty test as in the
		// observation branch.
		output.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
		// Same rule as above: a non-empty codice_icd9_cm gives four attributes, and an empty one
		// gives nullFlavor "OTH".
		if (codice_icd9_cm.Value.Length > 0)
		{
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
		else
		{
			// nullFlavor "OTH" is the fallback attribute here, just as in the observation branch.
			output.WriteStartAttributeUnchecked("nullFlavor");
			output.WriteStringUnchecked("OTH");
			output.WriteEndAttributeUnchecked();
		}
		output.StartElementContentUnchecked();
		// code has to be ended before act, because it was opened inside act.
		output.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
		output.WriteEndElementUnchecked("", "act", "urn:hl7-org:v3");
		// Closes entryRelationship. The method then returns implicitly, with the writer back at
		// the level it was at on entry.
		output.WriteEndElement();
	}

	/// <summary>
	/// Takes the same parameters as az and follows the same branching. For any set of inputs it
	/// writes a fragment identical to the one az writes, so a change to the markup must be made in
	/// both methods to keep their output the same.
	/// </summary>
	private static void ba(XmlQueryRuntime runtime, XPathNavigator descrizione_icd9_cm, XPathNavigator codice_icd9_cm, XPathNavigator codice_locale_prestazione, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator n_prescrizione_2, XPathNavigator classCode, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, XPathNavigator assistito_asl_appartenenza_sigla_provincia, XPathNavigator assistito_asl_appartenenza_codice_regione, XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_residenza_cap, XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_numero_civico, XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_domicilio_cap, XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_numero_civico, XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_nascita_sigla_provincia, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_data, XPathNavigator assistito_sesso, XPathNavigator assistito_nome, XPathNavigator assistito_cognome, XPathNavigator assistito_codice_sanitario, XPathNavigator assistito_codice_fiscale, XPathNavigator medico_intestatario_descrizione_struttura, XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_asl_di_convenzione, XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_titolo, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_codice_fiscale, XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_titolare_descrizione_struttura, XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_asl_di_convenzione, XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_codice_fiscale, XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_firmatario_descrizione_struttura, XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_asl_di_convenzione, XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_titolo, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_codice_fiscale, XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator riquadro_numero_esenzione, XPathNavigator marca_non_esente, XPathNavigator quesito_diagnostico, XPathNavigator descrizione_regionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_nazionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator nome_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator effective_time, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator diagnosi, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, XPathNavigator tipo_di_prescrizione, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento)
	{
		XmlQueryOutput output = runtime.Output;
		// Same numeric test as in az. For example, a value of "01" converts to 1.0 and selects
		// observation, while "abc" gives NaN and selects act.
		if (XsltConvert.ToDouble(n_prescrizione_2.Value) == 1.0)
		{
			// Opens the outer element with the checked call. The nested elements use unchecked
			// calls and depend on the order being kept.
			output.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
			output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
			output.WriteStartAttributeUnchecked("typeCode");
			output.WriteStringUnchecked("RSON");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			// Observation child with fixed classCode "OBS" and moodCode "EVN", written before the
			// content of entryRelationship can continue.
			output.WriteStartElementUnchecked("", "observation", "urn:hl7-org:v3");
			output.WriteStartAttributeUnchecked("classCode");
			output.WriteStringUnchecked("OBS");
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
			// code gets its attributes from the ICD-9-CM inputs. They must all be written before
			// StartElementContentUnchecked is called for code.
			output.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
			// A zero-length code switches the element to nullFlavor; any other length copies code
			// and description into attributes.
			if (codice_icd9_cm.Value.Length > 0)
			{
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
			else
			{
				// The empty-code fallback. It makes the code element carry a null flavor in place
				// of a coded value.
				output.WriteStartAttributeUnchecked("nullFlavor");
				output.WriteStringUnchecked("OTH");
				output.WriteEndAttributeUnchecked();
			}
			output.StartElementContentUnchecked();
			output.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
			output.WriteEndElementUnchecked("", "observation", "urn:hl7-org:v3");
			// Balances the checked WriteStartElement. The return that follows keeps the act branch
			// from running as well.
			output.WriteEndElement();
			return;
		}
		// Act branch of ba, taken when n_prescrizione_2 is not numerically 1, including when it is
		// empty.
		output.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
		output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
		output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
		output.WriteStartAttributeUnchecked("typeCode");
		output.WriteStringUnchecked("RSON");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		// act replaces observation; apart from classCode "ACT", the structure written is the same
		// as in the observation branch.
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
		// Same emptiness test on codice_icd9_cm, and the same two attribute outcomes.
		if (codice_icd9_cm.Value.Length > 0)
		{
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
		else
		{
			// The fallback attribute for an empty code in the act branch.
			output.WriteStartAttributeUnchecked("nullFlavor");
			output.WriteStringUnchecked("OTH");
			output.WriteEndAttributeUnchecked();
		}
		output.StartElementContentUnchecked();
		output.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
		output.WriteEndElementUnchecked("", "act", "urn:hl7-org:v3");
		// Final close of entryRelationship. Every element opened in this method has been ended
		// once this call completes.
		output.WriteEndElement();
	}
}
