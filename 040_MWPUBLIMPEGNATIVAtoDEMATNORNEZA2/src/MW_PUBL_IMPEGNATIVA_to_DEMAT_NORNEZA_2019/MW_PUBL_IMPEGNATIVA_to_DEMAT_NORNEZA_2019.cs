/*
 * Builds prescription output elements in the XmlQueryOutput held by the XmlQueryRuntime, reading
 * the source tree through ElementContentIterator walks keyed by the runtime's atomized-name
 * indexes. av writes one prestazioneSpecialistica element per matching grandchild of the context
 * node, filling code, description, quantity, note and flag children; the quantity comes from a
 * search under the item's grandparent that matches an identifier attribute. aw derives a quantity
 * from a type code and a divisor, then writes quantitaPrestazione, numeroSedute and
 * notaPrestazione in that order. aw then passes the derived quantity and note, with its parameters
 * in reverse order, on to ax. Both methods write straight into the shared runtime output, so
 * elements appear in call order.
 */
#pragma warning disable 1591

    using System;
    using System.Xml.Schema;
    using System.Xml.Xsl;
    using System.Xml.Xsl.Runtime;
    using System.Xml.XPath;
    public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019
    {
        /// <summary>
        /// Walks children of context with name index 117, then their children with index 118, and
        /// writes one complete prestazioneSpecialistica element per such grandchild; zero
        /// grandchildren means nothing is written. Everything it reads comes through var and
        /// context.
        /// </summary>
        private static void av(XmlQueryRuntime var, XPathNavigator context, XPathNavigator codiceEsenzione, XPathNavigator codiceEsenzioneConICD9, XPathNavigator flagEsenzionePatologia, XPathNavigator isEsenzionePerPatologia, XPathNavigator oscurata, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator scheda_ammissione, XPathNavigator nota_prescizione, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator codice_asl_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, XPathNavigator urgenza_codice, XPathNavigator tipo_visita, XPathNavigator medico_firmatario_cf, XPathNavigator medico_titolare_cf, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator generaPromemoria, XPathNavigator flagRicElettronica, XPathNavigator tipo_modulo, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator tipo_di_prescrizione, XPathNavigator id_prescrizione, XPathNavigator versione_prodotto, XPathNavigator nome_prodotto)
        {
            ElementContentIterator ei_1 = default(ElementContentIterator);
            ElementContentIterator ei_2 = default(ElementContentIterator);
            ElementContentIterator ei_3 = default(ElementContentIterator);
            ElementContentIterator ei_4 = default(ElementContentIterator);
            ElementContentIterator ei_5 = default(ElementContentIterator);
            ElementContentIterator ei_6 = default(ElementContentIterator);
            XPathNavigator nav_t_2 = default(XPathNavigator);
            XPathNavigator nav_et_2 = default(XPathNavigator);
            ElementContentIterator ei_10 = default(ElementContentIterator);
            ElementContentIterator ei_11 = default(ElementContentIterator);
            ElementContentIterator ei_12 = default(ElementContentIterator);
            ElementContentIterator ei_13 = default(ElementContentIterator);
            XPathNavigator nav_t_4 = default(XPathNavigator);
            XPathNavigator nav_t_3 = default(XPathNavigator);
            ElementContentIterator ei_14 = default(ElementContentIterator);
            ElementContentIterator ei_15 = default(ElementContentIterator);
            ElementContentIterator ei_16 = default(ElementContentIterator);
            ElementContentIterator ei_17 = default(ElementContentIterator);
            ElementContentIterator ei_18 = default(ElementContentIterator);
            // All writes go through this one writer. Each element's start, content and end calls
            // must stay strictly nested, or the output state breaks.
            XmlQueryOutput output = var.Output;
            ei_1.Create(context, var.GetAtomizedName(117), var.GetAtomizedName(1));
            while (ei_1.MoveNext())
            {
                ei_2.Create(ei_1.Current, var.GetAtomizedName(118), var.GetAtomizedName(1));
                while (ei_2.MoveNext())
                {
                    // Every prestazioneSpecialistica carries the same eight namespace
                    // declarations. They must be written before StartElementContentUnchecked,
                    // because attributes and namespaces are only accepted while the start tag is
                    // open.
                    output.WriteStartElementLocalName(@"prestazioneSpecialistica");
                    output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
                    output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
                    output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
                    output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
                    output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
                    output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
                    output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://tools.example/xslt-tools");
                    output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
                    output.StartElementContentUnchecked();
                    output.WriteStartElementUnchecked(@"codicePrestazione");
                    output.StartElementContentUnchecked();
                    XmlQueryOutput output_cs_1 = output;
                    // Defaults to empty, so an item with no qualifying child still gets an empty
                    // codicePrestazione element rather than none.
                    string tmp_1 = @"";
                    ei_3.Create(ei_2.Current, var.GetAtomizedName(110), var.GetAtomizedName(1));
                    while (ei_3.MoveNext())
                    {
                        // A child with index 110 qualifies only if at least one of its index-111
                        // children has exactly the value REF_030000. The comparison is ordinal and
                        // case-sensitive, with no trimming.
                        bool isRiferimento = false;
                        ei_4.Create(ei_3.Current, var.GetAtomizedName(111), var.GetAtomizedName(1));
                        while (ei_4.MoveNext())
                        {
                            if (string.Equals(ei_4.Current.Value, @"REF_030000"))
                            {
                                isRiferimento = true;
                                break;
                            }
                        }
                        // Non-qualifying children are skipped, so only the first qualifying child
                        // that also has an index-112 child supplies the code.
                        if (!isRiferimento) continue;
                        // A qualifying child without an index-112 child does not end the search;
                        // the outer loop moves on to the next index-110 child.
                        ei_5.Create(ei_3.Current, var.GetAtomizedName(112), var.GetAtomizedName(1));
                        if (ei_5.MoveNext())
                        {
                            tmp_1 = ei_5.Current.Value;
                            break;
                        }
                    }
                    // XPath substring from position 3 drops the first two characters; for example
                    // "AB1234" becomes "1234". A value of two characters or fewer yields an empty
                    // string.
                    output_cs_1.WriteStringUnchecked(XsltFunctions.Substring(tmp_1, 3));
                    output.WriteEndElementUnchecked(@"codicePrestazione");
                    output.WriteStartElementUnchecked(@"descrizionePrestazione");
                    output.StartElementContentUnchecked();
                    XmlQueryOutput output_cs_2 = output;
                    ei_6.Create(ei_2.Current, var.GetAtomizedName(45), var.GetAtomizedName(1));
                    // Only the first index-45 child is used; if there is none,
                    // descrizionePrestazione is written empty.
                    output_cs_2.WriteStringUnchecked(ei_6.MoveNext() ? ei_6.Current.Value : @"");
                    output.WriteEndElementUnchecked(@"descrizionePrestazione");
                    output.WriteStartElementUnchecked(@"quantitaPrestazione");
                    output.StartElementContentUnchecked();
                    XmlQueryOutput output_cs_3 = output;
                    XmlQueryRuntime runtime_cs = var;
                    // The quantity lookup climbs with MoveToParent, which moves the navigator it
                    // is called on. SyncToNavigator positions a separate navigator (reused across
                    // iterations) on the item, so ei_2.Current is not moved and the outer
                    // iteration is not disturbed.
                    nav_t_2 = XmlQueryRuntime.SyncToNavigator(nav_t_2, ei_2.Current);
                    string tmp_2 = @"";
                    bool found = false;
                    // The search root is the item's grandparent. If the item has no parent or
                    // grandparent, tmp_2 stays empty and quantitaPrestazione is written empty.
                    if (nav_t_2.MoveToParent())
                    {
                        nav_et_2 = XmlQueryRuntime.SyncToNavigator(nav_et_2, nav_t_2);
                        if (nav_et_2.MoveToParent())
                        {
                            // Descends the chain of index-11, 12, 50 and 51 children below the
                            // grandparent. Every loop level also tests found, so the first match
                            // stops all four levels at once.
                            ei_10.Create(nav_et_2, var.GetAtomizedName(11), var.GetAtomizedName(1));
                            while (!found && ei_10.MoveNext())
                            {
                                ei_11.Create(ei_10.Current, var.GetAtomizedName(12), var.GetAtomizedName(1));
                                while (!found && ei_11.MoveNext())
                                {
                                    ei_12.Create(ei_11.Current, var.GetAtomizedName(50), var.GetAtomizedName(1));
                                    while (!found && ei_12.MoveNext())
                                    {
                                        ei_13.Create(ei_12.Current, var.GetAtomizedName(51), var.GetAtomizedName(1));
                                        while (!found && ei_13.MoveNext())
                                        {
                                            nav_t_4 = XmlQueryRuntime.SyncToNavigator(nav_t_4, ei_13.Current);
                                            // Index-51 elements without attribute index 28 are
                                            // passed over.
                                            if (nav_t_4.MoveToAttribute(var.GetAtomizedName(28), var.GetAtomizedName(1)))
                                            {
                                                string prestazioneId = nav_t_4.Value;
                                                nav_t_3 = XmlQueryRuntime.SyncToNavigator(nav_t_3, ei_2.Current);
                                                // The item's own attribute index 28 is read through
                                                // a fresh navigator and turned into text. If the
                                                // item lacks the attribute, it compares as the empty
                                                // string, so an index-51 element whose attribute is
                                                // empty would still match.
                                                if (string.Equals(prestazioneId, runtime_cs.TextRtfConstruction(nav_t_3.MoveToAttribute(var.GetAtomizedName(28), var.GetAtomizedName(1)) ? nav_t_3.Value : @"", @"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl").Value))
                                                {
                                                    // A matching index-51 element with no index-53 child
                                                    // leaves found false, so the search continues with
                                                    // later elements.
                                                    ei_14.Create(ei_13.Current, var.GetAtomizedName(53), var.GetAtomizedName(1));
                                                    if (ei_14.MoveNext())
                                                    {
                                                        tmp_2 = ei_14.Current.Value;
                                                        found = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // When no match was found, this writes the empty default. For example, item id
                    // "7" matched by an index-51 element with id "7" and an index-53 child "2"
                    // writes "2".
                    output_cs_3.WriteStringUnchecked(runtime_cs.TextRtfConstruction(tmp_2, @"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl").Value);
                    output.WriteEndElementUnchecked(@"quantitaPrestazione");
                    output.WriteStartElementUnchecked(@"notaPrestazione");
                    output.StartElementContentUnchecked();
                    XmlQueryOutput output_cs_4 = output;
                    // The note comes from one of two fields, picked by whether the first index-119
                    // child has non-empty text. An absent index-119 child counts as empty and
                    // selects index 121.
                    ei_15.Create(ei_2.Current, var.GetAtomizedName(119), var.GetAtomizedName(1));
                    string tmp_3;
                    if ((ei_15.MoveNext() ? ei_15.Current.Value : @"").Length > 0)
                    {
                        ei_16.Create(ei_2.Current, var.GetAtomizedName(120), var.GetAtomizedName(1));
                        tmp_3 = ei_16.MoveNext() ? ei_16.Current.Value : @"";
                    }
                    else
                    {
                        ei_17.Create(ei_2.Current, var.GetAtomizedName(121), var.GetAtomizedName(1));
                        tmp_3 = ei_17.MoveNext() ? ei_17.Current.Value : @"";
                    }
                    output_cs_4.WriteStringUnchecked(tmp_3);
                    output.WriteEndElementUnchecked(@"notaPrestazione");
                    output.WriteStartElementUnchecked(@"prescrizione1");
                    output.StartElementContentUnchecked();
                    XmlQueryOutput output_cs_5 = output;
                    string tmp_4 = @"";
                    // prescrizione1 becomes "TV;" if any index-122 child is exactly "true"
                    // (case-sensitive, so "True" or "1" do not count); otherwise the element is
                    // written empty.
                    ei_18.Create(ei_2.Current, var.GetAtomizedName(122), var.GetAtomizedName(1));
                    while (ei_18.MoveNext())
                    {
                        if (string.Equals(ei_18.Current.Value, @"true"))
                        {
                            tmp_4 = @"TV;";
                            break;
                        }
                    }
                    output_cs_5.WriteStringUnchecked(tmp_4);
                    output.WriteEndElementUnchecked(@"prescrizione1");
                    // Closes the prestazioneSpecialistica started at the top of this iteration. It
                    // pairs with WriteStartElementLocalName, not with the unchecked child-element
                    // calls.
                    output.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Derives a quantity string from the type codes in index-123 children and the divisor in
        /// index-124 children of context. Writes it and a note as top-level elements, writes
        /// numeroSedute between them, then calls ax with the derived values.
        /// </summary>
        private static void aw(XmlQueryRuntime var, XPathNavigator context, XPathNavigator numero_sedute, XPathNavigator prescrizioni_quantita, XPathNavigator io_id_prescrizione_accertamento, XPathNavigator codiceEsenzione, XPathNavigator codiceEsenzioneConICD9, XPathNavigator flagEsenzionePatologia, XPathNavigator isEsenzionePerPatologia, XPathNavigator oscurata, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator scheda_ammissione, XPathNavigator nota_prescizione, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator codice_asl_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, XPathNavigator urgenza_codice, XPathNavigator tipo_visita, XPathNavigator medico_firmatario_cf, XPathNavigator medico_titolare_cf, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator generaPromemoria, XPathNavigator flagRicElettronica, XPathNavigator tipo_modulo, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator tipo_di_prescrizione, XPathNavigator id_prescrizione, XPathNavigator versione_prodotto, XPathNavigator nome_prodotto)
        {
            ElementContentIterator ei_1 = default(ElementContentIterator);
            ElementContentIterator ei_2 = default(ElementContentIterator);
            ElementContentIterator ei_3 = default(ElementContentIterator);
            ElementContentIterator ei_4 = default(ElementContentIterator);
            ElementContentIterator ei_5 = default(ElementContentIterator);
            ElementContentIterator ei_6 = default(ElementContentIterator);
            ElementContentIterator ei_7 = default(ElementContentIterator);
            ElementContentIterator ei_8 = default(ElementContentIterator);
            ElementContentIterator ei_10 = default(ElementContentIterator);
            ElementContentIterator ei_11 = default(ElementContentIterator);
            ElementContentIterator ei_12 = default(ElementContentIterator);
            ElementContentIterator ei_15 = default(ElementContentIterator);
            XmlQueryOutput output = var.Output;
            XmlQueryRuntime runtime_cs = var;
            // Type "N" wins whenever any index-123 child equals it, regardless of position. The
            // quantity is then passed through unchanged.
            bool isNormale = false;
            ei_1.Create(context, var.GetAtomizedName(123), var.GetAtomizedName(1));
            while (ei_1.MoveNext())
            {
                if (string.Equals(ei_1.Current.Value, @"N"))
                {
                    isNormale = true;
                    break;
                }
            }
            string tmp_1 = null;
            if (isNormale)
            {
                tmp_1 = prescrizioni_quantita.Value;
            }
            else
            {
                // Only the first index-123 child equal to "G" is considered; the outer break after
                // handling it means later "G" children are never inspected.
                ei_2.Create(context, var.GetAtomizedName(123), var.GetAtomizedName(1));
                while (ei_2.MoveNext())
                {
                    if (!string.Equals(ei_2.Current.Value, @"G")) continue;
                    ei_3.Create(context, var.GetAtomizedName(124), var.GetAtomizedName(1));
                    while (ei_3.MoveNext())
                    {
                        // The rounding applies only when some index-124 child parses as a number
                        // greater than zero. Non-numeric text parses to NaN, and the comparison is
                        // then false.
                        if (XsltConvert.ToDouble(ei_3.Current.Value) > (double)(0))
                        {
                            double quantita = XsltConvert.ToDouble(prescrizioni_quantita.Value);
                            ei_4.Create(context, var.GetAtomizedName(124), var.GetAtomizedName(1));
                            // Ceiling division over the first index-124 value; for example
                            // quantity 10 and divisor 3 give ceil(3.33) = 4. XPath
                            // number-to-string conversion prints whole numbers without a decimal
                            // point, so the result is "4".
                            tmp_1 = XsltConvert.ToString(Math.Ceiling(quantita / XsltConvert.ToDouble(ei_4.MoveNext() ? ei_4.Current.Value : @"")));
                            break;
                        }
                    }
                    break;
                }
                // Still null if there was no "G" child, or a "G" child with no positive divisor.
                // Only then is the "C" rule tried, so a "G" match that set a value blocks "C".
                if (tmp_1 == null)
                {
                    ei_5.Create(context, var.GetAtomizedName(123), var.GetAtomizedName(1));
                    while (ei_5.MoveNext())
                    {
                        // As with "G", only the first index-123 child equal to "C" is handled
                        // before the outer break.
                        if (!string.Equals(ei_5.Current.Value, @"C")) continue;
                        ei_6.Create(context, var.GetAtomizedName(124), var.GetAtomizedName(1));
                        while (ei_6.MoveNext())
                        {
                            if (XsltConvert.ToDouble(ei_6.Current.Value) > (double)(0))
                            {
                                double quantita = XsltConvert.ToDouble(prescrizioni_quantita.Value);
                                ei_7.Create(context, var.GetAtomizedName(124), var.GetAtomizedName(1));
                                // The "C" rule adds the floored quotient to the remainder. For
                                // quantity 10 and divisor 3 that is 3 + 1 = "4"; for 9 and 3 it is
                                // 3 + 0 = "3"; for 10 and 4 it is 2 + 2 = "4".
                                double quoziente = Math.Floor(quantita / XsltConvert.ToDouble(ei_7.MoveNext() ? ei_7.Current.Value : @""));
                                double dividendo = XsltConvert.ToDouble(prescrizioni_quantita.Value);
                                ei_8.Create(context, var.GetAtomizedName(124), var.GetAtomizedName(1));
                                tmp_1 = XsltConvert.ToString(
                                            quoziente + (dividendo % XsltConvert.ToDouble(ei_8.MoveNext() ? ei_8.Current.Value : @""))
                                        );
                                break;
                            }
                        }
                        break;
                    }
                }
                // If neither rule produced a value, the raw quantity is used unchanged, as in the
                // "N" case.
                if (tmp_1 == null)
                {
                    tmp_1 = prescrizioni_quantita.Value;
                }
            }
            // The chosen quantity is turned into a text navigator here. Both the
            // quantitaPrestazione content and the ax call read this same value, so they cannot
            // disagree.
            XPathNavigator tmp_2 = runtime_cs.TextRtfConstruction(tmp_1, @"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
            XmlQueryRuntime runtime_cs_2 = var;
            // Same field choice as in av: the first index-119 child being non-empty selects index
            // 120, otherwise index 121, and each falls back to empty.
            ei_10.Create(context, var.GetAtomizedName(119), var.GetAtomizedName(1));
            string tmp_3;
            if ((ei_10.MoveNext() ? ei_10.Current.Value : @"").Length > 0)
            {
                ei_11.Create(context, var.GetAtomizedName(120), var.GetAtomizedName(1));
                tmp_3 = ei_11.MoveNext() ? ei_11.Current.Value : @"";
            }
            else
            {
                ei_12.Create(context, var.GetAtomizedName(121), var.GetAtomizedName(1));
                tmp_3 = ei_12.MoveNext() ? ei_12.Current.Value : @"";
            }
            XPathNavigator tmp_4 = runtime_cs_2.TextRtfConstruction(tmp_3, @"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
            // Unlike av, these three elements are written without a wrapping parent. Each one
            // repeats the full set of eight namespace declarations and is closed right after its
            // content.
            output.WriteStartElementLocalName(@"quantitaPrestazione");
            output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
            output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://tools.example/xslt-tools");
            output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(tmp_2.Value);
            output.WriteEndElement();
            output.WriteStartElementLocalName(@"numeroSedute");
            output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
            output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://tools.example/xslt-tools");
            output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
            // numeroSedute gets text only when its value parses as a number greater than zero.
            // Zero, negative or non-numeric values leave the element empty, because
            // StartElementContentUnchecked is skipped and the start tag is closed by
            // WriteEndElement.
            if (XsltConvert.ToDouble(numero_sedute.Value) > (double)(0))
            {
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(numero_sedute.Value);
            }
            output.WriteEndElement();
            output.WriteStartElementLocalName(@"notaPrestazione");
            output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
            output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://tools.example/xslt-tools");
            output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
            output.StartElementContentUnchecked();
            XmlQueryOutput output_cs_2 = output;
            // The note defaults to the plain selected text. Any index-122 child exactly equal to
            // "true" prefixes it with "TLM ", so "abc" becomes "TLM abc", and an empty note
            // becomes "TLM ".
            string tmp_5 = tmp_4.Value;
            ei_15.Create(context, var.GetAtomizedName(122), var.GetAtomizedName(1));
            while (ei_15.MoveNext())
            {
                if (string.Equals(ei_15.Current.Value, @"true"))
                {
                    tmp_5 = string.Concat(@"TLM ", tmp_4.Value);
                    break;
                }
            }
            output_cs_2.WriteStringUnchecked(tmp_5);
            output.WriteEndElement();
            // Runs after the three elements are closed, so whatever ax writes follows
            // notaPrestazione. It receives the note and quantity navigators in that order, then
            // every parameter of this method in reverse order.
            ax(var, context, tmp_4, tmp_2, nome_prodotto, versione_prodotto, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, scheda_ammissione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione, io_id_prescrizione_accertamento, prescrizioni_quantita, numero_sedute);
        }
    }
