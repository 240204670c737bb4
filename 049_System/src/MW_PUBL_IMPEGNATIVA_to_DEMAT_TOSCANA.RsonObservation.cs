/*
 * Writes one HL7 entryRelationship element with typeCode RSON, holding an observation, to the
 * output of an XmlQueryRuntime, and then hands control on to ak. ai only forwards its navigators
 * to aj in a new order, and aj does the writing. Two attribute values come straight from the
 * AndataRitornoCodice and AndataRitornoDescrizione navigators, and three more are read from input
 * by walking a fixed four-level chain of child elements and taking the first match. Every other
 * navigator goes through aj untouched and is passed on to ak, so the long argument lists must stay
 * aligned position by position across ai, aj and ak. All writes share the single output stream of
 * runtime, so the order of the calls is the order of the emitted XML.
 */
using System.CodeDom.Compiler;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA
{
    /// <summary>
    /// Forwards every argument to aj and does nothing else. The navigators keep their positions up
    /// to n_prescrizione_2. After that, classCode, which is last here, comes first, and the rest
    /// follow in the reverse of the order declared here, ending with codesystem_esenzione. Every
    /// parameter has the same type, XPathNavigator, so the compiler will not catch two names
    /// swapped in either list. A change to the parameters has to be made in ai's declaration, in
    /// this call, in aj's declaration, and in the call aj makes to ak.
    /// </summary>
    private static void ai(
            XmlQueryRuntime runtime,
            XPathNavigator input,
            XPathNavigator AndataRitornoDescrizione,
            XPathNavigator AndataRitornoCodice,
            XPathNavigator AndataRitornoMW,
            XPathNavigator codice_icd9_cm,
            XPathNavigator codice_icd9_cm_problema_mw,
            XPathNavigator io_id_problema,
            XPathNavigator codice_locale_prestazione,
            XPathNavigator id_item_prescrizione_2,
            XPathNavigator n_prescrizione_2,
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
            XPathNavigator assistito_asl,
            XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni,
            XPathNavigator codeSystemVersion_catalogo_locale_prestazioni,
            XPathNavigator classCode
        ) {
        // Arguments are matched to aj by position, not by name. For example, classCode is the
        // twelfth navigator passed here, which is aj's classCode parameter, while
        // codesystem_esenzione, the twelfth navigator in ai's own list, is passed last.
        aj(
            runtime,
            input
            , AndataRitornoDescrizione
            , AndataRitornoCodice
            , AndataRitornoMW
            , codice_icd9_cm
            , codice_icd9_cm_problema_mw
            , io_id_problema
            , codice_locale_prestazione
            , id_item_prescrizione_2
            , n_prescrizione_2
            , classCode
            , codeSystemVersion_catalogo_locale_prestazioni
            , OID_HL7_IT_codeSystem_catalogo_locale_prestazioni
            , assistito_asl
            , assistito_provincia
            , codice_regione_di_convenzione
            , codice_asl_di_convenzione
            , nome_regione
            , id_univoco_del_documento
            , id_univoco_delle_revisioni
            , descrizione_generatore_identificativo_impegnativa
            , catalogo_accertamenti_nome
            , catalogo_accertamenti_versione
            , codice_LOINC_relativo_alla_prescrizione_farmaceutica
            , descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica
            , codice_LOINC_relativo_alla_prescrizione_specialistica
            , descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica
            , codice_LOINC_relativo_alla_prescrizione_di_ricovero
            , descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero
            , codice_LOINC_relativo_alla_prescrizione_riabilitativa
            , descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa
            , codice_LOINC_relativo_a_presidi_e_ausili
            , descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili
            , codice_LOINC_relativo_a_richiesta_trasporto
            , descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto
            , codice_LOINC_relativo_a_section_Esenzioni
            , descrizione_del_codice_LOINC_relativo_a_section_Esenzioni
            , codice_LOINC_relativo_a_section_Prescrizioni
            , descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni
            , OID_HL7_IT_codice_fiscale
            , OID_HL7_IT_codice_regionale_mmg
            , OID_HL7_IT_codeSystem_esenzioni_regionali
            , OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche
            , codeSystemVersion_catalogo_prestazioni_specialistiche
            , OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche
            , OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative
            , codeSystemVersion_catalogo_locale_prestazioni_riabilitative
            , OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero
            , codeSystemVersion_catalogo_locale_prestazioni_di_ricovero
            , OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto
            , codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto
            , OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili
            , codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili
            , OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale
            , identificativo_organizzazione_incaricata_della_custodia_del_documento_originale
            , OID_HL7_IT_codeSystem_note_AIFA
            , tipologia_della_prescrizione_codice
            , tipologia_della_prescrizione_descrizione
            , tipologia_della_ricetta_codice
            , tipologia_della_ricetta_descrizione
            , tipologia_della_ricetta_amb_dom
            , urgenza_della_prestazione_codice
            , urgenza_della_prestazione_descrizione
            , urgenza_della_prestazione_translation_codice
            , urgenza_della_prestazione_translation_descrizione
            , confidentiality_code
            , data_compilazione
            , ora_compilazione
            , offset_rispetto_ora_di_greenwich
            , medico_codice_regionale_mmg
            , medico_codice_fiscale
            , referring_doctor_contratto
            , code_specializzazione
            , code_specializzazione_displayname
            , titolare_codice_fiscale
            , tipo_impegnativa
            , sintesi
            , posologia_concatenata
            , motivo_senza_posologia
            , motivo
            , oscurata
            , DescrizioneDiagnosi
            , CodDiagnosi
            , tipo_di_prescrizione
            , is_trasporto
            , piano_AIFA
            , assistito_regione
            , barcode
            , riquadro_numero_esenzione
            , codice_mw_esenzione
            , descrizione_mw_esenzione
            , otto_per_regione
            , codice_regionale_esenzione
            , codice_nazionale_esenzione
            , codice_esenzione
            , codesystem_esenzione
        );
    }

    /// <summary>
    /// Writes the entryRelationship/observation fragment and then calls ak. Of the navigators, only
    /// input, AndataRitornoCodice and AndataRitornoDescrizione are read here. The rest are passed
    /// on to ak in the reverse of this method's parameter order. No value is computed from them,
    /// and no state is kept between calls apart from what has already been written to
    /// runtime.Output.
    /// </summary>
    private static void aj(
            XmlQueryRuntime runtime,
            XPathNavigator input,
            XPathNavigator AndataRitornoDescrizione,
            XPathNavigator AndataRitornoCodice,
            XPathNavigator AndataRitornoMW,
            XPathNavigator codice_icd9_cm,
            XPathNavigator codice_icd9_cm_problema_mw,
            XPathNavigator io_id_problema,
            XPathNavigator codice_locale_prestazione,
            XPathNavigator id_item_prescrizione_2,
            XPathNavigator n_prescrizione_2,
            XPathNavigator classCode,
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
            XPathNavigator codesystem_esenzione
        ) {
        // Every write below goes to this one XmlQueryOutput. The Unchecked writers leave
        // well-formedness to the caller, so a start, its attributes, StartElementContentUnchecked
        // and the matching end must stay in the order shown.
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("p", "entryRelationship", "urn:hl7-org:v3epre");
        // Declared on the outer element so that descendants written here, and anything written
        // inside it later, can use the default HL7 namespace and the xsi prefix without declaring
        // them again.
        output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        // Attributes must be written after the element start and before
        // StartElementContentUnchecked. Writing one after content has begun would produce invalid
        // output.
        output.WriteStartAttributeUnchecked("typeCode");
        output.WriteStringUnchecked("RSON");
        output.WriteEndAttributeUnchecked();
        // Closes the attribute list of entryRelationship so that the observation child can be
        // started.
        output.StartElementContentUnchecked();
        // The observation carries the same fixed typeCode, RSON, as its parent. It holds, in
        // order, realmCode, code, repeatNumber and reference, all written below.
        output.WriteStartElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("typeCode");
        output.WriteStringUnchecked("RSON");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // realmCode is an empty element whose three attributes carry the whole value. code and
        // displayName come from the caller's navigators, and codeSystem is a fixed literal.
        output.WriteStartElementUnchecked("p", "realmCode", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("code");
        // Reads Value directly, so AndataRitornoCodice, and AndataRitornoDescrizione below, must
        // be non-null navigators. A null argument throws before the element is complete and leaves
        // the output half written.
        output.WriteStringUnchecked(AndataRitornoCodice.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codeSystem");
        // The codeSystem literal is emitted exactly as written, the same for every call, and does
        // not depend on input.
        output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.90.4.99.10");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("displayName");
        output.WriteStringUnchecked(AndataRitornoDescrizione.Value);
        output.WriteEndAttributeUnchecked();
        // Content is started and then ended at once with no children, which writes realmCode as an
        // empty element.
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "realmCode", "urn:hl7-org:v3epre");
        // The code element's two attributes that vary are looked up in input. Each lookup walks
        // the same path on its own and shares no iterator or result with the others.
        output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("code");
        // An alias for the output. The value is only written once the search below has finished,
        // so the attribute ends up with exactly one string.
        XmlQueryOutput codeOutput = output;
        // If no match exists anywhere in the path, this empty string is written, so the code
        // attribute is always present, even when it has no text.
        string codeValue = "";
        // Checked by all four loop conditions. Setting it stops the search at every level right
        // after the first value is found.
        bool codeFound = false;
        // ElementContentIterator is a struct, so each level is a fresh local value. Create then
        // binds it to the children of a context node that match a local name and namespace, both
        // given as indices into the runtime's atomized name table.
        ElementContentIterator codeLevel1 = default(ElementContentIterator);
        // Level 1 walks the children of input whose name has atomized index 88, in namespace index
        // 1. The same namespace index is used at every level of all three searches.
        codeLevel1.Create(input, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
        // Tries each level-1 candidate in turn until a value is found. If input has no matching
        // child, the loop body never runs and codeValue stays empty.
        while (!codeFound && codeLevel1.MoveNext()) {
            ElementContentIterator codeLevel2 = default(ElementContentIterator);
            // Level 2 is rebuilt for each level-1 node, so it walks only that node's own children
            // with name index 89.
            codeLevel2.Create(codeLevel1.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
            while (!codeFound && codeLevel2.MoveNext()) {
                ElementContentIterator codeLevel3 = default(ElementContentIterator);
                // Level 3 takes the children with name index 90 of the current level-2 node. Each
                // of them is tried in turn for a level-4 child.
                codeLevel3.Create(codeLevel2.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
                while (!codeFound && codeLevel3.MoveNext()) {
                    ElementContentIterator codeLevel4 = default(ElementContentIterator);
                    // Level 4 looks for children with name index 96 under the current level-3
                    // node. Only its first match is used, so later siblings with the same name are
                    // ignored.
                    codeLevel4.Create(codeLevel3.Current, runtime.GetAtomizedName(96), runtime.GetAtomizedName(1));
                    // If this level-3 node has no such child, the loop moves on to the next
                    // level-3 node, then the next level-2 node, and so on. For example, if the
                    // first level-1 child has no level-4 match but the second does, the value
                    // comes from the second.
                    if (codeLevel4.MoveNext()) {
                        // Value gives the string value of the matched element, which is all its
                        // descendant text joined together, not just a single text node.
                        codeValue = codeLevel4.Current.Value;
                        codeFound = true;
                    }
                }
            }
        }
        // Writes the found text, or the empty string if nothing matched, as the code attribute's
        // value.
        codeOutput.WriteStringUnchecked(codeValue);
        output.WriteEndAttributeUnchecked();
        // The codeSystem attribute of code is a second fixed literal, different from realmCode's,
        // and is also written unchanged on every call.
        output.WriteStartAttributeUnchecked("codeSystem");
        output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.90.4.99.08");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("displayName");
        // Same search as for code, along the same first three levels (88, 89, 90), but the last
        // step looks for name index 19. It restarts from input rather than reusing where the code
        // search stopped.
        XmlQueryOutput displayNameOutput = output;
        string displayNameValue = "";
        // Found and handled separately from codeFound. code and displayName can therefore come
        // from different branches of input if the first branch holding index 96 lacks index 19, or
        // the reverse.
        bool displayNameFound = false;
        ElementContentIterator displayNameLevel1 = default(ElementContentIterator);
        displayNameLevel1.Create(input, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
        while (!displayNameFound && displayNameLevel1.MoveNext()) {
            ElementContentIterator displayNameLevel2 = default(ElementContentIterator);
            displayNameLevel2.Create(displayNameLevel1.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
            while (!displayNameFound && displayNameLevel2.MoveNext()) {
                ElementContentIterator displayNameLevel3 = default(ElementContentIterator);
                displayNameLevel3.Create(displayNameLevel2.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
                while (!displayNameFound && displayNameLevel3.MoveNext()) {
                    ElementContentIterator displayNameLevel4 = default(ElementContentIterator);
                    // The only difference from the code search is this final name index, 19
                    // instead of 96.
                    displayNameLevel4.Create(displayNameLevel3.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                    // As with code, only the first level-4 match under a given level-3 node
                    // counts. If there is none, the next level-3 node is tried.
                    if (displayNameLevel4.MoveNext()) {
                        displayNameValue = displayNameLevel4.Current.Value;
                        displayNameFound = true;
                    }
                }
            }
        }
        // An empty string is written when no match exists, so displayName is always emitted.
        displayNameOutput.WriteStringUnchecked(displayNameValue);
        output.WriteEndAttributeUnchecked();
        // code has no children, so content starts and ends at once, giving an empty element that
        // carries only its attributes.
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
        // repeatNumber takes its value attribute from a third walk of the same path, whose last
        // step uses name index 97.
        output.WriteStartElementUnchecked("p", "repeatNumber", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("value");
        XmlQueryOutput repeatOutput = output;
        // The value is copied as text with no numeric check. A missing match gives value="" and
        // non-numeric text is passed through as it is.
        string repeatValue = "";
        bool repeatFound = false;
        ElementContentIterator repeatLevel1 = default(ElementContentIterator);
        repeatLevel1.Create(input, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
        while (!repeatFound && repeatLevel1.MoveNext()) {
            ElementContentIterator repeatLevel2 = default(ElementContentIterator);
            repeatLevel2.Create(repeatLevel1.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
            while (!repeatFound && repeatLevel2.MoveNext()) {
                ElementContentIterator repeatLevel3 = default(ElementContentIterator);
                repeatLevel3.Create(repeatLevel2.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
                while (!repeatFound && repeatLevel3.MoveNext()) {
                    ElementContentIterator repeatLevel4 = default(ElementContentIterator);
                    // Final step of the repeatNumber search. It mirrors the code and displayName
                    // searches except for the name index, 97.
                    repeatLevel4.Create(repeatLevel3.Current, runtime.GetAtomizedName(97), runtime.GetAtomizedName(1));
                    // The first hit ends all four loops through repeatFound. Otherwise the search
                    // goes on with the next level-3, level-2 and level-1 candidates.
                    if (repeatLevel4.MoveNext()) {
                        repeatValue = repeatLevel4.Current.Value;
                        repeatFound = true;
                    }
                }
            }
        }
        // Writes the value found for repeatNumber, or an empty string.
        repeatOutput.WriteStringUnchecked(repeatValue);
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "repeatNumber", "urn:hl7-org:v3epre");
        // reference always carries the same literal value, "#m_1". It is not taken from input or
        // from any argument.
        output.WriteStartElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("value");
        output.WriteStringUnchecked("#m_1");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
        // Closes observation with the Unchecked writer, which needs the same prefix, local name
        // and namespace it was opened with.
        output.WriteEndElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
        output.WriteEndElement();
        // Called only after the fragment is closed. The arguments are listed in the exact reverse
        // of aj's parameter order, from codesystem_esenzione through to AndataRitornoDescrizione,
        // and all are matched by position. input and runtime are passed unchanged.
        ak(
            runtime,
            input
            , codesystem_esenzione
            , codice_esenzione
            , codice_nazionale_esenzione
            , codice_regionale_esenzione
            , otto_per_regione
            , descrizione_mw_esenzione
            , codice_mw_esenzione
            , riquadro_numero_esenzione
            , barcode
            , assistito_regione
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
            , OID_HL7_IT_codeSystem_catalogo_locale_prestazioni
            , codeSystemVersion_catalogo_locale_prestazioni
            , classCode
            , n_prescrizione_2
            , id_item_prescrizione_2
            , codice_locale_prestazione
            , io_id_problema
            , codice_icd9_cm_problema_mw
            , codice_icd9_cm
            , AndataRitornoMW
            , AndataRitornoCodice
            , AndataRitornoDescrizione
        );
    }
}
