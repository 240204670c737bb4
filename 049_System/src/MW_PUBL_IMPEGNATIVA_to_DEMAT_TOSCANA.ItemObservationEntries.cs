public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {

    /// <summary>
    /// Writes one p:entry element holding a requested observation for each item element found two
    /// levels below contextNode, numbering the items in document order across all groups. For each
    /// item it gathers per-item values into text navigators, such as catalogue and nomenclator
    /// codes, repeat count, quantity, diagnosis, access type, and qualifier and prefix codes. It
    /// writes the code, priority, repeat and supply parts itself, then passes those values and
    /// every parameter to ba. Only the specialist catalogue OID and version and the four urgency
    /// values are read here; every other parameter is only forwarded.
    /// </summary>
    private static void az(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator contextNode, System.Xml.XPath.XPathNavigator assistito_asl, System.Xml.XPath.XPathNavigator assistito_provincia, System.Xml.XPath.XPathNavigator codice_regione_di_convenzione, System.Xml.XPath.XPathNavigator codice_asl_di_convenzione, System.Xml.XPath.XPathNavigator nome_regione, System.Xml.XPath.XPathNavigator id_univoco_del_documento, System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni, System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator catalogo_accertamenti_nome, System.Xml.XPath.XPathNavigator catalogo_accertamenti_versione, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_fiscale, System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_regionale_mmg, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, System.Xml.XPath.XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, System.Xml.XPath.XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_amb_dom, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione, System.Xml.XPath.XPathNavigator confidentiality_code, System.Xml.XPath.XPathNavigator data_compilazione, System.Xml.XPath.XPathNavigator ora_compilazione, System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich, System.Xml.XPath.XPathNavigator medico_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_codice_fiscale, System.Xml.XPath.XPathNavigator referring_doctor_contratto, System.Xml.XPath.XPathNavigator code_specializzazione, System.Xml.XPath.XPathNavigator code_specializzazione_displayname, System.Xml.XPath.XPathNavigator titolare_codice_fiscale, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator sintesi, System.Xml.XPath.XPathNavigator posologia_concatenata, System.Xml.XPath.XPathNavigator motivo_senza_posologia, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator DescrizioneDiagnosi, System.Xml.XPath.XPathNavigator CodDiagnosi, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator is_trasporto, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator assistito_regione, System.Xml.XPath.XPathNavigator barcode, System.Xml.XPath.XPathNavigator riquadro_numero_esenzione, System.Xml.XPath.XPathNavigator codice_mw_esenzione, System.Xml.XPath.XPathNavigator descrizione_mw_esenzione, System.Xml.XPath.XPathNavigator otto_per_regione, System.Xml.XPath.XPathNavigator codice_regionale_esenzione, System.Xml.XPath.XPathNavigator codice_nazionale_esenzione, System.Xml.XPath.XPathNavigator codice_esenzione, System.Xml.XPath.XPathNavigator codesystem_esenzione) {
        // ElementContentIterator is a struct, so each local holds its own position and is reset by
        // Create just before use. That is why every nested or repeated lookup below has its own
        // variable instead of sharing one; reusing an outer loop's iterator inside its body would
        // lose the outer position.
        System.Xml.Xsl.Runtime.ElementContentIterator groupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), itemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), nomenclatorCodeIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), nomenclatorCodeValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), catalogueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), catalogueCodeIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), catalogueValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), catalogueValueCodeIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // These navigators live outside the loops and are re-pointed at the current item with
        // SyncToNavigator on every pass. They are then moved to an attribute or to a parent
        // without disturbing itemIterator.Current, which the later lookups still need.
        System.Xml.XPath.XPathNavigator linkNavigator = null, repeatParent = null, repeatAncestor = null;
        System.Xml.Xsl.Runtime.ElementContentIterator repeatGroupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), repeatSectionIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), repeatListIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), repeatEntryIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator repeatEntryNavigator = null;
        System.Xml.Xsl.Runtime.ElementContentIterator repeatValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator quantityParent = null, quantityAncestor = null;
        System.Xml.Xsl.Runtime.ElementContentIterator quantityGroupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), quantitySectionIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), quantityListIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), quantityEntryIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator quantityEntryNavigator = null;
        System.Xml.Xsl.Runtime.ElementContentIterator quantityValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator diagnosisLinkNavigator = null, diagnosisParent = null, diagnosisAncestor = null;
        System.Xml.Xsl.Runtime.ElementContentIterator diagnosisGroupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), diagnosisEntryIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator diagnosisEntryNavigator = null;
        System.Xml.Xsl.Runtime.ElementContentIterator diagnosisValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), accessTypeIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), additionalInfoIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), additionalInfoValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), qualifierCheckIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), qualifierLengthIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), qualifierListIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), qualifierValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), fallbackQualifierIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), fallbackQualifierValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), qualifierDescriptionIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), qualifierDescriptionValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), prefixCheckIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), prefixLengthIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), prefixListIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), fallbackPrefixIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), fallbackPrefixValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), nomenclatorCheckIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), nomenclatorMwIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), nomenclatorDrgIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), nomenclatorDetailIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), noteIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Every element and attribute below goes to this one output object. The order of the write
        // calls is the structure of the resulting XML.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Counts items over the whole run and is never reset per group. A first group with two
        // items and a second with one give 1, 2 and 3, so the references are prest_1, prest_2 and
        // prest_3.
        int position = 0;
        // The outer loop visits the children of contextNode named by atomized name 21, and the
        // inner loop visits their children named 22, both in the namespace at atomized index 1.
        // Each inner match is one item and yields exactly one entry; groups without such children
        // add nothing and do not advance the counter.
        groupIterator.Create(contextNode, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
        while (groupIterator.MoveNext()) {
            itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
            while (itemIterator.MoveNext()) {
                // Incremented before any lookup, so the first item is 1 and the counter matches
                // the item's order in the output.
                position++;
                // The counter goes through the XSLT double and string conversions, so the integer
                // 3 becomes the text "3" with no decimal part. TextRtfConstruction wraps each
                // string in a navigator whose Value returns it, which is the form every per-item
                // value is kept in and handed to ba.
                System.Xml.XPath.XPathNavigator positionText = runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position)), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                // The reference is "prest_" plus the position, e.g. "prest_3" for the third item.
                // It is written into originalText/reference below, and both it and positionText
                // are also forwarded to ba.
                System.Xml.XPath.XPathNavigator referenceValue = runtime.TextRtfConstruction(("prest_" + positionText.Value), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                // Only the first child named 25 counts. Its value is read once to test that it is
                // non-empty and again through a fresh iterator to take it, because the first
                // iterator's value was consumed by the test. When the child is missing or empty
                // the code becomes "NC".
                nomenclatorCodeIterator.Create(itemIterator.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                string nomenclatorCodeText;
                if (((nomenclatorCodeIterator.MoveNext() ? nomenclatorCodeIterator.Current.Value : "").Length > 0)) {
                    nomenclatorCodeValueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                    nomenclatorCodeText = (nomenclatorCodeValueIterator.MoveNext() ? nomenclatorCodeValueIterator.Current.Value : "");
                }
                else {
                    nomenclatorCodeText = "NC";
                }
                // This wrapped code feeds the translation element, so that code attribute is never
                // empty; the later detail check reads the raw child instead.
                System.Xml.XPath.XPathNavigator nomenclatorCode = runtime.TextRtfConstruction(nomenclatorCodeText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                // Scans the item's children named 94 in order and stops at the first one that has
                // a child named 95. It takes that child's value even if it is empty. An item with
                // no such pair leaves the text empty.
                string catalogueCheckText = "";
                catalogueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(94), runtime.GetAtomizedName(1));
                while (catalogueIterator.MoveNext()) {
                    catalogueCodeIterator.Create(catalogueIterator.Current, runtime.GetAtomizedName(95), runtime.GetAtomizedName(1));
                    if (catalogueCodeIterator.MoveNext()) {
                        catalogueCheckText = catalogueCodeIterator.Current.Value;
                        break;
                    }
                }
                string catalogueCodeText = "";
                // The second scan walks exactly the same path as the first. When the check text is
                // non-empty, catalogueCodeText ends equal to it; when it is empty, both stay
                // empty. The result becomes the code attribute of p:code and may be empty.
                if ((catalogueCheckText.Length > 0)) {
                    catalogueValueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(94), runtime.GetAtomizedName(1));
                    while (catalogueValueIterator.MoveNext()) {
                        catalogueValueCodeIterator.Create(catalogueValueIterator.Current, runtime.GetAtomizedName(95), runtime.GetAtomizedName(1));
                        if (catalogueValueCodeIterator.MoveNext()) {
                            catalogueCodeText = catalogueValueCodeIterator.Current.Value;
                            break;
                        }
                    }
                }
                System.Xml.XPath.XPathNavigator catalogueCode = runtime.TextRtfConstruction(catalogueCodeText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                // The link id is the item's attribute 85, or empty when the attribute is absent.
                // It is the key for both the repeat and the quantity lookups that follow.
                linkNavigator = SyncToNavigator(linkNavigator, itemIterator.Current);
                System.Xml.XPath.XPathNavigator linkId = runtime.TextRtfConstruction(linkNavigator.MoveToAttribute(runtime.GetAtomizedName(85), runtime.GetAtomizedName(1)) ? linkNavigator.Value : "", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                string repeatNumberText = "";
                // The repeat count is searched from the item's grandparent: MoveToParent twice,
                // then children 7, 8, 83 and 84 in turn. If the item has no parent or no
                // grandparent, the search is skipped and the text stays empty.
                repeatParent = SyncToNavigator(repeatParent, itemIterator.Current);
                if (repeatParent.MoveToParent()) {
                    repeatAncestor = SyncToNavigator(repeatAncestor, repeatParent);
                    if (repeatAncestor.MoveToParent()) {
                        bool repeatFound = false;
                        repeatGroupIterator.Create(repeatAncestor, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                        while (!repeatFound && repeatGroupIterator.MoveNext()) {
                            repeatSectionIterator.Create(repeatGroupIterator.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                            while (!repeatFound && repeatSectionIterator.MoveNext()) {
                                repeatListIterator.Create(repeatSectionIterator.Current, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
                                while (!repeatFound && repeatListIterator.MoveNext()) {
                                    repeatEntryIterator.Create(repeatListIterator.Current, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
                                    // The first entry whose attribute 85 equals the link id and
                                    // which has a child named 86 supplies the text, and
                                    // repeatFound then ends every enclosing loop. An entry that
                                    // matches but lacks child 86 leaves the flag unset, so the
                                    // search moves on to later entries. With no attribute 85 on
                                    // the item the key is empty, and an entry with an empty
                                    // attribute 85 would match.
                                    while (!repeatFound && repeatEntryIterator.MoveNext()) {
                                        repeatEntryNavigator = SyncToNavigator(repeatEntryNavigator, repeatEntryIterator.Current);
                                        if (repeatEntryNavigator.MoveToAttribute(runtime.GetAtomizedName(85), runtime.GetAtomizedName(1))
                                            && (repeatEntryNavigator.Value == linkId.Value)) {
                                            repeatValueIterator.Create(repeatEntryIterator.Current, runtime.GetAtomizedName(86), runtime.GetAtomizedName(1));
                                            if (repeatValueIterator.MoveNext()) {
                                                repeatNumberText = repeatValueIterator.Current.Value;
                                                repeatFound = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Empty when nothing matched. The repeatNumber element below is still written,
                // with an empty value.
                System.Xml.XPath.XPathNavigator repeatNumber = runtime.TextRtfConstruction(repeatNumberText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                string quantityText = "";
                // Same walk and key as the repeat lookup, but the value comes from the matched
                // entry's child named 110. The searches are independent, so repeat and quantity
                // can come from different entries when the first matching entry lacks one of the
                // two children.
                quantityParent = SyncToNavigator(quantityParent, itemIterator.Current);
                if (quantityParent.MoveToParent()) {
                    quantityAncestor = SyncToNavigator(quantityAncestor, quantityParent);
                    if (quantityAncestor.MoveToParent()) {
                        bool quantityFound = false;
                        quantityGroupIterator.Create(quantityAncestor, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                        while (!quantityFound && quantityGroupIterator.MoveNext()) {
                            quantitySectionIterator.Create(quantityGroupIterator.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                            while (!quantityFound && quantitySectionIterator.MoveNext()) {
                                quantityListIterator.Create(quantitySectionIterator.Current, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
                                while (!quantityFound && quantityListIterator.MoveNext()) {
                                    quantityEntryIterator.Create(quantityListIterator.Current, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
                                    while (!quantityFound && quantityEntryIterator.MoveNext()) {
                                        quantityEntryNavigator = SyncToNavigator(quantityEntryNavigator, quantityEntryIterator.Current);
                                        if (quantityEntryNavigator.MoveToAttribute(runtime.GetAtomizedName(85), runtime.GetAtomizedName(1))
                                            && (quantityEntryNavigator.Value == linkId.Value)) {
                                            quantityValueIterator.Create(quantityEntryIterator.Current, runtime.GetAtomizedName(110), runtime.GetAtomizedName(1));
                                            if (quantityValueIterator.MoveNext()) {
                                                quantityText = quantityValueIterator.Current.Value;
                                                quantityFound = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                System.Xml.XPath.XPathNavigator quantity = runtime.TextRtfConstruction(quantityText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                // The diagnosis uses a different key, the item's attribute 87, and walks only two
                // levels below the grandparent (children 31, then 32). The first entry with an
                // equal attribute 87 and a child named 33 supplies the text; otherwise it stays
                // empty.
                diagnosisLinkNavigator = SyncToNavigator(diagnosisLinkNavigator, itemIterator.Current);
                System.Xml.XPath.XPathNavigator diagnosisLinkId = runtime.TextRtfConstruction(diagnosisLinkNavigator.MoveToAttribute(runtime.GetAtomizedName(87), runtime.GetAtomizedName(1)) ? diagnosisLinkNavigator.Value : "", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                string diagnosisText = "";
                diagnosisParent = SyncToNavigator(diagnosisParent, itemIterator.Current);
                if (diagnosisParent.MoveToParent()) {
                    diagnosisAncestor = SyncToNavigator(diagnosisAncestor, diagnosisParent);
                    if (diagnosisAncestor.MoveToParent()) {
                        bool diagnosisFound = false;
                        diagnosisGroupIterator.Create(diagnosisAncestor, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
                        while (!diagnosisFound && diagnosisGroupIterator.MoveNext()) {
                            diagnosisEntryIterator.Create(diagnosisGroupIterator.Current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
                            while (!diagnosisFound && diagnosisEntryIterator.MoveNext()) {
                                diagnosisEntryNavigator = SyncToNavigator(diagnosisEntryNavigator, diagnosisEntryIterator.Current);
                                if (diagnosisEntryNavigator.MoveToAttribute(runtime.GetAtomizedName(87), runtime.GetAtomizedName(1))
                                    && (diagnosisEntryNavigator.Value == diagnosisLinkId.Value)) {
                                    diagnosisValueIterator.Create(diagnosisEntryIterator.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
                                    if (diagnosisValueIterator.MoveNext()) {
                                        diagnosisText = diagnosisValueIterator.Current.Value;
                                        diagnosisFound = true;
                                    }
                                }
                            }
                        }
                    }
                }
                System.Xml.XPath.XPathNavigator diagnosis = runtime.TextRtfConstruction(diagnosisText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                // The access type is the first child named 109, or empty. It is mapped to a
                // description further down, and the raw value is also forwarded.
                accessTypeIterator.Create(itemIterator.Current, runtime.GetAtomizedName(109), runtime.GetAtomizedName(1));
                System.Xml.XPath.XPathNavigator accessType = runtime.TextRtfConstruction(accessTypeIterator.MoveNext() ? accessTypeIterator.Current.Value : "", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                // p:entry is started with the checked writer in urn:hl7-org:v3epre and declares
                // the default namespace urn:hl7-org:v3 and the xsi prefix on itself. All nested
                // writes use the Unchecked calls, which expect the strict sequence used
                // throughout: start element, attributes, StartElementContentUnchecked, content,
                // then end element.
                output.WriteStartElement("p", "entry", "urn:hl7-org:v3epre");
                output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
                output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                // The observation carries classCode OBS and moodCode RQO as fixed text. It stays
                // open for the rest of the item, including the call to ba, and is closed by the
                // first of the two WriteEndElement calls at the end.
                output.WriteStartElement("p", "observation", "urn:hl7-org:v3epre");
                output.WriteStartAttributeUnchecked("classCode");
                output.WriteStringUnchecked("OBS");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("moodCode");
                output.WriteStringUnchecked("RQO");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                // The code attribute comes from the item's catalogue code, while codeSystem and
                // codeSystemVersion come from parameters and are the same for every item. An item
                // without a catalogue code still gets this element, with an empty code attribute.
                output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                output.WriteStartAttributeUnchecked("code");
                output.WriteStringUnchecked(catalogueCode.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystem");
                output.WriteStringUnchecked(OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemName");
                output.WriteStringUnchecked("Catalogo Regione Toscana");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemVersion");
                output.WriteStringUnchecked(codeSystemVersion_catalogo_prestazioni_specialistiche.Value);
                output.WriteEndAttributeUnchecked();
                // Attributes of p:code must all be written before this call. Anything written
                // after it becomes child content: here the originalText and the translation.
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
                output.StartElementContentUnchecked();
                // originalText holds only an empty reference element whose value attribute is the
                // prest_ reference built from the position.
                output.WriteStartElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
                output.WriteStartAttributeUnchecked("value");
                output.WriteStringUnchecked(referenceValue.Value);
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
                output.WriteEndElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
                // The translation restates the item's code in a second code system: the
                // nomenclator code or "NC", with a fixed code system OID and name, and "-" as the
                // version.
                output.WriteStartElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
                output.WriteStartAttributeUnchecked("code");
                output.WriteStringUnchecked(nomenclatorCode.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystem");
                output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.90.6.12");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemName");
                output.WriteStringUnchecked("Nomenclatore Regione Toscana");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemVersion");
                output.WriteStringUnchecked("-");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
                output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                // The priority element and its nested translation are written only when the
                // urgency code parameter is non-empty. Because the urgency values are parameters
                // rather than item data, every item in the run gets the same priority or none.
                if ((urgenza_della_prestazione_codice.Value.Length > 0)) {
                    output.WriteStartElementUnchecked("p", "priorityCode", "urn:hl7-org:v3epre");
                    output.WriteStartAttributeUnchecked("code");
                    output.WriteStringUnchecked(urgenza_della_prestazione_codice.Value);
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("codeSystem");
                    output.WriteStringUnchecked("2.16.840.1.113883.5.7");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("codeSystemName");
                    output.WriteStringUnchecked("Act Priority");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("displayName");
                    output.WriteStringUnchecked(urgenza_della_prestazione_descrizione.Value);
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    // The nested translation pairs the urgency translation code and description
                    // with their own fixed code system. Attribute order in the output has no
                    // effect on the XML meaning.
                    output.WriteStartElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
                    output.WriteStartAttributeUnchecked("codeSystemName");
                    output.WriteStringUnchecked("Priorita'' Ricetta");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("code");
                    output.WriteStringUnchecked(urgenza_della_prestazione_translation_codice.Value);
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("codeSystem");
                    output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.3");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("displayName");
                    output.WriteStringUnchecked(urgenza_della_prestazione_translation_descrizione.Value);
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
                    output.WriteEndElementUnchecked("p", "priorityCode", "urn:hl7-org:v3epre");
                }
                // repeatNumber is written for every item, whether or not a matching entry with
                // child 86 was found.
                output.WriteStartElementUnchecked("p", "repeatNumber", "urn:hl7-org:v3epre");
                output.WriteStartAttributeUnchecked("value");
                output.WriteStringUnchecked(repeatNumber.Value);
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("p", "repeatNumber", "urn:hl7-org:v3epre");
                // The supply part appears only when the quantity text is neither empty nor exactly
                // "0". The test compares strings, so "2" is written as quantity 2 and "0" is left
                // out, while a text such as "00" or "0.0" is still written.
                if (((quantity.Value != "") 
                    && (quantity.Value != "0"))) {
                    // entryRelationship with typeCode COMP wraps a supply with classCode SPLY and
                    // moodCode RQO. The supply holds an indicator element with value false and the
                    // quantity copied unchanged from the matched entry.
                    output.WriteStartElementUnchecked("p", "entryRelationship", "urn:hl7-org:v3epre");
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
                    output.WriteStartElementUnchecked("p", "indipendentInd", "urn:hl7-org:v3epre");
                    output.WriteStartAttributeUnchecked("value");
                    output.WriteStringUnchecked("false");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("p", "indipendentInd", "urn:hl7-org:v3epre");
                    output.WriteStartElementUnchecked("p", "quantity", "urn:hl7-org:v3epre");
                    output.WriteStartAttributeUnchecked("value");
                    output.WriteStringUnchecked(quantity.Value);
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("p", "quantity", "urn:hl7-org:v3epre");
                    output.WriteEndElementUnchecked("p", "supply", "urn:hl7-org:v3epre");
                    output.WriteEndElementUnchecked("p", "entryRelationship", "urn:hl7-org:v3epre");
                }
                // Maps the access type: "1" gives "Primo Accesso", "0" gives "Altra tipologia di
                // Accesso", and any other value, empty included, gives an empty description.
                System.Xml.XPath.XPathNavigator accessTypeDescription = runtime.TextRtfConstruction(((accessType.Value != "1")
                            ? ((accessType.Value != "0")
                                ? ""
                                : "Altra tipologia di Accesso")
                            : "Primo Accesso"), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                // Both branches yield "799.9", so this value is the same whether or not a
                // diagnosis was found.
                System.Xml.XPath.XPathNavigator defaultDiagnosisCode = runtime.TextRtfConstruction(((diagnosis.Value.Length > 0)
                            ? "799.9"
                            : "799.9"), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                // Same first-child pattern as the nomenclator code, with empty as the default. The
                // value is the first child named 117 when non-empty, otherwise empty.
                additionalInfoIterator.Create(itemIterator.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                string additionalInfoText;
                if (((additionalInfoIterator.MoveNext() ? additionalInfoIterator.Current.Value : "").Length > 0)) {
                    additionalInfoValueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                    additionalInfoText = (additionalInfoValueIterator.MoveNext() ? additionalInfoValueIterator.Current.Value : "");
                }
                else {
                    additionalInfoText = "";
                }
                System.Xml.XPath.XPathNavigator additionalInfo = runtime.TextRtfConstruction(additionalInfoText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                // The text starts as null so the fallback below can tell that the 97 case did not
                // apply. That case needs three things: the first child named 118 starts with "97",
                // it is longer than two characters, and some child named 119 differs from "97".
                // The qualifier is then the 118 value from its third character on, since XPath
                // substring is 1-based, so "97123" gives "123".
                string qualifierText = null;
                qualifierCheckIterator.Create(itemIterator.Current, runtime.GetAtomizedName(118), runtime.GetAtomizedName(1));
                if (System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(qualifierCheckIterator.MoveNext() ? qualifierCheckIterator.Current.Value : "", "97")) {
                    qualifierLengthIterator.Create(itemIterator.Current, runtime.GetAtomizedName(118), runtime.GetAtomizedName(1));
                    if (((qualifierLengthIterator.MoveNext() ? qualifierLengthIterator.Current.Value : "").Length > 2)) {
                        qualifierListIterator.Create(itemIterator.Current, runtime.GetAtomizedName(119), runtime.GetAtomizedName(1));
                        // Only the existence of a child named 119 other than "97" matters here.
                        // The loop stops at the first such child, and the value used comes from
                        // child 118, not from that list entry.
                        while (qualifierListIterator.MoveNext()) {
                            if ((qualifierListIterator.Current.Value != "97")) {
                                qualifierValueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(118), runtime.GetAtomizedName(1));
                                qualifierText = System.Xml.Xsl.Runtime.XsltFunctions.Substring((qualifierValueIterator.MoveNext() ? qualifierValueIterator.Current.Value : ""), 3);
                                break;
                            }
                        }
                    }
                }
                // Without the 97 case, the qualifier is the first child named 120 if non-empty,
                // otherwise empty. For example, a 118 value of just "97" (length 2) or "45123"
                // falls through to here.
                if (qualifierText == null) {
                    fallbackQualifierIterator.Create(itemIterator.Current, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
                    if (((fallbackQualifierIterator.MoveNext() ? fallbackQualifierIterator.Current.Value : "").Length > 0)) {
                        fallbackQualifierValueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
                        qualifierText = (fallbackQualifierValueIterator.MoveNext() ? fallbackQualifierValueIterator.Current.Value : "");
                    }
                    else {
                        qualifierText = "";
                    }
                }
                System.Xml.XPath.XPathNavigator qualifierCode = runtime.TextRtfConstruction(qualifierText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                // The qualifier description is the first child named 121 if non-empty, otherwise
                // empty. It is read independently of which branch produced the qualifier code.
                qualifierDescriptionIterator.Create(itemIterator.Current, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
                string qualifierDescriptionText;
                if (((qualifierDescriptionIterator.MoveNext() ? qualifierDescriptionIterator.Current.Value : "").Length > 0)) {
                    qualifierDescriptionValueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
                    qualifierDescriptionText = (qualifierDescriptionValueIterator.MoveNext() ? qualifierDescriptionValueIterator.Current.Value : "");
                }
                else {
                    qualifierDescriptionText = "";
                }
                System.Xml.XPath.XPathNavigator qualifierDescription = runtime.TextRtfConstruction(qualifierDescriptionText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                // The prefix uses the same three conditions as the qualifier, so both take the 97
                // branch together. The prefix is then the literal "97", which pairs with the
                // qualifier: "97123" gives prefix "97" and qualifier "123".
                string prefixText = null;
                prefixCheckIterator.Create(itemIterator.Current, runtime.GetAtomizedName(118), runtime.GetAtomizedName(1));
                if (System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(prefixCheckIterator.MoveNext() ? prefixCheckIterator.Current.Value : "", "97")) {
                    prefixLengthIterator.Create(itemIterator.Current, runtime.GetAtomizedName(118), runtime.GetAtomizedName(1));
                    if (((prefixLengthIterator.MoveNext() ? prefixLengthIterator.Current.Value : "").Length > 2)) {
                        prefixListIterator.Create(itemIterator.Current, runtime.GetAtomizedName(119), runtime.GetAtomizedName(1));
                        while (prefixListIterator.MoveNext()) {
                            if ((prefixListIterator.Current.Value != "97")) {
                                prefixText = "97";
                                break;
                            }
                        }
                    }
                }
                // Otherwise the prefix is the first child named 119 if non-empty, else empty. This
                // can still be "97" when the 118 value starts with "97" but every 119 child equals
                // "97".
                if (prefixText == null) {
                    fallbackPrefixIterator.Create(itemIterator.Current, runtime.GetAtomizedName(119), runtime.GetAtomizedName(1));
                    if (((fallbackPrefixIterator.MoveNext() ? fallbackPrefixIterator.Current.Value : "").Length > 0)) {
                        fallbackPrefixValueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(119), runtime.GetAtomizedName(1));
                        prefixText = (fallbackPrefixValueIterator.MoveNext() ? fallbackPrefixValueIterator.Current.Value : "");
                    }
                    else {
                        prefixText = "";
                    }
                }
                System.Xml.XPath.XPathNavigator prefixCode = runtime.TextRtfConstruction(prefixText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                // The detail is taken from the first child named 122 only when the first child
                // named 25 is non-empty and starts with neither "MW" nor "DRG". So "MW01" or
                // "DRG12" leave it empty, while "8901" picks up child 122. The raw child is
                // tested, not nomenclatorCode, so the "NC" default never reaches this check.
                string nomenclatorDetailText = "";
                nomenclatorCheckIterator.Create(itemIterator.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                if (((nomenclatorCheckIterator.MoveNext() ? nomenclatorCheckIterator.Current.Value : "").Length > 0)) {
                    nomenclatorMwIterator.Create(itemIterator.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                    if (!System.Xml.Xsl.Runtime.XsltFunctions.StartsWith((nomenclatorMwIterator.MoveNext() ? nomenclatorMwIterator.Current.Value : ""), "MW")) {
                        nomenclatorDrgIterator.Create(itemIterator.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                        if (!System.Xml.Xsl.Runtime.XsltFunctions.StartsWith((nomenclatorDrgIterator.MoveNext() ? nomenclatorDrgIterator.Current.Value : ""), "DRG")) {
                            nomenclatorDetailIterator.Create(itemIterator.Current, runtime.GetAtomizedName(122), runtime.GetAtomizedName(1));
                            nomenclatorDetailText = (nomenclatorDetailIterator.MoveNext() ? nomenclatorDetailIterator.Current.Value : "");
                        }
                    }
                }
                System.Xml.XPath.XPathNavigator nomenclatorDetail = runtime.TextRtfConstruction(nomenclatorDetailText, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                // The note is the first child named 81, or empty, wrapped inline as the last
                // per-item value passed on.
                noteIterator.Create(itemIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                // Arguments are positional, so their order here has to match ba's parameter list.
                // The per-item values come first, in an order unlike their computation, followed
                // by every parameter of az in reverse of az's own order. Any output ba produces
                // lands inside the still-open observation.
                ba(runtime, accessTypeDescription, accessType, defaultDiagnosisCode, diagnosis, diagnosisLinkId, quantity, repeatNumber, linkId, additionalInfo, qualifierCode, qualifierDescription, prefixCode, nomenclatorDetail, runtime.TextRtfConstruction((noteIterator.MoveNext() ? noteIterator.Current.Value : ""), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl"), catalogueCode, nomenclatorCode, referenceValue, positionText, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
                // Each parameterless WriteEndElement closes the most recently open element: first
                // the observation, then the entry. That holds only if every element opened after
                // the observation has been closed by this point.
                output.WriteEndElement();
                output.WriteEndElement();
            }
        }
    }
}
