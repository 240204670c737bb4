#pragma warning disable 1591

public static partial class NormeVio
{
    
    /// <summary>
    /// Writes to runtime.Output, so the elements land wherever that writer currently stands. Of the
    /// parameters, only input, nota_prescizione, descrizione_farmaco_full,
    /// codice_motivo_per_non_sostituibile and io_id_prescrizione_farmaco are read below, always
    /// through their string Value.
    /// </summary>
    private static void af(
                    System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, 
                    System.Xml.XPath.XPathNavigator input, 
                    System.Xml.XPath.XPathNavigator confezioni_quantita, 
                    System.Xml.XPath.XPathNavigator io_id_prescrizione_farmaco, 
                    System.Xml.XPath.XPathNavigator nome_equivalenza, 
                    System.Xml.XPath.XPathNavigator codice_equivalenza, 
                    System.Xml.XPath.XPathNavigator modo_farmaco_stampato, 
                    System.Xml.XPath.XPathNavigator descrizione_farmaco, 
                    System.Xml.XPath.XPathNavigator descrizione_farmaco_temp, 
                    System.Xml.XPath.XPathNavigator descrizione_farmaco_full, 
                    System.Xml.XPath.XPathNavigator codice_aic_farmaco, 
                    System.Xml.XPath.XPathNavigator id_prescrizione, 
                    System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, 
                    System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, 
                    System.Xml.XPath.XPathNavigator quesito, 
                    System.Xml.XPath.XPathNavigator quesito_diagnostico, 
                    System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, 
                    System.Xml.XPath.XPathNavigator nota_prescizione) {
        // All iterators and navigators start as defaults. Each one is set up by its own Create or
        // SyncToNavigator call before it is read, and each search block below uses a separate set
        // so the blocks cannot disturb one another.
        System.Xml.Xsl.Runtime.ElementContentIterator _fixups = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _fixups0 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _fixups1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nav = default(System.Xml.XPath.XPathNavigator);
        System.Xml.XPath.XPathNavigator nav0 = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator _forEach = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _forEach0 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _forEach1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _forEach2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nav1 = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator _forEach3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _forEach4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _forEach5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _forEach6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nav2 = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator _forEach7 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nav3 = default(System.Xml.XPath.XPathNavigator);
        System.Xml.XPath.XPathNavigator nav4 = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator _forEach8 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _forEach9 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _forEach10 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _forEach11 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nav5 = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator _forEach12 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator nav6 = default(System.Xml.XPath.XPathNavigator);
        // Every element below is written through this one writer. The output0 to output4 aliases
        // further down refer to the same object.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("notaPrestazione");
        // The same eight prefix declarations are repeated on every element this method writes.
        // Keeping the lists identical means each element carries the same prefixes wherever it
        // ends up in the output.
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // Closes the start tag. After this no more namespace declarations can be added and text
        // can be written.
        output.StartElementContentUnchecked();
        System.Xml.Xsl.Runtime.XmlQueryOutput output0 = output;
        // Picks the first child element of input that matches this atomized name pair. If there is
        // none, MoveNext returns false and the value is treated as the empty string.
        _fixups.Create(input, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
        System.String stringValue;
        // Fallback chain for the note text. The first input child is used if it is non-empty, then
        // nota_prescizione if it is non-empty, and otherwise the input child looked up with name
        // index 55.
        if ((((_fixups.MoveNext() ? _fixups.Current.Value : "")).Length > 0)) {
            _fixups0.Create(input, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
            // A fresh iterator is created instead of reusing _fixups, which was already advanced
            // by the test. XSLT substring is 1-based, so (s, 1, 256) keeps the first 256
            // characters. For example, a 300-character note becomes its first 256 characters and
            // "abc" stays "abc".
            stringValue = (System.Xml.Xsl.Runtime.XsltFunctions.Substring(_fixups0.MoveNext() ? _fixups0.Current.Value : "", 1, 256));
        }
        else {
            // Reached only when the first input child is missing or empty, because a missing child
            // was mapped to "" above.
            if (((nota_prescizione.Value.Length > 0))) {
                stringValue = (System.Xml.Xsl.Runtime.XsltFunctions.Substring(nota_prescizione.Value, 1, 256));
            }
            else {
                // Last resort. If this child is also absent, the note is written as an empty
                // string, so notaPrestazione is always present, even with empty text.
                _fixups1.Create(input, runtime.GetAtomizedName(55), runtime.GetAtomizedName(1));
                stringValue = (System.Xml.Xsl.Runtime.XsltFunctions.Substring(_fixups1.MoveNext() ? _fixups1.Current.Value : "", 1, 256));
            }
        }
        // Writes the chosen note as the text of notaPrestazione, and the next line closes that
        // element.
        output0.WriteStringUnchecked(stringValue);
        output.WriteEndElement();
        // flagNonSostituibile always has content, either "S" or "N".
        output.WriteStartElementLocalName("flagNonSostituibile");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // The flag depends only on whether the full drug description contains the "®" character.
        // For example, a description containing "®" gives "S", and one without it gives "N".
        output.WriteStringUnchecked((System.Xml.Xsl.Runtime.XsltFunctions.Contains(descrizione_farmaco_full.Value, "®") ? "S" : "N"));
        output.WriteEndElement();
        // codMotivazione is always written, but it only gets text under the same "®" test used for
        // flagNonSostituibile.
        output.WriteStartElementLocalName("codMotivazione");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // When the test fails, content is never started and the element is closed straight away as
        // an empty element. When it passes, the reason code parameter is written as-is, with no
        // truncation.
        if ((System.Xml.Xsl.Runtime.XsltFunctions.Contains(descrizione_farmaco_full.Value, "®"))) {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(codice_motivo_per_non_sostituibile.Value);
        }
        output.WriteEndElement();
        // tdl holds "S" or "N", depending on whether any matching descendant of input's
        // grandparent has the exact text "true".
        output.WriteStartElementLocalName("tdl");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        System.Xml.Xsl.Runtime.XmlQueryOutput output1 = output;
        // The search starts from input's grandparent: nav climbs one level and nav0 climbs a
        // second level. If input has no parent or no grandparent, the search is skipped and the
        // default "N" is written.
        nav = SyncToNavigator(nav, input);
        // Default result when nothing matches or the tree is too shallow to climb two levels.
        string stringValue0 = ("N");
        if ((nav.MoveToParent())) {
            nav0 = SyncToNavigator(nav0, nav);
            if ((nav0.MoveToParent())) {
                bool found0 = false;
                // Walks grandparent / name 11 / name 12 / name 56 child elements, stopping as soon
                // as one of the innermost elements has the value "true".
                _forEach.Create(nav0, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                // The !found0 checks on the two outer loops are what end the whole search. The
                // break below only leaves the innermost loop.
                while (!found0 && _forEach.MoveNext()) {
                    _forEach0.Create(_forEach.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                    while (!found0 && _forEach0.MoveNext()) {
                        _forEach1.Create(_forEach0.Current, runtime.GetAtomizedName(56), runtime.GetAtomizedName(1));
                        while (_forEach1.MoveNext()) {
                            // Ordinal, case-sensitive comparison, so "True" or " true" do not
                            // match.
                            if ((string.Equals(_forEach1.Current.Value, "true"))) {
                                found0 = true;
                                break;
                            }
                        }
                    }
                }
                // Any single match anywhere in the walk is enough to turn the result into "S".
                if (found0) {
                    stringValue0 = ("S");
                }
            }
        }
        // tdl text is always exactly one of the two literals "S" or "N".
        output1.WriteStringUnchecked(stringValue0);
        output.WriteEndElement();
        // posologia is filled straight from input's child with name index 55, the same child used
        // as the last fallback for notaPrestazione.
        output.WriteStartElementLocalName("posologia");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        System.Xml.Xsl.Runtime.XmlQueryOutput output2 = output;
        _forEach2.Create(input, runtime.GetAtomizedName(55), runtime.GetAtomizedName(1));
        // An absent child gives an empty posologia element, not a missing one.
        output2.WriteStringUnchecked((_forEach2.MoveNext() ? _forEach2.Current.Value : ""));
        output.WriteEndElement();
        // durataTrattamento, modalitaImpiego and preparazFarmaceutica are each opened, given the
        // namespace declarations and closed with no content, so they always appear as empty
        // elements.
        output.WriteStartElementLocalName("durataTrattamento");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.WriteEndElement();
        output.WriteStartElementLocalName("modalitaImpiego");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.WriteEndElement();
        output.WriteStartElementLocalName("preparazFarmaceutica");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.WriteEndElement();
        // validitaFarm is filled from a node found by matching an attribute against
        // io_id_prescrizione_farmaco, reached from input's grandparent.
        output.WriteStartElementLocalName("validitaFarm");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        System.Xml.Xsl.Runtime.XmlQueryOutput output3 = output;
        nav1 = SyncToNavigator(nav1, input);
        // Stays empty when input has no grandparent or no entry matches, so validitaFarm is
        // written with empty text.
        string stringValue1 = ("");
        if ((nav1.MoveToParent())) {
            nav2 = SyncToNavigator(nav2, nav1);
            if ((nav2.MoveToParent())) {
                bool found1 = false;
                // Walks grandparent / 11 / 12 / 50 / 51 elements. The first level-51 element whose
                // attribute equals the id and that has a name-57 child ends the search.
                _forEach3.Create(nav2, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                while (!found1 && _forEach3.MoveNext()) {
                    _forEach4.Create(_forEach3.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                    while (!found1 && _forEach4.MoveNext()) {
                        _forEach5.Create(_forEach4.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                        while (!found1 && _forEach5.MoveNext()) {
                            _forEach6.Create(_forEach5.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                            while (!found1 && _forEach6.MoveNext()) {
                                // nav3 is moved onto the attribute, while _forEach6.Current is
                                // still used afterwards as the element whose children are
                                // searched.
                                nav3 = SyncToNavigator(nav3, _forEach6.Current);
                                // Elements without this attribute are skipped, and the walk
                                // continues with the next sibling.
                                if ((nav3.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)))) {
                                    // Exact ordinal match with the id parameter's string value.
                                    // For example, an attribute "17" matches the id "17" but not
                                    // "017".
                                    if ((string.Equals(nav3.Value, io_id_prescrizione_farmaco.Value))) {
                                        // If the id matches but the element has no name-57 child,
                                        // found1 stays false and the search keeps looking at later
                                        // elements, so the first element that has both a match and
                                        // that child is the one used.
                                        _forEach7.Create(_forEach6.Current, runtime.GetAtomizedName(57), runtime.GetAtomizedName(1));
                                        // found1 is set only after MoveNext succeeds, and every
                                        // loop then stops. That leaves _forEach7 positioned on the
                                        // value read below.
                                        if (_forEach7.MoveNext()) {
                                            found1 = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Reading _forEach7.Current is valid only here, because found1 guarantees the
                // iterator was created and advanced onto a node.
                if (found1) {
                    stringValue1 = (_forEach7.Current.Value);
                }
            }
        }
        // Writes the first name-57 child's string value, or the empty string if nothing was found.
        output3.WriteStringUnchecked(stringValue1);
        output.WriteEndElement();
        // numRipetibilita repeats the validitaFarm search path and id match exactly, but reads the
        // child with name index 58 instead of 57.
        output.WriteStartElementLocalName("numRipetibilita");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        System.Xml.Xsl.Runtime.XmlQueryOutput output4 = output;
        nav4 = SyncToNavigator(nav4, input);
        // Empty default, used under the same conditions as for validitaFarm.
        string stringValue2 = ("");
        if ((nav4.MoveToParent())) {
            nav5 = SyncToNavigator(nav5, nav4);
            if ((nav5.MoveToParent())) {
                bool found2 = false;
                // Same walk as the validitaFarm block, with its own iterators so the two searches
                // share no position.
                _forEach8.Create(nav5, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                while (!found2 && _forEach8.MoveNext()) {
                    _forEach9.Create(_forEach8.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                    while (!found2 && _forEach9.MoveNext()) {
                        _forEach10.Create(_forEach9.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                        while (!found2 && _forEach10.MoveNext()) {
                            _forEach11.Create(_forEach10.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                            while (!found2 && _forEach11.MoveNext()) {
                                // nav6 carries the attribute check, so _forEach11.Current stays on
                                // the element whose name-58 child is searched next.
                                nav6 = SyncToNavigator(nav6, _forEach11.Current);
                                if ((nav6.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)))) {
                                    if ((string.Equals(nav6.Value, io_id_prescrizione_farmaco.Value))) {
                                        // The first element with both a matching id and a name-58
                                        // child wins. If an element matches the id but lacks that
                                        // child, the search moves on.
                                        _forEach12.Create(_forEach11.Current, runtime.GetAtomizedName(58), runtime.GetAtomizedName(1));
                                        if (_forEach12.MoveNext()) {
                                            found2 = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // found2 guarantees _forEach12 sits on a node before its Current value is read.
                if (found2) {
                    stringValue2 = (_forEach12.Current.Value);
                }
            }
        }
        // Writes the found name-58 value, or the empty string if nothing matched.
        output4.WriteStringUnchecked(stringValue2);
        output.WriteEndElement();
        // prescrizione1 and prescrizione2 close the sequence as empty elements carrying only the
        // namespace declarations.
        output.WriteStartElementLocalName("prescrizione1");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.WriteEndElement();
        output.WriteStartElementLocalName("prescrizione2");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // Closes prescrizione2, the last element this method writes, leaving the writer back at
        // the level where the method began.
        output.WriteEndElement();
    }
}

#pragma warning restore 1591
