public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_OBDALIN
{
    /// <summary>
    /// Writes the NonEsente and Reddito elements, then captures the motivo text into a separate
    /// fragment and passes it on to bi. The argument order of the bi call differs from this
    /// method's own parameter list, so a new parameter must be placed by position in both. bi
    /// receives the fragment, the text of child 94 and the NonEsente marker.
    /// </summary>
    private static void bh(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator current, global::System.Xml.XPath.XPathNavigator codEsenzione, global::System.Xml.XPath.XPathNavigator referring_doctor_contratto, global::System.Xml.XPath.XPathNavigator codRegione, global::System.Xml.XPath.XPathNavigator io_id_paziente, global::System.Xml.XPath.XPathNavigator motivo, global::System.Xml.XPath.XPathNavigator codice_pacc, global::System.Xml.XPath.XPathNavigator testata_2, global::System.Xml.XPath.XPathNavigator piano_AIFA, global::System.Xml.XPath.XPathNavigator tipo_indirizzo, global::System.Xml.XPath.XPathNavigator tipo_impegnativa)
    {
        // Holds the main result writer. It is reassigned by the fragment calls further down.
        global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;

        string nonEsenteText;
        // Region "150" with a non-empty codEsenzione forces "false". In every other case the value
        // comes from the first child 94's sibling name 93 of current, or "" when that child is
        // absent.
        if (string.Equals(codRegione.Value, "150") && !string.Equals(codEsenzione.Value, ""))
        {
            nonEsenteText = "false";
        }
        else
        {
            nonEsenteText = FirstChildValue(runtime, current, 93);
        }
        // Wraps the chosen text as a text fragment, so later reads of its Value return exactly
        // nonEsenteText.
        global::System.Xml.XPath.XPathNavigator marcaNonEsente = runtime.TextRtfConstruction(nonEsenteText, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");
        output.WriteStartElementLocalName("NonEsente");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        // Content "1" is written only for the exact string "true". Any other value, including ""
        // or "TRUE", leaves NonEsente as an empty element.
        if (string.Equals(marcaNonEsente.Value, "true"))
        {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("1");
        }
        output.WriteEndElement();
        // Reddito is always emitted with no content.
        output.WriteStartElementLocalName("Reddito");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteEndElement();

        // The out parameter swaps output for a fresh fragment writer, so the WriteMotivo calls
        // below write into the fragment and not into the result. EndRtfConstruction hands the
        // outer writer back through the same variable.
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);

        // Type "F" gets a motivo only in region "090" when the first or second item of some group
        // has a child 49 equal to the given code. All other types always get it. For "F" without a
        // match, the fragment stays empty.
        if (string.Equals(tipo_impegnativa.Value, "F"))
        {
            if (string.Equals(codRegione.Value, "090")
                && (HasItemChildValue(runtime, current, 1, 49, "013967056") || HasItemChildValue(runtime, current, 2, 49, "013967056")))
            {
                WriteMotivo(runtime, output, current, motivo);
            }
        }
        else
        {
            WriteMotivo(runtime, output, current, motivo);
        }

        // Closes the fragment and restores output. diagnosi now holds whatever WriteMotivo
        // produced, possibly nothing.
        global::System.Xml.XPath.XPathNavigator diagnosi = runtime.EndRtfConstruction(out output);
        bi(runtime, current, diagnosi, runtime.TextRtfConstruction(FirstChildValue(runtime, current, 94), "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl"), marcaNonEsente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione);
    }

    /// <summary>
    /// Derives several true/false markers from the item groups and, for region "150", may write
    /// CodDiagnosiStampa. It then forwards everything to bj. Each marker is a text fragment holding
    /// "true" or "false", so later tests compare strings.
    /// </summary>
    private static void bi(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator current, global::System.Xml.XPath.XPathNavigator diagnosi, global::System.Xml.XPath.XPathNavigator marca_r, global::System.Xml.XPath.XPathNavigator marca_non_esente, global::System.Xml.XPath.XPathNavigator tipo_impegnativa, global::System.Xml.XPath.XPathNavigator tipo_indirizzo, global::System.Xml.XPath.XPathNavigator piano_AIFA, global::System.Xml.XPath.XPathNavigator testata_2, global::System.Xml.XPath.XPathNavigator codice_pacc, global::System.Xml.XPath.XPathNavigator motivo, global::System.Xml.XPath.XPathNavigator io_id_paziente, global::System.Xml.XPath.XPathNavigator codRegione, global::System.Xml.XPath.XPathNavigator referring_doctor_contratto, global::System.Xml.XPath.XPathNavigator codEsenzione)
    {
        global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;

        // The first child 46 found along documents → 0 → 2, in document order, or "" when none
        // exists.
        global::System.Xml.XPath.XPathNavigator tipoRicetta = runtime.TextRtfConstruction(FirstNestedValue(runtime, current), "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

        // "true" when the first or the second item of any group has a child 51 whose value is
        // exactly "true".
        string flaggedText = HasItemChildValue(runtime, current, 1, 51, "true") || HasItemChildValue(runtime, current, 2, 51, "true") ? "true" : "false";
        global::System.Xml.XPath.XPathNavigator itemFlagged = runtime.TextRtfConstruction(flaggedText, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

        // XPath substring with start 1 and length 3 takes the first three characters. For example,
        // "J01CA04" gives "J01" and is a match, while an empty value gives "" and is not.
        string antibioticText =
            string.Equals(global::System.Xml.Xsl.Runtime.XsltFunctions.Substring(FirstItemChildValue(runtime, current, 1, 52), 1d, 3d), "J01")
            || string.Equals(global::System.Xml.Xsl.Runtime.XsltFunctions.Substring(FirstItemChildValue(runtime, current, 2, 52), 1d, 3d), "J01")
                ? "true"
                : "false";
        global::System.Xml.XPath.XPathNavigator antibioticPrescribed = runtime.TextRtfConstruction(antibioticText, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

        // "true" when either itemFlagged or antibioticPrescribed is "true". It is "false" only
        // when both are something else.
        global::System.Xml.XPath.XPathNavigator diagnosisRequired = runtime.TextRtfConstruction(!string.Equals(itemFlagged.Value, "true") && !string.Equals(antibioticPrescribed.Value, "true") ? "false" : "true", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

        if (string.Equals(codRegione.Value, "150"))
        {
            // Counts entries 54 inside groups 53 under the grandparent of current. Both loops stop
            // once the count reaches 2, so the result is 0, 1 or 2, and only the question "more
            // than one" matters.
            int diagnosisCount = 0;
            global::System.Xml.XPath.XPathNavigator parent = current.Clone();
            // A missing parent or grandparent leaves the count at 0, so no CodDiagnosiStampa is
            // written.
            if (parent.MoveToParent())
            {
                global::System.Xml.XPath.XPathNavigator grandParent = parent.Clone();
                if (grandParent.MoveToParent())
                {
                    global::System.Xml.Xsl.Runtime.ElementContentIterator groups = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
                    groups.Create(grandParent, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
                    while (diagnosisCount <= 1 && groups.MoveNext())
                    {
                        global::System.Xml.Xsl.Runtime.ElementContentIterator entries = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
                        entries.Create(groups.Current, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
                        while (diagnosisCount <= 1 && entries.MoveNext())
                        {
                            diagnosisCount = diagnosisCount + 1;
                        }
                    }
                }
            }

            // A single diagnosis entry writes nothing here. With two or more, the element is
            // always written, either with codes or with "-".
            if (diagnosisCount > 1)
            {
                output.WriteStartElementLocalName("CodDiagnosiStampa");
                output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
                // Types "1"/"9" list child 55 of each diagnosis entry, and "2"/"10" list child 57.
                // Types "3"/"11" list child 55 only when diagnosisRequired is "true". For example,
                // type "3" with diagnosisRequired "false" falls through to "-", as does any
                // unlisted type.
                if (string.Equals(tipoRicetta.Value, "1") || string.Equals(tipoRicetta.Value, "9"))
                {
                    // The codes are gathered from every document under the root. This is a wider
                    // scope than the grandparent used for the count above.
                    WriteDiagnosisCodes(runtime, output, current, 55);
                }
                else if (string.Equals(tipoRicetta.Value, "2") || string.Equals(tipoRicetta.Value, "10"))
                {
                    WriteDiagnosisCodes(runtime, output, current, 57);
                }
                else if ((string.Equals(tipoRicetta.Value, "3") || string.Equals(tipoRicetta.Value, "11")) && string.Equals(diagnosisRequired.Value, "true"))
                {
                    WriteDiagnosisCodes(runtime, output, current, 55);
                }
                else
                {
                    output.StartElementContentUnchecked();
                    output.WriteStringUnchecked("-");
                }

                output.WriteEndElement();
            }
        }

        // Passes the computed markers and all incoming values to bj, in an order unlike this
        // method's parameter list.
        bj(runtime, current, diagnosisRequired, antibioticPrescribed, itemFlagged, tipoRicetta, codEsenzione, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, marca_r, diagnosi);
    }

    /// <summary>
    /// Writes motivo and the first child 50 of current as plain text, joined by " - " when both are
    /// present. For example, "A" and "B" give "A - B", "A" alone gives "A", and when both are empty
    /// nothing is written.
    /// </summary>
    private static void WriteMotivo(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.Xsl.Runtime.XmlQueryOutput output, global::System.Xml.XPath.XPathNavigator current, global::System.Xml.XPath.XPathNavigator motivo)
    {
        // HasNonEmptyChild checks all children 50, while the written text comes only from the
        // first one.
        if (!string.Equals(motivo.Value, "") && HasNonEmptyChild(runtime, current, 50))
        {
            output.WriteStringUnchecked(motivo.Value + " - " + FirstChildValue(runtime, current, 50));
        }
        else if (!string.Equals(motivo.Value, ""))
        {
            output.WriteStringUnchecked(motivo.Value);
        }
        else if (HasNonEmptyChild(runtime, current, 50))
        {
            output.WriteStringUnchecked(FirstChildValue(runtime, current, 50));
        }
    }

    /// <summary>
    /// Lists the child codeName of every diagnosis entry (documents 3 → groups 53 → entries 54) in
    /// document order, separated by "; ". For example, entries with codes A, B and C give "A; B;
    /// C". With no entries, nothing is written.
    /// </summary>
    private static void WriteDiagnosisCodes(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.Xsl.Runtime.XmlQueryOutput output, global::System.Xml.XPath.XPathNavigator current, int codeName)
    {
        global::System.Collections.Generic.List<global::System.Xml.XPath.XPathNavigator> diagnoses = new global::System.Collections.Generic.List<global::System.Xml.XPath.XPathNavigator>();
        global::System.Xml.XPath.XPathNavigator root = current.Clone();
        root.MoveToRoot();
        global::System.Xml.Xsl.Runtime.ElementContentIterator documents = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        documents.Create(root, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
        while (documents.MoveNext())
        {
            global::System.Xml.Xsl.Runtime.ElementContentIterator groups = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
            groups.Create(documents.Current, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
            while (groups.MoveNext())
            {
                global::System.Xml.Xsl.Runtime.ElementContentIterator entries = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
                entries.Create(groups.Current, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
                while (entries.MoveNext())
                {
                    // The iterator moves one navigator in place, so each entry is cloned to keep
                    // its own position after the loop advances.
                    diagnoses.Add(entries.Current.Clone());
                }
            }
        }

        // An entry without the child still writes "" and keeps its separator. For example, codes
        // A, none and C give "A; ; C".
        for (int index = 0; index < diagnoses.Count; index++)
        {
            output.WriteString(FirstChildValue(runtime, diagnoses[index], codeName));
            // The separator goes between items only, so there is none after the last one.
            if (index + 1 != diagnoses.Count)
            {
                output.WriteStringUnchecked("; ");
            }
        }
    }

    /// <summary>
    /// Returns the string value of the first child element with the atomized name at index
    /// childName, or "" when no such child exists. This means an absent child and an empty child
    /// look the same to callers.
    /// </summary>
    private static string FirstChildValue(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator parent, int childName)
    {
        global::System.Xml.Xsl.Runtime.ElementContentIterator children = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        children.Create(parent, runtime.GetAtomizedName(childName), runtime.GetAtomizedName(1));
        return !children.MoveNext() ? "" : children.Current.Value;
    }

    /// <summary>
    /// True as soon as any matching child has a non-empty string value. Whitespace-only text counts
    /// as non-empty.
    /// </summary>
    private static bool HasNonEmptyChild(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator parent, int childName)
    {
        global::System.Xml.Xsl.Runtime.ElementContentIterator children = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        children.Create(parent, runtime.GetAtomizedName(childName), runtime.GetAtomizedName(1));
        while (children.MoveNext())
        {
            if (!string.Equals(children.Current.Value, ""))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Walks root → 3 → 0 → 2 and returns the first child 46 met in document order. Later entries
    /// are never read once one matches.
    /// </summary>
    private static string FirstNestedValue(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator current)
    {
        global::System.Xml.XPath.XPathNavigator root = current.Clone();
        root.MoveToRoot();
        global::System.Xml.Xsl.Runtime.ElementContentIterator documents = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        documents.Create(root, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
        while (documents.MoveNext())
        {
            global::System.Xml.Xsl.Runtime.ElementContentIterator sections = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
            sections.Create(documents.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (sections.MoveNext())
            {
                global::System.Xml.Xsl.Runtime.ElementContentIterator entries = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
                entries.Create(sections.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                while (entries.MoveNext())
                {
                    global::System.Xml.Xsl.Runtime.ElementContentIterator values = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
                    values.Create(entries.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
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
    /// Checks, in every group 47 of every document 3, the item 48 at the 1-based position, and
    /// reports whether any of its childName children equals expected.
    /// </summary>
    private static bool HasItemChildValue(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator current, int position, int childName, string expected)
    {
        global::System.Xml.XPath.XPathNavigator root = current.Clone();
        root.MoveToRoot();
        global::System.Xml.Xsl.Runtime.ElementContentIterator documents = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        documents.Create(root, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
        while (documents.MoveNext())
        {
            global::System.Xml.Xsl.Runtime.ElementContentIterator groups = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
            groups.Create(documents.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
            while (groups.MoveNext())
            {
                // The counter restarts per group, so position means "the Nth item of each group",
                // not the Nth overall. A position of 0 or less never matches.
                int index = 0;
                global::System.Xml.Xsl.Runtime.ElementContentIterator items = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
                items.Create(groups.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                while (items.MoveNext())
                {
                    index++;
                    // Items past the position cannot match, so the scan moves on to the next
                    // group.
                    if (index > position)
                    {
                        break;
                    }
                    if (index == position)
                    {
                        global::System.Xml.Xsl.Runtime.ElementContentIterator values = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
                        values.Create(items.Current, runtime.GetAtomizedName(childName), runtime.GetAtomizedName(1));
                        while (values.MoveNext())
                        {
                            if (string.Equals(values.Current.Value, expected))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first childName value of the item at the 1-based position, taking the first
    /// group whose item at that position has such a child. It returns "" when none does.
    /// </summary>
    private static string FirstItemChildValue(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator current, int position, int childName)
    {
        global::System.Xml.XPath.XPathNavigator root = current.Clone();
        root.MoveToRoot();
        global::System.Xml.Xsl.Runtime.ElementContentIterator documents = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        documents.Create(root, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
        while (documents.MoveNext())
        {
            global::System.Xml.Xsl.Runtime.ElementContentIterator groups = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
            groups.Create(documents.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
            while (groups.MoveNext())
            {
                int index = 0;
                global::System.Xml.Xsl.Runtime.ElementContentIterator items = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
                items.Create(groups.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                while (items.MoveNext())
                {
                    index++;
                    if (index > position)
                    {
                        break;
                    }
                    if (index == position)
                    {
                        global::System.Xml.Xsl.Runtime.ElementContentIterator values = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
                        values.Create(items.Current, runtime.GetAtomizedName(childName), runtime.GetAtomizedName(1));
                        // When the item at the position lacks the child, the search continues in
                        // later groups rather than returning "".
                        if (values.MoveNext())
                        {
                            return values.Current.Value;
                        }
                    }
                }
            }
        }
        return "";
    }
}
