/*
 * Writes HL7 v3 XML (namespace urn:hl7-org:v3) through the runtime's XmlQueryOutput, building the
 * annotation parts of a drug prescription entry and handing a full set of prescription, doctor and
 * patient values to the next stage. bj emits up to three sibling entryRelationship elements at the
 * writer's current position: an optional AIFA note reference, an optional substitution
 * observation, and a posology comment that is always written. bk does no writing of its own and
 * forwards its values to bl. Both methods depend on the caller having already positioned the
 * shared output writer where these elements belong.
 */
using System;
using System.Xml.XPath;
using Microsoft.VisualBasic;
using System.Xml.Xsl;
using Microsoft.CSharp;
using System.Xml.Xsl.Runtime;
using System.CodeDom.Compiler;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1
{
	/// <summary>
	/// Emits, in this fixed order, the note reference block, the substitution block and the
	/// posology block. Its output depends only on currentNode and four parameters:
	/// codice_nota_AIFA, motivo_per_non_sostituibile, codice_motivo_per_non_sostituibile and
	/// posologia. The first two blocks are each guarded by their own test, so zero, one or two of
	/// them appear before the third. Each block opens its outer element with the checked
	/// WriteStartElement and closes it with WriteEndElement, while the elements nested inside use
	/// the unchecked calls. Start and end calls must therefore stay paired by hand.
	/// </summary>
	private static void bj(XmlQueryRuntime queryRuntime, XPathNavigator currentNode, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator tipo_di_prescrizione, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator motivo, XPathNavigator sintesi, XPathNavigator diagnosi, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator effective_time, XPathNavigator codice_mw_esenzione, XPathNavigator nome_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator descrizione_nazionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_regionale_esenzione, XPathNavigator quesito_diagnostico, XPathNavigator marca_non_esente, XPathNavigator riquadro_numero_esenzione, XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator medico_firmatario_codice_fiscale, XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_titolo, XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_asl_di_convenzione, XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_descrizione_struttura, XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_titolare_codice_fiscale, XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_asl_di_convenzione, XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_descrizione_struttura, XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_intestatario_codice_fiscale, XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_titolo, XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_asl_di_convenzione, XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_descrizione_struttura, XPathNavigator assistito_codice_fiscale, XPathNavigator assistito_codice_sanitario, XPathNavigator assistito_cognome, XPathNavigator assistito_nome, XPathNavigator assistito_sesso, XPathNavigator assistito_nascita_data, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_sigla_provincia, XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_domicilio_numero_civico, XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_cap, XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_residenza_numero_civico, XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_cap, XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_asl_appartenenza_codice_regione, XPathNavigator assistito_asl_appartenenza_sigla_provincia, XPathNavigator n_prescrizione_2, XPathNavigator codice_aic_farmaco, XPathNavigator codice_atc_principio_attivo, XPathNavigator prescrizioni_annotazione_farmaco, XPathNavigator descrizione_farmaco, XPathNavigator modo_farmaco_stampato, XPathNavigator codice_equivalenza, XPathNavigator nome_equivalenza, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator motivo_per_non_sostituibile, XPathNavigator io_id_prescrizione_farmaco, XPathNavigator confezioni_quantita, XPathNavigator codice_nota_AIFA, XPathNavigator posologia, XPathNavigator io_id_problema, XPathNavigator codice_icd9_cm_problema_mw, XPathNavigator codice_icd9_cm, XPathNavigator descrizione_icd9_cm_problema_mw, XPathNavigator descrizione_icd9_cm)
	{
		// Every write in this method goes to the runtime's single output, so elements appear in
		// exactly the order of these calls.
		XmlQueryOutput xmlQueryOutput = queryRuntime.Output;
		// Starts as null so that CreateOrReuse below allocates a fresh sequence on first use.
		XmlQueryNodeSequence xmlQueryNodeSequence = null;
		// The note block is written only when the value has text after whitespace normalisation
		// and that text is not a lone ".". For example, "  " normalises to "" and is skipped, "."
		// is skipped, and " 13 " normalises to "13" and is written.
		if (XsltFunctions.NormalizeSpace(codice_nota_AIFA.Value).Length > 0 && !string.Equals(XsltFunctions.NormalizeSpace(codice_nota_AIFA.Value), ".", StringComparison.Ordinal))
		{
			// The outer element uses the checked call with an explicit empty prefix, so the
			// default HL7 namespace applies to it and to the unprefixed children written below.
			xmlQueryOutput.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
			// The xsi and tool prefixes are declared on every outer entryRelationship this method
			// writes, so each block carries its own declarations.
			xmlQueryOutput.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			xmlQueryOutput.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
			// Attributes must be written before StartElementContentUnchecked. After that call only
			// child content may follow, so any new attribute has to be added above it.
			xmlQueryOutput.WriteStartAttributeUnchecked("typeCode");
			xmlQueryOutput.WriteStringUnchecked("REFR");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			// Closes the attribute list of entryRelationship. The nested act element can only be
			// started after this call.
			xmlQueryOutput.StartElementContentUnchecked();
			xmlQueryOutput.WriteStartElementUnchecked("", "act", "urn:hl7-org:v3");
			xmlQueryOutput.WriteStartAttributeUnchecked("classCode");
			xmlQueryOutput.WriteStringUnchecked("ACT");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.WriteStartAttributeUnchecked("moodCode");
			xmlQueryOutput.WriteStringUnchecked("EVN");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.StartElementContentUnchecked();
			xmlQueryOutput.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
			xmlQueryOutput.WriteStartAttributeUnchecked("code");
			// The code attribute's text is produced by q rather than written directly. Its input
			// is a one-item node sequence built from the raw codice_nota_AIFA navigator, not from
			// the normalised string tested above.
			XmlQueryRuntime runtime = queryRuntime;
			// With a null first argument, CreateOrReuse builds a new sequence holding the single
			// navigator codice_nota_AIFA.
			xmlQueryNodeSequence = XmlQueryNodeSequence.CreateOrReuse(xmlQueryNodeSequence, codice_nota_AIFA);
			// q writes into the code attribute that is currently open on the shared output, so it
			// must run between the start and end of that attribute.
			q(runtime, xmlQueryNodeSequence, 3.0, 0.0);
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.WriteStartAttributeUnchecked("codeSystem");
			// The codeSystem value comes from the Value of the navigator returned by
			// OID_HL7_IT_codeSystem_note_AIFA.
			xmlQueryOutput.WriteStringUnchecked(OID_HL7_IT_codeSystem_note_AIFA(queryRuntime).Value);
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.StartElementContentUnchecked();
			// The empty code element is closed first, then act, and then the checked
			// WriteEndElement closes the outer entryRelationship. This reverses the order in which
			// they were opened.
			xmlQueryOutput.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
			xmlQueryOutput.WriteEndElementUnchecked("", "act", "urn:hl7-org:v3");
			xmlQueryOutput.WriteEndElement();
		}
		// A default struct iterator. Create must be called on it before MoveNext is used.
		ElementContentIterator elementContentIterator = default(ElementContentIterator);
		// Iterates the child elements of currentNode that match the two atomized names held by the
		// runtime at indexes 91 and 1.
		elementContentIterator.Create(currentNode, queryRuntime.GetAtomizedName(91), queryRuntime.GetAtomizedName(1));
		// Only the first matching child is examined. If there is none, the empty string is tested,
		// so the block is skipped. A first child whose value is, for example, "Brand®" contains
		// "®" and causes the substitution observation to be written.
		if (XsltFunctions.Contains(elementContentIterator.MoveNext() ? elementContentIterator.Current.Value : "", "®"))
		{
			// This block nests an observation, a value element and an inner RSON entryRelationship
			// inside one outer SUBJ entryRelationship.
			xmlQueryOutput.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
			xmlQueryOutput.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			xmlQueryOutput.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
			xmlQueryOutput.WriteStartAttributeUnchecked("typeCode");
			xmlQueryOutput.WriteStringUnchecked("SUBJ");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			// inversionInd is written as the literal string "true" together with typeCode SUBJ.
			xmlQueryOutput.WriteStartAttributeUnchecked("inversionInd");
			xmlQueryOutput.WriteStringUnchecked("true");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.StartElementContentUnchecked();
			xmlQueryOutput.WriteStartElementUnchecked("", "observation", "urn:hl7-org:v3");
			xmlQueryOutput.WriteStartAttributeUnchecked("classCode");
			xmlQueryOutput.WriteStringUnchecked("OBS");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.WriteStartAttributeUnchecked("moodCode");
			xmlQueryOutput.WriteStringUnchecked("EVN");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.StartElementContentUnchecked();
			xmlQueryOutput.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
			xmlQueryOutput.WriteStartAttributeUnchecked("code");
			// The code, displayName, codeSystem and codeSystemName here are all fixed literals.
			// Only the reason observation further down takes values from the parameters.
			xmlQueryOutput.WriteStringUnchecked("SUBST");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.WriteStartAttributeUnchecked("displayName");
			xmlQueryOutput.WriteStringUnchecked("Substitution");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.WriteStartAttributeUnchecked("codeSystem");
			xmlQueryOutput.WriteStringUnchecked("2.16.840.1.113883.5.6");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.WriteStartAttributeUnchecked("codeSystemName");
			xmlQueryOutput.WriteStringUnchecked("HL7 ActClass");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.StartElementContentUnchecked();
			xmlQueryOutput.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
			xmlQueryOutput.WriteStartElementUnchecked("", "value", "urn:hl7-org:v3");
			// xsi:type is written with the xsi prefix and its full namespace. This relies on the
			// xsi declaration made on the enclosing entryRelationship above.
			xmlQueryOutput.WriteStartAttributeUnchecked("xsi", "type", "http://www.w3.org/2001/XMLSchema-instance");
			xmlQueryOutput.WriteStringUnchecked("CE");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.WriteStartAttributeUnchecked("codeSystem");
			xmlQueryOutput.WriteStringUnchecked("2.16.840.1.113883.5.1070");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.WriteStartAttributeUnchecked("codeSystemName");
			xmlQueryOutput.WriteStringUnchecked("HL7Substance Admin Substitution");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.StartElementContentUnchecked();
			xmlQueryOutput.WriteEndElementUnchecked("", "value", "urn:hl7-org:v3");
			// The inner entryRelationship is started with the unchecked call and carries no
			// namespace declarations of its own, unlike the outer elements.
			xmlQueryOutput.WriteStartElementUnchecked("", "entryRelationship", "urn:hl7-org:v3");
			xmlQueryOutput.WriteStartAttributeUnchecked("typeCode");
			xmlQueryOutput.WriteStringUnchecked("RSON");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.StartElementContentUnchecked();
			xmlQueryOutput.WriteStartElementUnchecked("", "observation", "urn:hl7-org:v3");
			xmlQueryOutput.WriteStartAttributeUnchecked("classCode");
			xmlQueryOutput.WriteStringUnchecked("OBS");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.WriteStartAttributeUnchecked("moodCode");
			xmlQueryOutput.WriteStringUnchecked("EVN");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.StartElementContentUnchecked();
			xmlQueryOutput.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
			// In this code element the attributes are written as codeSystem, displayName and then
			// code, a different order from the other code elements in this method.
			xmlQueryOutput.WriteStartAttributeUnchecked("codeSystem");
			xmlQueryOutput.WriteStringUnchecked("2.16.840.1.113883.2.9.6.1.52");
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.WriteStartAttributeUnchecked("displayName");
			// The displayName is the raw Value of motivo_per_non_sostituibile, with no blank or
			// "." test like the one applied to the AIFA note.
			xmlQueryOutput.WriteStringUnchecked(motivo_per_non_sostituibile.Value);
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.WriteStartAttributeUnchecked("code");
			// The code is likewise the unfiltered Value of codice_motivo_per_non_sostituibile.
			xmlQueryOutput.WriteStringUnchecked(codice_motivo_per_non_sostituibile.Value);
			xmlQueryOutput.WriteEndAttributeUnchecked();
			xmlQueryOutput.StartElementContentUnchecked();
			xmlQueryOutput.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
			xmlQueryOutput.WriteEndElementUnchecked("", "observation", "urn:hl7-org:v3");
			xmlQueryOutput.WriteEndElementUnchecked("", "entryRelationship", "urn:hl7-org:v3");
			xmlQueryOutput.WriteEndElementUnchecked("", "observation", "urn:hl7-org:v3");
			// The unchecked calls above close code, the inner observation, the inner
			// entryRelationship and the outer observation. The checked WriteEndElement then closes
			// the outer SUBJ entryRelationship.
			xmlQueryOutput.WriteEndElement();
		}
		// This posology block has no guard, so every call to bj ends with it, even when posologia
		// is empty.
		xmlQueryOutput.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
		xmlQueryOutput.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
		xmlQueryOutput.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
		xmlQueryOutput.WriteStartAttributeUnchecked("typeCode");
		xmlQueryOutput.WriteStringUnchecked("SUBJ");
		xmlQueryOutput.WriteEndAttributeUnchecked();
		xmlQueryOutput.WriteStartAttributeUnchecked("inversionInd");
		xmlQueryOutput.WriteStringUnchecked("true");
		xmlQueryOutput.WriteEndAttributeUnchecked();
		xmlQueryOutput.StartElementContentUnchecked();
		// Here the act element is fixed to classCode ACT and moodCode EVN.
		xmlQueryOutput.WriteStartElementUnchecked("", "act", "urn:hl7-org:v3");
		xmlQueryOutput.WriteStartAttributeUnchecked("classCode");
		xmlQueryOutput.WriteStringUnchecked("ACT");
		xmlQueryOutput.WriteEndAttributeUnchecked();
		xmlQueryOutput.WriteStartAttributeUnchecked("moodCode");
		xmlQueryOutput.WriteStringUnchecked("EVN");
		xmlQueryOutput.WriteEndAttributeUnchecked();
		xmlQueryOutput.StartElementContentUnchecked();
		xmlQueryOutput.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
		xmlQueryOutput.WriteStartAttributeUnchecked("code");
		// The code, codeSystem, codeSystemName, displayName and codeSystemVersion are all fixed
		// literals, so only the text element below varies between calls.
		xmlQueryOutput.WriteStringUnchecked("48767-8");
		xmlQueryOutput.WriteEndAttributeUnchecked();
		xmlQueryOutput.WriteStartAttributeUnchecked("codeSystem");
		xmlQueryOutput.WriteStringUnchecked("2.16.840.1.113883.6.1");
		xmlQueryOutput.WriteEndAttributeUnchecked();
		xmlQueryOutput.WriteStartAttributeUnchecked("codeSystemName");
		xmlQueryOutput.WriteStringUnchecked("LOINC");
		xmlQueryOutput.WriteEndAttributeUnchecked();
		xmlQueryOutput.WriteStartAttributeUnchecked("displayName");
		xmlQueryOutput.WriteStringUnchecked("Annotation Comment");
		xmlQueryOutput.WriteEndAttributeUnchecked();
		xmlQueryOutput.WriteStartAttributeUnchecked("codeSystemVersion");
		// codeSystemVersion is written only on this code element. The two conditional blocks above
		// omit it.
		xmlQueryOutput.WriteStringUnchecked("2.19");
		xmlQueryOutput.WriteEndAttributeUnchecked();
		xmlQueryOutput.StartElementContentUnchecked();
		xmlQueryOutput.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
		// The text element has no attributes, so its content is started immediately after it is
		// opened.
		xmlQueryOutput.WriteStartElementUnchecked("", "text", "urn:hl7-org:v3");
		xmlQueryOutput.StartElementContentUnchecked();
		// The posology Value is written verbatim as the text content of the element.
		xmlQueryOutput.WriteStringUnchecked(posologia.Value);
		xmlQueryOutput.WriteEndElementUnchecked("", "text", "urn:hl7-org:v3");
		xmlQueryOutput.WriteEndElementUnchecked("", "act", "urn:hl7-org:v3");
		// Closes the SUBJ entryRelationship. This leaves the output at the same nesting level it
		// had when bj was entered.
		xmlQueryOutput.WriteEndElement();
	}

	/// <summary>
	/// Takes no context node, only named value navigators, and writes nothing itself. bl, which it
	/// calls, receives exactly these parameters in fully reversed order, from
	/// assistito_asl_appartenenza_sigla_provincia down to id_univoco_del_documento.
	/// </summary>
	private static void bk(XmlQueryRuntime queryRuntime, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator tipo_di_prescrizione, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator motivo, XPathNavigator sintesi, XPathNavigator diagnosi, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator effective_time, XPathNavigator codice_mw_esenzione, XPathNavigator nome_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator descrizione_nazionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_regionale_esenzione, XPathNavigator quesito_diagnostico, XPathNavigator marca_non_esente, XPathNavigator riquadro_numero_esenzione, XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator medico_firmatario_codice_fiscale, XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_titolo, XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_asl_di_convenzione, XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_descrizione_struttura, XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_titolare_codice_fiscale, XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_asl_di_convenzione, XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_descrizione_struttura, XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_intestatario_codice_fiscale, XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_titolo, XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_asl_di_convenzione, XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_descrizione_struttura, XPathNavigator assistito_codice_fiscale, XPathNavigator assistito_codice_sanitario, XPathNavigator assistito_cognome, XPathNavigator assistito_nome, XPathNavigator assistito_sesso, XPathNavigator assistito_nascita_data, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_sigla_provincia, XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_domicilio_numero_civico, XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_cap, XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_residenza_numero_civico, XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_cap, XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_asl_appartenenza_codice_regione, XPathNavigator assistito_asl_appartenenza_sigla_provincia)
	{
		XmlQueryOutput xmlQueryOutput = queryRuntime.Output;
		// The argument order is the reverse of bk's own parameter list. If a parameter is added to
		// or moved in bk, the position matching that reversal in the call to bl must change with
		// it, or values will reach the wrong parameters.
		bl(queryRuntime, assistito_asl_appartenenza_sigla_provincia, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_codice_asl, assistito_residenza_cap, assistito_residenza_comune, assistito_residenza_numero_civico, assistito_residenza_via_piazza, assistito_domicilio_cap, assistito_domicilio_comune, assistito_domicilio_numero_civico, assistito_domicilio_via_piazza, assistito_nascita_sigla_provincia, assistito_nascita_comune, assistito_nascita_data, assistito_sesso, assistito_nome, assistito_cognome, assistito_codice_sanitario, assistito_codice_fiscale, medico_intestatario_descrizione_struttura, medico_intestatario_codice_struttura, medico_intestatario_asl_di_convenzione, medico_intestatario_tipo_contratto, medico_intestatario_titolo, medico_intestatario_nome, medico_intestatario_cognome, medico_intestatario_codice_fiscale, medico_intestatario_codice_regionale_mmg, medico_titolare_descrizione_struttura, medico_titolare_codice_struttura, medico_titolare_asl_di_convenzione, medico_titolare_tipo_contratto, medico_titolare_titolo, medico_titolare_nome, medico_titolare_cognome, medico_titolare_codice_fiscale, medico_titolare_codice_regionale_mmg, medico_firmatario_descrizione_struttura, medico_firmatario_codice_struttura, medico_firmatario_asl_di_convenzione, medico_firmatario_tipo_contratto, medico_firmatario_titolo, medico_firmatario_nome, medico_firmatario_cognome, medico_firmatario_codice_fiscale, medico_firmatario_codice_regionale_mmg, riquadro_numero_esenzione, marca_non_esente, quesito_diagnostico, descrizione_regionale_esenzione, codice_regionale_esenzione, descrizione_nazionale_esenzione, codice_nazionale_esenzione, nome_esenzione, codice_mw_esenzione, effective_time, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, diagnosi, sintesi, motivo, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipo_ricetta, tipologia_della_prescrizione_descrizione_qualifier_2, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_1, contatore_prestazioni_non_di_tipo_accesso_successivo, tipo_di_prescrizione, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_generatore_identificativo_impegnativa, OID_HL7_IT_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento);
	}
}
