/*
 * Streams a run of sibling elements into the runtime's current XmlQueryOutput, filling each from
 * text found under the context navigator. ab writes provinciaMedico, telefonoMedico,
 * specialClinica and numIscrizAlbo, then hands off to ac. ac writes testoQuesitoDiagnostico, an
 * always-empty codQuesitoDiagnostico, an optional contatorePAI/nrProtocollo pair and empty
 * testata1/testata2, then calls ad. Each lookup walks nested child-element iterators from the
 * context and keeps the first match it reaches, falling back to an empty string. The whole chain
 * writes through one shared output, so element order follows call order, and each element is
 * closed before the next one opens.
 */
#pragma warning disable 1591

public static partial class NormeVio {
    
    /// <summary>
    /// Writes the four doctor elements in a fixed order. The navigator parameters other than the
    /// runtime and the context are carried through to ac. ac declares them in the opposite order,
    /// so the arguments in the final call must follow ac's order, not ab's.
    /// </summary>
    private static void ab(System.Xml.Xsl.Runtime.XmlQueryRuntime ingresso, System.Xml.XPath.XPathNavigator contesto, System.Xml.XPath.XPathNavigator id_prescrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator nota_prescizione) {
        // Each lookup has its own set of iterators, one per level of its element path.
        // ElementContentIterator is a struct, so default leaves it unbound until Create ties it to
        // a parent navigator and a child name.
        System.Xml.Xsl.Runtime.ElementContentIterator provinciaLivello1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator provinciaLivello2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator provinciaLivello3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator provinciaLivello4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator provinciaLivello5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator provinciaLivello6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator telefonoLivello1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator telefonoLivello2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator telefonoLivello3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator telefonoLivello4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator telefonoLivello5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator rilettoLivello1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator rilettoLivello2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator rilettoLivello3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator rilettoLivello4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator rilettoLivello5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator alternativoLivello1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator alternativoLivello2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator alternativoLivello3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator alternativoLivello4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator alternativoLivello5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator specialitaLivello1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator specialitaLivello2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator specialitaLivello3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator specialitaLivello4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator alboLivello1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator alboLivello2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator alboLivello3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator alboLivello4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Local handle on the current writer. The RTF calls further down reassign it through out
        // parameters, while the uscita* aliases keep the writer that was active when each element
        // was opened.
        System.Xml.Xsl.Runtime.XmlQueryOutput _output = ingresso.Output;
        // Elements are opened by local name. The same eight prefix declarations are then repeated
        // on every element this code writes, and they must come before
        // StartElementContentUnchecked because namespace declarations belong to the open start
        // tag.
        _output.WriteStartElementLocalName("provinciaMedico");
        _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        _output.StartElementContentUnchecked();
        // Alias taken before any RTF redirection, so the text below lands inside provinciaMedico.
        System.Xml.Xsl.Runtime.XmlQueryOutput uscitaProvincia = (_output);
        // Stays empty when the path has no match, which gives an empty provinciaMedico element
        // rather than a missing one.
        System.String valoreProvincia = "";
        bool trovataProvincia = false;
        // Walks five nested levels of child elements, each chosen by an atomized local name and
        // namespace from the runtime's name table. The trovataProvincia flag sits in every loop
        // condition, so all levels stop at the first match and later siblings are ignored.
        provinciaLivello1.Create(contesto, ingresso.GetAtomizedName(5), ingresso.GetAtomizedName(1));
        while (!trovataProvincia && provinciaLivello1.MoveNext()) {
            provinciaLivello2.Create(provinciaLivello1.Current, ingresso.GetAtomizedName(32), ingresso.GetAtomizedName(1));
            while (!trovataProvincia && provinciaLivello2.MoveNext()) {
                provinciaLivello3.Create(provinciaLivello2.Current, ingresso.GetAtomizedName(33), ingresso.GetAtomizedName(1));
                while (!trovataProvincia && provinciaLivello3.MoveNext()) {
                    provinciaLivello4.Create(provinciaLivello3.Current, ingresso.GetAtomizedName(24), ingresso.GetAtomizedName(1));
                    while (!trovataProvincia && provinciaLivello4.MoveNext()) {
                        provinciaLivello5.Create(provinciaLivello4.Current, ingresso.GetAtomizedName(25), ingresso.GetAtomizedName(1));
                        while (!trovataProvincia && provinciaLivello5.MoveNext()) {
                            provinciaLivello6.Create(provinciaLivello5.Current, ingresso.GetAtomizedName(31), ingresso.GetAtomizedName(1));
                            // Only the first matching child of the current level-five node is
                            // tried. If it is absent, the enclosing loops move on to the next
                            // candidate parent.
                            if (provinciaLivello6.MoveNext()) {
                                valoreProvincia = provinciaLivello6.Current.Value;
                                trovataProvincia = true;
                            }
                        }
                    }
                }
            }
        }
        // NormalizeSpace trims the ends and collapses inner whitespace runs, e.g. '  MI  ' becomes
        // 'MI' and 'A   B' becomes 'A B'.
        uscitaProvincia.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(valoreProvincia));
        _output.WriteEndElement();
        // telefonoMedico reads a primary leaf and falls back to a second leaf under the same path
        // prefix only when the primary is blank. It strips the spaces and then adds a prefix
        // marker.
        _output.WriteStartElementLocalName("telefonoMedico");
        _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        _output.StartElementContentUnchecked();
        System.Xml.Xsl.Runtime.XmlQueryOutput uscitaTelefono = (_output);
        // Same object as ingresso, used here for TextRtfConstruction.
        System.Xml.Xsl.Runtime.XmlQueryRuntime runtimeTelefono = (ingresso);
        System.String telefonoPrincipale = "";
        bool trovatoTelefono = false;
        // This first pass reads the primary leaf only to decide which of the two sources to use.
        telefonoLivello1.Create(contesto, ingresso.GetAtomizedName(5), ingresso.GetAtomizedName(1));
        while (!trovatoTelefono && telefonoLivello1.MoveNext()) {
            telefonoLivello2.Create(telefonoLivello1.Current, ingresso.GetAtomizedName(32), ingresso.GetAtomizedName(1));
            while (!trovatoTelefono && telefonoLivello2.MoveNext()) {
                telefonoLivello3.Create(telefonoLivello2.Current, ingresso.GetAtomizedName(33), ingresso.GetAtomizedName(1));
                while (!trovatoTelefono && telefonoLivello3.MoveNext()) {
                    telefonoLivello4.Create(telefonoLivello3.Current, ingresso.GetAtomizedName(18), ingresso.GetAtomizedName(1));
                    while (!trovatoTelefono && telefonoLivello4.MoveNext()) {
                        telefonoLivello5.Create(telefonoLivello4.Current, ingresso.GetAtomizedName(34), ingresso.GetAtomizedName(1));
                        if (telefonoLivello5.MoveNext()) {
                            telefonoPrincipale = telefonoLivello5.Current.Value;
                            trovatoTelefono = true;
                        }
                    }
                }
            }
        }
        System.String telefonoPulito;
        // Applying NormalizeSpace twice gives the same result as applying it once. The test is
        // true when the primary value has any non-whitespace character, so a missing leaf or one
        // holding only spaces goes to the else branch.
        if (System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(telefonoPrincipale)).Length > 0) {
            System.String telefonoRiletto = "";
            bool trovatoRiletto = false;
            // Repeats the first pass's path walk and so reaches the same first match. Its value,
            // not telefonoPrincipale, is the one that gets cleaned.
            rilettoLivello1.Create(contesto, ingresso.GetAtomizedName(5), ingresso.GetAtomizedName(1));
            while (!trovatoRiletto && rilettoLivello1.MoveNext()) {
                rilettoLivello2.Create(rilettoLivello1.Current, ingresso.GetAtomizedName(32), ingresso.GetAtomizedName(1));
                while (!trovatoRiletto && rilettoLivello2.MoveNext()) {
                    rilettoLivello3.Create(rilettoLivello2.Current, ingresso.GetAtomizedName(33), ingresso.GetAtomizedName(1));
                    while (!trovatoRiletto && rilettoLivello3.MoveNext()) {
                        rilettoLivello4.Create(rilettoLivello3.Current, ingresso.GetAtomizedName(18), ingresso.GetAtomizedName(1));
                        while (!trovatoRiletto && rilettoLivello4.MoveNext()) {
                            rilettoLivello5.Create(rilettoLivello4.Current, ingresso.GetAtomizedName(34), ingresso.GetAtomizedName(1));
                            if (rilettoLivello5.MoveNext()) {
                                telefonoRiletto = rilettoLivello5.Current.Value;
                                trovatoRiletto = true;
                            }
                        }
                    }
                }
            }
            // Normalizes, then Translate deletes every remaining space, e.g. ' 02  1234 5678 '
            // becomes '02 1234 5678' and then '0212345678'.
            telefonoPulito = System.Xml.Xsl.Runtime.XsltFunctions.Translate(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(telefonoRiletto), " ", "");
        }
        else {
            // Fallback path: the same first four levels, with a different name index at the last
            // level.
            System.String telefonoAlternativo = "";
            bool trovatoAlternativo = false;
            alternativoLivello1.Create(contesto, ingresso.GetAtomizedName(5), ingresso.GetAtomizedName(1));
            while (!trovatoAlternativo && alternativoLivello1.MoveNext()) {
                alternativoLivello2.Create(alternativoLivello1.Current, ingresso.GetAtomizedName(32), ingresso.GetAtomizedName(1));
                while (!trovatoAlternativo && alternativoLivello2.MoveNext()) {
                    alternativoLivello3.Create(alternativoLivello2.Current, ingresso.GetAtomizedName(33), ingresso.GetAtomizedName(1));
                    while (!trovatoAlternativo && alternativoLivello3.MoveNext()) {
                        alternativoLivello4.Create(alternativoLivello3.Current, ingresso.GetAtomizedName(18), ingresso.GetAtomizedName(1));
                        while (!trovatoAlternativo && alternativoLivello4.MoveNext()) {
                            alternativoLivello5.Create(alternativoLivello4.Current, ingresso.GetAtomizedName(35), ingresso.GetAtomizedName(1));
                            if (alternativoLivello5.MoveNext()) {
                                telefonoAlternativo = alternativoLivello5.Current.Value;
                                trovatoAlternativo = true;
                            }
                        }
                    }
                }
            }
            // Same cleaning as the primary branch. If the fallback leaf is also absent,
            // telefonoPulito is an empty string.
            telefonoPulito = System.Xml.Xsl.Runtime.XsltFunctions.Translate(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(telefonoAlternativo), " ", "");
        }
        // Wraps the cleaned string as a text navigator, because u and t below take a navigator
        // argument.
        System.Xml.XPath.XPathNavigator telefonoRtf = runtimeTelefono.TextRtfConstruction(telefonoPulito, @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/NormeVio.xsl");
        System.String telefonoFormattato;
        // A value already starting with '+' goes to u. Anything else, including an empty string,
        // takes the else branch and receives the literal prefix.
        if (System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(telefonoRtf.Value, "+")) {
            // Redirects _output into a temporary result tree. Everything u writes goes there until
            // EndRtfConstruction restores the previous writer into _output.
            ingresso.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/NormeVio.xsl", out _output);
            u(ingresso, telefonoRtf, "+|");
            // The string value of the captured tree becomes the phone text. Start and End must
            // stay paired before anything is written to telefonoMedico, otherwise the text would
            // land in the temporary tree.
            telefonoFormattato = ingresso.EndRtfConstruction(out _output).Value;
        }
        else {
            // Values without a leading '+' get this literal in front of whatever t writes, e.g.
            // '0212345678' yields '+39|' followed by t's output for that navigator.
            System.String prefisso = ("+39|");
            ingresso.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/NormeVio.xsl", out _output);
            t(ingresso, telefonoRtf);
            // The concatenation happens after EndRtfConstruction, so the prefix itself is never
            // passed through t.
            telefonoFormattato = prefisso + ingresso.EndRtfConstruction(out _output).Value;
        }
        // Writes through the alias captured before redirection. _output points at the same writer
        // again by now, so the following WriteEndElement closes telefonoMedico.
        uscitaTelefono.WriteStringUnchecked(telefonoFormattato);
        _output.WriteEndElement();
        // specialClinica uses a four-level lookup with the shared three-level prefix and its own
        // leaf name, with the same first-match rule as the province.
        _output.WriteStartElementLocalName("specialClinica");
        _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        _output.StartElementContentUnchecked();
        System.Xml.Xsl.Runtime.XmlQueryOutput uscitaSpecialita = (_output);
        System.String valoreSpecialita = "";
        bool trovataSpecialita = false;
        specialitaLivello1.Create(contesto, ingresso.GetAtomizedName(5), ingresso.GetAtomizedName(1));
        while (!trovataSpecialita && specialitaLivello1.MoveNext()) {
            specialitaLivello2.Create(specialitaLivello1.Current, ingresso.GetAtomizedName(32), ingresso.GetAtomizedName(1));
            while (!trovataSpecialita && specialitaLivello2.MoveNext()) {
                specialitaLivello3.Create(specialitaLivello2.Current, ingresso.GetAtomizedName(33), ingresso.GetAtomizedName(1));
                while (!trovataSpecialita && specialitaLivello3.MoveNext()) {
                    specialitaLivello4.Create(specialitaLivello3.Current, ingresso.GetAtomizedName(36), ingresso.GetAtomizedName(1));
                    if (specialitaLivello4.MoveNext()) {
                        valoreSpecialita = specialitaLivello4.Current.Value;
                        trovataSpecialita = true;
                    }
                }
            }
        }
        // Normalized like the province. No match gives an empty element.
        uscitaSpecialita.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(valoreSpecialita));
        _output.WriteEndElement();
        // numIscrizAlbo has the same shape as specialClinica with a different leaf name and the
        // same whitespace normalization.
        _output.WriteStartElementLocalName("numIscrizAlbo");
        _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        _output.StartElementContentUnchecked();
        System.Xml.Xsl.Runtime.XmlQueryOutput uscitaAlbo = (_output);
        System.String valoreAlbo = "";
        bool trovatoAlbo = false;
        alboLivello1.Create(contesto, ingresso.GetAtomizedName(5), ingresso.GetAtomizedName(1));
        while (!trovatoAlbo && alboLivello1.MoveNext()) {
            alboLivello2.Create(alboLivello1.Current, ingresso.GetAtomizedName(32), ingresso.GetAtomizedName(1));
            while (!trovatoAlbo && alboLivello2.MoveNext()) {
                alboLivello3.Create(alboLivello2.Current, ingresso.GetAtomizedName(33), ingresso.GetAtomizedName(1));
                while (!trovatoAlbo && alboLivello3.MoveNext()) {
                    alboLivello4.Create(alboLivello3.Current, ingresso.GetAtomizedName(37), ingresso.GetAtomizedName(1));
                    if (alboLivello4.MoveNext()) {
                        valoreAlbo = alboLivello4.Current.Value;
                        trovatoAlbo = true;
                    }
                }
            }
        }
        uscitaAlbo.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(valoreAlbo));
        _output.WriteEndElement();
        // Continues the output in ac. The arguments follow ac's reversed parameter order, so each
        // parameter name binds to the same navigator it had here.
        ac(ingresso, contesto, nota_prescizione, codice_motivo_per_non_sostituibile, quesito_diagnostico, quesito, tipologia_della_ricetta_siss, tipologia_della_ricetta_mw, id_prescrizione);
    }
    
    /// <summary>
    /// Writes the diagnostic question text and an empty code element. When some flag leaf in the
    /// input equals "true", it also writes the PAI counter and the protocol number. It then writes
    /// two empty header elements and calls ad. quesito_diagnostico supplies the text, and the other
    /// navigators are passed on to ad in ab's original order.
    /// </summary>
    private static void ac(System.Xml.Xsl.Runtime.XmlQueryRuntime ingresso, System.Xml.XPath.XPathNavigator contesto, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator id_prescrizione) {
        // Three lookups share the same three-level prefix from the context but use separate
        // iterator sets, so no lookup disturbs another's position.
        System.Xml.Xsl.Runtime.ElementContentIterator anagraficheLivello1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator anagraficheLivello2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator anagraficheLivello3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator anagraficheLivello4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator paiLivello1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator paiLivello2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator paiLivello3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator paiLivello4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator protocolloLivello1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator protocolloLivello2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator protocolloLivello3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator protocolloLivello4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryOutput _output = ingresso.Output;
        // The start tag is always written, but content is opened only in the else branch, so the
        // element ends up empty when the test below holds.
        _output.WriteStartElementLocalName("testoQuesitoDiagnostico");
        _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // XPath substring is 1-based, so this takes the first two characters and asks whether they
        // occur anywhere in the literal '1.2.3.4.'. '1.abc' gives '1.', and '3.4' gives '3.'; both
        // are found, so no text is written. 'Dolore' gives 'Do', which is not found, so the text
        // is written. An empty value gives '', which contains() always finds, so it also yields an
        // empty element.
        if (System.Xml.Xsl.Runtime.XsltFunctions.Contains("1.2.3.4.", System.Xml.Xsl.Runtime.XsltFunctions.Substring(quesito_diagnostico.Value, 1, 2))) {
        }
        else {
            // Opens content only for values that failed the prefix test above.
            _output.StartElementContentUnchecked();
            // Writes at most characters 1 to 256. A 300-character text is cut to 256, and a
            // shorter one is written whole.
            _output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Substring(quesito_diagnostico.Value, 1, 256));
        }
        _output.WriteEndElement();
        // codQuesitoDiagnostico is always written with no content.
        _output.WriteStartElementLocalName("codQuesitoDiagnostico");
        _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        _output.WriteEndElement();
        // Becomes true when any element at this four-level path from the context has a string
        // value exactly equal to 'true'.
        bool anagraficheAttive = false;
        anagraficheLivello1.Create(contesto, ingresso.GetAtomizedName(11), ingresso.GetAtomizedName(1));
        while (!anagraficheAttive && anagraficheLivello1.MoveNext()) {
            anagraficheLivello2.Create(anagraficheLivello1.Current, ingresso.GetAtomizedName(12), ingresso.GetAtomizedName(1));
            while (!anagraficheAttive && anagraficheLivello2.MoveNext()) {
                anagraficheLivello3.Create(anagraficheLivello2.Current, ingresso.GetAtomizedName(38), ingresso.GetAtomizedName(1));
                while (!anagraficheAttive && anagraficheLivello3.MoveNext()) {
                    anagraficheLivello4.Create(anagraficheLivello3.Current, ingresso.GetAtomizedName(39), ingresso.GetAtomizedName(1));
                    while (!anagraficheAttive && anagraficheLivello4.MoveNext()) {
                        // Ordinal, case-sensitive comparison with no trimming, so 'True', 'TRUE'
                        // or ' true' do not count. Unlike the other lookups, every node at the
                        // last level is tested rather than only the first.
                        if (System.String.Equals(anagraficheLivello4.Current.Value, "true")) {
                            anagraficheAttive = true;
                        }
                    }
                }
            }
        }
        // Both optional elements are emitted together or not at all. When the flag stays false,
        // neither contatorePAI nor nrProtocollo appears.
        if (anagraficheAttive) {
            _output.WriteStartElementLocalName("contatorePAI");
            _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
            _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
            _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
            _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
            _output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput uscitaPai = (_output);
            System.String valorePai = "";
            bool trovatoPai = false;
            // Restarts from the context rather than from the node that held 'true'. The value
            // therefore comes from the first level-three node that has this child, which may be in
            // a different branch from the flagged one.
            paiLivello1.Create(contesto, ingresso.GetAtomizedName(11), ingresso.GetAtomizedName(1));
            while (!trovatoPai && paiLivello1.MoveNext()) {
                paiLivello2.Create(paiLivello1.Current, ingresso.GetAtomizedName(12), ingresso.GetAtomizedName(1));
                while (!trovatoPai && paiLivello2.MoveNext()) {
                    paiLivello3.Create(paiLivello2.Current, ingresso.GetAtomizedName(38), ingresso.GetAtomizedName(1));
                    while (!trovatoPai && paiLivello3.MoveNext()) {
                        paiLivello4.Create(paiLivello3.Current, ingresso.GetAtomizedName(40), ingresso.GetAtomizedName(1));
                        if (paiLivello4.MoveNext()) {
                            valorePai = paiLivello4.Current.Value;
                            trovatoPai = true;
                        }
                    }
                }
            }
            // Written without NormalizeSpace, so whitespace from the input is kept. A missing
            // child gives an empty element.
            uscitaPai.WriteStringUnchecked(valorePai);
            _output.WriteEndElement();
            _output.WriteStartElementLocalName("nrProtocollo");
            _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
            _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
            _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
            _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
            _output.StartElementContentUnchecked();
            System.Xml.Xsl.Runtime.XmlQueryOutput uscitaProtocollo = (_output);
            System.String valoreProtocollo = "";
            bool trovatoProtocollo = false;
            // Same walk as the PAI counter with a different leaf name. It too may read from a
            // different branch than the flagged node.
            protocolloLivello1.Create(contesto, ingresso.GetAtomizedName(11), ingresso.GetAtomizedName(1));
            while (!trovatoProtocollo && protocolloLivello1.MoveNext()) {
                protocolloLivello2.Create(protocolloLivello1.Current, ingresso.GetAtomizedName(12), ingresso.GetAtomizedName(1));
                while (!trovatoProtocollo && protocolloLivello2.MoveNext()) {
                    protocolloLivello3.Create(protocolloLivello2.Current, ingresso.GetAtomizedName(38), ingresso.GetAtomizedName(1));
                    while (!trovatoProtocollo && protocolloLivello3.MoveNext()) {
                        protocolloLivello4.Create(protocolloLivello3.Current, ingresso.GetAtomizedName(41), ingresso.GetAtomizedName(1));
                        if (protocolloLivello4.MoveNext()) {
                            valoreProtocollo = protocolloLivello4.Current.Value;
                            trovatoProtocollo = true;
                        }
                    }
                }
            }
            // Also written without normalization, so an absent leaf gives an empty nrProtocollo.
            uscitaProtocollo.WriteStringUnchecked(valoreProtocollo);
            _output.WriteEndElement();
        }
        // testata1 and testata2 are always emitted empty and come after the optional pair, so they
        // are written whatever the flag's value.
        _output.WriteStartElementLocalName("testata1");
        _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        _output.WriteEndElement();
        _output.WriteStartElementLocalName("testata2");
        _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        _output.WriteEndElement();
        // Hands off to ad with the navigators back in ab's original order.
        ad(ingresso, contesto, id_prescrizione, tipologia_della_ricetta_mw, tipologia_della_ricetta_siss, quesito, quesito_diagnostico, codice_motivo_per_non_sostituibile, nota_prescizione);
    }
}
