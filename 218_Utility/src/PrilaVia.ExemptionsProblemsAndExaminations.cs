/*
 * Builds three sections of an XML output document from an XPathNavigator context, using the XSLT
 * runtime's XmlQueryOutput writer: a list of exemptions, a list of problems, and a list of
 * prescriptions or examinations. j writes the first two sections and then hands control to k,
 * which writes the third and finally calls l, so the sections come out in that fixed order as
 * siblings. Each section walks child elements that are matched by atomized name and namespace
 * through reusable ElementContentIterator values. It also copies or reshapes their text into
 * output elements and attributes. All writing goes through the shared runtime.Output, except where
 * k briefly redirects it to build a fragment.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;
using System.CodeDom.Compiler;

public static partial class PrilaVia {

    /// <summary>
    /// Writes Elenco_esenzioni and then Elenco_problemi, and calls k last. Helpers u and d run
    /// inside their sections, and e once for each problem. Iterators and node sequences are
    /// declared once, outside the loops, and are re-created or reused for each node, so none of
    /// them carries values from one exemption to the next.
    /// </summary>
    private static void j(XmlQueryRuntime runtime, XPathNavigator context) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("Elenco_esenzioni");
        ElementContentIterator exemptionListIterator = default(ElementContentIterator);
        ElementContentIterator exemptionIterator = default(ElementContentIterator);
        ElementContentIterator codeIterator = default(ElementContentIterator);
        // Starts as null because XmlQueryNodeSequence.CreateOrReuse allocates on first use and
        // clears the same instance for each later exemption.
        XmlQueryNodeSequence releaseDates = null;
        ElementContentIterator releaseDateIterator = default(ElementContentIterator);
        XmlQueryNodeSequence expiryDates = null;
        ElementContentIterator expiryDateIterator = default(ElementContentIterator);
        ElementContentIterator nameIterator = default(ElementContentIterator);
        // Two-level walk: every matching list element under the context, then every matching entry
        // inside each list. Both are matched by atomized name index and namespace index 1.
        exemptionListIterator.Create(context, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
        while (exemptionListIterator.MoveNext()) {
            exemptionIterator.Create(exemptionListIterator.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
            while (exemptionIterator.MoveNext()) {
                codeIterator.Create(exemptionIterator.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
                // Only the first matching child is read. If there is no such child, the code is
                // empty and the whole ESENZIONE element is skipped, so nothing is written for that
                // entry.
                string code = (codeIterator.MoveNext() ? codeIterator.Current.Value : "");
                if (code.Length > 0) {
                    output.WriteStartElementLocalName("ESENZIONE");
                    // The patient reference attribute is written as the constant "1" for every
                    // exemption.
                    output.WriteStartAttributeUnchecked("io_id_paziente");
                    output.WriteStringUnchecked("1");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteStartElementUnchecked("CODICE_ESENZIONE");
                    output.WriteStartAttributeUnchecked("tipo_codice");
                    output.WriteStringUnchecked("NAZ_IT");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("codice");
                    string exemptionCode;
                    // XsltFunctions.Substring is 1-based like XPath substring(). A code that
                    // starts with "0" is cut to its first four characters when those match one of
                    // the listed prefixes, and otherwise to three. Codes that start with anything
                    // else are kept whole. Examples: "0A021" gives "0A02", "048XY" gives "048",
                    // "A123" stays "A123". A two-character code "0A" passes through both cuts
                    // unchanged.
                    if (string.Equals(XsltFunctions.Substring(code, 1d, 1d), "0")) {
                        string codePrefix = XsltFunctions.Substring(code, 1d, 4d);
                        if (string.Equals(codePrefix, "0A02")
                            || string.Equals(codePrefix, "0B02")
                            || string.Equals(codePrefix, "0C02")
                            || string.Equals(codePrefix, "0A31")
                            || string.Equals(codePrefix, "0031")) {
                            exemptionCode = codePrefix;
                        }
                        else {
                            exemptionCode = XsltFunctions.Substring(code, 1d, 3d);
                        }
                    }
                    else {
                        exemptionCode = code;
                    }
                    // TextRtfConstruction wraps the chosen string as a text fragment, and .Value
                    // reads it back as the attribute text.
                    output.WriteStringUnchecked(runtime.TextRtfConstruction(exemptionCode, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/PrilaVia.xsl").Value);
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("CODICE_ESENZIONE");
                    output.WriteStartElementLocalName("data_rilascio");
                    // The date nodes are cloned into a sequence so that i can be given the whole
                    // set in one call while data_rilascio is open. Any content i writes lands
                    // inside that element.
                    releaseDates = XmlQueryNodeSequence.CreateOrReuse(releaseDates);
                    releaseDateIterator.Create(exemptionIterator.Current, runtime.GetAtomizedName(28), runtime.GetAtomizedName(1));
                    while (releaseDateIterator.MoveNext()) {
                        releaseDates.AddClone(releaseDateIterator.Current);
                    }
                    i(runtime, releaseDates);
                    output.WriteEndElement();
                    output.WriteStartElementLocalName("data_scadenza");
                    // Same pattern as the release dates, using a different child name, inside
                    // data_scadenza.
                    expiryDates = XmlQueryNodeSequence.CreateOrReuse(expiryDates);
                    expiryDateIterator.Create(exemptionIterator.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
                    while (expiryDateIterator.MoveNext()) {
                        expiryDates.AddClone(expiryDateIterator.Current);
                    }
                    i(runtime, expiryDates);
                    output.WriteEndElement();
                    // numero_esenzione and codice_icd9_cm are always written as empty elements.
                    output.WriteStartElementUnchecked("numero_esenzione");
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("numero_esenzione");
                    output.WriteStartElementUnchecked("nome_esenzione");
                    output.StartElementContentUnchecked();
                    nameIterator.Create(exemptionIterator.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                    // Takes the name from the first matching child, or an empty string if there is
                    // none.
                    output.WriteStringUnchecked((nameIterator.MoveNext() ? nameIterator.Current.Value : ""));
                    output.WriteEndElementUnchecked("nome_esenzione");
                    output.WriteStartElementUnchecked("codice_icd9_cm");
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("codice_icd9_cm");
                    // Closes ESENZIONE, which was opened with WriteStartElementLocalName and so is
                    // closed with the general WriteEndElement.
                    output.WriteEndElement();
                }
            }
        }
        // Called after all exemptions but before the closing tag, so whatever u writes still falls
        // inside Elenco_esenzioni.
        u(runtime, context);
        output.WriteEndElement();
        output.WriteStartElementLocalName("Elenco_problemi");
        // d runs immediately after the problem list opens, ahead of every entry produced by the
        // loop below.
        d(runtime, context);
        // Counts every problem entry across all problem lists, starting at 1 for the first entry.
        // The value is passed to e twice, as a double.
        int problemNumber = 0;
        ElementContentIterator problemListIterator = default(ElementContentIterator);
        ElementContentIterator problemIterator = default(ElementContentIterator);
        ElementContentIterator filledCheckIterator = default(ElementContentIterator);
        ElementContentIterator emptyCheckIterator = default(ElementContentIterator);
        problemListIterator.Create(context, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
        while (problemListIterator.MoveNext()) {
            problemIterator.Create(problemListIterator.Current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
            while (problemIterator.MoveNext()) {
                problemNumber++;
                // An entry counts as suspected only when its first non-empty child with name index
                // 15 is found and the entry also has a child with name index 10 whose text is
                // empty. If every index-15 child is empty or missing, the outer loop ends with the
                // flag false. After the first non-empty index-15 child, the outer loop breaks
                // whatever the inner search found.
                bool isSuspected = false;
                filledCheckIterator.Create(problemIterator.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                while (filledCheckIterator.MoveNext()) {
                    if (!string.Equals(filledCheckIterator.Current.Value, "")) {
                        emptyCheckIterator.Create(problemIterator.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                        while (emptyCheckIterator.MoveNext()) {
                            if (string.Equals(emptyCheckIterator.Current.Value, "")) {
                                isSuspected = true;
                                break;
                            }
                        }
                        break;
                    }
                }
                // e receives the same number twice, plus the status text "sospetto" or "finale".
                // Example: a second entry with a filled index-15 child and an empty index-10 child
                // gives e(…, 2, "sospetto", 2).
                if (isSuspected) {
                    e(runtime, problemIterator.Current, XsltConvert.ToDouble(problemNumber), "sospetto", XsltConvert.ToDouble(problemNumber));
                }
                else {
                    e(runtime, problemIterator.Current, XsltConvert.ToDouble(problemNumber), "finale", XsltConvert.ToDouble(problemNumber));
                }
            }
        }
        output.WriteEndElement();
        // Called after Elenco_problemi is closed, so the section k writes is a sibling of it, not
        // a child.
        k(runtime, context);
    }

    /// <summary>
    /// Writes Elenco_prescrizioni_accertamenti. Each entry with a recognised type becomes one
    /// PRESCRIZIONE_ACCERTAMENTO element that carries a typed, numbered id, dates, codes and result
    /// text. Then t is called for that entry with its id prefix. s runs inside the section after
    /// all entries, and l after the section is closed.
    /// </summary>
    private static void k(XmlQueryRuntime runtime, XPathNavigator context) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("Elenco_prescrizioni_accertamenti");
        // Counts only the entries that get written. Skipped entries do not advance it, so the ids
        // stay consecutive.
        int prescriptionNumber = 0;
        ElementContentIterator prescriptionListIterator = default(ElementContentIterator);
        ElementContentIterator prescriptionIterator = default(ElementContentIterator);
        ElementContentIterator typeIterator = default(ElementContentIterator);
        ElementContentIterator senderIterator = default(ElementContentIterator);
        XmlQueryNodeSequence requestDates = null;
        ElementContentIterator requestDateIterator = default(ElementContentIterator);
        ElementContentIterator executionCheckIterator = default(ElementContentIterator);
        XmlQueryNodeSequence executionDates = null;
        ElementContentIterator executionDateIterator = default(ElementContentIterator);
        ElementContentIterator tariffCodeIterator = default(ElementContentIterator);
        XPathNavigator tariffCodeNavigator = null;
        ElementContentIterator prescriptionCodeIterator = default(ElementContentIterator);
        XPathNavigator prescriptionCodeNavigator = null;
        ElementContentIterator nameIterator = default(ElementContentIterator);
        ElementContentIterator shortResultIterator = default(ElementContentIterator);
        ElementContentIterator reportIterator = default(ElementContentIterator);
        ElementContentIterator notesCheckIterator = default(ElementContentIterator);
        ElementContentIterator notesIterator = default(ElementContentIterator);
        prescriptionListIterator.Create(context, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
        while (prescriptionListIterator.MoveNext()) {
            prescriptionIterator.Create(prescriptionListIterator.Current, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
            while (prescriptionIterator.MoveNext()) {
                bool isStructure = false;
                bool isLaboratory = false;
                bool isVisit = false;
                bool isOther = false;
                // Every type child is checked, so more than one flag can be set. Unrecognised
                // values set nothing.
                typeIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                while (typeIterator.MoveNext()) {
                    string type = typeIterator.Current.Value;
                    if (string.Equals(type, "S")) {
                        isStructure = true;
                    }
                    else if (string.Equals(type, "L")) {
                        isLaboratory = true;
                    }
                    else if (string.Equals(type, "V")) {
                        isVisit = true;
                    }
                    else if (string.Equals(type, "A")) {
                        isOther = true;
                    }
                }
                // An entry with no S, L, V or A type is skipped entirely: no element is written
                // and the counter does not advance.
                if (!isStructure && !isLaboratory && !isVisit && !isOther) {
                    continue;
                }
                prescriptionNumber++;
                output.WriteStartElementLocalName("PRESCRIZIONE_ACCERTAMENTO");
                output.WriteStartAttributeUnchecked("io_id_paziente");
                output.WriteStringUnchecked("1");
                output.WriteEndAttributeUnchecked();
                // StartRtfConstruction redirects output to a temporary fragment, and
                // EndRtfConstruction restores the real writer. The prefix is kept as a navigator
                // because it is used twice: in the id attribute and again when t is called.
                runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/PrilaVia.xsl", out output);
                // When several flags are set, the first in the order S, L, V, A decides the
                // prefix.
                if (isStructure) {
                    output.WriteStringUnchecked("STR_");
                }
                else if (isLaboratory) {
                    output.WriteStringUnchecked("LAB_");
                }
                else if (isVisit) {
                    output.WriteStringUnchecked("VIS_");
                }
                else if (isOther) {
                    output.WriteStringUnchecked("VARIE_");
                }
                XPathNavigator idPrefix = runtime.EndRtfConstruction(out output);
                // The still-open PRESCRIZIONE_ACCERTAMENTO receives this attribute next to
                // io_id_paziente.
                output.WriteStartAttributeLocalName("io_id_prescrizione");
                output.WriteStringUnchecked(idPrefix.Value);
                // The counter goes through double to string, so the third written entry of type L
                // gets the id "LAB_3".
                output.WriteStringUnchecked(XsltConvert.ToString(XsltConvert.ToDouble(prescriptionNumber)));
                output.WriteEndAttribute();
                // The parent reference is always written with an empty io_id_prescrizione.
                output.WriteStartElementLocalName("PRESCRIZIONE_PADRE");
                output.WriteStartAttributeUnchecked("io_id_prescrizione");
                output.WriteStringUnchecked("");
                output.WriteEndAttributeUnchecked();
                output.WriteEndElement();
                output.WriteStartElementUnchecked("rowid_esterno");
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("rowid_esterno");
                output.WriteStartElementUnchecked("io_nome_mittente_accertamento");
                output.StartElementContentUnchecked();
                // Reads the first child with name index 13. nome_prescrizione is filled from this
                // same child further down.
                senderIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                output.WriteStringUnchecked((senderIterator.MoveNext() ? senderIterator.Current.Value : ""));
                output.WriteEndElementUnchecked("io_nome_mittente_accertamento");
                output.WriteStartElementLocalName("data_richiesta");
                requestDates = XmlQueryNodeSequence.CreateOrReuse(requestDates);
                // data_richiesta is filled by i from every child with name index 11.
                requestDateIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                while (requestDateIterator.MoveNext()) {
                    requestDates.AddClone(requestDateIterator.Current);
                }
                i(runtime, requestDates);
                output.WriteEndElement();
                output.WriteStartElementLocalName("data_esecuzione");
                // data_esecuzione uses the index-35 children if at least one of them has text, and
                // otherwise falls back to the index-11 request-date children. Example: if every
                // index-35 child is empty or there are none, the request dates are repeated here.
                // When the check passes, every index-35 node, including empty ones, is collected.
                bool hasExecutionDate = false;
                executionCheckIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(35), runtime.GetAtomizedName(1));
                while (executionCheckIterator.MoveNext()) {
                    if (!string.Equals(executionCheckIterator.Current.Value, "")) {
                        hasExecutionDate = true;
                        break;
                    }
                }
                executionDates = XmlQueryNodeSequence.CreateOrReuse(executionDates);
                if (hasExecutionDate) {
                    executionDateIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(35), runtime.GetAtomizedName(1));
                }
                else {
                    executionDateIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                }
                while (executionDateIterator.MoveNext()) {
                    executionDates.AddClone(executionDateIterator.Current);
                }
                i(runtime, executionDates);
                output.WriteEndElement();
                output.WriteStartElementUnchecked("codice_mw_prescrizione");
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("codice_mw_prescrizione");
                output.WriteStartElementUnchecked("codice_nomenclatore_tariffario");
                output.StartElementContentUnchecked();
                // Finds the first index-36 child whose attribute with name index 12 equals
                // "minsan" and uses its text. The result is empty if no child matches.
                string tariffCode = "";
                tariffCodeIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(36), runtime.GetAtomizedName(1));
                while (tariffCodeIterator.MoveNext()) {
                    // SyncToNavigator keeps a separate navigator positioned on the current node,
                    // so MoveToAttribute does not disturb the iterator's own position.
                    tariffCodeNavigator = SyncToNavigator(tariffCodeNavigator, tariffCodeIterator.Current);
                    if (tariffCodeNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(1)) && string.Equals(tariffCodeNavigator.Value, "minsan")) {
                        tariffCode = tariffCodeIterator.Current.Value;
                        break;
                    }
                }
                output.WriteStringUnchecked(tariffCode);
                output.WriteEndElementUnchecked("codice_nomenclatore_tariffario");
                output.WriteStartElementUnchecked("codice_esterno");
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("codice_esterno");
                output.WriteStartElementUnchecked("tipo_codice_esterno");
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("tipo_codice_esterno");
                // A second pass over the same index-36 children writes one CODICE_PRESCRIZIONE for
                // each child whose attribute is present but is not "minsan". Children that lack
                // the attribute are left out of both passes.
                prescriptionCodeIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(36), runtime.GetAtomizedName(1));
                while (prescriptionCodeIterator.MoveNext()) {
                    prescriptionCodeNavigator = SyncToNavigator(prescriptionCodeNavigator, prescriptionCodeIterator.Current);
                    if (prescriptionCodeNavigator.MoveToAttribute(runtime.GetAtomizedName(12), runtime.GetAtomizedName(1)) && !string.Equals(prescriptionCodeNavigator.Value, "minsan")) {
                        output.WriteStartElementUnchecked("CODICE_PRESCRIZIONE");
                        output.WriteStartAttributeUnchecked("tipo_codice");
                        // The attribute value becomes the code type, and the element's text
                        // becomes the code.
                        output.WriteStringUnchecked(prescriptionCodeNavigator.Value);
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("codice");
                        output.WriteStringUnchecked(prescriptionCodeIterator.Current.Value);
                        output.WriteEndAttributeUnchecked();
                        output.StartElementContentUnchecked();
                        output.WriteEndElementUnchecked("CODICE_PRESCRIZIONE");
                    }
                }
                output.WriteStartElementUnchecked("nome_prescrizione");
                output.StartElementContentUnchecked();
                nameIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                output.WriteStringUnchecked((nameIterator.MoveNext() ? nameIterator.Current.Value : ""));
                output.WriteEndElementUnchecked("nome_prescrizione");
                output.WriteStartElementUnchecked("risultato_valore_breve");
                output.StartElementContentUnchecked();
                // Both risultato_valore_breve and risultato_referto start with the text of the
                // first index-37 child.
                shortResultIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(37), runtime.GetAtomizedName(1));
                output.WriteStringUnchecked((shortResultIterator.MoveNext() ? shortResultIterator.Current.Value : ""));
                output.WriteEndElementUnchecked("risultato_valore_breve");
                output.WriteStartElementUnchecked("risultato_referto");
                output.StartElementContentUnchecked();
                reportIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(37), runtime.GetAtomizedName(1));
                output.WriteStringUnchecked((reportIterator.MoveNext() ? reportIterator.Current.Value : ""));
                // Notes are appended inside risultato_referto after the report text, prefixed by
                // "Note: ". This happens only when some index-6 child has text. The text written
                // is that of the first index-6 child.
                bool hasNotes = false;
                notesCheckIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                while (notesCheckIterator.MoveNext()) {
                    if (!string.Equals(notesCheckIterator.Current.Value, "")) {
                        hasNotes = true;
                        break;
                    }
                }
                if (hasNotes) {
                    output.WriteStringUnchecked("Note: ");
                    notesIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                    output.WriteStringUnchecked((notesIterator.MoveNext() ? notesIterator.Current.Value : ""));
                }
                output.WriteEndElementUnchecked("risultato_referto");
                output.WriteStartElementUnchecked("risultato_valori_normali");
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("risultato_valori_normali");
                // Called before the entry is closed, so anything t writes becomes part of this
                // PRESCRIZIONE_ACCERTAMENTO.
                t(runtime, prescriptionIterator.Current, idPrefix);
                output.WriteEndElement();
            }
        }
        // s runs after the last entry while the section is still open. l runs after it closes, so
        // its output follows the section.
        s(runtime, context);
        output.WriteEndElement();
        l(runtime, context);
    }
}
