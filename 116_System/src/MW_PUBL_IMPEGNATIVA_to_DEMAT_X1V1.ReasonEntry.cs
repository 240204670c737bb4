/*
 * Writes one HL7 v3 reason entry to the XSLT query output: an entryRelationship element with
 * typeCode RSON that holds a single child describing a diagnosis. The method bb picks that child
 * from n_prescrizione_2. A numeric value of exactly 1 gives an observation with classCode OBS, and
 * any other value gives an act with classCode ACT. Both branches then write the same fixed id and
 * a code element. That element carries the ICD-9-CM code and description, or a nullFlavor of OTH
 * when the code text is empty. All output goes through the runtime's shared writer, so elements
 * must be opened and closed in strict nesting order.
 */
using System;using System.Collections;using System.Collections.Generic;using System.Xml;using System.Xml.Schema;using System.Xml.Xsl;using System.Xml.XPath;using System.Xml.Xsl.Runtime;public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1{
private static void bb(XmlQueryRuntime runtime,XPathNavigator descrizione_icd9_cm,XPathNavigator codice_icd9_cm,XPathNavigator quantita_structured_part,XPathNavigator io_id_prescrizione_accertamento,XPathNavigator codice_locale_prestazione,XPathNavigator codice_nomenclatore_tariffario,XPathNavigator n_prescrizione_2,XPathNavigator codeSystemVersion_catalogo_locale_prestazioni,XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni,XPathNavigator assistito_asl_appartenenza_sigla_provincia,XPathNavigator assistito_asl_appartenenza_codice_regione,XPathNavigator assistito_asl_appartenenza_codice_asl,XPathNavigator assistito_residenza_cap,XPathNavigator assistito_residenza_comune,XPathNavigator assistito_residenza_numero_civico,XPathNavigator assistito_residenza_via_piazza,XPathNavigator assistito_domicilio_cap,XPathNavigator assistito_domicilio_comune,XPathNavigator assistito_domicilio_numero_civico,XPathNavigator assistito_domicilio_via_piazza,XPathNavigator assistito_nascita_sigla_provincia,XPathNavigator assistito_nascita_comune,XPathNavigator assistito_nascita_data,XPathNavigator assistito_sesso,XPathNavigator assistito_nome,XPathNavigator assistito_cognome,XPathNavigator assistito_codice_sanitario,XPathNavigator assistito_codice_fiscale,XPathNavigator medico_intestatario_descrizione_struttura,XPathNavigator medico_intestatario_codice_struttura,XPathNavigator medico_intestatario_asl_di_convenzione,XPathNavigator medico_intestatario_tipo_contratto,XPathNavigator medico_intestatario_titolo,XPathNavigator medico_intestatario_nome,XPathNavigator medico_intestatario_cognome,XPathNavigator medico_intestatario_codice_fiscale,XPathNavigator medico_intestatario_codice_regionale_mmg,XPathNavigator medico_titolare_descrizione_struttura,XPathNavigator medico_titolare_codice_struttura,XPathNavigator medico_titolare_asl_di_convenzione,XPathNavigator medico_titolare_tipo_contratto,XPathNavigator medico_titolare_titolo,XPathNavigator medico_titolare_nome,XPathNavigator medico_titolare_cognome,XPathNavigator medico_titolare_codice_fiscale,XPathNavigator medico_titolare_codice_regionale_mmg,XPathNavigator medico_firmatario_descrizione_struttura,XPathNavigator medico_firmatario_codice_struttura,XPathNavigator medico_firmatario_asl_di_convenzione,XPathNavigator medico_firmatario_tipo_contratto,XPathNavigator medico_firmatario_titolo,XPathNavigator medico_firmatario_nome,XPathNavigator medico_firmatario_cognome,XPathNavigator medico_firmatario_codice_fiscale,XPathNavigator medico_firmatario_codice_regionale_mmg,XPathNavigator riquadro_numero_esenzione,XPathNavigator marca_non_esente,XPathNavigator quesito_diagnostico,XPathNavigator descrizione_regionale_esenzione,XPathNavigator codice_regionale_esenzione,XPathNavigator descrizione_nazionale_esenzione,XPathNavigator codice_nazionale_esenzione,XPathNavigator nome_esenzione,XPathNavigator codice_mw_esenzione,XPathNavigator effective_time,XPathNavigator offset_rispetto_ora_di_greenwich,XPathNavigator ora_compilazione,XPathNavigator data_compilazione,XPathNavigator confidentiality_code,XPathNavigator diagnosi,XPathNavigator sintesi,XPathNavigator motivo,XPathNavigator urgenza_della_prestazione_translation_descrizione,XPathNavigator urgenza_della_prestazione_translation_codice,XPathNavigator urgenza_della_prestazione_descrizione,XPathNavigator urgenza_della_prestazione_codice,XPathNavigator tipologia_della_ricetta_descrizione,XPathNavigator tipologia_della_ricetta_codice,XPathNavigator tipo_ricetta,XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2,XPathNavigator tipologia_della_prescrizione_codice_qualifier_2,XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1,XPathNavigator tipologia_della_prescrizione_codice_qualifier_1,XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo,XPathNavigator tipo_di_prescrizione,XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni,XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni,XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni,XPathNavigator codice_LOINC_relativo_a_section_Esenzioni,XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto,XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto,XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili,XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili,XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa,XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa,XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero,XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero,XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica,XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica,XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica,XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica,XPathNavigator descrizione_generatore_identificativo_impegnativa,XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa,XPathNavigator id_univoco_delle_revisioni,XPathNavigator id_univoco_del_documento){
// The writer is the runtime's current output, so everything emitted here lands at the writer's
// current position in the result document.
XmlQueryOutput output0=runtime.Output;
double num1;
// This uses XPath-style number conversion of the node's string value. "1" or "1.0" gives 1 and
// takes the observation branch. "2" gives 2, and an empty or non-numeric value gives NaN, which
// never equals 1, so both of those take the act branch.
num1=XsltConvert.ToDouble(n_prescrizione_2.Value);
if(num1==1)
//Then
{
// The outer element is opened with the checked WriteStartElement. The writes after it use the
// unchecked variants, which expect the code itself to keep the call sequence well formed.
output0.WriteStartElement(string.Empty,@"entryRelationship",@"urn:hl7-org:v3");
// Declaring the xsi and tool prefixes here puts them in scope on this entryRelationship and on all
// of its descendants.
output0.WriteNamespaceDeclarationUnchecked(@"xsi",@"http://www.w3.org/2001/XMLSchema-instance");
output0.WriteNamespaceDeclarationUnchecked(@"tool",@"http://www.sylenor.it/xslt-tools");
// All attributes must be written before StartElementContentUnchecked; an attribute written after
// content has started would give malformed output.
output0.WriteStartAttributeUnchecked(string.Empty,@"typeCode",string.Empty);
output0.WriteStringUnchecked(@"RSON");
output0.WriteEndAttributeUnchecked();
// Ends the start tag of entryRelationship so its child element can follow.
output0.StartElementContentUnchecked();
// This branch's child is an observation with classCode OBS and moodCode EVN, which mirrors the act
// written in the else branch.
output0.WriteStartElementUnchecked(string.Empty,@"observation",@"urn:hl7-org:v3");
output0.WriteStartAttributeUnchecked(string.Empty,@"classCode",string.Empty);
output0.WriteStringUnchecked(@"OBS");
output0.WriteEndAttributeUnchecked();
output0.WriteStartAttributeUnchecked(string.Empty,@"moodCode",string.Empty);
output0.WriteStringUnchecked(@"EVN");
output0.WriteEndAttributeUnchecked();
output0.StartElementContentUnchecked();
// The id root and extension are fixed literals, the same in both branches, so every entry emitted
// by bb carries the same identifier whatever the input.
output0.WriteStartElementUnchecked(string.Empty,@"id",@"urn:hl7-org:v3");
output0.WriteStartAttributeUnchecked(string.Empty,@"root",string.Empty);
output0.WriteStringUnchecked(@"1.2.3.4");
output0.WriteEndAttributeUnchecked();
output0.WriteStartAttributeUnchecked(string.Empty,@"extension",string.Empty);
output0.WriteStringUnchecked(@"imp_1");
output0.WriteEndAttributeUnchecked();
output0.StartElementContentUnchecked();
output0.WriteEndElementUnchecked(string.Empty,@"id",@"urn:hl7-org:v3");
// The code element is opened here, but its attributes are chosen below, and that choice must
// finish before the element's content is started.
output0.WriteStartElementUnchecked(string.Empty,@"code",@"urn:hl7-org:v3");
int num2;
//StringLength
num2=codice_icd9_cm.Value.Length;
// Only the length of codice_icd9_cm decides the form. descrizione_icd9_cm is written as it is even
// when empty, so code "250" with an empty description still gives displayName="".
if(num2>0)
//Then
{
// The OID literal and the name ICD-9CM are written together as the code system of the diagnosis
// code.
output0.WriteStartAttributeUnchecked(string.Empty,@"codeSystem",string.Empty);
output0.WriteStringUnchecked(@"2.16.840.1.113883.6.103");
output0.WriteEndAttributeUnchecked();
output0.WriteStartAttributeUnchecked(string.Empty,@"codeSystemName",string.Empty);
output0.WriteStringUnchecked(@"ICD-9CM");
output0.WriteEndAttributeUnchecked();
output0.WriteStartAttributeUnchecked(string.Empty,@"code",string.Empty);
output0.WriteStringUnchecked(codice_icd9_cm.Value);
output0.WriteEndAttributeUnchecked();
output0.WriteStartAttributeUnchecked(string.Empty,@"displayName",string.Empty);
output0.WriteStringUnchecked(descrizione_icd9_cm.Value);
output0.WriteEndAttributeUnchecked();
}
//Else
else
{
// With no ICD-9-CM code, the element gets only nullFlavor OTH and no code, codeSystem or
// displayName attributes, so the two forms never mix.
output0.WriteStartAttributeUnchecked(string.Empty,@"nullFlavor",string.Empty);
output0.WriteStringUnchecked(@"OTH");
output0.WriteEndAttributeUnchecked();
}
// Ends the attribute list of code; the element has no content and is closed right away.
output0.StartElementContentUnchecked();
output0.WriteEndElementUnchecked(string.Empty,@"code",@"urn:hl7-org:v3");
// The observation is closed by explicit name and namespace before the outer element, which keeps
// the nesting intact.
output0.WriteEndElementUnchecked(string.Empty,@"observation",@"urn:hl7-org:v3");
// The plain WriteEndElement closes the entryRelationship opened by the checked WriteStartElement,
// which completes this branch's output.
output0.WriteEndElement();//End of If
}
//Else
else
{
// This writes the same outer element, namespace declarations and RSON type code as the then
// branch; only the child element differs.
output0.WriteStartElement(string.Empty,@"entryRelationship",@"urn:hl7-org:v3");
output0.WriteNamespaceDeclarationUnchecked(@"xsi",@"http://www.w3.org/2001/XMLSchema-instance");
output0.WriteNamespaceDeclarationUnchecked(@"tool",@"http://www.sylenor.it/xslt-tools");
output0.WriteStartAttributeUnchecked(string.Empty,@"typeCode",string.Empty);
output0.WriteStringUnchecked(@"RSON");
output0.WriteEndAttributeUnchecked();
output0.StartElementContentUnchecked();
// For any n_prescrizione_2 other than 1, including an empty or non-numeric value, the child is an
// act with classCode ACT and moodCode EVN.
output0.WriteStartElementUnchecked(string.Empty,@"act",@"urn:hl7-org:v3");
output0.WriteStartAttributeUnchecked(string.Empty,@"classCode",string.Empty);
output0.WriteStringUnchecked(@"ACT");
output0.WriteEndAttributeUnchecked();
output0.WriteStartAttributeUnchecked(string.Empty,@"moodCode",string.Empty);
output0.WriteStringUnchecked(@"EVN");
output0.WriteEndAttributeUnchecked();
output0.StartElementContentUnchecked();
// This uses the same fixed identifier as the observation branch.
output0.WriteStartElementUnchecked(string.Empty,@"id",@"urn:hl7-org:v3");
output0.WriteStartAttributeUnchecked(string.Empty,@"root",string.Empty);
output0.WriteStringUnchecked(@"1.2.3.4");
output0.WriteEndAttributeUnchecked();
output0.WriteStartAttributeUnchecked(string.Empty,@"extension",string.Empty);
output0.WriteStringUnchecked(@"imp_1");
output0.WriteEndAttributeUnchecked();
output0.StartElementContentUnchecked();
output0.WriteEndElementUnchecked(string.Empty,@"id",@"urn:hl7-org:v3");
// This code element repeats the observation branch's logic step for step, so both copies must be
// edited together to keep the two outputs consistent.
output0.WriteStartElementUnchecked(string.Empty,@"code",@"urn:hl7-org:v3");
int num3;
//StringLength
num3=codice_icd9_cm.Value.Length;
// Any non-empty codice_icd9_cm, even a single character, selects the coded form with code system,
// code and displayName.
if(num3>0)
//Then
{
output0.WriteStartAttributeUnchecked(string.Empty,@"codeSystem",string.Empty);
output0.WriteStringUnchecked(@"2.16.840.1.113883.6.103");
output0.WriteEndAttributeUnchecked();
output0.WriteStartAttributeUnchecked(string.Empty,@"codeSystemName",string.Empty);
output0.WriteStringUnchecked(@"ICD-9CM");
output0.WriteEndAttributeUnchecked();
output0.WriteStartAttributeUnchecked(string.Empty,@"code",string.Empty);
output0.WriteStringUnchecked(codice_icd9_cm.Value);
output0.WriteEndAttributeUnchecked();
output0.WriteStartAttributeUnchecked(string.Empty,@"displayName",string.Empty);
output0.WriteStringUnchecked(descrizione_icd9_cm.Value);
output0.WriteEndAttributeUnchecked();
}
//Else
else
{
// An empty code falls back to nullFlavor OTH, exactly as in the observation branch.
output0.WriteStartAttributeUnchecked(string.Empty,@"nullFlavor",string.Empty);
output0.WriteStringUnchecked(@"OTH");
output0.WriteEndAttributeUnchecked();
}
output0.StartElementContentUnchecked();
output0.WriteEndElementUnchecked(string.Empty,@"code",@"urn:hl7-org:v3");
// The act must close before the outer entryRelationship; reversing these two calls would break the
// element nesting.
output0.WriteEndElementUnchecked(string.Empty,@"act",@"urn:hl7-org:v3");
// Closes the entryRelationship, so each call to bb leaves exactly one complete element in the
// output.
output0.WriteEndElement();//End of If
}
}
}
