/*
 * Turns each child element of a second-level node under the input node into one
 * requested-observation entry for an HL7 document, writing straight to the runtime's XML output.
 * The single method `at` walks two levels of child elements, numbering every child it visits with
 * one running counter. For each child it gathers a code, a per-code repeat number and a diagnosis
 * code by looking up attributes among the input node's descendants. It writes the fixed part of
 * the entry itself, hands the gathered values and all the stylesheet parameters to `au` for the
 * rest of the observation, and then closes the two elements it opened.
 */
#pragma warning disable 1591

using System;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA
{
    /// <summary>
    /// Writes one entry per matching second-level child of `inout`, in document order. Most
    /// parameters are global values that stay the same for every entry and are only passed on to
    /// `au`. A few of them (urgency, diagnosis, specialist catalogue OID and version) also shape
    /// the markup written here. Nothing is returned; all results go to `runtm.Output`.
    /// </summary>
    private static void at(XmlQueryRuntime runtm, XPathNavigator inout, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, XPathNavigator assistito_asl, XPathNavigator assistito_provincia, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator posologia_concatenata, XPathNavigator motivo_senza_posologia, XPathNavigator motivo, XPathNavigator oscurata, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione, XPathNavigator is_trasporto, XPathNavigator piano_AIFA, XPathNavigator assistito_regione, XPathNavigator barcode, XPathNavigator riquadro_numero_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator descrizione_mw_esenzione, XPathNavigator otto_per_regione, XPathNavigator codice_regionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_esenzione, XPathNavigator codesystem_esenzione)
    {
        // Base URI given to every text result-tree fragment built below, so each fragment carries
        // the same base URI.
        const string baseUri = "file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl";

        // These iterators and navigators are declared once and re-created with `Create` or
        // `SyncToNavigator` on each pass, so the same instances are reused rather than allocated
        // per element.
        ElementContentIterator documentIterator = default, componentIterator = default, idIterator = default, extensionIterator = default, secondIdIterator = default, secondExtensionIterator = default;
        XPathNavigator currentCodeNavigator = default, codeAncestorNavigator = default, codeGrandparentNavigator = default;
        ElementContentIterator codeSectionIterator = default, codeGroupIterator = default, codeItemIterator = default, codeEntryIterator = default;
        XPathNavigator candidateCodeNavigator = default;
        ElementContentIterator codeValueIterator = default;
        XPathNavigator currentKeyNavigator = default, keyAncestorNavigator = default, keyGrandparentNavigator = default;
        ElementContentIterator keySectionIterator = default, keyEntryIterator = default;
        XPathNavigator candidateKeyNavigator = default;
        ElementContentIterator keyValueIterator = default, accessTypeIterator = default;

        // `au` writes through `runtm` to this same output, so everything both methods write lands
        // in one element stream.
        XmlQueryOutput _output = runtm.Output;
        // Declared outside both loops, so numbering runs across all first-level elements without
        // resetting. For example, two first-level elements with two matching children each give
        // positions 1, 2, 3 and 4.
        int _position = 0;
        // Outer level: child elements of `inout` whose name matches atomized name 21 in the
        // namespace of atomized name 1.
        documentIterator.Create(inout, runtm.GetAtomizedName(21), runtm.GetAtomizedName(1));
        while (documentIterator.MoveNext())
        {
            // Inner level: child elements of the current first-level element matching atomized
            // name 22. Each one yields exactly one written entry.
            componentIterator.Create(documentIterator.Current, runtm.GetAtomizedName(22), runtm.GetAtomizedName(1));
            while (componentIterator.MoveNext())
            {
                // Counted before any output, so the first entry gets position 1.
                _position++;
                // The position passes through double and back to string, XPath style; an integral
                // value such as 3.0 becomes the text "3", with no decimal point.
                XPathNavigator positionRtf = runtm.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(_position)), baseUri);
                // With position 3 this fragment holds "prest_3", which is later written as the
                // `value` of the `reference` element.
                XPathNavigator referenceRtf = runtm.TextRtfConstruction("prest_" + positionRtf.Value, baseUri);

                // Takes the string value of the first atom-95 child found under the first atom-94
                // child that has one. Atom-94 children with no such child are skipped. If none
                // qualifies, the value stays empty.
                string idExtension = "";
                idIterator.Create(componentIterator.Current, runtm.GetAtomizedName(94), runtm.GetAtomizedName(1));
                while (idIterator.MoveNext())
                {
                    extensionIterator.Create(idIterator.Current, runtm.GetAtomizedName(95), runtm.GetAtomizedName(1));
                    if (extensionIterator.MoveNext())
                    {
                        idExtension = extensionIterator.Current.Value;
                        break;
                    }
                }

                string codeText;
                // A non-empty extension makes the code text come from a second run of the same
                // search. That second run arrives at the same value as `idExtension`.
                if (idExtension.Length > 0)
                {
                    codeText = "";
                    secondIdIterator.Create(componentIterator.Current, runtm.GetAtomizedName(94), runtm.GetAtomizedName(1));
                    while (secondIdIterator.MoveNext())
                    {
                        secondExtensionIterator.Create(secondIdIterator.Current, runtm.GetAtomizedName(95), runtm.GetAtomizedName(1));
                        if (secondExtensionIterator.MoveNext())
                        {
                            codeText = secondExtensionIterator.Current.Value;
                            break;
                        }
                    }
                }
                else
                {
                    codeText = "TODO";
                }
                XPathNavigator codeRtf = runtm.TextRtfConstruction(codeText, baseUri);

                // Reading an attribute moves the navigator, so a synced copy is used and the
                // iterator's current node is not disturbed.
                currentCodeNavigator = SyncToNavigator(currentCodeNavigator, componentIterator.Current);
                // The component's atom-85 attribute is the key for the repeat-number lookup. If
                // the attribute is missing, the key is an empty string.
                XPathNavigator lookupCodeRtf = runtm.TextRtfConstruction(currentCodeNavigator.MoveToAttribute(runtm.GetAtomizedName(85), runtm.GetAtomizedName(1)) ? currentCodeNavigator.Value : "", baseUri);

                string repeatNumberText = "";
                // Climbs two levels from the component. Because the component is a child of a
                // child of `inout`, this reaches `inout` itself, and the search below starts from
                // there.
                codeAncestorNavigator = SyncToNavigator(codeAncestorNavigator, componentIterator.Current);
                if (codeAncestorNavigator.MoveToParent())
                {
                    // A separate navigator is used for the second step up, so
                    // `codeAncestorNavigator` remains on the parent.
                    codeGrandparentNavigator = SyncToNavigator(codeGrandparentNavigator, codeAncestorNavigator);
                    if (codeGrandparentNavigator.MoveToParent())
                    {
                        // `found` is checked in all four loop conditions, so the first match ends
                        // the whole nested search and later matches are ignored.
                        bool found = false;
                        // The search path goes down four named levels: atoms 7, 8, 83, then 84.
                        // Candidates are atom-84 elements at the bottom of that path.
                        codeSectionIterator.Create(codeGrandparentNavigator, runtm.GetAtomizedName(7), runtm.GetAtomizedName(1));
                        while (!found && codeSectionIterator.MoveNext())
                        {
                            codeGroupIterator.Create(codeSectionIterator.Current, runtm.GetAtomizedName(8), runtm.GetAtomizedName(1));
                            while (!found && codeGroupIterator.MoveNext())
                            {
                                codeItemIterator.Create(codeGroupIterator.Current, runtm.GetAtomizedName(83), runtm.GetAtomizedName(1));
                                while (!found && codeItemIterator.MoveNext())
                                {
                                    codeEntryIterator.Create(codeItemIterator.Current, runtm.GetAtomizedName(84), runtm.GetAtomizedName(1));
                                    while (!found && codeEntryIterator.MoveNext())
                                    {
                                        candidateCodeNavigator = SyncToNavigator(candidateCodeNavigator, codeEntryIterator.Current);
                                        // A candidate matches when its atom-85 attribute equals
                                        // the lookup key as an ordinal string. Candidates without
                                        // the attribute never match. An empty key still matches a
                                        // candidate whose attribute value is empty.
                                        if (candidateCodeNavigator.MoveToAttribute(runtm.GetAtomizedName(85), runtm.GetAtomizedName(1))
                                            && string.Equals(candidateCodeNavigator.Value, lookupCodeRtf.Value))
                                        {
                                            codeValueIterator.Create(codeEntryIterator.Current, runtm.GetAtomizedName(86), runtm.GetAtomizedName(1));
                                            // A matching candidate with no atom-86 child does not
                                            // set `found`, so the search goes on to later
                                            // candidates.
                                            if (codeValueIterator.MoveNext())
                                            {
                                                repeatNumberText = codeValueIterator.Current.Value;
                                                found = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // If nothing matched, this fragment is empty, and the `repeatNumber` element below
                // is still written with an empty `value`.
                XPathNavigator repeatNumberRtf = runtm.TextRtfConstruction(repeatNumberText, baseUri);

                // Same scheme as the repeat-number lookup, now keyed by the component's atom-87
                // attribute. The key is empty if the attribute is absent.
                currentKeyNavigator = SyncToNavigator(currentKeyNavigator, componentIterator.Current);
                XPathNavigator diagnosisKeyRtf = runtm.TextRtfConstruction(currentKeyNavigator.MoveToAttribute(runtm.GetAtomizedName(87), runtm.GetAtomizedName(1)) ? currentKeyNavigator.Value : "", baseUri);

                string diagnosisCodeText = "";
                keyAncestorNavigator = SyncToNavigator(keyAncestorNavigator, componentIterator.Current);
                if (keyAncestorNavigator.MoveToParent())
                {
                    keyGrandparentNavigator = SyncToNavigator(keyGrandparentNavigator, keyAncestorNavigator);
                    if (keyGrandparentNavigator.MoveToParent())
                    {
                        bool found = false;
                        // This search is only two levels deep: atom-31 children of `inout`, then
                        // their atom-32 children. The candidate's atom-87 attribute is compared
                        // with the key, and the first one with an atom-33 child supplies the text.
                        keySectionIterator.Create(keyGrandparentNavigator, runtm.GetAtomizedName(31), runtm.GetAtomizedName(1));
                        while (!found && keySectionIterator.MoveNext())
                        {
                            keyEntryIterator.Create(keySectionIterator.Current, runtm.GetAtomizedName(32), runtm.GetAtomizedName(1));
                            while (!found && keyEntryIterator.MoveNext())
                            {
                                candidateKeyNavigator = SyncToNavigator(candidateKeyNavigator, keyEntryIterator.Current);
                                if (candidateKeyNavigator.MoveToAttribute(runtm.GetAtomizedName(87), runtm.GetAtomizedName(1))
                                    && string.Equals(candidateKeyNavigator.Value, diagnosisKeyRtf.Value))
                                {
                                    keyValueIterator.Create(keyEntryIterator.Current, runtm.GetAtomizedName(33), runtm.GetAtomizedName(1));
                                    if (keyValueIterator.MoveNext())
                                    {
                                        diagnosisCodeText = keyValueIterator.Current.Value;
                                        found = true;
                                    }
                                }
                            }
                        }
                    }
                }
                // This may be empty. A fallback value is substituted later, but only in the
                // fragment passed on to `au`.
                XPathNavigator diagnosisCodeRtf = runtm.TextRtfConstruction(diagnosisCodeText, baseUri);

                accessTypeIterator.Create(componentIterator.Current, runtm.GetAtomizedName(109), runtm.GetAtomizedName(1));
                // String value of the component's first atom-109 child, or empty if there is none.
                // It decides the access description built further down.
                XPathNavigator accessTypeRtf = runtm.TextRtfConstruction(accessTypeIterator.MoveNext() ? accessTypeIterator.Current.Value : "", baseUri);

                // The entry element uses prefix `p` in its own namespace and also declares the
                // default and `xsi` namespaces. Unprefixed names in content written after this,
                // including by `au`, therefore resolve to the default namespace.
                _output.WriteStartElement("p", "entry", "urn:hl7-org:v3epre");
                _output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
                _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                // The observation is left open across the call to `au`; it is closed by the first
                // `WriteEndElement` at the end of the loop.
                _output.WriteStartElement("p", "observation", "urn:hl7-org:v3epre");
                _output.WriteStartAttributeUnchecked("classCode");
                _output.WriteStringUnchecked("OBS");
                _output.WriteEndAttributeUnchecked();
                _output.WriteStartAttributeUnchecked("moodCode");
                _output.WriteStringUnchecked("RQO");
                _output.WriteEndAttributeUnchecked();
                // With the unchecked writer, every attribute must be written before
                // `StartElementContentUnchecked` and every element closed in strict reverse order.
                // Reordering these calls would produce malformed output.
                _output.StartElementContentUnchecked();
                // The code's value is the component's own text. Code system and version always
                // come from the specialistic-catalogue parameters, whatever the component is.
                _output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                _output.WriteStartAttributeUnchecked("code");
                _output.WriteStringUnchecked(codeRtf.Value);
                _output.WriteEndAttributeUnchecked();
                _output.WriteStartAttributeUnchecked("codeSystem");
                _output.WriteStringUnchecked(OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche.Value);
                _output.WriteEndAttributeUnchecked();
                _output.WriteStartAttributeUnchecked("codeSystemName");
                _output.WriteStringUnchecked("Catalogo Regione Toscana");
                _output.WriteEndAttributeUnchecked();
                _output.WriteStartAttributeUnchecked("codeSystemVersion");
                _output.WriteStringUnchecked(codeSystemVersion_catalogo_prestazioni_specialistiche.Value);
                _output.WriteEndAttributeUnchecked();
                _output.StartElementContentUnchecked();
                _output.WriteStartElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
                _output.StartElementContentUnchecked();
                // The `reference` value ties this entry to position-based text, "prest_" plus the
                // running number.
                _output.WriteStartElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
                _output.WriteStartAttributeUnchecked("value");
                _output.WriteStringUnchecked(referenceRtf.Value);
                _output.WriteEndAttributeUnchecked();
                _output.StartElementContentUnchecked();
                _output.WriteEndElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
                _output.WriteEndElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
                _output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                // The priority block is written only when the urgency code is non-empty. Inside
                // it, the translation attributes are written even if their own parameters are
                // empty.
                if (urgenza_della_prestazione_codice.Value.Length > 0)
                {
                    _output.WriteStartElementUnchecked("p", "priorityCode", "urn:hl7-org:v3epre");
                    _output.WriteStartAttributeUnchecked("code");
                    _output.WriteStringUnchecked(urgenza_della_prestazione_codice.Value);
                    _output.WriteEndAttributeUnchecked();
                    _output.WriteStartAttributeUnchecked("codeSystem");
                    _output.WriteStringUnchecked("2.16.840.1.113883.5.7");
                    _output.WriteEndAttributeUnchecked();
                    _output.WriteStartAttributeUnchecked("codeSystemName");
                    _output.WriteStringUnchecked("Act Priority");
                    _output.WriteEndAttributeUnchecked();
                    _output.WriteStartAttributeUnchecked("displayName");
                    _output.WriteStringUnchecked(urgenza_della_prestazione_descrizione.Value);
                    _output.WriteEndAttributeUnchecked();
                    _output.StartElementContentUnchecked();
                    _output.WriteStartElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
                    _output.WriteStartAttributeUnchecked("codeSystemName");
                    // The doubled apostrophe is written literally as two characters in the
                    // attribute value.
                    _output.WriteStringUnchecked("Priorita'' Ricetta");
                    _output.WriteEndAttributeUnchecked();
                    _output.WriteStartAttributeUnchecked("code");
                    _output.WriteStringUnchecked(urgenza_della_prestazione_translation_codice.Value);
                    _output.WriteEndAttributeUnchecked();
                    _output.WriteStartAttributeUnchecked("codeSystem");
                    _output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.3");
                    _output.WriteEndAttributeUnchecked();
                    _output.WriteStartAttributeUnchecked("displayName");
                    _output.WriteStringUnchecked(urgenza_della_prestazione_translation_descrizione.Value);
                    _output.WriteEndAttributeUnchecked();
                    _output.StartElementContentUnchecked();
                    _output.WriteEndElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
                    _output.WriteEndElementUnchecked("p", "priorityCode", "urn:hl7-org:v3epre");
                }
                // Always written, even when the lookup found nothing, in which case `value` is an
                // empty string.
                _output.WriteStartElementUnchecked("p", "repeatNumber", "urn:hl7-org:v3epre");
                _output.WriteStartAttributeUnchecked("value");
                _output.WriteStringUnchecked(repeatNumberRtf.Value);
                _output.WriteEndAttributeUnchecked();
                _output.StartElementContentUnchecked();
                _output.WriteEndElementUnchecked("p", "repeatNumber", "urn:hl7-org:v3epre");
                // The diagnosis parameters are global, so either every entry gets this reason
                // block or none does. Only the description is tested, so `code` may still be
                // empty.
                if (!string.Equals(DescrizioneDiagnosi.Value, ""))
                {
                    _output.WriteStartElementUnchecked("p", "entryRelationship", "urn:hl7-org:v3epre");
                    _output.WriteStartAttributeUnchecked("typeCode");
                    _output.WriteStringUnchecked("RSON");
                    _output.WriteEndAttributeUnchecked();
                    _output.StartElementContentUnchecked();
                    _output.WriteStartElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
                    _output.WriteStartAttributeUnchecked("classCode");
                    _output.WriteStringUnchecked("OBS");
                    _output.WriteEndAttributeUnchecked();
                    _output.WriteStartAttributeUnchecked("moodCode");
                    _output.WriteStringUnchecked("EVN");
                    _output.WriteEndAttributeUnchecked();
                    _output.StartElementContentUnchecked();
                    // The code system and name here are fixed literals. Only `code` and
                    // `displayName` vary, and they come from the global diagnosis parameters.
                    _output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                    _output.WriteStartAttributeUnchecked("codeSystem");
                    _output.WriteStringUnchecked("2.16.840.1.113883.6.103");
                    _output.WriteEndAttributeUnchecked();
                    _output.WriteStartAttributeUnchecked("codeSystemName");
                    _output.WriteStringUnchecked("ICD-9CM");
                    _output.WriteEndAttributeUnchecked();
                    _output.WriteStartAttributeUnchecked("code");
                    _output.WriteStringUnchecked(CodDiagnosi.Value);
                    _output.WriteEndAttributeUnchecked();
                    _output.WriteStartAttributeUnchecked("displayName");
                    _output.WriteStringUnchecked(DescrizioneDiagnosi.Value);
                    _output.WriteEndAttributeUnchecked();
                    _output.StartElementContentUnchecked();
                    _output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                    _output.WriteEndElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
                    _output.WriteEndElementUnchecked("p", "entryRelationship", "urn:hl7-org:v3epre");
                }

                // Maps the access-type text exactly: "1" gives "Primo Accesso", "0" gives "Altra
                // tipologia di Accesso", and anything else, including empty or " 1", gives an
                // empty string.
                string accessDescription = string.Equals(accessTypeRtf.Value, "1")
                    ? "Primo Accesso"
                    : (string.Equals(accessTypeRtf.Value, "0") ? "Altra tipologia di Accesso" : "");
                XPathNavigator accessDescriptionRtf = runtm.TextRtfConstruction(accessDescription, baseUri);
                // When the diagnosis lookup found nothing, the fixed literal is used in its place.
                // `au` still receives the raw, possibly empty, diagnosis code alongside it, so
                // both are available.
                XPathNavigator diagnosisCodeOrDefaultRtf = runtm.TextRtfConstruction(diagnosisCodeRtf.Value.Length > 0 ? diagnosisCodeRtf.Value : "799.9", baseUri);

                // `au` runs while the entry and observation elements are still open, so whatever
                // it writes becomes content of this observation. It must be called before the two
                // closing calls below.
                au(runtm, accessDescriptionRtf, accessTypeRtf, diagnosisCodeOrDefaultRtf, diagnosisCodeRtf, diagnosisKeyRtf, repeatNumberRtf, lookupCodeRtf, codeRtf, referenceRtf, positionRtf, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, codeSystemVersion_catalogo_locale_prestazioni);
                // Closes the observation and then the entry. These two closings pair with the two
                // start calls above, and `au` must leave the element nesting balanced for this
                // pairing to hold.
                _output.WriteEndElement();
                _output.WriteEndElement();
            }
        }
    }
}
