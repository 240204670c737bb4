/*
 * For prescription type "02", ap writes a prestazioniSpecialistiche block with one
 * prestazioneSpecialistica per matching input element. Each entry gets a code read from a
 * qualifier, a description, and a quantity found by matching an id attribute against entries
 * elsewhere in the same ancestor. The quantity and id are then handed to at. After the loop ap
 * calls ar, and it always calls aq, which writes a prestazioniRicovero block only for type "03".
 * ar and at only forward their arguments to au and av in a different order, and all output goes
 * through the runtime's single shared writer.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class NormeVio {
    /// <summary>
    /// Most of the shared values are XPathNavigators, and two are strings, so the compiler cannot
    /// catch two same-typed arguments that have been swapped. ap takes them in the opposite order
    /// from the one it passes on to at, ar and aq, so each call must follow the callee's signature
    /// exactly.
    /// </summary>
    private static void ap(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator var_codiceEsenzione, XPathNavigator var_codiceEsenzioneConICD9, XPathNavigator var_flagEsenzionePatologia, XPathNavigator var_isEsenzionePerPatologia, XPathNavigator var_oscurata, XPathNavigator var_codice_motivo_per_non_sostituibile, XPathNavigator var_nota_prescizione, XPathNavigator var_quesito_diagnostico, XPathNavigator var_quesito, XPathNavigator var_codice_asl_assistito, XPathNavigator var_codice_regione_asl_assistito, XPathNavigator var_data_nascita_assistito, string var_codice_identificativo_istituzione, string var_numero_tessera, XPathNavigator var_urgenza_codice, XPathNavigator var_tipo_visita, XPathNavigator var_medico_firmatario_cf, XPathNavigator var_medico_titolare_cf, XPathNavigator var_tipo_medico_firmatario_impegnativa, XPathNavigator var_generaPromemoria, XPathNavigator var_flagRicElettronica, XPathNavigator var_tipo_modulo, XPathNavigator var_tipologia_della_ricetta_siss, XPathNavigator var_concessa, XPathNavigator var_tipologia_della_ricetta_mw, XPathNavigator var_tipo_di_prescrizione, XPathNavigator var_id_prescrizione) {
        XmlQueryOutput writer = runtime.Output;
        // The comparison is exact and ordinal, so "2" or " 02" skips this block. Because aq only
        // tests for "03", at most one of the two blocks is written for any given value.
        if (string.Equals(var_tipo_di_prescrizione.Value, "02")) {
            writer.WriteStartElementLocalName("prestazioniSpecialistiche");
            // The prefixes are declared on the wrapper element so that content written below it,
            // including content written by at and ar, can use them without declaring them again.
            writer.WriteNamespaceDeclaration("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
            writer.WriteNamespaceDeclaration("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            writer.WriteNamespaceDeclaration("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            writer.WriteNamespaceDeclaration("xsd", "http://www.w3.org/1999/XMLSchema");
            writer.WriteNamespaceDeclaration("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            writer.WriteNamespaceDeclaration("msxsl", "urn:schemas-microsoft-com:xslt");
            writer.WriteNamespaceDeclaration("tool", "http://www.sylenor.it/xslt-tools");
            writer.WriteNamespaceDeclaration("my", "my:my");
            // Each iterator is allocated once and reset with Create on every use. Nested loops
            // must each use a different iterator, because calling Create on an iterator that an
            // outer loop is still walking would restart that outer loop.
            ElementContentIterator requestIter = new ElementContentIterator();
            ElementContentIterator prestazioniIter = new ElementContentIterator();
            ElementContentIterator qualifiersIter = new ElementContentIterator();
            ElementContentIterator schemaCodeIter = new ElementContentIterator();
            ElementContentIterator valueIter = new ElementContentIterator();
            ElementContentIterator synonymIter = new ElementContentIterator();
            ElementContentIterator flagIter = new ElementContentIterator();
            ElementContentIterator sectionIter = new ElementContentIterator();
            ElementContentIterator groupIter = new ElementContentIterator();
            ElementContentIterator listIter = new ElementContentIterator();
            ElementContentIterator entryIter = new ElementContentIterator();
            ElementContentIterator quantitaIter = new ElementContentIterator();
            // These navigators are reused through SyncToNavigator. Moving them to attributes or
            // parents therefore leaves each iterator's own Current node untouched, which the loops
            // still need.
            XPathNavigator idNavigator = null;
            XPathNavigator parentNavigator = null;
            XPathNavigator entryNavigator = null;
            // Two levels of child elements are walked from the context, and every second-level
            // match becomes one prestazioneSpecialistica. If there are no matches, the wrapper is
            // written empty and ar still runs.
            for (requestIter.Create(context, runtime.GetAtomizedName(60), runtime.GetAtomizedName(1)); requestIter.MoveNext();) {
                for (prestazioniIter.Create(requestIter.Current, runtime.GetAtomizedName(61), runtime.GetAtomizedName(1)); prestazioniIter.MoveNext();) {
                    XPathNavigator prestazione = prestazioniIter.Current;
                    writer.WriteStartElementLocalName("prestazioneSpecialistica");
                    writer.StartElementContentUnchecked();
                    writer.WriteStartElementUnchecked("codicePrestazione");
                    writer.StartElementContentUnchecked();
                    string codicePrestazione = "";
                    bool codiceFound = false;
                    // The qualifier children are scanned in document order. The first one that
                    // carries a schema code equal to REF_030000 and also has a value child
                    // supplies the code, and the scan stops there. A qualifier with the right
                    // schema code but no value child is skipped. If nothing matches, the code
                    // stays empty.
                    qualifiersIter.Create(prestazione, runtime.GetAtomizedName(108), runtime.GetAtomizedName(1));
                    while (!codiceFound && qualifiersIter.MoveNext()) {
                        bool isRef = false;
                        for (schemaCodeIter.Create(qualifiersIter.Current, runtime.GetAtomizedName(109), runtime.GetAtomizedName(1)); schemaCodeIter.MoveNext();) {
                            // The match is case-sensitive and exact. A qualifier can have several
                            // schema-code children, and one match among them is enough.
                            if (string.Equals(schemaCodeIter.Current.Value, "REF_030000")) {
                                isRef = true;
                                break;
                            }
                        }

                        if (!isRef) continue;
                        valueIter.Create(qualifiersIter.Current, runtime.GetAtomizedName(110), runtime.GetAtomizedName(1));
                        if (valueIter.MoveNext()) {
                            codicePrestazione = valueIter.Current.Value;
                            codiceFound = true;
                        }
                    }

                    // XPath substring is 1-based, so a start of 3 drops the first two characters:
                    // "AB12345" becomes "12345". A code shorter than three characters, or an empty
                    // one, gives an empty element.
                    writer.WriteStringUnchecked((XsltFunctions.Substring(codicePrestazione, 3d)));
                    writer.WriteEndElementUnchecked("codicePrestazione");
                    writer.WriteStartElementUnchecked("descrizionePrestazione");
                    writer.StartElementContentUnchecked();
                    // Only the first matching child is used. When there is none, an empty text
                    // node is written, so descrizionePrestazione is always present even when it is
                    // empty.
                    synonymIter.Create(prestazione, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                    if (synonymIter.MoveNext())   {
                        writer.WriteStringUnchecked((synonymIter.Current.Value));
                    }
                    else {
                        writer.WriteStringUnchecked((""));
                    }

                    writer.WriteEndElementUnchecked("descrizionePrestazione");
                    // The id attribute is read through a separate navigator, and a missing
                    // attribute gives an empty string. The value is wrapped as a text result-tree
                    // fragment, so both later searches and at can read it through .Value.
                    idNavigator = XmlQueryRuntime.SyncToNavigator(idNavigator, prestazione);
                    XPathNavigator idAccertamento = runtime.TextRtfConstruction(idNavigator.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) ? idNavigator.Value : "", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/NormeVio.xsl");

                    // A child with the exact text "true" sets the flag. "True" or "1" do not. The
                    // flag decides which list, entry and quantity element names the quantity
                    // search below uses.
                    bool isFlagTrue = false;
                    for (flagIter.Create(prestazione, runtime.GetAtomizedName(111), runtime.GetAtomizedName(1)); flagIter.MoveNext();) {
                        if (string.Equals(flagIter.Current.Value, "true")) {
                            isFlagTrue = true;
                            break;
                        }
                    }

                    // The first search only finds out whether a matching entry has a quantity
                    // above zero. It runs only when the flag is not set, and it stops as soon as
                    // any positive quantity is seen.
                    bool hasQuantita = false;
                    if (!isFlagTrue) {
                        parentNavigator = XmlQueryRuntime.SyncToNavigator(parentNavigator, prestazione);
                        // The search scope is the grandparent of the current element. If either
                        // move up fails, because the element sits too close to the root, nothing
                        // is searched and hasQuantita stays false.
                        if (parentNavigator.MoveToParent() && parentNavigator.MoveToParent()) {
                            sectionIter.Create(parentNavigator, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                            while (!hasQuantita && sectionIter.MoveNext()) {
                                groupIter.Create(sectionIter.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                                while (!hasQuantita && groupIter.MoveNext()) {
                                    listIter.Create(groupIter.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                                    while (!hasQuantita && listIter.MoveNext()) {
                                        entryIter.Create(listIter.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                                        while (!hasQuantita && entryIter.MoveNext()) {
                                            entryNavigator = XmlQueryRuntime.SyncToNavigator(entryNavigator, entryIter.Current);
                                            // An entry matches when its id attribute equals the
                                            // element's id exactly. When the element has no id
                                            // attribute the compared value is empty, so it can
                                            // still match entries whose id attribute is present
                                            // but empty.
                                            if (entryNavigator.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) && string.Equals(entryNavigator.Value, idAccertamento.Value)) {
                                                for (quantitaIter.Create(entryIter.Current, runtime.GetAtomizedName(112), runtime.GetAtomizedName(1)); quantitaIter.MoveNext();) {
                                                    // Text that is not numeric, including an empty
                                                    // string, converts to NaN. NaN is not greater than
                                                    // zero, so such values never set hasQuantita. "0"
                                                    // and negative numbers do not set it either.
                                                    if (XsltConvert.ToDouble(quantitaIter.Current.Value) > 0d) {
                                                        hasQuantita = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // These lines pick the element names for the second search. Flag set: list
                    // 113, entry 114, quantity 53. Flag not set but a positive quantity was found:
                    // list 50, entry 51, quantity 112. Flag not set and no positive quantity: list
                    // 50, entry 51, quantity 53.
                    int listName = isFlagTrue ? 113 : 50;
                    int entryName = isFlagTrue ? 114 : 51;
                    int quantitaName = (!isFlagTrue && hasQuantita) ? 112 : 53;
                    string quantita = "";
                    bool quantitaFound = false;
                    // The second search runs in the same grandparent scope. The first entry whose
                    // id matches and that has a child with the chosen quantity name supplies the
                    // raw text. An id-matching entry without that child is passed over, and the
                    // walk goes on to later entries.
                    parentNavigator = XmlQueryRuntime.SyncToNavigator(parentNavigator, prestazione);
                    if (parentNavigator.MoveToParent() && parentNavigator.MoveToParent()) {
                        sectionIter.Create(parentNavigator, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                        while (!quantitaFound && sectionIter.MoveNext()) {
                            groupIter.Create(sectionIter.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                            while (!quantitaFound && groupIter.MoveNext()) {
                                listIter.Create(groupIter.Current, runtime.GetAtomizedName(listName), runtime.GetAtomizedName(1));
                                while (!quantitaFound && listIter.MoveNext()) {
                                    entryIter.Create(listIter.Current, runtime.GetAtomizedName(entryName), runtime.GetAtomizedName(1));
                                    while (!quantitaFound && entryIter.MoveNext()) {
                                        entryNavigator = XmlQueryRuntime.SyncToNavigator(entryNavigator, entryIter.Current);
                                        if (entryNavigator.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) && string.Equals(entryNavigator.Value, idAccertamento.Value)) {
                                            // Only the first quantity child of the matched entry
                                            // is read. Its text is kept as it is, with no numeric
                                            // check here, so a "0" or a non-numeric value can
                                            // still be passed on.
                                            quantitaIter.Create(entryIter.Current, runtime.GetAtomizedName(quantitaName), runtime.GetAtomizedName(1));
                                            if (quantitaIter.MoveNext()) {
                                                quantita = quantitaIter.Current.Value;
                                                quantitaFound = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The quantity text, which is empty when none was found, is wrapped as a
                    // fragment just as the id is. at writes the rest of this entry's content
                    // inside the still-open prestazioneSpecialistica.
                    at(runtime, prestazione, runtime.TextRtfConstruction(quantita, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/NormeVio.xsl"), idAccertamento, var_id_prescrizione, var_tipo_di_prescrizione, var_tipologia_della_ricetta_mw, var_concessa, var_tipologia_della_ricetta_siss, var_tipo_modulo, var_flagRicElettronica, var_generaPromemoria, var_tipo_medico_firmatario_impegnativa, var_medico_titolare_cf, var_medico_firmatario_cf, var_tipo_visita, var_urgenza_codice, var_numero_tessera, var_codice_identificativo_istituzione, var_data_nascita_assistito, var_codice_regione_asl_assistito, var_codice_asl_assistito, var_quesito, var_quesito_diagnostico, var_nota_prescizione, var_codice_motivo_per_non_sostituibile, var_oscurata, var_isEsenzionePerPatologia, var_flagEsenzionePatologia, var_codiceEsenzioneConICD9, var_codiceEsenzione);
                    // This closes prestazioneSpecialistica. It must stay paired with the
                    // WriteStartElementLocalName at the top of the loop body, or the writer's
                    // element nesting breaks.
                    writer.WriteEndElement();
                }

            }

            // ar runs once, after all entries and with the original context. Whatever it emits
            // lands inside prestazioniSpecialistiche, after the last entry and before the wrapper
            // closes on the next line.
            ar(runtime, context, var_id_prescrizione, var_tipo_di_prescrizione, var_tipologia_della_ricetta_mw, var_concessa, var_tipologia_della_ricetta_siss, var_tipo_modulo, var_flagRicElettronica, var_generaPromemoria, var_tipo_medico_firmatario_impegnativa, var_medico_titolare_cf, var_medico_firmatario_cf, var_tipo_visita, var_urgenza_codice, var_numero_tessera, var_codice_identificativo_istituzione, var_data_nascita_assistito, var_codice_regione_asl_assistito, var_codice_asl_assistito, var_quesito, var_quesito_diagnostico, var_nota_prescizione, var_codice_motivo_per_non_sostituibile, var_oscurata, var_isEsenzionePerPatologia, var_flagEsenzionePatologia, var_codiceEsenzioneConICD9, var_codiceEsenzione);
            writer.WriteEndElement();
        }

        // aq is called on every path, including after the "02" block, and applies its own "03"
        // test. The call order therefore fixes where any ricovero output appears relative to the
        // specialist block.
        aq(runtime, context, var_id_prescrizione, var_tipo_di_prescrizione, var_tipologia_della_ricetta_mw, var_concessa, var_tipologia_della_ricetta_siss, var_tipo_modulo, var_flagRicElettronica, var_generaPromemoria, var_tipo_medico_firmatario_impegnativa, var_medico_titolare_cf, var_medico_firmatario_cf, var_tipo_visita, var_urgenza_codice, var_numero_tessera, var_codice_identificativo_istituzione, var_data_nascita_assistito, var_codice_regione_asl_assistito, var_codice_asl_assistito, var_quesito, var_quesito_diagnostico, var_nota_prescizione, var_codice_motivo_per_non_sostituibile, var_oscurata, var_isEsenzionePerPatologia, var_flagEsenzionePatologia, var_codiceEsenzioneConICD9, var_codiceEsenzione);
    }

    /// <summary>
    /// For prescription type "03", aq writes a single prestazioniRicovero containing one
    /// prestazioneRicovero, however many input elements exist. Only the first available description
    /// is used, together with the diagnostic question and the prescription note.
    /// </summary>
    private static void aq(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator var_id_prescrizione, XPathNavigator var_tipo_di_prescrizione, XPathNavigator var_tipologia_della_ricetta_mw, XPathNavigator var_concessa, XPathNavigator var_tipologia_della_ricetta_siss, XPathNavigator var_tipo_modulo, XPathNavigator var_flagRicElettronica, XPathNavigator var_generaPromemoria, XPathNavigator var_tipo_medico_firmatario_impegnativa, XPathNavigator var_medico_titolare_cf, XPathNavigator var_medico_firmatario_cf, XPathNavigator var_tipo_visita, XPathNavigator var_urgenza_codice, string var_numero_tessera, string var_codice_identificativo_istituzione, XPathNavigator var_data_nascita_assistito, XPathNavigator var_codice_regione_asl_assistito, XPathNavigator var_codice_asl_assistito, XPathNavigator var_quesito, XPathNavigator var_quesito_diagnostico, XPathNavigator var_nota_prescizione, XPathNavigator var_codice_motivo_per_non_sostituibile, XPathNavigator var_oscurata, XPathNavigator var_isEsenzionePerPatologia, XPathNavigator var_flagEsenzionePatologia, XPathNavigator var_codiceEsenzioneConICD9, XPathNavigator var_codiceEsenzione) {
        XmlQueryOutput writer = runtime.Output;
        if (string.Equals(var_tipo_di_prescrizione.Value, "03")) {
            writer.WriteStartElementLocalName("prestazioniRicovero");
            writer.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
            writer.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            writer.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            writer.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
            writer.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            writer.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            writer.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
            writer.WriteNamespaceDeclarationUnchecked("my", "my:my");
            // Attribute and namespace output for the wrapper ends here, so nothing that is an
            // attribute may be written to prestazioniRicovero after this call.
            writer.StartElementContentUnchecked();
            writer.WriteStartElementUnchecked("prestazioneRicovero");
            writer.StartElementContentUnchecked();
            writer.WriteStartElementUnchecked("motivoRicovero");
            writer.StartElementContentUnchecked();
            ElementContentIterator requestIter = new ElementContentIterator();
            ElementContentIterator prestazioniIter = new ElementContentIterator();
            ElementContentIterator synonymIter = new ElementContentIterator();
            string descrizione = "";
            bool descrizioneFound = false;
            // The loops walk the same two levels of children as ap and stop at the first element
            // that has a description child. Elements without one are skipped, and if none has one
            // the description stays empty.
            requestIter.Create(context, runtime.GetAtomizedName(60), runtime.GetAtomizedName(1));
            while (!descrizioneFound && requestIter.MoveNext()) {
                prestazioniIter.Create(requestIter.Current, runtime.GetAtomizedName(61), runtime.GetAtomizedName(1));
                while (!descrizioneFound && prestazioniIter.MoveNext()) {
                    synonymIter.Create(prestazioniIter.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                    if (synonymIter.MoveNext()) {
                        descrizione = synonymIter.Current.Value;
                        descrizioneFound = true;
                    }
                }
            }

            // The text is the description, " - ", and the diagnostic question value. For example,
            // "Visita" and "Dolore" give "Visita - Dolore". With no description found the result
            // is " - Dolore", and the separator is always present.
            writer.WriteStringUnchecked((string.Concat(descrizione, " - ", var_quesito_diagnostico.Value)));
            writer.WriteEndElementUnchecked("motivoRicovero");
            writer.WriteStartElementUnchecked("schedaAmmissione");
            writer.StartElementContentUnchecked();
            // The note value is written as it is into schedaAmmissione, and an empty note gives an
            // empty element.
            writer.WriteStringUnchecked((var_nota_prescizione.Value));
            writer.WriteEndElementUnchecked("schedaAmmissione");
            writer.WriteEndElementUnchecked("prestazioneRicovero");
            // This closes prestazioniRicovero, which was opened with WriteStartElementLocalName.
            // The two inner elements were already closed by name.
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// ar writes nothing itself. Its parameter list follows the order ap uses when calling it.
    /// </summary>
    private static void ar(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator var_id_prescrizione, XPathNavigator var_tipo_di_prescrizione, XPathNavigator var_tipologia_della_ricetta_mw, XPathNavigator var_concessa, XPathNavigator var_tipologia_della_ricetta_siss, XPathNavigator var_tipo_modulo, XPathNavigator var_flagRicElettronica, XPathNavigator var_generaPromemoria, XPathNavigator var_tipo_medico_firmatario_impegnativa, XPathNavigator var_medico_titolare_cf, XPathNavigator var_medico_firmatario_cf, XPathNavigator var_tipo_visita, XPathNavigator var_urgenza_codice, string var_numero_tessera, string var_codice_identificativo_istituzione, XPathNavigator var_data_nascita_assistito, XPathNavigator var_codice_regione_asl_assistito, XPathNavigator var_codice_asl_assistito, XPathNavigator var_quesito, XPathNavigator var_quesito_diagnostico, XPathNavigator var_nota_prescizione, XPathNavigator var_codice_motivo_per_non_sostituibile, XPathNavigator var_oscurata, XPathNavigator var_isEsenzionePerPatologia, XPathNavigator var_flagEsenzionePatologia, XPathNavigator var_codiceEsenzioneConICD9, XPathNavigator var_codiceEsenzione) {
        XmlQueryOutput writer = runtime.Output;
        // The arguments are passed in the reverse of ar's own parameter order, so the exemption
        // code comes first and the prescription id comes last, matching ap's order.
        au(runtime, context, var_codiceEsenzione, var_codiceEsenzioneConICD9, var_flagEsenzionePatologia, var_isEsenzionePerPatologia, var_oscurata, var_codice_motivo_per_non_sostituibile, var_nota_prescizione, var_quesito_diagnostico, var_quesito, var_codice_asl_assistito, var_codice_regione_asl_assistito, var_data_nascita_assistito, var_codice_identificativo_istituzione, var_numero_tessera, var_urgenza_codice, var_tipo_visita, var_medico_firmatario_cf, var_medico_titolare_cf, var_tipo_medico_firmatario_impegnativa, var_generaPromemoria, var_flagRicElettronica, var_tipo_modulo, var_tipologia_della_ricetta_siss, var_concessa, var_tipologia_della_ricetta_mw, var_tipo_di_prescrizione, var_id_prescrizione);
    }

    /// <summary>
    /// at receives the per-entry quantity fragment and the id fragment ahead of the shared values.
    /// The current prestazioneSpecialistica is still open in the writer while at runs.
    /// </summary>
    private static void at(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator var_prescrizioni_quantita, XPathNavigator var_io_id_prescrizione_accertamento, XPathNavigator var_id_prescrizione, XPathNavigator var_tipo_di_prescrizione, XPathNavigator var_tipologia_della_ricetta_mw, XPathNavigator var_concessa, XPathNavigator var_tipologia_della_ricetta_siss, XPathNavigator var_tipo_modulo, XPathNavigator var_flagRicElettronica, XPathNavigator var_generaPromemoria, XPathNavigator var_tipo_medico_firmatario_impegnativa, XPathNavigator var_medico_titolare_cf, XPathNavigator var_medico_firmatario_cf, XPathNavigator var_tipo_visita, XPathNavigator var_urgenza_codice, string var_numero_tessera, string var_codice_identificativo_istituzione, XPathNavigator var_data_nascita_assistito, XPathNavigator var_codice_regione_asl_assistito, XPathNavigator var_codice_asl_assistito, XPathNavigator var_quesito, XPathNavigator var_quesito_diagnostico, XPathNavigator var_nota_prescizione, XPathNavigator var_codice_motivo_per_non_sostituibile, XPathNavigator var_oscurata, XPathNavigator var_isEsenzionePerPatologia, XPathNavigator var_flagEsenzionePatologia, XPathNavigator var_codiceEsenzioneConICD9, XPathNavigator var_codiceEsenzione) {
        XmlQueryOutput writer = runtime.Output;
        // The quantity and id stay in front, and the remaining shared values are passed in the
        // reverse of at's own order. av's signature must match that sequence.
        av(runtime, context, var_prescrizioni_quantita, var_io_id_prescrizione_accertamento, var_codiceEsenzione, var_codiceEsenzioneConICD9, var_flagEsenzionePatologia, var_isEsenzionePerPatologia, var_oscurata, var_codice_motivo_per_non_sostituibile, var_nota_prescizione, var_quesito_diagnostico, var_quesito, var_codice_asl_assistito, var_codice_regione_asl_assistito, var_data_nascita_assistito, var_codice_identificativo_istituzione, var_numero_tessera, var_urgenza_codice, var_tipo_visita, var_medico_firmatario_cf, var_medico_titolare_cf, var_tipo_medico_firmatario_impegnativa, var_generaPromemoria, var_flagRicElettronica, var_tipo_modulo, var_tipologia_della_ricetta_siss, var_concessa, var_tipologia_della_ricetta_mw, var_tipo_di_prescrizione, var_id_prescrizione);
    }
}
