/*
 * Turns item elements found under a context node into HL7-style supply entries and passes a large
 * set of document-level values between helper routines. af takes its navigator arguments and hands
 * them on to bc. ag visits every item under the context node and writes one entry element per item
 * to the runtime's shared XmlQueryOutput. Each entry holds a supply request with a quantity, a
 * product code, a description, a numbered text reference and an optional diagnosis observation.
 * The quantity comes from a search of the item's grandparent for a node whose key attribute
 * matches the item's. The description is rendered by j into a temporary tree and then copied into
 * an attribute, so the order of start and end calls on the writer must stay balanced.
 */
#pragma warning disable 1591

using System;
using System.IO;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA
{
    
    /// <summary>
    /// Forwards every argument to bc without changing any of them. Every parameter has the type
    /// XPathNavigator, so the compiler cannot catch a swapped or shifted argument; when a value is
    /// added or removed, both this signature and the call below must be edited by position.
    /// </summary>
    private static void af(
                XmlQueryRuntime runtime, 
                XPathNavigator contextNode, 
                XPathNavigator nota_cuf_1, 
                XPathNavigator codesystem_esenzione, 
                XPathNavigator codice_esenzione, 
                XPathNavigator codice_nazionale_esenzione, 
                XPathNavigator codice_regionale_esenzione, 
                XPathNavigator otto_per_regione, 
                XPathNavigator descrizione_mw_esenzione, 
                XPathNavigator codice_mw_esenzione, 
                XPathNavigator riquadro_numero_esenzione, 
                XPathNavigator barcode, 
                XPathNavigator assistito_regione, 
                XPathNavigator piano_AIFA, 
                XPathNavigator is_trasporto, 
                XPathNavigator tipo_di_prescrizione, 
                XPathNavigator CodDiagnosi, 
                XPathNavigator DescrizioneDiagnosi, 
                XPathNavigator oscurata, 
                XPathNavigator motivo, 
                XPathNavigator motivo_senza_posologia, 
                XPathNavigator posologia_concatenata, 
                XPathNavigator sintesi, 
                XPathNavigator tipo_impegnativa, 
                XPathNavigator titolare_codice_fiscale, 
                XPathNavigator code_specializzazione_displayname, 
                XPathNavigator code_specializzazione, 
                XPathNavigator referring_doctor_contratto, 
                XPathNavigator medico_codice_fiscale, 
                XPathNavigator medico_codice_regionale_mmg, 
                XPathNavigator offset_rispetto_ora_di_greenwich, 
                XPathNavigator ora_compilazione, 
                XPathNavigator data_compilazione, 
                XPathNavigator confidentiality_code, 
                XPathNavigator urgenza_della_prestazione_translation_descrizione, 
                XPathNavigator urgenza_della_prestazione_translation_codice, 
                XPathNavigator urgenza_della_prestazione_descrizione, 
                XPathNavigator urgenza_della_prestazione_codice, 
                XPathNavigator tipologia_della_ricetta_amb_dom, 
                XPathNavigator tipologia_della_ricetta_descrizione, 
                XPathNavigator tipologia_della_ricetta_codice, 
                XPathNavigator tipologia_della_prescrizione_descrizione, 
                XPathNavigator tipologia_della_prescrizione_codice, 
                XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, 
                XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, 
                XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, 
                XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, 
                XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, 
                XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, 
                XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, 
                XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, 
                XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, 
                XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, 
                XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, 
                XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, 
                XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, 
                XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, 
                XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, 
                XPathNavigator OID_HL7_IT_codice_regionale_mmg, 
                XPathNavigator OID_HL7_IT_codice_fiscale, 
                XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, 
                XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, 
                XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, 
                XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, 
                XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, 
                XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, 
                XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, 
                XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, 
                XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, 
                XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, 
                XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, 
                XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, 
                XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, 
                XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, 
                XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, 
                XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, 
                XPathNavigator catalogo_accertamenti_versione, 
                XPathNavigator catalogo_accertamenti_nome, 
                XPathNavigator descrizione_generatore_identificativo_impegnativa, 
                XPathNavigator id_univoco_delle_revisioni, 
                XPathNavigator id_univoco_del_documento, 
                XPathNavigator nome_regione, 
                XPathNavigator codice_asl_di_convenzione, 
                XPathNavigator codice_regione_di_convenzione, 
                XPathNavigator assistito_provincia, 
                XPathNavigator assistito_asl)
        {
        XmlQueryOutput output = runtime.Output;
        
        // The arguments are passed in a different order from the one they arrive in. nota_cuf_1
        // stays first, and the rest are reversed, running from assistito_asl back to
        // codesystem_esenzione. For example, the second argument here is assistito_asl, which is
        // af's last parameter.
        bc(runtime, contextNode, nota_cuf_1, assistito_asl, assistito_provincia, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, posologia_concatenata, motivo_senza_posologia, motivo, oscurata, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione, is_trasporto, piano_AIFA, assistito_regione, barcode, riquadro_numero_esenzione, codice_mw_esenzione, descrizione_mw_esenzione, otto_per_regione, codice_regionale_esenzione, codice_nazionale_esenzione, codice_esenzione, codesystem_esenzione);
        }
    
    /// <summary>
    /// For each item found two levels below contextNode, writes one complete entry element. Across
    /// all those parameters, the body reads only the local catalogue code-system identifier and
    /// version, DescrizioneDiagnosi and CodDiagnosi. Items are numbered in visiting order, and that
    /// number feeds the text reference inside each entry.
    /// </summary>
    private static void ag(
                XmlQueryRuntime runtime, 
                XPathNavigator contextNode, 
                XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, 
                XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, 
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
                XPathNavigator piano_AIFA, 
                XPathNavigator assistito_regione, 
                XPathNavigator barcode, 
                XPathNavigator riquadro_numero_esenzione, 
                XPathNavigator codice_mw_esenzione, 
                XPathNavigator descrizione_mw_esenzione, 
                XPathNavigator otto_per_regione, 
                XPathNavigator codice_regionale_esenzione, 
                XPathNavigator codice_nazionale_esenzione, 
                XPathNavigator codice_esenzione, 
                XPathNavigator codesystem_esenzione)
        {
        // The element iterators are structs, so they start as default values and are set up again
        // by Create each time their loop is entered. They need no allocation per item.
        ElementContentIterator groupIterator = default(ElementContentIterator);
        ElementContentIterator prestazioneIterator = default(ElementContentIterator);
        ElementContentIterator codeIterator = default(ElementContentIterator);
        // These navigators start as null. The first SyncToNavigator call gives each one its own
        // position, separate from the iterator it was synced from. Moving them up the tree or onto
        // an attribute therefore never moves the iterator's current node.
        XPathNavigator parentNode = null;
        XPathNavigator grandParentNode = null;
        ElementContentIterator level1Iterator = default(ElementContentIterator);
        ElementContentIterator level2Iterator = default(ElementContentIterator);
        ElementContentIterator level3Iterator = default(ElementContentIterator);
        ElementContentIterator level4Iterator = default(ElementContentIterator);
        XPathNavigator candidateNode = null;
        XPathNavigator keyNode = null;
        ElementContentIterator quantityIterator = default(ElementContentIterator);
        XmlQueryNodeSequence descriptionNodes = null;
        ElementContentIterator descriptionIterator = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;
        // The counter is not reset between groups, so numbering runs on across all of them. For
        // example, a first group with 2 items and a second with 3 items gives the references
        // prest_1 to prest_5.
        int prestazioneIndex = 0;
        // The outer loop visits the child elements of contextNode that match atomized-name entries
        // 21 and 1. Each one is a group whose own matching children become entries.
        groupIterator.Create(contextNode, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
        while (groupIterator.MoveNext())
            {
            // Each child matching atomized name 22 under the current group is one item and
            // produces exactly one entry.
            prestazioneIterator.Create(groupIterator.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
            while (prestazioneIterator.MoveNext())
                {
                // The counter goes up before it is used, so the first item gets 1, not 0.
                prestazioneIndex++;
                codeIterator.Create(prestazioneIterator.Current, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
                // Only the first matching child is read as the item code. When there is no such
                // child, the code is the empty string, and later that empty string makes the
                // output fall back to NC.
                XPathNavigator codeValue = runtime.TextRtfConstruction(!codeIterator.MoveNext() ? "" : codeIterator.Current.Value, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                parentNode = XmlQueryRuntime.SyncToNavigator(parentNode, prestazioneIterator.Current);
                // str stays empty unless the lookup below finds a quantity. An empty value later
                // makes the quantity attribute default to 1.
                string str = "";
                // The lookup runs on the item's grandparent. If the item has no parent or no
                // grandparent, the search is skipped and the quantity stays empty.
                if (parentNode.MoveToParent())
                    {
                    grandParentNode = XmlQueryRuntime.SyncToNavigator(grandParentNode, parentNode);
                    if (grandParentNode.MoveToParent())
                        {
                        bool found = false;
                        // The search goes down four fixed levels of child elements under the
                        // grandparent. The shared found flag stops every loop at once, so the
                        // first match in document order wins.
                        level1Iterator.Create(grandParentNode, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                        while (!found && level1Iterator.MoveNext())
                            {
                            level2Iterator.Create(level1Iterator.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                            while (!found && level2Iterator.MoveNext())
                                {
                                level3Iterator.Create(level2Iterator.Current, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
                                while (!found && level3Iterator.MoveNext())
                                    {
                                    level4Iterator.Create(level3Iterator.Current, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
                                    while (!found && level4Iterator.MoveNext())
                                        {
                                        candidateNode = XmlQueryRuntime.SyncToNavigator(candidateNode, level4Iterator.Current);
                                        // A node at the fourth level is a candidate only if it has
                                        // the key attribute. Nodes without that attribute are
                                        // skipped, and the search moves on.
                                        if (candidateNode.MoveToAttribute(runtime.GetAtomizedName(85), runtime.GetAtomizedName(1)))
                                            {
                                            string candidateKey = candidateNode.Value;
                                            // The item's own key attribute is read again for each
                                            // candidate. If the item has no such attribute, its
                                            // key counts as the empty string. A candidate whose
                                            // attribute is present but empty would then match it.
                                            keyNode = XmlQueryRuntime.SyncToNavigator(keyNode, prestazioneIterator.Current);
                                            if (string.Equals(candidateKey, runtime.TextRtfConstruction(!keyNode.MoveToAttribute(runtime.GetAtomizedName(85), runtime.GetAtomizedName(1)) ? "" : keyNode.Value, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value))
                                                {
                                                // A matching key alone is not enough: the candidate
                                                // also needs a quantity child. If the first matching
                                                // candidate has no quantity child and a later one
                                                // has the value 2, the search goes on and the result
                                                // is 2.
                                                quantityIterator.Create(level4Iterator.Current, runtime.GetAtomizedName(86), runtime.GetAtomizedName(1));
                                                if (quantityIterator.MoveNext())
                                                    found = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        // Once found is set, every loop stops without advancing further.
                        // quantityIterator is therefore still on the quantity child of the winning
                        // candidate, and its value is taken as it stands.
                        if (found)
                            str = quantityIterator.Current.Value;
                        }
                    }
                XPathNavigator quantityValue = runtime.TextRtfConstruction(str, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
                // Each entry starts its own p-prefixed element and redeclares the default
                // namespace and the xsi prefix. This keeps every entry self-contained wherever it
                // lands in the output.
                output.WriteStartElement("p", "entry", "urn:hl7-org:v3epre");
                output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
                output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                output.StartElementContentUnchecked();
                // The supply element carries the fixed class and mood codes written just below.
                // Its attributes must be written before any child content starts.
                output.WriteStartElementUnchecked("p", "supply", "urn:hl7-org:v3epre");
                output.WriteStartAttributeUnchecked("classCode");
                output.WriteStringUnchecked("SPLY");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("moodCode");
                output.WriteStringUnchecked("RQO");
                output.WriteEndAttributeUnchecked();
                output.WriteStartElement("p", "quantity", "urn:hl7-org:v3epre");
                // A missing quantity is written as 1. For example, an item with no matching
                // candidate in its grandparent gets value="1", while a found value of 3 is copied
                // as is.
                if (string.Equals(quantityValue.Value, ""))
                    {
                    output.WriteStartAttributeUnchecked("value");
                    output.WriteStringUnchecked("1");
                    output.WriteEndAttributeUnchecked();
                    }
                else
                    {
                    output.WriteStartAttributeUnchecked("value");
                    output.WriteStringUnchecked(quantityValue.Value);
                    output.WriteEndAttributeUnchecked();
                    }

                // This closes the quantity element opened above. Because that element has only
                // attributes, it needs no separate call to start its content.
                output.WriteEndElement();
                output.WriteStartElementUnchecked("p", "product", "urn:hl7-org:v3epre");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("p", "manufacturedProduct", "urn:hl7-org:v3epre");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("p", "manufacturedMaterial", "urn:hl7-org:v3epre");
                output.WriteStartElement("p", "code", "urn:hl7-org:v3epre");
                // An item with no code child gets the code NC; otherwise its own code text is
                // written unchanged.
                if (string.Equals(codeValue.Value, ""))
                    {
                    output.WriteStartAttributeUnchecked("code");
                    output.WriteStringUnchecked("NC");
                    output.WriteEndAttributeUnchecked();
                    }
                else
                    {
                    output.WriteStartAttributeUnchecked("code");
                    output.WriteStringUnchecked(codeValue.Value);
                    output.WriteEndAttributeUnchecked();
                    }

                // The displayName value cannot be written straight away, because j writes nodes
                // rather than returning a string. attributeOutput keeps a reference to the real
                // writer while output is pointed at a temporary tree.
                output.WriteStartAttributeUnchecked("displayName");
                XmlQueryOutput attributeOutput = output;
                runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
                // One node sequence object is reused for all items, and CreateOrReuse empties it
                // here. Without that reset, each item's description would also pick up the
                // previous items' nodes.
                descriptionNodes = XmlQueryNodeSequence.CreateOrReuse(descriptionNodes);
                XmlQueryNodeSequence descriptionSequence = descriptionNodes;
                // Every matching description child of the item is cloned into the sequence in
                // document order. When there is none, j receives an empty sequence.
                descriptionIterator.Create(prestazioneIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (descriptionIterator.MoveNext())
                    {
                    descriptionSequence.AddClone(descriptionIterator.Current);
                    descriptionSequence = descriptionNodes;
                    }

                // j writes its rendering of the description nodes into the temporary tree started
                // above, not into the document.
                j(runtime, descriptionNodes);
                // EndRtfConstruction runs as the argument is evaluated, before the write. It sets
                // output back to the real writer and returns the temporary tree, whose string
                // value becomes the displayName text. The lines that follow therefore write to the
                // real writer again.
                attributeOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
                output.WriteEndAttributeUnchecked();
                // The code-system identifier and version come from the parameters, while the
                // code-system name is a fixed literal. All three are written as attributes of the
                // same code element, before its content starts.
                output.WriteStartAttributeUnchecked("codeSystem");
                output.WriteStringUnchecked(OID_HL7_IT_codeSystem_catalogo_locale_prestazioni.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemName");
                output.WriteStringUnchecked("Dizionario regionale delle prestazioni sanitarie");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemVersion");
                output.WriteStringUnchecked(codeSystemVersion_catalogo_locale_prestazioni.Value);
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
                output.WriteStartAttributeUnchecked("value");
                // The item number goes through double-to-string conversion before it is joined to
                // the prefix. A whole number such as 4 comes out as 4, giving prest_4, which links
                // this entry to the matching numbered text elsewhere.
                output.WriteStringUnchecked(runtime.TextRtfConstruction(string.Concat("prest_", runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(prestazioneIndex)), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value);
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
                output.WriteEndElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
                // This closes the code element, which was opened with the checked
                // WriteStartElement call. The next three calls then close the nested product
                // elements from the inside out.
                output.WriteEndElement();
                output.WriteEndElementUnchecked("p", "manufacturedMaterial", "urn:hl7-org:v3epre");
                output.WriteEndElementUnchecked("p", "manufacturedProduct", "urn:hl7-org:v3epre");
                output.WriteEndElementUnchecked("p", "product", "urn:hl7-org:v3epre");
                // The diagnosis is written only when its description is non-empty. CodDiagnosi is
                // not checked, so a description without a code still produces an observation with
                // an empty code attribute.
                if (!string.Equals(DescrizioneDiagnosi.Value, ""))
                    {
                    output.WriteStartElementUnchecked("p", "entryRelationship", "urn:hl7-org:v3epre");
                    output.WriteStartAttributeUnchecked("typeCode");
                    output.WriteStringUnchecked("RSON");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteStartElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
                    output.WriteStartAttributeUnchecked("classCode");
                    output.WriteStringUnchecked("OBS");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("moodCode");
                    output.WriteStringUnchecked("EVN");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                    output.WriteStartAttributeUnchecked("codeSystem");
                    // The code-system identifier and the name ICD-9CM are fixed literals written
                    // as a pair. Only the code and the displayName vary from entry to entry.
                    output.WriteStringUnchecked("2.16.840.1.113883.6.103");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("codeSystemName");
                    output.WriteStringUnchecked("ICD-9CM");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("code");
                    output.WriteStringUnchecked(CodDiagnosi.Value);
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("displayName");
                    output.WriteStringUnchecked(DescrizioneDiagnosi.Value);
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                    output.WriteEndElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
                    output.WriteEndElementUnchecked("p", "entryRelationship", "urn:hl7-org:v3epre");
                    }

                // Closing supply and then entry finishes one item's output. The next pass of the
                // loop starts a fresh entry for the next item.
                output.WriteEndElementUnchecked("p", "supply", "urn:hl7-org:v3epre");
                output.WriteEndElement();
                }
            }
        }
}

#pragma warning restore 1591
