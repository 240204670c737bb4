/*
 * Converts input XML into a sequence of Prescrizione elements by walking two groups of nodes under
 * the current node: bs handles one group and then hands the same node to bt for a second group.
 * For each entry it reads an identifier attribute and uses it to find matching coding entries
 * anywhere in the document, reached from the document root. From those entries it derives a
 * product code and a description. It writes CodProdPrest according to the tipo_impegnativa and
 * codRegione parameters, then a fixed run of child elements, and finally passes the row, the
 * derived code and the identifier to further writers (bz or bu). Every write goes through the
 * shared runtime.Output stream, so each element must be closed in the order it was opened.
 */
#pragma warning disable 1591

    
    
    public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX {
        
        /// <summary>
        /// Writes one Prescrizione element per header node and then calls bt on the same current
        /// node, so bt's elements follow those of this method in the output. The large parameter
        /// list is only passed through to bz and bt; this method itself reads only tipo_impegnativa
        /// and codRegione. The two call sites take the shared parameters in different orders, so
        /// any new parameter must be inserted at the matching position in each call.
        /// </summary>
        private static void bs(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator nota_cuf_2, System.Xml.XPath.XPathNavigator nota_cuf_1, System.Xml.XPath.XPathNavigator marca_urg, System.Xml.XPath.XPathNavigator diagnosiConRao, System.Xml.XPath.XPathNavigator farmaci_stampa_icd9, System.Xml.XPath.XPathNavigator farmaci_lista_antibiotici, System.Xml.XPath.XPathNavigator farmaci_lista_56, System.Xml.XPath.XPathNavigator opzione_icd9, System.Xml.XPath.XPathNavigator codEsenzione, System.Xml.XPath.XPathNavigator referring_doctor_contratto, System.Xml.XPath.XPathNavigator codRegione, System.Xml.XPath.XPathNavigator io_id_paziente, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator codice_pacc, System.Xml.XPath.XPathNavigator testata_2, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator tipo_indirizzo, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator marca_r, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator urgenza, System.Xml.XPath.XPathNavigator marca_sra_s, System.Xml.XPath.XPathNavigator marca_sra_r, System.Xml.XPath.XPathNavigator marca_sra, System.Xml.XPath.XPathNavigator marca_urg_b, System.Xml.XPath.XPathNavigator marca_urg_d, System.Xml.XPath.XPathNavigator marca_urg_p, System.Xml.XPath.XPathNavigator marca_urg_u) {
            // The iterators and navigators are allocated once and re-targeted inside the loops
            // with Create or SyncToNavigator, so no new objects are made for each header or
            // lookup.
            System.Xml.Xsl.Runtime.ElementContentIterator groupIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.Xsl.Runtime.ElementContentIterator headerIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.XPath.XPathNavigator headerNavigator = null;
            System.Xml.Xsl.Runtime.ElementContentIterator codingListIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.XPath.XPathNavigator codingRoot = null;
            System.Xml.Xsl.Runtime.ElementContentIterator codingIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.Xsl.Runtime.ElementContentIterator mnemonicIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.XPath.XPathNavigator mnemonicNavigator = null;
            System.Xml.Xsl.Runtime.ElementContentIterator codedTextIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.XPath.XPathNavigator productRoot = null;
            System.Xml.Xsl.Runtime.ElementContentIterator productListIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.Xsl.Runtime.ElementContentIterator productCodingIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.Xsl.Runtime.ElementContentIterator productMnemonicIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.XPath.XPathNavigator productMnemonicNavigator = null;
            System.Xml.Xsl.Runtime.ElementContentIterator codeGroupIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.Xsl.Runtime.ElementContentIterator codeValueIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence codeSequence = null;
            System.Xml.Xsl.Runtime.XmlQueryItemSequence separatorSequence = null;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence descriptionSequence = null;
            System.Xml.XPath.XPathNavigator descriptionRoot = null;
            System.Xml.Xsl.Runtime.ElementContentIterator descriptionListIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.Xsl.Runtime.ElementContentIterator descriptionCodingIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.Xsl.Runtime.ElementContentIterator descriptionMnemonicIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.XPath.XPathNavigator descriptionMnemonicNavigator = null;
            System.Xml.Xsl.Runtime.ElementContentIterator descriptionIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            // Set by StartRtfConstruction and EndRtfConstruction while the description text is
            // being built; it is not read directly in this method.
            System.Xml.Xsl.Runtime.XmlQueryOutput rtfOutput;
            // Iterates the child elements of current whose local name and namespace come from
            // runtime name-table indices 118 and 1; the nested loop below then visits the children
            // of each of those at index 119.
            groupIterator.Create(current, runtime.GetAtomizedName(118), runtime.GetAtomizedName(1));
            while (groupIterator.MoveNext()) {
                headerIterator.Create(groupIterator.Current, runtime.GetAtomizedName(119), runtime.GetAtomizedName(1));
                while (headerIterator.MoveNext()) {
                    // Opens the Prescrizione element that the remaining writes for this header
                    // fill in. WriteEndElement further down closes it after bz returns.
                    runtime.Output.WriteStartElementLocalName("Prescrizione");
                    // The namespace declaration has to be written straight after the start tag,
                    // before any child element or text.
                    runtime.Output.WriteNamespaceDeclaration("tool", "http://www.prescription-tools.example/xslt-tools");
                    // A reusable navigator is positioned on the header because MoveToAttribute
                    // moves the navigator; moving headerIterator.Current itself would disturb the
                    // iteration.
                    headerNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(headerNavigator, headerIterator.Current);
                    // prescriptionId holds the header's identifier attribute, or "" when the
                    // attribute is missing. With "" the lookups below still run, but they can only
                    // match entries whose attribute is also empty.
                    System.Xml.XPath.XPathNavigator prescriptionId = runtime.TextRtfConstruction(headerNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) ? headerNavigator.Value : "", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");
                    string codedText = "";
                    bool codedTextFound = false;
                    // The search moves to the document root, so matching coding entries are found
                    // anywhere in the document, not just under this header.
                    codingRoot = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(codingRoot, headerIterator.Current);
                    codingRoot.MoveToRoot();
                    codingListIterator.Create(codingRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                    // Walks three levels of children below the root (name indices 5, 81 and 82).
                    // The outer two loops stop once codedTextFound is true.
                    while (!codedTextFound && codingListIterator.MoveNext()) {
                        codingIterator.Create(codingListIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                        while (!codedTextFound && codingIterator.MoveNext()) {
                            mnemonicIterator.Create(codingIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                            while (mnemonicIterator.MoveNext()) {
                                mnemonicNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(mnemonicNavigator, mnemonicIterator.Current);
                                // An entry matches when its identifier attribute (same name index
                                // as the header's) equals prescriptionId exactly, as an ordinal
                                // string comparison.
                                if (mnemonicNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(mnemonicNavigator.Value, prescriptionId.Value)) {
                                    codedTextIterator.Create(mnemonicIterator.Current, runtime.GetAtomizedName(115), runtime.GetAtomizedName(1));
                                    // Only the first child at index 115 of the first matching
                                    // entry is used. A match with no such child is skipped, and
                                    // the search goes on.
                                    if (codedTextIterator.MoveNext()) {
                                        codedText = codedTextIterator.Current.Value;
                                        codedTextFound = true;
                                        // The break leaves the innermost loop, and the
                                        // codedTextFound checks end the two outer loops, so later
                                        // matches are ignored.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // productCode wraps the found text, or "" when nothing matched, as a
                    // navigator. The prefix tests below and bz both read it through its Value.
                    System.Xml.XPath.XPathNavigator productCode = runtime.TextRtfConstruction(codedText, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");
                    // CodProdPrest is written only when tipo_impegnativa is "A" or "V"; for any
                    // other value the element is left out entirely.
                    if (string.Equals(tipo_impegnativa.Value, "A")) {
                        runtime.Output.WriteStartElementLocalName("CodProdPrest");
                        runtime.Output.StartElementContentUnchecked();
                        // In the "A" case this method does not use productCode. It runs a second
                        // root-level search for a child at index 120 holding a child at index 121
                        // under the matching entry, and writes that value.
                        string codeValue = "";
                        bool codeValueFound = false;
                        productRoot = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(productRoot, headerIterator.Current);
                        productRoot.MoveToRoot();
                        productListIterator.Create(productRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                        // The found flag is checked at all three loop levels. Inside a matching
                        // entry, groups without the index-121 child are passed over until one has
                        // it.
                        while (!codeValueFound && productListIterator.MoveNext()) {
                            productCodingIterator.Create(productListIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                            while (!codeValueFound && productCodingIterator.MoveNext()) {
                                productMnemonicIterator.Create(productCodingIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                                while (!codeValueFound && productMnemonicIterator.MoveNext()) {
                                    productMnemonicNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(productMnemonicNavigator, productMnemonicIterator.Current);
                                    if (productMnemonicNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(productMnemonicNavigator.Value, prescriptionId.Value)) {
                                        codeGroupIterator.Create(productMnemonicIterator.Current, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
                                        while (codeGroupIterator.MoveNext()) {
                                            codeValueIterator.Create(codeGroupIterator.Current, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
                                            if (codeValueIterator.MoveNext()) {
                                                codeValue = codeValueIterator.Current.Value;
                                                codeValueFound = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // When no entry matched, codeValue stays "" and an empty CodProdPrest
                        // element is written.
                        runtime.Output.WriteStringUnchecked(codeValue);
                        runtime.Output.WriteEndElement();
                    }
                    else {
                        // For "V" the content depends on productCode. A value that is empty, or
                        // that starts with "MW" or "DRG", leaves CodProdPrest empty. For example,
                        // "DRG12" produces an empty element, while "87.44.1" passes the test.
                        if (string.Equals(tipo_impegnativa.Value, "V")) {
                            runtime.Output.WriteStartElementLocalName("CodProdPrest");
                            // Only a codRegione value of exactly "160" takes the branch that calls
                            // f; every other value, empty included, writes productCode as plain
                            // text.
                            if (string.Equals(codRegione.Value, "160")) {
                                if (productCode.Value.Length > 0 && !System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(productCode.Value, "MW") && !System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(productCode.Value, "DRG")) {
                                    // f receives productCode as a one-node sequence, "." as a
                                    // string atom and "" as the last argument. The sequences are
                                    // rebuilt with CreateOrReuse on each pass so the same objects
                                    // serve every header.
                                    f(runtime, codeSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(codeSequence, productCode), separatorSequence = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(separatorSequence, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(".", 1, runtime)), "");
                                }
                            }
                            else {
                                // The test is the same as in the region branch, so both paths
                                // leave CodProdPrest empty for the same productCode values.
                                if (productCode.Value.Length > 0 && !System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(productCode.Value, "MW") && !System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(productCode.Value, "DRG")) {
                                    runtime.Output.StartElementContentUnchecked();
                                    runtime.Output.WriteStringUnchecked(productCode.Value);
                                }
                            }
                            // CodProdPrest is closed on every "V" path, with or without content.
                            runtime.Output.WriteEndElement();
                        }
                    }
                    // DescrProdPrest is always written, even when no description is found.
                    runtime.Output.WriteStartElementLocalName("DescrProdPrest");
                    runtime.Output.StartElementContentUnchecked();
                    // The current writer is captured before StartRtfConstruction because that call
                    // makes runtime.Output build a temporary fragment. The captured writer is
                    // needed afterwards to put the fragment's text inside DescrProdPrest.
                    System.Xml.Xsl.Runtime.XmlQueryOutput descriptionOutput = runtime.Output;
                    runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out rtfOutput);
                    // The sequence is emptied with CreateOrReuse so that descriptions from the
                    // previous header do not carry over.
                    descriptionSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(descriptionSequence);
                    descriptionRoot = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(descriptionRoot, headerIterator.Current);
                    descriptionRoot.MoveToRoot();
                    // Unlike the lookups above, this search never stops early. The index-65
                    // children of every entry matching prescriptionId are collected in document
                    // order.
                    descriptionListIterator.Create(descriptionRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                    while (descriptionListIterator.MoveNext()) {
                        descriptionCodingIterator.Create(descriptionListIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                        while (descriptionCodingIterator.MoveNext()) {
                            descriptionMnemonicIterator.Create(descriptionCodingIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                            while (descriptionMnemonicIterator.MoveNext()) {
                                descriptionMnemonicNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(descriptionMnemonicNavigator, descriptionMnemonicIterator.Current);
                                if (descriptionMnemonicNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(descriptionMnemonicNavigator.Value, prescriptionId.Value)) {
                                    descriptionIterator.Create(descriptionMnemonicIterator.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
                                    while (descriptionIterator.MoveNext()) {
                                        // AddClone stores a copy of the navigator because the
                                        // iterator moves on.
                                        descriptionSequence.AddClone(descriptionIterator.Current);
                                    }
                                }
                            }
                        }
                    }
                    // j receives the collected description nodes while the temporary fragment is
                    // open; the fragment's content is whatever is written during this call.
                    j(runtime, descriptionSequence);
                    // EndRtfConstruction closes the fragment, and its string value is written
                    // through the saved writer as the text of DescrProdPrest. With nothing
                    // collected the element can end up empty.
                    descriptionOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out rtfOutput).Value);
                    runtime.Output.WriteEndElement();
                    // For these headers the quantity is always the literal "1"; bt instead reads
                    // it from each row.
                    runtime.Output.WriteStartElementUnchecked("Quantita");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteStringUnchecked("1");
                    runtime.Output.WriteEndElementUnchecked("Quantita");
                    // From here to Prescrizione2, each element is written as an open and close
                    // pair with no content, giving empty elements in this fixed order.
                    runtime.Output.WriteStartElementUnchecked("CodGruppoEquival");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("CodGruppoEquival");
                    runtime.Output.WriteStartElementUnchecked("DescrGruppoEquival");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("DescrGruppoEquival");
                    runtime.Output.WriteStartElementUnchecked("Catalog");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("Catalog");
                    runtime.Output.WriteStartElementUnchecked("DescrizioneSpecialistica");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("DescrizioneSpecialistica");
                    runtime.Output.WriteStartElementUnchecked("TestoLibero");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("TestoLibero");
                    runtime.Output.WriteStartElementUnchecked("DescrTestoLiberoNote");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("DescrTestoLiberoNote");
                    runtime.Output.WriteStartElementUnchecked("NonSost");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("NonSost");
                    runtime.Output.WriteStartElementUnchecked("MotivazNote");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("MotivazNote");
                    runtime.Output.WriteStartElementUnchecked("CodMotivazione");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("CodMotivazione");
                    runtime.Output.WriteStartElementUnchecked("NotaProd");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("NotaProd");
                    runtime.Output.WriteStartElementUnchecked("Prescrizione1");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("Prescrizione1");
                    runtime.Output.WriteStartElementUnchecked("Prescrizione2");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("Prescrizione2");
                    // bz is passed the header node, productCode and prescriptionId, followed by
                    // all pass-through parameters in reverse order from this method's own
                    // signature, and writes before the Prescrizione element is closed.
                    bz(runtime, headerIterator.Current, productCode, prescriptionId, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, urgenza, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao, marca_urg, nota_cuf_1, nota_cuf_2);
                    // Closes the Prescrizione element opened for this header.
                    runtime.Output.WriteEndElement();
                }
            }
            // Runs after all headers have been processed, with the same current node, so this
            // group is always followed by the other group's elements.
            bt(runtime, current, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, urgenza, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao, marca_urg, nota_cuf_1, nota_cuf_2);
        }
        
        /// <summary>
        /// Does the same work as bs for a second group of nodes (name indices 122, then 123 for
        /// rows). It differs in three ways: "A" and "V" share the productCode logic, the quantity
        /// comes from each row, and the row is handed to bu after DescrTestoLiberoNote instead of
        /// to bz. It takes the shared parameters in reverse order from bs.
        /// </summary>
        private static void bt(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator marca_urg_u, System.Xml.XPath.XPathNavigator marca_urg_p, System.Xml.XPath.XPathNavigator marca_urg_d, System.Xml.XPath.XPathNavigator marca_urg_b, System.Xml.XPath.XPathNavigator marca_sra, System.Xml.XPath.XPathNavigator marca_sra_r, System.Xml.XPath.XPathNavigator marca_sra_s, System.Xml.XPath.XPathNavigator urgenza, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator marca_r, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator tipo_indirizzo, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator testata_2, System.Xml.XPath.XPathNavigator codice_pacc, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator io_id_paziente, System.Xml.XPath.XPathNavigator codRegione, System.Xml.XPath.XPathNavigator referring_doctor_contratto, System.Xml.XPath.XPathNavigator codEsenzione, System.Xml.XPath.XPathNavigator opzione_icd9, System.Xml.XPath.XPathNavigator farmaci_lista_56, System.Xml.XPath.XPathNavigator farmaci_lista_antibiotici, System.Xml.XPath.XPathNavigator farmaci_stampa_icd9, System.Xml.XPath.XPathNavigator diagnosiConRao, System.Xml.XPath.XPathNavigator marca_urg, System.Xml.XPath.XPathNavigator nota_cuf_1, System.Xml.XPath.XPathNavigator nota_cuf_2) {
            System.Xml.Xsl.Runtime.ElementContentIterator groupIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.Xsl.Runtime.ElementContentIterator rowIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.XPath.XPathNavigator rowNavigator = null;
            System.Xml.Xsl.Runtime.ElementContentIterator codingListIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.XPath.XPathNavigator codingRoot = null;
            System.Xml.Xsl.Runtime.ElementContentIterator codingIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.Xsl.Runtime.ElementContentIterator mnemonicIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.XPath.XPathNavigator mnemonicNavigator = null;
            System.Xml.Xsl.Runtime.ElementContentIterator codedTextIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            // The "A" and "V" branches each have their own reusable sequence pair. Both are
            // refilled with CreateOrReuse before every call to f.
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence codeSequenceA = null;
            System.Xml.Xsl.Runtime.XmlQueryItemSequence separatorSequenceA = null;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence codeSequenceV = null;
            System.Xml.Xsl.Runtime.XmlQueryItemSequence separatorSequenceV = null;
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence descriptionSequence = null;
            System.Xml.Xsl.Runtime.ElementContentIterator descriptionListIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.XPath.XPathNavigator descriptionRoot = null;
            System.Xml.Xsl.Runtime.ElementContentIterator descriptionCodingIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.Xsl.Runtime.ElementContentIterator descriptionMnemonicIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.XPath.XPathNavigator descriptionMnemonicNavigator = null;
            System.Xml.Xsl.Runtime.ElementContentIterator descriptionIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.Xsl.Runtime.ElementContentIterator quantityIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
            System.Xml.Xsl.Runtime.XmlQueryOutput rtfOutput;
            // If current has no children at index 122, or those children have no rows, this method
            // writes nothing.
            groupIterator.Create(current, runtime.GetAtomizedName(122), runtime.GetAtomizedName(1));
            while (groupIterator.MoveNext()) {
                rowIterator.Create(groupIterator.Current, runtime.GetAtomizedName(123), runtime.GetAtomizedName(1));
                while (rowIterator.MoveNext()) {
                    // Each row gets its own Prescrizione element, with the namespace declaration
                    // written before any content.
                    runtime.Output.WriteStartElementLocalName("Prescrizione");
                    runtime.Output.WriteNamespaceDeclaration("tool", "http://www.prescription-tools.example/xslt-tools");
                    rowNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(rowNavigator, rowIterator.Current);
                    // As in bs, the row's identifier attribute, or "" when it is missing, is the
                    // key for every lookup that follows.
                    System.Xml.XPath.XPathNavigator prescriptionId = runtime.TextRtfConstruction(rowNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) ? rowNavigator.Value : "", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");
                    string codedText = "";
                    bool codedTextFound = false;
                    codingRoot = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(codingRoot, rowIterator.Current);
                    codingRoot.MoveToRoot();
                    codingListIterator.Create(codingRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                    // A first-match search from the document root, like the one in bs. codedText
                    // stays "" when no matching entry has a child at index 115.
                    while (!codedTextFound && codingListIterator.MoveNext()) {
                        codingIterator.Create(codingListIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                        while (!codedTextFound && codingIterator.MoveNext()) {
                            mnemonicIterator.Create(codingIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                            while (mnemonicIterator.MoveNext()) {
                                mnemonicNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(mnemonicNavigator, mnemonicIterator.Current);
                                if (mnemonicNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(mnemonicNavigator.Value, prescriptionId.Value)) {
                                    codedTextIterator.Create(mnemonicIterator.Current, runtime.GetAtomizedName(115), runtime.GetAtomizedName(1));
                                    if (codedTextIterator.MoveNext()) {
                                        codedText = codedTextIterator.Current.Value;
                                        codedTextFound = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    System.Xml.XPath.XPathNavigator productCode = runtime.TextRtfConstruction(codedText, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");
                    // For rows, "A" and "V" build CodProdPrest the same way from productCode,
                    // unlike bs, where "A" reads a separate child value.
                    if (string.Equals(tipo_impegnativa.Value, "A")) {
                        runtime.Output.WriteStartElementLocalName("CodProdPrest");
                        // For region "160", a productCode that is non-empty and does not start
                        // with "MW" or "DRG" is passed to f with "." and "". Otherwise the element
                        // is closed with no content.
                        if (string.Equals(codRegione.Value, "160")) {
                            if (productCode.Value.Length > 0 && !System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(productCode.Value, "MW") && !System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(productCode.Value, "DRG")) {
                                f(runtime, codeSequenceA = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(codeSequenceA, productCode), separatorSequenceA = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(separatorSequenceA, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(".", 1, runtime)), "");
                            }
                        }
                        else {
                            // For other regions, a productCode that passes the same test is
                            // written directly as the element text.
                            if (productCode.Value.Length > 0 && !System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(productCode.Value, "MW") && !System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(productCode.Value, "DRG")) {
                                runtime.Output.StartElementContentUnchecked();
                                runtime.Output.WriteStringUnchecked(productCode.Value);
                            }
                        }
                        runtime.Output.WriteEndElement();
                    }
                    else {
                        // Any tipo_impegnativa other than "A" or "V" leaves CodProdPrest out for
                        // the row.
                        if (string.Equals(tipo_impegnativa.Value, "V")) {
                            runtime.Output.WriteStartElementLocalName("CodProdPrest");
                            if (string.Equals(codRegione.Value, "160")) {
                                if (productCode.Value.Length > 0 && !System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(productCode.Value, "MW") && !System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(productCode.Value, "DRG")) {
                                    f(runtime, codeSequenceV = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(codeSequenceV, productCode), separatorSequenceV = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(separatorSequenceV, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(".", 1, runtime)), "");
                                }
                            }
                            else {
                                if (productCode.Value.Length > 0 && !System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(productCode.Value, "MW") && !System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(productCode.Value, "DRG")) {
                                    runtime.Output.StartElementContentUnchecked();
                                    runtime.Output.WriteStringUnchecked(productCode.Value);
                                }
                            }
                            runtime.Output.WriteEndElement();
                        }
                    }
                    // DescrProdPrest is built the same way as in bs: the writer is saved, a
                    // temporary fragment is started, and every matching description is collected.
                    runtime.Output.WriteStartElementLocalName("DescrProdPrest");
                    runtime.Output.StartElementContentUnchecked();
                    System.Xml.Xsl.Runtime.XmlQueryOutput descriptionOutput = runtime.Output;
                    runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out rtfOutput);
                    // Emptying the sequence here keeps one row's descriptions from being added to
                    // the next row's.
                    descriptionSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(descriptionSequence);
                    descriptionRoot = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(descriptionRoot, rowIterator.Current);
                    descriptionRoot.MoveToRoot();
                    descriptionListIterator.Create(descriptionRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                    while (descriptionListIterator.MoveNext()) {
                        descriptionCodingIterator.Create(descriptionListIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                        while (descriptionCodingIterator.MoveNext()) {
                            descriptionMnemonicIterator.Create(descriptionCodingIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                            while (descriptionMnemonicIterator.MoveNext()) {
                                descriptionMnemonicNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(descriptionMnemonicNavigator, descriptionMnemonicIterator.Current);
                                // Matching uses the row's prescriptionId, so rows that share an
                                // identifier receive the same description.
                                if (descriptionMnemonicNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(descriptionMnemonicNavigator.Value, prescriptionId.Value)) {
                                    descriptionIterator.Create(descriptionMnemonicIterator.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
                                    while (descriptionIterator.MoveNext()) {
                                        descriptionSequence.AddClone(descriptionIterator.Current);
                                    }
                                }
                            }
                        }
                    }
                    // The fragment must still be open when j is called, or nothing would be
                    // captured for DescrProdPrest.
                    j(runtime, descriptionSequence);
                    // Closing the fragment and writing its text through the saved writer has to
                    // happen before DescrProdPrest is closed on the line below.
                    descriptionOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out rtfOutput).Value);
                    runtime.Output.WriteEndElement();
                    runtime.Output.WriteStartElementUnchecked("Quantita");
                    runtime.Output.StartElementContentUnchecked();
                    // Quantita takes the value of the row's first child at index 71, and is
                    // written empty when there is no such child.
                    quantityIterator.Create(rowIterator.Current, runtime.GetAtomizedName(71), runtime.GetAtomizedName(1));
                    runtime.Output.WriteStringUnchecked(quantityIterator.MoveNext() ? quantityIterator.Current.Value : "");
                    runtime.Output.WriteEndElementUnchecked("Quantita");
                    // These three elements, like the others in the run, are always written empty
                    // in this fixed order.
                    runtime.Output.WriteStartElementUnchecked("CodGruppoEquival");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("CodGruppoEquival");
                    runtime.Output.WriteStartElementUnchecked("DescrGruppoEquival");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("DescrGruppoEquival");
                    runtime.Output.WriteStartElementUnchecked("Catalog");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("Catalog");
                    runtime.Output.WriteStartElementUnchecked("DescrizioneSpecialistica");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("DescrizioneSpecialistica");
                    runtime.Output.WriteStartElementUnchecked("TestoLibero");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("TestoLibero");
                    runtime.Output.WriteStartElementUnchecked("DescrTestoLiberoNote");
                    runtime.Output.StartElementContentUnchecked();
                    runtime.Output.WriteEndElementUnchecked("DescrTestoLiberoNote");
                    // bu writes the rest of the row's content before the Prescrizione element is
                    // closed. It receives the row, productCode and prescriptionId, with the
                    // pass-through parameters in the same order as in bs's signature.
                    bu(runtime, rowIterator.Current, productCode, prescriptionId, nota_cuf_2, nota_cuf_1, marca_urg, diagnosiConRao, farmaci_stampa_icd9, farmaci_lista_antibiotici, farmaci_lista_56, opzione_icd9, codEsenzione, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, marca_r, diagnosi, urgenza, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u);
                    // Closes the row's Prescrizione element, which keeps the start and end calls
                    // on runtime.Output balanced.
                    runtime.Output.WriteEndElement();
                }
            }
        }
        
        /// <summary>
        /// Renames its second and third arguments to codice_nomenclatore_tariffario and
        /// io_id_prescrizione. It forwards everything to bv, reversing the pass-through parameters
        /// back into bt's order, and does nothing else.
        /// </summary>
        private static void bu(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator codice_nomenclatore_tariffario, System.Xml.XPath.XPathNavigator io_id_prescrizione, System.Xml.XPath.XPathNavigator nota_cuf_2, System.Xml.XPath.XPathNavigator nota_cuf_1, System.Xml.XPath.XPathNavigator marca_urg, System.Xml.XPath.XPathNavigator diagnosiConRao, System.Xml.XPath.XPathNavigator farmaci_stampa_icd9, System.Xml.XPath.XPathNavigator farmaci_lista_antibiotici, System.Xml.XPath.XPathNavigator farmaci_lista_56, System.Xml.XPath.XPathNavigator opzione_icd9, System.Xml.XPath.XPathNavigator codEsenzione, System.Xml.XPath.XPathNavigator referring_doctor_contratto, System.Xml.XPath.XPathNavigator codRegione, System.Xml.XPath.XPathNavigator io_id_paziente, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator codice_pacc, System.Xml.XPath.XPathNavigator testata_2, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator tipo_indirizzo, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator marca_r, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator urgenza, System.Xml.XPath.XPathNavigator marca_sra_s, System.Xml.XPath.XPathNavigator marca_sra_r, System.Xml.XPath.XPathNavigator marca_sra, System.Xml.XPath.XPathNavigator marca_urg_b, System.Xml.XPath.XPathNavigator marca_urg_d, System.Xml.XPath.XPathNavigator marca_urg_p, System.Xml.XPath.XPathNavigator marca_urg_u) {
            // bv takes its arguments by position, so the order here must match bv's signature
            // exactly; swapping two navigator arguments would still compile.
            bv(runtime, current, codice_nomenclatore_tariffario, io_id_prescrizione, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, urgenza, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao, marca_urg, nota_cuf_1, nota_cuf_2);
        }
    }
