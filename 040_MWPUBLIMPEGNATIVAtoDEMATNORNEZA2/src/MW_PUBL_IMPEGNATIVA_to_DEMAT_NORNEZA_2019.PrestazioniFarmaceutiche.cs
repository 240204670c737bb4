public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019 {
    /// <summary>
    /// Builds the pharmaceutical part of the output. It opens elencoPrestazioni, declaring every
    /// namespace prefix on it, then opens a single prestazioniFarmaceutiche. For each drug element,
    /// found two child levels below context, it writes one prestazioneFarmaceutica holding
    /// codiceAIC, descrizioneAIC, codiceGE, descrizioneGE and quantitaPrestazione, then hands the
    /// drug and all computed values to ae. Of the prescription-level parameters, only
    /// codice_motivo_per_non_sostituibile is read here; the others pass through to ae untouched.
    /// </summary>
    private static void ad(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator context, global::System.Xml.XPath.XPathNavigator id_prescrizione, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, global::System.Xml.XPath.XPathNavigator quesito, global::System.Xml.XPath.XPathNavigator quesito_diagnostico, global::System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, global::System.Xml.XPath.XPathNavigator nota_prescizione) {
        // Each iterator is declared once and reused for every drug, because each Create call
        // restarts it on a new parent node. Code that reads a Current value must read it before
        // the same iterator is created again.
        global::System.Xml.Xsl.Runtime.ElementContentIterator groupIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator), drugIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator), aicIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator),
        fullDescriptionIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence fullDescriptionNodes = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        global::System.Xml.Xsl.Runtime.ElementContentIterator fullDescriptionNodeIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence tempDescriptionNodes = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        global::System.Xml.Xsl.Runtime.ElementContentIterator printModeIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator), equivalenceCodeIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator),
        equivalenceNameIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator), alternativeNameIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator), alternativeNameValueIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator),
        equivalenceNameValueIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.XPath.XPathNavigator drugNavigator = default(global::System.Xml.XPath.XPathNavigator), drugParent = default(global::System.Xml.XPath.XPathNavigator), drugGrandParent = default(global::System.Xml.XPath.XPathNavigator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator firstLevelIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator), secondLevelIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator), thirdLevelIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator),
            packageIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.XPath.XPathNavigator packageNavigator = default(global::System.Xml.XPath.XPathNavigator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator firstQuantityIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.XPath.XPathNavigator quantityParent = default(global::System.Xml.XPath.XPathNavigator), quantityGrandParent = default(global::System.Xml.XPath.XPathNavigator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator quantityFirstLevelIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator), quantitySecondLevelIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator), quantityThirdLevelIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator),
            quantityPackageIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.XPath.XPathNavigator quantityPackageNavigator = default(global::System.Xml.XPath.XPathNavigator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator quantityIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.XPath.XPathNavigator fallbackParent = default(global::System.Xml.XPath.XPathNavigator), fallbackGrandParent = default(global::System.Xml.XPath.XPathNavigator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator fallbackFirstLevelIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator), fallbackSecondLevelIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator), fallbackThirdLevelIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator),
            fallbackPackageIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.XPath.XPathNavigator fallbackPackageNavigator = default(global::System.Xml.XPath.XPathNavigator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator fallbackQuantityIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        // This local writer is swapped out by StartRtfConstruction and put back by
        // EndRtfConstruction. Every write to the real output must happen while it holds the
        // original writer.
        global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // The prefixes are declared on the outermost element, so every element written below it
        // can use them without declaring them again.
        output.WriteStartElementLocalName("elencoPrestazioni");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.clinicsuite.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // Only one prestazioniFarmaceutiche is written, and every drug entry goes inside it. It is
        // closed at the first of the two final WriteEndElement calls, and elencoPrestazioni is
        // closed at the second.
        output.WriteStartElementLocalName("prestazioniFarmaceutiche");
        // Outer level: the child elements of context that have the given atomized name. The name
        // indices stand as they are.
        groupIterator.Create(context, runtime.GetAtomizedName(42), runtime.GetAtomizedName(1));
        while (groupIterator.MoveNext()) {
            // Inner level: each matching child of a group is one drug, and each drug yields
            // exactly one prestazioneFarmaceutica. If there are no groups or no drugs, the two
            // wrapper elements are still written, empty.
            drugIterator.Create(groupIterator.Current, runtime.GetAtomizedName(43), runtime.GetAtomizedName(1));
            while (drugIterator.MoveNext()) {
                aicIterator.Create(drugIterator.Current, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
                // Only the first matching child counts, and its absence gives an empty string. The
                // value is wrapped as a text-only tree, so later code reads it through .Value.
                global::System.Xml.XPath.XPathNavigator codice_aic_farmaco = runtime.TextRtfConstruction((!aicIterator.MoveNext() ? global::System.String.Empty : aicIterator.Current.Value),
                    "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                fullDescriptionIterator.Create(drugIterator.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                // XSLT substring is 1-based, so (s, 1, 70) keeps at most the first 70 characters.
                // An 85-character description becomes its first 70 characters, and a 40-character
                // one is unchanged. This truncated copy is what the registered-mark test further
                // down inspects, so a mark after character 70 is not seen.
                global::System.Xml.XPath.XPathNavigator descrizione_farmaco_full = runtime.TextRtfConstruction(global::System.Xml.Xsl.Runtime.XsltFunctions.Substring((!fullDescriptionIterator.MoveNext()
                    ? global::System.String.Empty : fullDescriptionIterator.Current.Value), 1, 70),
                        "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                // From here until EndRtfConstruction, everything g writes goes into a new
                // temporary tree instead of the real output.
                runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl", out output);
                // Unlike the single-value reads, every matching description child is cloned into
                // the reused sequence, not only the first.
                fullDescriptionNodes = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(fullDescriptionNodes);
                fullDescriptionNodeIterator.Create(drugIterator.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                while (fullDescriptionNodeIterator.MoveNext()) {
                    fullDescriptionNodes.AddClone(fullDescriptionNodeIterator.Current);
                }
                // g receives the description nodes together with "®" and an empty string. Its
                // output, captured in the temporary tree, becomes descrizione_farmaco_temp.
                g(runtime, fullDescriptionNodes, "®", global::System.String.Empty);
                global::System.Xml.XPath.XPathNavigator descrizione_farmaco_temp = runtime.EndRtfConstruction(out output);
                runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl", out output);
                // The second pass takes the first pass's result tree as its input, so the two
                // calls must stay in this order. The "·" pass operates on whatever the "®" pass
                // produced.
                tempDescriptionNodes = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(tempDescriptionNodes, descrizione_farmaco_temp);
                g(runtime, tempDescriptionNodes, "·", global::System.String.Empty);
                // descrizione_farmaco is what goes into descrizioneAIC. It is not cut to 70
                // characters here, unlike descrizione_farmaco_full.
                global::System.Xml.XPath.XPathNavigator descrizione_farmaco = runtime.EndRtfConstruction(out output);
                printModeIterator.Create(drugIterator.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                // The print mode is compared below in two ways: exact equality with "A", and
                // containment of "M".
                global::System.Xml.XPath.XPathNavigator modo_farmaco_stampato = runtime.TextRtfConstruction((!printModeIterator.MoveNext() ? global::System.String.Empty : printModeIterator.Current.Value),
                    "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                equivalenceCodeIterator.Create(drugIterator.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                global::System.Xml.XPath.XPathNavigator codice_equivalenza = runtime.TextRtfConstruction((!equivalenceCodeIterator.MoveNext() ? global::System.String.Empty : equivalenceCodeIterator.Current.Value),
                    "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                equivalenceNameIterator.Create(drugIterator.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                string equivalenceName;
                // Picking the equivalence name. If the first name child is longer than 70
                // characters, the alternative child is used when it is non-empty; otherwise the
                // name is cut to 70. A name of 70 characters or fewer passes through whole, since
                // substring(s, 1, 70) returns it unchanged. Example: a 90-character name with
                // alternative "X" gives "X", untruncated; with an empty alternative it gives the
                // name's first 70 characters.
                if ((!equivalenceNameIterator.MoveNext() ? global::System.String.Empty : equivalenceNameIterator.Current.Value).Length > 70) {
                    alternativeNameIterator.Create(drugIterator.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                    if ((!alternativeNameIterator.MoveNext() ? global::System.String.Empty : alternativeNameIterator.Current.Value).Length > 0) {
                        // A fresh iterator re-reads the alternative because the one used for the
                        // length test has already advanced past it.
                        alternativeNameValueIterator.Create(drugIterator.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                        equivalenceName = !alternativeNameValueIterator.MoveNext() ? global::System.String.Empty : alternativeNameValueIterator.Current.Value;
                    }
                    else {
                        equivalenceNameValueIterator.Create(drugIterator.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                        equivalenceName = global::System.Xml.Xsl.Runtime.XsltFunctions.Substring((!equivalenceNameValueIterator.MoveNext() ? global::System.String.Empty : equivalenceNameValueIterator.Current.Value), 1, 70);
                    }
                }
                else {
                    equivalenceNameValueIterator.Create(drugIterator.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                    equivalenceName = global::System.Xml.Xsl.Runtime.XsltFunctions.Substring((!equivalenceNameValueIterator.MoveNext() ? global::System.String.Empty : equivalenceNameValueIterator.Current.Value), 1, 70);
                }
                // Any of the three routes can give an empty string, for instance when no name
                // child exists.
                global::System.Xml.XPath.XPathNavigator nome_equivalenza = runtime.TextRtfConstruction(equivalenceName,
                    "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                // output is the original writer again here, restored by the second
                // EndRtfConstruction, so the drug entry goes to the real result.
                output.WriteStartElementLocalName("prestazioneFarmaceutica");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("codiceAIC");
                output.StartElementContentUnchecked();
                // A missing AIC child gives an empty codiceAIC element rather than no element.
                output.WriteStringUnchecked(codice_aic_farmaco.Value);
                output.WriteEndElementUnchecked("codiceAIC");
                output.WriteStartElementUnchecked("descrizioneAIC");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(descrizione_farmaco.Value);
                output.WriteEndElementUnchecked("descrizioneAIC");
                // The equivalence code and name are written unconditionally when the AIC code is
                // empty or the print mode is exactly "A". For example, a drug with no AIC child
                // always gets codiceGE, even an empty one. The comparison is ordinal, so "a" or "A
                // " does not match.
                if (codice_aic_farmaco.Value.Length == 0 || global::System.String.Equals(modo_farmaco_stampato.Value, "A")) {
                    output.WriteStartElementUnchecked("codiceGE");
                    output.StartElementContentUnchecked();
                    output.WriteStringUnchecked(codice_equivalenza.Value);
                    output.WriteEndElementUnchecked("codiceGE");
                    output.WriteStartElementUnchecked("descrizioneGE");
                    output.StartElementContentUnchecked();
                    output.WriteStringUnchecked(nome_equivalenza.Value);
                    output.WriteEndElementUnchecked("descrizioneGE");
                }
                else {
                    // Otherwise the equivalence data is written only when all three hold: the mode
                    // contains "M", the equivalence code is non-empty, and either the truncated
                    // full description has no "®" or the reason code is not exactly "4". Example:
                    // mode "M", code "123", a description with "®" and reason "4" fail the last
                    // condition, so both elements are written empty.
                    if (global::System.Xml.Xsl.Runtime.XsltFunctions.Contains(modo_farmaco_stampato.Value, "M") && codice_equivalenza.Value.Length > 0
                        && (!global::System.Xml.Xsl.Runtime.XsltFunctions.Contains(descrizione_farmaco_full.Value, "®") || !global::System.String.Equals(codice_motivo_per_non_sostituibile.Value, "4"))) {
                        output.WriteStartElementUnchecked("codiceGE");
                        output.StartElementContentUnchecked();
                        output.WriteStringUnchecked(codice_equivalenza.Value);
                        output.WriteEndElementUnchecked("codiceGE");
                        output.WriteStartElementUnchecked("descrizioneGE");
                        output.StartElementContentUnchecked();
                        output.WriteStringUnchecked(nome_equivalenza.Value);
                        output.WriteEndElementUnchecked("descrizioneGE");
                    }
                    else {
                        // Every branch writes both codiceGE and descrizioneGE; this branch writes
                        // them with no content.
                        output.WriteStartElementUnchecked("codiceGE");
                        output.StartElementContentUnchecked();
                        output.WriteEndElementUnchecked("codiceGE");
                        output.WriteStartElementUnchecked("descrizioneGE");
                        output.StartElementContentUnchecked();
                        output.WriteEndElementUnchecked("descrizioneGE");
                    }
                }
                // The reused navigator is re-synced to the current drug each time, because
                // MoveToAttribute on the previous pass left it on an attribute. A missing
                // attribute gives an empty id.
                drugNavigator = SyncToNavigator(drugNavigator, drugIterator.Current);
                global::System.Xml.XPath.XPathNavigator io_id_prescrizione_farmaco = runtime.TextRtfConstruction((drugNavigator.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) ? drugNavigator.Value : global::System.String.Empty),
                    "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                // Quantity lookup. Starting from the drug's grandparent, four nested child-element
                // levels are walked to find a package whose attribute, of the same name as the
                // drug's id attribute, equals the drug's id. The first child with name 52 of that
                // package supplies firstQuantity.
                string firstQuantity = string.Empty;
                drugParent = SyncToNavigator(drugParent, drugIterator.Current);
                // If the drug has no parent or no grandparent, firstQuantity stays empty, and the
                // fallback search below is used.
                if (drugParent.MoveToParent()) {
                    drugGrandParent = SyncToNavigator(drugGrandParent, drugParent);
                    if (drugGrandParent.MoveToParent()) {
                        // found stops all four loops at once. A package whose id matches but which
                        // has no name-52 child leaves found false, so the search goes on to later
                        // packages.
                        bool found = false;
                        firstLevelIterator.Create(drugGrandParent, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                        while (!found && firstLevelIterator.MoveNext()) {
                            secondLevelIterator.Create(firstLevelIterator.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                            while (!found && secondLevelIterator.MoveNext()) {
                                thirdLevelIterator.Create(secondLevelIterator.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                                while (!found && thirdLevelIterator.MoveNext()) {
                                    packageIterator.Create(thirdLevelIterator.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                                    while (!found && packageIterator.MoveNext()) {
                                        packageNavigator = SyncToNavigator(packageNavigator, packageIterator.Current);
                                        if (packageNavigator.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1))) {
                                            // The match is an ordinal string comparison. When the
                                            // drug has no id attribute, its id is empty, and a
                                            // package whose attribute is present but empty would
                                            // match.
                                            if (string.Equals(packageNavigator.Value, io_id_prescrizione_farmaco.Value)) {
                                                firstQuantityIterator.Create(packageIterator.Current, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
                                                found = firstQuantityIterator.MoveNext();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (found) {
                            // The loops stop without advancing firstQuantityIterator again, so
                            // Current is still the matching child.
                            firstQuantity = firstQuantityIterator.Current.Value;
                        }
                    }
                }
                // A non-empty firstQuantity runs the same four-level search again for name 52,
                // which ends on the same element, so quantity equals firstQuantity. An empty one,
                // whether from no match or from an empty child, switches to name 53.
                string quantity = string.Empty;
                if (firstQuantity.Length > 0) {
                    // Separate navigators and iterators are used here, so the earlier search's
                    // positions are left untouched.
                    quantityParent = SyncToNavigator(quantityParent, drugIterator.Current);
                    if (quantityParent.MoveToParent()) {
                        quantityGrandParent = SyncToNavigator(quantityGrandParent, quantityParent);
                        if (quantityGrandParent.MoveToParent()) {
                            bool found = false;
                            quantityFirstLevelIterator.Create(quantityGrandParent, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                            while (!found && quantityFirstLevelIterator.MoveNext()) {
                                quantitySecondLevelIterator.Create(quantityFirstLevelIterator.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                                while (!found && quantitySecondLevelIterator.MoveNext()) {
                                    quantityThirdLevelIterator.Create(quantitySecondLevelIterator.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                                    while (!found && quantityThirdLevelIterator.MoveNext()) {
                                        quantityPackageIterator.Create(quantityThirdLevelIterator.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                                        while (!found && quantityPackageIterator.MoveNext()) {
                                            quantityPackageNavigator = SyncToNavigator(quantityPackageNavigator, quantityPackageIterator.Current);
                                            if (quantityPackageNavigator.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1))) {
                                                if (string.Equals(quantityPackageNavigator.Value, io_id_prescrizione_farmaco.Value)) {
                                                    quantityIterator.Create(quantityPackageIterator.Current, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
                                                    found = quantityIterator.MoveNext();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (found) {
                                quantity = quantityIterator.Current.Value;
                            }
                        }
                    }
                }
                else {
                    // Fallback path, taken when the name-52 value was missing or empty.
                    fallbackParent = SyncToNavigator(fallbackParent, drugIterator.Current);
                    if (fallbackParent.MoveToParent()) {
                        fallbackGrandParent = SyncToNavigator(fallbackGrandParent, fallbackParent);
                        if (fallbackGrandParent.MoveToParent()) {
                            bool found = false;
                            fallbackFirstLevelIterator.Create(fallbackGrandParent, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                            while (!found && fallbackFirstLevelIterator.MoveNext()) {
                                fallbackSecondLevelIterator.Create(fallbackFirstLevelIterator.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                                while (!found && fallbackSecondLevelIterator.MoveNext()) {
                                    fallbackThirdLevelIterator.Create(fallbackSecondLevelIterator.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                                    while (!found && fallbackThirdLevelIterator.MoveNext()) {
                                        fallbackPackageIterator.Create(fallbackThirdLevelIterator.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                                        while (!found && fallbackPackageIterator.MoveNext()) {
                                            fallbackPackageNavigator = SyncToNavigator(fallbackPackageNavigator, fallbackPackageIterator.Current);
                                            if (fallbackPackageNavigator.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1))) {
                                                if (string.Equals(fallbackPackageNavigator.Value, io_id_prescrizione_farmaco.Value)) {
                                                    // This is the only difference from the searches
                                                    // above: the package child sought has name 53.
                                                    // Example: a matching package with an empty name-52
                                                    // child and a name-53 child holding "1" gives
                                                    // quantity "1".
                                                    fallbackQuantityIterator.Create(fallbackPackageIterator.Current, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
                                                    found = fallbackQuantityIterator.MoveNext();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // If no package matches, or it has no name-53 child, quantity stays
                            // empty.
                            if (found) {
                                quantity = fallbackQuantityIterator.Current.Value;
                            }
                        }
                    }
                }
                // An empty quantity still yields an empty quantitaPrestazione element.
                global::System.Xml.XPath.XPathNavigator confezioni_quantita = runtime.TextRtfConstruction(quantity,
                    "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                output.WriteStartElementUnchecked("quantitaPrestazione");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(confezioni_quantita.Value);
                output.WriteEndElementUnchecked("quantitaPrestazione");
                // The prestazioneFarmaceutica element is still open at this point, so anything
                // written by ae and its callees becomes further children of it, after
                // quantitaPrestazione. The prescription-level values are passed in the reverse of
                // ad's own parameter order.
                ae(runtime, drugIterator.Current, confezioni_quantita, io_id_prescrizione_farmaco, nome_equivalenza, codice_equivalenza, modo_farmaco_stampato, descrizione_farmaco, descrizione_farmaco_temp, descrizione_farmaco_full, codice_aic_farmaco, nota_prescizione, codice_motivo_per_non_sostituibile, quesito_diagnostico, quesito, tipologia_della_ricetta_siss, tipologia_della_ricetta_mw, id_prescrizione);
                // Closes prestazioneFarmaceutica. Whatever ae writes must end balanced, or this
                // call closes the wrong element.
                output.WriteEndElement();
            }
        }
        // Closes prestazioniFarmaceutiche once all groups and drugs are done.
        output.WriteEndElement();
        // Closes elencoPrestazioni, the element that carries the namespace declarations.
        output.WriteEndElement();
    }
    /// <summary>
    /// Receives the drug node and its computed values from ad, followed by the prescription-level
    /// values in reversed order, from nota_prescizione to id_prescrizione. Every parameter is an
    /// XPathNavigator, so a swapped argument compiles without error. Positions must be kept aligned
    /// by hand whenever the ad, ae or af signatures change.
    /// </summary>
    private static void ae(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator context, global::System.Xml.XPath.XPathNavigator confezioni_quantita, global::System.Xml.XPath.XPathNavigator io_id_prescrizione_farmaco,
        global::System.Xml.XPath.XPathNavigator nome_equivalenza, global::System.Xml.XPath.XPathNavigator codice_equivalenza, global::System.Xml.XPath.XPathNavigator modo_farmaco_stampato, global::System.Xml.XPath.XPathNavigator descrizione_farmaco, global::System.Xml.XPath.XPathNavigator descrizione_farmaco_temp,
         global::System.Xml.XPath.XPathNavigator descrizione_farmaco_full, global::System.Xml.XPath.XPathNavigator codice_aic_farmaco, global::System.Xml.XPath.XPathNavigator nota_prescizione, global::System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile,
          global::System.Xml.XPath.XPathNavigator quesito_diagnostico, global::System.Xml.XPath.XPathNavigator quesito, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw,
           global::System.Xml.XPath.XPathNavigator id_prescrizione) {
        // Forwards the same navigators to af with the drug-level values in the same positions. The
        // prescription-level values are reversed back into ad's order, from id_prescrizione to
        // nota_prescizione.
        af(runtime, context, confezioni_quantita, io_id_prescrizione_farmaco, nome_equivalenza, codice_equivalenza, modo_farmaco_stampato, descrizione_farmaco, descrizione_farmaco_temp, descrizione_farmaco_full, codice_aic_farmaco, id_prescrizione, tipologia_della_ricetta_mw,
        tipologia_della_ricetta_siss, quesito, quesito_diagnostico, codice_motivo_per_non_sostituibile, nota_prescizione);
    }
}
