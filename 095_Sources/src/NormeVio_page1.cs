/*
 * Writes a run of sibling elements for a prescription request into the XSLT runtime's output,
 * reading values from the node bf and from navigator parameters. bc emits ASLAssistito,
 * provAssistito, generaPromemoria, contatorePAI and nrProtocollo in that order, finding most of
 * their values by walking fixed chains of child elements identified by atomized name indices. It
 * then hands the same parameters to bd, which appends testata1 built from selected entries under
 * bf. be walks a node tree recursively, passing two specific element names to c and b and copying
 * text-like content for everything else. myReps builds, once per runtime, a small fragment pairing
 * accented vowels with apostrophe forms and caches it in global slot 0.
 */
#pragma warning disable 1591

public static partial class NormeVio
{
    /// <summary>
    /// Emits five sibling elements in a fixed order and then calls bd, so testata1 follows them;
    /// the caller must already have an element open on runtime.Output for these to land as its
    /// children. Here only tipologia_della_ricetta_siss, codice_regione_asl_assistito,
    /// codice_asl_assistito, flagRicElettronica and generaPromemoria are read, while every
    /// parameter is passed on to bd in reversed order, which matches bd's signature.
    /// </summary>
    private static void bc(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator bf, System.Xml.XPath.XPathNavigator id_prescrizione, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator generaPromemoria, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, System.Xml.XPath.XPathNavigator data_nascita_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator codiceEsenzione)
    {
        // Every path walked below gets its own set of child-element iterators; each starts as a
        // default struct, and each Create call resets it to scan the children of one node for one
        // atomized name, so an inner iterator is recreated for every node its parent yields.
        System.Xml.Xsl.Runtime.ElementContentIterator provinceStep1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), provinceStep2 = default(System.Xml.Xsl.Runtime.ElementContentIterator), provinceStep3 = default(System.Xml.Xsl.Runtime.ElementContentIterator), provinceStep4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), provinceStep5 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fallbackStep1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fallbackStep2 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fallbackStep3 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fallbackStep4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fallbackStep5 = default(System.Xml.Xsl.Runtime.ElementContentIterator), fallbackStep6 = default(System.Xml.Xsl.Runtime.ElementContentIterator), provinceAgainStep1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), provinceAgainStep2 = default(System.Xml.Xsl.Runtime.ElementContentIterator), provinceAgainStep3 = default(System.Xml.Xsl.Runtime.ElementContentIterator), provinceAgainStep4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), provinceAgainStep5 = default(System.Xml.Xsl.Runtime.ElementContentIterator), paiFlagStep1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), paiFlagStep2 = default(System.Xml.Xsl.Runtime.ElementContentIterator), paiFlagStep3 = default(System.Xml.Xsl.Runtime.ElementContentIterator), paiFlagStep4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), paiValueStep1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), paiValueStep2 = default(System.Xml.Xsl.Runtime.ElementContentIterator), paiValueStep3 = default(System.Xml.Xsl.Runtime.ElementContentIterator), paiValueStep4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), protocolFlagStep1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), protocolFlagStep2 = default(System.Xml.Xsl.Runtime.ElementContentIterator), protocolFlagStep3 = default(System.Xml.Xsl.Runtime.ElementContentIterator), protocolFlagStep4 = default(System.Xml.Xsl.Runtime.ElementContentIterator), protocolValueStep1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), protocolValueStep2 = default(System.Xml.Xsl.Runtime.ElementContentIterator), protocolValueStep3 = default(System.Xml.Xsl.Runtime.ElementContentIterator), protocolValueStep4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Local alias for the runtime writer; all five elements and their content go through it in
        // document order.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // ASLAssistito and each later element redeclare the same eight namespace prefixes, so
        // every element carries them wherever it is placed.
        output.WriteStartElementLocalName("ASLAssistito");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // Content is written only when tipologia_della_ricetta_siss has an empty string value; any
        // other value leaves ASLAssistito with its namespace declarations and no content.
        if (string.Equals(tipologia_della_ricetta_siss.Value, ""))
        {
            output.StartElementContentUnchecked();
            // Region and ASL codes are joined with no separator: a region value of 030 and an ASL
            // value of 301 yield 030301, and an empty side simply drops out.
            output.WriteStringUnchecked(string.Concat(codice_regione_asl_assistito.Value, codice_asl_assistito.Value));
        }
        // Finish element construction
        output.WriteEndElement();
        // provAssistito follows the same empty-siss rule as ASLAssistito, so either both have
        // content written or neither does.
        output.WriteStartElementLocalName("provAssistito");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        if (string.Equals(tipologia_della_ricetta_siss.Value, ""))
        {
            // Content is started only on the empty-siss path, and both province searches below run
            // only then.
            output.StartElementContentUnchecked();

            // provinceCode stays empty unless some node at the end of the five-step path exists;
            // provinceFound halts every enclosing loop at the first hit.
            string provinceCode = "";
            bool provinceFound = false;
            // Path from bf: children named by indices 16, 17, 77, 73 and then 132, each step
            // restricted to the namespace at index 1; document order decides which match wins.
            provinceStep1.Create(bf, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
            while (!provinceFound && provinceStep1.MoveNext())
            {
                provinceStep2.Create(provinceStep1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                while (!provinceFound && provinceStep2.MoveNext())
                {
                    provinceStep3.Create(provinceStep2.Current, runtime.GetAtomizedName(77), runtime.GetAtomizedName(1));
                    while (!provinceFound && provinceStep3.MoveNext())
                    {
                        provinceStep4.Create(provinceStep3.Current, runtime.GetAtomizedName(73), runtime.GetAtomizedName(1));
                        while (!provinceFound && provinceStep4.MoveNext())
                        {
                            // Only the first 132-named child of each 73-named element is checked;
                            // when it is missing, the loop moves on to the next 73-named sibling.
                            provinceStep5.Create(provinceStep4.Current, runtime.GetAtomizedName(132), runtime.GetAtomizedName(1));
                            if (provinceStep5.MoveNext())
                            {
                                // The string value of the first match is kept even if it is empty;
                                // an empty value then sends control to the fallback path below,
                                // exactly as no match at all would.
                                provinceCode = provinceStep5.Current.Value;
                                provinceFound = true;
                            }
                        }
                    }
                }
            }

            // province receives the value that gets written; valueFound, like provinceFound, cuts
            // every nested loop short once a node is reached.
            string province = "";
            bool valueFound = false;
            // With no non-empty code on the first path, the value comes from a six-step fallback
            // path; otherwise the first path is walked again.
            if (provinceCode.Length == 0)
            {
                // Fallback path from bf: 16, 17, 18, 79, 25, then 31; the first 31-named child
                // reached in document order supplies the value.
                fallbackStep1.Create(bf, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                while (!valueFound && fallbackStep1.MoveNext())
                {
                    fallbackStep2.Create(fallbackStep1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                    while (!valueFound && fallbackStep2.MoveNext())
                    {
                        fallbackStep3.Create(fallbackStep2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
                        while (!valueFound && fallbackStep3.MoveNext())
                        {
                            fallbackStep4.Create(fallbackStep3.Current, runtime.GetAtomizedName(79), runtime.GetAtomizedName(1));
                            while (!valueFound && fallbackStep4.MoveNext())
                            {
                                fallbackStep5.Create(fallbackStep4.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                                while (!valueFound && fallbackStep5.MoveNext())
                                {
                                    fallbackStep6.Create(fallbackStep5.Current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
                                    // Same first-child rule as above: a 25-named element without a
                                    // 31-named child is skipped, and if no element on the path has
                                    // one, province stays empty.
                                    if (fallbackStep6.MoveNext())
                                    {
                                        province = fallbackStep6.Current.Value;
                                        valueFound = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // This walk repeats the first search step for step with the same stop rule, so the
                // value it finds is the same non-empty provinceCode already obtained.
                provinceAgainStep1.Create(bf, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                while (!valueFound && provinceAgainStep1.MoveNext())
                {
                    provinceAgainStep2.Create(provinceAgainStep1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                    while (!valueFound && provinceAgainStep2.MoveNext())
                    {
                        provinceAgainStep3.Create(provinceAgainStep2.Current, runtime.GetAtomizedName(77), runtime.GetAtomizedName(1));
                        while (!valueFound && provinceAgainStep3.MoveNext())
                        {
                            provinceAgainStep4.Create(provinceAgainStep3.Current, runtime.GetAtomizedName(73), runtime.GetAtomizedName(1));
                            while (!valueFound && provinceAgainStep4.MoveNext())
                            {
                                provinceAgainStep5.Create(provinceAgainStep4.Current, runtime.GetAtomizedName(132), runtime.GetAtomizedName(1));
                                if (provinceAgainStep5.MoveNext())
                                {
                                    province = provinceAgainStep5.Current.Value;
                                    valueFound = true;
                                }
                            }
                        }
                    }
                }
            }
            // Written even when empty, so when neither path matches, provAssistito's content is an
            // empty string.
            output.WriteStringUnchecked(province);
        }
        // Finish element construction
        output.WriteEndElement();
        // generaPromemoria is given content in every case, unlike the elements around it.
        output.WriteStartElementLocalName("generaPromemoria");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // SI only when flagRicElettronica is exactly E and generaPromemoria is not exactly false:
        // E with true gives SI, E with false gives NO, and any other flag gives NO whatever the
        // second value. Comparisons are ordinal and case-sensitive, so e or False count as other
        // values.
        output.WriteStringUnchecked(!string.Equals(flagRicElettronica.Value, "E") || string.Equals(generaPromemoria.Value, "false") ? "NO" : "SI");
        // Finish element construction
        output.WriteEndElement();
        // contatorePAI gets content only when a flag on the path below reads true; otherwise it is
        // written with namespace declarations and nothing else.
        output.WriteStartElementLocalName("contatorePAI");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");

        // Scans every node at 11, 12, 38, 39 under bf and stops at the first whose string value is
        // exactly true; a true anywhere on the path is enough.
        bool paiSelected = false;
        paiFlagStep1.Create(bf, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
        while (!paiSelected && paiFlagStep1.MoveNext())
        {
            paiFlagStep2.Create(paiFlagStep1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
            while (!paiSelected && paiFlagStep2.MoveNext())
            {
                paiFlagStep3.Create(paiFlagStep2.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
                while (!paiSelected && paiFlagStep3.MoveNext())
                {
                    paiFlagStep4.Create(paiFlagStep3.Current, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
                    while (!paiSelected && paiFlagStep4.MoveNext())
                    {
                        // Exact ordinal match; values such as True, 1, or true with surrounding
                        // spaces leave the flag unset.
                        if (string.Equals(paiFlagStep4.Current.Value, "true"))
                            paiSelected = true;
                    }
                }
            }
        }

        if (paiSelected)
        {
            output.StartElementContentUnchecked();
            string paiCounter = "";
            bool paiFound = false;
            // The counter search is independent of where the true flag was found: it takes the
            // first 38-named element, in document order, that has a 40-named child, which need not
            // be the one whose flag matched.
            paiValueStep1.Create(bf, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!paiFound && paiValueStep1.MoveNext())
            {
                paiValueStep2.Create(paiValueStep1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                while (!paiFound && paiValueStep2.MoveNext())
                {
                    paiValueStep3.Create(paiValueStep2.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
                    while (!paiFound && paiValueStep3.MoveNext())
                    {
                        paiValueStep4.Create(paiValueStep3.Current, runtime.GetAtomizedName(40), runtime.GetAtomizedName(1));
                        // Only the first 40-named child of each 38-named element is read, and even
                        // an empty value ends the search.
                        if (paiValueStep4.MoveNext())
                        {
                            paiCounter = paiValueStep4.Current.Value;
                            paiFound = true;
                        }
                    }
                }
            }
            // Written even if no counter node exists, which gives empty content.
            output.WriteStringUnchecked(paiCounter);
        }

        // Finish element construction
        output.WriteEndElement();
        // nrProtocollo mirrors contatorePAI and differs only in the final child it reads.
        output.WriteStartElementLocalName("nrProtocollo");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");

        // Same flag test as for contatorePAI, on the same 11, 12, 38, 39 path with the same value,
        // so contatorePAI and nrProtocollo are either both filled or both left empty.
        bool protocolSelected = false;
        protocolFlagStep1.Create(bf, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
        while (!protocolSelected && protocolFlagStep1.MoveNext())
        {
            protocolFlagStep2.Create(protocolFlagStep1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
            while (!protocolSelected && protocolFlagStep2.MoveNext())
            {
                protocolFlagStep3.Create(protocolFlagStep2.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
                while (!protocolSelected && protocolFlagStep3.MoveNext())
                {
                    protocolFlagStep4.Create(protocolFlagStep3.Current, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
                    while (!protocolSelected && protocolFlagStep4.MoveNext())
                    {
                        if (string.Equals(protocolFlagStep4.Current.Value, "true"))
                            protocolSelected = true;
                    }
                }
            }
        }

        if (protocolSelected)
        {
            output.StartElementContentUnchecked();
            string protocolNumber = "";
            bool protocolFound = false;
            protocolValueStep1.Create(bf, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!protocolFound && protocolValueStep1.MoveNext())
            {
                protocolValueStep2.Create(protocolValueStep1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                while (!protocolFound && protocolValueStep2.MoveNext())
                {
                    protocolValueStep3.Create(protocolValueStep2.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
                    while (!protocolFound && protocolValueStep3.MoveNext())
                    {
                        // The protocol number comes from the first 41-named child of the first
                        // 38-named element that has one, again regardless of which element carried
                        // the true flag.
                        protocolValueStep4.Create(protocolValueStep3.Current, runtime.GetAtomizedName(41), runtime.GetAtomizedName(1));
                        if (protocolValueStep4.MoveNext())
                        {
                            protocolNumber = protocolValueStep4.Current.Value;
                            protocolFound = true;
                        }
                    }
                }
            }
            // An empty string is written when no 41-named node is found.
            output.WriteStringUnchecked(protocolNumber);
        }

        // Finish element construction
        output.WriteEndElement();
        // Call template "bd"
        bd(runtime, bf, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione);
    }

    /// <summary>
    /// Writes testata1, whose text is the concatenation of one PT= entry for each selected node
    /// found under bf; it runs after bc has closed nrProtocollo, so testata1 lands as the next
    /// sibling.
    /// </summary>
    private static void bd(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator bf, System.Xml.XPath.XPathNavigator codiceEsenzione, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, System.Xml.XPath.XPathNavigator urgenza_codice, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator generaPromemoria, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator id_prescrizione)
    {
        // Two iterators walk the 42/43 path; the other four are recreated for each 43-named node
        // to test its flag and pick its text.
        System.Xml.Xsl.Runtime.ElementContentIterator headerStep1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), headerStep2 = default(System.Xml.Xsl.Runtime.ElementContentIterator), selectionFlag = default(System.Xml.Xsl.Runtime.ElementContentIterator), primaryText = default(System.Xml.Xsl.Runtime.ElementContentIterator), primaryTextAgain = default(System.Xml.Xsl.Runtime.ElementContentIterator), secondaryText = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // testata1 carries the same eight namespace declarations as the elements bc writes.
        output.WriteStartElementLocalName("testata1");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        // Using Namespace node
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // Content is started before the redirection below, so the text collected afterwards
        // becomes the content of testata1.
        output.StartElementContentUnchecked();
        {
            // Keeps the testata1 writer, because StartRtfConstruction replaces output with a
            // writer for a temporary fragment while the final text must still reach the element.
            System.Xml.Xsl.Runtime.XmlQueryOutput elementOutput = output;
            // From here every write on output goes into the temporary fragment, until
            // EndRtfConstruction hands the previous writer back through the same out parameter.
            runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl", out output);
            headerStep1.Create(bf, runtime.GetAtomizedName(42), runtime.GetAtomizedName(1));

            // Every 42-named child of bf and every 43-named child of those is visited; unlike bc's
            // searches, these loops never stop early, so every selected node contributes.
            while (headerStep1.MoveNext())
            {
                headerStep2.Create(headerStep1.Current, runtime.GetAtomizedName(43), runtime.GetAtomizedName(1));

                while (headerStep2.MoveNext())
                {
                    // A node counts as selected when any of its 133-named children has the exact
                    // value true; the scan stops at the first such child.
                    bool selected = false;
                    selectionFlag.Create(headerStep2.Current, runtime.GetAtomizedName(133), runtime.GetAtomizedName(1));
                    while (!selected && selectionFlag.MoveNext())
                    {
                        if (string.Equals(selectionFlag.Current.Value, "true"))
                            selected = true;
                    }
                    // Unselected nodes add nothing to the fragment.
                    if (!selected)
                        continue;

                    primaryText.Create(headerStep2.Current, runtime.GetAtomizedName(134), runtime.GetAtomizedName(1));
                    string text;
                    // Text choice: the first 134-named child if its value is non-empty, otherwise
                    // the first 135-named child, otherwise empty. For example, a 134 value of X
                    // gives X, and an empty or missing 134 with a 135 value of Y gives Y.
                    if ((!primaryText.MoveNext() ? "" : primaryText.Current.Value).Length > 0)
                    {
                        // A fresh iterator reads the first 134-named child again; its value is the
                        // non-empty one just tested.
                        primaryTextAgain.Create(headerStep2.Current, runtime.GetAtomizedName(134), runtime.GetAtomizedName(1));
                        text = !primaryTextAgain.MoveNext() ? "" : primaryTextAgain.Current.Value;
                    }
                    else
                    {
                        secondaryText.Create(headerStep2.Current, runtime.GetAtomizedName(135), runtime.GetAtomizedName(1));
                        text = !secondaryText.MoveNext() ? "" : secondaryText.Current.Value;
                    }
                    // The chosen text is wrapped in a text-only fragment whose Value is the same
                    // string, which is tested and written below.
                    System.Xml.XPath.XPathNavigator textNavigator = runtime.TextRtfConstruction(text, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl");
                    // Empty texts are dropped entirely, so a bare PT=; never appears.
                    if (textNavigator.Value.Length > 0)
                    {
                        // Each entry is PT= plus the text plus a semicolon, appended with no
                        // separator: selected nodes with texts A1 and B2 give PT=A1;PT=B2;.
                        output.WriteStringUnchecked(string.Concat("PT=", textNavigator.Value, ";"));
                    }
                }
            }

            // Closes the fragment, restores output, and writes the fragment's whole string value
            // through the saved writer, so testata1 gets a single text; with no selected entries
            // that text is empty.
            elementOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
        }
        // Finish element construction
        output.WriteEndElement();
    }

    /// <summary>
    /// Recursive walk of bf's subtree: elements matching two specific qualified names are handed to
    /// c or b and are not descended into here, root and other elements are descended child by
    /// child, and text-like nodes are copied as strings.
    /// </summary>
    private static void be(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator bf)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.ContentIterator children = default(System.Xml.Xsl.Runtime.ContentIterator);

        // Element names are compared by atomized index pairs: local name 136 or 137, both in the
        // namespace at index 1.
        if (bf.NodeType == System.Xml.XPath.XPathNodeType.Element && runtime.IsQNameEqual(bf, 136, 1))
        {
            // The matching element is passed to c whole, and be does not visit its children
            // itself.
            c(runtime, bf);
        }
        else if (bf.NodeType == System.Xml.XPath.XPathNodeType.Element && runtime.IsQNameEqual(bf, 137, 1))
        {
            // Same hand-off for the 137-named element, which goes to b instead.
            b(runtime, bf);
        }
        else
        {
            // Bit test on XPathNodeType: 508 sets bits 2 to 8, so the result is zero for Root (0)
            // and Element (1). For example, Element gives 1<<1 = 2, and 2 & 508 = 0, so its
            // children are walked.
            if (((1 << ((int)bf.NodeType)) & 508) == 0)
            {
                // Children include text, comments and processing instructions, each dispatched by
                // the recursive call; attributes and namespace nodes are not among them.
                children.Create(bf);
                while (children.MoveNext())
                {
                    be(runtime, children.Current);
                }
            }
            else
            {
                // 395 sets bits 0, 1, 3, 7 and 8, so among the remaining types the result is zero
                // for Attribute (2), Text (4), SignificantWhitespace (5) and Whitespace (6). Text
                // gives 1<<4 = 16 and 16 & 395 = 0, so its value is written, while Comment gives
                // 256 & 395 = 256 and is dropped, as are namespaces and processing instructions.
                if (((1 << ((int)bf.NodeType)) & 395) == 0)
                {
                    output.WriteString(bf.Value);
                }
            }
        }
    }

    /// <summary>
    /// Returns a fragment holding one my:reps element with six rep children, each pairing an
    /// accented vowel (old) with the plain vowel plus an apostrophe (new); it is built on the first
    /// call for a given runtime and read from global slot 0 afterwards.
    /// </summary>
    private static System.Xml.XPath.XPathNavigator myReps(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime)
    {
        // Slot 0 acts as a lazy cache: once SetGlobalValue below has run, later calls skip
        // construction and return the same navigator.
        if (!runtime.IsGlobalComputed(0))
        {
            System.Xml.Xsl.Runtime.XmlQueryOutput output;
            // Writes go to a local output for a temporary fragment rather than to runtime.Output,
            // so calling this adds no nodes to the main result.
            runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl", out output);
            // Besides its own my prefix, only msxsl and tool are declared on reps; the rep, old
            // and new children are written without a prefix.
            output.WriteStartElement("my", "reps", "my:my");
            // Using Namespace node
            output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            // Using Namespace node
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
            // The six rep entries run in the order à, è, é, ì, ò, ù, each holding one old and one
            // new child.
            output.WriteStartElementLocalName("rep");
            output.StartElementContentUnchecked();
            // Construct element
            output.WriteStartElementUnchecked("old");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("à");
            // Finish element construction
            output.WriteEndElementUnchecked("old");
            // Construct element
            output.WriteStartElementUnchecked("new");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("a'");
            // Finish element construction
            output.WriteEndElementUnchecked("new");
            // Finish element construction
            output.WriteEndElement();
            output.WriteStartElementLocalName("rep");
            output.StartElementContentUnchecked();
            // Construct element
            output.WriteStartElementUnchecked("old");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("è");
            // Finish element construction
            output.WriteEndElementUnchecked("old");
            // Construct element
            output.WriteStartElementUnchecked("new");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("e'");
            // Finish element construction
            output.WriteEndElementUnchecked("new");
            // Finish element construction
            output.WriteEndElement();
            // Acute é gets its own rep with the same new value e' as grave è, giving two entries
            // that share one replacement.
            output.WriteStartElementLocalName("rep");
            output.StartElementContentUnchecked();
            // Construct element
            output.WriteStartElementUnchecked("old");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("é");
            // Finish element construction
            output.WriteEndElementUnchecked("old");
            // Construct element
            output.WriteStartElementUnchecked("new");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("e'");
            // Finish element construction
            output.WriteEndElementUnchecked("new");
            // Finish element construction
            output.WriteEndElement();
            output.WriteStartElementLocalName("rep");
            output.StartElementContentUnchecked();
            // Construct element
            output.WriteStartElementUnchecked("old");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("ì");
            // Finish element construction
            output.WriteEndElementUnchecked("old");
            // Construct element
            output.WriteStartElementUnchecked("new");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("i'");
            // Finish element construction
            output.WriteEndElementUnchecked("new");
            // Finish element construction
            output.WriteEndElement();
            output.WriteStartElementLocalName("rep");
            output.StartElementContentUnchecked();
            // Construct element
            output.WriteStartElementUnchecked("old");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("ò");
            // Finish element construction
            output.WriteEndElementUnchecked("old");
            // Construct element
            output.WriteStartElementUnchecked("new");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("o'");
            // Finish element construction
            output.WriteEndElementUnchecked("new");
            // Finish element construction
            output.WriteEndElement();
            // Last entry; the next WriteEndElement closes reps itself, after the closing of this
            // rep.
            output.WriteStartElementLocalName("rep");
            output.StartElementContentUnchecked();
            // Construct element
            output.WriteStartElementUnchecked("old");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("ù");
            // Finish element construction
            output.WriteEndElementUnchecked("old");
            // Construct element
            output.WriteStartElementUnchecked("new");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("u'");
            // Finish element construction
            output.WriteEndElementUnchecked("new");
            // Finish element construction
            output.WriteEndElement();
            // Finish element construction
            output.WriteEndElement();
            // Stores the finished fragment's root navigator in slot 0 and marks it computed for
            // later calls.
            runtime.SetGlobalValue(0, runtime.EndRtfConstruction(out output));
        }

        // Global slots hold object, so the cached navigator is cast back on every call.
        return (System.Xml.XPath.XPathNavigator)runtime.GetGlobalValue(0);
    }
}
#pragma warning restore 1591
