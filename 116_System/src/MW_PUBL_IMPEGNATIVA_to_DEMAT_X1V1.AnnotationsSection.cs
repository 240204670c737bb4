/*
 * Writes the Annotazioni ("Annotation Comment") component of an HL7 v3 document through the XSLT
 * runtime's output writer, choosing one of two layouts by prescription type. For any type other
 * than prescrizione_farmaceutica it always writes a section. That section's narrative holds the
 * diagnosi text. When the progetto value is UMBRIA and a flag found under node equals "true", the
 * narrative also gets a line of semicolon-separated contact fields. Each narrative line gets an
 * entry/act whose reference points back to it by ID. For prescrizione_farmaceutica it joins the
 * selected pathologies found under node into one line, and writes the section only when that line
 * is non-empty. In both branches that extra line is first built into a result tree fragment
 * between StartRtfConstruction and EndRtfConstruction, and its string value then decides which
 * elements follow.
 */
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1
{
    /// <summary>
    /// Writes into whatever writer stack holds on entry. Both branches hand that writer back via
    /// EndRtfConstruction before writing the component. node is the element whose children and
    /// grandchildren are searched for the contact and pathology values. tipo_di_prescrizione picks
    /// the branch by exact ordinal match, so a different casing or surrounding spaces falls into
    /// the first branch. diagnosi is written verbatim, so an empty value still yields its label and
    /// an empty content element rather than skipping them.
    /// </summary>
    private static void componentAnnotazioni(XmlQueryRuntime stack, XPathNavigator node, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator OID_HL7_IT_generatore_identificativo_impegnativa, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator tipo_di_prescrizione, XPathNavigator contatore_prestazioni_non_di_tipo_accesso_successivo, XPathNavigator tipologia_della_prescrizione_codice_qualifier_1, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_1, XPathNavigator tipologia_della_prescrizione_codice_qualifier_2, XPathNavigator tipologia_della_prescrizione_descrizione_qualifier_2, XPathNavigator tipo_ricetta, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator motivo, XPathNavigator sintesi, XPathNavigator diagnosi, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator effective_time, XPathNavigator codice_mw_esenzione, XPathNavigator nome_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator descrizione_nazionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator descrizione_regionale_esenzione, XPathNavigator quesito_diagnostico, XPathNavigator marca_non_esente, XPathNavigator riquadro_numero_esenzione, XPathNavigator medico_firmatario_codice_regionale_mmg, XPathNavigator medico_firmatario_codice_fiscale, XPathNavigator medico_firmatario_cognome, XPathNavigator medico_firmatario_nome, XPathNavigator medico_firmatario_titolo, XPathNavigator medico_firmatario_tipo_contratto, XPathNavigator medico_firmatario_asl_di_convenzione, XPathNavigator medico_firmatario_codice_struttura, XPathNavigator medico_firmatario_descrizione_struttura, XPathNavigator medico_titolare_codice_regionale_mmg, XPathNavigator medico_titolare_codice_fiscale, XPathNavigator medico_titolare_cognome, XPathNavigator medico_titolare_nome, XPathNavigator medico_titolare_titolo, XPathNavigator medico_titolare_tipo_contratto, XPathNavigator medico_titolare_asl_di_convenzione, XPathNavigator medico_titolare_codice_struttura, XPathNavigator medico_titolare_descrizione_struttura, XPathNavigator medico_intestatario_codice_regionale_mmg, XPathNavigator medico_intestatario_codice_fiscale, XPathNavigator medico_intestatario_cognome, XPathNavigator medico_intestatario_nome, XPathNavigator medico_intestatario_titolo, XPathNavigator medico_intestatario_tipo_contratto, XPathNavigator medico_intestatario_asl_di_convenzione, XPathNavigator medico_intestatario_codice_struttura, XPathNavigator medico_intestatario_descrizione_struttura, XPathNavigator assistito_codice_fiscale, XPathNavigator assistito_codice_sanitario, XPathNavigator assistito_cognome, XPathNavigator assistito_nome, XPathNavigator assistito_sesso, XPathNavigator assistito_nascita_data, XPathNavigator assistito_nascita_comune, XPathNavigator assistito_nascita_sigla_provincia, XPathNavigator assistito_domicilio_via_piazza, XPathNavigator assistito_domicilio_numero_civico, XPathNavigator assistito_domicilio_comune, XPathNavigator assistito_domicilio_cap, XPathNavigator assistito_residenza_via_piazza, XPathNavigator assistito_residenza_numero_civico, XPathNavigator assistito_residenza_comune, XPathNavigator assistito_residenza_cap, XPathNavigator assistito_asl_appartenenza_codice_asl, XPathNavigator assistito_asl_appartenenza_codice_regione, XPathNavigator assistito_asl_appartenenza_sigla_provincia)
    {
        // These iterator structs are declared once and re-initialised by Create before each use,
        // so reusing one inside a loop restarts it on the new context instead of continuing an
        // earlier scan. Each Create takes a context node, a local name and a namespace, both as
        // atomized names from the runtime's name table, and yields the matching child elements in
        // document order.
        ElementContentIterator smartCupLevel1 = default(ElementContentIterator);
        ElementContentIterator smartCupLevel2 = default(ElementContentIterator);
        ElementContentIterator smartCupLevel3 = default(ElementContentIterator);
        // Builds the contact line for the project-specific branch. It is cleared before the first
        // Concat so the builder starts empty.
        StringConcat contatti = default(StringConcat);
        ElementContentIterator telefonoLevel1 = default(ElementContentIterator);
        ElementContentIterator telefonoLevel2 = default(ElementContentIterator);
        ElementContentIterator telefonoLevel3 = default(ElementContentIterator);
        ElementContentIterator emailLevel1 = default(ElementContentIterator);
        ElementContentIterator emailLevel2 = default(ElementContentIterator);
        ElementContentIterator emailLevel3 = default(ElementContentIterator);
        ElementContentIterator noteCupLevel1 = default(ElementContentIterator);
        ElementContentIterator noteCupLevel2 = default(ElementContentIterator);
        ElementContentIterator noteCupLevel3 = default(ElementContentIterator);
        ElementContentIterator patologieLevel1 = default(ElementContentIterator);
        ElementContentIterator patologieLevel2 = default(ElementContentIterator);
        ElementContentIterator patologiaSelezionata = default(ElementContentIterator);
        ElementContentIterator patologiaPrimariaTest = default(ElementContentIterator);
        ElementContentIterator patologiaPrimaria = default(ElementContentIterator);
        ElementContentIterator patologiaAlternativa = default(ElementContentIterator);
        // Starts as the main writer. StartRtfConstruction swaps it for a fragment writer, and
        // EndRtfConstruction puts the main writer back through the same out variable. Every write
        // must therefore go through this variable rather than stack.Output, or it lands in the
        // wrong target.
        XmlQueryOutput xmlQueryOutput_1 = stack.Output;
        // Ordinal comparison: only the exact string prescrizione_farmaceutica takes the else
        // branch. Every other value, including an empty one, comes here, and this branch always
        // writes a component.
        if (!string.Equals(tipo_di_prescrizione.Value, "prescrizione_farmaceutica"))
        {
            // From here to EndRtfConstruction, output goes into a temporary result tree fragment
            // whose string value becomes testata2. If nothing is written, because the project
            // differs or the flag is not "true", testata2 is empty and the optional content and
            // entry below are skipped.
            stack.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl", out xmlQueryOutput_1);
            // The project value is compared ordinally with a fixed literal; only that project can
            // produce the contact line.
            if (string.Equals(progetto(stack).Value, "UMBRIA"))
            {
                // First-match search at depth three. Each level-one child is visited, and within
                // it each level-two child in document order. The first level-two child that has a
                // level-three child supplies that child's value. With no match, smartCup stays
                // empty.
                string smartCup = "";
                bool smartCupFound = false;
                smartCupLevel1.Create(node, stack.GetAtomizedName(14), stack.GetAtomizedName(1));
                while (!smartCupFound && smartCupLevel1.MoveNext())
                {
                    smartCupLevel2.Create(smartCupLevel1.Current, stack.GetAtomizedName(15), stack.GetAtomizedName(1));
                    while (smartCupLevel2.MoveNext())
                    {
                        smartCupLevel3.Create(smartCupLevel2.Current, stack.GetAtomizedName(78), stack.GetAtomizedName(1));
                        // Only the first level-three child is read. The break leaves just the
                        // level-two loop, and the found flag then stops the level-one loop on its
                        // next test.
                        if (smartCupLevel3.MoveNext())
                        {
                            smartCup = smartCupLevel3.Current.Value;
                            smartCupFound = true;
                            break;
                        }
                    }
                }
                // The value is wrapped as a text fragment and compared ordinally with "true".
                // Values such as "TRUE", " true" or an empty string skip the whole contact line.
                if (string.Equals(stack.TextRtfConstruction(smartCup, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl").Value, "true"))
                {
                    contatti.Clear();
                    // Fixed prefix. The fields follow in the order TEL, EMAIL, NOTECUP, each ended
                    // by the next label or by the final semicolon.
                    contatti.Concat("SMARTCUP=SI;TEL=");
                    // Same three-level first-match search as for the flag, ending on a different
                    // level-three name. The value stays empty if no such element exists.
                    string telefono = "";
                    bool telefonoFound = false;
                    telefonoLevel1.Create(node, stack.GetAtomizedName(14), stack.GetAtomizedName(1));
                    while (!telefonoFound && telefonoLevel1.MoveNext())
                    {
                        telefonoLevel2.Create(telefonoLevel1.Current, stack.GetAtomizedName(15), stack.GetAtomizedName(1));
                        while (telefonoLevel2.MoveNext())
                        {
                            telefonoLevel3.Create(telefonoLevel2.Current, stack.GetAtomizedName(79), stack.GetAtomizedName(1));
                            if (telefonoLevel3.MoveNext())
                            {
                                telefono = telefonoLevel3.Current.Value;
                                telefonoFound = true;
                                break;
                            }
                        }
                    }
                    // Translate with an empty replacement deletes every space character, so "055
                    // 12 34" becomes "0551234". Tabs and line breaks are not removed.
                    contatti.Concat(stack.TextRtfConstruction(XsltFunctions.Translate(telefono, " ", ""), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl").Value);
                    contatti.Concat(";EMAIL=");
                    // Third use of the same search pattern, ending on another level-three name.
                    string email = "";
                    bool emailFound = false;
                    emailLevel1.Create(node, stack.GetAtomizedName(14), stack.GetAtomizedName(1));
                    while (!emailFound && emailLevel1.MoveNext())
                    {
                        emailLevel2.Create(emailLevel1.Current, stack.GetAtomizedName(15), stack.GetAtomizedName(1));
                        while (emailLevel2.MoveNext())
                        {
                            emailLevel3.Create(emailLevel2.Current, stack.GetAtomizedName(80), stack.GetAtomizedName(1));
                            if (emailLevel3.MoveNext())
                            {
                                email = emailLevel3.Current.Value;
                                emailFound = true;
                                break;
                            }
                        }
                    }
                    contatti.Concat(stack.TextRtfConstruction(XsltFunctions.NormalizeSpace(email), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl").Value);
                    contatti.Concat(";NOTECUP=");
                    // Fourth use of the same search pattern. An absent note leaves NOTECUP= with
                    // nothing after it.
                    string noteCup = "";
                    bool noteCupFound = false;
                    noteCupLevel1.Create(node, stack.GetAtomizedName(14), stack.GetAtomizedName(1));
                    while (!noteCupFound && noteCupLevel1.MoveNext())
                    {
                        noteCupLevel2.Create(noteCupLevel1.Current, stack.GetAtomizedName(15), stack.GetAtomizedName(1));
                        while (noteCupLevel2.MoveNext())
                        {
                            noteCupLevel3.Create(noteCupLevel2.Current, stack.GetAtomizedName(81), stack.GetAtomizedName(1));
                            if (noteCupLevel3.MoveNext())
                            {
                                noteCup = noteCupLevel3.Current.Value;
                                noteCupFound = true;
                                break;
                            }
                        }
                    }
                    // No escaping is applied, so the note enters the line unchanged apart from
                    // whitespace normalisation.
                    contatti.Concat(stack.TextRtfConstruction(XsltFunctions.NormalizeSpace(noteCup), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl").Value);
                    contatti.Concat(";");
                    xmlQueryOutput_1.WriteStringUnchecked(contatti.GetResult());
                }
            }
            // Ends the fragment and restores the main writer into xmlQueryOutput_1. The section
            // must be written after this call, or it would end up inside the fragment.
            // testata2.Value is the text written above, or empty.
            XPathNavigator testata2 = stack.EndRtfConstruction(out xmlQueryOutput_1);
            // The outer component uses the checked WriteStartElement and, at the end, the checked
            // WriteEndElement. The nested elements use the Unchecked variants, which leave
            // well-formedness to this code, so every start below needs its matching end in the
            // same branch.
            xmlQueryOutput_1.WriteStartElement("", "component", "urn:hl7-org:v3");
            // Declares the xsi and tool prefixes on the component so they are in scope for its
            // whole subtree.
            xmlQueryOutput_1.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            xmlQueryOutput_1.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
            xmlQueryOutput_1.StartElementContentUnchecked();
            xmlQueryOutput_1.WriteStartElementUnchecked("", "section", "urn:hl7-org:v3");
            xmlQueryOutput_1.StartElementContentUnchecked();
            // Attributes must be written before StartElementContentUnchecked. The element is
            // closed right after its content starts, which gives an empty code element.
            xmlQueryOutput_1.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
            xmlQueryOutput_1.WriteStartAttributeUnchecked("code");
            xmlQueryOutput_1.WriteStringUnchecked("48767-8");
            xmlQueryOutput_1.WriteEndAttributeUnchecked();
            xmlQueryOutput_1.WriteStartAttributeUnchecked("codeSystem");
            xmlQueryOutput_1.WriteStringUnchecked("2.16.840.1.113883.6.1");
            xmlQueryOutput_1.WriteEndAttributeUnchecked();
            xmlQueryOutput_1.WriteStartAttributeUnchecked("codeSystemName");
            xmlQueryOutput_1.WriteStringUnchecked("LOINC");
            xmlQueryOutput_1.WriteEndAttributeUnchecked();
            xmlQueryOutput_1.WriteStartAttributeUnchecked("codeSystemVersion");
            xmlQueryOutput_1.WriteStringUnchecked("2.19");
            xmlQueryOutput_1.WriteEndAttributeUnchecked();
            xmlQueryOutput_1.WriteStartAttributeUnchecked("displayName");
            xmlQueryOutput_1.WriteStringUnchecked("Annotation Comment");
            xmlQueryOutput_1.WriteEndAttributeUnchecked();
            xmlQueryOutput_1.StartElementContentUnchecked();
            xmlQueryOutput_1.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
            xmlQueryOutput_1.WriteStartElementUnchecked("", "title", "urn:hl7-org:v3");
            xmlQueryOutput_1.StartElementContentUnchecked();
            xmlQueryOutput_1.WriteStringUnchecked("Annotazioni");
            xmlQueryOutput_1.WriteEndElementUnchecked("", "title", "urn:hl7-org:v3");
            xmlQueryOutput_1.WriteStartElementUnchecked("", "text", "urn:hl7-org:v3");
            xmlQueryOutput_1.StartElementContentUnchecked();
            // The label and diagnosi are written even when diagnosi is empty.
            xmlQueryOutput_1.WriteStringUnchecked("Diagnosi: ");
            xmlQueryOutput_1.WriteStartElementUnchecked("", "content", "urn:hl7-org:v3");
            // The ID diagnosiTestoLibero is the target of the #diagnosiTestoLibero reference in
            // the first entry below, so both strings must change together.
            xmlQueryOutput_1.WriteStartAttributeUnchecked("ID");
            xmlQueryOutput_1.WriteStringUnchecked("diagnosiTestoLibero");
            xmlQueryOutput_1.WriteEndAttributeUnchecked();
            xmlQueryOutput_1.StartElementContentUnchecked();
            xmlQueryOutput_1.WriteStringUnchecked(diagnosi.Value);
            xmlQueryOutput_1.WriteEndElementUnchecked("", "content", "urn:hl7-org:v3");
            // An empty br ends the diagnosis line before the optional contact line.
            xmlQueryOutput_1.WriteStartElementUnchecked("", "br", "urn:hl7-org:v3");
            xmlQueryOutput_1.StartElementContentUnchecked();
            xmlQueryOutput_1.WriteEndElementUnchecked("", "br", "urn:hl7-org:v3");
            // The contact line appears only when the fragment is non-empty. The same test gates
            // the second entry, so the #testata2 reference only appears when the testata2 ID does.
            if (testata2.Value.Length > 0)
            {
                xmlQueryOutput_1.WriteStartElementUnchecked("", "content", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteStartAttributeUnchecked("ID");
                xmlQueryOutput_1.WriteStringUnchecked("testata2");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteStringUnchecked(testata2.Value);
                xmlQueryOutput_1.WriteEndElementUnchecked("", "content", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteStartElementUnchecked("", "br", "urn:hl7-org:v3");
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteEndElementUnchecked("", "br", "urn:hl7-org:v3");
            }
            xmlQueryOutput_1.WriteEndElementUnchecked("", "text", "urn:hl7-org:v3");
            // This first entry is always written. It is an act in event mood carrying the
            // "Preliminary diagnosis" code, and its text references the narrative diagnosis by ID
            // instead of repeating it.
            xmlQueryOutput_1.WriteStartElementUnchecked("", "entry", "urn:hl7-org:v3");
            xmlQueryOutput_1.StartElementContentUnchecked();
            xmlQueryOutput_1.WriteStartElementUnchecked("", "act", "urn:hl7-org:v3");
            xmlQueryOutput_1.WriteStartAttributeUnchecked("classCode");
            xmlQueryOutput_1.WriteStringUnchecked("ACT");
            xmlQueryOutput_1.WriteEndAttributeUnchecked();
            xmlQueryOutput_1.WriteStartAttributeUnchecked("moodCode");
            xmlQueryOutput_1.WriteStringUnchecked("EVN");
            xmlQueryOutput_1.WriteEndAttributeUnchecked();
            xmlQueryOutput_1.StartElementContentUnchecked();
            xmlQueryOutput_1.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
            xmlQueryOutput_1.WriteStartAttributeUnchecked("code");
            xmlQueryOutput_1.WriteStringUnchecked("44833-2");
            xmlQueryOutput_1.WriteEndAttributeUnchecked();
            xmlQueryOutput_1.WriteStartAttributeUnchecked("codeSystem");
            xmlQueryOutput_1.WriteStringUnchecked("2.16.840.1.113883.6.1");
            xmlQueryOutput_1.WriteEndAttributeUnchecked();
            xmlQueryOutput_1.WriteStartAttributeUnchecked("codeSystemName");
            xmlQueryOutput_1.WriteStringUnchecked("LOINC");
            xmlQueryOutput_1.WriteEndAttributeUnchecked();
            xmlQueryOutput_1.WriteStartAttributeUnchecked("codeSystemVersion");
            xmlQueryOutput_1.WriteStringUnchecked("2.19");
            xmlQueryOutput_1.WriteEndAttributeUnchecked();
            xmlQueryOutput_1.WriteStartAttributeUnchecked("displayName");
            xmlQueryOutput_1.WriteStringUnchecked("Preliminary diagnosis");
            xmlQueryOutput_1.WriteEndAttributeUnchecked();
            xmlQueryOutput_1.StartElementContentUnchecked();
            xmlQueryOutput_1.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
            xmlQueryOutput_1.WriteStartElementUnchecked("", "text", "urn:hl7-org:v3");
            xmlQueryOutput_1.StartElementContentUnchecked();
            // The leading # makes the value point to the content element whose ID attribute is
            // diagnosiTestoLibero.
            xmlQueryOutput_1.WriteStartElementUnchecked("", "reference", "urn:hl7-org:v3");
            xmlQueryOutput_1.WriteStartAttributeUnchecked("value");
            xmlQueryOutput_1.WriteStringUnchecked("#diagnosiTestoLibero");
            xmlQueryOutput_1.WriteEndAttributeUnchecked();
            xmlQueryOutput_1.StartElementContentUnchecked();
            xmlQueryOutput_1.WriteEndElementUnchecked("", "reference", "urn:hl7-org:v3");
            xmlQueryOutput_1.WriteEndElementUnchecked("", "text", "urn:hl7-org:v3");
            xmlQueryOutput_1.WriteEndElementUnchecked("", "act", "urn:hl7-org:v3");
            xmlQueryOutput_1.WriteEndElementUnchecked("", "entry", "urn:hl7-org:v3");
            // Same condition as the narrative block above. The two must stay identical for the
            // reference and its target to appear together.
            if (testata2.Value.Length > 0)
            {
                xmlQueryOutput_1.WriteStartElementUnchecked("", "entry", "urn:hl7-org:v3");
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteStartElementUnchecked("", "act", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteStartAttributeUnchecked("classCode");
                xmlQueryOutput_1.WriteStringUnchecked("ACT");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.WriteStartAttributeUnchecked("moodCode");
                xmlQueryOutput_1.WriteStringUnchecked("EVN");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteStartAttributeUnchecked("code");
                // The code value is the fixed label TESTATA2, paired with the same codeSystem
                // attributes used for the other codes.
                xmlQueryOutput_1.WriteStringUnchecked("TESTATA2");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.WriteStartAttributeUnchecked("codeSystem");
                xmlQueryOutput_1.WriteStringUnchecked("2.16.840.1.113883.6.1");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.WriteStartAttributeUnchecked("codeSystemName");
                xmlQueryOutput_1.WriteStringUnchecked("LOINC");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.WriteStartAttributeUnchecked("codeSystemVersion");
                xmlQueryOutput_1.WriteStringUnchecked("2.19");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.WriteStartAttributeUnchecked("displayName");
                xmlQueryOutput_1.WriteStringUnchecked("Testata2");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteStartElementUnchecked("", "text", "urn:hl7-org:v3");
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteStartElementUnchecked("", "reference", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteStartAttributeUnchecked("value");
                // Points to the content element with ID testata2, which is written only under the
                // same condition.
                xmlQueryOutput_1.WriteStringUnchecked("#testata2");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteEndElementUnchecked("", "reference", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteEndElementUnchecked("", "text", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteEndElementUnchecked("", "act", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteEndElementUnchecked("", "entry", "urn:hl7-org:v3");
            }
            // Closes the section with the unchecked call and the component with the checked one,
            // matching how each was opened.
            xmlQueryOutput_1.WriteEndElementUnchecked("", "section", "urn:hl7-org:v3");
            xmlQueryOutput_1.WriteEndElement();
        }
        else
        {
            // Pharmaceutical branch. The fragment collects one PT=<value>; token per selected
            // pathology, and its text becomes testata1.
            stack.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl", out xmlQueryOutput_1);
            // Two-level walk over node's children. Unlike the contact searches, every level-two
            // element is visited, not just the first match.
            patologieLevel1.Create(node, stack.GetAtomizedName(82), stack.GetAtomizedName(1));
            while (patologieLevel1.MoveNext())
            {
                patologieLevel2.Create(patologieLevel1.Current, stack.GetAtomizedName(83), stack.GetAtomizedName(1));
                while (patologieLevel2.MoveNext())
                {
                    // An element counts as selected when any of its children with this name has
                    // exactly the value "true". Elements without such a child are skipped by the
                    // continue below.
                    patologiaSelezionata.Create(patologieLevel2.Current, stack.GetAtomizedName(84), stack.GetAtomizedName(1));
                    bool selezionata = false;
                    while (patologiaSelezionata.MoveNext())
                    {
                        if (string.Equals(patologiaSelezionata.Current.Value, "true"))
                        {
                            selezionata = true;
                            break;
                        }
                    }
                    if (!selezionata)
                    {
                        continue;
                    }
                    // The first child with the primary name decides. If its value is non-empty, a
                    // fresh iterator reads it again. Otherwise the first child with the
                    // alternative name is used.
                    patologiaPrimariaTest.Create(patologieLevel2.Current, stack.GetAtomizedName(85), stack.GetAtomizedName(1));
                    string patologia;
                    if ((!patologiaPrimariaTest.MoveNext() ? "" : patologiaPrimariaTest.Current.Value).Length > 0)
                    {
                        patologiaPrimaria.Create(patologieLevel2.Current, stack.GetAtomizedName(85), stack.GetAtomizedName(1));
                        // Both iterators over the primary name return the first match, so the
                        // value tested and the value read are the same.
                        patologia = !patologiaPrimaria.MoveNext() ? "" : patologiaPrimaria.Current.Value;
                    }
                    else
                    {
                        patologiaAlternativa.Create(patologieLevel2.Current, stack.GetAtomizedName(86), stack.GetAtomizedName(1));
                        // A missing alternative child yields an empty patologia, which adds no
                        // token.
                        patologia = !patologiaAlternativa.MoveNext() ? "" : patologiaAlternativa.Current.Value;
                    }
                    // The value is wrapped as a text fragment. Only non-empty values produce a
                    // token, so a selected element with neither name filled adds nothing.
                    XPathNavigator patologiaRtf = stack.TextRtfConstruction(patologia, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl");
                    if (patologiaRtf.Value.Length > 0)
                    {
                        // Example: selected elements with values A and B in document order, plus
                        // an unselected C, give the fragment text PT=A;PT=B;
                        xmlQueryOutput_1.WriteStringUnchecked(string.Concat("PT=", patologiaRtf.Value, ";"));
                    }
                }
            }
            // Restores the main writer. testata1 holds the joined tokens, or is empty.
            XPathNavigator testata1 = stack.EndRtfConstruction(out xmlQueryOutput_1);
            // When no token was written, this branch emits nothing at all, unlike the other
            // branch, which always writes a section.
            if (testata1.Value.Length > 0)
            {
                // Same component, namespace and section code layout as the other branch. Only the
                // narrative and the entry differ.
                xmlQueryOutput_1.WriteStartElement("", "component", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                xmlQueryOutput_1.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteStartElementUnchecked("", "section", "urn:hl7-org:v3");
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteStartAttributeUnchecked("code");
                xmlQueryOutput_1.WriteStringUnchecked("48767-8");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.WriteStartAttributeUnchecked("codeSystem");
                xmlQueryOutput_1.WriteStringUnchecked("2.16.840.1.113883.6.1");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.WriteStartAttributeUnchecked("codeSystemName");
                xmlQueryOutput_1.WriteStringUnchecked("LOINC");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.WriteStartAttributeUnchecked("codeSystemVersion");
                xmlQueryOutput_1.WriteStringUnchecked("2.19");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.WriteStartAttributeUnchecked("displayName");
                xmlQueryOutput_1.WriteStringUnchecked("Annotation Comment");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteStartElementUnchecked("", "title", "urn:hl7-org:v3");
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteStringUnchecked("Annotazioni");
                xmlQueryOutput_1.WriteEndElementUnchecked("", "title", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteStartElementUnchecked("", "text", "urn:hl7-org:v3");
                xmlQueryOutput_1.StartElementContentUnchecked();
                // The narrative holds only the token line under ID testata1, which the single
                // entry below references as #testata1. diagnosi is not written in this branch.
                xmlQueryOutput_1.WriteStartElementUnchecked("", "content", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteStartAttributeUnchecked("ID");
                xmlQueryOutput_1.WriteStringUnchecked("testata1");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteStringUnchecked(testata1.Value);
                xmlQueryOutput_1.WriteEndElementUnchecked("", "content", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteStartElementUnchecked("", "br", "urn:hl7-org:v3");
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteEndElementUnchecked("", "br", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteEndElementUnchecked("", "text", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteStartElementUnchecked("", "entry", "urn:hl7-org:v3");
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteStartElementUnchecked("", "act", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteStartAttributeUnchecked("classCode");
                xmlQueryOutput_1.WriteStringUnchecked("ACT");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.WriteStartAttributeUnchecked("moodCode");
                xmlQueryOutput_1.WriteStringUnchecked("EVN");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteStartElementUnchecked("", "code", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteStartAttributeUnchecked("code");
                // The code value is the fixed label TESTATA1, with displayName Testata1 and the
                // same codeSystem attributes as above.
                xmlQueryOutput_1.WriteStringUnchecked("TESTATA1");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.WriteStartAttributeUnchecked("codeSystem");
                xmlQueryOutput_1.WriteStringUnchecked("2.16.840.1.113883.6.1");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.WriteStartAttributeUnchecked("codeSystemName");
                xmlQueryOutput_1.WriteStringUnchecked("LOINC");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.WriteStartAttributeUnchecked("codeSystemVersion");
                xmlQueryOutput_1.WriteStringUnchecked("2.19");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.WriteStartAttributeUnchecked("displayName");
                xmlQueryOutput_1.WriteStringUnchecked("Testata1");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteEndElementUnchecked("", "code", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteStartElementUnchecked("", "text", "urn:hl7-org:v3");
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteStartElementUnchecked("", "reference", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteStartAttributeUnchecked("value");
                xmlQueryOutput_1.WriteStringUnchecked("#testata1");
                xmlQueryOutput_1.WriteEndAttributeUnchecked();
                xmlQueryOutput_1.StartElementContentUnchecked();
                xmlQueryOutput_1.WriteEndElementUnchecked("", "reference", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteEndElementUnchecked("", "text", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteEndElementUnchecked("", "act", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteEndElementUnchecked("", "entry", "urn:hl7-org:v3");
                // Closes the section with the unchecked call and the component with the checked
                // one, balancing the starts made inside this if block.
                xmlQueryOutput_1.WriteEndElementUnchecked("", "section", "urn:hl7-org:v3");
                xmlQueryOutput_1.WriteEndElement();
            }
        }
    }
}
