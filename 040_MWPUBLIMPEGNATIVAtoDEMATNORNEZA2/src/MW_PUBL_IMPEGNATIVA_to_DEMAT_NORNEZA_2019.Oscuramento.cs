public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019 {
    /// <summary>
    /// Only runtime and context are read here; every other parameter is passed through unchanged to
    /// an at the end. The method may write one oscuramento element to runtime.Output, built from
    /// flag elements found under context, and then always calls an, whether or not anything was
    /// written.
    /// </summary>
    private static void am(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator nome_prodotto, System.Xml.XPath.XPathNavigator versione_prodotto, System.Xml.XPath.XPathNavigator id_prescrizione, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator generaPromemoria, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, System.Xml.XPath.XPathNavigator data_nascita_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator scheda_ammissione, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator codiceEsenzione) {
        // ElementContentIterator is a struct, so these five locals are reused: each later Create
        // call resets an iterator for a new parent rather than allocating a new one. level1 to
        // level4 walk the same four-step child path in every search below, and flagIterator
        // selects the one leaf element whose name differs per search.
        System.Xml.Xsl.Runtime.ElementContentIterator level1 = default, level2 = default, level3 = default, level4 = default, flagIterator = default;
        // All elements below go to this single output writer, so their order here is the order
        // they appear in the result document.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;

        // Becomes true once any flag element found under the four-level path holds exactly "True".
        // It then gates the whole oscuramento element.
        bool isObscured = false;
        // Each level selects child elements by the atomized local name at the given index and the
        // namespace at index 1. If any level has no match, the nested loops end without setting
        // the flag.
        level1.Create(context, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
        // Every loop condition checks the flag first, so the whole nested walk stops at the first
        // match. For example, if two flag elements hold "False" then "True", the first assignment
        // leaves false, the second sets true, and no further nodes are visited.
        while (!isObscured && level1.MoveNext()) {
            level2.Create(level1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
            while (!isObscured && level2.MoveNext()) {
                level3.Create(level2.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
                while (!isObscured && level3.MoveNext()) {
                    level4.Create(level3.Current, runtime.GetAtomizedName(101), runtime.GetAtomizedName(1));
                    while (!isObscured && level4.MoveNext()) {
                        flagIterator.Create(level4.Current, runtime.GetAtomizedName(102), runtime.GetAtomizedName(1));
                        while (!isObscured && flagIterator.MoveNext()) {
                            // string.Equals is an ordinal, case-sensitive comparison, so only the
                            // exact text "True" counts. A later non-matching node cannot reset the
                            // flag, because the loops exit as soon as it is true.
                            isObscured = string.Equals(flagIterator.Current.Value, "True");
                        }
                    }
                }
            }
        }

        // When no flag matched, no oscuramento element is written at all, and control goes
        // straight to the call to an.
        if (isObscured) {
            // The namespace declarations that follow are written on this element before any
            // content starts, which the writer requires: declarations must come before child
            // elements or text.
            output.WriteStartElementLocalName("oscuramento");
            output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
            output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
            output.WriteNamespaceDeclarationUnchecked("my", "my:my");

            // Each of the five cause searches walks the same path as the first search, changing
            // only the leaf name index (103 to 107). Each search is independent, so any
            // combination of the five cause codes can be written.
            bool hasReason10 = false;
            // The iterators are recreated from context because the earlier walk left them
            // exhausted or partway through.
            level1.Create(context, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!hasReason10 && level1.MoveNext()) {
                level2.Create(level1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                while (!hasReason10 && level2.MoveNext()) {
                    level3.Create(level2.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
                    while (!hasReason10 && level3.MoveNext()) {
                        level4.Create(level3.Current, runtime.GetAtomizedName(101), runtime.GetAtomizedName(1));
                        while (!hasReason10 && level4.MoveNext()) {
                            flagIterator.Create(level4.Current, runtime.GetAtomizedName(103), runtime.GetAtomizedName(1));
                            while (!hasReason10 && flagIterator.MoveNext()) {
                                // Unlike the first check, this compares against lowercase "true",
                                // again ordinal and case-sensitive.
                                hasReason10 = string.Equals(flagIterator.Current.Value, "true");
                            }
                        }
                    }
                }
            }
            // Cause blocks are emitted in the fixed order 10, 20, 30, 40, 50, whatever the order
            // of the flags in the input. For example, flags for 40 and 10 yield a 10 block
            // followed by a 40 block.
            if (hasReason10) {
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("tipoOscuramento");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("codiceCausaleOscuramento");
                output.StartElementContentUnchecked();
                // Each cause writes one tipoOscuramento child holding a codiceCausaleOscuramento
                // whose text is the literal code.
                output.WriteStringUnchecked("10");
                output.WriteEndElementUnchecked("codiceCausaleOscuramento");
                output.WriteEndElementUnchecked("tipoOscuramento");
            }

            // This search is the same as the previous one, except that the leaf name index is 104
            // and the emitted code is "20".
            bool hasReason20 = false;
            level1.Create(context, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!hasReason20 && level1.MoveNext()) {
                level2.Create(level1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                while (!hasReason20 && level2.MoveNext()) {
                    level3.Create(level2.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
                    while (!hasReason20 && level3.MoveNext()) {
                        level4.Create(level3.Current, runtime.GetAtomizedName(101), runtime.GetAtomizedName(1));
                        while (!hasReason20 && level4.MoveNext()) {
                            flagIterator.Create(level4.Current, runtime.GetAtomizedName(104), runtime.GetAtomizedName(1));
                            while (!hasReason20 && flagIterator.MoveNext()) {
                                hasReason20 = string.Equals(flagIterator.Current.Value, "true");
                            }
                        }
                    }
                }
            }
            // This block opens its wrapper with WriteStartElementLocalName and closes it with the
            // plain WriteEndElement, whereas the block for "10" uses the unchecked start call and
            // a named end call.
            if (hasReason20) {
                output.WriteStartElementLocalName("tipoOscuramento");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("codiceCausaleOscuramento");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("20");
                output.WriteEndElementUnchecked("codiceCausaleOscuramento");
                // Closes tipoOscuramento. The inner codiceCausaleOscuramento was already closed on
                // the line above.
                output.WriteEndElement();
            }

            // This search uses leaf name index 105 and, on a match, emits code "30".
            bool hasReason30 = false;
            level1.Create(context, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!hasReason30 && level1.MoveNext()) {
                level2.Create(level1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                while (!hasReason30 && level2.MoveNext()) {
                    level3.Create(level2.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
                    while (!hasReason30 && level3.MoveNext()) {
                        level4.Create(level3.Current, runtime.GetAtomizedName(101), runtime.GetAtomizedName(1));
                        while (!hasReason30 && level4.MoveNext()) {
                            flagIterator.Create(level4.Current, runtime.GetAtomizedName(105), runtime.GetAtomizedName(1));
                            while (!hasReason30 && flagIterator.MoveNext()) {
                                hasReason30 = string.Equals(flagIterator.Current.Value, "true");
                            }
                        }
                    }
                }
            }
            if (hasReason30) {
                output.WriteStartElementLocalName("tipoOscuramento");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("codiceCausaleOscuramento");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("30");
                output.WriteEndElementUnchecked("codiceCausaleOscuramento");
                output.WriteEndElement();
            }

            // This search uses leaf name index 106 and, on a match, emits code "40".
            bool hasReason40 = false;
            level1.Create(context, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!hasReason40 && level1.MoveNext()) {
                level2.Create(level1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                while (!hasReason40 && level2.MoveNext()) {
                    level3.Create(level2.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
                    while (!hasReason40 && level3.MoveNext()) {
                        level4.Create(level3.Current, runtime.GetAtomizedName(101), runtime.GetAtomizedName(1));
                        while (!hasReason40 && level4.MoveNext()) {
                            flagIterator.Create(level4.Current, runtime.GetAtomizedName(106), runtime.GetAtomizedName(1));
                            while (!hasReason40 && flagIterator.MoveNext()) {
                                hasReason40 = string.Equals(flagIterator.Current.Value, "true");
                            }
                        }
                    }
                }
            }
            if (hasReason40) {
                output.WriteStartElementLocalName("tipoOscuramento");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("codiceCausaleOscuramento");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("40");
                output.WriteEndElementUnchecked("codiceCausaleOscuramento");
                output.WriteEndElement();
            }

            // This search uses leaf name index 107 and, on a match, emits code "50".
            bool hasReason50 = false;
            level1.Create(context, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!hasReason50 && level1.MoveNext()) {
                level2.Create(level1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                while (!hasReason50 && level2.MoveNext()) {
                    level3.Create(level2.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
                    while (!hasReason50 && level3.MoveNext()) {
                        level4.Create(level3.Current, runtime.GetAtomizedName(101), runtime.GetAtomizedName(1));
                        while (!hasReason50 && level4.MoveNext()) {
                            flagIterator.Create(level4.Current, runtime.GetAtomizedName(107), runtime.GetAtomizedName(1));
                            while (!hasReason50 && flagIterator.MoveNext()) {
                                hasReason50 = string.Equals(flagIterator.Current.Value, "true");
                            }
                        }
                    }
                }
            }
            if (hasReason50) {
                output.WriteStartElementLocalName("tipoOscuramento");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("codiceCausaleOscuramento");
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("50");
                output.WriteEndElementUnchecked("codiceCausaleOscuramento");
                output.WriteEndElement();
            }

            // Closes oscuramento. This is only reached inside the isObscured branch, so every
            // start written above is matched by an end.
            output.WriteEndElement();
        }

        // The forwarded arguments are passed in the reverse order of am's own parameter list, from
        // codiceEsenzione back to nome_prodotto. A change to either signature must keep this
        // mapping aligned.
        an(runtime, context, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, scheda_ammissione, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione, versione_prodotto, nome_prodotto);
    }
}
