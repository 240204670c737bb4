public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_OBDALIN {

    /// <summary>
    /// Writes one CodDiagnosi element whose text is a diagnosis code chosen from the region code,
    /// the opzione_icd9 value and flags in the input document, then calls aq with the three flag
    /// results it computed. Several parameters, such as motivo, testata_2 and io_id_paziente, are
    /// not read here and are only passed on to aq.
    /// </summary>
    private static void ap(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator opzione_icd9, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator testata_2, System.Xml.XPath.XPathNavigator referring_doctor_contratto, System.Xml.XPath.XPathNavigator codRegioneAppartenenza, System.Xml.XPath.XPathNavigator codRegione, System.Xml.XPath.XPathNavigator io_id_paziente) {
        const string StylesheetUri = "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl";
        // Kept as a local because output is redirected to a result tree fragment further down and
        // handed back through the same variable.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;

        // "true" when the first, or else the second, item of any group holds the value "true"
        bool flagFound = false;
        // Each pass starts again from the document root and looks at the item at position
        // itemPosition in every group. Item 2 is tried only when no item 1 anywhere holds "true",
        // so item 1 takes priority in every group.
        for (int itemPosition = 1; itemPosition <= 2 && !flagFound; itemPosition++) {
            System.Xml.XPath.XPathNavigator rootNavigator = default(System.Xml.XPath.XPathNavigator);
            // SyncToNavigator gives a navigator positioned like context, so moving it to the root
            // leaves context where it is for the later lookups.
            rootNavigator = SyncToNavigator(rootNavigator, context);
            rootNavigator.MoveToRoot();
            System.Xml.Xsl.Runtime.ElementContentIterator rootIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            rootIterator.Create(rootNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            while (!flagFound && rootIterator.MoveNext()) {
                System.Xml.Xsl.Runtime.ElementContentIterator groupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                groupIterator.Create(rootIterator.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                while (!flagFound && groupIterator.MoveNext()) {
                    // The counter is reset for each group, so positions are counted within a group
                    // and not across the document.
                    int position = 0;
                    System.Xml.Xsl.Runtime.ElementContentIterator itemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                    itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                    while (!flagFound && itemIterator.MoveNext()) {
                        position++;
                        // Once past the wanted position, no later item in this group can match, so
                        // the rest of the group is skipped.
                        if (position > itemPosition) {
                            break;
                        }
                        if (position == itemPosition) {
                            System.Xml.Xsl.Runtime.ElementContentIterator valueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                            valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                            while (valueIterator.MoveNext()) {
                                // The comparison is exact and case-sensitive with no trimming, so
                                // " true" or "True" does not set the flag.
                                if (string.Equals(valueIterator.Current.Value, "true")) {
                                    flagFound = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Wrapped as a text fragment so it can be read back through .Value when combinedResult is
        // built.
        System.Xml.XPath.XPathNavigator flagResult = runtime.TextRtfConstruction(flagFound ? "true" : "false", StylesheetUri);

        // "true" when the code of the first, or else the second, item starts with J01
        bool isJ01 = false;
        for (int itemPosition = 1; itemPosition <= 2 && !isJ01; itemPosition++) {
            // If no item at this position has a code child, code stays empty and the prefix test
            // below gives false.
            string code = "";
            bool codeFound = false;
            System.Xml.XPath.XPathNavigator rootNavigator = default(System.Xml.XPath.XPathNavigator);
            rootNavigator = SyncToNavigator(rootNavigator, context);
            rootNavigator.MoveToRoot();
            System.Xml.Xsl.Runtime.ElementContentIterator rootIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            rootIterator.Create(rootNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            // The first matching item in document order wins, and only its first code child is
            // read.
            while (!codeFound && rootIterator.MoveNext()) {
                System.Xml.Xsl.Runtime.ElementContentIterator groupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                groupIterator.Create(rootIterator.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                while (!codeFound && groupIterator.MoveNext()) {
                    int position = 0;
                    System.Xml.Xsl.Runtime.ElementContentIterator itemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                    itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                    while (!codeFound && itemIterator.MoveNext()) {
                        position++;
                        if (position > itemPosition) {
                            break;
                        }
                        if (position == itemPosition) {
                            System.Xml.Xsl.Runtime.ElementContentIterator codeIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                            codeIterator.Create(itemIterator.Current, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
                            if (codeIterator.MoveNext()) {
                                code = codeIterator.Current.Value;
                                codeFound = true;
                            }
                        }
                    }
                }
            }
            // XSLT substring is 1-based, so this takes the first three characters: "J01CA" gives
            // "J01" (true), while "J0" gives "J0" (false). A code that exists but fails the test
            // still lets the loop try position 2.
            isJ01 = string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.Substring(code, 1d, 3d), "J01");
        }
        System.Xml.XPath.XPathNavigator j01Result = runtime.TextRtfConstruction(isJ01 ? "true" : "false", StylesheetUri);
        // This is a logical OR: the result is "false" only when neither flagResult nor j01Result
        // is "true".
        System.Xml.XPath.XPathNavigator combinedResult = runtime.TextRtfConstruction(!string.Equals(flagResult.Value, "true") && !string.Equals(j01Result.Value, "true") ? "false" : "true", StylesheetUri);

        // The element and its namespace declaration are opened before the code is computed. All
        // text is then written through elementOutput, which stays bound to this element.
        output.WriteStartElementLocalName("CodDiagnosi");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.StartElementContentUnchecked();
        // Holds the writer for this element, because output itself is redirected while the
        // fallback fragment is being built.
        System.Xml.Xsl.Runtime.XmlQueryOutput elementOutput = output;

        // values read from the grandparent of the current node
        string parentCode = "";
        System.Xml.XPath.XPathNavigator parentNavigator = default(System.Xml.XPath.XPathNavigator);
        parentNavigator = SyncToNavigator(parentNavigator, context);
        // Two MoveToParent steps reach the grandparent of context. If either step fails,
        // parentCode stays empty.
        if (parentNavigator.MoveToParent() && parentNavigator.MoveToParent()) {
            bool found = false;
            System.Xml.Xsl.Runtime.ElementContentIterator groupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            groupIterator.Create(parentNavigator, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
            // Only the first item found with a value child supplies parentCode. The found flag
            // stops both loops at once.
            while (!found && groupIterator.MoveNext()) {
                System.Xml.Xsl.Runtime.ElementContentIterator itemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
                while (!found && itemIterator.MoveNext()) {
                    System.Xml.Xsl.Runtime.ElementContentIterator valueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                    valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(55), runtime.GetAtomizedName(1));
                    if (valueIterator.MoveNext()) {
                        parentCode = valueIterator.Current.Value;
                        found = true;
                    }
                }
            }
        }
        // normalize-space trims the value and collapses inner runs of whitespace, so "  12   3 "
        // becomes "12 3".
        System.Xml.XPath.XPathNavigator parentCodeResult = runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(parentCode), StylesheetUri);

        // This is the same grandparent walk as above, but it reads a different child name to
        // obtain the label.
        string parentLabel = "";
        System.Xml.XPath.XPathNavigator labelNavigator = default(System.Xml.XPath.XPathNavigator);
        labelNavigator = SyncToNavigator(labelNavigator, context);
        if (labelNavigator.MoveToParent() && labelNavigator.MoveToParent()) {
            bool found = false;
            System.Xml.Xsl.Runtime.ElementContentIterator groupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            groupIterator.Create(labelNavigator, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
            while (!found && groupIterator.MoveNext()) {
                System.Xml.Xsl.Runtime.ElementContentIterator itemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
                while (!found && itemIterator.MoveNext()) {
                    System.Xml.Xsl.Runtime.ElementContentIterator valueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                    valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(56), runtime.GetAtomizedName(1));
                    if (valueIterator.MoveNext()) {
                        parentLabel = valueIterator.Current.Value;
                        found = true;
                    }
                }
            }
        }
        System.Xml.XPath.XPathNavigator parentLabelResult = runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(parentLabel), StylesheetUri);

        string codDiagnosi = "";
        bool codeResolved = false;
        // The region "150" rule applies only when context has a child of that name whose value is
        // exactly "F". Otherwise codeResolved stays false and the fallback below runs.
        if (string.Equals(codRegione.Value, "150")) {
            bool isTypeF = false;
            System.Xml.Xsl.Runtime.ElementContentIterator typeIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            typeIterator.Create(context, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (typeIterator.MoveNext()) {
                if (string.Equals(typeIterator.Current.Value, "F")) {
                    isTypeF = true;
                    break;
                }
            }
            if (isTypeF) {
                string option = opzione_icd9.Value;
                bool combined = string.Equals(combinedResult.Value, "true");
                int codeNameIndex = -1;
                // The option is mapped to the child name to read, where -1 means no code. "" and
                // "0" give none. "1" and "9" read name 55, and "2" and "10" read name 57. "3"/"11"
                // and "4"/"12" read those names only when combinedResult is "true". "5" to "8"
                // give none, and any other value reads 55. For example, option "11" with
                // combinedResult "false" leaves codDiagnosi empty.
                if (string.Equals(option, "") || string.Equals(option, "0")) {
                    codeNameIndex = -1;
                } else if (string.Equals(option, "1") || string.Equals(option, "9")) {
                    codeNameIndex = 55;
                } else if (string.Equals(option, "2") || string.Equals(option, "10")) {
                    codeNameIndex = 57;
                } else if (string.Equals(option, "3") || string.Equals(option, "11")) {
                    codeNameIndex = combined ? 55 : -1;
                } else if (string.Equals(option, "4") || string.Equals(option, "12")) {
                    codeNameIndex = combined ? 57 : -1;
                } else if (string.Equals(option, "5") || string.Equals(option, "6") || string.Equals(option, "7") || string.Equals(option, "8")) {
                    codeNameIndex = -1;
                } else {
                    codeNameIndex = 55;
                }

                if (codeNameIndex >= 0) {
                    // Unlike the grandparent lookups, this search starts at the document root, so
                    // the first matching value anywhere in the document is used.
                    bool found = false;
                    System.Xml.XPath.XPathNavigator rootNavigator = default(System.Xml.XPath.XPathNavigator);
                    rootNavigator = SyncToNavigator(rootNavigator, context);
                    rootNavigator.MoveToRoot();
                    System.Xml.Xsl.Runtime.ElementContentIterator rootIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                    rootIterator.Create(rootNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                    while (!found && rootIterator.MoveNext()) {
                        System.Xml.Xsl.Runtime.ElementContentIterator groupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                        groupIterator.Create(rootIterator.Current, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
                        while (!found && groupIterator.MoveNext()) {
                            System.Xml.Xsl.Runtime.ElementContentIterator itemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                            itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
                            while (!found && itemIterator.MoveNext()) {
                                System.Xml.Xsl.Runtime.ElementContentIterator valueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(codeNameIndex), runtime.GetAtomizedName(1));
                                if (valueIterator.MoveNext()) {
                                    codDiagnosi = valueIterator.Current.Value;
                                    found = true;
                                }
                            }
                        }
                    }
                }
                // This is set even when no name was chosen or no value was found. In that case an
                // empty result here still skips the fallback branch.
                codeResolved = true;
            }
        }

        if (!codeResolved) {
            // From here until EndRtfConstruction, writes to output go into a fragment, and the
            // fragment's text becomes codDiagnosi.
            runtime.StartRtfConstruction(StylesheetUri, out output);
            bool hasFlag = false;
            System.Xml.Xsl.Runtime.ElementContentIterator flagIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            // The fallback produces text only when context has a child of that name equal to "1".
            // Otherwise the fragment is empty and codDiagnosi is "".
            flagIterator.Create(context, runtime.GetAtomizedName(58), runtime.GetAtomizedName(1));
            while (flagIterator.MoveNext()) {
                if (string.Equals(flagIterator.Current.Value, "1")) {
                    hasFlag = true;
                    break;
                }
            }
            if (hasFlag) {
                // For region "160", the normalized parent code is written without any further
                // check.
                if (string.Equals(codRegione.Value, "160")) {
                    output.WriteStringUnchecked(parentCodeResult.Value);
                } else {
                    string diagnosisCode = "";
                    // Otherwise a code is written only when diagnosi is not blank and equals
                    // either the label or the code, a space and the label. For example, with code
                    // "123" and label "ABC", a diagnosi of "123 ABC" matches. The raw diagnosi is
                    // compared, not its normalized form.
                    if (System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(diagnosi.Value).Length > 0) {
                        if (string.Equals(parentLabelResult.Value, diagnosi.Value) || string.Equals(diagnosi.Value, string.Concat(parentCodeResult.Value, " ", parentLabelResult.Value))) {
                            int itemCount = 0;
                            System.Xml.XPath.XPathNavigator countNavigator = default(System.Xml.XPath.XPathNavigator);
                            countNavigator = SyncToNavigator(countNavigator, context);
                            if (countNavigator.MoveToParent() && countNavigator.MoveToParent()) {
                                System.Xml.Xsl.Runtime.ElementContentIterator groupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                groupIterator.Create(countNavigator, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
                                // Counting stops once it passes 1, because the only question is
                                // whether exactly one item exists under the grandparent's groups.
                                while (itemCount <= 1 && groupIterator.MoveNext()) {
                                    System.Xml.Xsl.Runtime.ElementContentIterator itemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                                    itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
                                    while (itemCount <= 1 && itemIterator.MoveNext()) {
                                        itemCount = itemCount + 1;
                                    }
                                }
                            }
                            // When there are several items, the code is ambiguous, so
                            // diagnosisCode stays empty. An empty string is still written, so the
                            // fragment is well formed.
                            if (itemCount == 1) {
                                diagnosisCode = parentCodeResult.Value;
                            }
                        }
                    }
                    output.WriteStringUnchecked(diagnosisCode);
                }
            }
            // EndRtfConstruction hands back the previous writer through output, so later writes
            // reach the element again.
            codDiagnosi = runtime.EndRtfConstruction(out output).Value;
        }

        // The text is written through the saved element writer, so it lands inside CodDiagnosi on
        // both the "150" path and the fallback path.
        elementOutput.WriteStringUnchecked(codDiagnosi);
        // The element is closed after its text, so anything aq writes comes after CodDiagnosi and
        // not inside it.
        output.WriteEndElement();
        // aq receives the three computed fragments along with the forwarded parameters, passed in
        // the order aq declares them.
        aq(runtime, context, combinedResult, j01Result, flagResult, io_id_paziente, codRegione, codRegioneAppartenenza, referring_doctor_contratto, testata_2, motivo, diagnosi, opzione_icd9);
    }
}
