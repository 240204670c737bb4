/*
 * Builds part of an XML output record for one prescription line, which is looked up in the source
 * document by its identifier. ch collects two text values by searching child elements three levels
 * deep: section, then list, then an item whose attribute matches io_id_prescrizione. It writes
 * DescrizioneSpecialistica, works out a session value for tipo_impegnativa "A", and hands all
 * three values to ci as result-tree fragments. ci writes the free-text, notes and NonSost
 * elements, builds a reason fragment when non_sostituibile is "si", and passes everything on to
 * cj. Both methods redirect runtime output into temporary fragments between StartRtfConstruction
 * and EndRtfConstruction, so the order of those paired calls decides where each string lands.
 */
#pragma warning disable 1591

using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Collections.Generic;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_OBDALIN
{
    /// <summary>
    /// Most parameters are only forwarded to ci. ch itself reads only tipo_impegnativa,
    /// numero_nota, numero_sedute, codice_nomenclatore_tariffario and io_id_prescrizione, and
    /// searches source. The four iterators and two navigators are shared by every search below.
    /// Each search re-creates them from the document root, so no search depends on where an earlier
    /// one stopped.
    /// </summary>
    private static void ch(XmlQueryRuntime runtime, XPathNavigator source, XPathNavigator numero_sedute, XPathNavigator numero_nota, XPathNavigator catalog, XPathNavigator marca_urg_u, XPathNavigator marca_urg_p, XPathNavigator marca_urg_d, XPathNavigator marca_urg_b, XPathNavigator marca_sra, XPathNavigator marca_sra_r, XPathNavigator marca_sra_s, XPathNavigator urgenza, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator testata_2, XPathNavigator codice_pacc, XPathNavigator motivo, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator referring_doctor_contratto, XPathNavigator codEsenzione, XPathNavigator opzione_icd9, XPathNavigator farmaci_lista_56, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_stampa_icd9, XPathNavigator diagnosiConRao, XPathNavigator marca_urg, XPathNavigator nota_cuf_1, XPathNavigator nota_cuf_2, double num_riga, XPathNavigator nota_cuf, XPathNavigator io_id_prescrizione, XPathNavigator codice_nomenclatore_tariffario, IList<XPathNavigator> nome_prescrizione, XPathNavigator non_sostituibile, XPathNavigator motivo_per_non_sostituibile, XPathNavigator solo_principio_attivo)
    {
        ElementContentIterator sectionIterator = default(ElementContentIterator);
        ElementContentIterator listIterator = default(ElementContentIterator);
        ElementContentIterator itemIterator = default(ElementContentIterator);
        ElementContentIterator valueIterator = default(ElementContentIterator);
        XPathNavigator rootNavigator = null;
        XPathNavigator itemNavigator = null;
        bool found;
        XmlQueryOutput output = runtime.Output;

        // Only the exact values "A" and "V" enable the searches; lowercase does not match. For any
        // other type, both notaAccertamento and descrizione end up empty.
        bool isAmbulatoriale = string.Equals(tipo_impegnativa.Value, "A");
        bool isVisita = !isAmbulatoriale && string.Equals(tipo_impegnativa.Value, "V");
        // Type "A" searches list and item elements 81/82. The other searching type, "V", uses
        // 116/117. The sedute search further down always uses 81/82 because it runs only for "A".
        int listName = isAmbulatoriale ? 81 : 116;
        int itemName = isAmbulatoriale ? 82 : 117;

        // Everything written until EndRtfConstruction goes into a temporary fragment, not the
        // caller's output. The swap happens through the out parameter, so later writes must use
        // this reassigned local.
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        if (isAmbulatoriale || isVisita)
        {
            // The child element read from the matched item depends on numero_nota: element 131 if
            // it has any non-whitespace text, otherwise 132. For example, "  " normalizes to ""
            // and selects 132.
            int valueName = XsltFunctions.NormalizeSpace(numero_nota.Value).Length > 0 ? 131 : 132;
            string noteText = "";
            found = false;
            rootNavigator = SyncToNavigator(rootNavigator, source);
            rootNavigator.MoveToRoot();
            // Walks the root's children named 3, then their 81/116 children, then the 82/117
            // items. found stops all three loops at the first item whose attribute 63 equals
            // io_id_prescrizione and which has the value child. A matching item without that child
            // does not stop the search, so a later item with the same identifier can still supply
            // the text.
            sectionIterator.Create(rootNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            while (!found && sectionIterator.MoveNext())
            {
                listIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(listName), runtime.GetAtomizedName(1));
                while (!found && listIterator.MoveNext())
                {
                    itemIterator.Create(listIterator.Current, runtime.GetAtomizedName(itemName), runtime.GetAtomizedName(1));
                    while (!found && itemIterator.MoveNext())
                    {
                        itemNavigator = SyncToNavigator(itemNavigator, itemIterator.Current);
                        if (itemNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(itemNavigator.Value, io_id_prescrizione.Value))
                        {
                            // MoveToAttribute left itemNavigator on the attribute, so the value
                            // iterator starts from itemIterator.Current. This is also why
                            // itemNavigator is re-synced for each item.
                            valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(valueName), runtime.GetAtomizedName(1));
                            if (valueIterator.MoveNext())
                            {
                                noteText = valueIterator.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            // When nothing matches, an empty string is written, so the fragment still exists but
            // with empty text.
            output.WriteStringUnchecked(noteText);
        }
        // EndRtfConstruction restores output to the enclosing writer and returns the fragment's
        // root navigator, whose Value is the text written above.
        XPathNavigator notaAccertamento = runtime.EndRtfConstruction(out output);

        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        // A non-empty code that starts with neither "MW" nor "DRG" makes descrizione a copy of the
        // notaAccertamento text; "X123" takes this branch. An empty code or "DRG12" falls through
        // to the element 65 search, which runs only for types "A" and "V".
        if (codice_nomenclatore_tariffario.Value.Length > 0 && !XsltFunctions.StartsWith(codice_nomenclatore_tariffario.Value, "MW") && !XsltFunctions.StartsWith(codice_nomenclatore_tariffario.Value, "DRG"))
        {
            output.WriteStringUnchecked(notaAccertamento.Value);
        }
        else if (isAmbulatoriale || isVisita)
        {
            string descriptionText = "";
            found = false;
            rootNavigator = SyncToNavigator(rootNavigator, source);
            rootNavigator.MoveToRoot();
            sectionIterator.Create(rootNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            while (!found && sectionIterator.MoveNext())
            {
                listIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(listName), runtime.GetAtomizedName(1));
                while (!found && listIterator.MoveNext())
                {
                    itemIterator.Create(listIterator.Current, runtime.GetAtomizedName(itemName), runtime.GetAtomizedName(1));
                    while (!found && itemIterator.MoveNext())
                    {
                        itemNavigator = SyncToNavigator(itemNavigator, itemIterator.Current);
                        if (itemNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(itemNavigator.Value, io_id_prescrizione.Value))
                        {
                            // Same lookup as for notaAccertamento, but it always reads element 65
                            // whatever numero_nota holds.
                            valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
                            if (valueIterator.MoveNext())
                            {
                                descriptionText = valueIterator.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            output.WriteStringUnchecked(descriptionText);
        }
        XPathNavigator descrizione = runtime.EndRtfConstruction(out output);
        // This is written to the restored outer output, after the fragment has been closed. The
        // tool namespace declaration is repeated on every element written here and in ci.
        output.WriteStartElementLocalName("DescrizioneSpecialistica");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(descrizione.Value);
        output.WriteEndElement();

        // sedute stays empty unless the type is "A" and both checks below pass. In ci it becomes
        // nota_accertamento_qta, which is prefixed to descrizione.
        string sedute = "";
        if (isAmbulatoriale)
        {
            // The regimes are tried in this order. The loop condition on sedute.Length stops it
            // once sedute has text. The break is still needed when numero_sedute is empty, since
            // sedute would then stay empty.
            string[] regimes = new string[] { "G", "C" };
            for (int regimeIndex = 0; regimeIndex < regimes.Length && sedute.Length == 0; regimeIndex++)
            {
                found = false;
                rootNavigator = SyncToNavigator(rootNavigator, source);
                rootNavigator.MoveToRoot();
                sectionIterator.Create(rootNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                while (!found && sectionIterator.MoveNext())
                {
                    listIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!found && listIterator.MoveNext())
                    {
                        itemIterator.Create(listIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                        while (!found && itemIterator.MoveNext())
                        {
                            itemNavigator = SyncToNavigator(itemNavigator, itemIterator.Current);
                            if (itemNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(itemNavigator.Value, io_id_prescrizione.Value))
                            {
                                // First check: any element 133 of a matched item equal to the
                                // current regime letter. Unlike the text searches, a matched item
                                // without such a value does not end the item loop.
                                valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(133), runtime.GetAtomizedName(1));
                                while (!found && valueIterator.MoveNext())
                                {
                                    found = string.Equals(valueIterator.Current.Value, regimes[regimeIndex]);
                                }
                            }
                        }
                    }
                }
                // No matched item carries this regime, so the next one is tried. After "C", the
                // loop ends with sedute empty.
                if (!found)
                {
                    continue;
                }

                // Second check, the same for every regime: a 134 child of a matched item whose
                // numeric value is above zero. Example: an item with 133 "C" and 134 "2" fails the
                // first check for "G", passes both for "C", and sedute takes numero_sedute. With
                // 134 "0", "C" fails here as well and sedute stays empty.
                found = false;
                rootNavigator = SyncToNavigator(rootNavigator, source);
                rootNavigator.MoveToRoot();
                sectionIterator.Create(rootNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                while (!found && sectionIterator.MoveNext())
                {
                    listIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!found && listIterator.MoveNext())
                    {
                        itemIterator.Create(listIterator.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                        while (!found && itemIterator.MoveNext())
                        {
                            itemNavigator = SyncToNavigator(itemNavigator, itemIterator.Current);
                            if (itemNavigator.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(itemNavigator.Value, io_id_prescrizione.Value))
                            {
                                valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(134), runtime.GetAtomizedName(1));
                                while (!found && valueIterator.MoveNext())
                                {
                                    found = XsltConvert.ToDouble(valueIterator.Current.Value) > 0d;
                                }
                            }
                        }
                    }
                }
                // If this check fails after "G" matched, the loop still moves on to "C" and
                // repeats both searches.
                if (found)
                {
                    sedute = numero_sedute.Value;
                    break;
                }
            }
        }

        // sedute is wrapped in a text fragment so ci receives it as a navigator like the other
        // values. Arguments are positional and listed in a different order from ch's own
        // parameters, so any change to ci's signature must be matched here one by one.
        ci(runtime, source, descrizione, notaAccertamento, runtime.TextRtfConstruction(sedute, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl"), solo_principio_attivo, motivo_per_non_sostituibile, non_sostituibile, nome_prescrizione, codice_nomenclatore_tariffario, io_id_prescrizione, nota_cuf, num_riga, nota_cuf_2, nota_cuf_1, marca_urg, diagnosiConRao, farmaci_stampa_icd9, farmaci_lista_antibiotici, farmaci_lista_56, opzione_icd9, codEsenzione, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, marca_r, diagnosi, urgenza, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u, catalog, numero_nota, numero_sedute);
    }

    /// <summary>
    /// ci reads descrizione, nota_accertamento_qta, non_sostituibile, codRegione and
    /// tipo_impegnativa, and searches source once. It forwards everything else to cj together with
    /// the reason fragment; nota_accertamento passes through unread.
    /// </summary>
    private static void ci(XmlQueryRuntime runtime, XPathNavigator source, XPathNavigator descrizione, XPathNavigator nota_accertamento, XPathNavigator nota_accertamento_qta, XPathNavigator solo_principio_attivo, XPathNavigator motivo_per_non_sostituibile, XPathNavigator non_sostituibile, IList<XPathNavigator> nome_prescrizione, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator io_id_prescrizione, XPathNavigator nota_cuf, double num_riga, XPathNavigator nota_cuf_2, XPathNavigator nota_cuf_1, XPathNavigator marca_urg, XPathNavigator diagnosiConRao, XPathNavigator farmaci_stampa_icd9, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_lista_56, XPathNavigator opzione_icd9, XPathNavigator codEsenzione, XPathNavigator referring_doctor_contratto, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator motivo, XPathNavigator codice_pacc, XPathNavigator testata_2, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator marca_r, XPathNavigator diagnosi, XPathNavigator urgenza, XPathNavigator marca_sra_s, XPathNavigator marca_sra_r, XPathNavigator marca_sra, XPathNavigator marca_urg_b, XPathNavigator marca_urg_d, XPathNavigator marca_urg_p, XPathNavigator marca_urg_u, XPathNavigator catalog, XPathNavigator numero_nota, XPathNavigator numero_sedute)
    {
        ElementContentIterator sectionIterator = default(ElementContentIterator);
        ElementContentIterator listIterator = default(ElementContentIterator);
        ElementContentIterator itemIterator = default(ElementContentIterator);
        ElementContentIterator valueIterator = default(ElementContentIterator);
        XPathNavigator rootNavigator = null;
        bool found;
        XmlQueryOutput output = runtime.Output;
        // TestoLibero is written empty in both branches. Type "F" differs only in leaving
        // DescrTestoLiberoNote empty as well.
        if (string.Equals(tipo_impegnativa.Value, "F"))
        {
            output.WriteStartElementLocalName("TestoLibero");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
            output.WriteEndElement();
            output.WriteStartElementLocalName("DescrTestoLiberoNote");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
            output.WriteEndElement();
        }
        else
        {
            output.WriteStartElementLocalName("TestoLibero");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
            output.WriteEndElement();
            output.WriteStartElementLocalName("DescrTestoLiberoNote");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
            output.StartElementContentUnchecked();
            // The combined text is kept whole up to 256 characters. Longer text keeps its first
            // 252 characters (XPath substring is 1-based) plus " ...". For example, 300 characters
            // become 252 + 4 = 256.
            output.WriteStringUnchecked((nota_accertamento_qta.Value + descrizione.Value).Length <= 256 ? nota_accertamento_qta.Value + descrizione.Value : XsltFunctions.Substring(nota_accertamento_qta.Value + descrizione.Value, 1, 252) + " ...");
            output.WriteEndElement();
        }
        // Only the exact lowercase "si" sets NonSost to "1". Any other value, including empty,
        // gives an empty NonSost element.
        if (string.Equals(non_sostituibile.Value, "si"))
        {
            output.WriteStartElementLocalName("NonSost");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("1");
            output.WriteEndElement();
        }
        else
        {
            output.WriteStartElementLocalName("NonSost");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
            output.WriteEndElement();
        }
        // The reason fragment is built on every call; it stays empty unless non_sostituibile is
        // "si".
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
        if (string.Equals(non_sostituibile.Value, "si"))
        {
            string motivoSource = "";
            found = false;
            rootNavigator = SyncToNavigator(rootNavigator, source);
            rootNavigator.MoveToRoot();
            sectionIterator.Create(rootNavigator, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            while (!found && sectionIterator.MoveNext())
            {
                // This search does not filter by io_id_prescrizione. It takes the first element 50
                // under any item 2 of any list 0 of any section 3, in document order.
                listIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (!found && listIterator.MoveNext())
                {
                    itemIterator.Create(listIterator.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                    while (!found && itemIterator.MoveNext())
                    {
                        valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                        if (valueIterator.MoveNext())
                        {
                            motivoSource = valueIterator.Current.Value;
                            found = true;
                        }
                    }
                }
            }

            string motivoText;
            // For codRegione "180" with " *" in the text, the part after the first " *" is taken
            // and its first five characters dropped: "ab *12345xyz" gives "xyz". Otherwise the
            // first two characters are dropped: "01text" gives "text". Either way, shorter source
            // text yields an empty string.
            if (string.Equals(codRegione.Value, "180") && XsltFunctions.Contains(motivoSource, " *"))
            {
                motivoText = XsltFunctions.Substring(XsltFunctions.SubstringAfter(motivoSource, " *"), 6d);
            }
            else
            {
                motivoText = XsltFunctions.Substring(motivoSource, 3d);
            }
            output.WriteStringUnchecked(motivoText);
        }
        // EndRtfConstruction runs while the arguments are evaluated, so output is restored before
        // cj is called. The reason fragment is passed in third position.
        cj(runtime, source, runtime.EndRtfConstruction(out output), numero_sedute, numero_nota, catalog, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, urgenza, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao, marca_urg, nota_cuf_1, nota_cuf_2, num_riga, nota_cuf, io_id_prescrizione, codice_nomenclatore_tariffario, nome_prescrizione, non_sostituibile, motivo_per_non_sostituibile, solo_principio_attivo, nota_accertamento_qta, nota_accertamento, descrizione);
    }
}

#pragma warning restore 1591
