    
    
    public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {
        /// <summary>
        /// Writes one entryRelationship element with an act inside it. The act holds a participant
        /// whose participantRole gets an optional realmCode, an always-present code, and whatever
        /// am writes; al then adds more content to the act. Only runtime and cda_circolareb are
        /// read here. Every other navigator is passed on unchanged to am and al, in the reverse of
        /// the order in which ak receives them. Arguments bind by position, so adding or removing a
        /// parameter means editing both calls in the same reversed order.
        /// </summary>
        private static void ak(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator cda_circolareb, global::System.Xml.XPath.XPathNavigator codesystem_esenzione, global::System.Xml.XPath.XPathNavigator codice_esenzione, global::System.Xml.XPath.XPathNavigator codice_nazionale_esenzione, global::System.Xml.XPath.XPathNavigator codice_regionale_esenzione, global::System.Xml.XPath.XPathNavigator otto_per_regione, global::System.Xml.XPath.XPathNavigator descrizione_mw_esenzione, global::System.Xml.XPath.XPathNavigator codice_mw_esenzione, global::System.Xml.XPath.XPathNavigator riquadro_numero_esenzione, global::System.Xml.XPath.XPathNavigator barcode, global::System.Xml.XPath.XPathNavigator assistito_regione, global::System.Xml.XPath.XPathNavigator piano_AIFA, global::System.Xml.XPath.XPathNavigator is_trasporto, global::System.Xml.XPath.XPathNavigator tipo_di_prescrizione, global::System.Xml.XPath.XPathNavigator CodDiagnosi, global::System.Xml.XPath.XPathNavigator DescrizioneDiagnosi, global::System.Xml.XPath.XPathNavigator oscurata, global::System.Xml.XPath.XPathNavigator motivo, global::System.Xml.XPath.XPathNavigator motivo_senza_posologia, global::System.Xml.XPath.XPathNavigator posologia_concatenata, global::System.Xml.XPath.XPathNavigator sintesi, global::System.Xml.XPath.XPathNavigator tipo_impegnativa, global::System.Xml.XPath.XPathNavigator titolare_codice_fiscale, global::System.Xml.XPath.XPathNavigator code_specializzazione_displayname, global::System.Xml.XPath.XPathNavigator code_specializzazione, global::System.Xml.XPath.XPathNavigator referring_doctor_contratto, global::System.Xml.XPath.XPathNavigator medico_codice_fiscale, global::System.Xml.XPath.XPathNavigator medico_codice_regionale_mmg, global::System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich, global::System.Xml.XPath.XPathNavigator ora_compilazione, global::System.Xml.XPath.XPathNavigator data_compilazione, global::System.Xml.XPath.XPathNavigator confidentiality_code, global::System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione, global::System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice, global::System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione, global::System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_amb_dom, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice, global::System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione, global::System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, global::System.Xml.XPath.XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, global::System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, global::System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, global::System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, global::System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, global::System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_regionale_mmg, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_fiscale, global::System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, global::System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, global::System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, global::System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, global::System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, global::System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, global::System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, global::System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, global::System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, global::System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, global::System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, global::System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, global::System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, global::System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, global::System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, global::System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, global::System.Xml.XPath.XPathNavigator catalogo_accertamenti_versione, global::System.Xml.XPath.XPathNavigator catalogo_accertamenti_nome, global::System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa, global::System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni, global::System.Xml.XPath.XPathNavigator id_univoco_del_documento, global::System.Xml.XPath.XPathNavigator nome_regione, global::System.Xml.XPath.XPathNavigator codice_asl_di_convenzione, global::System.Xml.XPath.XPathNavigator codice_regione_di_convenzione, global::System.Xml.XPath.XPathNavigator assistito_provincia, global::System.Xml.XPath.XPathNavigator assistito_asl, global::System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, global::System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, global::System.Xml.XPath.XPathNavigator classCode, global::System.Xml.XPath.XPathNavigator n_prescrizione_2, global::System.Xml.XPath.XPathNavigator id_item_prescrizione_2, global::System.Xml.XPath.XPathNavigator codice_locale_prestazione, global::System.Xml.XPath.XPathNavigator io_id_problema, global::System.Xml.XPath.XPathNavigator codice_icd9_cm_problema_mw, global::System.Xml.XPath.XPathNavigator codice_icd9_cm, global::System.Xml.XPath.XPathNavigator AndataRitornoMW, global::System.Xml.XPath.XPathNavigator AndataRitornoCodice, global::System.Xml.XPath.XPathNavigator AndataRitornoDescrizione) {
            // Every write below goes to this one writer, so the order of the start and end calls
            // sets the nesting of the output. Each start call is matched by exactly one end call
            // before the method returns.
            global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            // The element is written under the prefix p in the urn:hl7-org:v3epre namespace. The
            // default and xsi namespace declarations that follow are placed on this outermost
            // element, so the elements written beneath it, including those from am and al, can use
            // them.
            output.WriteStartElement("p", "entryRelationship", "urn:hl7-org:v3epre");
            output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // typeCode SUBJ and inversionInd true are fixed literals, so every entryRelationship
            // this method writes has the same two attributes.
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("SUBJ");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("inversionInd");
            output.WriteStringUnchecked("true");
            output.WriteEndAttributeUnchecked();
            // The act is opened with the checked writer call and then given its attributes.
            // StartElementContentUnchecked closes the act's start tag, so no further attributes
            // can be added to the act after that point.
            output.WriteStartElement("p", "act", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("moodCode");
            output.WriteStringUnchecked("EVN");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("ACT");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // The participant start uses the unchecked call and its end uses the unchecked call as
            // well. Both pass the same prefix, local name and namespace, and these must stay
            // identical for the element to close correctly.
            output.WriteStartElementUnchecked("p", "participant", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("ORG");
            output.WriteEndAttributeUnchecked();
            // participantRole gets no attributes. Its content is the optional realmCode, then
            // code, then whatever am writes, and it is closed only after am returns.
            output.WriteStartElement("p", "participantRole", "urn:hl7-org:v3epre");
            // This lookup only tests whether a value exists. The same lookup is made again below
            // to get the text that is written, and both walk the same navigator with the same
            // index, so they return the same string.
            string string0 = FirstParticipantRoleValue(runtime, cda_circolareb, 99);
            // realmCode is written only when the lookup finds a non-empty value. A missing element
            // and an element with empty text both return "", and in either case realmCode is left
            // out entirely, along with its displayName.
            if ((string0.Length > 0)) {
                // The content start has to come before the first child element, because
                // participantRole's start tag is still open at this point.
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("p", "realmCode", "urn:hl7-org:v3epre");
                output.WriteStartAttributeUnchecked("code");
                string string1 = FirstParticipantRoleValue(runtime, cda_circolareb, 99);
                output.WriteStringUnchecked(string1);
                output.WriteEndAttributeUnchecked();
                // codeSystem is a fixed literal and is not taken from the input. Only code and
                // displayName come from the document.
                output.WriteStartAttributeUnchecked("codeSystem");
                output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.90.4.99.11");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("displayName");
                // displayName uses a different leaf name from code, and it is read without its own
                // emptiness check. For example, if the lookup with index 99 gives "X" and the one
                // with index 100 finds nothing, the output is code="X" and displayName="".
                string string2 = FirstParticipantRoleValue(runtime, cda_circolareb, 100);
                output.WriteStringUnchecked(string2);
                output.WriteEndAttributeUnchecked();
                // realmCode has only attributes. Starting its content and closing it straight away
                // gives an empty element.
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("p", "realmCode", "urn:hl7-org:v3epre");
            }
            // Unlike realmCode, the code element is always written. When either lookup below finds
            // nothing, the matching attribute is still written, holding an empty string, because
            // code has no guard.
            output.WriteStartElement("p", "code", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("code");
            string string3 = FirstParticipantRoleValue(runtime, cda_circolareb, 101);
            output.WriteStringUnchecked(string3);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.90.4.99.09");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("displayName");
            string string4 = FirstParticipantRoleValue(runtime, cda_circolareb, 102);
            output.WriteStringUnchecked(string4);
            output.WriteEndAttributeUnchecked();
            // This checked end closes code. It has to run before am, so that am's output lands as
            // a sibling of code inside participantRole and not inside code.
            output.WriteEndElement();
            // am writes into the participantRole that is still open. It receives the full
            // parameter set in reversed order, and its output follows realmCode and code in the
            // document.
            am(runtime, cda_circolareb, AndataRitornoDescrizione, AndataRitornoCodice, AndataRitornoMW, codice_icd9_cm, codice_icd9_cm_problema_mw, io_id_problema, codice_locale_prestazione, id_item_prescrizione_2, n_prescrizione_2, classCode, codeSystemVersion_catalogo_locale_prestazioni, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, assistito_asl, assistito_provincia, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, posologia_concatenata, motivo_senza_posologia, motivo, oscurata, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione, is_trasporto, piano_AIFA, assistito_regione, barcode, riquadro_numero_esenzione, codice_mw_esenzione, descrizione_mw_esenzione, otto_per_regione, codice_regionale_esenzione, codice_nazionale_esenzione, codice_esenzione, codesystem_esenzione);
            // Closes participantRole after am has finished. If this end moved above the am call,
            // am's output would end up directly inside participant.
            output.WriteEndElement();
            // Closes participant with the unchecked variant, matching the name it was opened with.
            output.WriteEndElementUnchecked("p", "participant", "urn:hl7-org:v3epre");
            // al writes into the act after participant is closed, so its output comes after the
            // participant inside the act. It receives the same arguments in the same order as am.
            al(runtime, cda_circolareb, AndataRitornoDescrizione, AndataRitornoCodice, AndataRitornoMW, codice_icd9_cm, codice_icd9_cm_problema_mw, io_id_problema, codice_locale_prestazione, id_item_prescrizione_2, n_prescrizione_2, classCode, codeSystemVersion_catalogo_locale_prestazioni, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, assistito_asl, assistito_provincia, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, posologia_concatenata, motivo_senza_posologia, motivo, oscurata, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione, is_trasporto, piano_AIFA, assistito_regione, barcode, riquadro_numero_esenzione, codice_mw_esenzione, descrizione_mw_esenzione, otto_per_regione, codice_regionale_esenzione, codice_nazionale_esenzione, codice_esenzione, codesystem_esenzione);
            // The last two ends close act and then entryRelationship, in the reverse of the order
            // they were opened.
            output.WriteEndElement();
            output.WriteEndElement();
        }
        
        // Returns the string value of the first element found along the fixed participant role path
        // ending in the element with the given atomized name, or an empty string when there is none.
        private static string FirstParticipantRoleValue(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator cda_circolareb, int leafNameIndex) {
            // ElementContentIterator is a struct. Each variable starts at its default value and is
            // set up again by Create for every parent it visits, so one variable serves each level
            // of the walk with no new allocation.
            global::System.Xml.Xsl.Runtime.ElementContentIterator documents = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
            global::System.Xml.Xsl.Runtime.ElementContentIterator participants = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
            global::System.Xml.Xsl.Runtime.ElementContentIterator roles = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
            global::System.Xml.Xsl.Runtime.ElementContentIterator children = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
            global::System.Xml.Xsl.Runtime.ElementContentIterator leaves = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
            // The walk begins at the children of cda_circolareb. At each step, Create picks out
            // the child elements that match one atomized local name and the atomized namespace
            // with index 1. The first four levels use fixed name indexes, and only the last level
            // depends on the caller.
            documents.Create(cda_circolareb, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
            // The loops nest depth-first, so branches are explored in document order. A later
            // document-level element is reached only after every branch under the earlier ones has
            // failed to produce a leaf.
            while (documents.MoveNext()) {
                participants.Create(documents.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
                while (participants.MoveNext()) {
                    roles.Create(participants.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
                    while (roles.MoveNext()) {
                        // This is the fourth fixed step. Its matches are the parents that are
                        // searched for the caller's leaf name.
                        children.Create(roles.Current, runtime.GetAtomizedName(98), runtime.GetAtomizedName(1));
                        while (children.MoveNext()) {
                            // Only the leaf's local name varies, through leafNameIndex. ak passes
                            // 99 and 100 for realmCode and 101 and 102 for code, so all four
                            // values come from leaves under the same chain of ancestors.
                            leaves.Create(children.Current, runtime.GetAtomizedName(leafNameIndex), runtime.GetAtomizedName(1));
                            // The if, unlike a while, looks only at the first matching leaf under
                            // each child. If a child has no such leaf, the outer loop moves to the
                            // next child, so the result is the first match in document order
                            // across the whole tree.
                            if (leaves.MoveNext()) {
                                // Returning here stops the walk at once. Value on an element
                                // navigator gives the element's string value, meaning the joined
                                // text of all its descendant text nodes, so a leaf with nested
                                // elements returns their text run together.
                                return leaves.Current.Value;
                            }
                        }
                    }
                }
            }
            // Reached only when no branch at any level yields a matching leaf, including when
            // cda_circolareb has no children with the first name. Callers cannot tell this case
            // apart from a leaf that exists but has empty text.
            return "";
        }
    }
