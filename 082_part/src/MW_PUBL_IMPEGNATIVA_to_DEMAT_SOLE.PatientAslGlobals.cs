/*
 * Computes two global values, each built once per runtime, stored under a fixed global index and
 * returned as a text navigator on later calls. Both use the same three-way rule. If the province
 * value is "EE", the result is a fixed constant. Otherwise it is a non-blank element reached
 * through a fixed child-name path from the input root, and failing that a fallback global. The
 * path lookup searches element children depth-first and returns the first complete match.
 */
using System;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE {
    private static XPathNavigator paziente_asl_appartenenza_regione(XmlQueryRuntime stack) {
        // The value is computed only on the first call. Later calls read slot 79 directly, so the
        // branch logic below runs at most once per runtime.
        if (!stack.IsGlobalComputed(79)) {
            XmlQueryRuntime runtime = stack;
            int index = 79;
            XmlQueryRuntime me = stack;
            string computedValue;
            // For "EE" the result is an empty string, and the input document is never read.
            if (string.Equals(paziente_residenza_sigla_provincia(stack).Value, "EE")) {
                computedValue = "";
            } else {
                string checkedValue = FirstValueOnPath(stack, 0, 71, 72, 81, 66, 68);
                // Whitespace-only content counts as absent, so a blank element falls through to
                // the fallback global.
                if (XsltFunctions.NormalizeSpace(checkedValue).Length > 0) {
                    computedValue = XsltFunctions.NormalizeSpace(FirstValueOnPath(stack, 0, 71, 72, 81, 66, 67));
                } else {
                    computedValue = paziente_asl_assistenza_regione(stack).Value;
                }
            }
            // Wraps the chosen string as a text result tree fragment, with the given URI as its
            // base.
            runtime.SetGlobalValue(index, me.TextRtfConstruction(computedValue, "file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (XPathNavigator)stack.GetGlobalValue(79);
    }

    private static XPathNavigator paziente_asl_appartenenza_codice(XmlQueryRuntime stack) {
        if (!stack.IsGlobalComputed(80)) {
            XmlQueryRuntime runtime = stack;
            int index = 80;
            XmlQueryRuntime me = stack;
            string computedValue;
            if (string.Equals(paziente_residenza_sigla_provincia(stack).Value, "EE")) {
                // Follows the same rule as the region value, except that "EE" yields the constant
                // "999".
                computedValue = "999";
            } else {
                string checkedValue = FirstValueOnPath(stack, 0, 71, 72, 81, 66, 68);
                if (XsltFunctions.NormalizeSpace(checkedValue).Length > 0) {
                    computedValue = XsltFunctions.NormalizeSpace(FirstValueOnPath(stack, 0, 71, 72, 81, 66, 68));
                } else {
                    computedValue = paziente_asl_assistenza_codice(stack).Value;
                }
            }
            runtime.SetGlobalValue(index, me.TextRtfConstruction(computedValue, "file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (XPathNavigator)stack.GetGlobalValue(80);
    }

    // Value of the first element reached from the document root through the given child names, or "" if none.
    private static string FirstValueOnPath(XmlQueryRuntime stack, params int[] nameIndexes) {
        // Resolves the default input source and moves to its root, so paths always start at the
        // document root whatever the current context.
        XPathNavigator root = XmlQueryRuntime.SyncToNavigator(null, stack.ExternalContext.DefaultDataSource);
        root.MoveToRoot();
        XPathNavigator found;
        if (FindFirstOnPath(stack, root, nameIndexes, 0, out found)) {
            return found.Value;
        }
        return "";
    }

    private static bool FindFirstOnPath(XmlQueryRuntime stack, XPathNavigator context, int[] nameIndexes, int depth, out XPathNavigator found) {
        // When every name index has been consumed, the current node is the match. An empty index
        // array therefore returns the root itself.
        if (depth == nameIndexes.Length) {
            found = context;
            return true;
        }
        ElementContentIterator iterator = default(ElementContentIterator);
        // Iterates the child elements whose local name is the atomized name at this depth, in the
        // namespace given by atomized name 1.
        iterator.Create(context, stack.GetAtomizedName(nameIndexes[depth]), stack.GetAtomizedName(1));
        while (iterator.MoveNext()) {
            // Backtracks when a child lacks the rest of the path. For path a/b, a first a with no
            // b is skipped in favour of a later a that has one.
            if (FindFirstOnPath(stack, iterator.Current, nameIndexes, depth + 1, out found)) {
                return true;
            }
        }
        found = null;
        return false;
    }
}
