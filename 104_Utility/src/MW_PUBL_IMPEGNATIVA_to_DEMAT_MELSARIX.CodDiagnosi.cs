/*
 * Writes the diagnosis-code elements of an XSLT-style transform run on XmlQueryRuntime, selecting
 * source nodes through lazy child-element sequences keyed by atomized name indexes. bg reads an
 * option value and derives three "true"/"false" flags from the first two items under one document
 * path. Under a region test it writes CodDiagnosiStampa, then always calls bh. bh writes
 * CodDiagnosi, whose text depends on the region, the prescription type, the option and the flags,
 * then calls bi with the same parameters plus the four values bg computed. Every value passed
 * along is a text result-tree fragment that is read back through its Value string.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX {
    /// <summary>
    /// Derives the option and flag values that both elements here use, and writes the optional
    /// CodDiagnosiStampa element before handing control to bh.
    /// </summary>
    private static void bg(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator testata_2, XPathNavigator codice_pacc, XPathNavigator motivo, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator referring_doctor_contratto, XPathNavigator codEsenzione) {
        XmlQueryOutput output = runtime.Output;

        // Takes the first matching node's text, or "" when the path is empty; the option codes
        // below are compared as exact strings.
        XPathNavigator opzione_icd9 = runtime.TextRtfConstruction(FirstValue(ChildPath(runtime, DocumentRoot(current), 5, 0, 2, 45)), "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

        // For each node on path 5/46 this keeps only its first child of name 47, and the next line
        // keeps only its second, so later items are never checked.
        IEnumerable<XPathNavigator> firstItems = ChildElements(runtime, ChildPath(runtime, DocumentRoot(current), 5, 46), 47, 1);
        IEnumerable<XPathNavigator> secondItems = ChildElements(runtime, ChildPath(runtime, DocumentRoot(current), 5, 46), 47, 2);

        // True as soon as either item has a child 50 whose text is exactly "true"; no items gives
        // false.
        bool list56 = HasValue(ChildPath(runtime, firstItems, 50), "true")
            || HasValue(ChildPath(runtime, secondItems, 50), "true");
        XPathNavigator farmaci_lista_56 = runtime.TextRtfConstruction(list56 ? "true" : "false", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

        // XPath substring is 1-based, so this takes the first three characters of the first child
        // 51; for "J01CA04" it gives "J01" and the flag becomes true.
        bool antibiotics = string.Equals(XsltFunctions.Substring(FirstValue(ChildPath(runtime, firstItems, 51)), 1d, 3d), "J01")
            || string.Equals(XsltFunctions.Substring(FirstValue(ChildPath(runtime, secondItems, 51)), 1d, 3d), "J01");
        XPathNavigator farmaci_lista_antibiotici = runtime.TextRtfConstruction(antibiotics ? "true" : "false", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

        // Becomes "true" when at least one of the two flags is "true", and "false" only when
        // neither is.
        XPathNavigator farmaci_stampa_icd9 = runtime.TextRtfConstruction(!string.Equals(farmaci_lista_56.Value, "true") && !string.Equals(farmaci_lista_antibiotici.Value, "true") ? "false" : "true", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

        // CountUpTo stops at 2, so "> 1" means at least two matching nodes under the grandparent;
        // with one or none the element is not written.
        if (string.Equals(codRegione.Value, "150") && CountUpTo(ChildPath(runtime, GrandParentOf(current), 52, 53), 2) > 1) {
            output.WriteStartElementLocalName("CodDiagnosiStampa");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.medical-tools.example/xslt-tools");
            // Options "1"/"9" join field 54 and "2"/"10" join field 57 across all matching nodes;
            // "3"/"11" joins field 54 only when the print flag is "true". Any other case writes
            // "-".
            if (string.Equals(opzione_icd9.Value, "1") || string.Equals(opzione_icd9.Value, "9")) {
                WriteJoinedValues(runtime, output, ChildPath(runtime, DocumentRoot(current), 5, 52, 53), 54);
            }
            else if (string.Equals(opzione_icd9.Value, "2") || string.Equals(opzione_icd9.Value, "10")) {
                WriteJoinedValues(runtime, output, ChildPath(runtime, DocumentRoot(current), 5, 52, 53), 57);
            }
            else if ((string.Equals(opzione_icd9.Value, "3") || string.Equals(opzione_icd9.Value, "11")) && string.Equals(farmaci_stampa_icd9.Value, "true")) {
                WriteJoinedValues(runtime, output, ChildPath(runtime, DocumentRoot(current), 5, 52, 53), 54);
            }
            else {
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("-");
            }
            output.WriteEndElement();
        }

        // bh runs whether or not the element above was written.
        bh(runtime, current, farmaci_stampa_icd9, farmaci_lista_antibiotici, farmaci_lista_56, opzione_icd9, codEsenzione, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, marca_r, diagnosi);
    }

    /// <summary>
    /// Writes CodDiagnosi, choosing its text in one of two ways, then passes all values on to bi.
    /// </summary>
    private static void bh(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator farmaci_stampa_icd9, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_lista_56, XPathNavigator opzione_icd9, XPathNavigator codEsenzione, XPathNavigator referring_doctor_contratto, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator motivo, XPathNavigator codice_pacc, XPathNavigator testata_2, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator marca_r, XPathNavigator diagnosi) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("CodDiagnosi");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.medical-tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        // Keeps the element's writer, because the branch below replaces output with a temporary
        // fragment writer.
        XmlQueryOutput elementOutput = output;

        // Whitespace-normalized text of the first field 54 under the grandparent path, or "" when
        // there is none.
        XPathNavigator diagnosis = runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(FirstValue(ChildPath(runtime, GrandParentOf(current), 52, 53, 54))), "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

        string value;
        // Only region "150" with type "F" uses the option table; every other case builds the text
        // in the fragment branch.
        if (string.Equals(codRegione.Value, "150") && string.Equals(tipo_impegnativa.Value, "F")) {
            string option = opzione_icd9.Value;
            bool print = string.Equals(farmaci_stampa_icd9.Value, "true");
            // An empty or "0" option still writes the element, just with no text.
            if (string.Equals(option, "") || string.Equals(option, "0")) {
                value = "";
            }
            else if (string.Equals(option, "1") || string.Equals(option, "9")) {
                value = FirstValue(ChildPath(runtime, DocumentRoot(current), 5, 52, 53, 54));
            }
            else if (string.Equals(option, "2") || string.Equals(option, "10")) {
                value = FirstValue(ChildPath(runtime, DocumentRoot(current), 5, 52, 53, 57));
            }
            else if (string.Equals(option, "3") || string.Equals(option, "11")) {
                // With options "3"/"11" and "4"/"12" the field is used only when a drug flag
                // allowed printing; otherwise the text is empty.
                value = print ? FirstValue(ChildPath(runtime, DocumentRoot(current), 5, 52, 53, 54)) : "";
            }
            else if (string.Equals(option, "4") || string.Equals(option, "12")) {
                value = print ? FirstValue(ChildPath(runtime, DocumentRoot(current), 5, 52, 53, 57)) : "";
            }
            else if (string.Equals(option, "5") || string.Equals(option, "6") || string.Equals(option, "7") || string.Equals(option, "8")) {
                value = "";
            }
            else {
                // An unlisted option such as "13" falls back to field 54, the same as option "1".
                value = FirstValue(ChildPath(runtime, DocumentRoot(current), 5, 52, 53, 54));
            }
        }
        else {
            // Text written below goes into a temporary fragment, and EndRtfConstruction returns
            // its string and restores output to the element writer.
            runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
            // Enabled when any child 58 of the current node has text exactly "1"; if it is not
            // enabled, nothing is written and the value is "".
            bool enabled = HasValue(ChildElements(runtime, new XPathNavigator[] { current }, 58, 0), "1");
            if (string.Equals(codRegione.Value, "160")) {
                if (enabled) {
                    output.WriteStringUnchecked(diagnosis.Value);
                }
            }
            else if (enabled) {
                // With no node on the grandparent path the count is 0 and the text is empty; one
                // or more nodes write the diagnosis.
                int count = CountUpTo(ChildPath(runtime, GrandParentOf(current), 52, 53), 2);
                output.WriteStringUnchecked(count < 1 ? "" : diagnosis.Value);
            }
            value = runtime.EndRtfConstruction(out output).Value;
        }

        elementOutput.WriteStringUnchecked(value);
        // By this point output is again the element writer in both branches, so this closes
        // CodDiagnosi.
        output.WriteEndElement();

        bi(runtime, current, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9);
    }

    /// <summary>
    /// Yields one navigator moved to the root of the context's document.
    /// </summary>
    private static IEnumerable<XPathNavigator> DocumentRoot(XPathNavigator context) {
        XPathNavigator root = XmlQueryRuntime.SyncToNavigator(null, context);
        root.MoveToRoot();
        yield return root;
    }

    /// <summary>
    /// Yields nothing when the context has fewer than two ancestors, so paths built on it are
    /// empty.
    /// </summary>
    private static IEnumerable<XPathNavigator> GrandParentOf(XPathNavigator context) {
        XPathNavigator node = XmlQueryRuntime.SyncToNavigator(null, context);
        if (node.MoveToParent() && node.MoveToParent()) {
            yield return node;
        }
    }

    // position 0 yields every matching child, otherwise only the child at that position
    private static IEnumerable<XPathNavigator> ChildElements(XmlQueryRuntime runtime, IEnumerable<XPathNavigator> parents, int nameIndex, int position) {
        foreach (XPathNavigator parent in parents) {
            ElementContentIterator children = default(ElementContentIterator);
            children.Create(parent, runtime.GetAtomizedName(nameIndex), runtime.GetAtomizedName(1));
            int index = 0;
            while (children.MoveNext()) {
                index++;
                if (position == 0 || index == position) {
                    yield return children.Current;
                }
                if (position != 0 && index >= position) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Chains one child step per index, each yielding every match. Nothing is walked until the
    /// result is enumerated, so each use walks the document again.
    /// </summary>
    private static IEnumerable<XPathNavigator> ChildPath(XmlQueryRuntime runtime, IEnumerable<XPathNavigator> start, params int[] nameIndexes) {
        IEnumerable<XPathNavigator> nodes = start;
        foreach (int nameIndex in nameIndexes) {
            nodes = ChildElements(runtime, nodes, nameIndex, 0);
        }
        return nodes;
    }

    /// <summary>
    /// Returns the text of the first node only, and "" when the sequence is empty.
    /// </summary>
    private static string FirstValue(IEnumerable<XPathNavigator> nodes) {
        foreach (XPathNavigator node in nodes) {
            return node.Value;
        }
        return "";
    }

    private static bool HasValue(IEnumerable<XPathNavigator> nodes, string value) {
        foreach (XPathNavigator node in nodes) {
            if (string.Equals(node.Value, value)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts no higher than limit, so five nodes with limit 2 give 2; callers can only tell 0, 1
    /// or "at least limit" apart.
    /// </summary>
    private static int CountUpTo(IEnumerable<XPathNavigator> nodes, int limit) {
        int count = 0;
        foreach (XPathNavigator node in nodes) {
            count++;
            if (count >= limit) {
                break;
            }
        }
        return count;
    }

    /// <summary>
    /// Collects the nodes first so the total count is known, then writes each node's first child of
    /// valueNameIndex with "; " between them. For example, three nodes give "a; b; c", and a node
    /// without that child adds an empty entry that is still separated.
    /// </summary>
    private static void WriteJoinedValues(XmlQueryRuntime runtime, XmlQueryOutput output, IEnumerable<XPathNavigator> nodes, int valueNameIndex) {
        XmlQueryNodeSequence sequence = new XmlQueryNodeSequence();
        foreach (XPathNavigator node in nodes) {
            sequence.AddClone(node);
        }
        for (int i = 0; i < sequence.Count; i++) {
            output.WriteString(FirstValue(ChildElements(runtime, new XPathNavigator[] { sequence[i] }, valueNameIndex, 0)));
            if (i + 1 != sequence.Count) {
                output.WriteStringUnchecked("; ");
            }
        }
    }
}
