/*
 * Writes prescription header elements, then one record for each distinct item, to the XSLT query
 * output. ad writes the fixed header elements and then calls ae. ae walks the item elements under
 * each group and skips any item whose key repeats an earlier one. For each remaining item it
 * builds the field values as temporary result trees and hands them to f. ab and ac turn date and
 * time strings into digits only, and the private helpers read child values or gather sibling items
 * by atomized name index. Every StartRtfConstruction is paired with EndRtfConstruction, which puts
 * the real writer back into output before the next write.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA {
    /// <summary>
    /// Base URI passed to TextRtfConstruction in ab.
    /// </summary>
    private const string ToolsTemplateUri = "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl";
    /// <summary>
    /// Base URI for every temporary result tree built in ae.
    /// </summary>
    private const string SourceUri = "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl";
    private const string XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";
    private const string ToolNamespace = "http://tools.example/xslt-tools";

    /// <summary>
    /// Writes a date followed by a time as one digit string, and writes nothing when the date is
    /// blank or whitespace-only.
    /// </summary>
    private static void ab(XmlQueryRuntime runtime, string data_mw, string ora_mw) {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.NormalizeSpace(data_mw).Length > 0) {
            // Substring is 1-based, so a date shaped YYYY-MM-DD gives characters 1–4, 6–7 and
            // 9–10, dropping the separators at 5 and 8; a time shaped hh:mm:ss gives hhmmss. Only
            // a zero-length time becomes "000000", because the time is not space-normalized the
            // way the date is.
            output.WriteStringUnchecked(string.Concat(XsltFunctions.Substring(data_mw, 1, 4), XsltFunctions.Substring(data_mw, 6, 2), XsltFunctions.Substring(data_mw, 9, 2), runtime.TextRtfConstruction(ora_mw.Length <= 0 ? "000000" : string.Concat(XsltFunctions.Substring(ora_mw, 1, 2), XsltFunctions.Substring(ora_mw, 4, 2), XsltFunctions.Substring(ora_mw, 7, 2)), ToolsTemplateUri).Value));
        }
    }

    /// <summary>
    /// Writes the same digit-only date as ab, without any time part.
    /// </summary>
    private static void ac(XmlQueryRuntime runtime, string data_mw) {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.NormalizeSpace(data_mw).Length > 0) {
            output.WriteStringUnchecked(string.Concat(XsltFunctions.Substring(data_mw, 1, 4), XsltFunctions.Substring(data_mw, 6, 2), XsltFunctions.Substring(data_mw, 9, 2)));
        }
    }

    /// <summary>
    /// Writes the header elements in a fixed order, then hands the same context node to ae so the
    /// item records follow opzioniRequest.
    /// </summary>
    private static void ad(XmlQueryRuntime runtime, XPathNavigator context) {
        XmlQueryOutput output = runtime.Output;
        // Computed once and used for both tipoPrescrizione and descrizioneDiagnosi, so the two
        // elements always agree.
        bool isAccessOrAdmission = string.Equals(prescription_type_1(runtime).Value, "ACC") || string.Equals(prescription_type_1(runtime).Value, "RIA");

        output.WriteStartElementLocalName("tipoPrescrizione");
        output.WriteNamespaceDeclarationUnchecked("xsi", XsiNamespace);
        output.WriteNamespaceDeclarationUnchecked("tool", ToolNamespace);
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(isAccessOrAdmission ? "P" : "F");
        output.WriteEndElement();

        output.WriteStartElementLocalName("codDiagnosi");
        output.WriteNamespaceDeclarationUnchecked("xsi", XsiNamespace);
        output.WriteNamespaceDeclarationUnchecked("tool", ToolNamespace);
        // Element content is opened only when the option equals "1"; otherwise the element is
        // closed straight after its namespace declarations.
        if (string.Equals(prescription_opzione_icd9_su_acc(runtime), "1")) {
            output.StartElementContentUnchecked();
            string diagnosisCode = "";
            if (XsltFunctions.NormalizeSpace(prescription_motivo(runtime)).Length > 0) {
                // The problem code is used only when the motivo text equals the problem
                // description, or equals the code, a space and the description.
                if (string.Equals(descrizione_icd9_cm_problema_mw(runtime), prescription_motivo(runtime)) || string.Equals(string.Concat(codice_icd9_cm_problema_mw(runtime), " ", descrizione_icd9_cm_problema_mw(runtime)), prescription_motivo(runtime))) {
                    int problemCount = 0;
                    ElementContentIterator problemGroups = new ElementContentIterator();
                    problemGroups.Create(context, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                    // Counting stops once it reaches 2, which is enough to tell exactly one
                    // problem from several. Example: three problems across two groups stop the
                    // count at 2, so no code is written.
                    while (problemCount <= 1 && problemGroups.MoveNext()) {
                        ElementContentIterator problems = new ElementContentIterator();
                        problems.Create(problemGroups.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
                        while (problemCount <= 1 && problems.MoveNext()) {
                            problemCount++;
                        }
                    }
                    // With zero or several problems the code stays empty, and an empty string is
                    // still written.
                    if (problemCount == 1) {
                        diagnosisCode = codice_icd9_cm_problema_mw(runtime);
                    }
                }
            }
            output.WriteStringUnchecked(diagnosisCode);
        }
        output.WriteEndElement();

        output.WriteStartElementLocalName("descrizioneDiagnosi");
        output.WriteNamespaceDeclarationUnchecked("xsi", XsiNamespace);
        output.WriteNamespaceDeclarationUnchecked("tool", ToolNamespace);
        output.StartElementContentUnchecked();
        // Other prescription types get an empty element rather than no element.
        output.WriteStringUnchecked(isAccessOrAdmission ? prescription_quesito_diagnostico(runtime).Value : "");
        output.WriteEndElement();

        output.WriteStartElementLocalName("dataCompilazione");
        output.WriteNamespaceDeclarationUnchecked("xsi", XsiNamespace);
        output.WriteNamespaceDeclarationUnchecked("tool", ToolNamespace);
        output.StartElementContentUnchecked();
        // Data and time are joined with a single space even when either one is empty.
        output.WriteStringUnchecked(string.Concat(prescription_compilazione_data(runtime), " ", prescription_compilazione_ora(runtime)));
        output.WriteEndElement();

        // Written with no content, directly before the item records that ae adds.
        output.WriteStartElementLocalName("opzioniRequest");
        output.WriteNamespaceDeclarationUnchecked("xsi", XsiNamespace);
        output.WriteNamespaceDeclarationUnchecked("tool", ToolNamespace);
        output.WriteEndElement();
        ae(runtime, context);
    }

    /// <summary>
    /// Emits one record for each item whose key has not appeared on an earlier sibling; the fields
    /// are computed into temporary trees and then passed together to f.
    /// </summary>
    private static void ae(XmlQueryRuntime runtime, XPathNavigator context) {
        XmlQueryOutput output = runtime.Output;
        // Running count of items across all groups; it does not restart per group, and it is what
        // HasPrecedingMatch compares sibling indexes with.
        int position = 0;
        ElementContentIterator groups = new ElementContentIterator();
        groups.Create(context, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
        while (groups.MoveNext()) {
            ElementContentIterator items = new ElementContentIterator();
            items.Create(groups.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
            while (items.MoveNext()) {
                XPathNavigator item = items.Current;
                position++;
                XPathNavigator positionText = runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(position)), SourceUri);

                // From here until EndRtfConstruction, output is a temporary writer, and the writes
                // are captured as the returned navigator's value.
                runtime.StartRtfConstruction(SourceUri, out output);
                // The code values are taken only when some child 83 is not "A"; with no child 83,
                // or only "A" values, both codes stay empty.
                if (HasChildOtherThan(runtime, item, 83, "A")) {
                    output.WriteStringUnchecked(FirstChildValue(runtime, item, 84));
                }
                XPathNavigator primaryCode = runtime.EndRtfConstruction(out output);

                runtime.StartRtfConstruction(SourceUri, out output);
                if (HasChildOtherThan(runtime, item, 83, "A")) {
                    output.WriteStringUnchecked(FirstChildValue(runtime, item, 85));
                }
                XPathNavigator secondaryCode = runtime.EndRtfConstruction(out output);

                XPathNavigator description = runtime.TextRtfConstruction(FirstChildValue(runtime, item, 86), SourceUri);

                // Position round-trips through text and back to a double, so the third item gives
                // 3.
                double currentPosition = XsltConvert.ToDouble(positionText.Value);
                bool isFirstOccurrence;
                // The key is the first non-blank of primary code, secondary code, then
                // description; an item with all three blank is skipped. Example: primary codes X,
                // Y, X give positions 1, 2, 3, and the third item is dropped because sibling 1
                // already carries X.
                if (XsltFunctions.NormalizeSpace(primaryCode.Value).Length > 0) {
                    isFirstOccurrence = !HasPrecedingMatch(runtime, item, currentPosition, 84, primaryCode.Value);
                }
                else if (XsltFunctions.NormalizeSpace(secondaryCode.Value).Length > 0) {
                    isFirstOccurrence = !HasPrecedingMatch(runtime, item, currentPosition, 85, secondaryCode.Value);
                }
                else if (XsltFunctions.NormalizeSpace(description.Value).Length > 0) {
                    isFirstOccurrence = !HasPrecedingMatch(runtime, item, currentPosition, 86, description.Value);
                }
                else {
                    isFirstOccurrence = false;
                }
                if (!isFirstOccurrence) {
                    continue;
                }

                // Whatever d writes for the item and all siblings sharing its key is captured as
                // text.
                runtime.StartRtfConstruction(SourceUri, out output);
                d(runtime, item, MatchingSiblings(runtime, item, primaryCode, secondaryCode, description), 0d);
                XPathNavigator firstTemplateResult = runtime.EndRtfConstruction(out output);

                XPathNavigator hasRegisteredMark = runtime.TextRtfConstruction(XsltFunctions.Contains(FirstChildValue(runtime, item, 87), "®") ? "true" : "false", SourceUri);

                // Set only when the registered mark is present: the first character of the sintesi
                // value when it is 1 to 4, otherwise "4". Without the mark it stays empty.
                runtime.StartRtfConstruction(SourceUri, out output);
                if (string.Equals(hasRegisteredMark.Value, "true")) {
                    XPathNavigator priorityDigit = runtime.TextRtfConstruction(XsltFunctions.Substring(prescription_sintesi(runtime), 1, 1), SourceUri);
                    bool isValidPriority = string.Equals(priorityDigit.Value, "1") || string.Equals(priorityDigit.Value, "2") || string.Equals(priorityDigit.Value, "3") || string.Equals(priorityDigit.Value, "4");
                    output.WriteStringUnchecked(isValidPriority ? priorityDigit.Value : "4");
                }
                XPathNavigator priorityClass = runtime.EndRtfConstruction(out output);

                // Only the value "4" blanks the description and detail. Example: mark present and
                // sintesi "7…" gives "4", so both become empty, while no mark gives an empty class
                // and both are kept.
                runtime.StartRtfConstruction(SourceUri, out output);
                if (!string.Equals(priorityClass.Value, "4")) {
                    output.WriteStringUnchecked(description.Value);
                }
                XPathNavigator descriptionText = runtime.EndRtfConstruction(out output);

                runtime.StartRtfConstruction(SourceUri, out output);
                if (!string.Equals(priorityClass.Value, "4")) {
                    output.WriteStringUnchecked(runtime.TextRtfConstruction(FirstChildValue(runtime, item, 88), SourceUri).Value);
                }
                XPathNavigator detailText = runtime.EndRtfConstruction(out output);

                runtime.StartRtfConstruction(SourceUri, out output);
                if (string.Equals(hasRegisteredMark.Value, "true")) {
                    output.WriteStringUnchecked("1");
                }
                XPathNavigator registeredFlag = runtime.EndRtfConstruction(out output);

                // The priority class is passed on only when some child 89 equals "A".
                runtime.StartRtfConstruction(SourceUri, out output);
                if (HasChildWithValue(runtime, item, 89, "A")) {
                    output.WriteStringUnchecked(priorityClass.Value);
                }
                XPathNavigator activePriority = runtime.EndRtfConstruction(out output);

                XPathNavigator trueFlag = runtime.TextRtfConstruction(HasChildWithValue(runtime, item, 90, "true") ? "1" : "0", SourceUri);

                // Nodes are cloned into the sequence so they stay valid after the iterator moves
                // on.
                XmlQueryNodeSequence nodes91 = ChildElements(runtime, item, 91);

                runtime.StartRtfConstruction(SourceUri, out output);
                c(runtime, item, MatchingSiblings(runtime, item, primaryCode, secondaryCode, description), 0d);
                XPathNavigator secondTemplateResult = runtime.EndRtfConstruction(out output);

                XPathNavigator text92 = runtime.TextRtfConstruction(FirstChildValue(runtime, item, 92), SourceUri);
                string emptyValue1 = "";
                string emptyValue2 = "";
                string emptyValue3 = "";
                // Only a value that converts to exactly 0 is cleared. Empty or non-numeric text
                // converts to NaN, which is not equal to 0, so it passes through unchanged.
                XPathNavigator nonZeroResult = runtime.TextRtfConstruction(XsltConvert.ToDouble(firstTemplateResult.Value) == 0d ? "" : firstTemplateResult.Value, SourceUri);
                XmlQueryNodeSequence nodes93 = ChildElements(runtime, item, 93);

                // The three empty values and the two trailing empty strings are passed in these
                // argument positions to f on every call.
                f(runtime, primaryCode, secondaryCode, descriptionText, detailText, registeredFlag, activePriority, trueFlag, nodes91, secondTemplateResult, text92, emptyValue1, emptyValue2, emptyValue3, nonZeroResult, nodes93, "", "");
            }
        }
    }

    /// <summary>
    /// Returns the string value of the first child with the given name, or "" when there is none.
    /// </summary>
    private static string FirstChildValue(XmlQueryRuntime runtime, XPathNavigator node, int nameIndex) {
        ElementContentIterator children = new ElementContentIterator();
        children.Create(node, runtime.GetAtomizedName(nameIndex), runtime.GetAtomizedName(1));
        return children.MoveNext() ? children.Current.Value : "";
    }

    /// <summary>
    /// True if any child with the given name has exactly that value; false when there are no such
    /// children.
    /// </summary>
    private static bool HasChildWithValue(XmlQueryRuntime runtime, XPathNavigator node, int nameIndex, string value) {
        ElementContentIterator children = new ElementContentIterator();
        children.Create(node, runtime.GetAtomizedName(nameIndex), runtime.GetAtomizedName(1));
        while (children.MoveNext()) {
            if (string.Equals(children.Current.Value, value)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True if any child with the given name differs from the value, so one "A" next to one "B"
    /// still returns true. Returns false when there are no such children.
    /// </summary>
    private static bool HasChildOtherThan(XmlQueryRuntime runtime, XPathNavigator node, int nameIndex, string value) {
        ElementContentIterator children = new ElementContentIterator();
        children.Create(node, runtime.GetAtomizedName(nameIndex), runtime.GetAtomizedName(1));
        while (children.MoveNext()) {
            if (!string.Equals(children.Current.Value, value)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Collects clones of all children with the given name, in document order.
    /// </summary>
    private static XmlQueryNodeSequence ChildElements(XmlQueryRuntime runtime, XPathNavigator node, int nameIndex) {
        XmlQueryNodeSequence sequence = new XmlQueryNodeSequence();
        ElementContentIterator children = new ElementContentIterator();
        children.Create(node, runtime.GetAtomizedName(nameIndex), runtime.GetAtomizedName(1));
        while (children.MoveNext()) {
            sequence.AddClone(children.Current);
        }
        return sequence;
    }

    /// <summary>
    /// Reports whether an earlier sibling item already holds the value in a child with the given
    /// name; ae uses this to skip repeated keys.
    /// </summary>
    private static bool HasPrecedingMatch(XmlQueryRuntime runtime, XPathNavigator item, double position, int nameIndex, string value) {
        XPathNavigator parent = SyncToNavigator(null, item);
        // An item without a parent has no siblings, so it always counts as a first occurrence.
        if (!parent.MoveToParent()) {
            return false;
        }
        int siblingIndex = 0;
        ElementContentIterator siblings = new ElementContentIterator();
        siblings.Create(parent, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
        while (siblings.MoveNext()) {
            siblingIndex++;
            // The sibling index restarts at 1 under each parent and is compared with the running
            // position. A sibling counts only if its index is strictly less than that position.
            // The item itself and later siblings are never compared.
            if (siblings.Current.IsSamePosition(item)) {
                return false;
            }
            if (position > XsltConvert.ToDouble(siblingIndex) && HasChildWithValue(runtime, siblings.Current, nameIndex, value)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns every sibling item under the same parent that has a matching child. When a parent
    /// exists, this includes the item itself, because its key was read from that same child name.
    /// </summary>
    private static XmlQueryNodeSequence SiblingsWithValue(XmlQueryRuntime runtime, XPathNavigator item, int nameIndex, string value) {
        XmlQueryNodeSequence sequence = new XmlQueryNodeSequence();
        XPathNavigator parent = SyncToNavigator(null, item);
        if (parent.MoveToParent()) {
            ElementContentIterator siblings = new ElementContentIterator();
            siblings.Create(parent, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
            while (siblings.MoveNext()) {
                if (HasChildWithValue(runtime, siblings.Current, nameIndex, value)) {
                    sequence.AddClone(siblings.Current);
                }
            }
        }
        return sequence;
    }

    /// <summary>
    /// Uses the same key priority as the skip test in ae, so d and c receive exactly the group of
    /// items that share the kept item's key.
    /// </summary>
    private static XmlQueryNodeSequence MatchingSiblings(XmlQueryRuntime runtime, XPathNavigator item, XPathNavigator primaryCode, XPathNavigator secondaryCode, XPathNavigator description) {
        if (XsltFunctions.NormalizeSpace(primaryCode.Value).Length > 0) {
            return SiblingsWithValue(runtime, item, 84, primaryCode.Value);
        }
        if (XsltFunctions.NormalizeSpace(secondaryCode.Value).Length > 0) {
            return SiblingsWithValue(runtime, item, 85, secondaryCode.Value);
        }
        return SiblingsWithValue(runtime, item, 86, description.Value);
    }
}
