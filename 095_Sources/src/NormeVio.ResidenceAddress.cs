/*
 * Writes seven sibling elements, from indirizzoDomicilioCittadino through numTessSasn, into the
 * query's XML output, then hands control to bb. Each element follows the same steps: open it,
 * declare the same eight namespace prefixes, start content, then find one value in the input tree
 * under _context and write it as text. Each value is found by walking a fixed chain of
 * child-element names and taking the string value of the first match, or empty text when nothing
 * matches. Street and city text are cut to 40 and 35 characters, and the other values are written
 * whole. numTessSasn gets content only when tipologia_della_ricetta_siss is exactly NA or ND.
 */
using System;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class NormeVio {
    /// <summary>
    /// Of the data parameters, only tipologia_della_ricetta_siss is read here, and every one is
    /// handed to bb at the end. _context must sit on the node where the name paths start, because
    /// each search begins with its children. tipologia_della_ricetta_siss must not be null, because
    /// its Value is read directly.
    /// </summary>
    private static void ba(XmlQueryRuntime _runtime, XPathNavigator _context, XPathNavigator id_prescrizione, XPathNavigator tipo_di_prescrizione, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipo_modulo, XPathNavigator flagRicElettronica, XPathNavigator generaPromemoria, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator medico_titolare_cf, XPathNavigator medico_firmatario_cf, XPathNavigator tipo_visita, XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, XPathNavigator data_nascita_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator codice_asl_assistito, XPathNavigator quesito, XPathNavigator quesito_diagnostico, XPathNavigator nota_prescizione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator oscurata, XPathNavigator isEsenzionePerPatologia, XPathNavigator flagEsenzionePatologia, XPathNavigator codiceEsenzioneConICD9, XPathNavigator codiceEsenzione) {
        // Each value search has its own set of iterator structs, one per level of its path. They
        // start as default and become usable only after Create, which is called again for each
        // parent node so that a level restarts at that parent's first matching child.
        ElementContentIterator streetIter0 = default(ElementContentIterator);
        ElementContentIterator streetIter1 = default(ElementContentIterator);
        ElementContentIterator streetIter2 = default(ElementContentIterator);
        ElementContentIterator streetIter3 = default(ElementContentIterator);
        ElementContentIterator streetIter4 = default(ElementContentIterator);
        ElementContentIterator streetIter5 = default(ElementContentIterator);
        ElementContentIterator civicIter0 = default(ElementContentIterator);
        ElementContentIterator civicIter1 = default(ElementContentIterator);
        ElementContentIterator civicIter2 = default(ElementContentIterator);
        ElementContentIterator civicIter3 = default(ElementContentIterator);
        ElementContentIterator civicIter4 = default(ElementContentIterator);
        ElementContentIterator civicIter5 = default(ElementContentIterator);
        ElementContentIterator cityIdIter0 = default(ElementContentIterator);
        ElementContentIterator cityIdIter1 = default(ElementContentIterator);
        ElementContentIterator cityIdIter2 = default(ElementContentIterator);
        ElementContentIterator cityIdIter3 = default(ElementContentIterator);
        ElementContentIterator cityIdIter4 = default(ElementContentIterator);
        ElementContentIterator cityIdIter5 = default(ElementContentIterator);
        ElementContentIterator cityIter0 = default(ElementContentIterator);
        ElementContentIterator cityIter1 = default(ElementContentIterator);
        ElementContentIterator cityIter2 = default(ElementContentIterator);
        ElementContentIterator cityIter3 = default(ElementContentIterator);
        ElementContentIterator cityIter4 = default(ElementContentIterator);
        ElementContentIterator cityIter5 = default(ElementContentIterator);
        ElementContentIterator zipIter0 = default(ElementContentIterator);
        ElementContentIterator zipIter1 = default(ElementContentIterator);
        ElementContentIterator zipIter2 = default(ElementContentIterator);
        ElementContentIterator zipIter3 = default(ElementContentIterator);
        ElementContentIterator zipIter4 = default(ElementContentIterator);
        ElementContentIterator zipIter5 = default(ElementContentIterator);
        ElementContentIterator provinceIter0 = default(ElementContentIterator);
        ElementContentIterator provinceIter1 = default(ElementContentIterator);
        ElementContentIterator provinceIter2 = default(ElementContentIterator);
        ElementContentIterator provinceIter3 = default(ElementContentIterator);
        ElementContentIterator provinceIter4 = default(ElementContentIterator);
        ElementContentIterator provinceIter5 = default(ElementContentIterator);
        // The card search needs only five iterators because its path is one level shorter than the
        // address paths.
        ElementContentIterator cardIter0 = default(ElementContentIterator);
        ElementContentIterator cardIter1 = default(ElementContentIterator);
        ElementContentIterator cardIter2 = default(ElementContentIterator);
        ElementContentIterator cardIter3 = default(ElementContentIterator);
        ElementContentIterator cardIter4 = default(ElementContentIterator);
        // Every write below goes through this one output object. The per-element aliases further
        // down refer to the same reference, so text goes into whichever element is open at the
        // time.
        XmlQueryOutput _output = _runtime.Output;
        // Opens the street element, which stays open until the WriteEndElement after the search,
        // so the written text becomes its only content.
        _output.WriteStartElementLocalName("indirizzoDomicilioCittadino");
        // The namespace declarations belong to the start tag and must be written before
        // StartElementContentUnchecked. Each of the seven elements repeats the same eight prefixes
        // and URIs.
        _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // After this call no more declarations can be added to the open element, and only content
        // follows.
        _output.StartElementContentUnchecked();
        XmlQueryOutput streetOutput = _output;
        // Starts empty, so the element is still written, with no text, when the path finds nothing
        // in the input.
        string street = "";
        // Set once a value is taken, and tested by every loop below so the whole nest stops at
        // that point.
        bool streetFound = false;
        // Level 0 lists the children of _context with atomized name 16 in the namespace of
        // atomized name 1. Every level of every search in this method uses that same namespace.
        streetIter0.Create(_context, _runtime.GetAtomizedName(16), _runtime.GetAtomizedName(1));
        // Because the found flag is in every loop condition, the first match in document order
        // wins and later matches are never read.
        while (!streetFound && streetIter0.MoveNext()) {
            // If a node at any level has no child with the next name, its loop simply ends and the
            // search moves to that node's next sibling one level up. For example, if the first
            // level-2 node has no name-24 child but the second has one, the street comes from
            // under the second.
            streetIter1.Create(streetIter0.Current, _runtime.GetAtomizedName(17), _runtime.GetAtomizedName(1));
            while (!streetFound && streetIter1.MoveNext()) {
                streetIter2.Create(streetIter1.Current, _runtime.GetAtomizedName(18), _runtime.GetAtomizedName(1));
                while (!streetFound && streetIter2.MoveNext()) {
                    streetIter3.Create(streetIter2.Current, _runtime.GetAtomizedName(24), _runtime.GetAtomizedName(1));
                    while (!streetFound && streetIter3.MoveNext()) {
                        streetIter4.Create(streetIter3.Current, _runtime.GetAtomizedName(25), _runtime.GetAtomizedName(1));
                        while (!streetFound && streetIter4.MoveNext()) {
                            // Created again for each level-4 node, so the name-26 lookup always
                            // reads the children of the current node and does not continue from
                            // the previous one.
                            streetIter5.Create(streetIter4.Current, _runtime.GetAtomizedName(26), _runtime.GetAtomizedName(1));
                            // The last level uses if rather than while, so only the first name-26
                            // child of the current level-4 node is checked.
                            if (streetIter5.MoveNext()) {
                                // Value is the element's string value, which joins all its
                                // descendant text, so any nested markup is flattened into plain
                                // text.
                                street = streetIter5.Current.Value;
                                streetFound = true;
                            }
                        }
                    }
                }
            }
        }
        // XPath substring with start 1 and length 40 keeps the first 40 characters. For example, a
        // 52-character street yields its first 40, a 12-character one is written whole, and the
        // empty default stays empty.
        streetOutput.WriteStringUnchecked(XsltFunctions.Substring(street, 1, 40));
        // Closes the street element, so the next element is opened as its sibling and not its
        // child.
        _output.WriteEndElement();
        // The civic element uses the same search as the street and differs only in the final name,
        // 27 instead of 26.
        _output.WriteStartElementLocalName("civicoDomicilioCittadino");
        _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        _output.StartElementContentUnchecked();
        XmlQueryOutput civicOutput = _output;
        string civic = "";
        bool civicFound = false;
        // The search starts again from _context with a fresh iterator chain. When several branches
        // match, the civic value can come from a different branch than the street did.
        civicIter0.Create(_context, _runtime.GetAtomizedName(16), _runtime.GetAtomizedName(1));
        while (!civicFound && civicIter0.MoveNext()) {
            civicIter1.Create(civicIter0.Current, _runtime.GetAtomizedName(17), _runtime.GetAtomizedName(1));
            while (!civicFound && civicIter1.MoveNext()) {
                civicIter2.Create(civicIter1.Current, _runtime.GetAtomizedName(18), _runtime.GetAtomizedName(1));
                while (!civicFound && civicIter2.MoveNext()) {
                    civicIter3.Create(civicIter2.Current, _runtime.GetAtomizedName(24), _runtime.GetAtomizedName(1));
                    while (!civicFound && civicIter3.MoveNext()) {
                        civicIter4.Create(civicIter3.Current, _runtime.GetAtomizedName(25), _runtime.GetAtomizedName(1));
                        while (!civicFound && civicIter4.MoveNext()) {
                            civicIter5.Create(civicIter4.Current, _runtime.GetAtomizedName(27), _runtime.GetAtomizedName(1));
                            if (civicIter5.MoveNext()) {
                                civic = civicIter5.Current.Value;
                                civicFound = true;
                            }
                        }
                    }
                }
            }
        }
        // Written without truncation, unlike street and city.
        civicOutput.WriteStringUnchecked(civic);
        _output.WriteEndElement();
        // The city identifier search ends on name 29. Everything else matches the street steps,
        // including empty text when nothing matches.
        _output.WriteStartElementLocalName("idComuneDomicilioCittadino");
        _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        _output.StartElementContentUnchecked();
        XmlQueryOutput cityIdOutput = _output;
        string cityId = "";
        bool cityIdFound = false;
        cityIdIter0.Create(_context, _runtime.GetAtomizedName(16), _runtime.GetAtomizedName(1));
        while (!cityIdFound && cityIdIter0.MoveNext()) {
            cityIdIter1.Create(cityIdIter0.Current, _runtime.GetAtomizedName(17), _runtime.GetAtomizedName(1));
            while (!cityIdFound && cityIdIter1.MoveNext()) {
                cityIdIter2.Create(cityIdIter1.Current, _runtime.GetAtomizedName(18), _runtime.GetAtomizedName(1));
                while (!cityIdFound && cityIdIter2.MoveNext()) {
                    cityIdIter3.Create(cityIdIter2.Current, _runtime.GetAtomizedName(24), _runtime.GetAtomizedName(1));
                    while (!cityIdFound && cityIdIter3.MoveNext()) {
                        cityIdIter4.Create(cityIdIter3.Current, _runtime.GetAtomizedName(25), _runtime.GetAtomizedName(1));
                        while (!cityIdFound && cityIdIter4.MoveNext()) {
                            cityIdIter5.Create(cityIdIter4.Current, _runtime.GetAtomizedName(29), _runtime.GetAtomizedName(1));
                            if (cityIdIter5.MoveNext()) {
                                cityId = cityIdIter5.Current.Value;
                                cityIdFound = true;
                            }
                        }
                    }
                }
            }
        }
        cityIdOutput.WriteStringUnchecked(cityId);
        _output.WriteEndElement();
        // The city name search ends on name 129 and, like the street, is trimmed before it is
        // written.
        _output.WriteStartElementLocalName("comuneDomicilioCittadino");
        _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        _output.StartElementContentUnchecked();
        XmlQueryOutput cityOutput = _output;
        string city = "";
        bool cityFound = false;
        cityIter0.Create(_context, _runtime.GetAtomizedName(16), _runtime.GetAtomizedName(1));
        while (!cityFound && cityIter0.MoveNext()) {
            cityIter1.Create(cityIter0.Current, _runtime.GetAtomizedName(17), _runtime.GetAtomizedName(1));
            while (!cityFound && cityIter1.MoveNext()) {
                cityIter2.Create(cityIter1.Current, _runtime.GetAtomizedName(18), _runtime.GetAtomizedName(1));
                while (!cityFound && cityIter2.MoveNext()) {
                    cityIter3.Create(cityIter2.Current, _runtime.GetAtomizedName(24), _runtime.GetAtomizedName(1));
                    while (!cityFound && cityIter3.MoveNext()) {
                        cityIter4.Create(cityIter3.Current, _runtime.GetAtomizedName(25), _runtime.GetAtomizedName(1));
                        while (!cityFound && cityIter4.MoveNext()) {
                            cityIter5.Create(cityIter4.Current, _runtime.GetAtomizedName(129), _runtime.GetAtomizedName(1));
                            if (cityIter5.MoveNext()) {
                                city = cityIter5.Current.Value;
                                cityFound = true;
                            }
                        }
                    }
                }
            }
        }
        // Keeps at most 35 characters, so a 40-character value loses its last 5 and a shorter one
        // is kept whole.
        cityOutput.WriteStringUnchecked(XsltFunctions.Substring(city, 1, 35));
        _output.WriteEndElement();
        // The CAP value ends on name 30 and is written as found, with no length limit.
        _output.WriteStartElementLocalName("CAPDomicilioCittadino");
        _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        _output.StartElementContentUnchecked();
        XmlQueryOutput zipOutput = _output;
        string zip = "";
        bool zipFound = false;
        zipIter0.Create(_context, _runtime.GetAtomizedName(16), _runtime.GetAtomizedName(1));
        while (!zipFound && zipIter0.MoveNext()) {
            zipIter1.Create(zipIter0.Current, _runtime.GetAtomizedName(17), _runtime.GetAtomizedName(1));
            while (!zipFound && zipIter1.MoveNext()) {
                zipIter2.Create(zipIter1.Current, _runtime.GetAtomizedName(18), _runtime.GetAtomizedName(1));
                while (!zipFound && zipIter2.MoveNext()) {
                    zipIter3.Create(zipIter2.Current, _runtime.GetAtomizedName(24), _runtime.GetAtomizedName(1));
                    while (!zipFound && zipIter3.MoveNext()) {
                        zipIter4.Create(zipIter3.Current, _runtime.GetAtomizedName(25), _runtime.GetAtomizedName(1));
                        while (!zipFound && zipIter4.MoveNext()) {
                            zipIter5.Create(zipIter4.Current, _runtime.GetAtomizedName(30), _runtime.GetAtomizedName(1));
                            if (zipIter5.MoveNext()) {
                                zip = zipIter5.Current.Value;
                                zipFound = true;
                            }
                        }
                    }
                }
            }
        }
        zipOutput.WriteStringUnchecked(zip);
        _output.WriteEndElement();
        // The province search ends on name 31, and its value is also written untrimmed.
        _output.WriteStartElementLocalName("provinciaDomicilioCittadino");
        _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        _output.StartElementContentUnchecked();
        XmlQueryOutput provinceOutput = _output;
        string province = "";
        bool provinceFound = false;
        provinceIter0.Create(_context, _runtime.GetAtomizedName(16), _runtime.GetAtomizedName(1));
        while (!provinceFound && provinceIter0.MoveNext()) {
            provinceIter1.Create(provinceIter0.Current, _runtime.GetAtomizedName(17), _runtime.GetAtomizedName(1));
            while (!provinceFound && provinceIter1.MoveNext()) {
                provinceIter2.Create(provinceIter1.Current, _runtime.GetAtomizedName(18), _runtime.GetAtomizedName(1));
                while (!provinceFound && provinceIter2.MoveNext()) {
                    provinceIter3.Create(provinceIter2.Current, _runtime.GetAtomizedName(24), _runtime.GetAtomizedName(1));
                    while (!provinceFound && provinceIter3.MoveNext()) {
                        provinceIter4.Create(provinceIter3.Current, _runtime.GetAtomizedName(25), _runtime.GetAtomizedName(1));
                        while (!provinceFound && provinceIter4.MoveNext()) {
                            provinceIter5.Create(provinceIter4.Current, _runtime.GetAtomizedName(31), _runtime.GetAtomizedName(1));
                            if (provinceIter5.MoveNext()) {
                                province = provinceIter5.Current.Value;
                                provinceFound = true;
                            }
                        }
                    }
                }
            }
        }
        provinceOutput.WriteStringUnchecked(province);
        _output.WriteEndElement();
        // numTessSasn is always emitted with its namespace declarations. Only its content depends
        // on the test below.
        _output.WriteStartElementLocalName("numTessSasn");
        _output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        _output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        _output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        _output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        _output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        _output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        _output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        _output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // string.Equals on two strings is an ordinal, case-sensitive comparison, so only exactly
        // NA or ND pass. Values such as na, or a null Value, skip the content block.
        if (string.Equals(tipologia_della_ricetta_siss.Value, "NA") || string.Equals(tipologia_della_ricetta_siss.Value, "ND")) {
            // Content is started only inside this branch. When the test fails, the element is
            // closed right after its declarations and comes out empty.
            _output.StartElementContentUnchecked();
            XmlQueryOutput cardOutput = _output;
            string cardNumber = "";
            bool cardFound = false;
            // The card path shares the first three names with the address searches, branches at
            // level 3 to name 20 and ends on name 83, one level shallower.
            cardIter0.Create(_context, _runtime.GetAtomizedName(16), _runtime.GetAtomizedName(1));
            while (!cardFound && cardIter0.MoveNext()) {
                cardIter1.Create(cardIter0.Current, _runtime.GetAtomizedName(17), _runtime.GetAtomizedName(1));
                while (!cardFound && cardIter1.MoveNext()) {
                    cardIter2.Create(cardIter1.Current, _runtime.GetAtomizedName(18), _runtime.GetAtomizedName(1));
                    while (!cardFound && cardIter2.MoveNext()) {
                        cardIter3.Create(cardIter2.Current, _runtime.GetAtomizedName(20), _runtime.GetAtomizedName(1));
                        while (!cardFound && cardIter3.MoveNext()) {
                            cardIter4.Create(cardIter3.Current, _runtime.GetAtomizedName(83), _runtime.GetAtomizedName(1));
                            // As in the address searches, only the first name-83 child of each
                            // level-3 node is tried before the search moves on.
                            if (cardIter4.MoveNext()) {
                                cardNumber = cardIter4.Current.Value;
                                cardFound = true;
                            }
                        }
                    }
                }
            }
            // Writes the value whole, or empty text when no card value exists even though the
            // condition held.
            cardOutput.WriteStringUnchecked(cardNumber);
        }
        // Closes numTessSasn on both branches, so the element is balanced whether or not content
        // was written.
        _output.WriteEndElement();
        // Passes every data parameter in exactly the reverse of this method's own order, together
        // with the same runtime and context. The call comes after numTessSasn is closed, so
        // anything bb writes follows that element.
        bb(_runtime, _context, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione);
    }
}
