/*
 * Writes a short run of HL7 v3 elements through the runtime's XmlQueryOutput, then hands control
 * to bd. A priorityCode element with a nested translation comes first, but only when
 * urgenza_della_prestazione_codice has a non-empty value. A repeatNumber element carrying
 * quantita_structured_part is always written next. The method then checks whether any selected
 * child element of context has the string value "G" or "C", and only on a match appends an
 * entryRelationship whose observation holds riga_impegnativa_sedute. The only shared state is the
 * output writer, so the order of the write calls is the order of the elements in the result, and
 * bd's output follows them.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1
{
	/// <summary>
	/// Each source field arrives as its own XPathNavigator, and only its string Value is read.
	/// Apart from the handful used below, every navigator is read here only to be passed on to bd.
	/// </summary>
	private static void bc(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator prescrivibilita_patologia, XPathNavigator prescrivibilita_erogabilita, XPathNavigator prescrivibilita_appropriatezza, XPathNavigator prescrivibilita_nota, XPathNavigator descrizione_icd9_cm, XPathNavigator codice_icd9_cm, XPathNavigator prescrizioni_tipo_accesso, XPathNavigator prescrizioni_annotazione_accertamento, XPathNavigator quantita_structured_part, XPathNavigator riga_impegnativa_sedute, XPathNavigator numero_sedute, XPathNavigator riga_prelievo_quantita, XPathNavigator riga_impegnativa_quantita, XPathNavigator io_id_prescrizione_accertamento, XPathNavigator descrizione_prestazione, XPathNavigator codice_locale_prestazione, XPathNavigator codice_mw_prestazione, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator n_prescrizione_2, XPathNavigator assistito_asl_appartenenza_sigla_provincia, XPathNavigator assistito_asl_appartenenza_codice_regione, XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_residenza_cap, XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_numero_civico, XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_domicilio_cap, XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_numero_civico, XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_nascita_sigla_provincia, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_data, XPathNavigator assistito_sesso, XPathNavigator assistito_nome, XPathNavigator assistito_cognome, XPathNavigator assistito_codice_sanitario, XPathNavigator assistito_codice_fiscale, XPathNavigator medico_intestatario_descrizione_struttura, XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_asl_di_convenzione, XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_titolo, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_codice_fiscale, XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_titolare_descrizione_struttura, XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_asl_di_convenzione, XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_codice_fiscale, XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_firmatario_descrizione_struttura, XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_asl_di_convenzione, XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_titolo, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_codice_fiscale, XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator riquadro_numero_esenzione, XPathNavigator marca_non_esente, XPathNavigator quesito_diagnostico, XPathNavigator descrizione_regionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_nazionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator nome_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator effective_time, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator diagnosi, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, XPathNavigator tipo_di_prescrizione, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento)
	{
		// Both iterators are structs set to their default value. Each one must be initialised with
		// Create before MoveNext is called. Two separate instances mean the second scan starts
		// from fresh state instead of continuing where the first one stopped.
		ElementContentIterator elementContentIterator = default(ElementContentIterator);
		ElementContentIterator elementContentIterator2 = default(ElementContentIterator);
		// This is the same writer bd reaches through runtime, so everything written here precedes
		// bd's output.
		XmlQueryOutput output = runtime.Output;
		// An empty code skips the whole priorityCode, including its translation, even if the
		// translation navigators hold values. The description is not tested, so a non-empty code
		// with an empty description still produces displayName="".
		if (urgenza_della_prestazione_codice.Value.Length > 0)
		{
			// The checked WriteStartElement opens the element. The xsi and tool prefixes are then
			// declared on it, and each top-level element written by this method repeats these two
			// declarations.
			output.WriteStartElement("", "priorityCode", "urn:hl7-org:v3");
			output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.example/xslt-tools");
			// Attributes can only be written between the element start and
			// StartElementContentUnchecked. Moving any attribute after that call would no longer
			// attach it to priorityCode.
			output.WriteStartAttributeUnchecked("code");
			output.WriteStringUnchecked(urgenza_della_prestazione_codice.Value);
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("codeSystem");
			// The fixed codeSystem value is paired with the literal codeSystemName written just
			// below. Only code and displayName come from the input.
			output.WriteStringUnchecked("2.16.840.1.113883.5.7");
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("codeSystemName");
			output.WriteStringUnchecked("Act Priority");
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("displayName");
			output.WriteStringUnchecked(urgenza_della_prestazione_descrizione.Value);
			output.WriteEndAttributeUnchecked();
			// This call ends priorityCode's attribute list, so the translation element written
			// next becomes its child.
			output.StartElementContentUnchecked();
			// The translation element carries its own fixed codeSystem and codeSystemName, plus a
			// code and displayName copied from the two translation navigators. It has no content.
			output.WriteStartElementUnchecked("", "translation", "urn:hl7-org:v3");
			output.WriteStartAttributeUnchecked("code");
			output.WriteStringUnchecked(urgenza_della_prestazione_translation_codice.Value);
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("codeSystem");
			output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.3");
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("codeSystemName");
			output.WriteStringUnchecked("Priorità Ricetta");
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("displayName");
			output.WriteStringUnchecked(urgenza_della_prestazione_translation_descrizione.Value);
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			// Elements must be closed innermost first: translation is closed here, then
			// priorityCode on the next line.
			output.WriteEndElementUnchecked("", "translation", "urn:hl7-org:v3");
			output.WriteEndElement();
		}
		// This element is written whatever the input holds. The value is copied verbatim, so an
		// empty quantita_structured_part yields value="" rather than omitting the element.
		output.WriteStartElement("", "repeatNumber", "urn:hl7-org:v3");
		output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
		output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.example/xslt-tools");
		output.WriteStartAttributeUnchecked("value");
		output.WriteStringUnchecked(quantita_structured_part.Value);
		output.WriteEndAttributeUnchecked();
		output.WriteEndElement();
		// The flag records whether a matching "G" or "C" child exists. Only this flag decides
		// whether the entryRelationship block is written.
		bool hasCyclicNote = false;
		// The iterator walks the child elements of context whose name matches the two atomized
		// names at indices 104 and 1 of the runtime's name table. Other children are not visited.
		elementContentIterator.Create(context, runtime.GetAtomizedName(104), runtime.GetAtomizedName(1));
		while (elementContentIterator.MoveNext())
		{
			// string.Equals performs an exact, case-sensitive ordinal comparison. Values such as
			// "g", " G" or "GC" do not match. The loop stops at the first hit.
			if (string.Equals(elementContentIterator.Current.Value, "G"))
			{
				hasCyclicNote = true;
				break;
			}
		}
		// The scan for "C" runs only when no "G" was found. For children with values "A" and "C",
		// the first pass finds nothing and the second sets the flag. For a single "G" child, the
		// second pass is skipped. In both cases the result is the same as testing each child for
		// either letter.
		if (!hasCyclicNote)
		{
			elementContentIterator2.Create(context, runtime.GetAtomizedName(104), runtime.GetAtomizedName(1));
			while (elementContentIterator2.MoveNext())
			{
				if (string.Equals(elementContentIterator2.Current.Value, "C"))
				{
					hasCyclicNote = true;
					break;
				}
			}
		}
		if (hasCyclicNote)
		{
			// entryRelationship is written with typeCode SUBJ and inversionInd true. It wraps a
			// single observation.
			output.WriteStartElement("", "entryRelationship", "urn:hl7-org:v3");
			output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.example/xslt-tools");
			output.WriteStartAttributeUnchecked("typeCode");
			output.WriteStringUnchecked("SUBJ");
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("inversionInd");
			output.WriteStringUnchecked("true");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			// The observation carries fixed classCode OBS and moodCode RQO. Its children are a
			// code and a repeatNumber.
			output.WriteStartElementUnchecked("", "observation", "urn:hl7-org:v3");
			output.WriteStartAttributeUnchecked("classCode");
			output.WriteStringUnchecked("OBS");
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("moodCode");
			output.WriteStringUnchecked("RQO");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			// The code element uses the fixed code NUMSEDUTE and a fixed displayName taken from no
			// input. Its start and end are written back to back, so it has no content.
			output.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
			output.WriteStartAttributeUnchecked("code");
			output.WriteStringUnchecked("NUMSEDUTE");
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("displayName");
			output.WriteStringUnchecked("Numero sedute prestazione ciclica");
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			output.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
			// This repeatNumber takes riga_impegnativa_sedute, unlike the top-level one that takes
			// quantita_structured_part. When the flag is set, both repeatNumber elements appear in
			// the output, each with its own value.
			output.WriteStartElementUnchecked("", "repeatNumber", "urn:hl7-org:v3");
			output.WriteStartAttributeUnchecked("value");
			output.WriteStringUnchecked(riga_impegnativa_sedute.Value);
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			output.WriteEndElementUnchecked("", "repeatNumber", "urn:hl7-org:v3");
			// Closing observation and then entryRelationship restores the nesting depth, so bd
			// starts writing at the same level as the elements before it.
			output.WriteEndElementUnchecked("", "observation", "urn:hl7-org:v3");
			output.WriteEndElement();
		}
		// bd receives runtime but not context, and its navigator arguments are listed in the
		// reverse of bc's own parameter order. Any change to either parameter list must keep each
		// argument in the position bd expects. This call must stay last, because its output is
		// meant to follow the elements written above.
		bd(runtime, id_univoco_del_documento, id_univoco_delle_revisioni, OID_HL7_IT_generatore_identificativo_impegnativa, descrizione_generatore_identificativo_impegnativa, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, tipo_di_prescrizione, contatore_prestazioni_non_di_tipo_accesso_successivo, tipologia_della_prescrizione_codice_qualifier_1, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_2, tipo_ricetta, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, motivo, sintesi, diagnosi, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, effective_time, codice_mw_esenzione, nome_esenzione, codice_nazionale_esenzione, descrizione_nazionale_esenzione, codice_regionale_esenzione, descrizione_regionale_esenzione, quesito_diagnostico, marca_non_esente, riquadro_numero_esenzione, medico_firmatario_codice_regionale_mmg, medico_firmatario_codice_fiscale, medico_firmatario_cognome, medico_firmatario_nome, medico_firmatario_titolo, medico_firmatario_tipo_contratto, medico_firmatario_asl_di_convenzione, medico_firmatario_codice_struttura, medico_firmatario_descrizione_struttura, medico_titolare_codice_regionale_mmg, medico_titolare_codice_fiscale, medico_titolare_cognome, medico_titolare_nome, medico_titolare_titolo, medico_titolare_tipo_contratto, medico_titolare_asl_di_convenzione, medico_titolare_codice_struttura, medico_titolare_descrizione_struttura, medico_intestatario_codice_regionale_mmg, medico_intestatario_codice_fiscale, medico_intestatario_cognome, medico_intestatario_nome, medico_intestatario_titolo, medico_intestatario_tipo_contratto, medico_intestatario_asl_di_convenzione, medico_intestatario_codice_struttura, medico_intestatario_descrizione_struttura, assistito_codice_fiscale, assistito_codice_sanitario, assistito_cognome, assistito_nome, assistito_sesso, assistito_nascita_data, assistito_nascita_comune, assistito_nascita_sigla_provincia, assistito_domicilio_via_piazza, assistito_domicilio_numero_civico, assistito_domicilio_comune, assistito_domicilio_cap, assistito_residenza_via_piazza, assistito_residenza_numero_civico, assistito_residenza_comune, assistito_residenza_cap, assistito_asl_appartenenza_codice_asl, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_sigla_provincia, n_prescrizione_2, codice_nomenclatore_tariffario, codice_mw_prestazione, codice_locale_prestazione, descrizione_prestazione, io_id_prescrizione_accertamento, riga_impegnativa_quantita, riga_prelievo_quantita, numero_sedute, riga_impegnativa_sedute, quantita_structured_part, prescrizioni_annotazione_accertamento, prescrizioni_tipo_accesso, codice_icd9_cm, descrizione_icd9_cm, prescrivibilita_nota, prescrivibilita_appropriatezza, prescrivibilita_erogabilita, prescrivibilita_patologia);
	}
}
