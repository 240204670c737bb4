public static partial class NormeVio {
    
    /// <summary>
    /// Forwards every argument unchanged to ai, keeping the parameter order, so the whole
    /// administrative and sensitive output starts here. Every navigator that the later methods read
    /// through .Value must be non-null, or a NullReferenceException is thrown partway through
    /// writing.
    /// </summary>
    private static void ah(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator codiceEsenzione, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, System.Xml.XPath.XPathNavigator urgenza_codice, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator generaPromemoria, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator id_prescrizione) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // The argument order must match ai's signature exactly. Nearly all parameters are
        // XPathNavigator, and the only two strings are numero_tessera and
        // codice_identificativo_istituzione, so swapping two neighbours here would still compile
        // but would send the wrong values.
        ai(runtime, current, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione);
    }
    
    /// <summary>
    /// Writes the datiAmministrativiPrescrizione element and lets ay add more content inside it,
    /// then calls aj to write datiSensibiliPrescrizione as the next sibling. Each child element is
    /// filled in one of four ways: copied from a parameter, fixed or left empty, chosen by a
    /// condition, or computed by walking the child elements of current.
    /// </summary>
    private static void ai(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator codiceEsenzione, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, System.Xml.XPath.XPathNavigator urgenza_codice, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator generaPromemoria, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator id_prescrizione) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // The checked start-element call is used here, and the namespace declarations that follow
        // are attached to this element, so their prefixes are in scope for everything written
        // inside it, including the output of ay.
        output.WriteStartElementLocalName("datiAmministrativiPrescrizione");
        output.WriteNamespaceDeclaration("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclaration("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclaration("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclaration("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclaration("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclaration("tool", "http://www.xslt-tools.example/xslt-tools");
        output.WriteNamespaceDeclaration("my", "my:my");
        // The content of dataEmissione is not written here; the nodes found below are collected
        // and handed to f while the element is still open.
        output.WriteStartElementLocalName("dataEmissione");
        System.Xml.Xsl.Runtime.XmlQueryRuntime dateRuntime = runtime;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence dateNodes = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        // The sequence starts as default and CreateOrReuse produces an empty sequence, which is
        // then filled in document order by the nested loops.
        dateNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(dateNodes);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence dateTarget = dateNodes;
        System.Xml.Xsl.Runtime.ElementContentIterator dateSections = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Iterates the child elements of current that match the atomized local name and namespace
        // at table indices 5 and 1. The same table lookups are used throughout, so changing an
        // index changes which elements are matched.
        dateSections.Create(current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (dateSections.MoveNext()) {
            System.Xml.Xsl.Runtime.ElementContentIterator dateItems = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            // For each matched section, this picks its children that match the name at index 92.
            // Every match in every section is added, so the sequence can hold several nodes, or
            // none if no section has such a child.
            dateItems.Create(dateSections.Current, runtime.GetAtomizedName(92), runtime.GetAtomizedName(1));
            while (dateItems.MoveNext()) {
                // AddClone stores a copy of the navigator position, so the iterator can move on
                // without changing the node that was saved.
                dateTarget.AddClone(dateItems.Current);
                dateTarget = dateNodes;
            }
        }
        // Runs while dataEmissione is open, so whatever f writes becomes the content of that
        // element. An empty sequence is passed when nothing matched.
        f(dateRuntime, dateNodes);
        output.WriteEndElement();
        // The unchecked writer calls must keep this order: start element,
        // StartElementContentUnchecked, then the text, then the end-element call with the same
        // name.
        output.WriteStartElementUnchecked("tipologiaPrescrizione");
        output.StartElementContentUnchecked();
        // Copies the parameter's string value verbatim, without trimming or checking it.
        output.WriteStringUnchecked(tipo_di_prescrizione.Value);
        output.WriteEndElementUnchecked("tipologiaPrescrizione");
        // Uses the checked start so the element can be closed whether or not content was written.
        // When the condition below fails, the output is an empty tipoRicetta element.
        output.WriteStartElementLocalName("tipoRicetta");
        // string.Equals is an exact ordinal comparison, so only the two characters "09" select the
        // SISS value. For example, "9" or " 09" leaves tipoRicetta empty.
        if (string.Equals(tipo_modulo.Value, "09")) {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(tipologia_della_ricetta_siss.Value);
        }
        output.WriteEndElement();
        output.WriteStartElementUnchecked("tipoModulo");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(tipo_modulo.Value);
        output.WriteEndElementUnchecked("tipoModulo");
        output.WriteStartElementUnchecked("tipoVisita");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(tipo_visita.Value);
        output.WriteEndElementUnchecked("tipoVisita");
        output.WriteStartElementUnchecked("flagSuggerita");
        output.StartElementContentUnchecked();
        System.Xml.Xsl.Runtime.XmlQueryOutput suggeritaOutput = output;
        // Existence test: the result is "S" if any flag node under any item of any section has the
        // exact value "true", and "N" otherwise, including when no such nodes exist.
        bool suggerita = false;
        System.Xml.Xsl.Runtime.ElementContentIterator suggeritaSections = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        suggeritaSections.Create(current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
        // The !suggerita guard on both outer loops stops the whole search after the first match.
        // The break on its own only leaves the innermost loop.
        while (!suggerita && suggeritaSections.MoveNext()) {
            System.Xml.Xsl.Runtime.ElementContentIterator suggeritaItems = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            suggeritaItems.Create(suggeritaSections.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
            while (!suggerita && suggeritaItems.MoveNext()) {
                System.Xml.Xsl.Runtime.ElementContentIterator suggeritaFlags = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                // Path walked: current → children at name 11 → children at name 12 → children at
                // name 93. Only the last step differs from the sibling flag searches below.
                suggeritaFlags.Create(suggeritaItems.Current, runtime.GetAtomizedName(93), runtime.GetAtomizedName(1));
                while (suggeritaFlags.MoveNext()) {
                    // The comparison is case-sensitive and does not trim whitespace, so "True",
                    // "1" or " true" all count as not set.
                    if (string.Equals(suggeritaFlags.Current.Value, "true")) {
                        suggerita = true;
                        break;
                    }
                }
            }
        }
        suggeritaOutput.WriteStringUnchecked(suggerita ? "S" : "N");
        output.WriteEndElementUnchecked("flagSuggerita");
        output.WriteStartElementUnchecked("flagOspedaliera");
        output.StartElementContentUnchecked();
        System.Xml.Xsl.Runtime.XmlQueryOutput ospedalieraOutput = output;
        // Same existence test as flagSuggerita, run over the flag nodes at name index 94, with an
        // "S"/"N" result.
        bool ospedaliera = false;
        System.Xml.Xsl.Runtime.ElementContentIterator ospedalieraSections = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        ospedalieraSections.Create(current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
        while (!ospedaliera && ospedalieraSections.MoveNext()) {
            System.Xml.Xsl.Runtime.ElementContentIterator ospedalieraItems = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            ospedalieraItems.Create(ospedalieraSections.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
            while (!ospedaliera && ospedalieraItems.MoveNext()) {
                System.Xml.Xsl.Runtime.ElementContentIterator ospedalieraFlags = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                ospedalieraFlags.Create(ospedalieraItems.Current, runtime.GetAtomizedName(94), runtime.GetAtomizedName(1));
                while (ospedalieraFlags.MoveNext()) {
                    if (string.Equals(ospedalieraFlags.Current.Value, "true")) {
                        ospedaliera = true;
                        break;
                    }
                }
            }
        }
        ospedalieraOutput.WriteStringUnchecked(ospedaliera ? "S" : "N");
        output.WriteEndElementUnchecked("flagOspedaliera");
        output.WriteStartElementUnchecked("flagRicEl");
        output.StartElementContentUnchecked();
        // Copied as given; unlike flagSuggerita and flagOspedaliera, this flag is not computed
        // from the input tree.
        output.WriteStringUnchecked(flagRicElettronica.Value);
        output.WriteEndElementUnchecked("flagRicEl");
        output.WriteStartElementUnchecked("flagUrgenza");
        output.StartElementContentUnchecked();
        System.Xml.Xsl.Runtime.XmlQueryOutput urgenzaOutput = output;
        // Same existence test, but one level deeper: sections (11) → items (12) → groups (38) →
        // flags (95). A match in any group of any item sets the flag.
        bool urgente = false;
        System.Xml.Xsl.Runtime.ElementContentIterator urgenzaSections = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        urgenzaSections.Create(current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
        while (!urgente && urgenzaSections.MoveNext()) {
            System.Xml.Xsl.Runtime.ElementContentIterator urgenzaItems = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            urgenzaItems.Create(urgenzaSections.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
            while (!urgente && urgenzaItems.MoveNext()) {
                System.Xml.Xsl.Runtime.ElementContentIterator urgenzaGroups = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                urgenzaGroups.Create(urgenzaItems.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
                while (!urgente && urgenzaGroups.MoveNext()) {
                    System.Xml.Xsl.Runtime.ElementContentIterator urgenzaFlags = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                    urgenzaFlags.Create(urgenzaGroups.Current, runtime.GetAtomizedName(95), runtime.GetAtomizedName(1));
                    while (urgenzaFlags.MoveNext()) {
                        if (string.Equals(urgenzaFlags.Current.Value, "true")) {
                            urgente = true;
                            break;
                        }
                    }
                }
            }
        }
        // Unlike the neighbouring flags, the false case writes an empty string, so flagUrgenza
        // comes out empty rather than containing "N".
        urgenzaOutput.WriteStringUnchecked(urgente ? "S" : "");
        output.WriteEndElementUnchecked("flagUrgenza");
        output.WriteStartElementUnchecked("classePriorita");
        output.StartElementContentUnchecked();
        // classePriorita is taken straight from urgenza_codice, independently of whether
        // flagUrgenza came out as "S".
        output.WriteStringUnchecked(urgenza_codice.Value);
        output.WriteEndElementUnchecked("classePriorita");
        // flagRipetibile and ricettaInterna are always written as empty elements.
        output.WriteStartElementUnchecked("flagRipetibile");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("flagRipetibile");
        output.WriteStartElementUnchecked("ricettaInterna");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("ricettaInterna");
        // ay is called before the closing WriteEndElement, so anything it writes is nested inside
        // datiAmministrativiPrescrizione. Its argument order is the reverse of ai's, starting with
        // id_prescrizione, and it must match that method's signature.
        ay(runtime, current, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
        // Closes datiAmministrativiPrescrizione, so the element written by aj next appears as its
        // sibling and not inside it.
        output.WriteEndElement();
        // The arguments are passed in reversed order, which matches aj's signature as declared
        // below.
        aj(runtime, current, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
    }
    
    /// <summary>
    /// Writes the datiSensibiliPrescrizione element, repeating the namespace declarations on it.
    /// Its children are filled in by string tests on the diagnostic text, by rewriting exemption
    /// codes, and by existence searches over current. ak is then called inside the element before
    /// it is closed. The parameters arrive in the reversed order and are passed to ak in ai's
    /// original order.
    /// </summary>
    private static void aj(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator id_prescrizione, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator generaPromemoria, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, System.Xml.XPath.XPathNavigator data_nascita_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator codiceEsenzione) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("datiSensibiliPrescrizione");
        output.WriteNamespaceDeclaration("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclaration("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclaration("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclaration("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclaration("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclaration("tool", "http://www.xslt-tools.example/xslt-tools");
        output.WriteNamespaceDeclaration("my", "my:my");
        output.WriteStartElementLocalName("testoQuesitoDiagnostico");
        // XPath substring is 1-based, so this takes the first two characters and checks whether
        // they occur anywhere in "1.2.3.4.". For example, "2.Dolore" gives "2.", which is found,
        // so the element stays empty; "Dolore" gives "Do", which is not found. An empty or
        // one-character value such as "" or "3" also counts as found.
        if (System.Xml.Xsl.Runtime.XsltFunctions.Contains("1.2.3.4.", System.Xml.Xsl.Runtime.XsltFunctions.Substring(quesito_diagnostico.Value, 1, 2))) {
        }
        else {
            output.StartElementContentUnchecked();
            // Writes at most the first 256 characters, for example a 300-character quesito is cut
            // to 256. The text is written unchanged, including any leading "[...]" part that
            // criterioErogabilita also extracts.
            output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Substring(quesito_diagnostico.Value, 1, 256));
        }
        output.WriteEndElement();
        // codQuesitoDiagnostico is always empty.
        output.WriteStartElementUnchecked("codQuesitoDiagnostico");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("codQuesitoDiagnostico");
        output.WriteStartElementUnchecked("criterioErogabilita");
        output.StartElementContentUnchecked();
        // Only when the first character is "[", this takes the text before the first "]" and then
        // the text after the first "[" in that part. For example, "[AB]testo" gives "[AB" and then
        // "AB". If there is no "]", substring-before returns an empty string, so "[AB testo" gives
        // "". A value not starting with "[" also gives "".
        output.WriteStringUnchecked(!string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.Substring(quesito_diagnostico.Value, 1, 1), "[") ? "" : System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(quesito_diagnostico.Value, "]"), "["));
        output.WriteEndElementUnchecked("criterioErogabilita");
        output.WriteStartElementUnchecked("flagEsenzionePatologia");
        output.StartElementContentUnchecked();
        // The exact codes E30 and E40 force "N". Every other code, including an empty one, passes
        // flagEsenzionePatologia through unchanged.
        output.WriteStringUnchecked(!string.Equals(codiceEsenzione.Value, "E30") && !string.Equals(codiceEsenzione.Value, "E40") ? flagEsenzionePatologia.Value : "N");
        output.WriteEndElementUnchecked("flagEsenzionePatologia");
        output.WriteStartElementUnchecked("codiceEsenzione");
        output.StartElementContentUnchecked();
        // Only the exact value "VT432" is rewritten to "VT43.2"; all other codes are copied as
        // they are.
        output.WriteStringUnchecked(!string.Equals(codiceEsenzione.Value, "VT432") ? codiceEsenzione.Value : "VT43.2");
        output.WriteEndElementUnchecked("codiceEsenzione");
        output.WriteStartElementUnchecked("flagAssenzaEsenzione");
        output.StartElementContentUnchecked();
        System.Xml.Xsl.Runtime.XmlQueryOutput assenzaOutput = output;
        // Same existence test as the administrative flags, over the flag nodes at name index 96,
        // written as "S" or "N".
        bool assenzaEsenzione = false;
        System.Xml.Xsl.Runtime.ElementContentIterator assenzaSections = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        assenzaSections.Create(current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
        while (!assenzaEsenzione && assenzaSections.MoveNext()) {
            System.Xml.Xsl.Runtime.ElementContentIterator assenzaItems = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            assenzaItems.Create(assenzaSections.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
            while (!assenzaEsenzione && assenzaItems.MoveNext()) {
                System.Xml.Xsl.Runtime.ElementContentIterator assenzaFlags = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                assenzaFlags.Create(assenzaItems.Current, runtime.GetAtomizedName(96), runtime.GetAtomizedName(1));
                while (assenzaFlags.MoveNext()) {
                    if (string.Equals(assenzaFlags.Current.Value, "true")) {
                        assenzaEsenzione = true;
                        break;
                    }
                }
            }
        }
        assenzaOutput.WriteStringUnchecked(assenzaEsenzione ? "S" : "N");
        output.WriteEndElementUnchecked("flagAssenzaEsenzione");
        output.WriteStartElementLocalName("progrAutocertReddito");
        // Contains below is a substring test on this pipe-joined list, not a check against a list
        // of separate codes. "RE16" and "RE1" both match, but so does a fragment such as "E1" or
        // the empty string.
        string codiciReddito = "RE1|RE2|RE3|RE4|REI|REP|RE7|RE16|RE17";
        // Stays empty if no code node is found. An empty string counts as contained in any string,
        // so in that case the progressivo check still runs.
        string codiceReddito = "";
        bool codiceRedditoTrovato = false;
        System.Xml.Xsl.Runtime.ElementContentIterator redditoSections = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        redditoSections.Create(current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
        while (!codiceRedditoTrovato && redditoSections.MoveNext()) {
            System.Xml.Xsl.Runtime.ElementContentIterator redditoItems = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            redditoItems.Create(redditoSections.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
            while (!codiceRedditoTrovato && redditoItems.MoveNext()) {
                System.Xml.Xsl.Runtime.ElementContentIterator redditoGroups = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                // Walks sections (11) → items (12) → groups (66), and in each group looks only at
                // the first child at name index 97. The first such child found anywhere ends the
                // search; groups without one are skipped.
                redditoGroups.Create(redditoItems.Current, runtime.GetAtomizedName(66), runtime.GetAtomizedName(1));
                while (redditoGroups.MoveNext()) {
                    System.Xml.Xsl.Runtime.ElementContentIterator redditoCodes = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                    redditoCodes.Create(redditoGroups.Current, runtime.GetAtomizedName(97), runtime.GetAtomizedName(1));
                    if (redditoCodes.MoveNext()) {
                        codiceReddito = redditoCodes.Current.Value;
                        codiceRedditoTrovato = true;
                        // The break leaves the group loop, and the codiceRedditoTrovato guards
                        // stop the two outer loops.
                        break;
                    }
                }
            }
        }
        if (System.Xml.Xsl.Runtime.XsltFunctions.Contains(codiciReddito, codiceReddito)) {
            string progressivo = FirstAutocertValue(runtime, current);
            // The value is written only if it has more than four characters. If nothing is found,
            // FirstAutocertValue returns "", so the element stays empty.
            if (progressivo.Length > 4) {
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput progressivoOutput = output;
                string progressivoCompleto = FirstAutocertValue(runtime, current);
                // Writes at most the first six characters. For example, "1234567" becomes
                // "123456", "12345" is written whole, and "1234" was already rejected above.
                progressivoOutput.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Substring(progressivoCompleto, 1d, 6d));
            }
        }
        // Closes progrAutocertReddito in every case, so it appears empty whenever the code check
        // or the length check fails.
        output.WriteEndElement();
        output.WriteStartElementLocalName("flagEsenzioneReddito");
        // Existence test over the flag nodes at name index 98. Unlike the other flags, the false
        // case writes no text at all, so flagEsenzioneReddito is either "S" or empty.
        bool esenzioneReddito = false;
        System.Xml.Xsl.Runtime.ElementContentIterator esenzioneSections = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        esenzioneSections.Create(current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
        while (!esenzioneReddito && esenzioneSections.MoveNext()) {
            System.Xml.Xsl.Runtime.ElementContentIterator esenzioneItems = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            esenzioneItems.Create(esenzioneSections.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
            while (!esenzioneReddito && esenzioneItems.MoveNext()) {
                System.Xml.Xsl.Runtime.ElementContentIterator esenzioneFlags = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                esenzioneFlags.Create(esenzioneItems.Current, runtime.GetAtomizedName(98), runtime.GetAtomizedName(1));
                while (esenzioneFlags.MoveNext()) {
                    if (string.Equals(esenzioneFlags.Current.Value, "true")) {
                        esenzioneReddito = true;
                        break;
                    }
                }
            }
        }
        if (esenzioneReddito) {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("S");
        }
        output.WriteEndElement();
        output.WriteStartElementUnchecked("flagRiservata");
        output.StartElementContentUnchecked();
        // flagRiservata copies oscurata verbatim; flagStampaIniziali is always empty.
        output.WriteStringUnchecked(oscurata.Value);
        output.WriteEndElementUnchecked("flagRiservata");
        output.WriteStartElementUnchecked("flagStampaIniziali");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("flagStampaIniziali");
        // ak is called while datiSensibiliPrescrizione is still open, so its output is nested
        // inside it. The arguments go back to ai's original order, which is what ak's signature
        // expects.
        ak(runtime, current, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione);
        output.WriteEndElement();
    }
    
    /// <summary>
    /// Returns the string value of the first child at name index 71 found while walking sections
    /// (11) → items (12) of current in document order. Items without such a child are skipped, and
    /// "" is returned when none exists, so callers can always test .Length.
    /// </summary>
    private static string FirstAutocertValue(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        System.Xml.Xsl.Runtime.ElementContentIterator sections = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        sections.Create(current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
        while (sections.MoveNext()) {
            System.Xml.Xsl.Runtime.ElementContentIterator items = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            items.Create(sections.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
            while (items.MoveNext()) {
                System.Xml.Xsl.Runtime.ElementContentIterator values = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                values.Create(items.Current, runtime.GetAtomizedName(71), runtime.GetAtomizedName(1));
                // Only the first matching child of an item is looked at, and the method returns at
                // the first item that has one.
                if (values.MoveNext()) {
                    return values.Current.Value;
                }
            }
        }
        return "";
    }
    
    /// <summary>
    /// Takes the arguments in ai's original order and forwards all of them to al, whose signature
    /// expects the reversed order starting with id_prescrizione.
    /// </summary>
    private static void ak(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator codiceEsenzione, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, System.Xml.XPath.XPathNavigator urgenza_codice, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator generaPromemoria, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator id_prescrizione) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Like the other hand-offs, this relies on matching positions among parameters that are
        // nearly all of the same type. A reordering mistake would compile and only show up as
        // wrong output.
        al(runtime, current, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
    }
}
