/*
 * Writes a typeId element and then prepares values for further output, but only when the
 * normalized document id is 12 characters long or is_trasporto is exactly "1"; otherwise it writes
 * nothing. Nested local helpers walk fixed paths of child elements below the current node, and
 * each path is given as atomized-name indices. First the typeId element is written straight to the
 * main output, and only when its looked-up extension value is non-blank. Next, two node sets are
 * passed to d while output is redirected into result tree fragments, and six more single values
 * are wrapped as text fragments. All of these, together with every incoming parameter, are then
 * handed to bh.
 */
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {
    private static void bg(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator posologia_concatenata, XPathNavigator motivo_senza_posologia, XPathNavigator motivo, XPathNavigator oscurata, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione, XPathNavigator is_trasporto, XPathNavigator piano_AIFA) {
        // Depth-first search along names: at each depth it iterates the child elements matching
        // names[depth], using the namespace from atomized index 1, and returns the first element
        // reached at the last depth. If one matching branch has no complete path, it moves on to
        // the next matching sibling. For example, with path {0,129,3,130}, if the first 129
        // element has no 3/130 below it, the second 129 element is tried next.
        XPathNavigator FindFirst(XPathNavigator context, int[] names, int depth) {
            ElementContentIterator iterator = default;
            iterator.Create(context, runtime.GetAtomizedName(names[depth]), runtime.GetAtomizedName(1));
            while (iterator.MoveNext()) {
                // Reaching the last index means the whole path has matched, so the current child
                // is the result without descending further.
                if (depth == names.Length - 1) {
                    return iterator.Current;
                }
                XPathNavigator found = FindFirst(iterator.Current, names, depth + 1);
                // A null here means this branch could not complete the path, so the loop keeps
                // trying siblings instead of giving up.
                if (found != null) {
                    return found;
                }
            }
            return null;
        }

        // Returns the string value of the first element matching the path, or an empty string when
        // none exists. The empty result then fails the non-blank checks further down.
        string FirstValue(XPathNavigator context, params int[] names) {
            XPathNavigator found = FindFirst(context, names, 0);
            return found != null ? found.Value : "";
        }

        // Like FindFirst but without an early exit: every element that completes the path is
        // appended, in depth-first document order. An empty sequence is left when nothing matches.
        void Collect(XmlQueryNodeSequence sequence, XPathNavigator context, int[] names, int depth) {
            ElementContentIterator iterator = default;
            iterator.Create(context, runtime.GetAtomizedName(names[depth]), runtime.GetAtomizedName(1));
            while (iterator.MoveNext()) {
                if (depth == names.Length - 1) {
                    // The iterator reuses its Current navigator while it advances, so a clone is
                    // stored to keep each collected node fixed.
                    sequence.AddClone(iterator.Current);
                } else {
                    Collect(sequence, iterator.Current, names, depth + 1);
                }
            }
        }

        // This is the main output writer. Later calls to StartRtfConstruction replace it through
        // the out parameter, and EndRtfConstruction hands the previous writer back.
        XmlQueryOutput output = runtime.Output;
        // NormalizeSpace trims and collapses whitespace before the length test, so "  ABCDEF123456
        // " counts as 12 characters. The transport test is an exact ordinal comparison, so " 1" or
        // "01" does not pass it.
        if (XsltFunctions.NormalizeSpace(id_univoco_del_documento.Value).Length == 12 || string.Equals(is_trasporto.Value, "1")) {
            XPathNavigator typeIdExtension = runtime.TextRtfConstruction(FirstValue(current, 0, 129, 3, 130), "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
            // The element is skipped when the value is empty or only whitespace, which includes
            // the case where FirstValue found no element.
            if (XsltFunctions.NormalizeSpace(typeIdExtension.Value).Length > 0) {
                // The element is written with prefix p, and its start tag also declares the
                // default and xsi namespaces.
                output.WriteStartElement("p", "typeId", "urn:hl7-org:v3epre");
                // The unchecked writer methods skip well-formedness validation, so the
                // start-element, namespace, attribute and end-element calls must stay in this
                // exact order.
                output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
                output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                output.WriteStartAttributeUnchecked("extension");
                output.WriteStringUnchecked(typeIdExtension.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("root");
                // The root attribute is a fixed constant, while the extension attribute carries
                // the value looked up from the input.
                output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.90.4.99.06");
                output.WriteEndAttributeUnchecked();
                output.WriteEndElement();
            }
            // This is the same runtime object under another name, and it is the one passed to bh.
            XmlQueryRuntime templateRuntime = runtime;

            // From here on, whatever d writes goes into a new fragment instead of the main output.
            // The matching EndRtfConstruction call must follow, or the main writer is not
            // restored.
            runtime.StartRtfConstruction("file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
            // Passing null asks for a fresh empty sequence, not a reused one.
            XmlQueryNodeSequence firstNumberNodes = XmlQueryNodeSequence.CreateOrReuse(null);
            Collect(firstNumberNodes, current, new[] { 0, 129, 3, 38, 131 }, 0);
            // The collected nodes (possibly none) are passed to d with the arguments "+39" and "",
            // and its output lands in the open fragment.
            d(runtime, firstNumberNodes, "+39", "");
            XPathNavigator firstPrefixedNumber = runtime.EndRtfConstruction(out output);

            // The second fragment is built the same way, differing only in the final path step
            // (108 instead of 131).
            runtime.StartRtfConstruction("file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
            XmlQueryNodeSequence secondNumberNodes = XmlQueryNodeSequence.CreateOrReuse(null);
            Collect(secondNumberNodes, current, new[] { 0, 129, 3, 38, 108 }, 0);
            d(runtime, secondNumberNodes, "+39", "");
            XPathNavigator secondPrefixedNumber = runtime.EndRtfConstruction(out output);

            // Five values are read from sibling elements under the shared prefix 0/129/3/56/57.
            // Each becomes an empty text fragment when its element is absent, so bh always
            // receives a navigator for every argument.
            XPathNavigator navigator2 = runtime.TextRtfConstruction(FirstValue(current, 0, 129, 3, 56, 57, 63), "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
            XPathNavigator navigator3 = runtime.TextRtfConstruction(FirstValue(current, 0, 129, 3, 56, 57, 59), "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
            XPathNavigator navigator4 = runtime.TextRtfConstruction(FirstValue(current, 0, 129, 3, 56, 57, 58), "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
            XPathNavigator navigator5 = runtime.TextRtfConstruction(FirstValue(current, 0, 129, 3, 56, 57, 60), "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
            XPathNavigator navigator6 = runtime.TextRtfConstruction(FirstValue(current, 0, 129, 3, 56, 57, 61), "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
            XPathNavigator navigator7 = runtime.TextRtfConstruction(FirstValue(current, 0, 129, 3, 132), "file:///c:/Users/jdoe/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
            // The nine values built above come first. After them, bg's own parameters follow in
            // reverse of their declared order, so reordering either signature silently mismatches
            // the values.
            bh(templateRuntime, firstPrefixedNumber, secondPrefixedNumber, navigator2, navigator3, navigator4, navigator5, navigator6, navigator7, typeIdExtension, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione);
            // Returning here ends the call right after bh, so nothing else is written for this
            // node.
            return;
        }
    }
}
