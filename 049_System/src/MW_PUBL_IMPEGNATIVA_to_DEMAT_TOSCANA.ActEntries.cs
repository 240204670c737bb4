/*
 * Writes one HL7 v3 act entry to the XSLT query output for each matching grandchild element under
 * a source node. Each entry carries a service code, a numbered text reference, an optional
 * priority and an optional diagnosis reason. The single method walks two nested element-child
 * iterators and keeps one running count across both loops. It writes elements and attributes
 * straight to the runtime's shared XmlQueryOutput in document order. Most values come from
 * navigator parameters read through Value; only the service code is read from the current source
 * element.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;
using System.Security;
using ms = System.Reflection;
using msxsl = System.Xml.Xsl;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {
    private static void ar(System.Xml.Xsl.Runtime.XmlQueryRuntime @as, System.Xml.XPath.XPathNavigator br, System.Xml.XPath.XPathNavigator classCode, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, System.Xml.XPath.XPathNavigator assistito_asl, System.Xml.XPath.XPathNavigator assistito_provincia, System.Xml.XPath.XPathNavigator codice_regione_di_convenzione, System.Xml.XPath.XPathNavigator codice_asl_di_convenzione, System.Xml.XPath.XPathNavigator nome_regione, System.Xml.XPath.XPathNavigator id_univoco_del_documento, System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni, System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator catalogo_accertamenti_nome, System.Xml.XPath.XPathNavigator catalogo_accertamenti_versione, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_fiscale, System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_regionale_mmg, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, System.Xml.XPath.XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, System.Xml.XPath.XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_amb_dom, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione, System.Xml.XPath.XPathNavigator confidentiality_code, System.Xml.XPath.XPathNavigator data_compilazione, System.Xml.XPath.XPathNavigator ora_compilazione, System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich, System.Xml.XPath.XPathNavigator medico_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_codice_fiscale, System.Xml.XPath.XPathNavigator referring_doctor_contratto, System.Xml.XPath.XPathNavigator code_specializzazione, System.Xml.XPath.XPathNavigator code_specializzazione_displayname, System.Xml.XPath.XPathNavigator titolare_codice_fiscale, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator sintesi, System.Xml.XPath.XPathNavigator posologia_concatenata, System.Xml.XPath.XPathNavigator motivo_senza_posologia, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator DescrizioneDiagnosi, System.Xml.XPath.XPathNavigator CodDiagnosi, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator is_trasporto, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator assistito_regione, System.Xml.XPath.XPathNavigator barcode, System.Xml.XPath.XPathNavigator riquadro_numero_esenzione, System.Xml.XPath.XPathNavigator codice_mw_esenzione, System.Xml.XPath.XPathNavigator descrizione_mw_esenzione, System.Xml.XPath.XPathNavigator otto_per_regione, System.Xml.XPath.XPathNavigator codice_regionale_esenzione, System.Xml.XPath.XPathNavigator codice_nazionale_esenzione, System.Xml.XPath.XPathNavigator codice_esenzione, System.Xml.XPath.XPathNavigator codesystem_esenzione) {
        // Struct iterators start default-initialized and are set up by Create before each use. bu
        // and bv drive the two entry loops, while bw/bx and by/bz search for the code value.
        System.Xml.Xsl.Runtime.ElementContentIterator bu = default(System.Xml.Xsl.Runtime.ElementContentIterator), bv = default(System.Xml.Xsl.Runtime.ElementContentIterator), bw = default(System.Xml.Xsl.Runtime.ElementContentIterator), bx = default(System.Xml.Xsl.Runtime.ElementContentIterator), by = default(System.Xml.Xsl.Runtime.ElementContentIterator), bz = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryOutput bs = @as.Output;
        // Running entry count that is never reset between outer iterations, so numbering continues
        // across parents: two matches under the first parent and one under the second give 1, 2,
        // 3.
        int bt = 0;

        // Outer loop over br's element children with atomized name 26 in the namespace of atomized
        // name 1; if none match, nothing at all is written.
        bu.Create(br, @as.GetAtomizedName(26), @as.GetAtomizedName(1));
        while (bu.MoveNext()) {
            // Inner loop over each outer match's children with atomized name 27; every match here
            // produces exactly one entry element.
            bv.Create(bu.Current, @as.GetAtomizedName(27), @as.GetAtomizedName(1));
            while (bv.MoveNext()) {
                // Incremented before anything is written, so the first entry's reference is
                // prest_1, not prest_0.
                bt++;

                // The entry opens with the checked WriteStartElement and closes with the checked
                // WriteEndElement at the bottom of the loop. All nested writes use the unchecked
                // calls, which rely on the writer already being inside element content.
                bs.WriteStartElement("p", "entry", "urn:hl7-org:v3epre");
                // Each entry declares urn:hl7-org:v3 as the default namespace and binds the xsi
                // prefix. The elements themselves use prefix p bound to urn:hl7-org:v3epre.
                bs.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
                bs.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                // Attributes and namespace declarations must come before
                // StartElementContentUnchecked; after it only child content may follow. The same
                // order repeats for every element below.
                bs.StartElementContentUnchecked();
                bs.WriteStartElementUnchecked("p", "act", "urn:hl7-org:v3epre");
                bs.WriteStartAttributeUnchecked("moodCode");
                bs.WriteStringUnchecked("EVN");
                bs.WriteEndAttributeUnchecked();
                bs.WriteStartAttributeUnchecked("classCode");
                // classCode is copied from the caller's parameter as given, while moodCode is
                // always the fixed value EVN.
                bs.WriteStringUnchecked(classCode.Value);
                bs.WriteEndAttributeUnchecked();
                bs.StartElementContentUnchecked();
                bs.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                bs.WriteStartAttributeUnchecked("code");
                // ca and cb alias the writer and runtime for the code attribute's value, which
                // stays open while that value is computed below.
                System.Xml.Xsl.Runtime.XmlQueryOutput ca = bs;
                System.Xml.Xsl.Runtime.XmlQueryRuntime cb = @as;
                // cc starts empty, so a missing child leaves the length test below false.
                string cc = "";
                // Scans the current entry's children named 94 and takes the value of the first
                // child named 95 found under any of them. The break stops at the first hit, so
                // later matches are ignored. For example, if the first 94 child has no 95 child
                // but the second does, the second one's value is used.
                bw.Create(bv.Current, @as.GetAtomizedName(94), @as.GetAtomizedName(1));
                while (bw.MoveNext()) {
                    bx.Create(bw.Current, @as.GetAtomizedName(95), @as.GetAtomizedName(1));
                    if (bx.MoveNext()) {
                        cc = bx.Current.Value;
                        break;
                    }
                }
                string cd;
                // A non-empty value makes the same search run again to fill cd, so cd gets the
                // same string as cc. An empty or missing value takes the else branch instead.
                if ((cc.Length > 0)) {
                    cd = "";
                    by.Create(bv.Current, @as.GetAtomizedName(94), @as.GetAtomizedName(1));
                    while (by.MoveNext()) {
                        bz.Create(by.Current, @as.GetAtomizedName(95), @as.GetAtomizedName(1));
                        if (bz.MoveNext()) {
                            cd = bz.Current.Value;
                            break;
                        }
                    }
                }
                else {
                    cd = "TODO";
                }
                // TextRtfConstruction wraps the string in a text fragment along with a base URI.
                // Reading Value returns that same string, which becomes the code attribute.
                ca.WriteStringUnchecked(cb.TextRtfConstruction(cd, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value);
                bs.WriteEndAttributeUnchecked();
                // codeSystem and codeSystemVersion come from the caller's local-catalog
                // parameters, and codeSystemName is a fixed label. Every entry's code is therefore
                // tagged the same way whatever the source data holds.
                bs.WriteStartAttributeUnchecked("codeSystem");
                bs.WriteStringUnchecked(OID_HL7_IT_codeSystem_catalogo_locale_prestazioni.Value);
                bs.WriteEndAttributeUnchecked();
                bs.WriteStartAttributeUnchecked("codeSystemName");
                bs.WriteStringUnchecked("Dizionario regionale delle prestazioni sanitarie");
                bs.WriteEndAttributeUnchecked();
                bs.WriteStartAttributeUnchecked("codeSystemVersion");
                bs.WriteStringUnchecked(codeSystemVersion_catalogo_locale_prestazioni.Value);
                bs.WriteEndAttributeUnchecked();
                bs.StartElementContentUnchecked();
                bs.WriteStartElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
                bs.StartElementContentUnchecked();
                bs.WriteStartElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
                bs.WriteStartAttributeUnchecked("value");
                // Builds the reference value from the counter. bt is converted to an XPath double
                // and then to a string, which prints whole numbers without a fraction, so bt = 3
                // gives "3" and the value "prest_3". Both fragment wraps hand back the same string
                // they receive.
                bs.WriteStringUnchecked(@as.TextRtfConstruction(("prest_" + @as.TextRtfConstruction(XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(bt)), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value);
                bs.WriteEndAttributeUnchecked();
                bs.StartElementContentUnchecked();
                // reference, originalText and code are closed innermost first; reordering these
                // end calls would break the element nesting.
                bs.WriteEndElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
                bs.WriteEndElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
                bs.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                // The priority block is written only when the urgency code is non-empty. The
                // description and translation values are not checked and are written even when
                // empty.
                if ((urgenza_della_prestazione_codice.Value.Length > 0)) {
                    bs.WriteStartElementUnchecked("p", "priorityCode", "urn:hl7-org:v3epre");
                    bs.WriteStartAttributeUnchecked("code");
                    bs.WriteStringUnchecked(urgenza_della_prestazione_codice.Value);
                    bs.WriteEndAttributeUnchecked();
                    bs.WriteStartAttributeUnchecked("codeSystem");
                    bs.WriteStringUnchecked("2.16.840.1.113883.5.7");
                    bs.WriteEndAttributeUnchecked();
                    bs.WriteStartAttributeUnchecked("codeSystemName");
                    bs.WriteStringUnchecked("Act Priority");
                    bs.WriteEndAttributeUnchecked();
                    bs.WriteStartAttributeUnchecked("displayName");
                    bs.WriteStringUnchecked(urgenza_della_prestazione_descrizione.Value);
                    bs.WriteEndAttributeUnchecked();
                    bs.StartElementContentUnchecked();
                    // translation is nested inside priorityCode and carries the second code pair
                    // from the translation parameters, tagged with its own fixed code system.
                    bs.WriteStartElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
                    bs.WriteStartAttributeUnchecked("codeSystemName");
                    // Written verbatim, including both apostrophes.
                    bs.WriteStringUnchecked("Priorita'' Ricetta");
                    bs.WriteEndAttributeUnchecked();
                    bs.WriteStartAttributeUnchecked("code");
                    bs.WriteStringUnchecked(urgenza_della_prestazione_translation_codice.Value);
                    bs.WriteEndAttributeUnchecked();
                    bs.WriteStartAttributeUnchecked("codeSystem");
                    bs.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.3");
                    bs.WriteEndAttributeUnchecked();
                    bs.WriteStartAttributeUnchecked("displayName");
                    bs.WriteStringUnchecked(urgenza_della_prestazione_translation_descrizione.Value);
                    bs.WriteEndAttributeUnchecked();
                    bs.StartElementContentUnchecked();
                    bs.WriteEndElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
                    bs.WriteEndElementUnchecked("p", "priorityCode", "urn:hl7-org:v3epre");
                }
                // The reason observation appears only when the diagnosis description is non-empty.
                // The diagnosis code is not checked, so a description with no code yields an empty
                // code attribute.
                if (!string.Equals(DescrizioneDiagnosi.Value, "")) {
                    bs.WriteStartElementUnchecked("p", "entryRelationship", "urn:hl7-org:v3epre");
                    bs.WriteStartAttributeUnchecked("typeCode");
                    bs.WriteStringUnchecked("RSON");
                    bs.WriteEndAttributeUnchecked();
                    bs.StartElementContentUnchecked();
                    bs.WriteStartElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
                    bs.WriteStartAttributeUnchecked("classCode");
                    bs.WriteStringUnchecked("OBS");
                    bs.WriteEndAttributeUnchecked();
                    bs.WriteStartAttributeUnchecked("moodCode");
                    bs.WriteStringUnchecked("EVN");
                    bs.WriteEndAttributeUnchecked();
                    bs.StartElementContentUnchecked();
                    bs.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                    bs.WriteStartAttributeUnchecked("codeSystem");
                    // Fixed code system paired with the ICD-9CM name; only the code and display
                    // name vary per call.
                    bs.WriteStringUnchecked("2.16.840.1.113883.6.103");
                    bs.WriteEndAttributeUnchecked();
                    bs.WriteStartAttributeUnchecked("codeSystemName");
                    bs.WriteStringUnchecked("ICD-9CM");
                    bs.WriteEndAttributeUnchecked();
                    bs.WriteStartAttributeUnchecked("code");
                    bs.WriteStringUnchecked(CodDiagnosi.Value);
                    bs.WriteEndAttributeUnchecked();
                    bs.WriteStartAttributeUnchecked("displayName");
                    bs.WriteStringUnchecked(DescrizioneDiagnosi.Value);
                    bs.WriteEndAttributeUnchecked();
                    bs.StartElementContentUnchecked();
                    bs.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                    bs.WriteEndElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
                    bs.WriteEndElementUnchecked("p", "entryRelationship", "urn:hl7-org:v3epre");
                }
                // Closes act. The entry itself is then closed by the checked WriteEndElement,
                // matching the checked start at the top of the loop body.
                bs.WriteEndElementUnchecked("p", "act", "urn:hl7-org:v3epre");
                bs.WriteEndElement();
            }
        }
    }
}

#pragma warning restore 1591
