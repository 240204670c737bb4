/*
 * Writes the body of a prescription request into the XSLT query output: a diagnosis description, a
 * compilation date, an empty options element, then one Prescrizione element for each item found
 * under the context node. For each item, WritePrescriptionRequest builds small result-tree
 * fragments holding "si" flags and the item's id, then uses them to choose which product elements
 * get content. It then hands over to WriteEquivalenceGroup, which writes CodGruppoEquival and
 * passes control on to aq. The lookups re-scan the whole source document from its root and match
 * entries to the item through their name-63 attribute. Several steps temporarily swap the shared
 * output writer through StartRtfConstruction and EndRtfConstruction.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX
{
    /// <summary>
    /// The farmaci_*, codRegione and other parameters are not read here; they are only forwarded to
    /// WriteEquivalenceGroup, which gets them in reversed order. Only contextNode, diagnosi and the
    /// document root are read directly.
    /// </summary>
    private static void WritePrescriptionRequest(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator farmaci_stampa_icd9, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_lista_56, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator codRegioneAppartenenza, XPathNavigator referring_doctor_contratto, XPathNavigator testata_2, XPathNavigator motivo, XPathNavigator diagnosi, XPathNavigator opzione_icd9)
    {
        XmlQueryOutput output = runtime.Output;
        // The diagnosi text is written as it is, without normalize-space, unlike the date below.
        output.WriteStartElementLocalName("DescrizioneDiagnosi");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(diagnosi.Value);
        output.WriteEndElement();

        // The date text is the first name-59 value and the first name-60 value under root/5/13,
        // each space-normalized and joined by one space. For example, "  12/03 " and " 10:30" give
        // "12/03 10:30". If neither is found, the element holds a single space.
        output.WriteStartElementLocalName("DataCompilazione");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.StartElementContentUnchecked();
        // dateOutput keeps the writer that is open on DataCompilazione while the two lookups below
        // run.
        XmlQueryOutput dateOutput = output;

        string leadingText = "";
        bool leadingFound = false;
        XPathNavigator leadingRoot = null;
        // SyncToNavigator gives a navigator positioned on contextNode, which MoveToRoot then moves
        // up to the document root. The search therefore covers the whole document, not only the
        // context subtree.
        leadingRoot = SyncToNavigator(leadingRoot, contextNode);
        leadingRoot.MoveToRoot();
        ElementContentIterator leadingSections = default(ElementContentIterator);
        ElementContentIterator leadingGroups = default(ElementContentIterator);
        ElementContentIterator leadingValues = default(ElementContentIterator);
        leadingSections.Create(leadingRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        // The nested loops stop at the first name-13 group, across all name-5 sections, that has a
        // name-59 child. Groups without one are skipped, not treated as empty.
        while (!leadingFound && leadingSections.MoveNext())
        {
            leadingGroups.Create(leadingSections.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
            while (!leadingFound && leadingGroups.MoveNext())
            {
                leadingValues.Create(leadingGroups.Current, runtime.GetAtomizedName(59), runtime.GetAtomizedName(1));
                if (leadingValues.MoveNext())
                {
                    leadingText = leadingValues.Current.Value;
                    leadingFound = true;
                }
            }
        }
        string normalizedLeading = XsltFunctions.NormalizeSpace(leadingText);
        string separator = " ";

        // This mirrors the lookup above but takes the first name-60 child, so the two halves of
        // the date may come from different groups.
        string trailingText = "";
        bool trailingFound = false;
        XPathNavigator trailingRoot = null;
        trailingRoot = SyncToNavigator(trailingRoot, contextNode);
        trailingRoot.MoveToRoot();
        ElementContentIterator trailingSections = default(ElementContentIterator);
        ElementContentIterator trailingGroups = default(ElementContentIterator);
        ElementContentIterator trailingValues = default(ElementContentIterator);
        trailingSections.Create(trailingRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (!trailingFound && trailingSections.MoveNext())
        {
            trailingGroups.Create(trailingSections.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
            while (!trailingFound && trailingGroups.MoveNext())
            {
                trailingValues.Create(trailingGroups.Current, runtime.GetAtomizedName(60), runtime.GetAtomizedName(1));
                if (trailingValues.MoveNext())
                {
                    trailingText = trailingValues.Current.Value;
                    trailingFound = true;
                }
            }
        }
        dateOutput.WriteStringUnchecked(string.Concat(normalizedLeading, separator, XsltFunctions.NormalizeSpace(trailingText)));
        output.WriteEndElement();

        // OpzioniRequest is written empty; it never gets element content.
        output.WriteStartElementLocalName("OpzioniRequest");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteEndElement();

        output.WriteStartElementLocalName("ElencoPrescrizioni");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        // rowNumber is counted across every item of every group, starting at 1. It is not reset
        // per group and reaches WriteEquivalenceGroup as a double.
        int rowNumber = 0;
        // The navigators and iterators below are created once and reused through Create and
        // SyncToNavigator on every item, so their state carries over between iterations.
        XPathNavigator idNavigator = null;
        XPathNavigator priorityRoot = null;
        XPathNavigator priorityEntry = null;
        XPathNavigator codeRoot = null;
        XPathNavigator codeEntry = null;
        XPathNavigator descriptionRoot = null;
        XPathNavigator descriptionEntry = null;
        XPathNavigator markRoot = null;
        XPathNavigator markEntry = null;
        XmlQueryNodeSequence descriptionNodes = null;
        ElementContentIterator groupIterator = default(ElementContentIterator);
        ElementContentIterator itemIterator = default(ElementContentIterator);
        ElementContentIterator prioritySections = default(ElementContentIterator);
        ElementContentIterator priorityGroups = default(ElementContentIterator);
        ElementContentIterator priorityEntries = default(ElementContentIterator);
        ElementContentIterator priorityFlags = default(ElementContentIterator);
        ElementContentIterator codeSections = default(ElementContentIterator);
        ElementContentIterator codeGroups = default(ElementContentIterator);
        ElementContentIterator codeEntries = default(ElementContentIterator);
        ElementContentIterator codeValues = default(ElementContentIterator);
        ElementContentIterator descriptionSections = default(ElementContentIterator);
        ElementContentIterator descriptionGroups = default(ElementContentIterator);
        ElementContentIterator descriptionEntries = default(ElementContentIterator);
        ElementContentIterator descriptionValues = default(ElementContentIterator);
        ElementContentIterator markSections = default(ElementContentIterator);
        ElementContentIterator markGroups = default(ElementContentIterator);
        ElementContentIterator markEntries = default(ElementContentIterator);
        ElementContentIterator markValues = default(ElementContentIterator);

        // Items are the name-62 children of each name-61 child of contextNode, visited in document
        // order. Each item becomes one Prescrizione element.
        groupIterator.Create(contextNode, runtime.GetAtomizedName(61), runtime.GetAtomizedName(1));
        while (groupIterator.MoveNext())
        {
            itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(62), runtime.GetAtomizedName(1));
            while (itemIterator.MoveNext())
            {
                rowNumber++;
                output.WriteStartElementLocalName("Prescrizione");
                idNavigator = SyncToNavigator(idNavigator, itemIterator.Current);
                // The item's id is stored as a text fragment. It holds the name-63 attribute
                // value, or an empty string when the attribute is missing, and every later lookup
                // compares entry ids against it.
                XPathNavigator prescriptionId = runtime.TextRtfConstruction(idNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) ? idNavigator.Value : "", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

                // While the fragment is being built, output points at the fragment writer, and
                // EndRtfConstruction later puts the Prescrizione writer back. Anything written to
                // output in between goes into the fragment, not the document.
                runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
                bool priorityFound = false;
                priorityRoot = SyncToNavigator(priorityRoot, itemIterator.Current);
                priorityRoot.MoveToRoot();
                prioritySections.Create(priorityRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                while (!priorityFound && prioritySections.MoveNext())
                {
                    priorityGroups.Create(prioritySections.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                    while (!priorityFound && priorityGroups.MoveNext())
                    {
                        priorityEntries.Create(priorityGroups.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                        while (!priorityFound && priorityEntries.MoveNext())
                        {
                            priorityEntry = SyncToNavigator(priorityEntry, priorityEntries.Current);
                            // Only entries under root/5/46/47 whose name-63 attribute equals the
                            // item id are considered. Entries without the attribute never match,
                            // even when the id is empty.
                            if (priorityEntry.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(priorityEntry.Value, prescriptionId.Value))
                            {
                                priorityFlags.Create(priorityEntries.Current, runtime.GetAtomizedName(64), runtime.GetAtomizedName(1));
                                while (!priorityFound && priorityFlags.MoveNext())
                                {
                                    // The flag is set by the first name-64 child whose value is
                                    // exactly "A", in any matching entry. Both "a" and " A" fail.
                                    if (string.Equals(priorityFlags.Current.Value, "A"))
                                    {
                                        priorityFound = true;
                                    }
                                }
                            }
                        }
                    }
                }
                if (priorityFound)
                {
                    output.WriteStringUnchecked("si");
                }
                // activeIngredientOnly holds "si" when the "A" flag was found and is empty
                // otherwise. It decides below whether the product code and description get
                // content.
                XPathNavigator activeIngredientOnly = runtime.EndRtfConstruction(out output);

                output.WriteStartElementLocalName("CodProdPrest");
                // When the flag is "si", CodProdPrest is closed with no content. Otherwise it
                // holds the first name-48 value found.
                if (!string.Equals(activeIngredientOnly.Value, "si"))
                {
                    output.StartElementContentUnchecked();
                    XmlQueryOutput codeOutput = output;
                    string productCode = "";
                    bool codeFound = false;
                    codeRoot = SyncToNavigator(codeRoot, itemIterator.Current);
                    codeRoot.MoveToRoot();
                    codeSections.Create(codeRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                    while (!codeFound && codeSections.MoveNext())
                    {
                        codeGroups.Create(codeSections.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                        while (!codeFound && codeGroups.MoveNext())
                        {
                            codeEntries.Create(codeGroups.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                            while (!codeFound && codeEntries.MoveNext())
                            {
                                codeEntry = SyncToNavigator(codeEntry, codeEntries.Current);
                                if (codeEntry.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(codeEntry.Value, prescriptionId.Value))
                                {
                                    codeValues.Create(codeEntries.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                                    // A matching entry without a name-48 child does not end the
                                    // search, so a later matching entry may supply the code. If no
                                    // code is found, the element is written with empty content.
                                    if (codeValues.MoveNext())
                                    {
                                        productCode = codeValues.Current.Value;
                                        codeFound = true;
                                    }
                                }
                            }
                        }
                    }
                    codeOutput.WriteStringUnchecked(productCode);
                }
                output.WriteEndElement();

                // DescrProdPrest follows the same "si" rule as CodProdPrest but uses every match,
                // not the first one.
                output.WriteStartElementLocalName("DescrProdPrest");
                if (!string.Equals(activeIngredientOnly.Value, "si"))
                {
                    output.StartElementContentUnchecked();
                    // descriptionOutput keeps the DescrProdPrest writer because output is switched
                    // to a new fragment on the next line.
                    XmlQueryOutput descriptionOutput = output;
                    runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
                    // CreateOrReuse clears and reuses the sequence from the previous item, so
                    // nodes from earlier items do not carry over.
                    descriptionNodes = XmlQueryNodeSequence.CreateOrReuse(descriptionNodes);
                    descriptionRoot = SyncToNavigator(descriptionRoot, itemIterator.Current);
                    descriptionRoot.MoveToRoot();
                    descriptionSections.Create(descriptionRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                    // This loop has no early exit, so it gathers the name-65 children of all
                    // matching entries, in document order, into one sequence.
                    while (descriptionSections.MoveNext())
                    {
                        descriptionGroups.Create(descriptionSections.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                        while (descriptionGroups.MoveNext())
                        {
                            descriptionEntries.Create(descriptionGroups.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                            while (descriptionEntries.MoveNext())
                            {
                                descriptionEntry = SyncToNavigator(descriptionEntry, descriptionEntries.Current);
                                if (descriptionEntry.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(descriptionEntry.Value, prescriptionId.Value))
                                {
                                    descriptionValues.Create(descriptionEntries.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
                                    while (descriptionValues.MoveNext())
                                    {
                                        descriptionNodes.AddClone(descriptionValues.Current);
                                    }
                                }
                            }
                        }
                    }
                    // j writes into the open fragment from the gathered nodes. Only the string
                    // value of the result reaches DescrProdPrest.
                    j(runtime, descriptionNodes);
                    // EndRtfConstruction runs first as the argument and restores output, then the
                    // fragment's text goes to the saved DescrProdPrest writer.
                    descriptionOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
                }
                output.WriteEndElement();

                XPathNavigator prescriptionNode = itemIterator.Current;
                // A third fragment records whether the product text carries the
                // registered-trademark sign. Its "si" or empty value becomes the non_sostituibile
                // argument below.
                runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
                string markText = "";
                bool markFound = false;
                markRoot = SyncToNavigator(markRoot, itemIterator.Current);
                markRoot.MoveToRoot();
                markSections.Create(markRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                while (!markFound && markSections.MoveNext())
                {
                    markGroups.Create(markSections.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                    while (!markFound && markGroups.MoveNext())
                    {
                        markEntries.Create(markGroups.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                        while (!markFound && markEntries.MoveNext())
                        {
                            markEntry = SyncToNavigator(markEntry, markEntries.Current);
                            if (markEntry.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(markEntry.Value, prescriptionId.Value))
                            {
                                // The same name-65 children used for the description are read
                                // here, but only the first one of the first matching entry that
                                // has one.
                                markValues.Create(markEntries.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
                                if (markValues.MoveNext())
                                {
                                    markText = markValues.Current.Value;
                                    markFound = true;
                                }
                            }
                        }
                    }
                }
                // The check is a plain substring test on that single value. For example, "Brand®
                // 10mg" gives "si", while a sign that only appears in a later name-65 child is not
                // seen.
                if (XsltFunctions.Contains(markText, "®"))
                {
                    output.WriteStringUnchecked("si");
                }
                // The argument order is mark fragment, then activeIngredientOnly, then
                // prescriptionId, so they arrive as non_sostituibile, solo_principio_attivo and
                // io_id_prescrizione. WriteEquivalenceGroup writes inside the still-open
                // Prescrizione element.
                WriteEquivalenceGroup(runtime, prescriptionNode, runtime.EndRtfConstruction(out output), activeIngredientOnly, prescriptionId, XsltConvert.ToDouble(rowNumber), opzione_icd9, diagnosi, motivo, testata_2, referring_doctor_contratto, codRegioneAppartenenza, codRegione, io_id_paziente, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9);
                // This closes Prescrizione; any elements written by WriteEquivalenceGroup and aq
                // end up inside it.
                output.WriteEndElement();
            }
        }
        // This closes ElencoPrescrizioni after all items, and it is written even when there are no
        // items.
        output.WriteEndElement();
    }

    /// <summary>
    /// The method works out an equivalence-group value into a fragment, writes CodGruppoEquival
    /// according to it, then calls aq with the same parameters in reversed order plus the fragment.
    /// </summary>
    private static void WriteEquivalenceGroup(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator non_sostituibile, XPathNavigator solo_principio_attivo, XPathNavigator io_id_prescrizione, double num_riga, XPathNavigator opzione_icd9, XPathNavigator diagnosi, XPathNavigator motivo, XPathNavigator testata_2, XPathNavigator referring_doctor_contratto, XPathNavigator codRegioneAppartenenza, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator farmaci_lista_56, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_stampa_icd9)
    {
        XmlQueryOutput output = runtime.Output;
        // The fragment stays empty unless non_sostituibile is "si". In that case it gets the
        // one-character group code worked out below.
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        if (string.Equals(non_sostituibile.Value, "si"))
        {
            XmlQueryOutput groupOutput = output;
            bool codeFound = false;
            bool emptyCodeFound = false;
            string firstCode = "";
            XPathNavigator codeRoot = null;
            codeRoot = SyncToNavigator(codeRoot, contextNode);
            codeRoot.MoveToRoot();
            ElementContentIterator codeSections = default(ElementContentIterator);
            ElementContentIterator codeGroups = default(ElementContentIterator);
            ElementContentIterator codeEntries = default(ElementContentIterator);
            ElementContentIterator codeValues = default(ElementContentIterator);
            // The name-49 values are gathered from root/5/0/2 across the whole document. They are
            // not filtered by io_id_prescrizione, so every prescription in the document sees the
            // same code.
            codeSections.Create(codeRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (codeSections.MoveNext())
            {
                codeGroups.Create(codeSections.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (codeGroups.MoveNext())
                {
                    codeEntries.Create(codeGroups.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                    while (codeEntries.MoveNext())
                    {
                        codeValues.Create(codeEntries.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                        while (codeValues.MoveNext())
                        {
                            string code = codeValues.Current.Value;
                            // Only the first value is kept, but the loop still visits every value
                            // so that an empty one anywhere can be detected.
                            if (!codeFound)
                            {
                                firstCode = code;
                                codeFound = true;
                            }
                            // One empty name-49 value is enough to force the fallback code "4",
                            // even when the first value is non-empty.
                            if (string.Equals(code, ""))
                            {
                                emptyCodeFound = true;
                            }
                        }
                    }
                }
            }

            string groupCode;
            // When there are no name-49 values, or any of them is empty, the code is "4".
            if (!codeFound || emptyCodeFound)
            {
                groupCode = "4";
            }
            else if (string.Equals(codRegione.Value, "180") && XsltFunctions.Contains(firstCode, " *"))
            {
                // This branch applies only when codRegione is "180" and the first code contains "
                // *". It takes the third character after the first " *" (XPath positions start at
                // 1). For example, "AB *XYZW" gives "XYZW", then "Z". If fewer than three
                // characters follow, the result is empty.
                groupCode = XsltFunctions.Substring(XsltFunctions.SubstringAfter(firstCode, " *"), 3d, 1d);
            }
            else
            {
                // Otherwise the first character of the first code is used. For example, "C12"
                // gives "C", and a code starting with a space gives " ".
                groupCode = XsltFunctions.Substring(firstCode, 1d, 1d);
            }
            groupOutput.WriteStringUnchecked(groupCode);
        }
        // EndRtfConstruction hands back the caller's writer, which is still open on the
        // Prescrizione element.
        XPathNavigator equivalenceGroup = runtime.EndRtfConstruction(out output);

        output.WriteStartElementLocalName("CodGruppoEquival");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        // Only the value "4" leaves CodGruppoEquival empty. An empty fragment, which happens when
        // non_sostituibile is not "si", also gets content here.
        if (!string.Equals(equivalenceGroup.Value, "4"))
        {
            output.StartElementContentUnchecked();
            XmlQueryOutput valueOutput = output;
            string groupValue = "";
            bool valueFound = false;
            XPathNavigator valueRoot = null;
            XPathNavigator valueEntry = null;
            valueRoot = SyncToNavigator(valueRoot, contextNode);
            valueRoot.MoveToRoot();
            ElementContentIterator valueSections = default(ElementContentIterator);
            ElementContentIterator valueGroups = default(ElementContentIterator);
            ElementContentIterator valueEntries = default(ElementContentIterator);
            ElementContentIterator valueChildren = default(ElementContentIterator);
            // This takes the first name-66 child of the first entry under root/5/46/47 whose
            // name-63 attribute matches io_id_prescrizione. Matching entries without that child
            // are skipped.
            valueSections.Create(valueRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (!valueFound && valueSections.MoveNext())
            {
                valueGroups.Create(valueSections.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                while (!valueFound && valueGroups.MoveNext())
                {
                    valueEntries.Create(valueGroups.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                    while (!valueFound && valueEntries.MoveNext())
                    {
                        valueEntry = SyncToNavigator(valueEntry, valueEntries.Current);
                        if (valueEntry.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(valueEntry.Value, io_id_prescrizione.Value))
                        {
                            valueChildren.Create(valueEntries.Current, runtime.GetAtomizedName(66), runtime.GetAtomizedName(1));
                            if (valueChildren.MoveNext())
                            {
                                groupValue = valueChildren.Current.Value;
                                valueFound = true;
                            }
                        }
                    }
                }
            }
            // If no matching name-66 value exists, the element is written with empty content
            // rather than left without content.
            valueOutput.WriteStringUnchecked(groupValue);
        }
        output.WriteEndElement();
        // aq gets the computed fragment as its third argument and the row number converted to a
        // double. It writes to the caller's output after CodGruppoEquival is closed.
        aq(runtime, contextNode, equivalenceGroup, farmaci_stampa_icd9, farmaci_lista_antibiotici, farmaci_lista_56, io_id_paziente, codRegione, codRegioneAppartenenza, referring_doctor_contratto, testata_2, motivo, diagnosi, opzione_icd9, num_riga, io_id_prescrizione, solo_principio_attivo, non_sostituibile);
    }
}
