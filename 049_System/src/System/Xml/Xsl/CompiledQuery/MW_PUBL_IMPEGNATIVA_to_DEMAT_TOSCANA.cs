/*
 * Writes the opening of an HL7 v3 p:component/p:structuredBody wrapper, reads six text values from
 * the source document and hands them, with the caller's parameters, to further writing code before
 * closing both elements. Each value comes from a nested child-element search that stops at the
 * first match and yields an empty string when nothing matches. The search results are wrapped as
 * text fragments, and two more fragments are derived from them: an exemption code system and an
 * exemption code. Then t calls u, u calls v with the trailing arguments reordered, and control
 * returns to t to close the wrapper. The closing calls must run after u returns so that anything
 * written meanwhile ends up inside structuredBody.
 */
#pragma warning disable 1591


    public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA
    {
        /// <summary>
        /// Entry point of the group. Every parameter after runtime is an XPathNavigator, so
        /// arguments are matched only by position and a reordered call still compiles. br is the
        /// context for five of the six searches. The output is written through runtime.Output and
        /// is left balanced: the two elements opened here are closed here.
        /// </summary>
        private static void t(
        System.Xml.Xsl.Runtime.XmlQueryRuntime runtime,
        System.Xml.XPath.XPathNavigator br,
        System.Xml.XPath.XPathNavigator barcode,
        System.Xml.XPath.XPathNavigator assistito_regione,
        System.Xml.XPath.XPathNavigator piano_AIFA,
        System.Xml.XPath.XPathNavigator is_trasporto,
        System.Xml.XPath.XPathNavigator tipo_di_prescrizione,
        System.Xml.XPath.XPathNavigator CodDiagnosi,
        System.Xml.XPath.XPathNavigator DescrizioneDiagnosi,
        System.Xml.XPath.XPathNavigator oscurata,
        System.Xml.XPath.XPathNavigator motivo,
        System.Xml.XPath.XPathNavigator motivo_senza_posologia,
        System.Xml.XPath.XPathNavigator posologia_concatenata,
        System.Xml.XPath.XPathNavigator sintesi,
        System.Xml.XPath.XPathNavigator tipo_impegnativa,
        System.Xml.XPath.XPathNavigator titolare_codice_fiscale,
        System.Xml.XPath.XPathNavigator code_specializzazione_displayname,
        System.Xml.XPath.XPathNavigator code_specializzazione,
        System.Xml.XPath.XPathNavigator referring_doctor_contratto,
        System.Xml.XPath.XPathNavigator medico_codice_fiscale,
        System.Xml.XPath.XPathNavigator medico_codice_regionale_mmg,
        System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich,
        System.Xml.XPath.XPathNavigator ora_compilazione,
        System.Xml.XPath.XPathNavigator data_compilazione,
        System.Xml.XPath.XPathNavigator confidentiality_code,
        System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione,
        System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice,
        System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione,
        System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice,
        System.Xml.XPath.XPathNavigator tipologia_della_ricetta_amb_dom,
        System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione,
        System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice,
        System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione,
        System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_note_AIFA,
        System.Xml.XPath.XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale,
        System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili,
        System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto,
        System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero,
        System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche,
        System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_regionale_mmg,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_fiscale,
        System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni,
        System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni,
        System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni,
        System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni,
        System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto,
        System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto,
        System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili,
        System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili,
        System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa,
        System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa,
        System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero,
        System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero,
        System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica,
        System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica,
        System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica,
        System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica,
        System.Xml.XPath.XPathNavigator catalogo_accertamenti_versione,
        System.Xml.XPath.XPathNavigator catalogo_accertamenti_nome,
        System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa,
        System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni,
        System.Xml.XPath.XPathNavigator id_univoco_del_documento,
        System.Xml.XPath.XPathNavigator nome_regione,
        System.Xml.XPath.XPathNavigator codice_asl_di_convenzione,
        System.Xml.XPath.XPathNavigator codice_regione_di_convenzione,
        System.Xml.XPath.XPathNavigator assistito_provincia,
        System.Xml.XPath.XPathNavigator assistito_asl)
        {
            // ElementContentIterator is a struct, so default gives a blank value. Each iterator
            // must be set up with Create before MoveNext. An inner iterator is created again for
            // every parent the outer loop visits, which resets it to that parent's children.
            System.Xml.Xsl.Runtime.ElementContentIterator fxe_Q0 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            System.Xml.XPath.XPathNavigator rootNavigator = default(System.Xml.XPath.XPathNavigator);
            System.Xml.Xsl.Runtime.ElementContentIterator fxe_Q1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q2 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q3 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q5 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q6 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q7 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q8 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q9 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q10 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q11 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q12 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q13 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q14 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q15 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q16 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q17 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q18 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q19 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q20 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q21 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fxe_Q22 = default(System.Xml.Xsl.Runtime.ElementContentIterator);

            // Every start element, attribute and namespace declaration below goes through this
            // writer. Start and end calls must stay paired.
            System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
            // The p prefix is bound to the v3epre namespace URI on this element. Descendants
            // written with that prefix inherit the binding.
            output.WriteStartElement("p", "component", "urn:hl7-org:v3epre");
            // Sets the default namespace of component and its subtree to urn:hl7-org:v3, and binds
            // xsi next. Like attributes, namespace declarations have to be written straight after
            // the start element and before any child content. The Unchecked writer calls leave
            // that order to the caller.
            output.WriteNamespaceDeclarationUnchecked(string.Empty, "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // structuredBody gets the same p prefix. Its two attributes must also be written
            // before any child content, so they come before the searches and before the call to u.
            output.WriteStartElement("p", "structuredBody", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("moodCode");
            output.WriteStringUnchecked("EVN");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("DOCBODY");
            output.WriteEndAttributeUnchecked();
            // Gets a navigator positioned at br and then moves it to the document root. Only this
            // first search starts from the root; the five later searches start from br itself, so
            // they look at a different part of the tree.
            rootNavigator = SyncToNavigator(rootNavigator, br);
            rootNavigator.MoveToRoot();
            // Walks the root's child elements with the atomized local name at index 72 and the
            // namespace at index 1. Each deeper level below repeats the pattern with its own
            // local-name index and the same namespace index.
            fxe_Q0.Create(rootNavigator, runtime.GetAtomizedName(72), runtime.GetAtomizedName(1));
            // riquadroText stays empty when no path matches. riquadroFound is tested in every loop
            // condition, so once a value is found all three loops stop without taking another
            // step.
            string riquadroText = "";
            bool riquadroFound = false;
            while (!riquadroFound && fxe_Q0.MoveNext())
            {
                fxe_Q1.Create(fxe_Q0.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                while (!riquadroFound && fxe_Q1.MoveNext())
                {
                    fxe_Q2.Create(fxe_Q1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                    while (!riquadroFound && fxe_Q2.MoveNext())
                    {
                        fxe_Q3.Create(fxe_Q2.Current, runtime.GetAtomizedName(73), runtime.GetAtomizedName(1));
                        // Only the first child with name index 73 under each candidate is read. A
                        // candidate with no such child is skipped, and the middle loop moves on to
                        // the next level-8 element.
                        if (fxe_Q3.MoveNext())
                        {
                            // Value is the string value of the matched element, that is, the
                            // concatenated text of all its descendant text nodes, not only its
                            // direct text.
                            riquadroText = fxe_Q3.Current.Value;
                            riquadroFound = true;
                        }
                    }
                }
            }
            // Wraps the found string, possibly empty, as a text-only result tree fragment
            // navigator. The second argument is the base URI for that fragment, and every fragment
            // in this method gets the same literal. The decisions further down read these
            // fragments back through .Value.
            System.Xml.XPath.XPathNavigator riquadro_numero_esenzione = runtime.TextRtfConstruction(riquadroText, "file:///c:/Users/developer/source/repos/Commons/Commons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
            // This search and the ones for the national code, description and MW code all follow
            // the path br, 7, 8, 74 and differ only in the last name. Each rescans from br, so the
            // values can come from different level-74 elements. For example, if the first such
            // element lacks a 75 child but has a 76 child, the regional value comes from a later
            // element while the national value comes from that first one.
            fxe_Q4.Create(br, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            string regionaleText = "";
            bool regionaleFound = false;
            while (!regionaleFound && fxe_Q4.MoveNext())
            {
                fxe_Q5.Create(fxe_Q4.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (!regionaleFound && fxe_Q5.MoveNext())
                {
                    fxe_Q6.Create(fxe_Q5.Current, runtime.GetAtomizedName(74), runtime.GetAtomizedName(1));
                    while (!regionaleFound && fxe_Q6.MoveNext())
                    {
                        fxe_Q7.Create(fxe_Q6.Current, runtime.GetAtomizedName(75), runtime.GetAtomizedName(1));
                        if (fxe_Q7.MoveNext())
                        {
                            regionaleText = fxe_Q7.Current.Value;
                            regionaleFound = true;
                        }
                    }
                }
            }
            // codice_regionale_esenzione holds the raw text, surrounding whitespace included. Only
            // the blank tests below normalize it.
            System.Xml.XPath.XPathNavigator codice_regionale_esenzione = runtime.TextRtfConstruction(regionaleText, "file:///c:/Users/developer/source/repos/Commons/Commons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
            // Same path as the regional search except for the final name (index 76). The result is
            // used only as the fallback in the exemption-code choice below.
            fxe_Q8.Create(br, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            string nazionaleText = "";
            bool nazionaleFound = false;
            while (!nazionaleFound && fxe_Q8.MoveNext())
            {
                fxe_Q9.Create(fxe_Q8.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (!nazionaleFound && fxe_Q9.MoveNext())
                {
                    fxe_Q10.Create(fxe_Q9.Current, runtime.GetAtomizedName(74), runtime.GetAtomizedName(1));
                    while (!nazionaleFound && fxe_Q10.MoveNext())
                    {
                        fxe_Q11.Create(fxe_Q10.Current, runtime.GetAtomizedName(76), runtime.GetAtomizedName(1));
                        if (fxe_Q11.MoveNext())
                        {
                            nazionaleText = fxe_Q11.Current.Value;
                            nazionaleFound = true;
                        }
                    }
                }
            }
            System.Xml.XPath.XPathNavigator codice_nazionale_esenzione = runtime.TextRtfConstruction(nazionaleText, "file:///c:/Users/developer/source/repos/Commons/Commons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
            // Picks one of two fixed OID strings. The first is used when the regional value is
            // missing or all whitespace: a regional text of "  " normalizes to "" with length 0.
            // Any regional text with a non-space character selects the second. Only the regional
            // search decides this; the national and P01 results play no part.
            System.Xml.XPath.XPathNavigator codesystem_esenzione = runtime.TextRtfConstruction((System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(codice_regionale_esenzione.Value).Length <= 0) ? "2.16.840.1.113883.2.9.6.1.22" : "2.16.840.1.113883.2.9.2.90.6.22", "file:///c:/Users/developer/source/repos/Commons/Commons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
            // If the riquadro text is exactly "P01", that text becomes the code. string.Equals
            // here is an ordinal, case-sensitive comparison, so " P01" or "p01" does not count as
            // a match. Otherwise the regional text is used when it is not blank, and the national
            // text when it is. The chosen text is copied unnormalized. With riquadro "P02",
            // regional " E01 " and national "X", the normalized regional length is 3, so the code
            // is " E01 " with its spaces. Because of the P01 branch, the code and
            // codesystem_esenzione can disagree: with P01 and a non-blank regional text, the code
            // is P01 but the code system is the regional one.
            System.Xml.XPath.XPathNavigator codice_esenzione = runtime.TextRtfConstruction((!(string.Equals(riquadro_numero_esenzione.Value, "P01"))) ? ((System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(codice_regionale_esenzione.Value).Length <= 0) ? codice_nazionale_esenzione.Value : codice_regionale_esenzione.Value) : riquadro_numero_esenzione.Value, "file:///c:/Users/developer/source/repos/Commons/Commons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
            // This path has only three levels: br, 7, 8, then the name at index 77. No level-74
            // step is taken, unlike the exemption searches.
            fxe_Q12.Create(br, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            string ottoText = "";
            bool ottoFound = false;
            while (!ottoFound && fxe_Q12.MoveNext())
            {
                fxe_Q13.Create(fxe_Q12.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (!ottoFound && fxe_Q13.MoveNext())
                {
                    fxe_Q14.Create(fxe_Q13.Current, runtime.GetAtomizedName(77), runtime.GetAtomizedName(1));
                    // As in the first search, only the first matching child per level-8 element is
                    // read. An empty result leaves otto_per_regione as an empty-text fragment
                    // rather than null.
                    if (fxe_Q14.MoveNext())
                    {
                        ottoText = fxe_Q14.Current.Value;
                        ottoFound = true;
                    }
                }
            }
            System.Xml.XPath.XPathNavigator otto_per_regione = runtime.TextRtfConstruction(ottoText, "file:///c:/Users/developer/source/repos/Commons/Commons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
            // Same four-level path through index 74, ending at name index 78.
            fxe_Q15.Create(br, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            string descrizioneText = "";
            bool descrizioneFound = false;
            while (!descrizioneFound && fxe_Q15.MoveNext())
            {
                fxe_Q16.Create(fxe_Q15.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (!descrizioneFound && fxe_Q16.MoveNext())
                {
                    fxe_Q17.Create(fxe_Q16.Current, runtime.GetAtomizedName(74), runtime.GetAtomizedName(1));
                    while (!descrizioneFound && fxe_Q17.MoveNext())
                    {
                        fxe_Q18.Create(fxe_Q17.Current, runtime.GetAtomizedName(78), runtime.GetAtomizedName(1));
                        if (fxe_Q18.MoveNext())
                        {
                            descrizioneText = fxe_Q18.Current.Value;
                            descrizioneFound = true;
                        }
                    }
                }
            }
            System.Xml.XPath.XPathNavigator descrizione_mw_esenzione = runtime.TextRtfConstruction(descrizioneText, "file:///c:/Users/developer/source/repos/Commons/Commons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
            // Same four-level path through index 74, ending at name index 79. It is the last of
            // the six searches, and fxe_Q22 is the last iterator declared above.
            fxe_Q19.Create(br, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
            string codiceMwText = "";
            bool codiceMwFound = false;
            while (!codiceMwFound && fxe_Q19.MoveNext())
            {
                fxe_Q20.Create(fxe_Q19.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (!codiceMwFound && fxe_Q20.MoveNext())
                {
                    fxe_Q21.Create(fxe_Q20.Current, runtime.GetAtomizedName(74), runtime.GetAtomizedName(1));
                    while (!codiceMwFound && fxe_Q21.MoveNext())
                    {
                        fxe_Q22.Create(fxe_Q21.Current, runtime.GetAtomizedName(79), runtime.GetAtomizedName(1));
                        if (fxe_Q22.MoveNext())
                        {
                            codiceMwText = fxe_Q22.Current.Value;
                            codiceMwFound = true;
                        }
                    }
                }
            }
            // The six search results and the two derived values are all non-null fragments at this
            // point, each with an empty string when nothing was found.
            System.Xml.XPath.XPathNavigator codice_mw_esenzione = runtime.TextRtfConstruction(codiceMwText, "file:///c:/Users/developer/source/repos/Commons/Commons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl");
            // The eight values computed here go right after br, in this order: codesystem, code,
            // national, regional, otto, description, MW code, riquadro. After them come t's own
            // parameters, in the reverse of t's declaration order, starting with assistito_asl and
            // ending with barcode. u's parameter list uses the same reversed order, so a change to
            // either signature has to be mirrored in this call.
            u(runtime, br, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, assistito_asl, assistito_provincia, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, posologia_concatenata, motivo_senza_posologia, motivo, oscurata, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione, is_trasporto, piano_AIFA, assistito_regione, barcode);
            // Closes structuredBody and then component, in the reverse of the order they were
            // opened. Anything written to runtime.Output during u ends up inside structuredBody.
            output.WriteEndElement();
            output.WriteEndElement();
        }

        /// <summary>
        /// Takes the values from t in t's call order and passes them all on. The leading group
        /// (runtime, br and the eight derived values) keeps its order. The trailing group arrives
        /// reversed relative to t's parameter list.
        /// </summary>
        private static void u(
        System.Xml.Xsl.Runtime.XmlQueryRuntime runtime,
        System.Xml.XPath.XPathNavigator br,
        System.Xml.XPath.XPathNavigator codesystem_esenzione,
        System.Xml.XPath.XPathNavigator codice_esenzione,
        System.Xml.XPath.XPathNavigator codice_nazionale_esenzione,
        System.Xml.XPath.XPathNavigator codice_regionale_esenzione,
        System.Xml.XPath.XPathNavigator otto_per_regione,
        System.Xml.XPath.XPathNavigator descrizione_mw_esenzione,
        System.Xml.XPath.XPathNavigator codice_mw_esenzione,
        System.Xml.XPath.XPathNavigator riquadro_numero_esenzione,
        System.Xml.XPath.XPathNavigator assistito_asl,
        System.Xml.XPath.XPathNavigator assistito_provincia,
        System.Xml.XPath.XPathNavigator codice_regione_di_convenzione,
        System.Xml.XPath.XPathNavigator codice_asl_di_convenzione,
        System.Xml.XPath.XPathNavigator nome_regione,
        System.Xml.XPath.XPathNavigator id_univoco_del_documento,
        System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni,
        System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa,
        System.Xml.XPath.XPathNavigator catalogo_accertamenti_nome,
        System.Xml.XPath.XPathNavigator catalogo_accertamenti_versione,
        System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica,
        System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica,
        System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica,
        System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica,
        System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero,
        System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero,
        System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa,
        System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa,
        System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili,
        System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili,
        System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto,
        System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto,
        System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni,
        System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni,
        System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni,
        System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_fiscale,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_regionale_mmg,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche,
        System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative,
        System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero,
        System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto,
        System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili,
        System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale,
        System.Xml.XPath.XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale,
        System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_note_AIFA,
        System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice,
        System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione,
        System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice,
        System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione,
        System.Xml.XPath.XPathNavigator tipologia_della_ricetta_amb_dom,
        System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice,
        System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione,
        System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice,
        System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione,
        System.Xml.XPath.XPathNavigator confidentiality_code,
        System.Xml.XPath.XPathNavigator data_compilazione,
        System.Xml.XPath.XPathNavigator ora_compilazione,
        System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich,
        System.Xml.XPath.XPathNavigator medico_codice_regionale_mmg,
        System.Xml.XPath.XPathNavigator medico_codice_fiscale,
        System.Xml.XPath.XPathNavigator referring_doctor_contratto,
        System.Xml.XPath.XPathNavigator code_specializzazione,
        System.Xml.XPath.XPathNavigator code_specializzazione_displayname,
        System.Xml.XPath.XPathNavigator titolare_codice_fiscale,
        System.Xml.XPath.XPathNavigator tipo_impegnativa,
        System.Xml.XPath.XPathNavigator sintesi,
        System.Xml.XPath.XPathNavigator posologia_concatenata,
        System.Xml.XPath.XPathNavigator motivo_senza_posologia,
        System.Xml.XPath.XPathNavigator motivo,
        System.Xml.XPath.XPathNavigator oscurata,
        System.Xml.XPath.XPathNavigator DescrizioneDiagnosi,
        System.Xml.XPath.XPathNavigator CodDiagnosi,
        System.Xml.XPath.XPathNavigator tipo_di_prescrizione,
        System.Xml.XPath.XPathNavigator is_trasporto,
        System.Xml.XPath.XPathNavigator piano_AIFA,
        System.Xml.XPath.XPathNavigator assistito_regione,
        System.Xml.XPath.XPathNavigator barcode)
        {
            // Reverses the trailing group once more, from barcode back to assistito_asl. v
            // therefore receives those arguments in the same order as t declares them, with the
            // eight derived values still right after br. Since every argument is an
            // XPathNavigator, a swap here would compile and pass the wrong values without any
            // error.
            v(runtime, br, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, piano_AIFA, is_trasporto, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, oscurata, motivo, motivo_senza_posologia, posologia_concatenata, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
        }
    }

#pragma warning restore 1591
