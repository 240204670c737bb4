/*
 * Writes three HL7 header elements, author, custodian and legalAuthenticator, one after another to
 * the XmlQueryOutput held by runtime. Every value comes either from a string literal or from the
 * Value of one of the XPathNavigator parameters. Each of the three elements uses prefix p bound to
 * urn:hl7-org:v3epre and declares the default namespace urn:hl7-org:v3 and the xsi namespace on
 * itself. Control passes to bf while assignedAuthor is still open, and to r after
 * legalAuthenticator is closed; both receive runtime, current and all of q's parameters in reverse
 * order. The compilation timestamp is built the same way for author and legalAuthenticator, and
 * the doctor's fiscal code and the custodian identifier each appear twice, with roots taken from
 * different sources.
 */
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {
    /// <summary>
    /// Every parameter is a navigator whose Value is read as a string. The ones read here are
    /// dereferenced without a check, so a null one throws NullReferenceException partway through,
    /// after earlier elements have already been written. Parameter order matters because bf and r
    /// are called positionally with this list reversed, so adding or reordering a parameter means
    /// editing both calls in step.
    /// </summary>
    private static void q(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator posologia_concatenata, XPathNavigator motivo_senza_posologia, XPathNavigator motivo, XPathNavigator oscurata, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione, XPathNavigator is_trasporto, XPathNavigator piano_AIFA) {
        // Fetched once; every write below goes to this writer in call order, so the sequence of
        // calls is the structure of the resulting XML.
        XmlQueryOutput output = runtime.Output;
        // The checked WriteStartElement is used for the three top-level elements and for
        // assignedAuthor. Each is paired with a later argument-less WriteEndElement, which closes
        // whatever element is open at that moment, while nested children are opened and closed
        // with the Unchecked variants by explicit name.
        output.WriteStartElement("p", "author", "urn:hl7-org:v3epre");
        // Every element actually written uses prefix p in urn:hl7-org:v3epre, so this default
        // declaration affects only unprefixed names. The same pair of declarations is repeated on
        // custodian and legalAuthenticator, so each of the three carries them itself.
        output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        // Namespace declarations and attributes must all come before this call, because once
        // element content has started no more attributes can be added to author; a new attribute
        // for author belongs above this line.
        output.StartElementContentUnchecked();
        // time is an empty element whose only data is its value attribute. Every leaf element
        // below follows the same sequence: open, write attributes, start content, close by name.
        output.WriteStartElementUnchecked("p", "time", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("value");
        // Plain concatenation with a literal plus sign between time and offset and no other
        // separators. With data_compilazione "D", ora_compilazione "T" and offset "0100", the
        // attribute becomes "DT+0100". Nothing is validated or padded, so the format rests
        // entirely on the inputs.
        output.WriteStringUnchecked(string.Concat(data_compilazione.Value, ora_compilazione.Value, "+", offset_rispetto_ora_di_greenwich.Value));
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "time", "urn:hl7-org:v3epre");
        // assignedAuthor stays open across id, code, representedOrganization and the bf call. It
        // is closed by the first of the two argument-less WriteEndElement calls that follow bf.
        output.WriteStartElement("p", "assignedAuthor", "urn:hl7-org:v3epre");
        output.StartElementContentUnchecked();
        // Root and assigningAuthorityName here are literals, and only extension comes from
        // medico_codice_fiscale. The legalAuthenticator id below has the same extension but takes
        // its root from OID_HL7_IT_codice_fiscale, so changing that parameter does not alter this
        // root.
        output.WriteStartElementUnchecked("p", "id", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("root");
        output.WriteStringUnchecked("2.16.840.1.113883.2.9.4.3.2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("assigningAuthorityName");
        output.WriteStringUnchecked("Ministero Economia e Finanze");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("extension");
        output.WriteStringUnchecked(medico_codice_fiscale.Value);
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "id", "urn:hl7-org:v3epre");
        // code and displayName come from code_specializzazione and
        // code_specializzazione_displayname, while codeSystem, codeSystemName and
        // codeSystemVersion "1.0" are fixed literals. The two input values are written as given,
        // with no check that they agree.
        output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("code");
        output.WriteStringUnchecked(code_specializzazione.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codeSystem");
        output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.1.111");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codeSystemName");
        output.WriteStringUnchecked("Estensione Vocabolario RoleCode");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codeSystemVersion");
        output.WriteStringUnchecked("1.0");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("displayName");
        output.WriteStringUnchecked(code_specializzazione_displayname.Value);
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
        // Holds a single id whose extension is the same identifier used by the custodian id below.
        // Here root is a literal, whereas the custodian takes its root from the matching OID
        // parameter.
        output.WriteStartElementUnchecked("p", "representedOrganization", "urn:hl7-org:v3epre");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("p", "id", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("root");
        output.WriteStringUnchecked("2.16.840.1.113883.2.9.4.1.1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("assigningAuthorityName");
        output.WriteStringUnchecked("Ministero della Salute");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("extension");
        output.WriteStringUnchecked(identificativo_organizzazione_incaricata_della_custodia_del_documento_originale.Value);
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "id", "urn:hl7-org:v3epre");
        // Only representedOrganization closes here; assignedAuthor and author are still open when
        // bf runs.
        output.WriteEndElementUnchecked("p", "representedOrganization", "urn:hl7-org:v3epre");
        // bf gets runtime, current, then q's parameters in exactly reverse order, with piano_AIFA
        // first and codice_regione_di_convenzione last. Because assignedAuthor is the open
        // element, anything written to runtime.Output during this call lands inside
        // assignedAuthor, after representedOrganization.
        bf(runtime, current, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione);
        // Two argument-less closes: the first ends assignedAuthor and the second ends author. If
        // output written during bf left an element unclosed, these would close the wrong elements.
        output.WriteEndElement();
        output.WriteEndElement();
        // custodian is a sibling of author and opens with the same two namespace declarations. Of
        // its three nested levels, only the innermost id has attributes.
        output.WriteStartElement("p", "custodian", "urn:hl7-org:v3epre");
        output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("p", "assignedCustodian", "urn:hl7-org:v3epre");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("p", "representedCustodianOrganization", "urn:hl7-org:v3epre");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("p", "id", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("root");
        // Root here is the caller-supplied
        // OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, paired with
        // the same extension used under representedOrganization. The attribute order root,
        // extension, assigningAuthorityName differs from the author ids, but that only changes the
        // serialized order.
        output.WriteStringUnchecked(OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("extension");
        output.WriteStringUnchecked(identificativo_organizzazione_incaricata_della_custodia_del_documento_originale.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("assigningAuthorityName");
        output.WriteStringUnchecked("Ministero della Salute");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "id", "urn:hl7-org:v3epre");
        output.WriteEndElementUnchecked("p", "representedCustodianOrganization", "urn:hl7-org:v3epre");
        output.WriteEndElementUnchecked("p", "assignedCustodian", "urn:hl7-org:v3epre");
        // Closes custodian; the two inner levels were already closed by name.
        output.WriteEndElement();
        // Third sibling at the same level as author and custodian, again with its own namespace
        // declarations.
        output.WriteStartElement("p", "legalAuthenticator", "urn:hl7-org:v3epre");
        output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("p", "time", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("value");
        // Same expression as the author time, so within one call both time attributes carry the
        // identical string.
        output.WriteStringUnchecked(string.Concat(data_compilazione.Value, ora_compilazione.Value, "+", offset_rispetto_ora_di_greenwich.Value));
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "time", "urn:hl7-org:v3epre");
        // signatureCode is always the literal "S", whatever the input.
        output.WriteStartElementUnchecked("p", "signatureCode", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("code");
        output.WriteStringUnchecked("S");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "signatureCode", "urn:hl7-org:v3epre");
        output.WriteStartElementUnchecked("p", "assignedEntity", "urn:hl7-org:v3epre");
        output.StartElementContentUnchecked();
        // Shares the extension medico_codice_fiscale and the authority name literal with the
        // author id. Only the source of root differs: a parameter here, a literal there.
        output.WriteStartElementUnchecked("p", "id", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("root");
        output.WriteStringUnchecked(OID_HL7_IT_codice_fiscale.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("extension");
        output.WriteStringUnchecked(medico_codice_fiscale.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("assigningAuthorityName");
        output.WriteStringUnchecked("Ministero Economia e Finanze");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "id", "urn:hl7-org:v3epre");
        output.WriteEndElementUnchecked("p", "assignedEntity", "urn:hl7-org:v3epre");
        // Closes legalAuthenticator, returning to the level at which author was opened.
        output.WriteEndElement();
        // r gets the same reversed argument list as bf. It runs after all three elements are
        // closed, so anything written to runtime.Output during the call follows legalAuthenticator
        // as a sibling instead of nesting inside it. Every argument has the same type, so a
        // swapped position in either call compiles without error and only shows up as wrong values
        // in the output.
        r(runtime, current, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione);
    }
}
