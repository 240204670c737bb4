/*
 * Writes the exemption part of an output record: the elements Branca, RicettaInterna,
 * CodEsenzione, NonEsente and Reddito, in that order. be builds the exemption code as a temporary
 * text tree, choosing its source by region code, writes it, then calls bf. bf derives the
 * non-exempt flag and a reason text from that code and the current node, and passes them on to bg
 * with a detail text. The private helpers walk child elements by atomized name index, in document
 * order, from either the current node or the document root.
 */
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX
{
    private static void be(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator testata_2, XPathNavigator codice_pacc, XPathNavigator motivo, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator referring_doctor_contratto)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("Branca");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        // Branca gets text only when the type is exactly "A"; for any other type, an empty Branca
        // element is still written.
        if (string.Equals(tipo_impegnativa.Value, "A"))
        {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(GetFirstItemValue(runtime, GetDocumentRoot(current)));
        }
        output.WriteEndElement();

        output.WriteStartElementLocalName("RicettaInterna");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.WriteEndElement();

        // The out parameter swaps output for a writer into a temporary tree, so the writes below
        // build the exemption code until EndRtfConstruction hands back the main writer.
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        // For region "150", the value under the document root comes first. The current node's
        // 89/90 value is used only when some child 91 is numerically greater than 2. If neither
        // applies, the tree stays empty.
        if (string.Equals(codRegione.Value, "150"))
        {
            XPathNavigator root = GetDocumentRoot(current);
            if (FindChildPathValue(runtime, root, true, 5, 0, 2, 20) != null)
            {
                output.WriteStringUnchecked(FindChildPathValue(runtime, root, false, 5, 0, 2, 20) ?? "");
            }
            else if (FindChildPathValue(runtime, current, true, 89, 90) != null && HasChildValueAbove(runtime, current, 91, 2d))
            {
                output.WriteStringUnchecked(FindChildPathValue(runtime, current, false, 89, 90) ?? "");
            }
        }
        else
        {
            string value;
            // For region "050", a code from child 20 that starts with "4" wins outright; otherwise
            // 89/90, then 89/92, then the code again (possibly empty).
            if (string.Equals(codRegione.Value, "050"))
            {
                string code = FindChildPathValue(runtime, current, false, 20) ?? "";
                // XPath substring positions start at 1, so this takes the first character: for
                // "4123" it yields "4", and for an empty code it yields "", which falls through to
                // the later branches.
                if (string.Equals(XsltFunctions.Substring(code, 1d, 1d), "4"))
                {
                    value = code;
                }
                else if (FindChildPathValue(runtime, current, true, 89, 90) != null)
                {
                    value = FindChildPathValue(runtime, current, false, 89, 90) ?? "";
                }
                else if (FindChildPathValue(runtime, current, true, 89, 92) != null)
                {
                    value = FindChildPathValue(runtime, current, false, 89, 92) ?? "";
                }
                else
                {
                    value = code;
                }
            }
            else
            {
                // Every other region takes the root path value, or an empty string when the path
                // has no match.
                value = FindChildPathValue(runtime, GetDocumentRoot(current), false, 5, 0, 2, 20) ?? "";
            }
            output.WriteStringUnchecked(value);
        }
        // The returned navigator's Value is the text written into the temporary tree. bf also
        // reads it to set the non-exempt flag.
        XPathNavigator codEsenzione = runtime.EndRtfConstruction(out output);

        output.WriteStartElementLocalName("CodEsenzione");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(codEsenzione.Value);
        output.WriteEndElement();

        // The arguments are reordered to match bf's parameter list.
        bf(runtime, current, codEsenzione, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA, tipo_indirizzo, tipo_impegnativa);
    }

    private static void bf(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator codEsenzione, XPathNavigator referring_doctor_contratto, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator motivo, XPathNavigator codice_pacc, XPathNavigator testata_2, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa)
    {
        XmlQueryOutput output = runtime.Output;
        string nonEsenteText;
        // When region is "150" and an exemption code was found, the flag is forced to "false".
        // Otherwise it comes from the first child 93, or "" when that is missing.
        if (string.Equals(codRegione.Value, "150") && !string.Equals(codEsenzione.Value, ""))
        {
            nonEsenteText = "false";
        }
        else
        {
            nonEsenteText = FindChildPathValue(runtime, current, false, 93) ?? "";
        }
        XPathNavigator nonEsente = runtime.TextRtfConstruction(nonEsenteText, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

        output.WriteStartElementLocalName("NonEsente");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        // Only the exact text "true" yields content "1". Values such as "false", "1" or "" leave
        // NonEsente empty.
        if (string.Equals(nonEsente.Value, "true"))
        {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("1");
        }
        output.WriteEndElement();

        // Reddito is always written empty.
        output.WriteStartElementLocalName("Reddito");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.WriteEndElement();

        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        // For type "F", the reason text is written only in region "090", and only when the first
        // or second item of some group carries the listed code. Other types always get it.
        if (string.Equals(tipo_impegnativa.Value, "F"))
        {
            if (string.Equals(codRegione.Value, "090"))
            {
                XPathNavigator root = GetDocumentRoot(current);
                if (HasItemCode(runtime, root, 1, "013967056") || HasItemCode(runtime, root, 2, "013967056"))
                {
                    WriteMotivoText(runtime, current, motivo, output);
                }
            }
        }
        else
        {
            WriteMotivoText(runtime, current, motivo, output);
        }
        XPathNavigator motivoText = runtime.EndRtfConstruction(out output);

        // Uses the first child 94 in document order, even when it is empty.
        string detail = FindChildPathValue(runtime, current, false, 94) ?? "";
        bg(runtime, current, motivoText, runtime.TextRtfConstruction(detail, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl"), nonEsente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione);
    }

    private static void WriteMotivoText(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator motivo, XmlQueryOutput output)
    {
        // The presence test skips empty values, while the text read below takes the first value as
        // it stands.
        bool hasDescription = FindChildPathValue(runtime, current, true, 49) != null;
        string description = FindChildPathValue(runtime, current, false, 49) ?? "";
        // With motivo "X" and description "Y", the output is "X - Y". With only one of them, that
        // one is written alone. With neither, nothing is written.
        if (!string.Equals(motivo.Value, "") && hasDescription)
        {
            output.WriteStringUnchecked(string.Concat(motivo.Value, " - ", description));
        }
        else if (!string.Equals(motivo.Value, ""))
        {
            output.WriteStringUnchecked(motivo.Value);
        }
        else if (hasDescription)
        {
            output.WriteStringUnchecked(description);
        }
    }

    private static XPathNavigator GetDocumentRoot(XPathNavigator current)
    {
        // Positions a navigator on the current node and moves it to the root, so root-relative
        // paths do not depend on where current sits.
        XPathNavigator root = SyncToNavigator(null, current);
        root.MoveToRoot();
        return root;
    }

    // Returns the value of the first element reached by following the given child names
    // in document order, or null when none (or, with skipEmpty, no non-empty one) exists.
    private static string FindChildPathValue(XmlQueryRuntime runtime, XPathNavigator context, bool skipEmpty, params int[] path)
    {
        return FindChildPathValueAt(runtime, context, skipEmpty, path, 0);
    }

    /// <summary>
    /// Searches depth first with backtracking. At each level it iterates the children named
    /// path[depth] and returns the first non-null result found below. For path 5,0,2,20, if the
    /// first element 5 has no match deeper down, the next element 5 is tried. The path needs at
    /// least one entry. Without skipEmpty, an empty value counts as a match.
    /// </summary>
    private static string FindChildPathValueAt(XmlQueryRuntime runtime, XPathNavigator context, bool skipEmpty, int[] path, int depth)
    {
        ElementContentIterator children = default(ElementContentIterator);
        children.Create(context, runtime.GetAtomizedName(path[depth]), runtime.GetAtomizedName(1));
        while (children.MoveNext())
        {
            string value;
            if (depth == path.Length - 1)
            {
                value = children.Current.Value;
                if (skipEmpty && string.Equals(value, ""))
                {
                    value = null;
                }
            }
            else
            {
                value = FindChildPathValueAt(runtime, children.Current, skipEmpty, path, depth + 1);
            }
            if (value != null)
            {
                return value;
            }
        }
        return null;
    }

    private static bool HasChildValueAbove(XmlQueryRuntime runtime, XPathNavigator context, int name, double limit)
    {
        ElementContentIterator children = default(ElementContentIterator);
        children.Create(context, runtime.GetAtomizedName(name), runtime.GetAtomizedName(1));
        while (children.MoveNext())
        {
            // XPath number conversion turns non-numeric text into NaN, and NaN fails every
            // comparison: "3" passes, while "2" and "abc" do not.
            if (XsltConvert.ToDouble(children.Current.Value) > limit)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first value 88 found under the first item 82 of some list 81. If a list's first
    /// item has no 88, the next list is tried rather than the next item. Returns "" when nothing
    /// matches.
    /// </summary>
    private static string GetFirstItemValue(XmlQueryRuntime runtime, XPathNavigator root)
    {
        ElementContentIterator documents = default(ElementContentIterator);
        documents.Create(root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (documents.MoveNext())
        {
            ElementContentIterator lists = default(ElementContentIterator);
            lists.Create(documents.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
            while (lists.MoveNext())
            {
                ElementContentIterator items = default(ElementContentIterator);
                items.Create(lists.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                if (items.MoveNext())
                {
                    ElementContentIterator values = default(ElementContentIterator);
                    values.Create(items.Current, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
                    if (values.MoveNext())
                    {
                        return values.Current.Value;
                    }
                }
            }
        }
        return "";
    }

    /// <summary>
    /// In each group 46, checks the codes 48 of only the position-th item 47, counting from 1, then
    /// stops looking in that group. Groups with fewer items contribute nothing.
    /// </summary>
    private static bool HasItemCode(XmlQueryRuntime runtime, XPathNavigator root, int position, string code)
    {
        ElementContentIterator documents = default(ElementContentIterator);
        documents.Create(root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (documents.MoveNext())
        {
            ElementContentIterator groups = default(ElementContentIterator);
            groups.Create(documents.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
            while (groups.MoveNext())
            {
                ElementContentIterator items = default(ElementContentIterator);
                items.Create(groups.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                int index = 0;
                while (items.MoveNext())
                {
                    index++;
                    // With position 2, the first item is skipped and the second is checked. A
                    // position of 1 or less checks the first item.
                    if (index < position)
                    {
                        continue;
                    }
                    ElementContentIterator codes = default(ElementContentIterator);
                    codes.Create(items.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                    while (codes.MoveNext())
                    {
                        if (string.Equals(codes.Current.Value, code))
                        {
                            return true;
                        }
                    }
                    // Leaves the item loop after the one checked item, so later items in the group
                    // are never examined.
                    break;
                }
            }
        }
        return false;
    }
}
