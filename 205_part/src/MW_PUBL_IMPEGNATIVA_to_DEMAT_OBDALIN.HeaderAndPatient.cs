public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_OBDALIN
{
    /// <summary>
    /// Builds three text fragments from the source document, writes the Testata1 element to the
    /// real output, and then hands everything to bc. Each fragment is collected by redirecting
    /// output with StartRtfConstruction and reading it back as a navigator after
    /// EndRtfConstruction. The region code decides what text each fragment holds, and the fragments
    /// themselves write no elements. referring_doctor_contratto and io_id_paziente are not read
    /// here; they are only forwarded to bc.
    /// </summary>
    private static void bb(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator source, System.Xml.XPath.XPathNavigator referring_doctor_contratto, System.Xml.XPath.XPathNavigator codRegione, System.Xml.XPath.XPathNavigator io_id_paziente)
    {
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence codeSequence = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator codeRootIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator codeNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator codeIterator1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), codeIterator2 = default(System.Xml.Xsl.Runtime.ElementContentIterator), codeIterator3 = default(System.Xml.Xsl.Runtime.ElementContentIterator), ptRootIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator ptNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator ptIterator1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), ptIterator2 = default(System.Xml.Xsl.Runtime.ElementContentIterator), ptFlagIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), ptPrimaryIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), ptPrimaryValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), ptFallbackIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence listSequence = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator listRootIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator listNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator listIterator1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), listIterator2 = default(System.Xml.Xsl.Runtime.ElementContentIterator), listValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence motivoSequence = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator motivoRootIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator motivoNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator motivoIterator1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), motivoIterator2 = default(System.Xml.Xsl.Runtime.ElementContentIterator), motivoIterator3 = default(System.Xml.Xsl.Runtime.ElementContentIterator), firstRootIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator firstNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator firstIterator1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), firstIterator2 = default(System.Xml.Xsl.Runtime.ElementContentIterator), firstValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // From here until the matching EndRtfConstruction, every write goes into a new fragment
        // instead of the enclosing output. That fragment becomes codeRtf.
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        // The comparison is an exact string match, so a region value of "15" or " 150" does not
        // take this branch. For every region other than "150", codeRtf ends up empty. That empty
        // value later fails the "150" test for Testata2 and is also what bc receives as
        // codice_pacc.
        if (System.String.Equals(codRegione.Value, "150"))
        {
            System.Xml.Xsl.Runtime.XmlQueryRuntime codeRuntime = runtime;
            // CreateOrReuse returns an empty sequence to fill. The local variable starts as null,
            // so a fresh sequence is created on this call.
            codeSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(codeSequence);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence codeTarget = codeSequence;
            codeNavigator = SyncToNavigator(codeNavigator, source);
            codeNavigator.MoveToRoot();
            // The code walks four nested levels of child elements from the document root. Every
            // node reached at the deepest level is cloned into codeSequence in document order. For
            // example, two matching nodes under one branch and one under another give a three-item
            // sequence.
            codeRootIterator.Create(codeNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            while (codeRootIterator.MoveNext())
            {
                codeIterator1.Create(codeRootIterator.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (codeIterator1.MoveNext())
                {
                    codeIterator2.Create(codeIterator1.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                    while (codeIterator2.MoveNext())
                    {
                        codeIterator3.Create(codeIterator2.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                        while (codeIterator3.MoveNext())
                        {
                            codeTarget.AddClone(codeIterator3.Current);
                            codeTarget = codeSequence;
                        }
                    }
                }
            }

            // o is called while the code fragment is still open, and codeRtf is read as soon as it
            // returns.
            o(codeRuntime, codeSequence, "#");
        }
        else
        {
            // Writing an empty string leaves the fragment with the value "" for regions other than
            // "150".
            output.WriteStringUnchecked("");
        }

        // EndRtfConstruction gives back the previous output through the out parameter. The next
        // StartRtfConstruction then swaps it out again to build the patient-plan text.
        System.Xml.XPath.XPathNavigator codeRtf = runtime.EndRtfConstruction(out output);
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        // This fragment is built for every region. It concatenates one "PT=code;" entry per
        // qualifying record found under the root at the path 3/47/48.
        ptNavigator = SyncToNavigator(ptNavigator, source);
        ptNavigator.MoveToRoot();
        ptRootIterator.Create(ptNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
        while (ptRootIterator.MoveNext())
        {
            ptIterator1.Create(ptRootIterator.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
            while (ptIterator1.MoveNext())
            {
                ptIterator2.Create(ptIterator1.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                while (ptIterator2.MoveNext())
                {
                    // A record qualifies only if at least one child of name 78 has the exact text
                    // "true". Values such as "True", " true", or a missing child send the loop to
                    // continue, so the record adds nothing.
                    ptFlagIterator.Create(ptIterator2.Current, runtime.GetAtomizedName(78), runtime.GetAtomizedName(1));
                    System.Boolean flagged = false;
                    while (ptFlagIterator.MoveNext())
                    {
                        if (System.String.Equals(ptFlagIterator.Current.Value, "true"))
                        {
                            flagged = true;
                            break;
                        }
                    }

                    if (!flagged)
                    {
                        continue;
                    }

                    System.Xml.Xsl.Runtime.XmlQueryRuntime ptRuntime = runtime;
                    ptPrimaryIterator.Create(ptIterator2.Current, runtime.GetAtomizedName(79), runtime.GetAtomizedName(1));
                    System.String ptCode;
                    // The code of the child named 79 is used when it is present and non-empty. An
                    // absent or empty primary child falls back to the child named 80, and if that
                    // one is missing too the code is "". A second iterator re-reads the primary
                    // child, because the first one was only used for the length test.
                    if ((!ptPrimaryIterator.MoveNext() ? "" : ptPrimaryIterator.Current.Value).Length > 0)
                    {
                        ptPrimaryValueIterator.Create(ptIterator2.Current, runtime.GetAtomizedName(79), runtime.GetAtomizedName(1));
                        ptCode = !ptPrimaryValueIterator.MoveNext() ? "" : ptPrimaryValueIterator.Current.Value;
                    }
                    else
                    {
                        ptFallbackIterator.Create(ptIterator2.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                        ptCode = !ptFallbackIterator.MoveNext() ? "" : ptFallbackIterator.Current.Value;
                    }

                    System.Xml.XPath.XPathNavigator ptRtf;
                    // TextRtfConstruction wraps the code in a text fragment whose Value is the
                    // same string. A record whose code is "" therefore writes nothing. For
                    // example, flagged records with codes "A1", "" and "B2" produce
                    // "PT=A1;PT=B2;".
                    ptRtf = ptRuntime.TextRtfConstruction(ptCode, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");
                    if (ptRtf.Value.Length > 0)
                    {
                        output.WriteStringUnchecked("PT=" + ptRtf.Value + ";");
                    }
                }
            }
        }

        // Output is now the enclosing writer again, so Testata1 becomes a real element. Its text
        // is the concatenated PT entries, and it is empty when no record qualified.
        System.Xml.XPath.XPathNavigator pianoAifaRtf = runtime.EndRtfConstruction(out output);
        output.WriteStartElementLocalName("Testata1");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(pianoAifaRtf.Value);
        output.WriteEndElement();
        // These copies keep the original runtime, source and plan fragment available for the bc
        // call, while output keeps being redirected for the next two fragments.
        System.Xml.Xsl.Runtime.XmlQueryRuntime nextRuntime = runtime;
        System.Xml.XPath.XPathNavigator nextSource = source;
        System.Xml.XPath.XPathNavigator nextPianoAifa = pianoAifaRtf;
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        // This picks the Testata2 text by region. For "150" with a non-empty code fragment, the
        // text is "P=" plus that fragment; for example, a codeRtf of "123" gives "P=123". For
        // "150" with an empty code fragment, neither the "070" nor the "060" test matches, so the
        // final branch writes "".
        if (System.String.Equals(codRegione.Value, "150") && codeRtf.Value.Length > 0)
        {
            output.WriteStringUnchecked("P=" + codeRtf.Value);
        }
        else if (System.String.Equals(codRegione.Value, "070"))
        {
            // Region "070" always gets the fixed text "12", and the source document is not
            // consulted.
            output.WriteStringUnchecked("12");
        }
        else if (System.String.Equals(codRegione.Value, "060"))
        {
            // Region "060" collects every node at the path 3/81/82 under the root, in document
            // order. It then writes the text of each node's child 83.
            listSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(listSequence);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence listTarget = listSequence;
            listNavigator = SyncToNavigator(listNavigator, source);
            listNavigator.MoveToRoot();
            listRootIterator.Create(listNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            while (listRootIterator.MoveNext())
            {
                listIterator1.Create(listRootIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (listIterator1.MoveNext())
                {
                    listIterator2.Create(listIterator1.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                    while (listIterator2.MoveNext())
                    {
                        listTarget.AddClone(listIterator2.Current);
                        listTarget = listSequence;
                    }
                }
            }

            // position counts items from 1, and a ";" follows every item except the one where
            // position equals the sequence count. Three items "A", "B", "C" give "A;B;C", and a
            // single item gives just its value. An empty sequence exits at once and writes
            // nothing. Converting both sides to double matches XPath number comparison, and for
            // whole counts this behaves like plain integer equality.
            System.Int32 position = 0;
            System.Int32 index = -1;
            while (true)
            {
                index++;
                if (index >= listSequence.Count)
                {
                    break;
                }
                System.Xml.XPath.XPathNavigator listItem = listSequence[index];
                position++;
                System.Xml.Xsl.Runtime.XmlQueryOutput listOutput = output;
                listValueIterator.Create(listItem, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
                // An item without a child 83 contributes "" but still gets its separator. For
                // example, items "A", missing, "C" give "A;;C".
                listOutput.WriteStringUnchecked(!listValueIterator.MoveNext() ? "" : listValueIterator.Current.Value);
                if (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position) != System.Xml.Xsl.Runtime.XsltConvert.ToDouble(listSequence.Count))
                {
                    output.WriteStringUnchecked(";");
                }
            }
        }
        else
        {
            output.WriteStringUnchecked("");
        }

        System.Xml.XPath.XPathNavigator testata2Rtf = runtime.EndRtfConstruction(out output);
        // bc's codice_pacc parameter receives the code fragment, not Testata2. For non-"150"
        // regions it is an empty fragment.
        System.Xml.XPath.XPathNavigator nextCodicePacc = codeRtf;
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        // This builds the third fragment, motivo. For "150", the same 3/0/2/45 path used for the
        // code fragment is collected again and passed to p with "#". For all other regions, only
        // the text of the first node on that path is written.
        if (System.String.Equals(codRegione.Value, "150"))
        {
            System.Xml.Xsl.Runtime.XmlQueryRuntime motivoRuntime = runtime;
            motivoSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(motivoSequence);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence motivoTarget = motivoSequence;
            motivoNavigator = SyncToNavigator(motivoNavigator, source);
            motivoNavigator.MoveToRoot();
            motivoRootIterator.Create(motivoNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            while (motivoRootIterator.MoveNext())
            {
                motivoIterator1.Create(motivoRootIterator.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (motivoIterator1.MoveNext())
                {
                    motivoIterator2.Create(motivoIterator1.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                    while (motivoIterator2.MoveNext())
                    {
                        motivoIterator3.Create(motivoIterator2.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                        while (motivoIterator3.MoveNext())
                        {
                            motivoTarget.AddClone(motivoIterator3.Current);
                            motivoTarget = motivoSequence;
                        }
                    }
                }
            }

            p(motivoRuntime, motivoSequence, "#");
        }
        else
        {
            System.Xml.Xsl.Runtime.XmlQueryOutput firstOutput = output;
            firstNavigator = SyncToNavigator(firstNavigator, source);
            firstNavigator.MoveToRoot();
            firstRootIterator.Create(firstNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            System.String firstValue = "";
            System.Boolean firstFound = false;
            // The search stops at the first node found. The outer loops test firstFound, and the
            // innermost loop breaks as soon as a child 45 exists, so the value comes from the
            // earliest match in document order. When the path has no match, "" is written.
            while (!firstFound && firstRootIterator.MoveNext())
            {
                firstIterator1.Create(firstRootIterator.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (!firstFound && firstIterator1.MoveNext())
                {
                    firstIterator2.Create(firstIterator1.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                    while (firstIterator2.MoveNext())
                    {
                        firstValueIterator.Create(firstIterator2.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                        if (firstValueIterator.MoveNext())
                        {
                            firstValue = firstValueIterator.Current.Value;
                            firstFound = true;
                            break;
                        }
                    }
                }
            }

            firstOutput.WriteStringUnchecked(firstValue);
        }

        System.Xml.XPath.XPathNavigator motivoRtf = runtime.EndRtfConstruction(out output);
        // bc declares its parameters in a different order from bb: the fragments first, then
        // io_id_paziente, codRegione and referring_doctor_contratto. Every argument is an
        // XPathNavigator, so passing them in the wrong order would still compile but would feed
        // the wrong values.
        bc(nextRuntime, nextSource, nextPianoAifa, testata2Rtf, nextCodicePacc, motivoRtf, io_id_paziente, codRegione, referring_doctor_contratto);
    }

    /// <summary>
    /// Writes the header elements to the real output in a fixed order: Testata2, Nre,
    /// CodiceAutenticazione, TipoRic, CodiceAss, CodiceAssNoCript and CognNome. Every element
    /// declares the "tool" namespace prefix. After that, it calls bd with the parameters in yet
    /// another order. The patient lookups all go from the root through the path 3/8/9 and keep the
    /// first element whose attribute 7 equals io_id_paziente exactly.
    /// </summary>
    private static void bc(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator source, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator testata_2, System.Xml.XPath.XPathNavigator codice_pacc, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator io_id_paziente, System.Xml.XPath.XPathNavigator codRegione, System.Xml.XPath.XPathNavigator referring_doctor_contratto)
    {
        System.Xml.Xsl.Runtime.ElementContentIterator nreIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), nreValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), tipoRicIteratorEE = default(System.Xml.Xsl.Runtime.ElementContentIterator), tipoRicIteratorUE = default(System.Xml.Xsl.Runtime.ElementContentIterator), tipoRicIteratorNA = default(System.Xml.Xsl.Runtime.ElementContentIterator), tipoRicIteratorND = default(System.Xml.Xsl.Runtime.ElementContentIterator), tipoRicIteratorNE = default(System.Xml.Xsl.Runtime.ElementContentIterator), tipoRicIteratorNX = default(System.Xml.Xsl.Runtime.ElementContentIterator), tipoRicIteratorST = default(System.Xml.Xsl.Runtime.ElementContentIterator), tipoRicValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), codiceAssIteratorEE = default(System.Xml.Xsl.Runtime.ElementContentIterator), codiceAssIteratorUE = default(System.Xml.Xsl.Runtime.ElementContentIterator), codiceAssIteratorNE = default(System.Xml.Xsl.Runtime.ElementContentIterator), codiceAssIteratorNX = default(System.Xml.Xsl.Runtime.ElementContentIterator), assRootIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator assNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator assIterator1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), assIterator2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator assAttributeNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator assIterator3 = default(System.Xml.Xsl.Runtime.ElementContentIterator), assValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), noCriptRootIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator noCriptNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator noCriptIterator1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), noCriptIterator2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator noCriptAttributeNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator noCriptIterator3 = default(System.Xml.Xsl.Runtime.ElementContentIterator), noCriptValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), surnameRootIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator surnameNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator surnameIterator1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), surnameIterator2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator surnameAttributeNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator surnameIterator3 = default(System.Xml.Xsl.Runtime.ElementContentIterator), surnameValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator), nameRootIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nameNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator nameIterator1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), nameIterator2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nameAttributeNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator nameIterator3 = default(System.Xml.Xsl.Runtime.ElementContentIterator), nameValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("Testata2");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        // Testata2 holds the string value of the fragment built in bb, so an empty fragment
        // produces an empty element.
        output.WriteStringUnchecked(testata_2.Value);
        output.WriteEndElement();
        output.WriteStartElementLocalName("Nre");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        // Nre reads child 84 of the source node itself, not of the document root. Only the first
        // such child is used.
        nreIterator.Create(source, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
        // NormalizeSpace trims the ends and collapses inner runs of whitespace; for example, "  AB
        // 12 " becomes "AB 12". When the result is empty, element content is never started, so Nre
        // is written as an empty element.
        if (System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(!nreIterator.MoveNext() ? "" : nreIterator.Current.Value).Length > 0)
        {
            output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput nreOutput = output;
            nreValueIterator.Create(source, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
            nreOutput.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(!nreValueIterator.MoveNext() ? "" : nreValueIterator.Current.Value));
        }

        output.WriteEndElement();
        // CodiceAutenticazione is always written empty, whatever the input.
        output.WriteStartElementLocalName("CodiceAutenticazione");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.WriteEndElement();

        // Seven scans over the source's child 21 check for the exact codes EE, UE, NA, ND, NE, NX
        // and ST. Each scan runs only if the earlier ones found nothing and stops at its first
        // hit, so tipoRicFound is true when any child equals any of the seven. The order of the
        // scans does not change the result.
        System.Boolean tipoRicFound = false;
        tipoRicIteratorEE.Create(source, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
        while (tipoRicIteratorEE.MoveNext())
        {
            if (System.String.Equals(tipoRicIteratorEE.Current.Value, "EE"))
            {
                tipoRicFound = true;
                break;
            }
        }

        if (!tipoRicFound)
        {
            tipoRicIteratorUE.Create(source, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
            while (tipoRicIteratorUE.MoveNext())
            {
                if (System.String.Equals(tipoRicIteratorUE.Current.Value, "UE"))
                {
                    tipoRicFound = true;
                    break;
                }
            }
        }

        if (!tipoRicFound)
        {
            tipoRicIteratorNA.Create(source, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
            while (tipoRicIteratorNA.MoveNext())
            {
                if (System.String.Equals(tipoRicIteratorNA.Current.Value, "NA"))
                {
                    tipoRicFound = true;
                    break;
                }
            }
        }

        if (!tipoRicFound)
        {
            tipoRicIteratorND.Create(source, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
            while (tipoRicIteratorND.MoveNext())
            {
                if (System.String.Equals(tipoRicIteratorND.Current.Value, "ND"))
                {
                    tipoRicFound = true;
                    break;
                }
            }
        }

        if (!tipoRicFound)
        {
            tipoRicIteratorNE.Create(source, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
            while (tipoRicIteratorNE.MoveNext())
            {
                if (System.String.Equals(tipoRicIteratorNE.Current.Value, "NE"))
                {
                    tipoRicFound = true;
                    break;
                }
            }
        }

        if (!tipoRicFound)
        {
            tipoRicIteratorNX.Create(source, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
            while (tipoRicIteratorNX.MoveNext())
            {
                if (System.String.Equals(tipoRicIteratorNX.Current.Value, "NX"))
                {
                    tipoRicFound = true;
                    break;
                }
            }
        }

        if (!tipoRicFound)
        {
            tipoRicIteratorST.Create(source, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
            while (tipoRicIteratorST.MoveNext())
            {
                if (System.String.Equals(tipoRicIteratorST.Current.Value, "ST"))
                {
                    tipoRicFound = true;
                    break;
                }
            }
        }

        if (tipoRicFound)
        {
            output.WriteStartElementLocalName("TipoRic");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
            output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput tipoRicOutput = output;
            // The text written is the first child 21 in document order. When there are several
            // such children, that may not be the one that matched. A code outside the seven, such
            // as "XX", leads to an empty TipoRic instead.
            tipoRicValueIterator.Create(source, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
            tipoRicOutput.WriteStringUnchecked(!tipoRicValueIterator.MoveNext() ? "" : tipoRicValueIterator.Current.Value);
            output.WriteEndElement();
        }
        else
        {
            output.WriteStartElementLocalName("TipoRic");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
            output.WriteEndElement();
        }

        // CodiceAss is left empty only for EE, UE, NE or NX, which is a narrower list than the
        // TipoRic check. NA, ND, ST, unknown codes and a missing child 21 all go on to the patient
        // lookup. For example, "ND" looks up the code, while "UE" gives an empty element.
        System.Boolean codiceAssEmpty = false;
        codiceAssIteratorEE.Create(source, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
        while (codiceAssIteratorEE.MoveNext())
        {
            if (System.String.Equals(codiceAssIteratorEE.Current.Value, "EE"))
            {
                codiceAssEmpty = true;
                break;
            }
        }

        if (!codiceAssEmpty)
        {
            codiceAssIteratorUE.Create(source, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
            while (codiceAssIteratorUE.MoveNext())
            {
                if (System.String.Equals(codiceAssIteratorUE.Current.Value, "UE"))
                {
                    codiceAssEmpty = true;
                    break;
                }
            }
        }

        if (!codiceAssEmpty)
        {
            codiceAssIteratorNE.Create(source, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
            while (codiceAssIteratorNE.MoveNext())
            {
                if (System.String.Equals(codiceAssIteratorNE.Current.Value, "NE"))
                {
                    codiceAssEmpty = true;
                    break;
                }
            }
        }

        if (!codiceAssEmpty)
        {
            codiceAssIteratorNX.Create(source, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
            while (codiceAssIteratorNX.MoveNext())
            {
                if (System.String.Equals(codiceAssIteratorNX.Current.Value, "NX"))
                {
                    codiceAssEmpty = true;
                    break;
                }
            }
        }

        if (codiceAssEmpty)
        {
            output.WriteStartElementLocalName("CodiceAss");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
            output.WriteEndElement();
        }
        else
        {
            output.WriteStartElementLocalName("CodiceAss");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
            output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput codiceAssOutput = output;
            // The lookup walks root, 3, 8, 9 and keeps elements whose attribute 7 equals
            // io_id_paziente exactly. Inside such an element, it takes the first child 10 that has
            // a child 22 and uses that child's text. assFound ends all the loops at the first hit.
            // When no patient element matches, or none has that child, the element holds "".
            assNavigator = SyncToNavigator(assNavigator, source);
            assNavigator.MoveToRoot();
            assRootIterator.Create(assNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            System.String codiceAss = "";
            System.Boolean assFound = false;
            while (!assFound && assRootIterator.MoveNext())
            {
                assIterator1.Create(assRootIterator.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (!assFound && assIterator1.MoveNext())
                {
                    assIterator2.Create(assIterator1.Current, runtime.GetAtomizedName(9), runtime.GetAtomizedName(1));
                    while (!assFound && assIterator2.MoveNext())
                    {
                        assAttributeNavigator = SyncToNavigator(assAttributeNavigator, assIterator2.Current);
                        if (assAttributeNavigator.MoveToAttribute(runtime.GetAtomizedName(7), runtime.GetAtomizedName(1)) && System.String.Equals(assAttributeNavigator.Value, io_id_paziente.Value))
                        {
                            assIterator3.Create(assIterator2.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                            while (assIterator3.MoveNext())
                            {
                                assValueIterator.Create(assIterator3.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
                                if (assValueIterator.MoveNext())
                                {
                                    codiceAss = assValueIterator.Current.Value;
                                    assFound = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            codiceAssOutput.WriteStringUnchecked(codiceAss);
            output.WriteEndElement();
        }

        // CodiceAssNoCript repeats the same lookup as CodiceAss, but it always runs regardless of
        // the TipoRic codes. For EE, UE, NE or NX, CodiceAss is therefore empty while this element
        // still carries the value. For all other codes, the two elements hold the same text.
        output.WriteStartElementLocalName("CodiceAssNoCript");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        System.Xml.Xsl.Runtime.XmlQueryOutput noCriptOutput = output;
        noCriptNavigator = SyncToNavigator(noCriptNavigator, source);
        noCriptNavigator.MoveToRoot();
        noCriptRootIterator.Create(noCriptNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
        System.String codiceAssNoCript = "";
        System.Boolean noCriptFound = false;
        while (!noCriptFound && noCriptRootIterator.MoveNext())
        {
            noCriptIterator1.Create(noCriptRootIterator.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (!noCriptFound && noCriptIterator1.MoveNext())
            {
                noCriptIterator2.Create(noCriptIterator1.Current, runtime.GetAtomizedName(9), runtime.GetAtomizedName(1));
                while (!noCriptFound && noCriptIterator2.MoveNext())
                {
                    noCriptAttributeNavigator = SyncToNavigator(noCriptAttributeNavigator, noCriptIterator2.Current);
                    if (noCriptAttributeNavigator.MoveToAttribute(runtime.GetAtomizedName(7), runtime.GetAtomizedName(1)) && System.String.Equals(noCriptAttributeNavigator.Value, io_id_paziente.Value))
                    {
                        noCriptIterator3.Create(noCriptIterator2.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                        while (noCriptIterator3.MoveNext())
                        {
                            noCriptValueIterator.Create(noCriptIterator3.Current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
                            if (noCriptValueIterator.MoveNext())
                            {
                                codiceAssNoCript = noCriptValueIterator.Current.Value;
                                noCriptFound = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        noCriptOutput.WriteStringUnchecked(codiceAssNoCript);
        output.WriteEndElement();

        // CognNome joins the surname (child 37) and the first name (child 38) with a single space.
        // Each part comes from its own first-match search under the matching patient element, so a
        // child 10 lacking one field does not stop the other field from being found.
        output.WriteStartElementLocalName("CognNome");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        System.Xml.Xsl.Runtime.XmlQueryOutput cognNomeOutput = output;
        surnameNavigator = SyncToNavigator(surnameNavigator, source);
        surnameNavigator.MoveToRoot();
        surnameRootIterator.Create(surnameNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
        System.String surname = "";
        System.Boolean surnameFound = false;
        while (!surnameFound && surnameRootIterator.MoveNext())
        {
            surnameIterator1.Create(surnameRootIterator.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (!surnameFound && surnameIterator1.MoveNext())
            {
                surnameIterator2.Create(surnameIterator1.Current, runtime.GetAtomizedName(9), runtime.GetAtomizedName(1));
                while (!surnameFound && surnameIterator2.MoveNext())
                {
                    surnameAttributeNavigator = SyncToNavigator(surnameAttributeNavigator, surnameIterator2.Current);
                    if (surnameAttributeNavigator.MoveToAttribute(runtime.GetAtomizedName(7), runtime.GetAtomizedName(1)) && System.String.Equals(surnameAttributeNavigator.Value, io_id_paziente.Value))
                    {
                        surnameIterator3.Create(surnameIterator2.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                        while (surnameIterator3.MoveNext())
                        {
                            surnameValueIterator.Create(surnameIterator3.Current, runtime.GetAtomizedName(37), runtime.GetAtomizedName(1));
                            if (surnameValueIterator.MoveNext())
                            {
                                surname = surnameValueIterator.Current.Value;
                                surnameFound = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        // The separator is always written, so a surname "X" with first name "Y" gives "X Y". A
        // patient with neither field gives " ", and a missing first name leaves a trailing space,
        // as in "X ".
        System.String separator = " ";
        nameNavigator = SyncToNavigator(nameNavigator, source);
        nameNavigator.MoveToRoot();
        nameRootIterator.Create(nameNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
        System.String firstName = "";
        System.Boolean nameFound = false;
        while (!nameFound && nameRootIterator.MoveNext())
        {
            nameIterator1.Create(nameRootIterator.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
            while (!nameFound && nameIterator1.MoveNext())
            {
                nameIterator2.Create(nameIterator1.Current, runtime.GetAtomizedName(9), runtime.GetAtomizedName(1));
                while (!nameFound && nameIterator2.MoveNext())
                {
                    nameAttributeNavigator = SyncToNavigator(nameAttributeNavigator, nameIterator2.Current);
                    if (nameAttributeNavigator.MoveToAttribute(runtime.GetAtomizedName(7), runtime.GetAtomizedName(1)) && System.String.Equals(nameAttributeNavigator.Value, io_id_paziente.Value))
                    {
                        nameIterator3.Create(nameIterator2.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                        while (nameIterator3.MoveNext())
                        {
                            nameValueIterator.Create(nameIterator3.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
                            if (nameValueIterator.MoveNext())
                            {
                                firstName = nameValueIterator.Current.Value;
                                nameFound = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        cognNomeOutput.WriteStringUnchecked(surname + separator + firstName);
        output.WriteEndElement();
        // bd is called only after CognNome is closed, so anything it writes follows the header
        // elements. Its parameters are ordered differently from bc's, so keep them matched by
        // meaning when editing.
        bd(runtime, source, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA);
    }
}
