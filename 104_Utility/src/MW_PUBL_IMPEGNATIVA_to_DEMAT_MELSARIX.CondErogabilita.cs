public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX {
    /// <summary>
    /// Writes five sibling elements to runtime.Output in a fixed order: CondErogabilita,
    /// ApproprPrescrittiva, Patologia, numsedute and modo_farmaco_stampato. Each element is opened
    /// and closed here, so the caller only needs an output positioned where element content is
    /// allowed. codRegione and tipo_impegnativa have their Value read on every call, so passing
    /// null for either throws NullReferenceException.
    /// </summary>
    private static void co(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator prescrivibilita_erogabilita, System.Xml.XPath.XPathNavigator prescrivibilita_nota, System.Xml.XPath.XPathNavigator codice_prescrivibilita, System.Xml.XPath.XPathNavigator informazioni_aggiuntive, System.Xml.XPath.XPathNavigator nota_insulina, System.Xml.XPath.XPathNavigator codice_atc, System.Xml.XPath.XPathNavigator farmaco_continuazione, System.Xml.XPath.XPathNavigator informazioni_aggiuntive_1, System.Xml.XPath.XPathNavigator codice_ter, System.Xml.XPath.XPathNavigator motivazione, System.Xml.XPath.XPathNavigator motivo_senza_posologia, System.Xml.XPath.XPathNavigator posologia_concatenata, System.Xml.XPath.XPathNavigator posologia, System.Xml.XPath.XPathNavigator descrizione, System.Xml.XPath.XPathNavigator nota_accertamento, System.Xml.XPath.XPathNavigator nota_accertamento_qta, System.Xml.XPath.XPathNavigator solo_principio_attivo, System.Xml.XPath.XPathNavigator motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator non_sostituibile, System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> nome_prescrizione, System.Xml.XPath.XPathNavigator codice_nomenclatore_tariffario, System.Xml.XPath.XPathNavigator io_id_prescrizione, System.Xml.XPath.XPathNavigator nota_cuf, double num_riga, System.Xml.XPath.XPathNavigator nota_cuf_2, System.Xml.XPath.XPathNavigator nota_cuf_1, System.Xml.XPath.XPathNavigator marca_urg, System.Xml.XPath.XPathNavigator diagnosiConRao, System.Xml.XPath.XPathNavigator farmaci_stampa_icd9, System.Xml.XPath.XPathNavigator farmaci_lista_antibiotici, System.Xml.XPath.XPathNavigator farmaci_lista_56, System.Xml.XPath.XPathNavigator opzione_icd9, System.Xml.XPath.XPathNavigator codEsenzione, System.Xml.XPath.XPathNavigator referring_doctor_contratto, System.Xml.XPath.XPathNavigator codRegione, System.Xml.XPath.XPathNavigator io_id_paziente, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator codice_pacc, System.Xml.XPath.XPathNavigator testata_2, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator tipo_indirizzo, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator marca_r, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator urgenza, System.Xml.XPath.XPathNavigator marca_sra_s, System.Xml.XPath.XPathNavigator marca_sra_r, System.Xml.XPath.XPathNavigator marca_sra, System.Xml.XPath.XPathNavigator marca_urg_b, System.Xml.XPath.XPathNavigator marca_urg_d, System.Xml.XPath.XPathNavigator marca_urg_p, System.Xml.XPath.XPathNavigator marca_urg_u, System.Xml.XPath.XPathNavigator catalog, System.Xml.XPath.XPathNavigator numero_nota, System.Xml.XPath.XPathNavigator numero_sedute, System.Xml.XPath.XPathNavigator motivazioneSostituibile, System.Xml.XPath.XPathNavigator dpp_dopo2, System.Xml.XPath.XPathNavigator dpp_dopo3, System.Xml.XPath.XPathNavigator tipo_accesso_pngla, System.Xml.XPath.XPathNavigator codice_mw_tipo_prescrizione, System.Xml.XPath.XPathNavigator tipo_accesso) {
        // Each of the five lookups keeps its own set of iterators and navigators, declared up
        // front. A position reached in one lookup therefore never affects where another starts.
        System.Xml.Xsl.Runtime.ElementContentIterator approprADocIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator approprARoot = null;
        System.Xml.Xsl.Runtime.ElementContentIterator approprAGroupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator approprAItemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator approprAId = null;
        System.Xml.Xsl.Runtime.ElementContentIterator approprAValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator approprVDocIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator approprVRoot = null;
        System.Xml.Xsl.Runtime.ElementContentIterator approprVGroupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator approprVItemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator approprVId = null;
        System.Xml.Xsl.Runtime.ElementContentIterator approprVValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator patologiaADocIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator patologiaARoot = null;
        System.Xml.Xsl.Runtime.ElementContentIterator patologiaAGroupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator patologiaAItemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator patologiaAId = null;
        System.Xml.Xsl.Runtime.ElementContentIterator patologiaAValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator patologiaVDocIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator patologiaVRoot = null;
        System.Xml.Xsl.Runtime.ElementContentIterator patologiaVGroupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator patologiaVItemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator patologiaVId = null;
        System.Xml.Xsl.Runtime.ElementContentIterator patologiaVValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator sessionsIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator sessionsValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator modoDocIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator modoRoot = null;
        System.Xml.Xsl.Runtime.ElementContentIterator modoGroupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator modoItemIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator modoId = null;
        System.Xml.Xsl.Runtime.ElementContentIterator modoValueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // All writes go through this single XmlQueryOutput. The start tag, namespace declaration,
        // StartElementContentUnchecked, text and WriteEndElement must stay in this order, because
        // namespace declarations are only accepted before content is started.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Each of the five elements repeats the same namespace declaration right after its start
        // tag, before any content is started.
        output.WriteStartElementLocalName("CondErogabilita");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.StartElementContentUnchecked();
        // In region "090" only, a code is written without its first two characters when
        // codice_prescrivibilita begins with "97", is longer than two characters and
        // prescrivibilita_nota is not exactly "97". XPath substring counts from 1, so position 3
        // drops those two characters: "97123" gives "123". Every other case writes
        // prescrivibilita_erogabilita, including any other region and a code of just "97".
        output.WriteStringUnchecked((System.String.Equals(codRegione.Value, "090") ? (System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(codice_prescrivibilita.Value, "97") && (codice_prescrivibilita.Value.Length > 2 && !System.String.Equals(prescrivibilita_nota.Value, "97")) ? System.Xml.Xsl.Runtime.XsltFunctions.Substring(codice_prescrivibilita.Value, 3) : prescrivibilita_erogabilita.Value) : prescrivibilita_erogabilita.Value));
        output.WriteEndElement();
        output.WriteStartElementLocalName("ApproprPrescrittiva");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        // The value is looked up only when tipo_impegnativa is "A" or "V". For any other value no
        // content is started and the element is closed empty.
        if (System.String.Equals(tipo_impegnativa.Value, "A")) {
            output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput approprAOutput = output;
            // The empty default means that when no item matches, the element is still written,
            // with empty text rather than omitted.
            System.String approprAText = "";
            bool approprAFound = false;
            // The navigator is synced to context and then moved to the root. The search therefore
            // covers the whole document that contains context, not just the subtree of context.
            approprARoot = SyncToNavigator(approprARoot, context);
            approprARoot.MoveToRoot();
            // The search walks three nested levels of child elements: top-level elements, then
            // group elements, then item elements. Each level is selected by an atomized local name
            // and namespace from the runtime's name table. The "A" lookup uses group and item
            // names 81 and 82.
            approprADocIterator.Create(approprARoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            // The found flag ends every loop level at the first match. When ids are duplicated,
            // the first item in document order wins.
            while (!approprAFound && approprADocIterator.MoveNext()) {
                approprAGroupIterator.Create(approprADocIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!approprAFound && approprAGroupIterator.MoveNext()) {
                    approprAItemIterator.Create(approprAGroupIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                    while (!approprAFound && approprAItemIterator.MoveNext()) {
                        // A separate navigator is used for the attribute test because
                        // MoveToAttribute moves it. The item iterator's Current must stay on the
                        // element for the value lookup below.
                        approprAId = SyncToNavigator(approprAId, approprAItemIterator.Current);
                        // Items without the id attribute are skipped. The attribute value is
                        // compared ordinally, and so case-sensitively, with
                        // io_id_prescrizione.Value.
                        if (approprAId.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
                            if (System.String.Equals(approprAId.Value, io_id_prescrizione.Value)) {
                                // The value is taken from a direct child of the matched item,
                                // selected by name 127.
                                approprAValueIterator.Create(approprAItemIterator.Current, runtime.GetAtomizedName(127), runtime.GetAtomizedName(1));
                                // Only the first such child is read, and its Value is the
                                // concatenated text of that element. An id match whose item lacks
                                // this child does not set the flag, so the search goes on with
                                // later items.
                                if (approprAValueIterator.MoveNext()) {
                                    approprAText = approprAValueIterator.Current.Value;
                                    approprAFound = true;
                                }
                            }
                        }
                    }
                }
            }
            approprAOutput.WriteStringUnchecked(approprAText);
        } else {
            // The search is the same as in the "A" branch, with the same id attribute and value
            // child, but uses group and item names 116 and 117.
            if (System.String.Equals(tipo_impegnativa.Value, "V")) {
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput approprVOutput = output;
                System.String approprVText = "";
                bool approprVFound = false;
                approprVRoot = SyncToNavigator(approprVRoot, context);
                approprVRoot.MoveToRoot();
                approprVDocIterator.Create(approprVRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                while (!approprVFound && approprVDocIterator.MoveNext()) {
                    approprVGroupIterator.Create(approprVDocIterator.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                    while (!approprVFound && approprVGroupIterator.MoveNext()) {
                        approprVItemIterator.Create(approprVGroupIterator.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                        while (!approprVFound && approprVItemIterator.MoveNext()) {
                            approprVId = SyncToNavigator(approprVId, approprVItemIterator.Current);
                            if (approprVId.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
                                if (System.String.Equals(approprVId.Value, io_id_prescrizione.Value)) {
                                    approprVValueIterator.Create(approprVItemIterator.Current, runtime.GetAtomizedName(127), runtime.GetAtomizedName(1));
                                    if (approprVValueIterator.MoveNext()) {
                                        approprVText = approprVValueIterator.Current.Value;
                                        approprVFound = true;
                                    }
                                }
                            }
                        }
                    }
                }
                approprVOutput.WriteStringUnchecked(approprVText);
            }
        }
        // ApproprPrescrittiva is closed in all three cases, so the element appears in the output
        // even for types other than "A" and "V".
        output.WriteEndElement();
        output.WriteStartElementLocalName("Patologia");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        // Patologia mirrors ApproprPrescrittiva: it uses the same branch on tipo_impegnativa and
        // the same group, item and id names for each type. Its text comes from the child named 128
        // instead of 127.
        if (System.String.Equals(tipo_impegnativa.Value, "A")) {
            output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput patologiaAOutput = output;
            System.String patologiaAText = "";
            bool patologiaAFound = false;
            patologiaARoot = SyncToNavigator(patologiaARoot, context);
            patologiaARoot.MoveToRoot();
            patologiaADocIterator.Create(patologiaARoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (!patologiaAFound && patologiaADocIterator.MoveNext()) {
                patologiaAGroupIterator.Create(patologiaADocIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!patologiaAFound && patologiaAGroupIterator.MoveNext()) {
                    patologiaAItemIterator.Create(patologiaAGroupIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                    while (!patologiaAFound && patologiaAItemIterator.MoveNext()) {
                        patologiaAId = SyncToNavigator(patologiaAId, patologiaAItemIterator.Current);
                        if (patologiaAId.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
                            if (System.String.Equals(patologiaAId.Value, io_id_prescrizione.Value)) {
                                // This value-child name is the only difference from the
                                // ApproprPrescrittiva "A" lookup.
                                patologiaAValueIterator.Create(patologiaAItemIterator.Current, runtime.GetAtomizedName(128), runtime.GetAtomizedName(1));
                                if (patologiaAValueIterator.MoveNext()) {
                                    patologiaAText = patologiaAValueIterator.Current.Value;
                                    patologiaAFound = true;
                                }
                            }
                        }
                    }
                }
            }
            patologiaAOutput.WriteStringUnchecked(patologiaAText);
        } else {
            if (System.String.Equals(tipo_impegnativa.Value, "V")) {
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput patologiaVOutput = output;
                System.String patologiaVText = "";
                bool patologiaVFound = false;
                patologiaVRoot = SyncToNavigator(patologiaVRoot, context);
                patologiaVRoot.MoveToRoot();
                patologiaVDocIterator.Create(patologiaVRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
                while (!patologiaVFound && patologiaVDocIterator.MoveNext()) {
                    patologiaVGroupIterator.Create(patologiaVDocIterator.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                    while (!patologiaVFound && patologiaVGroupIterator.MoveNext()) {
                        patologiaVItemIterator.Create(patologiaVGroupIterator.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                        while (!patologiaVFound && patologiaVItemIterator.MoveNext()) {
                            patologiaVId = SyncToNavigator(patologiaVId, patologiaVItemIterator.Current);
                            if (patologiaVId.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
                                if (System.String.Equals(patologiaVId.Value, io_id_prescrizione.Value)) {
                                    // This value-child name is the only difference from the
                                    // ApproprPrescrittiva "V" lookup.
                                    patologiaVValueIterator.Create(patologiaVItemIterator.Current, runtime.GetAtomizedName(128), runtime.GetAtomizedName(1));
                                    if (patologiaVValueIterator.MoveNext()) {
                                        patologiaVText = patologiaVValueIterator.Current.Value;
                                        patologiaVFound = true;
                                    }
                                }
                            }
                        }
                    }
                }
                patologiaVOutput.WriteStringUnchecked(patologiaVText);
            }
        }
        output.WriteEndElement();
        output.WriteStartElementLocalName("numsedute");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        // In region "200", numsedute is written empty. In any other region it gets text only if
        // context has a child named 130 whose value is a positive number.
        if (!System.String.Equals(codRegione.Value, "200")) {
            // Only direct children of context are visited, not deeper descendants.
            sessionsIterator.Create(context, runtime.GetAtomizedName(130), runtime.GetAtomizedName(1));
            while (sessionsIterator.MoveNext()) {
                if (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(sessionsIterator.Current.Value) > 0) {
                    output.StartElementContentUnchecked();
                    System.Xml.Xsl.Runtime.XmlQueryOutput sessionsOutput = output;
                    System.String sessionsText;
                    // The written text is read through a second iterator, which starts again at
                    // the first child of context with that name in document order.
                    sessionsValueIterator.Create(context, runtime.GetAtomizedName(130), runtime.GetAtomizedName(1));
                    if (sessionsValueIterator.MoveNext()) {
                        sessionsText = sessionsValueIterator.Current.Value;
                    } else {
                        sessionsText = "";
                    }
                    sessionsOutput.WriteStringUnchecked(sessionsText);
                    // The break stops after one write, so the element gets at most one text node
                    // even when several children pass the test.
                    break;
                }
            }
        }
        // The element is closed unconditionally, which leaves numsedute empty when the region is
        // "200" or no child passes.
        output.WriteEndElement();
        // Unlike the two lookups above, modo_farmaco_stampato does not depend on tipo_impegnativa
        // and is searched on every call. It uses group and item names 46 and 47, value child 64,
        // and the same id attribute as before.
        output.WriteStartElementLocalName("modo_farmaco_stampato");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.StartElementContentUnchecked();
        System.Xml.Xsl.Runtime.XmlQueryOutput modoOutput = output;
        System.String modoText = "";
        bool modoFound = false;
        // As in the other lookups, the search starts from the document root rather than from
        // context.
        modoRoot = SyncToNavigator(modoRoot, context);
        modoRoot.MoveToRoot();
        modoDocIterator.Create(modoRoot, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (!modoFound && modoDocIterator.MoveNext()) {
            modoGroupIterator.Create(modoDocIterator.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
            while (!modoFound && modoGroupIterator.MoveNext()) {
                modoItemIterator.Create(modoGroupIterator.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                while (!modoFound && modoItemIterator.MoveNext()) {
                    modoId = SyncToNavigator(modoId, modoItemIterator.Current);
                    if (modoId.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
                        // The match rule and the stop at the first match are the same as in the
                        // ApproprPrescrittiva lookup.
                        if (System.String.Equals(modoId.Value, io_id_prescrizione.Value)) {
                            modoValueIterator.Create(modoItemIterator.Current, runtime.GetAtomizedName(64), runtime.GetAtomizedName(1));
                            if (modoValueIterator.MoveNext()) {
                                modoText = modoValueIterator.Current.Value;
                                modoFound = true;
                            }
                        }
                    }
                }
            }
        }
        // The text is written even when nothing matched, which gives an empty element.
        modoOutput.WriteStringUnchecked(modoText);
        output.WriteEndElement();
    }

    /// <summary>
    /// Walks a node recursively. A document element with the expected name is passed to b. Root and
    /// element nodes are descended into, attribute and text-like nodes are written as text, and all
    /// other node kinds produce no output.
    /// </summary>
    private static void cp(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator node) {
        System.Xml.XPath.XPathNavigator parentNavigator = null;
        System.Xml.Xsl.Runtime.ContentIterator childIterator = default(System.Xml.Xsl.Runtime.ContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // The test matches only an element with name pair 5/1 whose parent is the document root.
        // The parent check uses a separate navigator, so node itself is not moved. Because the
        // condition short-circuits, MoveToParent runs only for elements with that name.
        if (node.NodeType == System.Xml.XPath.XPathNodeType.Element && runtime.IsQNameEqual(node, 5, 1) && (parentNavigator = SyncToNavigator(parentNavigator, node)).MoveToParent() && parentNavigator.NodeType == System.Xml.XPath.XPathNodeType.Root) {
            // A matching node is passed to b alone, and its children are not walked here.
            b(runtime, node);
            return;
        }
        // 1 << NodeType turns the node kind into a single bit. 508 sets bits 2 to 8, Attribute
        // through Comment, so the test is true only for Root (0) and Element (1), whose children
        // are then visited in document order.
        if (((1 << (int)node.NodeType) & 508) == 0) {
            childIterator.Create(node);
            while (childIterator.MoveNext()) {
                // Each child goes through the document-element test again, which only a child of
                // the root can pass. Recursion depth grows with element nesting depth.
                cp(runtime, childIterator.Current);
            }
        } else if (((1 << (int)node.NodeType) & 395) == 0) {
            output.WriteString(node.Value);
        }
    }
}
