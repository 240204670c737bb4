public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019 {
    /// <summary>
    /// Passes every argument to aa unchanged and in the same order, and adds no logic of its own.
    /// Of the nine navigators, aa reads only runtime and context; the other seven are passed on to
    /// ab.
    /// </summary>
    private static void z(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime,
        System.Xml.XPath.XPathNavigator context,
        System.Xml.XPath.XPathNavigator nota_prescizione,
        System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile,
        System.Xml.XPath.XPathNavigator quesito_diagnostico,
        System.Xml.XPath.XPathNavigator quesito,
        System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss,
        System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw,
        System.Xml.XPath.XPathNavigator id_prescrizione
        ) {
        // z returns only after aa, and everything aa calls, has finished writing its output.
        aa(runtime,
            context,
            nota_prescizione,
            codice_motivo_per_non_sostituibile,
            quesito_diagnostico,
            quesito,
            tipologia_della_ricetta_siss,
            tipologia_della_ricetta_mw,
            id_prescrizione
            );
    }
    /// <summary>
    /// Writes seven text-only elements in a fixed order: three read from one branch below context
    /// and four from another branch. It then hands off to ab. Each value comes from a walk down six
    /// levels of named child elements below context, and the first full match wins. A path that is
    /// missing produces an empty element, not a missing element.
    /// </summary>
    private static void aa(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime,
        System.Xml.XPath.XPathNavigator context,
        System.Xml.XPath.XPathNavigator nota_prescizione,
        System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile,
        System.Xml.XPath.XPathNavigator quesito_diagnostico,
        System.Xml.XPath.XPathNavigator quesito,
        System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss,
        System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw,
        System.Xml.XPath.XPathNavigator id_prescrizione
        ) {
        // Each output element has its own set of six iterators, and level N walks the children of
        // the node that level N-1 is on. These value-type iterators are left at default here and
        // can only be used after Create has been called on them.
        System.Xml.Xsl.Runtime.ElementContentIterator comuneDomicilioLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator comuneDomicilioLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator comuneDomicilioLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator comuneDomicilioLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator comuneDomicilioLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator comuneDomicilioLevel6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Uses the same six-level layout as the comune iterators but separate instances. Each
        // lookup therefore starts fresh from context, and no traversal state carries over from one
        // element to the next.
        System.Xml.Xsl.Runtime.ElementContentIterator capDomicilioLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator capDomicilioLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator capDomicilioLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator capDomicilioLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator capDomicilioLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator capDomicilioLevel6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator provinciaDomicilioLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator provinciaDomicilioLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator provinciaDomicilioLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator provinciaDomicilioLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator provinciaDomicilioLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator provinciaDomicilioLevel6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // The doctor lookups start from a different first child name than the domicile lookups,
        // but they share the fourth and fifth steps with them.
        System.Xml.Xsl.Runtime.ElementContentIterator indirizzoMedicoLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator indirizzoMedicoLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator indirizzoMedicoLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator indirizzoMedicoLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator indirizzoMedicoLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator indirizzoMedicoLevel6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator civicoMedicoLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator civicoMedicoLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator civicoMedicoLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator civicoMedicoLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator civicoMedicoLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator civicoMedicoLevel6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator comuneMedicoLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator comuneMedicoLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator comuneMedicoLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator comuneMedicoLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator comuneMedicoLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator comuneMedicoLevel6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator capMedicoLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator capMedicoLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator capMedicoLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator capMedicoLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator capMedicoLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator capMedicoLevel6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Every write below goes to the runtime's shared output. The order of elements here is
        // therefore their order in the result, and ab continues writing after CAPMedico.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // All seven elements follow the same sequence: start tag by local name, eight namespace
        // declarations, StartElementContentUnchecked, the looked-up text, then the end tag.
        output.WriteStartElementLocalName("idComuneDomicilioCittadino");
        // Namespace declarations must come after the start tag and before
        // StartElementContentUnchecked. Once content has started, the start tag is closed and no
        // more declarations can be added. The same eight prefixes are repeated on every element.
        output.WriteNamespaceDeclarationUnchecked("m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", @"http://www.tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // Closes the start tag, so from here on only text is written into this element.
        output.StartElementContentUnchecked();
        // null means "not found yet" and is the guard every loop below checks. An empty string
        // read from the source still counts as found and ends the search.
        string comuneDomicilio = null;
        // Level 1 iterates the children of context whose local name is at atomized index 16, in
        // the namespace at index 1. Every step of every path below uses that same namespace index.
        comuneDomicilioLevel1.Create(context, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        // Each loop tests the null guard before MoveNext, so once a value is set all six levels
        // stop without advancing. For example, suppose context has two matching level-1 children
        // and only the second has the full path. The first is walked completely, nothing is found,
        // and the value comes from the second.
        while (comuneDomicilio == null && comuneDomicilioLevel1.MoveNext()) {
            comuneDomicilioLevel2.Create(comuneDomicilioLevel1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
            while (comuneDomicilio == null && comuneDomicilioLevel2.MoveNext()) {
                comuneDomicilioLevel3.Create(comuneDomicilioLevel2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
                while (comuneDomicilio == null && comuneDomicilioLevel3.MoveNext()) {
                    comuneDomicilioLevel4.Create(comuneDomicilioLevel3.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                    while (comuneDomicilio == null && comuneDomicilioLevel4.MoveNext()) {
                        comuneDomicilioLevel5.Create(comuneDomicilioLevel4.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                        while (comuneDomicilio == null && comuneDomicilioLevel5.MoveNext()) {
                            // The last step is a single MoveNext, not a loop, so only the first
                            // matching child under each level-5 node is read. If that child is
                            // absent, the search moves on to the next level-5 node.
                            comuneDomicilioLevel6.Create(comuneDomicilioLevel5.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
                            if (comuneDomicilioLevel6.MoveNext()) {
                                // XPathNavigator.Value is the concatenated text of the node and
                                // all its descendants. Any nested markup inside the matched
                                // element is flattened into one string.
                                comuneDomicilio = comuneDomicilioLevel6.Current.Value;
                            }
                        }
                    }
                }
            }
        }
        // When nothing matches the full path, the element is still emitted but left empty. The
        // output therefore always contains all seven elements.
        if (comuneDomicilio == null) {
            comuneDomicilio = "";
        }
        // The domicile values are written exactly as found, with no whitespace normalization,
        // unlike the four doctor values below.
        output.WriteStringUnchecked(comuneDomicilio);
        // Ends idComuneDomicilioCittadino, and the next element opens as its sibling at the same
        // output depth.
        output.WriteEndElement();
        output.WriteStartElementLocalName("CAPDomicilioCittadino");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", @"http://www.tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        string capDomicilio = null;
        // The first five steps match the comune lookup; only the final step differs, using index
        // 30 instead of 29.
        capDomicilioLevel1.Create(context, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        while (capDomicilio == null && capDomicilioLevel1.MoveNext()) {
            capDomicilioLevel2.Create(capDomicilioLevel1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
            while (capDomicilio == null && capDomicilioLevel2.MoveNext()) {
                capDomicilioLevel3.Create(capDomicilioLevel2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
                while (capDomicilio == null && capDomicilioLevel3.MoveNext()) {
                    capDomicilioLevel4.Create(capDomicilioLevel3.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                    while (capDomicilio == null && capDomicilioLevel4.MoveNext()) {
                        capDomicilioLevel5.Create(capDomicilioLevel4.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                        while (capDomicilio == null && capDomicilioLevel5.MoveNext()) {
                            // Index 30 is also the final step of the CAPMedico lookup, where it
                            // sits under the doctor path.
                            capDomicilioLevel6.Create(capDomicilioLevel5.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                            if (capDomicilioLevel6.MoveNext()) {
                                capDomicilio = capDomicilioLevel6.Current.Value;
                            }
                        }
                    }
                }
            }
        }
        // A missing CAP produces an empty CAPDomicilioCittadino element, not an absent one.
        if (capDomicilio == null) {
            capDomicilio = "";
        }
        // Written verbatim, so any leading or trailing spaces in the source are kept in the
        // output.
        output.WriteStringUnchecked(capDomicilio);
        output.WriteEndElement();
        // Third and last domicile element, with the same declaration block as the two before it.
        output.WriteStartElementLocalName("provinciaDomicilioCittadino");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", @"http://www.tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        string provinciaDomicilio = null;
        // This walk repeats the whole traversal from context instead of reusing the level-5 node
        // found earlier, so the three domicile values can come from different level-5 nodes. For
        // example, if the first level-5 node has the comune child but no provincia child, comune
        // is read from the first node and provincia from the second.
        provinciaDomicilioLevel1.Create(context, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        while (provinciaDomicilio == null && provinciaDomicilioLevel1.MoveNext()) {
            provinciaDomicilioLevel2.Create(provinciaDomicilioLevel1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
            while (provinciaDomicilio == null && provinciaDomicilioLevel2.MoveNext()) {
                provinciaDomicilioLevel3.Create(provinciaDomicilioLevel2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
                while (provinciaDomicilio == null && provinciaDomicilioLevel3.MoveNext()) {
                    provinciaDomicilioLevel4.Create(provinciaDomicilioLevel3.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                    while (provinciaDomicilio == null && provinciaDomicilioLevel4.MoveNext()) {
                        provinciaDomicilioLevel5.Create(provinciaDomicilioLevel4.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                        while (provinciaDomicilio == null && provinciaDomicilioLevel5.MoveNext()) {
                            // The final step uses index 31, which appears only in this lookup.
                            provinciaDomicilioLevel6.Create(provinciaDomicilioLevel5.Current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
                            if (provinciaDomicilioLevel6.MoveNext()) {
                                provinciaDomicilio = provinciaDomicilioLevel6.Current.Value;
                            }
                        }
                    }
                }
            }
        }
        // Falls back to an empty string, as the other elements do, so provinciaDomicilioCittadino
        // is always written.
        if (provinciaDomicilio == null) {
            provinciaDomicilio = "";
        }
        // Written verbatim, like the other two domicile values.
        output.WriteStringUnchecked(provinciaDomicilio);
        output.WriteEndElement();
        // First of the four doctor elements; all of them walk the path that starts from index 5 at
        // level 1.
        output.WriteStartElementLocalName("indirizzoMedico");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", @"http://www.tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        string indirizzoMedico = null;
        // Level 1 starts at index 5 and the next levels use 32 and 33. Levels 4 and 5 reuse
        // indices 24 and 25 from the domicile path.
        indirizzoMedicoLevel1.Create(context, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (indirizzoMedico == null && indirizzoMedicoLevel1.MoveNext()) {
            indirizzoMedicoLevel2.Create(indirizzoMedicoLevel1.Current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
            while (indirizzoMedico == null && indirizzoMedicoLevel2.MoveNext()) {
                indirizzoMedicoLevel3.Create(indirizzoMedicoLevel2.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
                while (indirizzoMedico == null && indirizzoMedicoLevel3.MoveNext()) {
                    indirizzoMedicoLevel4.Create(indirizzoMedicoLevel3.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                    while (indirizzoMedico == null && indirizzoMedicoLevel4.MoveNext()) {
                        indirizzoMedicoLevel5.Create(indirizzoMedicoLevel4.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                        while (indirizzoMedico == null && indirizzoMedicoLevel5.MoveNext()) {
                            // Index 26 is the final step and is used only for indirizzoMedico.
                            indirizzoMedicoLevel6.Create(indirizzoMedicoLevel5.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                            if (indirizzoMedicoLevel6.MoveNext()) {
                                indirizzoMedico = indirizzoMedicoLevel6.Current.Value;
                            }
                        }
                    }
                }
            }
        }
        // A missing value leaves the element empty, and normalizing an empty string still gives an
        // empty string.
        if (indirizzoMedico == null) {
            indirizzoMedico = "";
        }
        // NormalizeSpace trims leading and trailing whitespace and collapses each internal run of
        // whitespace into one space. For example, "  12   B " becomes "12 B".
        output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(indirizzoMedico));
        output.WriteEndElement();
        // civicoMedico walks the same doctor path as indirizzoMedico; only the final step changes.
        output.WriteStartElementLocalName("civicoMedico");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", @"http://www.tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        string civicoMedico = null;
        // A fresh traversal from context, independent of what the indirizzoMedico lookup found.
        civicoMedicoLevel1.Create(context, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (civicoMedico == null && civicoMedicoLevel1.MoveNext()) {
            civicoMedicoLevel2.Create(civicoMedicoLevel1.Current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
            while (civicoMedico == null && civicoMedicoLevel2.MoveNext()) {
                civicoMedicoLevel3.Create(civicoMedicoLevel2.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
                while (civicoMedico == null && civicoMedicoLevel3.MoveNext()) {
                    civicoMedicoLevel4.Create(civicoMedicoLevel3.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                    while (civicoMedico == null && civicoMedicoLevel4.MoveNext()) {
                        civicoMedicoLevel5.Create(civicoMedicoLevel4.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                        while (civicoMedico == null && civicoMedicoLevel5.MoveNext()) {
                            // The final step uses index 27, which appears only in this lookup.
                            civicoMedicoLevel6.Create(civicoMedicoLevel5.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
                            if (civicoMedicoLevel6.MoveNext()) {
                                civicoMedico = civicoMedicoLevel6.Current.Value;
                            }
                        }
                    }
                }
            }
        }
        if (civicoMedico == null) {
            civicoMedico = "";
        }
        // Whitespace-normalized like the other doctor values, so a value made only of spaces is
        // written as an empty element.
        output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(civicoMedico));
        output.WriteEndElement();
        // idComuneMedico uses the same final step name as idComuneDomicilioCittadino but under the
        // doctor path. The same child name is therefore read from a different parent.
        output.WriteStartElementLocalName("idComuneMedico");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", @"http://www.tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        string comuneMedico = null;
        // Restarts from context at index 5, so its level-5 node may differ from the ones the two
        // doctor lookups above settled on.
        comuneMedicoLevel1.Create(context, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (comuneMedico == null && comuneMedicoLevel1.MoveNext()) {
            comuneMedicoLevel2.Create(comuneMedicoLevel1.Current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
            while (comuneMedico == null && comuneMedicoLevel2.MoveNext()) {
                comuneMedicoLevel3.Create(comuneMedicoLevel2.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
                while (comuneMedico == null && comuneMedicoLevel3.MoveNext()) {
                    comuneMedicoLevel4.Create(comuneMedicoLevel3.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                    while (comuneMedico == null && comuneMedicoLevel4.MoveNext()) {
                        comuneMedicoLevel5.Create(comuneMedicoLevel4.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                        while (comuneMedico == null && comuneMedicoLevel5.MoveNext()) {
                            // The final step is index 29, identical to the
                            // idComuneDomicilioCittadino lookup.
                            comuneMedicoLevel6.Create(comuneMedicoLevel5.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
                            if (comuneMedicoLevel6.MoveNext()) {
                                comuneMedico = comuneMedicoLevel6.Current.Value;
                            }
                        }
                    }
                }
            }
        }
        if (comuneMedico == null) {
            comuneMedico = "";
        }
        // This value is whitespace-normalized, unlike idComuneDomicilioCittadino, even though both
        // are read by the same final step name.
        output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(comuneMedico));
        output.WriteEndElement();
        // The last element written by aa before control passes to ab.
        output.WriteStartElementLocalName("CAPMedico");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", @"http://www.tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        string capMedico = null;
        // Fourth and last walk of the doctor path from context, with the same first five steps as
        // the three lookups above.
        capMedicoLevel1.Create(context, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (capMedico == null && capMedicoLevel1.MoveNext()) {
            capMedicoLevel2.Create(capMedicoLevel1.Current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
            while (capMedico == null && capMedicoLevel2.MoveNext()) {
                capMedicoLevel3.Create(capMedicoLevel2.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
                while (capMedico == null && capMedicoLevel3.MoveNext()) {
                    capMedicoLevel4.Create(capMedicoLevel3.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                    while (capMedico == null && capMedicoLevel4.MoveNext()) {
                        capMedicoLevel5.Create(capMedicoLevel4.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                        while (capMedico == null && capMedicoLevel5.MoveNext()) {
                            // The final step is index 30, shared with the CAPDomicilioCittadino
                            // lookup.
                            capMedicoLevel6.Create(capMedicoLevel5.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                            if (capMedicoLevel6.MoveNext()) {
                                capMedico = capMedicoLevel6.Current.Value;
                            }
                        }
                    }
                }
            }
        }
        if (capMedico == null) {
            capMedico = "";
        }
        // Normalized here, so a CAP with surrounding spaces in the source is written trimmed in
        // CAPMedico. The same spacing would be kept as-is in CAPDomicilioCittadino.
        output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(capMedico));
        output.WriteEndElement();
        // Passes the seven navigators to ab in the reverse of the order aa received them:
        // id_prescrizione first and nota_prescizione last. Any change to ab's parameter list must
        // keep this order matched. ab writes to the same output, directly after CAPMedico.
        ab(runtime,
            context,
            id_prescrizione,
            tipologia_della_ricetta_mw,
            tipologia_della_ricetta_siss,
            quesito,
            quesito_diagnostico,
            codice_motivo_per_non_sostituibile,
            nota_prescizione
            );
    }
}
