/*
 * Builds the DescrProdPrest element for one prescription line on an XmlQueryRuntime, and chooses
 * its text from the prescription type in tipo_impegnativa and from data found in value's document.
 * Each search walks from the document root through three levels of named child elements. It keeps
 * only the elements whose attribute (atomized name 63) equals io_id_prescrizione, and then tests
 * or reads their children. Fixed descriptions are written straight into the element. Looked-up
 * text is built into a result tree fragment between StartRtfConstruction and EndRtfConstruction,
 * handed to j, and the fragment's string value is written into the open element. Afterwards,
 * whatever branch ran, the same arguments go on to cd.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.Schema;
using System.Xml.XPath;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX
{
    /// <summary>
    /// Writes at most one DescrProdPrest element: "F", "A" and "V" each produce one, and any other
    /// tipo_impegnativa produces none. Control then always continues in cd. Besides runtime, the
    /// only parameters read here are value, tipo_impegnativa, solo_principio_attivo,
    /// io_id_prescrizione, codRegione and codice_nomenclatore_tariffario; every other parameter is
    /// only forwarded to cd.
    /// </summary>
    private static void cc(XmlQueryRuntime runtime, XPathNavigator value, XPathNavigator solo_principio_attivo, XPathNavigator motivo_per_non_sostituibile, XPathNavigator non_sostituibile, IList<XPathNavigator> nome_prescrizione, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator io_id_prescrizione, XPathNavigator nota_cuf, double num_riga, XPathNavigator nota_cuf_2, XPathNavigator nota_cuf_1, XPathNavigator marca_urg, XPathNavigator diagnosiConRao, XPathNavigator farmaci_stampa_icd9, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_lista_56, XPathNavigator opzione_icd9, XPathNavigator codEsenzione, XPathNavigator referring_doctor_contratto, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator motivo, XPathNavigator codice_pacc, XPathNavigator testata_2, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator marca_r, XPathNavigator diagnosi, XPathNavigator urgenza, XPathNavigator marca_sra_s, XPathNavigator marca_sra_r, XPathNavigator marca_sra, XPathNavigator marca_urg_b, XPathNavigator marca_urg_d, XPathNavigator marca_urg_p, XPathNavigator marca_urg_u)
    {
        // Each search below has its own iterator and navigator locals, all declared up front with
        // default values. An iterator is usable only after its Create call. _iterator413,
        // _iterator417 and _iterator426 are read after their loops have ended, so they must live
        // at method scope rather than inside the loops.
        ElementContentIterator _iterator394 = default(ElementContentIterator);
        XPathNavigator _input394 = default(XPathNavigator);
        ElementContentIterator _iterator395 = default(ElementContentIterator), _iterator396 = default(ElementContentIterator);
        XPathNavigator _input395 = default(XPathNavigator);
        ElementContentIterator _iterator397 = default(ElementContentIterator), _iterator398 = default(ElementContentIterator);
        XPathNavigator _input396 = default(XPathNavigator);
        ElementContentIterator _iterator399 = default(ElementContentIterator), _iterator400 = default(ElementContentIterator);
        XPathNavigator _input397 = default(XPathNavigator);
        ElementContentIterator _iterator401 = default(ElementContentIterator), _iterator402 = default(ElementContentIterator);
        XPathNavigator _input398 = default(XPathNavigator);
        ElementContentIterator _iterator403 = default(ElementContentIterator), _iterator404 = default(ElementContentIterator);
        XPathNavigator _input399 = default(XPathNavigator);
        ElementContentIterator _iterator405 = default(ElementContentIterator);
        XmlQueryNodeSequence _value266 = default(XmlQueryNodeSequence);
        ElementContentIterator _iterator406 = default(ElementContentIterator);
        XPathNavigator _input400 = default(XPathNavigator);
        ElementContentIterator _iterator407 = default(ElementContentIterator), _iterator408 = default(ElementContentIterator);
        XPathNavigator _input401 = default(XPathNavigator);
        ElementContentIterator _iterator409 = default(ElementContentIterator), _iterator410 = default(ElementContentIterator);
        XPathNavigator _input402 = default(XPathNavigator);
        ElementContentIterator _iterator411 = default(ElementContentIterator), _iterator412 = default(ElementContentIterator);
        XPathNavigator _input403 = default(XPathNavigator);
        ElementContentIterator _iterator413 = default(ElementContentIterator), _iterator414 = default(ElementContentIterator);
        XPathNavigator _input404 = default(XPathNavigator);
        ElementContentIterator _iterator415 = default(ElementContentIterator), _iterator416 = default(ElementContentIterator);
        XPathNavigator _input405 = default(XPathNavigator);
        ElementContentIterator _iterator417 = default(ElementContentIterator), _iterator418 = default(ElementContentIterator);
        XPathNavigator _input406 = default(XPathNavigator);
        ElementContentIterator _iterator419 = default(ElementContentIterator), _iterator420 = default(ElementContentIterator);
        XPathNavigator _input407 = default(XPathNavigator);
        ElementContentIterator _iterator421 = default(ElementContentIterator), _iterator422 = default(ElementContentIterator), _iterator423 = default(ElementContentIterator);
        XPathNavigator _input408 = default(XPathNavigator);
        ElementContentIterator _iterator424 = default(ElementContentIterator), _iterator425 = default(ElementContentIterator);
        XPathNavigator _input409 = default(XPathNavigator);
        ElementContentIterator _iterator426 = default(ElementContentIterator);
        XmlQueryNodeSequence _value267 = default(XmlQueryNodeSequence);
        ElementContentIterator _iterator427 = default(ElementContentIterator);
        XPathNavigator _input410 = default(XPathNavigator);
        ElementContentIterator _iterator428 = default(ElementContentIterator), _iterator429 = default(ElementContentIterator);
        XPathNavigator _input411 = default(XPathNavigator);
        ElementContentIterator _iterator430 = default(ElementContentIterator);
        XmlQueryNodeSequence _value268 = default(XmlQueryNodeSequence);
        ElementContentIterator _iterator431 = default(ElementContentIterator);
        XPathNavigator _input412 = default(XPathNavigator);
        ElementContentIterator _iterator432 = default(ElementContentIterator), _iterator433 = default(ElementContentIterator);
        XPathNavigator _input413 = default(XPathNavigator);
        ElementContentIterator _iterator434 = default(ElementContentIterator);
        // The element is written to _output60. StartRtfConstruction and EndRtfConstruction
        // reassign this variable through out parameters, so the branches that build or write
        // content first keep the outer writer in a second local (_output61 to _output64).
        XmlQueryOutput _output60 = runtime.Output;
        // Begin sequence construction.
        if (string.Equals(tipo_impegnativa.Value, "F"))
        {
            // The "F" test just above is an ordinal, case-sensitive comparison, so "f" falls
            // through to the "A" and "V" tests and then to no element at all. When
            // solo_principio_attivo is exactly "si", the element gets only its namespace
            // declaration and no text, and none of the searches run.
            if (string.Equals(solo_principio_attivo.Value, "si"))
            {
                _output60.WriteStartElementLocalName("DescrProdPrest");
                _output60.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
                _output60.WriteEndElement();
            }
            else
            {
                // Three searches run in a fixed order, and each compares the matching
                // prescription's children (atomized name 48) with one literal code. The first code
                // found picks a fixed description and skips the later searches, so a prescription
                // carrying both "983790294" and "984144384" gets the first text.
                bool matchSecondarie = false;
                // value may point at any node of its document. MoveToRoot makes the walk start at
                // the document root, so the outcome depends on io_id_prescrizione and not on which
                // node value is.
                _input394 = SyncToNavigator(_input394, value);
                _input394.MoveToRoot();
                // Every loop condition tests !matchSecondarie first, so all three levels stop as
                // soon as one child matches instead of walking the rest of the document.
                for (_iterator394.Create(_input394, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1)); !matchSecondarie && _iterator394.MoveNext();)
                {
                    for (_iterator395.Create(_iterator394.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1)); !matchSecondarie && _iterator395.MoveNext();)
                    {
                        for (_iterator396.Create(_iterator395.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1)); !matchSecondarie && _iterator396.MoveNext();)
                        {
                            // The attribute test is done on _input395 and not on
                            // _iterator396.Current, and the child search that follows still starts
                            // from _iterator396.Current. An element without the attribute fails
                            // MoveToAttribute and is skipped before any value comparison.
                            _input395 = SyncToNavigator(_input395, _iterator396.Current);
                            if (_input395.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(_input395.Value, io_id_prescrizione.Value))
                            {
                                // Every child with atomized name 48 is compared in turn, not only
                                // the first one. If several elements carry the same id, each is
                                // tried until one of them matches.
                                for (_iterator397.Create(_iterator396.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1)); !matchSecondarie && _iterator397.MoveNext();)
                                    matchSecondarie = string.Equals(_iterator397.Current.Value, "983790294");
                            }
                        }
                    }
                }

                if (matchSecondarie)
                {
                    // A matching code writes its fixed text directly into the element, with no
                    // fragment and no call to j.
                    _output60.WriteStartElementLocalName("DescrProdPrest");
                    _output60.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
                    // StartElementContentUnchecked ends the start tag after the namespace
                    // declaration and must come before any text. The empty-element case at the top
                    // of this branch never calls it.
                    _output60.StartElementContentUnchecked();
                    _output60.WriteStringUnchecked("TAMPONE RAPIDO UE*COVID19 STUDENTI SECONDARIE I II (A CARICO SSN)");
                    _output60.WriteEndElement();
                }
                else
                {
                    // Runs the same walk again, this time for "984144384", and only when the first
                    // search found nothing.
                    bool matchPrimarieSecondarie = false;
                    _input396 = SyncToNavigator(_input396, value);
                    _input396.MoveToRoot();
                    for (_iterator398.Create(_input396, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1)); !matchPrimarieSecondarie && _iterator398.MoveNext();)
                    {
                        for (_iterator399.Create(_iterator398.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1)); !matchPrimarieSecondarie && _iterator399.MoveNext();)
                        {
                            for (_iterator400.Create(_iterator399.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1)); !matchPrimarieSecondarie && _iterator400.MoveNext();)
                            {
                                _input397 = SyncToNavigator(_input397, _iterator400.Current);
                                if (_input397.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(_input397.Value, io_id_prescrizione.Value))
                                {
                                    for (_iterator401.Create(_iterator400.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1)); !matchPrimarieSecondarie && _iterator401.MoveNext();)
                                        matchPrimarieSecondarie = string.Equals(_iterator401.Current.Value, "984144384");
                                }
                            }
                        }
                    }

                    if (matchPrimarieSecondarie)
                    {
                        _output60.WriteStartElementLocalName("DescrProdPrest");
                        _output60.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
                        _output60.StartElementContentUnchecked();
                        _output60.WriteStringUnchecked("TAMPONE RAPIDO UE*COVID19 STUDENTI PRIMARIE E SECOND I II SU PRESCRIZIONE PLS O MMG (A CARICO SSN)");
                        _output60.WriteEndElement();
                    }
                    else
                    {
                        // The third and last code search, this time for "983800602". It is reached
                        // only when both earlier codes were absent.
                        bool matchPrimarie = false;
                        _input398 = SyncToNavigator(_input398, value);
                        _input398.MoveToRoot();
                        for (_iterator402.Create(_input398, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1)); !matchPrimarie && _iterator402.MoveNext();)
                        {
                            for (_iterator403.Create(_iterator402.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1)); !matchPrimarie && _iterator403.MoveNext();)
                            {
                                for (_iterator404.Create(_iterator403.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1)); !matchPrimarie && _iterator404.MoveNext();)
                                {
                                    _input399 = SyncToNavigator(_input399, _iterator404.Current);
                                    if (_input399.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(_input399.Value, io_id_prescrizione.Value))
                                    {
                                        for (_iterator405.Create(_iterator404.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1)); !matchPrimarie && _iterator405.MoveNext();)
                                            matchPrimarie = string.Equals(_iterator405.Current.Value, "983800602");
                                    }
                                }
                            }
                        }

                        if (matchPrimarie)
                        {
                            _output60.WriteStartElementLocalName("DescrProdPrest");
                            _output60.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
                            _output60.StartElementContentUnchecked();
                            _output60.WriteStringUnchecked("ESECUZIONE TAMPONE RAPIDO RICONOSCIUTO UE PER COVID-19 A STUDENTI DI SCUOLE PRIMARIE SU PRESCRIZIONE PLS O MMG (A CARICO SSN)");
                            _output60.WriteEndElement();
                        }
                        else
                        {
                            // Reached when none of the three codes matched, so the text comes from
                            // the prescription's own data rather than from a fixed string.
                            _output60.WriteStartElementLocalName("DescrProdPrest");
                            _output60.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
                            _output60.StartElementContentUnchecked();
                            // _output61 keeps the writer that holds the open DescrProdPrest,
                            // because StartRtfConstruction replaces _output60 with the fragment's
                            // writer until EndRtfConstruction gives the outer one back.
                            XmlQueryOutput _output61 = _output60;
                            runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out _output60);
                            XmlQueryRuntime runtime100 = runtime;
                            // dod_formatted_value__83 takes _value266 as it stands at this point,
                            // still its default. CreateOrReuse receives it when the fragment
                            // sequence is made further down.
                            XmlQueryNodeSequence dod_formatted_value__83 = _value266;
                            XmlQueryRuntime runtime101 = runtime;
                            string descrizione;
                            // matchV03AN01 stays false unless codRegione is exactly "120". For any
                            // other region the "V03AN01" search is skipped, and the description
                            // comes from the child with atomized name 65.
                            bool matchV03AN01 = false;
                            if (string.Equals(codRegione.Value, "120"))
                            {
                                _input400 = SyncToNavigator(_input400, value);
                                _input400.MoveToRoot();
                                for (_iterator406.Create(_input400, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1)); !matchV03AN01 && _iterator406.MoveNext();)
                                {
                                    for (_iterator407.Create(_iterator406.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1)); !matchV03AN01 && _iterator407.MoveNext();)
                                    {
                                        for (_iterator408.Create(_iterator407.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1)); !matchV03AN01 && _iterator408.MoveNext();)
                                        {
                                            _input401 = SyncToNavigator(_input401, _iterator408.Current);
                                            if (_input401.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(_input401.Value, io_id_prescrizione.Value))
                                            {
                                                // This check reads children with atomized name 51,
                                                // not 48, and stops at the first one equal to
                                                // "V03AN01".
                                                for (_iterator409.Create(_iterator408.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1)); !matchV03AN01 && _iterator409.MoveNext();)
                                                    matchV03AN01 = string.Equals(_iterator409.Current.Value, "V03AN01");
                                            }
                                        }
                                    }
                                }
                            }

                            // For region "120" with a "V03AN01" child, the text is read from the
                            // child with atomized name 67 instead of 65.
                            if (matchV03AN01)
                            {
                                bool foundValue = false;
                                _input402 = SyncToNavigator(_input402, value);
                                _input402.MoveToRoot();
                                for (_iterator410.Create(_input402, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1)); !foundValue && _iterator410.MoveNext();)
                                {
                                    for (_iterator411.Create(_iterator410.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1)); !foundValue && _iterator411.MoveNext();)
                                    {
                                        for (_iterator412.Create(_iterator411.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1)); !foundValue && _iterator412.MoveNext();)
                                        {
                                            _input403 = SyncToNavigator(_input403, _iterator412.Current);
                                            if (_input403.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(_input403.Value, io_id_prescrizione.Value))
                                            {
                                                // Create runs only for an element whose attribute
                                                // matches. foundValue turns true only if that
                                                // element has at least one child with atomized name
                                                // 67, so a matching element without such a child
                                                // lets the walk go on to the next matching element.
                                                _iterator413.Create(_iterator412.Current, runtime.GetAtomizedName(67), runtime.GetAtomizedName(1));
                                                foundValue = _iterator413.MoveNext();
                                            }
                                        }
                                    }
                                }
                                // foundValue guarantees that _iterator413 was created and moved
                                // onto a node, so Current is read only then; otherwise descrizione
                                // is the empty string. For example, if the first matching element
                                // lacks the child and the second has one with text X, descrizione
                                // is X.
                                descrizione = foundValue ? _iterator413.Current.Value : "";
                            }
                            else
                            {
                                bool foundValue = false;
                                _input404 = SyncToNavigator(_input404, value);
                                _input404.MoveToRoot();
                                for (_iterator414.Create(_input404, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1)); !foundValue && _iterator414.MoveNext();)
                                {
                                    for (_iterator415.Create(_iterator414.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1)); !foundValue && _iterator415.MoveNext();)
                                    {
                                        for (_iterator416.Create(_iterator415.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1)); !foundValue && _iterator416.MoveNext();)
                                        {
                                            _input405 = SyncToNavigator(_input405, _iterator416.Current);
                                            if (_input405.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(_input405.Value, io_id_prescrizione.Value))
                                            {
                                                // Same lookup as the region "120" case, but for the
                                                // child with atomized name 65. Only the first such
                                                // child of the first matching element that has one
                                                // is used.
                                                _iterator417.Create(_iterator416.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
                                                foundValue = _iterator417.MoveNext();
                                            }
                                        }
                                    }
                                }
                                descrizione = foundValue ? _iterator417.Current.Value : "";
                            }
                            // The looked-up string becomes a text fragment held in _value266,
                            // which j then receives together with the runtime.
                            _value266 = XmlQueryNodeSequence.CreateOrReuse(dod_formatted_value__83, runtime101.TextRtfConstruction(descrizione, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl"));
                            j(runtime100, _value266);
                            // EndRtfConstruction returns the fragment built since
                            // StartRtfConstruction and sets _output60 again. Only the fragment's
                            // string value goes into the element, through _output61. The
                            // WriteEndElement that follows closes DescrProdPrest on the writer set
                            // back into _output60.
                            _output61.WriteStringUnchecked(runtime.EndRtfConstruction(out _output60).Value);
                            _output60.WriteEndElement();
                        }
                    }
                }
            }
        }
        else
        {
            // Type "A" always writes the start tag. Whether any text goes in depends on the region
            // and on the tariff code, and the WriteEndElement at the end of this branch runs in
            // every case.
            if (string.Equals(tipo_impegnativa.Value, "A"))
            {
                _output60.WriteStartElementLocalName("DescrProdPrest");
                _output60.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
                // Region "010" is tested before codice_nomenclatore_tariffario, so in that region
                // the "MW"/"DRG" prefix rule does not apply. The text comes from the searches
                // below even when the tariff code is empty.
                if (string.Equals(codRegione.Value, "010"))
                {
                    _output60.StartElementContentUnchecked();
                    XmlQueryOutput _output62 = _output60;
                    string descrizioneAmbulatoriale;
                    bool matchConsulto = false;
                    // This walk uses other element names below the first level (atomized names 81
                    // and 82). The consult check then goes two levels deeper under the matching
                    // element (120, then 121).
                    _input406 = SyncToNavigator(_input406, value);
                    _input406.MoveToRoot();
                    for (_iterator418.Create(_input406, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1)); !matchConsulto && _iterator418.MoveNext();)
                    {
                        for (_iterator419.Create(_iterator418.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1)); !matchConsulto && _iterator419.MoveNext();)
                        {
                            for (_iterator420.Create(_iterator419.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1)); !matchConsulto && _iterator420.MoveNext();)
                            {
                                _input407 = SyncToNavigator(_input407, _iterator420.Current);
                                if (_input407.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(_input407.Value, io_id_prescrizione.Value))
                                {
                                    // Every nested child is compared with "8907.7". One hit under
                                    // any matching element selects the fixed consult text.
                                    for (_iterator421.Create(_iterator420.Current, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1)); !matchConsulto && _iterator421.MoveNext();)
                                    {
                                        for (_iterator422.Create(_iterator421.Current, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1)); !matchConsulto && _iterator422.MoveNext();)
                                            matchConsulto = string.Equals(_iterator422.Current.Value, "8907.7");
                                    }
                                }
                            }
                        }
                    }

                    if (matchConsulto)
                    {
                        descrizioneAmbulatoriale = "CONSULTO INTERDISCIPLINARE DEFINITO COMPLESSIVO PRESSO CENTRO PER I DISTURBI COGNITIVI E DEMENZE (EX UVA)";
                    }
                    else
                    {
                        // Without the consult code, the text is the first child with atomized name
                        // 65 of the first matching element that has one, or the empty string if
                        // there is none.
                        bool foundValue = false;
                        _input408 = SyncToNavigator(_input408, value);
                        _input408.MoveToRoot();
                        for (_iterator423.Create(_input408, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1)); !foundValue && _iterator423.MoveNext();)
                        {
                            for (_iterator424.Create(_iterator423.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1)); !foundValue && _iterator424.MoveNext();)
                            {
                                for (_iterator425.Create(_iterator424.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1)); !foundValue && _iterator425.MoveNext();)
                                {
                                    _input409 = SyncToNavigator(_input409, _iterator425.Current);
                                    if (_input409.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(_input409.Value, io_id_prescrizione.Value))
                                    {
                                        _iterator426.Create(_iterator425.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
                                        foundValue = _iterator426.MoveNext();
                                    }
                                }
                            }
                        }
                        descrizioneAmbulatoriale = foundValue ? _iterator426.Current.Value : "";
                    }
                    // This text goes straight through _output62, with no fragment and no call to
                    // j, unlike the type "A" branch below that collects nodes.
                    _output62.WriteStringUnchecked(descrizioneAmbulatoriale);
                }
                else if (codice_nomenclatore_tariffario.Value.Length > 0 && !XsltFunctions.StartsWith(codice_nomenclatore_tariffario.Value, "MW") && !XsltFunctions.StartsWith(codice_nomenclatore_tariffario.Value, "DRG"))
                {
                    // The else-if above admits only a non-empty tariff code that starts with
                    // neither "MW" nor "DRG". For example, "", "MW12" or "DRG7" leave the element
                    // with no content, while "12345" reaches this point.
                    _output60.StartElementContentUnchecked();
                    XmlQueryOutput _output63 = _output60;
                    runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out _output60);
                    XmlQueryRuntime runtime102 = runtime;
                    // _value267 is obtained through CreateOrReuse and then filled with every child
                    // of atomized name 65 under every element whose attribute matches, in document
                    // order, not just the first.
                    _value267 = XmlQueryNodeSequence.CreateOrReuse(_value267);
                    XmlQueryNodeSequence dod_accumulator_value__84 = _value267;
                    _input410 = SyncToNavigator(_input410, value);
                    _input410.MoveToRoot();
                    // These loops carry no stop flag, so the whole document is walked and every
                    // match is collected.
                    for (_iterator427.Create(_input410, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1)); _iterator427.MoveNext();)
                    {
                        for (_iterator428.Create(_iterator427.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1)); _iterator428.MoveNext();)
                        {
                            for (_iterator429.Create(_iterator428.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1)); _iterator429.MoveNext();)
                            {
                                _input411 = SyncToNavigator(_input411, _iterator429.Current);
                                if (_input411.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(_input411.Value, io_id_prescrizione.Value))
                                {
                                    _iterator430.Create(_iterator429.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
                                    for (; _iterator430.MoveNext();)
                                    {
                                        dod_accumulator_value__84.AddClone(_iterator430.Current);
                                        dod_accumulator_value__84 = _value267;
                                    }
                                }
                            }
                        }
                    }
                    // j receives the collected nodes. If no element matched, _value267 is passed
                    // with nothing added.
                    j(runtime102, _value267);
                    // As in type "F", the fragment's string value goes into the element through
                    // the kept _output63 writer. The element is then closed on _output60 after
                    // EndRtfConstruction has set it again.
                    _output63.WriteStringUnchecked(runtime.EndRtfConstruction(out _output60).Value);
                }
                _output60.WriteEndElement();
            }
            else
            {
                // Type "V" repeats the type "A" tariff-code rule and collection, but walks
                // elements with atomized names 116 and 117 and has no region case. A type other
                // than "F", "A" or "V" writes nothing here.
                if (string.Equals(tipo_impegnativa.Value, "V"))
                {
                    _output60.WriteStartElementLocalName("DescrProdPrest");
                    _output60.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
                    // Same filter as type "A": an empty tariff code, or one starting with "MW" or
                    // "DRG", gets an element with no text.
                    if (codice_nomenclatore_tariffario.Value.Length > 0 && !XsltFunctions.StartsWith(codice_nomenclatore_tariffario.Value, "MW") && !XsltFunctions.StartsWith(codice_nomenclatore_tariffario.Value, "DRG"))
                    {
                        _output60.StartElementContentUnchecked();
                        XmlQueryOutput _output64 = _output60;
                        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out _output60);
                        XmlQueryRuntime runtime103 = runtime;
                        _value268 = XmlQueryNodeSequence.CreateOrReuse(_value268);
                        XmlQueryNodeSequence dod_accumulator_value__85 = _value268;
                        _input412 = SyncToNavigator(_input412, value);
                        _input412.MoveToRoot();
                        // Walks the whole document with no stop flag, adding every child with
                        // atomized name 65 of each matching element to _value268.
                        for (_iterator431.Create(_input412, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1)); _iterator431.MoveNext();)
                        {
                            for (_iterator432.Create(_iterator431.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1)); _iterator432.MoveNext();)
                            {
                                for (_iterator433.Create(_iterator432.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1)); _iterator433.MoveNext();)
                                {
                                    _input413 = SyncToNavigator(_input413, _iterator433.Current);
                                    if (_input413.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(_input413.Value, io_id_prescrizione.Value))
                                    {
                                        _iterator434.Create(_iterator433.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
                                        for (; _iterator434.MoveNext();)
                                        {
                                            dod_accumulator_value__85.AddClone(_iterator434.Current);
                                            dod_accumulator_value__85 = _value268;
                                        }
                                    }
                                }
                            }
                        }
                        // j receives the collected nodes, and _output64 then writes the fragment's
                        // string value into the open element.
                        j(runtime103, _value268);
                        _output64.WriteStringUnchecked(runtime.EndRtfConstruction(out _output60).Value);
                    }
                    _output60.WriteEndElement();
                }
            }
        }
        // Runs after every branch, including when tipo_impegnativa matched none of "F", "A" or "V"
        // and nothing was written. cd gets runtime and value first, then all remaining arguments
        // of cc in exactly reverse order.
        cd(runtime, value, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, urgenza, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao, marca_urg, nota_cuf_1, nota_cuf_2, num_riga, nota_cuf, io_id_prescrizione, codice_nomenclatore_tariffario, nome_prescrizione, non_sostituibile, motivo_per_non_sostituibile, solo_principio_attivo);
    }
}
