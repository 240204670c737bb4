/*
 * Builds HL7 v3 XML fragments for one prescription item and streams them through the query
 * runtime's output writer. `be` reads three of its navigator arguments and some child elements of
 * the context node. It then writes, in a fixed order, an optional annotation act and, only when
 * the barcode normalizes to 12 characters, a TDL act, an optional repeatNumber and a component act
 * holding a reference. Every write goes through the single XmlQueryOutput held by rt, so each
 * attribute has to be opened, filled and closed before its element's content starts, and every
 * start call needs a matching end call in nesting order. `bf` passes rt, current and all of its
 * other arguments to `bg`, in exactly the reverse of its own parameter order.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {

    private static void be(XmlQueryRuntime rt, XPathNavigator current, XPathNavigator motivo_senza_TDL_con_Posologia, XPathNavigator motivo_senza_TDL, XPathNavigator nota_cuf_1, XPathNavigator assistito_asl, XPathNavigator assistito_provincia, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator posologia_concatenata, XPathNavigator motivo_senza_posologia, XPathNavigator motivo, XPathNavigator oscurata, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione, XPathNavigator is_trasporto, XPathNavigator piano_AIFA, XPathNavigator assistito_regione, XPathNavigator barcode, XPathNavigator riquadro_numero_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator descrizione_mw_esenzione, XPathNavigator otto_per_regione, XPathNavigator codice_regionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_esenzione, XPathNavigator codesystem_esenzione, XPathNavigator nota_cuf_2, XPathNavigator n_prescrizione_2, XPathNavigator id_item_farmaco_2, XPathNavigator id_item_farmaco_2_nota, XPathNavigator codice_aic_farmaco, XPathNavigator descrizione_farmaco_ap, XPathNavigator descrizione_farmaco, XPathNavigator descrizione_farmaco_nc, XPathNavigator codice_atc_principio_attivo, XPathNavigator non_sostituibile, XPathNavigator motivo_per_non_sostituibile, XPathNavigator codice_gruppo_equivalenza, XPathNavigator io_id_prescrizione_farmaco, XPathNavigator confezioni_quantita, XPathNavigator prescrizioni_numero_ripetibilita, double num_riga, XPathNavigator nota_cuf, XPathNavigator dpp_dopo2, XPathNavigator dpp_dopo3, XPathNavigator codice_nota_AIFA, XPathNavigator io_id_problema, XPathNavigator codice_icd9_cm_problema_mw, XPathNavigator codice_icd9_cm) {
        // `ElementContentIterator` is a struct, so default() only zeroes it; each one is set up by
        // `Create` later. Three separate iterators let each lookup start again from the first
        // matching child of `current`.
        ElementContentIterator tdlIterator = default(ElementContentIterator);
        ElementContentIterator repeatIterator = default(ElementContentIterator);
        ElementContentIterator highIterator = default(ElementContentIterator);
        // All elements below are written to this one writer. It keeps one open-element stack, so
        // the start and end calls in this method must stay strictly nested.
        XmlQueryOutput output = rt.Output;
        // NormalizeSpace trims the value and collapses inner whitespace runs, so a whitespace-only
        // value counts as empty and skips the whole annotation block. A value such as "  x  "
        // passes the test, and its raw form is written later.
        if (XsltFunctions.NormalizeSpace(motivo_senza_TDL_con_Posologia.Value).Length > 0) {
            // The checked `WriteStartElement` opens the outer `entryRelationship` under prefix p.
            // It is paired with the plain `WriteEndElement` that closes this block, while the
            // inner elements use the unchecked calls that take explicit names.
            output.WriteStartElement("p", "entryRelationship", "urn:hl7-org:v3epre");
            // Declaring the default namespace and xsi on this outer element lets the nested
            // children use them without declaring them again. This matters for the
            // default-namespace elements written in the TDL block below, which repeats the same
            // declarations.
            output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("SUBJ");
            output.WriteEndAttributeUnchecked();
            // `inversionInd` is written only on this annotation relationship; the TDL and COMP
            // relationships below carry `typeCode` alone.
            output.WriteStartAttributeUnchecked("inversionInd");
            output.WriteStringUnchecked("true");
            output.WriteEndAttributeUnchecked();
            // Attributes are only allowed before this call. Once element content has started,
            // `typeCode` and `inversionInd` can no longer be added to `entryRelationship`.
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("p", "act", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("moodCode");
            output.WriteStringUnchecked("EVN");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("ACT");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // The code element's attributes name the LOINC code system and give the display name
            // "Annotation Comment". The element gets no content, so it comes out empty with
            // attributes only.
            output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked("48767-8");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.6.1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("LOINC");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemVersion");
            output.WriteStringUnchecked("2.19");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("displayName");
            output.WriteStringUnchecked("Annotation Comment");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
            output.WriteStartElementUnchecked("p", "text", "urn:hl7-org:v3epre");
            output.StartElementContentUnchecked();
            // The text gets the raw value, not the normalized one used in the test above. Leading,
            // trailing and repeated inner whitespace therefore reach the output unchanged.
            output.WriteStringUnchecked(motivo_senza_TDL_con_Posologia.Value);
            output.WriteEndElementUnchecked("p", "text", "urn:hl7-org:v3epre");
            output.WriteEndElementUnchecked("p", "act", "urn:hl7-org:v3epre");
            // This closes the outer `entryRelationship` opened by the checked call; the inner act
            // was already closed with explicit names.
            output.WriteEndElement();
        }
        // The comparison needs exactly 12 characters after normalization. For example, "
        // 123456789012 " becomes 12 characters and passes, while 11 or 13 characters skip the TDL
        // act, the repeatNumber and the COMP relationship together.
        if (XsltFunctions.NormalizeSpace(barcode.Value).Length == 12) {
            // Same outer wrapper and namespace declarations as the annotation block, but with
            // `typeCode` only.
            output.WriteStartElement("p", "entryRelationship", "urn:hl7-org:v3epre");
            output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("SUBJ");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // Unlike the annotation block, `act` and `code` here use the empty prefix with
            // namespace "urn:hl7-org:v3". They rely on the default-namespace declaration written
            // on the enclosing `entryRelationship`.
            output.WriteStartElementUnchecked("", "act", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("moodCode");
            output.WriteStringUnchecked("EVN");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("ACT");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.90.4.99.02");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("displayName");
            output.WriteStringUnchecked("TDL");
            output.WriteEndAttributeUnchecked();
            // The `code` attribute is opened before its value is computed. The loop below only
            // reads input nodes and writes nothing, so the attribute stays open until the single
            // string write after the loop.
            output.WriteStartAttributeUnchecked("code");
            // These locals are plain aliases of output and rt; they refer to the same writer and
            // runtime objects.
            XmlQueryOutput codeOutput = output;
            XmlQueryRuntime codeRuntime = rt;
            // This walks the child elements of `current` whose local name and namespace are the
            // runtime's atomized names at indexes 128 and 1. Children of any other name are not
            // visited.
            tdlIterator.Create(current, rt.GetAtomizedName(128), rt.GetAtomizedName(1));
            string tdlCode;
            // The loop stops at the first matching child whose string value is exactly "true" and
            // yields "1". If no matching child has that value, including when there are no
            // matching children, it yields "0".
            while (true) {
                if (tdlIterator.MoveNext()) {
                    // `string.Equals` is ordinal and case-sensitive, with no trimming. Values such
                    // as "True", "TRUE" or " true" do not match, and the scan moves on to the next
                    // child.
                    if (string.Equals(tdlIterator.Current.Value, "true")) {
                        tdlCode = "1";
                        break;
                    }
                    else continue;
                }
                else {
                    // This branch is reached only after every matching child has been tried, so
                    // "0" means no child held "true".
                    tdlCode = "0";
                    break;
                }
            }
            // `TextRtfConstruction` wraps the chosen string in a text result-tree fragment, and
            // `.Value` reads it back. The attribute therefore receives exactly "1" or "0".
            codeOutput.WriteStringUnchecked(codeRuntime.TextRtfConstruction(tdlCode, "file:///c:/Users/devuser/source/repos/GarneNo/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value);
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
            output.WriteEndElementUnchecked("", "act", "urn:hl7-org:v3");
            // This closes the TDL `entryRelationship`. The repeatNumber that follows is written as
            // a sibling, not inside it.
            output.WriteEndElement();
            // A fresh iterator looks up children named by atomized indexes 126 and 1. Only the
            // first such child is inspected; later children with the same name are ignored.
            repeatIterator.Create(current, rt.GetAtomizedName(126), rt.GetAtomizedName(1));
            // If there is no matching child, the empty string is tested instead, so repeatNumber
            // is omitted both when the child is missing and when its value is whitespace-only.
            if (XsltFunctions.NormalizeSpace(repeatIterator.MoveNext() ? repeatIterator.Current.Value : "").Length > 0) {
                // `repeatNumber` is opened in the default namespace and declares xsi and the p
                // prefix itself, so it does not depend on declarations from a sibling element.
                output.WriteStartElement("", "repeatNumber", "urn:hl7-org:v3");
                output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                output.WriteNamespaceDeclarationUnchecked("p", "urn:hl7-org:v3epre");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "high", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("value");
                XmlQueryOutput highOutput = output;
                // A third iterator restarts at the first child of `current`, so the `high` value
                // comes from the same first matching child that passed the test above.
                highIterator.Create(current, rt.GetAtomizedName(126), rt.GetAtomizedName(1));
                // The raw child value is written, not the normalized one. For example, " 3 "
                // passes the test and is emitted as `value=" 3 "`.
                highOutput.WriteStringUnchecked(highIterator.MoveNext() ? highIterator.Current.Value : "");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "high", "urn:hl7-org:v3");
                output.WriteEndElement();
            }
            // The component relationship is written on every path through the barcode block,
            // whether or not repeatNumber was emitted.
            output.WriteStartElement("p", "entryRelationship", "urn:hl7-org:v3epre");
            output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteStartAttributeUnchecked("typeCode");
            // This relationship uses `typeCode` "COMP" instead of the "SUBJ" used by the two
            // earlier relationships.
            output.WriteStringUnchecked("COMP");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("p", "act", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("moodCode");
            output.WriteStringUnchecked("EVN");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("ACT");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // The `id` element gets a fixed text value and no attributes, so every item written by
            // this method carries the same identifier text.
            output.WriteStartElementUnchecked("p", "id", "urn:hl7-org:v3epre");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("idc1");
            output.WriteEndElementUnchecked("p", "id", "urn:hl7-org:v3epre");
            // This code element repeats the LOINC code and code-system attributes of the
            // annotation block but has no `displayName` attribute.
            output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked("48767-8");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.6.1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("LOINC");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemVersion");
            output.WriteStringUnchecked("2.19");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
            output.WriteStartElementUnchecked("p", "text", "urn:hl7-org:v3epre");
            output.StartElementContentUnchecked();
            // The `text` element holds a `reference` element instead of character data. Its
            // `value` attribute points to the item named by `id_item_farmaco_2_nota`.
            output.WriteStartElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("value");
            // The navigator's value is written without normalizing or checking for empty. An empty
            // value still produces a `reference` element with `value=""`.
            output.WriteStringUnchecked(id_item_farmaco_2_nota.Value);
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
            output.WriteEndElementUnchecked("p", "text", "urn:hl7-org:v3epre");
            output.WriteEndElementUnchecked("p", "act", "urn:hl7-org:v3epre");
            // This closes the COMP `entryRelationship` and ends the output of the barcode block.
            output.WriteEndElement();
        }
    }

    /// <summary>
    /// `bf` takes the runtime, the context node and seventy-two further navigators, and passes them
    /// all to `bg` in reverse order. For example, `piano_AIFA`, its first navigator parameter,
    /// becomes the last argument to `bg`, and `codice_regione_di_convenzione`, its last, becomes
    /// the first.
    /// </summary>
    private static void bf(XmlQueryRuntime rt, XPathNavigator current, XPathNavigator piano_AIFA, XPathNavigator is_trasporto, XPathNavigator tipo_di_prescrizione, XPathNavigator CodDiagnosi, XPathNavigator DescrizioneDiagnosi, XPathNavigator oscurata, XPathNavigator motivo, XPathNavigator motivo_senza_posologia, XPathNavigator posologia_concatenata, XPathNavigator sintesi, XPathNavigator tipo_impegnativa, XPathNavigator titolare_codice_fiscale, XPathNavigator code_specializzazione_displayname, XPathNavigator code_specializzazione, XPathNavigator referring_doctor_contratto, XPathNavigator medico_codice_fiscale, XPathNavigator medico_codice_regionale_mmg, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator catalogo_accertamenti_versione, XPathNavigator catalogo_accertamenti_nome, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento, XPathNavigator nome_regione, XPathNavigator codice_asl_di_convenzione, XPathNavigator codice_regione_di_convenzione) {
        bg(rt, current, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, posologia_concatenata, motivo_senza_posologia, motivo, oscurata, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione, is_trasporto, piano_AIFA);
    }

}
