using System.CodeDom.Compiler;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1 {

    private static void bg(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator assistito_asl_appartenenza_sigla_provincia, XPathNavigator assistito_asl_appartenenza_codice_regione, XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_residenza_cap, XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_numero_civico, XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_domicilio_cap, XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_numero_civico, XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_nascita_sigla_provincia, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_data, XPathNavigator assistito_sesso, XPathNavigator assistito_nome, XPathNavigator assistito_cognome, XPathNavigator assistito_codice_sanitario, XPathNavigator assistito_codice_fiscale, XPathNavigator medico_intestatario_descrizione_struttura, XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_asl_di_convenzione, XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_titolo, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_codice_fiscale, XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_titolare_descrizione_struttura, XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_asl_di_convenzione, XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_codice_fiscale, XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_firmatario_descrizione_struttura, XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_asl_di_convenzione, XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_titolo, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_codice_fiscale, XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator riquadro_numero_esenzione, XPathNavigator marca_non_esente, XPathNavigator quesito_diagnostico, XPathNavigator descrizione_regionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_nazionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator nome_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator effective_time, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator diagnosi, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, XPathNavigator tipo_di_prescrizione, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento) {
        ElementContentIterator outerIterator = default(ElementContentIterator);
        ElementContentIterator itemIterator = default(ElementContentIterator);
        ElementContentIterator aicIterator = default(ElementContentIterator);
        ElementContentIterator atcCheckIterator = default(ElementContentIterator);
        ElementContentIterator atcIterator = default(ElementContentIterator);
        ElementContentIterator secondaryIterator = default(ElementContentIterator);
        ElementContentIterator primaryAndSecondaryIterator = default(ElementContentIterator);
        ElementContentIterator primaryIterator = default(ElementContentIterator);
        ElementContentIterator nameIterator = default(ElementContentIterator);
        ElementContentIterator kindIterator = default(ElementContentIterator);
        ElementContentIterator groupCodeIterator = default(ElementContentIterator);
        ElementContentIterator groupNameIterator = default(ElementContentIterator);
        XPathNavigator classParent = default(XPathNavigator);
        XPathNavigator classGrandparent = default(XPathNavigator);
        ElementContentIterator classStatusIterator = default(ElementContentIterator);
        ElementContentIterator classRevisionIterator = default(ElementContentIterator);
        ElementContentIterator classIterator = default(ElementContentIterator);
        XPathNavigator emptyClassParent = default(XPathNavigator);
        XPathNavigator emptyClassGrandparent = default(XPathNavigator);
        ElementContentIterator emptyClassStatusIterator = default(ElementContentIterator);
        ElementContentIterator emptyClassRevisionIterator = default(ElementContentIterator);
        ElementContentIterator emptyClassIterator = default(ElementContentIterator);
        XPathNavigator firstClassParent = default(XPathNavigator);
        XPathNavigator firstClassGrandparent = default(XPathNavigator);
        ElementContentIterator firstClassStatusIterator = default(ElementContentIterator);
        ElementContentIterator firstClassRevisionIterator = default(ElementContentIterator);
        ElementContentIterator firstClassIterator = default(ElementContentIterator);
        XPathNavigator lookupKeyNav = default(XPathNavigator);
        XPathNavigator groupKeyNav = default(XPathNavigator);
        XPathNavigator diagnosisCodeParent = default(XPathNavigator);
        XPathNavigator diagnosisCodeGrandparent = default(XPathNavigator);
        ElementContentIterator diagnosisCodeListIterator = default(ElementContentIterator);
        ElementContentIterator diagnosisCodeEntryIterator = default(ElementContentIterator);
        XPathNavigator diagnosisCodeKeyNav = default(XPathNavigator);
        ElementContentIterator diagnosisCodeIterator = default(ElementContentIterator);
        XPathNavigator diagnosisDescriptionParent = default(XPathNavigator);
        XPathNavigator diagnosisDescriptionGrandparent = default(XPathNavigator);
        ElementContentIterator diagnosisDescriptionListIterator = default(ElementContentIterator);
        ElementContentIterator diagnosisDescriptionEntryIterator = default(ElementContentIterator);
        XPathNavigator diagnosisDescriptionKeyNav = default(XPathNavigator);
        ElementContentIterator diagnosisDescriptionIterator = default(ElementContentIterator);
        ElementContentIterator brandIterator = default(ElementContentIterator);
        ElementContentIterator firstDetailIterator = default(ElementContentIterator);
        ElementContentIterator secondDetailIterator = default(ElementContentIterator);
        XPathNavigator lookupParent = default(XPathNavigator);
        XPathNavigator lookupGrandparent = default(XPathNavigator);
        ElementContentIterator lookupStatusIterator = default(ElementContentIterator);
        ElementContentIterator lookupRevisionIterator = default(ElementContentIterator);
        ElementContentIterator lookupGroupIterator = default(ElementContentIterator);
        ElementContentIterator lookupEntryIterator = default(ElementContentIterator);
        XPathNavigator lookupEntryKeyNav = default(XPathNavigator);
        ElementContentIterator lookupValueIterator = default(ElementContentIterator);
        XPathNavigator classValueParent = default(XPathNavigator);
        XPathNavigator classValueGrandparent = default(XPathNavigator);
        ElementContentIterator classValueStatusIterator = default(ElementContentIterator);
        ElementContentIterator classValueRevisionIterator = default(ElementContentIterator);
        ElementContentIterator classValueIterator = default(ElementContentIterator);
        XPathNavigator emptyClassValueParent = default(XPathNavigator);
        XPathNavigator emptyClassValueGrandparent = default(XPathNavigator);
        ElementContentIterator emptyClassValueStatusIterator = default(ElementContentIterator);
        ElementContentIterator emptyClassValueRevisionIterator = default(ElementContentIterator);
        ElementContentIterator emptyClassValueIterator = default(ElementContentIterator);
        XPathNavigator firstClassValueParent = default(XPathNavigator);
        XPathNavigator firstClassValueGrandparent = default(XPathNavigator);
        ElementContentIterator firstClassValueStatusIterator = default(ElementContentIterator);
        ElementContentIterator firstClassValueRevisionIterator = default(ElementContentIterator);
        ElementContentIterator firstClassValueIterator = default(ElementContentIterator);
        XPathNavigator revisionParent = default(XPathNavigator);
        XPathNavigator revisionGrandparent = default(XPathNavigator);
        ElementContentIterator revisionStatusIterator = default(ElementContentIterator);
        ElementContentIterator revisionEntryIterator = default(ElementContentIterator);
        ElementContentIterator revisionIterator = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;
        int position = 0;
        for (outerIterator.Create(context, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1)); outerIterator.MoveNext();) {
            for (itemIterator.Create(outerIterator.Current, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1)); itemIterator.MoveNext();) {
                position++;
                XPathNavigator positionRtf = runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(position)), @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");
                aicIterator.Create(itemIterator.Current, runtime.GetAtomizedName(87), runtime.GetAtomizedName(1));
                XPathNavigator aicCodeRtf = runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(aicIterator.MoveNext() ? aicIterator.Current.Value : ""), @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");

                runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl", out output);
                bool hasAtcCode = false;
                for (atcCheckIterator.Create(itemIterator.Current, runtime.GetAtomizedName(106), runtime.GetAtomizedName(1)); atcCheckIterator.MoveNext();) {
                    if (!string.Equals(atcCheckIterator.Current.Value, "Z")) {
                        hasAtcCode = true;
                        break;
                    }
                }
                if (hasAtcCode) {
                    atcIterator.Create(itemIterator.Current, runtime.GetAtomizedName(106), runtime.GetAtomizedName(1));
                    output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(atcIterator.MoveNext() ? atcIterator.Current.Value : ""));
                }
                XPathNavigator atcCodeRtf = runtime.EndRtfConstruction(out output);

                string description = null;
                for (secondaryIterator.Create(itemIterator.Current, runtime.GetAtomizedName(87), runtime.GetAtomizedName(1)); secondaryIterator.MoveNext();) {
                    if (string.Equals(secondaryIterator.Current.Value, "983790294")) {
                        description = "ESECUZIONE TAMPONE RAPIDO RICONOSCIUTO UE PER COVID-19 A STUDENTI DI SCUOLE SECONDARIE DI I E II GRADO SU PRESCRIZIONE PLS O MMG (A CARICO SSN)";
                        break;
                    }
                }
                if (description == null) {
                    for (primaryAndSecondaryIterator.Create(itemIterator.Current, runtime.GetAtomizedName(87), runtime.GetAtomizedName(1)); primaryAndSecondaryIterator.MoveNext();) {
                        if (string.Equals(primaryAndSecondaryIterator.Current.Value, "984144384")) {
                            description = "TAMPONE RAPIDO UE*COVID19 STUDENTI PRIMARIE E SECOND I II SU PRESCRIZIONE PLS O MMG (A CARICO SSN)";
                            break;
                        }
                    }
                }
                if (description == null) {
                    for (primaryIterator.Create(itemIterator.Current, runtime.GetAtomizedName(87), runtime.GetAtomizedName(1)); primaryIterator.MoveNext();) {
                        if (string.Equals(primaryIterator.Current.Value, "983800602")) {
                            description = "ESECUZIONE TAMPONE RAPIDO RICONOSCIUTO UE PER COVID-19 A STUDENTI DI SCUOLE PRIMARIE SU PRESCRIZIONE PLS O MMG (A CARICO SSN)";
                            break;
                        }
                    }
                }
                if (description == null) {
                    nameIterator.Create(itemIterator.Current, runtime.GetAtomizedName(91), runtime.GetAtomizedName(1));
                    description = nameIterator.MoveNext() ? nameIterator.Current.Value : "";
                }
                XPathNavigator descriptionRtf = runtime.TextRtfConstruction(description, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");
                kindIterator.Create(itemIterator.Current, runtime.GetAtomizedName(107), runtime.GetAtomizedName(1));
                XPathNavigator kindRtf = runtime.TextRtfConstruction(kindIterator.MoveNext() ? kindIterator.Current.Value : "", @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");
                groupCodeIterator.Create(itemIterator.Current, runtime.GetAtomizedName(108), runtime.GetAtomizedName(1));
                XPathNavigator groupCodeRtf = runtime.TextRtfConstruction(groupCodeIterator.MoveNext() ? groupCodeIterator.Current.Value : "", @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");
                groupNameIterator.Create(itemIterator.Current, runtime.GetAtomizedName(109), runtime.GetAtomizedName(1));
                XPathNavigator groupNameRtf = runtime.TextRtfConstruction(groupNameIterator.MoveNext() ? groupNameIterator.Current.Value : "", @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");

                string classInitial = "4";
                bool hasClass = false;
                classParent = SyncToNavigator(classParent, itemIterator.Current);
                if (classParent.MoveToParent()) {
                    classGrandparent = SyncToNavigator(classGrandparent, classParent);
                    if (classGrandparent.MoveToParent()) {
                        for (classStatusIterator.Create(classGrandparent, runtime.GetAtomizedName(14), runtime.GetAtomizedName(1)); !hasClass && classStatusIterator.MoveNext();) {
                            for (classRevisionIterator.Create(classStatusIterator.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1)); classRevisionIterator.MoveNext();) {
                                classIterator.Create(classRevisionIterator.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
                                if (classIterator.MoveNext()) {
                                    hasClass = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (hasClass) {
                    bool hasEmptyClass = false;
                    emptyClassParent = SyncToNavigator(emptyClassParent, itemIterator.Current);
                    if (emptyClassParent.MoveToParent()) {
                        emptyClassGrandparent = SyncToNavigator(emptyClassGrandparent, emptyClassParent);
                        if (emptyClassGrandparent.MoveToParent()) {
                            for (emptyClassStatusIterator.Create(emptyClassGrandparent, runtime.GetAtomizedName(14), runtime.GetAtomizedName(1)); !hasEmptyClass && emptyClassStatusIterator.MoveNext();) {
                                for (emptyClassRevisionIterator.Create(emptyClassStatusIterator.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1)); !hasEmptyClass && emptyClassRevisionIterator.MoveNext();) {
                                    for (emptyClassIterator.Create(emptyClassRevisionIterator.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1)); emptyClassIterator.MoveNext();) {
                                        if (string.Equals(emptyClassIterator.Current.Value, "")) {
                                            hasEmptyClass = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (!hasEmptyClass) {
                        string firstClass = "";
                        bool firstClassFound = false;
                        firstClassParent = SyncToNavigator(firstClassParent, itemIterator.Current);
                        if (firstClassParent.MoveToParent()) {
                            firstClassGrandparent = SyncToNavigator(firstClassGrandparent, firstClassParent);
                            if (firstClassGrandparent.MoveToParent()) {
                                for (firstClassStatusIterator.Create(firstClassGrandparent, runtime.GetAtomizedName(14), runtime.GetAtomizedName(1)); !firstClassFound && firstClassStatusIterator.MoveNext();) {
                                    for (firstClassRevisionIterator.Create(firstClassStatusIterator.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1)); firstClassRevisionIterator.MoveNext();) {
                                        firstClassIterator.Create(firstClassRevisionIterator.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
                                        if (firstClassIterator.MoveNext()) {
                                            firstClass = firstClassIterator.Current.Value;
                                            firstClassFound = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        classInitial = XsltFunctions.Substring(firstClass, 1d, 1d);
                    }
                }
                XPathNavigator classInitialRtf = runtime.TextRtfConstruction(classInitial, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");

                lookupKeyNav = SyncToNavigator(lookupKeyNav, itemIterator.Current);
                XPathNavigator lookupKeyRtf = runtime.TextRtfConstruction(lookupKeyNav.MoveToAttribute(runtime.GetAtomizedName(92), runtime.GetAtomizedName(1)) ? lookupKeyNav.Value : "", @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");
                groupKeyNav = SyncToNavigator(groupKeyNav, itemIterator.Current);
                XPathNavigator groupKeyRtf = runtime.TextRtfConstruction(groupKeyNav.MoveToAttribute(runtime.GetAtomizedName(110), runtime.GetAtomizedName(1)) ? groupKeyNav.Value : "", @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");

                runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl", out output);
                diagnosisCodeParent = SyncToNavigator(diagnosisCodeParent, itemIterator.Current);
                if (diagnosisCodeParent.MoveToParent()) {
                    diagnosisCodeGrandparent = SyncToNavigator(diagnosisCodeGrandparent, diagnosisCodeParent);
                    if (diagnosisCodeGrandparent.MoveToParent()) {
                        for (diagnosisCodeListIterator.Create(diagnosisCodeGrandparent, runtime.GetAtomizedName(111), runtime.GetAtomizedName(1)); diagnosisCodeListIterator.MoveNext();) {
                            for (diagnosisCodeEntryIterator.Create(diagnosisCodeListIterator.Current, runtime.GetAtomizedName(112), runtime.GetAtomizedName(1)); diagnosisCodeEntryIterator.MoveNext();) {
                                diagnosisCodeKeyNav = SyncToNavigator(diagnosisCodeKeyNav, diagnosisCodeEntryIterator.Current);
                                if (diagnosisCodeKeyNav.MoveToAttribute(runtime.GetAtomizedName(110), runtime.GetAtomizedName(1)) && string.Equals(diagnosisCodeKeyNav.Value, groupKeyRtf.Value)) {
                                    diagnosisCodeIterator.Create(diagnosisCodeEntryIterator.Current, runtime.GetAtomizedName(113), runtime.GetAtomizedName(1));
                                    output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(diagnosisCodeIterator.MoveNext() ? diagnosisCodeIterator.Current.Value : ""));
                                }
                            }
                        }
                    }
                }
                XPathNavigator diagnosisCodeRtf = runtime.EndRtfConstruction(out output);

                runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl", out output);
                diagnosisDescriptionParent = SyncToNavigator(diagnosisDescriptionParent, itemIterator.Current);
                if (diagnosisDescriptionParent.MoveToParent()) {
                    diagnosisDescriptionGrandparent = SyncToNavigator(diagnosisDescriptionGrandparent, diagnosisDescriptionParent);
                    if (diagnosisDescriptionGrandparent.MoveToParent()) {
                        for (diagnosisDescriptionListIterator.Create(diagnosisDescriptionGrandparent, runtime.GetAtomizedName(111), runtime.GetAtomizedName(1)); diagnosisDescriptionListIterator.MoveNext();) {
                            for (diagnosisDescriptionEntryIterator.Create(diagnosisDescriptionListIterator.Current, runtime.GetAtomizedName(112), runtime.GetAtomizedName(1)); diagnosisDescriptionEntryIterator.MoveNext();) {
                                diagnosisDescriptionKeyNav = SyncToNavigator(diagnosisDescriptionKeyNav, diagnosisDescriptionEntryIterator.Current);
                                if (diagnosisDescriptionKeyNav.MoveToAttribute(runtime.GetAtomizedName(110), runtime.GetAtomizedName(1)) && string.Equals(diagnosisDescriptionKeyNav.Value, groupKeyRtf.Value)) {
                                    diagnosisDescriptionIterator.Create(diagnosisDescriptionEntryIterator.Current, runtime.GetAtomizedName(114), runtime.GetAtomizedName(1));
                                    output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(diagnosisDescriptionIterator.MoveNext() ? diagnosisDescriptionIterator.Current.Value : ""));
                                }
                            }
                        }
                    }
                }
                XPathNavigator diagnosisDescriptionRtf = runtime.EndRtfConstruction(out output);

                output.WriteStartElement("", "entry", "urn:hl7-org:v3");
                output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
                output.WriteStartElement("", "substanceAdministration", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("classCode");
                output.WriteStringUnchecked("SBADM");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("moodCode");
                output.WriteStringUnchecked("RQO");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "consumable", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "manufacturedProduct", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "manufacturedLabeledDrug", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
                if (aicCodeRtf.Value.Length > 0 && XsltFunctions.Contains(kindRtf.Value, "M")) {
                    output.WriteStartAttributeUnchecked("codeSystem");
                    output.WriteStringUnchecked("2.16.840.1.113883.2.9.6.1.5");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("codeSystemName");
                    output.WriteStringUnchecked("AIC");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("code");
                    output.WriteStringUnchecked(aicCodeRtf.Value);
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("displayName");
                    output.WriteStringUnchecked(descriptionRtf.Value);
                    output.WriteEndAttributeUnchecked();
                }
                if (aicCodeRtf.Value.Length == 0 || string.Equals(kindRtf.Value, "A")) {
                    output.WriteStartAttributeUnchecked("nullFlavor");
                    output.WriteStringUnchecked("NA");
                    output.WriteEndAttributeUnchecked();
                }
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "originalText", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("", "reference", "urn:hl7-org:v3");
                output.WriteStartAttributeUnchecked("value");
                output.WriteStringUnchecked(string.Concat("#PREST_", positionRtf.Value));
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("", "reference", "urn:hl7-org:v3");
                output.WriteEndElementUnchecked("", "originalText", "urn:hl7-org:v3");
                if (aicCodeRtf.Value.Length == 0 || string.Equals(kindRtf.Value, "A")) {
                    output.WriteStartElementUnchecked("", "translation", "urn:hl7-org:v3");
                    output.WriteStartAttributeUnchecked("code");
                    output.WriteStringUnchecked(groupCodeRtf.Value);
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("codeSystem");
                    output.WriteStringUnchecked("2.16.840.1.113883.2.9.6.1.51");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("codeSystemName");
                    output.WriteStringUnchecked("Tabella gruppo di equivalenza");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("displayName");
                    output.WriteStringUnchecked(groupNameRtf.Value);
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("", "translation", "urn:hl7-org:v3");
                }
                if (XsltFunctions.Contains(kindRtf.Value, "M")) {
                    if (groupCodeRtf.Value.Length > 0) {
                        brandIterator.Create(itemIterator.Current, runtime.GetAtomizedName(91), runtime.GetAtomizedName(1));
                        if (!XsltFunctions.Contains(brandIterator.MoveNext() ? brandIterator.Current.Value : "", "®") || !string.Equals(classInitialRtf.Value, "4")) {
                            output.WriteStartElementUnchecked("", "translation", "urn:hl7-org:v3");
                            output.WriteStartAttributeUnchecked("code");
                            output.WriteStringUnchecked(groupCodeRtf.Value);
                            output.WriteEndAttributeUnchecked();
                            output.WriteStartAttributeUnchecked("codeSystem");
                            output.WriteStringUnchecked("2.16.840.1.113883.2.9.6.1.51");
                            output.WriteEndAttributeUnchecked();
                            output.WriteStartAttributeUnchecked("codeSystemName");
                            output.WriteStringUnchecked("Tabella gruppo di equivalenza");
                            output.WriteEndAttributeUnchecked();
                            output.WriteStartAttributeUnchecked("displayName");
                            output.WriteStringUnchecked(groupNameRtf.Value);
                            output.WriteEndAttributeUnchecked();
                            output.StartElementContentUnchecked();
                            output.WriteEndElementUnchecked("", "translation", "urn:hl7-org:v3");
                        }
                    }
                    output.WriteStartElementUnchecked("", "translation", "urn:hl7-org:v3");
                    output.WriteStartAttributeUnchecked("codeSystem");
                    output.WriteStringUnchecked("2.16.840.1.113883.2.9.6.1.12");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("codeSystemName");
                    output.WriteStringUnchecked("ATC");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("codeSystemVersion");
                    output.WriteStringUnchecked("2007");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("code");
                    output.WriteStringUnchecked(atcCodeRtf.Value);
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("", "translation", "urn:hl7-org:v3");
                }
                output.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
                output.WriteStartElementUnchecked("", "name", "urn:hl7-org:v3");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(descriptionRtf.Value);
                output.WriteEndElementUnchecked("", "name", "urn:hl7-org:v3");
                output.WriteEndElementUnchecked("", "manufacturedLabeledDrug", "urn:hl7-org:v3");
                output.WriteEndElementUnchecked("", "manufacturedProduct", "urn:hl7-org:v3");
                output.WriteEndElementUnchecked("", "consumable", "urn:hl7-org:v3");

                XPathNavigator item = itemIterator.Current;
                XPathNavigator diagnosisDescriptionOrDefaultRtf = runtime.TextRtfConstruction(diagnosisDescriptionRtf.Value.Length > 0 ? diagnosisDescriptionRtf.Value : "Cause sconosciute", @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");
                XPathNavigator diagnosisCodeOrDefaultRtf = runtime.TextRtfConstruction(diagnosisCodeRtf.Value.Length > 0 ? diagnosisCodeRtf.Value : "799.9", @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");
                firstDetailIterator.Create(itemIterator.Current, runtime.GetAtomizedName(115), runtime.GetAtomizedName(1));
                XPathNavigator firstDetailRtf = runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(firstDetailIterator.MoveNext() ? firstDetailIterator.Current.Value : ""), @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");
                secondDetailIterator.Create(itemIterator.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                XPathNavigator secondDetailRtf = runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(secondDetailIterator.MoveNext() ? secondDetailIterator.Current.Value : ""), @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");

                string lookupValue = "";
                bool lookupFound = false;
                lookupParent = SyncToNavigator(lookupParent, itemIterator.Current);
                if (lookupParent.MoveToParent()) {
                    lookupGrandparent = SyncToNavigator(lookupGrandparent, lookupParent);
                    if (lookupGrandparent.MoveToParent()) {
                        for (lookupStatusIterator.Create(lookupGrandparent, runtime.GetAtomizedName(14), runtime.GetAtomizedName(1)); !lookupFound && lookupStatusIterator.MoveNext();) {
                            for (lookupRevisionIterator.Create(lookupStatusIterator.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1)); !lookupFound && lookupRevisionIterator.MoveNext();) {
                                for (lookupGroupIterator.Create(lookupRevisionIterator.Current, runtime.GetAtomizedName(93), runtime.GetAtomizedName(1)); !lookupFound && lookupGroupIterator.MoveNext();) {
                                    for (lookupEntryIterator.Create(lookupGroupIterator.Current, runtime.GetAtomizedName(94), runtime.GetAtomizedName(1)); lookupEntryIterator.MoveNext();) {
                                        lookupEntryKeyNav = SyncToNavigator(lookupEntryKeyNav, lookupEntryIterator.Current);
                                        if (lookupEntryKeyNav.MoveToAttribute(runtime.GetAtomizedName(92), runtime.GetAtomizedName(1)) && string.Equals(lookupEntryKeyNav.Value, lookupKeyRtf.Value)) {
                                            lookupValueIterator.Create(lookupEntryIterator.Current, runtime.GetAtomizedName(95), runtime.GetAtomizedName(1));
                                            if (lookupValueIterator.MoveNext()) {
                                                lookupValue = lookupValueIterator.Current.Value;
                                                lookupFound = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                XPathNavigator lookupValueRtf = runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(lookupValue), @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");

                string classValue = "4";
                bool hasClassValue = false;
                classValueParent = SyncToNavigator(classValueParent, itemIterator.Current);
                if (classValueParent.MoveToParent()) {
                    classValueGrandparent = SyncToNavigator(classValueGrandparent, classValueParent);
                    if (classValueGrandparent.MoveToParent()) {
                        for (classValueStatusIterator.Create(classValueGrandparent, runtime.GetAtomizedName(14), runtime.GetAtomizedName(1)); !hasClassValue && classValueStatusIterator.MoveNext();) {
                            for (classValueRevisionIterator.Create(classValueStatusIterator.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1)); classValueRevisionIterator.MoveNext();) {
                                classValueIterator.Create(classValueRevisionIterator.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
                                if (classValueIterator.MoveNext()) {
                                    hasClassValue = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (hasClassValue) {
                    bool hasEmptyClassValue = false;
                    emptyClassValueParent = SyncToNavigator(emptyClassValueParent, itemIterator.Current);
                    if (emptyClassValueParent.MoveToParent()) {
                        emptyClassValueGrandparent = SyncToNavigator(emptyClassValueGrandparent, emptyClassValueParent);
                        if (emptyClassValueGrandparent.MoveToParent()) {
                            for (emptyClassValueStatusIterator.Create(emptyClassValueGrandparent, runtime.GetAtomizedName(14), runtime.GetAtomizedName(1)); !hasEmptyClassValue && emptyClassValueStatusIterator.MoveNext();) {
                                for (emptyClassValueRevisionIterator.Create(emptyClassValueStatusIterator.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1)); !hasEmptyClassValue && emptyClassValueRevisionIterator.MoveNext();) {
                                    for (emptyClassValueIterator.Create(emptyClassValueRevisionIterator.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1)); emptyClassValueIterator.MoveNext();) {
                                        if (string.Equals(emptyClassValueIterator.Current.Value, "")) {
                                            hasEmptyClassValue = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (!hasEmptyClassValue) {
                        classValue = "";
                        bool firstClassValueFound = false;
                        firstClassValueParent = SyncToNavigator(firstClassValueParent, itemIterator.Current);
                        if (firstClassValueParent.MoveToParent()) {
                            firstClassValueGrandparent = SyncToNavigator(firstClassValueGrandparent, firstClassValueParent);
                            if (firstClassValueGrandparent.MoveToParent()) {
                                for (firstClassValueStatusIterator.Create(firstClassValueGrandparent, runtime.GetAtomizedName(14), runtime.GetAtomizedName(1)); !firstClassValueFound && firstClassValueStatusIterator.MoveNext();) {
                                    for (firstClassValueRevisionIterator.Create(firstClassValueStatusIterator.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1)); firstClassValueRevisionIterator.MoveNext();) {
                                        firstClassValueIterator.Create(firstClassValueRevisionIterator.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
                                        if (firstClassValueIterator.MoveNext()) {
                                            classValue = firstClassValueIterator.Current.Value;
                                            firstClassValueFound = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                XPathNavigator classValueRtf = runtime.TextRtfConstruction(classValue, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");

                string revisionValue = "";
                bool revisionFound = false;
                revisionParent = SyncToNavigator(revisionParent, itemIterator.Current);
                if (revisionParent.MoveToParent()) {
                    revisionGrandparent = SyncToNavigator(revisionGrandparent, revisionParent);
                    if (revisionGrandparent.MoveToParent()) {
                        for (revisionStatusIterator.Create(revisionGrandparent, runtime.GetAtomizedName(14), runtime.GetAtomizedName(1)); !revisionFound && revisionStatusIterator.MoveNext();) {
                            for (revisionEntryIterator.Create(revisionStatusIterator.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1)); revisionEntryIterator.MoveNext();) {
                                revisionIterator.Create(revisionEntryIterator.Current, runtime.GetAtomizedName(28), runtime.GetAtomizedName(1));
                                if (revisionIterator.MoveNext()) {
                                    revisionValue = revisionIterator.Current.Value;
                                    revisionFound = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                XPathNavigator revisionValueRtf = runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(revisionValue), @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");

                bh(runtime, item, diagnosisDescriptionOrDefaultRtf, diagnosisDescriptionRtf, diagnosisCodeOrDefaultRtf, diagnosisCodeRtf, groupKeyRtf, firstDetailRtf, secondDetailRtf, lookupValueRtf, lookupKeyRtf, classValueRtf, classInitialRtf, groupNameRtf, groupCodeRtf, kindRtf, descriptionRtf, revisionValueRtf, atcCodeRtf, aicCodeRtf, positionRtf, id_univoco_del_documento, id_univoco_delle_revisioni, OID_HL7_IT_generatore_identificativo_impegnativa, descrizione_generatore_identificativo_impegnativa, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, tipo_di_prescrizione, contatore_prestazioni_non_di_tipo_accesso_successivo, tipologia_della_prescrizione_codice_qualifier_1, tipologia_della_prescrizione_descrizione_qualifier_1, tipologia_della_prescrizione_codice_qualifier_2, tipologia_della_prescrizione_descrizione_qualifier_2, tipo_ricetta, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, motivo, sintesi, diagnosi, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, effective_time, codice_mw_esenzione, nome_esenzione, codice_nazionale_esenzione, descrizione_nazionale_esenzione, codice_regionale_esenzione, descrizione_regionale_esenzione, quesito_diagnostico, marca_non_esente, riquadro_numero_esenzione, medico_firmatario_codice_regionale_mmg, medico_firmatario_codice_fiscale, medico_firmatario_cognome, medico_firmatario_nome, medico_firmatario_titolo, medico_firmatario_tipo_contratto, medico_firmatario_asl_di_convenzione, medico_firmatario_codice_struttura, medico_firmatario_descrizione_struttura, medico_titolare_codice_regionale_mmg, medico_titolare_codice_fiscale, medico_titolare_cognome, medico_titolare_nome, medico_titolare_titolo, medico_titolare_tipo_contratto, medico_titolare_asl_di_convenzione, medico_titolare_codice_struttura, medico_titolare_descrizione_struttura, medico_intestatario_codice_regionale_mmg, medico_intestatario_codice_fiscale, medico_intestatario_cognome, medico_intestatario_nome, medico_intestatario_titolo, medico_intestatario_tipo_contratto, medico_intestatario_asl_di_convenzione, medico_intestatario_codice_struttura, medico_intestatario_descrizione_struttura, assistito_codice_fiscale, assistito_codice_sanitario, assistito_cognome, assistito_nome, assistito_sesso, assistito_nascita_data, assistito_nascita_comune, assistito_nascita_sigla_provincia, assistito_domicilio_via_piazza, assistito_domicilio_numero_civico, assistito_domicilio_comune, assistito_domicilio_cap, assistito_residenza_via_piazza, assistito_residenza_numero_civico, assistito_residenza_comune, assistito_residenza_cap, assistito_asl_appartenenza_codice_asl, assistito_asl_appartenenza_codice_regione, assistito_asl_appartenenza_sigla_provincia);
                output.WriteEndElement();
                output.WriteEndElement();
            }
        }
    }
}
