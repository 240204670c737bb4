/*
 * Emits one fixed block of output XML for a prescription and then hands control on to t. The block
 * holds an optional guarantor participant, two related-document references and a componentOf
 * encounter. Before writing anything, it walks child-element paths under contextNode to pick a
 * single prescription-type string. That string becomes the prefix of the participant's
 * organisation id, and it is also passed to t as a text fragment. Most of the many navigator
 * parameters are not read here and are forwarded to t unchanged.
 */
using System;
using System.CodeDom.Compiler;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {
    /// <summary>
    /// Each XPathNavigator parameter carries one scalar value read through .Value. An empty node
    /// yields an empty string, which is written as-is wherever it is used below; for example, an
    /// empty piano_AIFA still produces an extension attribute with empty text.
    /// </summary>
    private static void s(XmlQueryRuntime runtime,
        XPathNavigator contextNode,
        XPathNavigator assistito_asl,
        XPathNavigator assistito_provincia,
        XPathNavigator codice_regione_di_convenzione,
        XPathNavigator codice_asl_di_convenzione,
        XPathNavigator nome_regione,
        XPathNavigator id_univoco_del_documento,
        XPathNavigator id_univoco_delle_revisioni,
        XPathNavigator descrizione_generatore_identificativo_impegnativa,
        XPathNavigator catalogo_accertamenti_nome,
        XPathNavigator catalogo_accertamenti_versione,
        XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica,
        XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica,
        XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica,
        XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica,
        XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero,
        XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero,
        XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa,
        XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa,
        XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili,
        XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili,
        XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto,
        XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto,
        XPathNavigator codice_LOINC_relativo_a_section_Esenzioni,
        XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni,
        XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni,
        XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni,
        XPathNavigator OID_HL7_IT_codice_fiscale,
        XPathNavigator OID_HL7_IT_codice_regionale_mmg,
        XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali,
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche,
        XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche,
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche,
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative,
        XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative,
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero,
        XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero,
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto,
        XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto,
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili,
        XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili,
        XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale,
        XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale,
        XPathNavigator OID_HL7_IT_codeSystem_note_AIFA,
        XPathNavigator tipologia_della_prescrizione_codice,
        XPathNavigator tipologia_della_prescrizione_descrizione,
        XPathNavigator tipologia_della_ricetta_codice,
        XPathNavigator tipologia_della_ricetta_descrizione,
        XPathNavigator tipologia_della_ricetta_amb_dom,
        XPathNavigator urgenza_della_prestazione_codice,
        XPathNavigator urgenza_della_prestazione_descrizione,
        XPathNavigator urgenza_della_prestazione_translation_codice,
        XPathNavigator urgenza_della_prestazione_translation_descrizione,
        XPathNavigator confidentiality_code,
        XPathNavigator data_compilazione,
        XPathNavigator ora_compilazione,
        XPathNavigator offset_rispetto_ora_di_greenwich,
        XPathNavigator medico_codice_regionale_mmg,
        XPathNavigator medico_codice_fiscale,
        XPathNavigator referring_doctor_contratto,
        XPathNavigator code_specializzazione,
        XPathNavigator code_specializzazione_displayname,
        XPathNavigator titolare_codice_fiscale,
        XPathNavigator tipo_impegnativa,
        XPathNavigator sintesi,
        XPathNavigator posologia_concatenata,
        XPathNavigator motivo_senza_posologia,
        XPathNavigator motivo,
        XPathNavigator oscurata,
        XPathNavigator DescrizioneDiagnosi,
        XPathNavigator CodDiagnosi,
        XPathNavigator tipo_di_prescrizione,
        XPathNavigator is_trasporto,
        XPathNavigator piano_AIFA) {
        // writer and runtime1 both come from the same runtime. writer drives all element output,
        // while runtime1 is used only to build a text fragment.
        XmlQueryOutput writer = runtime.Output;
        XmlQueryRuntime runtime1 = runtime;
        // The five iterators are structs, one per path step. Each Create call resets one to walk
        // the children of a given node that match an atomized local name and namespace, so the
        // same five are reused across all three walks below.
        ElementContentIterator _iterator1 = default(ElementContentIterator);
        ElementContentIterator _iterator2 = default(ElementContentIterator);
        ElementContentIterator _iterator3 = default(ElementContentIterator);
        ElementContentIterator _iterator4 = default(ElementContentIterator);
        ElementContentIterator _iterator5 = default(ElementContentIterator);
        // Stays empty when no matching element is found on the chosen path, so the organisation id
        // extension then holds only the ASL value.
        string tipo_prescrizione = "";
        // hasValue and found act as early-exit flags. Once one is set, every enclosing while
        // condition fails and the whole nested walk stops.
        bool hasValue = false;
        bool found = false;

        // First pass: a five-level descent through named child elements that only asks whether any
        // node at the end of that path has non-empty text.
        _iterator1.Create(contextNode, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
        // The iterator for each level is recreated inside the loop of the level above, so every
        // combination of matching ancestors is tried in document order.
        while (!hasValue && _iterator1.MoveNext()) {
            _iterator2.Create(_iterator1.Current, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
            while (!hasValue && _iterator2.MoveNext()) {
                _iterator3.Create(_iterator2.Current, runtime.GetAtomizedName(68), runtime.GetAtomizedName(1));
                while (!hasValue && _iterator3.MoveNext()) {
                    _iterator4.Create(_iterator3.Current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                    while (!hasValue && _iterator4.MoveNext()) {
                        // This last step uses a different name from the one the later passes read,
                        // so the presence test and the value read look at different elements under
                        // the same fourth-level node.
                        _iterator5.Create(_iterator4.Current, runtime.GetAtomizedName(69), runtime.GetAtomizedName(1));
                        while (!hasValue && _iterator5.MoveNext()) {
                            // An empty-text node leaves hasValue false and the walk moves on to
                            // the next candidate. The first node with any text ends the pass, even
                            // if that text is only whitespace, since it is compared to the empty
                            // string without trimming.
                            hasValue = !string.Equals(_iterator5.Current.Value, "");
                        }
                    }
                }
            }
        }

        // The first pass decides which branch is searched. When it found text, the branch that
        // held it is searched; otherwise, a sibling branch chosen by a different name at the third
        // level is searched.
        if (hasValue) {
            // Each iterator is rebuilt from scratch here, because the first pass may have stopped
            // part-way through their sequences.
            _iterator1.Create(contextNode, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
            while (!found && _iterator1.MoveNext()) {
                _iterator2.Create(_iterator1.Current, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
                while (!found && _iterator2.MoveNext()) {
                    _iterator3.Create(_iterator2.Current, runtime.GetAtomizedName(68), runtime.GetAtomizedName(1));
                    while (!found && _iterator3.MoveNext()) {
                        _iterator4.Create(_iterator3.Current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                        while (!found && _iterator4.MoveNext()) {
                            _iterator5.Create(_iterator4.Current, runtime.GetAtomizedName(71), runtime.GetAtomizedName(1));
                            // Only the first matching child of each fourth-level node is taken.
                            // Its text is copied even if empty and found is set, so a present but
                            // empty element still ends the search with an empty tipo_prescrizione.
                            if (_iterator5.MoveNext()) {
                                tipo_prescrizione = _iterator5.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
        } else {
            _iterator1.Create(contextNode, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
            while (!found && _iterator1.MoveNext()) {
                _iterator2.Create(_iterator1.Current, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
                while (!found && _iterator2.MoveNext()) {
                    // Only this third step differs from the branch above, so the type is read from
                    // the alternative branch when the first pass found no text.
                    _iterator3.Create(_iterator2.Current, runtime.GetAtomizedName(70), runtime.GetAtomizedName(1));
                    while (!found && _iterator3.MoveNext()) {
                        _iterator4.Create(_iterator3.Current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                        while (!found && _iterator4.MoveNext()) {
                            _iterator5.Create(_iterator4.Current, runtime.GetAtomizedName(71), runtime.GetAtomizedName(1));
                            if (_iterator5.MoveNext()) {
                                tipo_prescrizione = _iterator5.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
        }

        // Wraps the chosen type string as a text result fragment, so it can be read through .Value
        // below and passed on to t as a navigator. The second argument is only the base URI
        // recorded for the fragment.
        XPathNavigator mydoc_prestazione = runtime1.TextRtfConstruction(tipo_prescrizione, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
        // The guarantor participant is written only when both ASL and province contain something
        // other than whitespace. NormalizeSpace is used just for this test; the raw, untrimmed
        // values are what gets written.
        if (XsltFunctions.NormalizeSpace(assistito_asl.Value).Length > 0 && XsltFunctions.NormalizeSpace(assistito_provincia.Value).Length > 0) {
            // Each top-level element is opened with the checked WriteStartElement and given its
            // own default and xsi namespace declarations, while its descendants use the unchecked
            // calls.
            writer.WriteStartElement("p", "participant", "urn:hl7-org:v3epre");
            writer.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
            writer.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/2001/XMLSchema-instance");
            // Attributes must be written before StartElementContentUnchecked. After that call only
            // child content may follow, so moving an attribute write below it would break the
            // output sequence.
            writer.WriteStartAttributeUnchecked(@"typeCode");
            writer.WriteStringUnchecked(@"IND");
            writer.WriteEndAttributeUnchecked();
            writer.StartElementContentUnchecked();
            writer.WriteStartElementUnchecked("p", "associatedEntity", "urn:hl7-org:v3epre");
            writer.WriteStartAttributeUnchecked(@"classCode");
            writer.WriteStringUnchecked(@"GUAR");
            writer.WriteEndAttributeUnchecked();
            writer.StartElementContentUnchecked();
            // scopingOrganization carries no attributes, so its content is started at once.
            writer.WriteStartElementUnchecked("p", "scopingOrganization", "urn:hl7-org:v3epre");
            writer.StartElementContentUnchecked();
            writer.WriteStartElementUnchecked("p", "id", "urn:hl7-org:v3epre");
            writer.WriteStartAttributeUnchecked(@"root");
            writer.WriteStringUnchecked(@"2.16.840.1.113883.2.9.4.1.1");
            writer.WriteEndAttributeUnchecked();
            writer.WriteStartAttributeUnchecked(@"assigningAuthorityName");
            writer.WriteStringUnchecked(@"Ministero della Salute");
            writer.WriteEndAttributeUnchecked();
            writer.WriteStartAttributeUnchecked(@"extension");
            // The extension is the prescription type followed directly by the ASL value with no
            // separator. For example, a type of A and an ASL of 201 give A201, and an empty type
            // gives just 201.
            writer.WriteStringUnchecked(mydoc_prestazione.Value + assistito_asl.Value);
            writer.WriteEndAttributeUnchecked();
            writer.StartElementContentUnchecked();
            writer.WriteEndElementUnchecked("p", "id", "urn:hl7-org:v3epre");
            writer.WriteStartElementUnchecked("p", "addr", "urn:hl7-org:v3epre");
            writer.StartElementContentUnchecked();
            writer.WriteStartElementUnchecked("p", "county", "urn:hl7-org:v3epre");
            writer.StartElementContentUnchecked();
            // The province text is written unnormalised, so any surrounding spaces that passed the
            // check above are kept.
            writer.WriteStringUnchecked(assistito_provincia.Value);
            writer.WriteEndElementUnchecked("p", "county", "urn:hl7-org:v3epre");
            writer.WriteEndElementUnchecked("p", "addr", "urn:hl7-org:v3epre");
            writer.WriteEndElementUnchecked("p", "scopingOrganization", "urn:hl7-org:v3epre");
            writer.WriteEndElementUnchecked("p", "associatedEntity", "urn:hl7-org:v3epre");
            // Closes participant, the element opened with the checked call at the top of this
            // block, after its three nested elements were closed in reverse order of opening.
            writer.WriteEndElement();
        }

        // This and the next two top-level elements are written on every call, whatever the
        // participant test decided.
        writer.WriteStartElement("p", "relatedDocument", "urn:hl7-org:v3epre");
        writer.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        writer.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/2001/XMLSchema-instance");
        writer.WriteStartAttributeUnchecked(@"typeCode");
        writer.WriteStringUnchecked(@"XFRM");
        writer.WriteEndAttributeUnchecked();
        writer.StartElementContentUnchecked();
        writer.WriteStartElementUnchecked("p", "parentDocument", "urn:hl7-org:v3epre");
        writer.WriteStartAttributeUnchecked(@"classCode");
        writer.WriteStringUnchecked(@"DOCCLIN");
        writer.WriteEndAttributeUnchecked();
        writer.WriteStartAttributeUnchecked(@"moodCode");
        writer.WriteStringUnchecked(@"EVN");
        writer.WriteEndAttributeUnchecked();
        writer.StartElementContentUnchecked();
        writer.WriteStartElementUnchecked("p", "id", "urn:hl7-org:v3epre");
        writer.WriteStartAttributeUnchecked(@"root");
        // Only a root attribute is written for this reference; it has no extension.
        writer.WriteStringUnchecked(@"2.16.840.1.113883.2.9.4.3.4");
        writer.WriteEndAttributeUnchecked();
        writer.StartElementContentUnchecked();
        writer.WriteEndElementUnchecked("p", "id", "urn:hl7-org:v3epre");
        writer.WriteEndElementUnchecked("p", "parentDocument", "urn:hl7-org:v3epre");
        // Closes the outer relatedDocument opened with the checked call.
        writer.WriteEndElement();
        // Second related document, typed APND, which identifies its parent by the piano_AIFA
        // value.
        writer.WriteStartElement("p", "relatedDocument", "urn:hl7-org:v3epre");
        writer.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        writer.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/2001/XMLSchema-instance");
        writer.WriteStartAttributeUnchecked(@"typeCode");
        writer.WriteStringUnchecked(@"APND");
        writer.WriteEndAttributeUnchecked();
        writer.StartElementContentUnchecked();
        writer.WriteStartElementUnchecked("p", "parentDocument", "urn:hl7-org:v3epre");
        writer.StartElementContentUnchecked();
        writer.WriteStartElementUnchecked("p", "id", "urn:hl7-org:v3epre");
        writer.WriteStartAttributeUnchecked(@"root");
        writer.WriteStringUnchecked(@"2.16.840.1.113883.2.9.4.3");
        writer.WriteEndAttributeUnchecked();
        writer.WriteStartAttributeUnchecked(@"assigningAuthorityName");
        writer.WriteStringUnchecked(@"SistemaTS - SI Piani terapeutici");
        writer.WriteEndAttributeUnchecked();
        writer.WriteStartAttributeUnchecked(@"extension");
        // piano_AIFA is written as given, so an empty value still produces the id element with an
        // empty extension.
        writer.WriteStringUnchecked(piano_AIFA.Value);
        writer.WriteEndAttributeUnchecked();
        writer.StartElementContentUnchecked();
        writer.WriteEndElementUnchecked("p", "id", "urn:hl7-org:v3epre");
        writer.WriteEndElementUnchecked("p", "parentDocument", "urn:hl7-org:v3epre");
        writer.WriteEndElement();
        // componentOf has no attributes of its own and holds one encompassingEncounter with a code
        // and a time marked as absent.
        writer.WriteStartElement("p", "componentOf", "urn:hl7-org:v3epre");
        writer.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        writer.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/2001/XMLSchema-instance");
        writer.StartElementContentUnchecked();
        writer.WriteStartElementUnchecked("p", "encompassingEncounter", "urn:hl7-org:v3epre");
        writer.StartElementContentUnchecked();
        writer.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
        writer.WriteStartAttributeUnchecked(@"code");
        // The encounter code comes straight from tipologia_della_ricetta_amb_dom and is paired
        // with a fixed codeSystem value.
        writer.WriteStringUnchecked(tipologia_della_ricetta_amb_dom.Value);
        writer.WriteEndAttributeUnchecked();
        writer.WriteStartAttributeUnchecked(@"codeSystem");
        writer.WriteStringUnchecked(@"2.16.840.1.113883.5.4");
        writer.WriteEndAttributeUnchecked();
        writer.StartElementContentUnchecked();
        writer.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
        writer.WriteStartElementUnchecked("p", "effectiveTime", "urn:hl7-org:v3epre");
        // effectiveTime always carries a nullFlavor instead of a time value.
        writer.WriteStartAttributeUnchecked(@"nullFlavor");
        writer.WriteStringUnchecked(@"NI");
        writer.WriteEndAttributeUnchecked();
        writer.StartElementContentUnchecked();
        writer.WriteEndElementUnchecked("p", "effectiveTime", "urn:hl7-org:v3epre");
        writer.WriteEndElementUnchecked("p", "encompassingEncounter", "urn:hl7-org:v3epre");
        writer.WriteEndElement();
        // Control passes to t with runtime and contextNode unchanged, then a new text fragment
        // built from the document id, then the prescription-type fragment computed above. After
        // those come the remaining navigator parameters in reverse order of declaration, from
        // piano_AIFA down to assistito_asl. Any change to the parameter list of s or t has to keep
        // these positions aligned.
        t(
            runtime
            , contextNode
            , runtime.TextRtfConstruction(id_univoco_del_documento.Value, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl")
            , mydoc_prestazione
            , piano_AIFA
            , is_trasporto
            , tipo_di_prescrizione
            , CodDiagnosi
            , DescrizioneDiagnosi
            , oscurata
            , motivo
            , motivo_senza_posologia
            , posologia_concatenata
            , sintesi
            , tipo_impegnativa
            , titolare_codice_fiscale
            , code_specializzazione_displayname
            , code_specializzazione
            , referring_doctor_contratto
            , medico_codice_fiscale
            , medico_codice_regionale_mmg
            , offset_rispetto_ora_di_greenwich
            , ora_compilazione
            , data_compilazione
            , confidentiality_code
            , urgenza_della_prestazione_translation_descrizione
            , urgenza_della_prestazione_translation_codice
            , urgenza_della_prestazione_descrizione
            , urgenza_della_prestazione_codice
            , tipologia_della_ricetta_amb_dom
            , tipologia_della_ricetta_descrizione
            , tipologia_della_ricetta_codice
            , tipologia_della_prescrizione_descrizione
            , tipologia_della_prescrizione_codice
            , OID_HL7_IT_codeSystem_note_AIFA
            , identificativo_organizzazione_incaricata_della_custodia_del_documento_originale
            , OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale
            , codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili
            , OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili
            , codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto
            , OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto
            , codeSystemVersion_catalogo_locale_prestazioni_di_ricovero
            , OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero
            , codeSystemVersion_catalogo_locale_prestazioni_riabilitative
            , OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative
            , OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche
            , codeSystemVersion_catalogo_prestazioni_specialistiche
            , OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche
            , OID_HL7_IT_codeSystem_esenzioni_regionali
            , OID_HL7_IT_codice_regionale_mmg
            , OID_HL7_IT_codice_fiscale
            , descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni
            , codice_LOINC_relativo_a_section_Prescrizioni
            , descrizione_del_codice_LOINC_relativo_a_section_Esenzioni
            , codice_LOINC_relativo_a_section_Esenzioni
            , descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto
            , codice_LOINC_relativo_a_richiesta_trasporto
            , descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili
            , codice_LOINC_relativo_a_presidi_e_ausili
            , descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa
            , codice_LOINC_relativo_alla_prescrizione_riabilitativa
            , descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero
            , codice_LOINC_relativo_alla_prescrizione_di_ricovero
            , descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica
            , codice_LOINC_relativo_alla_prescrizione_specialistica
            , descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica
            , codice_LOINC_relativo_alla_prescrizione_farmaceutica
            , catalogo_accertamenti_versione
            , catalogo_accertamenti_nome
            , descrizione_generatore_identificativo_impegnativa
            , id_univoco_delle_revisioni
            , id_univoco_del_documento
            , nome_regione
            , codice_asl_di_convenzione
            , codice_regione_di_convenzione
            , assistito_provincia
            , assistito_asl
        );
    }
}
