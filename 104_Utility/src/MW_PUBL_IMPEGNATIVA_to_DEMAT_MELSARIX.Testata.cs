public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX {
    /// <summary>
    /// Builds four text fragments from the input document and passes them to Render1, writing only
    /// the Testata1 element to the real output itself. Each fragment is made by redirecting
    /// `output` into a temporary tree with StartRtfConstruction and reading it back with
    /// EndRtfConstruction. The fragments are, in order: the diagnosis codes (region "150" only),
    /// the plan text, the Testata2 value chosen by region, and the motivo value. The region test is
    /// an exact, case-sensitive string compare on codRegione, so a value like "150 " matches no
    /// branch.
    /// </summary>
    private static void Render0(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime,
                   System.Xml.XPath.XPathNavigator root,
                   System.Xml.XPath.XPathNavigator referring_doctor_contratto,
                   System.Xml.XPath.XPathNavigator codRegione,
                   System.Xml.XPath.XPathNavigator io_id_paziente) {
        // Each query below has its own iterators and navigators, declared once at the top. A query
        // never reuses the state of another, so it can be moved or removed without touching the
        // rest.
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence seqDiagnosi = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator iterDocument1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nav1 = null;
        System.Xml.Xsl.Runtime.ElementContentIterator iterLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterLevel1b = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterDiagnosi1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterDocument2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nav2 = null;
        System.Xml.Xsl.Runtime.ElementContentIterator iterPlans = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterPlan = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterFlag = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterPrimaryText = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterPrimaryText2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterFallbackText = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence seqRegionCodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator iterDocument3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nav3 = null;
        System.Xml.Xsl.Runtime.ElementContentIterator iterRegionGroup = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterRegionItem = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterRegionValue = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence seqDiagnosi2 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator iterDocument4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nav4 = null;
        System.Xml.Xsl.Runtime.ElementContentIterator iterLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterLevel4b = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterDiagnosi4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterDocument5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nav5 = null;
        System.Xml.Xsl.Runtime.ElementContentIterator iterLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterLevel5b = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterDiagnosi5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // `output` is reassigned by every Start/EndRtfConstruction pair. Whatever is written
        // between a Start and its End goes into that fragment, not into the final document.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // First fragment: the diagnosis codes. It stays empty for every region except "150", and
        // later steps test its length to detect that case.
        runtime.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        if (string.Equals(codRegione.Value, "150")) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime2 = runtime;
            // CreateOrReuse gives back an empty sequence, so nodes from an earlier call cannot
            // leak into this collection.
            seqDiagnosi = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(seqDiagnosi);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence seqDiagnosiTarget = seqDiagnosi;
            // Walks from the document root through three nested levels of child elements, then
            // collects every diagnosis child in document order. Each `while` restarts the next
            // level's iterator for the current node, so all matching branches are visited, not
            // only the first one.
            nav1 = SyncToNavigator(nav1, root);
            nav1.MoveToRoot();
            iterDocument1.Create(nav1, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (iterDocument1.MoveNext()) {
                iterLevel1.Create(iterDocument1.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (iterLevel1.MoveNext()) {
                    iterLevel1b.Create(iterLevel1.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                    while (iterLevel1b.MoveNext()) {
                        iterDiagnosi1.Create(iterLevel1b.Current, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
                        while (iterDiagnosi1.MoveNext()) {
                            // AddClone stores a copy of the navigator. Iterator positions that
                            // move later therefore do not change the nodes already collected.
                            seqDiagnosiTarget.AddClone(iterDiagnosi1.Current);
                            seqDiagnosiTarget = seqDiagnosi;
                        }
                    }
                }
            }

            // Called while the diagnosis fragment is still open, with every collected node and the
            // separator "#". Its output belongs to rtfDiagnosi.
            JoinCodes(runtime2, seqDiagnosi, "#");
        }
        else {
            // An empty write keeps the fragment well defined but empty for the other regions,
            // which makes rtfDiagnosi.Value.Length zero later on.
            output.WriteStringUnchecked("");
        }

        // Closes the diagnosis fragment and at once opens the plan-text fragment. The End must
        // come first so that the plan text is not mixed into rtfDiagnosi.
        System.Xml.XPath.XPathNavigator rtfDiagnosi = runtime.EndRtfConstruction(out output);
        runtime.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        nav2 = SyncToNavigator(nav2, root);
        nav2.MoveToRoot();
        // Visits every plan under every plans group. Each plan whose flag passes adds at most one
        // "PT=...;" entry.
        iterDocument2.Create(nav2, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (iterDocument2.MoveNext()) {
            iterPlans.Create(iterDocument2.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
            while (iterPlans.MoveNext()) {
                iterPlan.Create(iterPlans.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                while (iterPlan.MoveNext()) {
                    // A plan counts only if at least one of its flag children has a value equal to
                    // exactly "true". "True" or " true" do not count, and a plan with no flag
                    // child is skipped.
                    bool flagTrue = false;
                    iterFlag.Create(iterPlan.Current, runtime.GetAtomizedName(78), runtime.GetAtomizedName(1));
                    while (iterFlag.MoveNext()) {
                        if (string.Equals(iterFlag.Current.Value, "true")) {
                            flagTrue = true;
                            break;
                        }
                    }
                    // Skips to the next plan without writing anything.
                    if (!flagTrue) {
                        continue;
                    }

                    System.Xml.Xsl.Runtime.XmlQueryRuntime runtime3 = runtime;
                    iterPrimaryText.Create(iterPlan.Current, runtime.GetAtomizedName(79), runtime.GetAtomizedName(1));
                    string planText;
                    // Uses the first primary-text child when its value is non-empty; otherwise it
                    // uses the first fallback-text child. For example, primary "" and fallback "X"
                    // give "X". With neither child present the text is "". The primary child is
                    // looked up a second time with a fresh iterator because the first one was used
                    // up by the test.
                    if ((!iterPrimaryText.MoveNext() ? "" : iterPrimaryText.Current.Value).Length > 0) {
                        iterPrimaryText2.Create(iterPlan.Current, runtime.GetAtomizedName(79), runtime.GetAtomizedName(1));
                        planText = !iterPrimaryText2.MoveNext() ? "" : iterPrimaryText2.Current.Value;
                    }
                    else {
                        iterFallbackText.Create(iterPlan.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                        planText = !iterFallbackText.MoveNext() ? "" : iterFallbackText.Current.Value;
                    }
                    // Wraps the chosen string in a text-only fragment, so the value read next is
                    // the same text.
                    System.Xml.XPath.XPathNavigator planRtf = runtime3.TextRtfConstruction(planText, @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");
                    // Empty plan text writes nothing, so no bare "PT=;" appears. Two passing plans
                    // with texts A and B build "PT=A;PT=B;".
                    if (planRtf.Value.Length > 0) {
                        output.WriteStringUnchecked(string.Concat("PT=", planRtf.Value, ";"));
                    }
                }
            }
        }

        // Ending the fragment returns `output` to the outer writer. Only then does the Testata1
        // element reach the real document, and it holds the whole plan-text string.
        System.Xml.XPath.XPathNavigator rtfTestata1 = runtime.EndRtfConstruction(out output);
        output.WriteStartElementLocalName("Testata1");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(rtfTestata1.Value);
        output.WriteEndElement();
        // These copies capture the arguments for Render1 before the next fragments are built.
        // pianoAifaNext is the same plan-text fragment that was just written into Testata1.
        System.Xml.Xsl.Runtime.XmlQueryRuntime runtimeNext = runtime;
        System.Xml.XPath.XPathNavigator rootNext = root;
        System.Xml.XPath.XPathNavigator pianoAifaNext = rtfTestata1;
        // Third fragment: the Testata2 value, chosen by the first branch that matches. Region
        // "150" uses it only when diagnosis codes were produced. With no codes it falls through to
        // the final empty branch, because "150" cannot equal "070" or "060".
        runtime.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        // Example: region "150" with a diagnosis fragment of "A#B" gives "P=A#B", assuming the
        // join wrote that text.
        if (string.Equals(codRegione.Value, "150") && rtfDiagnosi.Value.Length > 0) {
            output.WriteStringUnchecked(string.Concat("P=", rtfDiagnosi.Value));
        }
        else if (string.Equals(codRegione.Value, "070")) {
            output.WriteStringUnchecked("12");
        }
        else if (string.Equals(codRegione.Value, "060")) {
            seqRegionCodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(seqRegionCodes);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence seqRegionTarget = seqRegionCodes;
            nav3 = SyncToNavigator(nav3, root);
            nav3.MoveToRoot();
            iterDocument3.Create(nav3, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (iterDocument3.MoveNext()) {
                iterRegionGroup.Create(iterDocument3.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (iterRegionGroup.MoveNext()) {
                    iterRegionItem.Create(iterRegionGroup.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                    while (iterRegionItem.MoveNext()) {
                        seqRegionTarget.AddClone(iterRegionItem.Current);
                        seqRegionTarget = seqRegionCodes;
                    }
                }
            }

            // `position` counts items from 1. The separator goes before every item except after
            // the last one. Three items with values a, b and c give "a;b;c". An item with no value
            // child still uses its slot: a, (missing), c gives "a;;c". With no items, nothing is
            // written.
            int position = 0;
            for (int index = 0; index < seqRegionCodes.Count; index++) {
                System.Xml.XPath.XPathNavigator regionItem = seqRegionCodes[index];
                position++;
                iterRegionValue.Create(regionItem, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
                output.WriteStringUnchecked(!iterRegionValue.MoveNext() ? "" : iterRegionValue.Current.Value);
                // Both sides are converted to double before the compare. For these integer counts
                // this acts the same as an integer inequality.
                if (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position) != System.Xml.Xsl.Runtime.XsltConvert.ToDouble(seqRegionCodes.Count)) {
                    output.WriteStringUnchecked(";");
                }
            }
        }
        else {
            // Every other region, and "150" without diagnosis codes, leaves Testata2 empty.
            output.WriteStringUnchecked("");
        }

        // The Testata2 fragment becomes Render1's testata_2. The diagnosis fragment is passed on
        // as codice_pacc.
        System.Xml.XPath.XPathNavigator rtfTestata2 = runtime.EndRtfConstruction(out output);
        System.Xml.XPath.XPathNavigator codicePaccNext = rtfDiagnosi;
        // Fourth fragment: the motivo value. It is never ended here; its EndRtfConstruction is
        // called inside the Render1 argument list.
        runtime.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        // For region "150", the diagnosis nodes are collected again into a separate sequence and
        // joined with "#" by JoinCodes2, which may format them differently from JoinCodes.
        if (string.Equals(codRegione.Value, "150")) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime4 = runtime;
            seqDiagnosi2 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(seqDiagnosi2);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence seqDiagnosi2Target = seqDiagnosi2;
            nav4 = SyncToNavigator(nav4, root);
            nav4.MoveToRoot();
            iterDocument4.Create(nav4, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (iterDocument4.MoveNext()) {
                iterLevel4.Create(iterDocument4.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (iterLevel4.MoveNext()) {
                    iterLevel4b.Create(iterLevel4.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                    while (iterLevel4b.MoveNext()) {
                        iterDiagnosi4.Create(iterLevel4b.Current, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
                        while (iterDiagnosi4.MoveNext()) {
                            seqDiagnosi2Target.AddClone(iterDiagnosi4.Current);
                            seqDiagnosi2Target = seqDiagnosi2;
                        }
                    }
                }
            }

            JoinCodes2(runtime4, seqDiagnosi2, "#");
        }
        else {
            // Every other region writes only the first diagnosis value found under the same
            // three-level path. It writes "" when there is none.
            nav5 = SyncToNavigator(nav5, root);
            nav5.MoveToRoot();
            iterDocument5.Create(nav5, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            bool diagnosiFound = false;
            // The found flag stops the two outer loops. The `break` below leaves only the
            // innermost loop, so without the flag the search would keep going and move the
            // iterators off the match.
            while (!diagnosiFound && iterDocument5.MoveNext()) {
                iterLevel5.Create(iterDocument5.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (!diagnosiFound && iterLevel5.MoveNext()) {
                    iterLevel5b.Create(iterLevel5.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                    while (iterLevel5b.MoveNext()) {
                        iterDiagnosi5.Create(iterLevel5b.Current, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
                        // The first diagnosis child of any second-level node ends the search.
                        // Other diagnosis children of that node are ignored.
                        if (iterDiagnosi5.MoveNext()) {
                            diagnosiFound = true;
                            break;
                        }
                    }
                }
            }
            // iterDiagnosi5.Current is read only when the flag is set. Otherwise the iterator may
            // never have been created or may point past its last node.
            output.WriteStringUnchecked(diagnosiFound ? iterDiagnosi5.Current.Value : "");
        }

        // The arguments are evaluated left to right, so EndRtfConstruction closes the motivo
        // fragment and restores `output` to the outer writer before Render1 starts writing
        // elements. The order of the parameters differs from Render0's own, so keep each name
        // matched to its slot when editing.
        Render1(runtimeNext, rootNext, pianoAifaNext, rtfTestata2, codicePaccNext, runtime.EndRtfConstruction(out output), io_id_paziente, codRegione, referring_doctor_contratto);
    }

    /// <summary>
    /// Writes the next run of header elements to the real output: Testata2, Nre,
    /// CodiceAutenticazione, TipoRic, CodiceAss, CodiceAssNoCript and CognNome, in that order. It
    /// then hands all the fragments on to Render2. Each of these elements is always written, even
    /// when its content is empty, so the output keeps a fixed shape.
    /// </summary>
    private static void Render1(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime,
                       System.Xml.XPath.XPathNavigator root,
                       System.Xml.XPath.XPathNavigator piano_AIFA,
                       System.Xml.XPath.XPathNavigator testata_2,
                       System.Xml.XPath.XPathNavigator codice_pacc,
                       System.Xml.XPath.XPathNavigator motivo,
                       System.Xml.XPath.XPathNavigator io_id_paziente,
                       System.Xml.XPath.XPathNavigator codRegione,
                       System.Xml.XPath.XPathNavigator referring_doctor_contratto) {
        System.Xml.Xsl.Runtime.ElementContentIterator iterNre = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterNre2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterTipoEsenzione = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterTipoEsenzione2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterTipoEsenzione3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterTipoEsenzione4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterTipoEsenzione5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterTipoEsenzione6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterTipoEsenzione7 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterTipoEsenzioneValue = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterTipoEsenzione8 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterTipoEsenzione9 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterTipoEsenzione10 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterTipoEsenzione11 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterDocument = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nav = null;
        System.Xml.Xsl.Runtime.ElementContentIterator iterGroup = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterPerson = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator navPerson = null;
        System.Xml.Xsl.Runtime.ElementContentIterator iterRegistry = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterValue = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterDocument2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nav2 = null;
        System.Xml.Xsl.Runtime.ElementContentIterator iterGroup2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterPerson2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator navPerson2 = null;
        System.Xml.Xsl.Runtime.ElementContentIterator iterRegistry2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterValue2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterDocument3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nav3 = null;
        System.Xml.Xsl.Runtime.ElementContentIterator iterGroup3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterPerson3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator navPerson3 = null;
        System.Xml.Xsl.Runtime.ElementContentIterator iterRegistry3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterCognome = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterDocument4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nav4 = null;
        System.Xml.Xsl.Runtime.ElementContentIterator iterGroup4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterPerson4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator navPerson4 = null;
        System.Xml.Xsl.Runtime.ElementContentIterator iterRegistry4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iterNome = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Unlike Render0, nothing here is redirected. Every write goes straight into the element
        // being built.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Copies the region-dependent text built in Render0. It is empty for regions other than
        // "150", "070" and "060".
        output.WriteStartElementLocalName("Testata2");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(testata_2.Value);
        output.WriteEndElement();
        // Nre holds the first matching root child after NormalizeSpace, which trims the ends and
        // shrinks inner runs of whitespace to one space. For example, "  A   B " becomes "A B". If
        // the result is empty or the child is missing, the element is written with no content.
        output.WriteStartElementLocalName("Nre");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        iterNre.Create(root, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
        // The value is normalized twice. The first time is only the emptiness test; the second,
        // with a fresh iterator, is what gets written.
        if (System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(!iterNre.MoveNext() ? "" : iterNre.Current.Value).Length > 0) {
            output.StartElementContentUnchecked();
            iterNre2.Create(root, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(!iterNre2.MoveNext() ? "" : iterNre2.Current.Value));
        }

        output.WriteEndElement();
        // CodiceAutenticazione is always written as an empty element.
        output.WriteStartElementLocalName("CodiceAutenticazione");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.WriteEndElement();

        // Checks the root's exemption-type children in turn against EE, UE, NA, ND, NE, NX and ST.
        // The match is exact and case-sensitive, and the first code found stops the search. Each
        // check rescans all of those children from the start with its own iterator.
        bool tipoRicFound = false;
        iterTipoEsenzione.Create(root, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
        while (iterTipoEsenzione.MoveNext()) {
            if (string.Equals(iterTipoEsenzione.Current.Value, "EE")) {
                tipoRicFound = true;
                break;
            }
        }

        // Each later code is tried only while no earlier code has matched. The result is the same
        // as testing all seven codes in one pass.
        if (!tipoRicFound) {
            iterTipoEsenzione2.Create(root, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
            while (iterTipoEsenzione2.MoveNext()) {
                if (string.Equals(iterTipoEsenzione2.Current.Value, "UE")) {
                    tipoRicFound = true;
                    break;
                }
            }
        }

        if (!tipoRicFound) {
            iterTipoEsenzione3.Create(root, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
            while (iterTipoEsenzione3.MoveNext()) {
                if (string.Equals(iterTipoEsenzione3.Current.Value, "NA")) {
                    tipoRicFound = true;
                    break;
                }
            }
        }

        if (!tipoRicFound) {
            iterTipoEsenzione4.Create(root, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
            while (iterTipoEsenzione4.MoveNext()) {
                if (string.Equals(iterTipoEsenzione4.Current.Value, "ND")) {
                    tipoRicFound = true;
                    break;
                }
            }
        }

        if (!tipoRicFound) {
            iterTipoEsenzione5.Create(root, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
            while (iterTipoEsenzione5.MoveNext()) {
                if (string.Equals(iterTipoEsenzione5.Current.Value, "NE")) {
                    tipoRicFound = true;
                    break;
                }
            }
        }

        if (!tipoRicFound) {
            iterTipoEsenzione6.Create(root, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
            while (iterTipoEsenzione6.MoveNext()) {
                if (string.Equals(iterTipoEsenzione6.Current.Value, "NX")) {
                    tipoRicFound = true;
                    break;
                }
            }
        }

        if (!tipoRicFound) {
            iterTipoEsenzione7.Create(root, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
            while (iterTipoEsenzione7.MoveNext()) {
                if (string.Equals(iterTipoEsenzione7.Current.Value, "ST")) {
                    tipoRicFound = true;
                    break;
                }
            }
        }

        // When any child carries one of the seven codes, TipoRic receives the value of the first
        // exemption-type child in document order. If two such children hold "XX" and "NE", the
        // output is "XX".
        if (tipoRicFound) {
            output.WriteStartElementLocalName("TipoRic");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
            output.StartElementContentUnchecked();
            // A new iterator is needed because the ones used in the search stopped at the matching
            // child, not at the first one.
            iterTipoEsenzioneValue.Create(root, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(!iterTipoEsenzioneValue.MoveNext() ? "" : iterTipoEsenzioneValue.Current.Value);
            output.WriteEndElement();
        }
        else {
            // With none of the seven codes present, TipoRic is written empty.
            output.WriteStartElementLocalName("TipoRic");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
            output.WriteEndElement();
        }

        // A smaller set of codes, EE, UE, NE and NX, clears CodiceAss. NA, ND and ST still let the
        // patient code through, even though they fill TipoRic.
        bool codiceAssEmpty = false;
        iterTipoEsenzione8.Create(root, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
        while (iterTipoEsenzione8.MoveNext()) {
            if (string.Equals(iterTipoEsenzione8.Current.Value, "EE")) {
                codiceAssEmpty = true;
                break;
            }
        }

        // Same chained search as for TipoRic. Each code is tried only if the previous ones failed.
        if (!codiceAssEmpty) {
            iterTipoEsenzione9.Create(root, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
            while (iterTipoEsenzione9.MoveNext()) {
                if (string.Equals(iterTipoEsenzione9.Current.Value, "UE")) {
                    codiceAssEmpty = true;
                    break;
                }
            }
        }

        if (!codiceAssEmpty) {
            iterTipoEsenzione10.Create(root, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
            while (iterTipoEsenzione10.MoveNext()) {
                if (string.Equals(iterTipoEsenzione10.Current.Value, "NE")) {
                    codiceAssEmpty = true;
                    break;
                }
            }
        }

        if (!codiceAssEmpty) {
            iterTipoEsenzione11.Create(root, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
            while (iterTipoEsenzione11.MoveNext()) {
                if (string.Equals(iterTipoEsenzione11.Current.Value, "NX")) {
                    codiceAssEmpty = true;
                    break;
                }
            }
        }

        // With one of the four codes present, CodiceAss is written as an empty element.
        if (codiceAssEmpty) {
            output.WriteStartElementLocalName("CodiceAss");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
            output.WriteEndElement();
        }
        else {
            // Otherwise CodiceAss holds the value found for the patient whose id attribute equals
            // io_id_paziente exactly.
            output.WriteStartElementLocalName("CodiceAss");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
            output.StartElementContentUnchecked();
            // Walks root, then group, then person, and tests each person's id attribute. A
            // matching person is searched for the first registry child that has a value child. If
            // a matching person has none, the search goes on to later persons with the same id.
            nav = SyncToNavigator(nav, root);
            nav.MoveToRoot();
            iterDocument.Create(nav, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            bool codiceAssFound = false;
            while (!codiceAssFound && iterDocument.MoveNext()) {
                iterGroup.Create(iterDocument.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                while (!codiceAssFound && iterGroup.MoveNext()) {
                    iterPerson.Create(iterGroup.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                    while (!codiceAssFound && iterPerson.MoveNext()) {
                        navPerson = SyncToNavigator(navPerson, iterPerson.Current);
                        // A person with no id attribute is skipped. Comparing with
                        // io_id_paziente's string value means an empty parameter matches only an
                        // empty attribute.
                        if (navPerson.MoveToAttribute(runtime.GetAtomizedName(4), runtime.GetAtomizedName(1)) && string.Equals(navPerson.Value, io_id_paziente.Value)) {
                            iterRegistry.Create(iterPerson.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                            while (iterRegistry.MoveNext()) {
                                iterValue.Create(iterRegistry.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                                if (iterValue.MoveNext()) {
                                    codiceAssFound = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // The iterator is read only when the flag is set. If no person matches, the element
            // stays empty.
            output.WriteStringUnchecked(codiceAssFound ? iterValue.Current.Value : "");
            output.WriteEndElement();
        }

        // CodiceAssNoCript repeats the same patient lookup on its own iterators. Unlike CodiceAss,
        // it is filled whatever the exemption codes are.
        output.WriteStartElementLocalName("CodiceAssNoCript");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        nav2 = SyncToNavigator(nav2, root);
        nav2.MoveToRoot();
        iterDocument2.Create(nav2, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        // The flag stops all three outer loops after the first hit, in the same way as the
        // CodiceAss search.
        bool codiceAssNoCriptFound = false;
        while (!codiceAssNoCriptFound && iterDocument2.MoveNext()) {
            iterGroup2.Create(iterDocument2.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
            while (!codiceAssNoCriptFound && iterGroup2.MoveNext()) {
                iterPerson2.Create(iterGroup2.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                while (!codiceAssNoCriptFound && iterPerson2.MoveNext()) {
                    navPerson2 = SyncToNavigator(navPerson2, iterPerson2.Current);
                    if (navPerson2.MoveToAttribute(runtime.GetAtomizedName(4), runtime.GetAtomizedName(1)) && string.Equals(navPerson2.Value, io_id_paziente.Value)) {
                        iterRegistry2.Create(iterPerson2.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                        while (iterRegistry2.MoveNext()) {
                            iterValue2.Create(iterRegistry2.Current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                            if (iterValue2.MoveNext()) {
                                codiceAssNoCriptFound = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
        output.WriteStringUnchecked(codiceAssNoCriptFound ? iterValue2.Current.Value : "");
        output.WriteEndElement();

        // CognNome is made of two separate patient lookups, one for the surname child and one for
        // the name child. Each takes the first registry child that has the wanted field, so the
        // two parts may come from different registry entries.
        output.WriteStartElementLocalName("CognNome");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        nav3 = SyncToNavigator(nav3, root);
        nav3.MoveToRoot();
        iterDocument3.Create(nav3, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        // The surname search exits early by the same rules as the code searches above.
        bool cognomeFound = false;
        while (!cognomeFound && iterDocument3.MoveNext()) {
            iterGroup3.Create(iterDocument3.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
            while (!cognomeFound && iterGroup3.MoveNext()) {
                iterPerson3.Create(iterGroup3.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                while (!cognomeFound && iterPerson3.MoveNext()) {
                    navPerson3 = SyncToNavigator(navPerson3, iterPerson3.Current);
                    if (navPerson3.MoveToAttribute(runtime.GetAtomizedName(4), runtime.GetAtomizedName(1)) && string.Equals(navPerson3.Value, io_id_paziente.Value)) {
                        iterRegistry3.Create(iterPerson3.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                        while (iterRegistry3.MoveNext()) {
                            iterCognome.Create(iterRegistry3.Current, runtime.GetAtomizedName(36), runtime.GetAtomizedName(1));
                            if (iterCognome.MoveNext()) {
                                cognomeFound = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
        // A missing surname gives "" rather than stopping the output.
        string cognome = cognomeFound ? iterCognome.Current.Value : "";
        // The single space is always written, so a patient with neither field yields CognNome " ".
        string separator = " ";
        nav4 = SyncToNavigator(nav4, root);
        nav4.MoveToRoot();
        iterDocument4.Create(nav4, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        bool nomeFound = false;
        while (!nomeFound && iterDocument4.MoveNext()) {
            iterGroup4.Create(iterDocument4.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
            while (!nomeFound && iterGroup4.MoveNext()) {
                iterPerson4.Create(iterGroup4.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                while (!nomeFound && iterPerson4.MoveNext()) {
                    navPerson4 = SyncToNavigator(navPerson4, iterPerson4.Current);
                    if (navPerson4.MoveToAttribute(runtime.GetAtomizedName(4), runtime.GetAtomizedName(1)) && string.Equals(navPerson4.Value, io_id_paziente.Value)) {
                        iterRegistry4.Create(iterPerson4.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                        while (iterRegistry4.MoveNext()) {
                            iterNome.Create(iterRegistry4.Current, runtime.GetAtomizedName(37), runtime.GetAtomizedName(1));
                            if (iterNome.MoveNext()) {
                                nomeFound = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
        // The name comes from its own full search, separate from the surname lookup above.
        string nome = nomeFound ? iterNome.Current.Value : "";
        // Writes the surname, a space, then the name. For example, surname "A" and name "B" give
        // "A B".
        output.WriteStringUnchecked(string.Concat(cognome, separator, nome));
        output.WriteEndElement();
        // Passes every fragment on unchanged. The argument order differs from this method's own
        // parameter order, so swapping two values here would silently send one fragment to the
        // wrong slot.
        Render2(runtime, root, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA);
    }
}
