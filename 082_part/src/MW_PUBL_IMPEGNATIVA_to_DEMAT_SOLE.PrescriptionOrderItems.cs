/*
 * Turns each prescription item under a context node into an HL7 v2 XML OMP_O09.ORDER element on
 * the runtime output, and emits the standard-prescription and follow-up fields through k. For each
 * item, ao gathers values into small text fragments: quantity, repeatability and validity months
 * come from elements elsewhere in the document whose id attribute matches the item's own, and
 * protocol, substitution flag and note number come from the item itself. It then passes them along
 * the chain ap, aq, ar. aq derives the motivation code and equivalence fields from the
 * non-substitutable flag. Fragments are built with StartRtfConstruction/EndRtfConstruction pairs,
 * which swap the shared output writer, so each pair must be closed before writing resumes on the
 * main output.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE
{
    /// <summary>
    /// Always passes the standard-prescription nodes to k, and passes the follow-up nodes only when
    /// the prescription type is TER and the follow-up text is not blank.
    /// </summary>
    private static void an(XmlQueryRuntime runtime, IList<XPathItem> piano_terapeutico_FOLLOW_UP)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryRuntime standardRuntime = runtime;
        XmlQueryNodeSequence standardNodes = default(XmlQueryNodeSequence);
        // Wraps the navigator from prescription_prescrizione_standard in a node sequence so it can
        // be handed to k in the same form as piano_terapeutico_FOLLOW_UP.
        standardNodes = XmlQueryNodeSequence.CreateOrReuse(standardNodes, prescription_prescrizione_standard(runtime));
        k(standardRuntime, standardNodes, "PrescrizioneStandard", "Prescrizione Standard");
        // Both tests must hold: a TER prescription whose follow-up text is empty or only
        // whitespace (for example "   ") normalizes to length 0 and skips the second k call.
        if (string.Equals(prescription_type_1(runtime).Value, "TER") && XsltFunctions.NormalizeSpace(XsltConvert.ToString(piano_terapeutico_FOLLOW_UP)).Length > 0)
        {
            k(runtime, piano_terapeutico_FOLLOW_UP, "DataFU", "Data Follow Up");
        }
    }

    /// <summary>
    /// Walks two levels of child elements under contextNode and writes one ORDER element per
    /// second-level item, passing the item's derived values down to ap; telefono_prescrittore is
    /// only forwarded.
    /// </summary>
    private static void ao(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator telefono_prescrittore)
    {
        // All iterators and navigators are declared once and then recreated or resynced for each
        // item, so no state from one item survives except where a loop overwrites it.
        ElementContentIterator groupIterator = default(ElementContentIterator);
        ElementContentIterator itemIterator = default(ElementContentIterator);
        XmlQueryNodeSequence itemIds = null;
        XPathNavigator idNavigator = null;
        XPathNavigator parentNavigator = null;
        XPathNavigator grandParentNavigator = null;
        ElementContentIterator listIterator = default(ElementContentIterator);
        ElementContentIterator entryIterator = default(ElementContentIterator);
        ElementContentIterator barcodeIterator = default(ElementContentIterator);
        ElementContentIterator recipeIterator = default(ElementContentIterator);
        XPathNavigator recipeIdNavigator = null;
        ElementContentIterator quantitaIterator = default(ElementContentIterator);
        ElementContentIterator rootIterator = default(ElementContentIterator);
        XPathNavigator rootNavigator = null;
        ElementContentIterator rootGroupIterator = default(ElementContentIterator);
        ElementContentIterator rootItemIterator = default(ElementContentIterator);
        XPathNavigator rootItemIdNavigator = null;
        ElementContentIterator mesiValiditaIterator = default(ElementContentIterator);
        ElementContentIterator flagIterator = default(ElementContentIterator);
        ElementContentIterator primaryCheckIterator = default(ElementContentIterator);
        ElementContentIterator primaryValueIterator = default(ElementContentIterator);
        ElementContentIterator secondaryValueIterator = default(ElementContentIterator);
        XmlQueryNodeSequence protocolloNodes = null;
        XmlQueryNodeSequence mesiValiditaNodes = null;
        ElementContentIterator brandIterator = default(ElementContentIterator);
        ElementContentIterator numberCheckIterator = default(ElementContentIterator);
        XmlQueryNodeSequence numberNodes = null;
        ElementContentIterator numberCopyIterator = default(ElementContentIterator);
        XPathNavigator accessParentNavigator = null;
        XPathNavigator accessGrandParentNavigator = null;
        ElementContentIterator accessListIterator = default(ElementContentIterator);
        ElementContentIterator accessEntryIterator = default(ElementContentIterator);
        ElementContentIterator accessBarcodeIterator = default(ElementContentIterator);
        ElementContentIterator accessRecipeIterator = default(ElementContentIterator);
        XPathNavigator accessRecipeIdNavigator = null;
        ElementContentIterator ripetibilitaIterator = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;
        // One-based item counter that runs across all groups, not per group; with two groups of
        // two items each, the fourth item gets position 4.
        int position = 0;
        groupIterator.Create(contextNode, runtime.GetAtomizedName(40), runtime.GetAtomizedName(1));
        while (groupIterator.MoveNext())
        {
            itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(41), runtime.GetAtomizedName(1));
            while (itemIterator.MoveNext())
            {
                // Incremented before any output, so the first item written sees 1.
                position++;
                // Opens the ORDER element on the main output; it stays open until the
                // WriteEndElement after the ap call, so everything written by h, i and ap lands
                // inside it.
                output.WriteStartElement("", "OMP_O09.ORDER", "urn:hl7-org:v2xml");
                output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                output.WriteNamespaceDeclaration("tool", "http://xslt-tools.example/xslt-tools");
                // Holds at most one clone, the item's own id attribute; it stays empty if the item
                // has none, and then none of the id lookups below can match.
                itemIds = XmlQueryNodeSequence.CreateOrReuse(itemIds);
                idNavigator = SyncToNavigator(idNavigator, itemIterator.Current);
                if (idNavigator.MoveToAttribute(runtime.GetAtomizedName(87), runtime.GetAtomizedName(1)))
                {
                    itemIds.AddClone(idNavigator);
                }

                // Defaults to empty, so an item with no matching entry yields an empty quantity
                // fragment rather than a missing one.
                string quantitaValue = "";
                // The quantity search starts from the item's grandparent, not the document root,
                // so only entries under that ancestor are considered.
                parentNavigator = SyncToNavigator(parentNavigator, itemIterator.Current);
                if (parentNavigator.MoveToParent())
                {
                    grandParentNavigator = SyncToNavigator(grandParentNavigator, parentNavigator);
                    if (grandParentNavigator.MoveToParent())
                    {
                        bool quantitaFound = false;
                        listIterator.Create(grandParentNavigator, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                        // Every nested loop also tests quantitaFound, so the walk stops at the
                        // first entry whose id matches and which has the quantity child; later
                        // matches are ignored.
                        while (!quantitaFound && listIterator.MoveNext())
                        {
                            entryIterator.Create(listIterator.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                            while (!quantitaFound && entryIterator.MoveNext())
                            {
                                barcodeIterator.Create(entryIterator.Current, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
                                while (!quantitaFound && barcodeIterator.MoveNext())
                                {
                                    recipeIterator.Create(barcodeIterator.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
                                    while (!quantitaFound && recipeIterator.MoveNext())
                                    {
                                        recipeIdNavigator = SyncToNavigator(recipeIdNavigator, recipeIterator.Current);
                                        if (recipeIdNavigator.MoveToAttribute(runtime.GetAtomizedName(87), runtime.GetAtomizedName(1)))
                                        {
                                            bool recipeIdMatches = false;
                                            // Compares the entry's id text with each collected
                                            // item id; with item id "7", an entry whose id is "7"
                                            // matches and one with "07" does not, because the
                                            // comparison is plain string equality.
                                            for (int recipeIndex = 0; recipeIndex < itemIds.Count && !recipeIdMatches; recipeIndex++)
                                            {
                                                recipeIdMatches = string.Equals(recipeIdNavigator.Value, itemIds[recipeIndex].Value);
                                            }
                                            if (recipeIdMatches)
                                            {
                                                quantitaIterator.Create(recipeIterator.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
                                                if (quantitaIterator.MoveNext())
                                                {
                                                    // Only the first quantity child of the matching
                                                    // entry is read.
                                                    quantitaValue = quantitaIterator.Current.Value;
                                                    quantitaFound = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The quantity is whitespace-normalized, so "  2 " becomes "2" before it reaches i
                // and ap.
                XPathNavigator quantitaFragment = runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(quantitaValue), "file:///c:/Users/developer/source/repos/Transforms/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl");

                // The validity-months search, unlike the quantity search, starts from the document
                // root and follows the same group/item path used by the outer loops.
                string mesiValiditaValue = "";
                rootNavigator = SyncToNavigator(rootNavigator, itemIterator.Current);
                rootNavigator.MoveToRoot();
                rootIterator.Create(rootNavigator, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                bool mesiValiditaFound = false;
                while (!mesiValiditaFound && rootIterator.MoveNext())
                {
                    rootGroupIterator.Create(rootIterator.Current, runtime.GetAtomizedName(40), runtime.GetAtomizedName(1));
                    while (!mesiValiditaFound && rootGroupIterator.MoveNext())
                    {
                        rootItemIterator.Create(rootGroupIterator.Current, runtime.GetAtomizedName(41), runtime.GetAtomizedName(1));
                        while (!mesiValiditaFound && rootItemIterator.MoveNext())
                        {
                            rootItemIdNavigator = SyncToNavigator(rootItemIdNavigator, rootItemIterator.Current);
                            if (rootItemIdNavigator.MoveToAttribute(runtime.GetAtomizedName(87), runtime.GetAtomizedName(1)))
                            {
                                bool rootIdMatches = false;
                                for (int rootIndex = 0; rootIndex < itemIds.Count && !rootIdMatches; rootIndex++)
                                {
                                    rootIdMatches = string.Equals(rootItemIdNavigator.Value, itemIds[rootIndex].Value);
                                }
                                if (rootIdMatches)
                                {
                                    mesiValiditaIterator.Create(rootItemIterator.Current, runtime.GetAtomizedName(91), runtime.GetAtomizedName(1));
                                    if (mesiValiditaIterator.MoveNext())
                                    {
                                        mesiValiditaValue = mesiValiditaIterator.Current.Value;
                                        mesiValiditaFound = true;
                                    }
                                }
                            }
                        }
                    }
                }
                // The validity value is stored as found, without normalizing whitespace, unlike
                // quantity and repeatability.
                XPathNavigator mesiValiditaFragment = runtime.TextRtfConstruction(mesiValiditaValue, "file:///c:/Users/developer/source/repos/Transforms/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl");

                // From here until EndRtfConstruction, output points at a fragment writer; the
                // protocol text is captured rather than written into the ORDER element.
                runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/Transforms/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
                bool flagSet = false;
                // The flag counts as set if any matching child is exactly "true"; "True" or "1"
                // leave it unset, and the protocol fragment is then empty.
                flagIterator.Create(itemIterator.Current, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
                while (!flagSet && flagIterator.MoveNext())
                {
                    flagSet = string.Equals(flagIterator.Current.Value, "true");
                }
                if (flagSet)
                {
                    primaryCheckIterator.Create(itemIterator.Current, runtime.GetAtomizedName(92), runtime.GetAtomizedName(1));
                    string recipeNumber;
                    // Prefers the first child of the primary kind when its text is non-empty,
                    // otherwise falls back to the first child of the secondary kind; for example,
                    // primary "" and secondary "ABC" gives "ABC".
                    if ((primaryCheckIterator.MoveNext() ? primaryCheckIterator.Current.Value : "").Length > 0)
                    {
                        primaryValueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(92), runtime.GetAtomizedName(1));
                        recipeNumber = primaryValueIterator.MoveNext() ? primaryValueIterator.Current.Value : "";
                    }
                    else
                    {
                        secondaryValueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(93), runtime.GetAtomizedName(1));
                        recipeNumber = secondaryValueIterator.MoveNext() ? secondaryValueIterator.Current.Value : "";
                    }
                    output.WriteStringUnchecked(recipeNumber);
                }
                // Restores output to the main writer, which the TIMING element written below
                // depends on.
                XPathNavigator protocolloFragment = runtime.EndRtfConstruction(out output);

                protocolloNodes = XmlQueryNodeSequence.CreateOrReuse(protocolloNodes, protocolloFragment);
                // The protocol fragment goes to h as a node sequence and is also passed on to ap
                // as a plain navigator.
                h(runtime, protocolloNodes);
                // The TIMING element wraps whatever i writes from the quantity and validity
                // fragments.
                output.WriteStartElement("", "OMP_O09.TIMING", "urn:hl7-org:v2xml");
                mesiValiditaNodes = XmlQueryNodeSequence.CreateOrReuse(mesiValiditaNodes, mesiValiditaFragment);
                i(runtime, quantitaFragment, mesiValiditaNodes);
                output.WriteEndElement();

                XPathNavigator currentItem = itemIterator.Current;
                // The position is converted to a double because ap and aq take it in that form.
                double itemPosition = XsltConvert.ToDouble(position);
                brandIterator.Create(itemIterator.Current, runtime.GetAtomizedName(94), runtime.GetAtomizedName(1));
                // Yields "true" when the first child of this kind contains the
                // registered-trademark sign and "false" otherwise, including when the child is
                // absent; aq reads this text as the non-substitutable flag.
                XPathNavigator nonSostituibileFragment = runtime.TextRtfConstruction(XsltFunctions.Contains(brandIterator.MoveNext() ? brandIterator.Current.Value : "", "®") ? "true" : "false", "file:///c:/Users/developer/source/repos/Transforms/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl");

                // The note number is captured as a fragment: it is empty unless some child of this
                // kind has a value other than a lone ".".
                runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/Transforms/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
                bool hasNumber = false;
                numberCheckIterator.Create(itemIterator.Current, runtime.GetAtomizedName(95), runtime.GetAtomizedName(1));
                while (!hasNumber && numberCheckIterator.MoveNext())
                {
                    // A single value that is not "." is enough; children "." and "12" together
                    // still count as having a number.
                    hasNumber = !string.Equals(numberCheckIterator.Current.Value, ".");
                }
                if (hasNumber)
                {
                    numberNodes = XmlQueryNodeSequence.CreateOrReuse(numberNodes);
                    numberCopyIterator.Create(itemIterator.Current, runtime.GetAtomizedName(95), runtime.GetAtomizedName(1));
                    while (numberCopyIterator.MoveNext())
                    {
                        // All children of this kind are copied, including any "." values, once at
                        // least one is not ".".
                        numberNodes.AddClone(numberCopyIterator.Current);
                    }
                    v(runtime, numberNodes, 3d, 0d);
                }
                XPathNavigator notaCufFragment = runtime.EndRtfConstruction(out output);

                // Repeats the quantity search pattern from the item's grandparent, this time
                // reading the repeatability child of the first matching entry; it defaults to
                // empty.
                string ripetibilitaValue = "";
                accessParentNavigator = SyncToNavigator(accessParentNavigator, itemIterator.Current);
                if (accessParentNavigator.MoveToParent())
                {
                    accessGrandParentNavigator = SyncToNavigator(accessGrandParentNavigator, accessParentNavigator);
                    if (accessGrandParentNavigator.MoveToParent())
                    {
                        bool ripetibilitaFound = false;
                        accessListIterator.Create(accessGrandParentNavigator, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                        while (!ripetibilitaFound && accessListIterator.MoveNext())
                        {
                            accessEntryIterator.Create(accessListIterator.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                            while (!ripetibilitaFound && accessEntryIterator.MoveNext())
                            {
                                accessBarcodeIterator.Create(accessEntryIterator.Current, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
                                while (!ripetibilitaFound && accessBarcodeIterator.MoveNext())
                                {
                                    accessRecipeIterator.Create(accessBarcodeIterator.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
                                    while (!ripetibilitaFound && accessRecipeIterator.MoveNext())
                                    {
                                        accessRecipeIdNavigator = SyncToNavigator(accessRecipeIdNavigator, accessRecipeIterator.Current);
                                        if (accessRecipeIdNavigator.MoveToAttribute(runtime.GetAtomizedName(87), runtime.GetAtomizedName(1)))
                                        {
                                            bool accessIdMatches = false;
                                            for (int accessIndex = 0; accessIndex < itemIds.Count && !accessIdMatches; accessIndex++)
                                            {
                                                accessIdMatches = string.Equals(accessRecipeIdNavigator.Value, itemIds[accessIndex].Value);
                                            }
                                            if (accessIdMatches)
                                            {
                                                ripetibilitaIterator.Create(accessRecipeIterator.Current, runtime.GetAtomizedName(96), runtime.GetAtomizedName(1));
                                                if (ripetibilitaIterator.MoveNext())
                                                {
                                                    ripetibilitaValue = ripetibilitaIterator.Current.Value;
                                                    ripetibilitaFound = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The repeatability fragment is built inline and normalized like the quantity, and
                // itemIds is passed so later steps see the same id set.
                ap(runtime, currentItem, itemPosition, nonSostituibileFragment, notaCufFragment, protocolloFragment, mesiValiditaFragment, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(ripetibilitaValue), "file:///c:/Users/developer/source/repos/Transforms/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"), quantitaFragment, itemIds, telefono_prescrittore);
                // Closes the ORDER element opened at the top of this iteration; output is the main
                // writer again because every fragment construction above has been ended.
                output.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Passes every argument to aq unchanged and in the same order.
    /// </summary>
    private static void ap(XmlQueryRuntime runtime, XPathNavigator currentNode, double position, XPathNavigator non_sostituibile, XPathNavigator nota_cuf_assegnata, XPathNavigator piano_terapeutico_PROTOCOLLO, XPathNavigator prescrizioni_mesi_validita, XPathNavigator prescrizioni_numero_ripetibilita, XPathNavigator prescrizioni_quantita, IList<XPathNavigator> io_id_prescrizione_accertamento, XPathNavigator telefono_prescrittore)
    {
        XmlQueryOutput output = runtime.Output;
        aq(runtime, currentNode, position, non_sostituibile, nota_cuf_assegnata, piano_terapeutico_PROTOCOLLO, prescrizioni_mesi_validita, prescrizioni_numero_ripetibilita, prescrizioni_quantita, io_id_prescrizione_accertamento, telefono_prescrittore);
    }

    /// <summary>
    /// Derives the motivation code, equivalence code and name, motivation text, AIC code and TDL
    /// flag for one item, then hands them to l and ar. The order matters, because the later values
    /// read the motivation code fragment.
    /// </summary>
    private static void aq(XmlQueryRuntime runtime, XPathNavigator currentNode, double position, XPathNavigator non_sostituibile, XPathNavigator nota_cuf_assegnata, XPathNavigator piano_terapeutico_PROTOCOLLO, XPathNavigator prescrizioni_mesi_validita, XPathNavigator prescrizioni_numero_ripetibilita, XPathNavigator prescrizioni_quantita, IList<XPathNavigator> io_id_prescrizione_accertamento, XPathNavigator telefono_prescrittore)
    {
        ElementContentIterator codiceEquivalenzaIterator = default(ElementContentIterator);
        ElementContentIterator nomeEquivalenzaIterator = default(ElementContentIterator);
        ElementContentIterator codiceAicCheckIterator = default(ElementContentIterator);
        ElementContentIterator codiceAicIterator = default(ElementContentIterator);
        ElementContentIterator tdlIterator = default(ElementContentIterator);
        XmlQueryNodeSequence firstChildNodes = null;
        ElementContentIterator firstChildIterator = default(ElementContentIterator);
        XmlQueryNodeSequence secondChildNodes = null;
        ElementContentIterator secondChildIterator = default(ElementContentIterator);
        XmlQueryNodeSequence thirdChildNodes = null;
        ElementContentIterator thirdChildIterator = default(ElementContentIterator);
        XmlQueryNodeSequence ripetibilitaNodes = null;
        XmlQueryNodeSequence tdlNodes = null;
        XmlQueryOutput output = runtime.Output;

        // The motivation code is the first character of prescription_sintesi when non_sostituibile
        // is "true", and empty otherwise.
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/Transforms/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
        if (string.Equals(non_sostituibile.Value, "true"))
        {
            XPathNavigator firstDigit = runtime.TextRtfConstruction(XsltFunctions.Substring(prescription_sintesi(runtime), 1d, 1d), "file:///c:/Users/developer/source/repos/Transforms/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl");
            // Any first character other than 1 to 4 becomes "4"; for example, "2. ..." gives "2",
            // "X..." gives "4", and an empty sintesi gives "" and so "4".
            output.WriteStringUnchecked(!string.Equals(firstDigit.Value, "1") && !string.Equals(firstDigit.Value, "2") && !string.Equals(firstDigit.Value, "3") && !string.Equals(firstDigit.Value, "4") ? "4" : firstDigit.Value);
        }
        XPathNavigator codiceMotivazione = runtime.EndRtfConstruction(out output);

        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/Transforms/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
        // The equivalence code and name are filled unless the motivation code is exactly "4", so a
        // substitutable item, whose code is empty, still gets both.
        if (!string.Equals(codiceMotivazione.Value, "4"))
        {
            codiceEquivalenzaIterator.Create(currentNode, runtime.GetAtomizedName(97), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(codiceEquivalenzaIterator.MoveNext() ? codiceEquivalenzaIterator.Current.Value : "");
        }
        XPathNavigator codiceEquivalenza = runtime.EndRtfConstruction(out output);

        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/Transforms/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
        if (!string.Equals(codiceMotivazione.Value, "4"))
        {
            nomeEquivalenzaIterator.Create(currentNode, runtime.GetAtomizedName(98), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(nomeEquivalenzaIterator.MoveNext() ? nomeEquivalenzaIterator.Current.Value : "");
        }
        XPathNavigator nomeEquivalenza = runtime.EndRtfConstruction(out output);

        // Uses the sintesi text unless the code is "4" and that text is blank; only in that case
        // is the fixed fallback text stored.
        XPathNavigator motivazione = runtime.TextRtfConstruction(!string.Equals(codiceMotivazione.Value, "4") || XsltFunctions.NormalizeSpace(prescription_sintesi(runtime)).Length != 0 ? prescription_sintesi(runtime) : "4. Non art.15, comma 11-bis (Linee guida TS 25/2/2013)", "file:///c:/Users/developer/source/repos/Transforms/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl");

        // Any child equal to "A" blanks the AIC code; otherwise the first AIC child is used, or
        // empty if there is none.
        bool isClassA = false;
        codiceAicCheckIterator.Create(currentNode, runtime.GetAtomizedName(99), runtime.GetAtomizedName(1));
        while (!isClassA && codiceAicCheckIterator.MoveNext())
        {
            isClassA = string.Equals(codiceAicCheckIterator.Current.Value, "A");
        }
        string codiceAicValue;
        if (isClassA)
        {
            codiceAicValue = "";
        }
        else
        {
            codiceAicIterator.Create(currentNode, runtime.GetAtomizedName(86), runtime.GetAtomizedName(1));
            codiceAicValue = codiceAicIterator.MoveNext() ? codiceAicIterator.Current.Value : "";
        }
        XPathNavigator codiceAic = runtime.TextRtfConstruction(codiceAicValue, "file:///c:/Users/developer/source/repos/Transforms/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl");

        // Maps the TDL flag to "1" only when some child is exactly "true", and to "0" otherwise.
        bool tdlSet = false;
        tdlIterator.Create(currentNode, runtime.GetAtomizedName(100), runtime.GetAtomizedName(1));
        while (!tdlSet && tdlIterator.MoveNext())
        {
            tdlSet = string.Equals(tdlIterator.Current.Value, "true");
        }
        XPathNavigator tdl = runtime.TextRtfConstruction(tdlSet ? "1" : "0", "file:///c:/Users/developer/source/repos/Transforms/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl");

        // Each of the three child lists is copied whole into its own sequence, in document order,
        // for l.
        firstChildNodes = XmlQueryNodeSequence.CreateOrReuse(firstChildNodes);
        firstChildIterator.Create(currentNode, runtime.GetAtomizedName(101), runtime.GetAtomizedName(1));
        while (firstChildIterator.MoveNext())
        {
            firstChildNodes.AddClone(firstChildIterator.Current);
        }
        secondChildNodes = XmlQueryNodeSequence.CreateOrReuse(secondChildNodes);
        secondChildIterator.Create(currentNode, runtime.GetAtomizedName(102), runtime.GetAtomizedName(1));
        while (secondChildIterator.MoveNext())
        {
            secondChildNodes.AddClone(secondChildIterator.Current);
        }
        thirdChildNodes = XmlQueryNodeSequence.CreateOrReuse(thirdChildNodes);
        thirdChildIterator.Create(currentNode, runtime.GetAtomizedName(42), runtime.GetAtomizedName(1));
        while (thirdChildIterator.MoveNext())
        {
            thirdChildNodes.AddClone(thirdChildIterator.Current);
        }
        // Repeatability and TDL are wrapped as node sequences because l takes them in that form,
        // while ar takes the bare navigators.
        ripetibilitaNodes = XmlQueryNodeSequence.CreateOrReuse(ripetibilitaNodes, prescrizioni_numero_ripetibilita);
        tdlNodes = XmlQueryNodeSequence.CreateOrReuse(tdlNodes, tdl);
        l(runtime, currentNode, position, codiceAic, firstChildNodes, secondChildNodes, prescrizioni_quantita, nota_cuf_assegnata, thirdChildNodes, non_sostituibile, codiceEquivalenza, nomeEquivalenza, codiceMotivazione, motivazione, ripetibilitaNodes, tdlNodes);

        // Builds the non-substitutable marker: "1" when the flag is "true", otherwise empty.
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/Transforms/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
        if (string.Equals(non_sostituibile.Value, "true"))
        {
            output.WriteStringUnchecked("1");
        }
        // EndRtfConstruction runs as an argument, before ar starts, so output is back on the main
        // writer by the time ar writes.
        ar(runtime, currentNode, tdl, codiceAic, motivazione, nomeEquivalenza, codiceEquivalenza, codiceMotivazione, runtime.EndRtfConstruction(out output), telefono_prescrittore, io_id_prescrizione_accertamento, prescrizioni_quantita, prescrizioni_numero_ripetibilita, prescrizioni_mesi_validita, piano_terapeutico_PROTOCOLLO, nota_cuf_assegnata, non_sostituibile);
    }

    /// <summary>
    /// Collects the item's note children and passes them to k with fixed labels, then calls m; of
    /// its many parameters, it reads only runtime and currentNode.
    /// </summary>
    private static void ar(XmlQueryRuntime runtime, XPathNavigator currentNode, XPathNavigator tdl, XPathNavigator codice_aic, XPathNavigator motivazione, XPathNavigator nome_equivalenza, XPathNavigator codice_equivalenza, XPathNavigator codice_motivazione, XPathNavigator is_nonSost, XPathNavigator telefono_prescrittore, IList<XPathNavigator> io_id_prescrizione_accertamento, XPathNavigator prescrizioni_quantita, XPathNavigator prescrizioni_numero_ripetibilita, XPathNavigator prescrizioni_mesi_validita, XPathNavigator piano_terapeutico_PROTOCOLLO, XPathNavigator nota_cuf_assegnata, XPathNavigator non_sostituibile)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryNodeSequence noteNodes = default(XmlQueryNodeSequence);
        noteNodes = XmlQueryNodeSequence.CreateOrReuse(noteNodes);
        ElementContentIterator noteIterator = default(ElementContentIterator);
        // Copies every note child, keeping document order; if there are none, k receives an empty
        // sequence.
        noteIterator.Create(currentNode, runtime.GetAtomizedName(103), runtime.GetAtomizedName(1));
        while (noteIterator.MoveNext())
        {
            noteNodes.AddClone(noteIterator.Current);
        }
        k(runtime, noteNodes, "Note", "Note farmaco");
        m(runtime);
    }
}
