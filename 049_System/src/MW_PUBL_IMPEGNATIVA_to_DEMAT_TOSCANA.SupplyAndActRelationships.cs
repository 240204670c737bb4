using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {
    private static void bd(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator codice_icd9_cm, XPathNavigator codice_icd9_cm_problema_mw, XPathNavigator io_id_problema, XPathNavigator codice_nota_AIFA, XPathNavigator dpp_dopo3, XPathNavigator dpp_dopo2, XPathNavigator nota_cuf, double num_riga, XPathNavigator prescrizioni_numero_ripetibilita, XPathNavigator confezioni_quantita, XPathNavigator io_id_prescrizione_farmaco, XPathNavigator codice_gruppo_equivalenza, XPathNavigator motivo_per_non_sostituibile, XPathNavigator non_sostituibile, XPathNavigator codice_atc_principio_attivo, XPathNavigator descrizione_farmaco_nc, XPathNavigator descrizione_farmaco, XPathNavigator descrizione_farmaco_ap, XPathNavigator codice_aic_farmaco, XPathNavigator id_item_farmaco_2_nota, XPathNavigator id_item_farmaco_2, XPathNavigator n_prescrizione_2, XPathNavigator nota_cuf_2, XPathNavigator codesystem_esenzione, XPathNavigator codice_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator otto_per_regione, XPathNavigator descrizione_mw_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator riquadro_numero_esenzione, XPathNavigator barcode, XPathNavigator assistito_regione, XPathNavigator piano_AIFA, XPathNavigator is_trasporto, XPathNavigator tipo_di_prescrizione, XPathNavigator CodDiagnosi, XPathNavigator DescrizioneDiagnosi, XPathNavigator oscurata, XPathNavigator motivo, XPathNavigator motivo_senza_posologia, XPathNavigator posologia_concatenata, XPathNavigator sintesi, XPathNavigator tipo_impegnativa, XPathNavigator titolare_codice_fiscale, XPathNavigator code_specializzazione_displayname, XPathNavigator code_specializzazione, XPathNavigator referring_doctor_contratto, XPathNavigator medico_codice_fiscale, XPathNavigator medico_codice_regionale_mmg, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator catalogo_accertamenti_versione, XPathNavigator catalogo_accertamenti_nome, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento, XPathNavigator nome_regione, XPathNavigator codice_asl_di_convenzione, XPathNavigator codice_regione_di_convenzione, XPathNavigator assistito_provincia, XPathNavigator assistito_asl, XPathNavigator nota_cuf_1) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("p", "entryRelationship", "urn:hl7-org:v3epre");
        output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        output.WriteStartAttributeUnchecked("typeCode");
        output.WriteStringUnchecked("COMP");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("p", "supply", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("classCode");
        output.WriteStringUnchecked("SPLY");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("moodCode");
        output.WriteStringUnchecked("RQO");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("p", "independentInd", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("value");
        output.WriteStringUnchecked("false");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "independentInd", "urn:hl7-org:v3epre");
        output.WriteStartElement("p", "quantity", "urn:hl7-org:v3epre");
        if (string.Equals(confezioni_quantita.Value, "")) {
            output.WriteStartAttributeUnchecked("value");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
        } else {
            output.WriteStartAttributeUnchecked("value");
            output.WriteStringUnchecked(confezioni_quantita.Value);
            output.WriteEndAttributeUnchecked();
        }
        output.WriteEndElement();
        output.WriteEndElementUnchecked("p", "supply", "urn:hl7-org:v3epre");
        output.WriteEndElement();
        if (XsltFunctions.NormalizeSpace(motivo_per_non_sostituibile.Value).Length > 0) {
            output.WriteStartElement("p", "entryRelationship", "urn:hl7-org:v3epre");
            output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("SUBJ");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("inversionInd");
            output.WriteStringUnchecked("true");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("p", "act", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("ACT");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("moodCode");
            output.WriteStringUnchecked("EVN");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked("48767-8");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.6.1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("displayName");
            output.WriteStringUnchecked("Annotation Comment");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("LOINC");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemVersion");
            output.WriteStringUnchecked("2.19");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.2.9.6.1.52");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("DIZ_MotivazioniPerNonSostituibilitaPrescrizione");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemVersion");
            output.WriteStringUnchecked("1.00");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked(motivo_per_non_sostituibile.Value);
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
            output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
            output.WriteStartElementUnchecked("p", "text", "urn:hl7-org:v3epre");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("\n                                non sostituibile\n                              ");
            output.WriteEndElementUnchecked("p", "text", "urn:hl7-org:v3epre");
            output.WriteEndElementUnchecked("p", "act", "urn:hl7-org:v3epre");
            output.WriteEndElement();
        }
        if (XsltFunctions.NormalizeSpace(codice_nota_AIFA.Value).Length > 0) {
            output.WriteStartElement("p", "entryRelationship", "urn:hl7-org:v3epre");
            output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("REFR");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("p", "act", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("ACT");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("moodCode");
            output.WriteStringUnchecked("EVN");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked(codice_nota_AIFA.Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked(OID_HL7_IT_codeSystem_note_AIFA.Value);
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
            output.WriteEndElementUnchecked("p", "act", "urn:hl7-org:v3epre");
            output.WriteEndElement();
        }
        runtime.StartRtfConstruction("file:///c:/Users/builder/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
        XmlQueryRuntime reasonRuntime = runtime;
        XmlQueryNodeSequence reasonNodes = default(XmlQueryNodeSequence);
        reasonNodes = XmlQueryNodeSequence.CreateOrReuse(reasonNodes, motivo);
        XmlQueryNodeSequence reasonArgument = reasonNodes;
        XmlQueryItemSequence codeArgument = default(XmlQueryItemSequence);
        codeArgument = XmlQueryItemSequence.CreateOrReuse(codeArgument, XmlILStorageConverter.StringToAtomicValue("TDL", 0, runtime));
        c(reasonRuntime, reasonArgument, codeArgument, "");
        XPathNavigator reasonText = runtime.EndRtfConstruction(out output);
        XmlQueryRuntime targetRuntime = runtime;
        XPathNavigator targetContext = context;
        XmlQueryRuntime textRuntime = runtime;
        ElementContentIterator checkIterator = default(ElementContentIterator);
        checkIterator.Create(context, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
        ElementContentIterator joinIterator = default(ElementContentIterator);
        ElementContentIterator aloneIterator = default(ElementContentIterator);
        string combinedText;
        if (XsltFunctions.NormalizeSpace(checkIterator.MoveNext() ? checkIterator.Current.Value : "").Length > 0) {
            if (XsltFunctions.NormalizeSpace(reasonText.Value).Length > 0) {
                string reasonValue = reasonText.Value;
                string separator = " - ";
                joinIterator.Create(context, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
                combinedText = string.Concat(reasonValue, separator, joinIterator.MoveNext() ? joinIterator.Current.Value : "");
            } else {
                aloneIterator.Create(context, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
                combinedText = aloneIterator.MoveNext() ? aloneIterator.Current.Value : "";
            }
        } else {
            combinedText = reasonText.Value;
        }
        be(targetRuntime, targetContext, textRuntime.TextRtfConstruction(combinedText, "file:///c:/Users/builder/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"), reasonText, nota_cuf_1, assistito_asl, assistito_provincia, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, posologia_concatenata, motivo_senza_posologia, motivo, oscurata, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione, is_trasporto, piano_AIFA, assistito_regione, barcode, riquadro_numero_esenzione, codice_mw_esenzione, descrizione_mw_esenzione, otto_per_regione, codice_regionale_esenzione, codice_nazionale_esenzione, codice_esenzione, codesystem_esenzione, nota_cuf_2, n_prescrizione_2, id_item_farmaco_2, id_item_farmaco_2_nota, codice_aic_farmaco, descrizione_farmaco_ap, descrizione_farmaco, descrizione_farmaco_nc, codice_atc_principio_attivo, non_sostituibile, motivo_per_non_sostituibile, codice_gruppo_equivalenza, io_id_prescrizione_farmaco, confezioni_quantita, prescrizioni_numero_ripetibilita, num_riga, nota_cuf, dpp_dopo2, dpp_dopo3, codice_nota_AIFA, io_id_problema, codice_icd9_cm_problema_mw, codice_icd9_cm);
    }
}
