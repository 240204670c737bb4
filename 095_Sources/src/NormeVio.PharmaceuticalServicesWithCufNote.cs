/*
 * Writes an elencoPrestazioni element through the XmlQueryOutput of an XmlQueryRuntime, reading
 * item data from the document under root. Execute1 is the entry point. When the prescription type
 * is "01", it turns every item element found two levels below root into a prestazioneFarmaceutica
 * entry. Execute3 then writes the rest of each entry, and Execute2 adds the content that follows
 * for every prescription type. Execute2 and Execute3 only reorder their arguments and forward them
 * to Execute23 and Execute24. Execute1 builds each derived value as a temporary fragment first,
 * because the start and end calls for a fragment swap the shared output writer.
 */
using System;
using System.Xml.Xsl.Runtime;
using System.Xml.Schema;
using System.Xml.XPath;

public static partial class NormeVio {
    // Methods
    private static void Execute1(XmlQueryRuntime runtime, XPathNavigator root, XPathNavigator codiceEsenzione, XPathNavigator codiceEsenzioneConICD9, XPathNavigator flagEsenzionePatologia, XPathNavigator isEsenzionePerPatologia, XPathNavigator oscurata, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator nota_prescizione, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator codice_asl_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, XPathNavigator urgenza_codice, XPathNavigator tipo_visita, XPathNavigator medico_firmatario_cf, XPathNavigator medico_titolare_cf, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator generaPromemoria, XPathNavigator flagRicElettronica, XPathNavigator tipo_modulo, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator tipo_di_prescrizione, XPathNavigator id_prescrizione) {
        // Each iterator is created again every time it is used. The sequences start as null and
        // the navigators are synced again inside the item loop, so their objects can be reused
        // from one item to the next.
        ElementContentIterator iterator3;
        ElementContentIterator iterator4;
        ElementContentIterator iterator6;
        ElementContentIterator iterator8;
        XmlQueryNodeSequence sequence3 = null;
        ElementContentIterator iterator9;
        XmlQueryNodeSequence sequence4 = null;
        ElementContentIterator iterator11;
        ElementContentIterator iterator13;
        ElementContentIterator iterator15;
        ElementContentIterator iterator16;
        ElementContentIterator iterator17;
        ElementContentIterator iterator18;
        XmlQueryNodeSequence sequence5 = null;
        ElementContentIterator iterator19;
        XPathNavigator navigator3 = null;
        XPathNavigator navigator6 = null;
        XPathNavigator navigator15 = null;
        ElementContentIterator iterator20;
        ElementContentIterator iterator21;
        ElementContentIterator iterator22;
        ElementContentIterator iterator23;
        XPathNavigator navigator7 = null;
        ElementContentIterator iterator24;
        ElementContentIterator iterator25;
        // The local output is passed by reference to StartRtfConstruction and EndRtfConstruction.
        // Between each pair of those calls it points at a fragment writer, and after
        // EndRtfConstruction it points back at the main result.
        XmlQueryRuntime runtime2 = runtime;
        XmlQueryOutput output = runtime2.Output;
        // This element stays open for the whole method and is closed by the final WriteEndElement.
        // Everything written in between, including the output of Execute3 and Execute2, ends up
        // inside it.
        output.WriteStartElementLocalName("elencoPrestazioni");
        output.WriteNamespaceDeclaration("m", @"http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclaration("soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclaration("SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclaration("xsd", @"http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclaration("xsi", @"http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclaration("msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclaration("tool", @"http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclaration("my", @"my:my");
        // The comparison is an exact ordinal match, so values such as "1" or " 01" skip the
        // pharmaceutical block. Execute2 still runs in that case.
        if (string.Equals(tipo_di_prescrizione.Value, "01")) {
            output.WriteStartElementLocalName("prestazioniFarmaceutiche");
            // The counter is not reset for each outer element, so numbering runs across all of
            // them. For example, two outer elements holding 2 and 3 items give the numbers 1 to 5.
            int num1 = 0;
            iterator3 = new ElementContentIterator();
            // Each child element of root with atomized name 42 is walked, and each of its children
            // with name 43 is treated as one item.
            iterator3.Create(root, runtime2.GetAtomizedName(42), runtime2.GetAtomizedName(1));
            while (iterator3.MoveNext()) {
                iterator4 = new ElementContentIterator();
                iterator4.Create(iterator3.Current, runtime2.GetAtomizedName(43), runtime2.GetAtomizedName(1));
                while (iterator4.MoveNext()) {
                    num1++;
                    // The count is converted through double to an XPath string, so 3 becomes "3".
                    // The same text also forms the "prest_3" identifier passed to Execute3.
                    XPathNavigator navigator1 = runtime2.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(num1)), @"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl");
                    iterator6 = new ElementContentIterator();
                    iterator6.Create(iterator4.Current, runtime2.GetAtomizedName(44), runtime2.GetAtomizedName(1));
                    // This takes the value of the first matching child, or "" when there is none.
                    // The value is written as codiceAIC and is compared against three fixed codes
                    // further down.
                    XPathNavigator navigator2 = runtime2.TextRtfConstruction(iterator6.MoveNext() ? iterator6.Current.Value : "", @"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl");
                    iterator8 = new ElementContentIterator();
                    iterator8.Create(iterator4.Current, runtime2.GetAtomizedName(45), runtime2.GetAtomizedName(1));
                    // XPath substring is 1-based, so this keeps characters 1 to 70; a 90-character
                    // value is cut to 70 and shorter values stay as they are. This copy is taken
                    // before the replace calls, so the "®" test in the GE rules sees the unaltered
                    // text.
                    XPathNavigator navigator4 = runtime2.TextRtfConstruction(XsltFunctions.Substring(iterator8.MoveNext() ? iterator8.Current.Value : "", 1, 70), @"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl");
                    // From here until EndRtfConstruction, writes go into a new fragment. Every
                    // matching child is cloned, not only the first, and the clones are handed to
                    // replace together with "®" and an empty string.
                    runtime2.StartRtfConstruction(@"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl", out output);
                    // CreateOrReuse empties the sequence left from the previous item and reuses
                    // it. Without that, each item would start with nodes from the earlier items
                    // still in the sequence.
                    sequence3 = XmlQueryNodeSequence.CreateOrReuse(sequence3);
                    XmlQueryNodeSequence sequence1 = sequence3;
                    iterator9 = new ElementContentIterator();
                    iterator9.Create(iterator4.Current, runtime2.GetAtomizedName(45), runtime2.GetAtomizedName(1));
                    while (iterator9.MoveNext()) {
                        sequence1.AddClone(iterator9.Current);
                        sequence1 = sequence3;
                    }
                    replace(runtime2, sequence3, "®", "");
                    XPathNavigator navigator5 = runtime2.EndRtfConstruction(out output);
                    runtime2.StartRtfConstruction(@"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl", out output);
                    // The second pass wraps the fragment from the first pass as its only node and
                    // calls replace again with "·". The result, navigator8, is the text used for
                    // descrizioneAIC.
                    sequence4 = XmlQueryNodeSequence.CreateOrReuse(sequence4, navigator5);
                    replace(runtime2, sequence4, "·", "");
                    XPathNavigator navigator8 = runtime2.EndRtfConstruction(out output);
                    iterator11 = new ElementContentIterator();
                    iterator11.Create(iterator4.Current, runtime2.GetAtomizedName(46), runtime2.GetAtomizedName(1));
                    // Items whose value here is exactly "A" get empty AIC elements, and a value
                    // containing "M" enables the second GE rule.
                    XPathNavigator navigator9 = runtime2.TextRtfConstruction(iterator11.MoveNext() ? iterator11.Current.Value : "", @"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl");
                    iterator13 = new ElementContentIterator();
                    iterator13.Create(iterator4.Current, runtime2.GetAtomizedName(47), runtime2.GetAtomizedName(1));
                    XPathNavigator navigator10 = runtime2.TextRtfConstruction(iterator13.MoveNext() ? iterator13.Current.Value : "", @"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl");
                    iterator15 = new ElementContentIterator();
                    iterator15.Create(iterator4.Current, runtime2.GetAtomizedName(48), runtime2.GetAtomizedName(1));
                    string text2 = null;
                    // A long value is replaced by its alternative field only when that field is
                    // non-empty. For example, an 85-character value with alternative "XYZ" gives
                    // "XYZ". If the alternative is empty, it gives the first 70 characters.
                    if ((iterator15.MoveNext() ? iterator15.Current.Value : "").Length > 70) {
                        iterator16 = new ElementContentIterator();
                        iterator16.Create(iterator4.Current, runtime2.GetAtomizedName(49), runtime2.GetAtomizedName(1));
                        if ((iterator16.MoveNext() ? iterator16.Current.Value : "").Length > 0) {
                            iterator17 = new ElementContentIterator();
                            iterator17.Create(iterator4.Current, runtime2.GetAtomizedName(49), runtime2.GetAtomizedName(1));
                            text2 = iterator17.MoveNext() ? iterator17.Current.Value : "";
                        }
                    }
                    // Null means no value was chosen yet. The alternative cannot set text2 to ""
                    // because its length was checked above, so this fallback covers short values
                    // and empty alternatives.
                    if (text2 == null) {
                        iterator18 = new ElementContentIterator();
                        iterator18.Create(iterator4.Current, runtime2.GetAtomizedName(48), runtime2.GetAtomizedName(1));
                        text2 = XsltFunctions.Substring(iterator18.MoveNext() ? iterator18.Current.Value : "", 1, 70);
                    }
                    XPathNavigator navigator11 = runtime2.TextRtfConstruction(text2, @"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl");
                    // All children with name 106 are collected and passed to replace with "."; the
                    // resulting fragment becomes the notaCuf text and is also passed to Execute3.
                    runtime2.StartRtfConstruction(@"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl", out output);
                    sequence5 = XmlQueryNodeSequence.CreateOrReuse(sequence5);
                    XmlQueryNodeSequence sequence2 = sequence5;
                    iterator19 = new ElementContentIterator();
                    iterator19.Create(iterator4.Current, runtime2.GetAtomizedName(106), runtime2.GetAtomizedName(1));
                    while (iterator19.MoveNext()) {
                        sequence2.AddClone(iterator19.Current);
                        sequence2 = sequence5;
                    }
                    replace(runtime2, sequence5, ".", "");
                    XPathNavigator navigator12 = runtime2.EndRtfConstruction(out output);
                    // The item element is opened only after the last EndRtfConstruction has
                    // returned output to the main writer. This keeps the element out of any
                    // fragment.
                    output.WriteStartElementLocalName("prestazioneFarmaceutica");
                    // When this value is exactly "A", codiceAIC is still written, but empty, so
                    // the element order inside prestazioneFarmaceutica stays the same for every
                    // item.
                    if (!string.Equals(navigator9.Value, "A")) {
                        output.StartElementContentUnchecked();
                        output.WriteStartElementUnchecked("codiceAIC");
                        output.StartElementContentUnchecked();
                        output.WriteStringUnchecked(navigator2.Value);
                        output.WriteEndElementUnchecked("codiceAIC");
                    }
                    else {
                        output.StartElementContentUnchecked();
                        output.WriteStartElementUnchecked("codiceAIC");
                        output.StartElementContentUnchecked();
                        output.WriteEndElementUnchecked("codiceAIC");
                    }
                    if (!string.Equals(navigator9.Value, "A")) {
                        output.WriteStartElementUnchecked("descrizioneAIC");
                        output.StartElementContentUnchecked();
                        // Only these three exact AIC values get the fixed text. Every other value
                        // gets the description that went through both replace passes.
                        if (string.Equals(navigator2.Value, "983790294") || string.Equals(navigator2.Value, "984144384") || string.Equals(navigator2.Value, "983800602")) {
                            output.WriteStringUnchecked("ESECUZIONE TAMPONE STUDENTI");
                        }
                        else {
                            output.WriteStringUnchecked(navigator8.Value);
                        }
                        output.WriteEndElementUnchecked("descrizioneAIC");
                    }
                    else {
                        output.WriteStartElementUnchecked("descrizioneAIC");
                        output.StartElementContentUnchecked();
                        output.WriteEndElementUnchecked("descrizioneAIC");
                    }
                    // notaCuf is written for every item, as an empty element when no matching
                    // children existed.
                    output.WriteStartElementUnchecked("notaCuf");
                    output.StartElementContentUnchecked();
                    output.WriteStringUnchecked(navigator12.Value);
                    output.WriteEndElementUnchecked("notaCuf");
                    // GE values are filled when the AIC code is empty or the value is "A".
                    // Otherwise they need an "M" somewhere in the value and a non-empty GE code,
                    // plus either no "®" in the trimmed description or a reason code other than
                    // "4". For example, modo "MX", GE "G1", a description with "®" and reason "4"
                    // give empty elements, while reason "2" fills them.
                    if (navigator2.Value.Length == 0 || string.Equals(navigator9.Value, "A")) {
                        output.WriteStartElementUnchecked("codiceGE");
                        output.StartElementContentUnchecked();
                        output.WriteStringUnchecked(navigator10.Value);
                        output.WriteEndElementUnchecked("codiceGE");
                        output.WriteStartElementUnchecked("descrizioneGE");
                        output.StartElementContentUnchecked();
                        output.WriteStringUnchecked(navigator11.Value);
                        output.WriteEndElementUnchecked("descrizioneGE");
                    }
                    else if (XsltFunctions.Contains(navigator9.Value, "M") && navigator10.Value.Length > 0 && (!XsltFunctions.Contains(navigator4.Value, "®") || !string.Equals(codice_motivo_per_non_sostituibile.Value, "4"))) {
                        output.WriteStartElementUnchecked("codiceGE");
                        output.StartElementContentUnchecked();
                        output.WriteStringUnchecked(navigator10.Value);
                        output.WriteEndElementUnchecked("codiceGE");
                        output.WriteStartElementUnchecked("descrizioneGE");
                        output.StartElementContentUnchecked();
                        output.WriteStringUnchecked(navigator11.Value);
                        output.WriteEndElementUnchecked("descrizioneGE");
                    }
                    else {
                        output.WriteStartElementUnchecked("codiceGE");
                        output.StartElementContentUnchecked();
                        output.WriteEndElementUnchecked("codiceGE");
                        output.WriteStartElementUnchecked("descrizioneGE");
                        output.StartElementContentUnchecked();
                        output.WriteEndElementUnchecked("descrizioneGE");
                    }
                    // The navigator is synced to the current item and then moved onto attribute
                    // 28. Its value, or "" when the attribute is missing, is the key matched in
                    // the quantity search and is passed to Execute3.
                    navigator3 = SyncToNavigator(navigator3, iterator4.Current);
                    XPathNavigator navigator13 = runtime2.TextRtfConstruction(navigator3.MoveToAttribute(runtime2.GetAtomizedName(28), runtime2.GetAtomizedName(1)) ? navigator3.Value : "", @"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl");
                    // text3 stays "" unless the search below finds a match, so quantitaPrestazione
                    // is then written empty.
                    string text3 = "";
                    // Items are grandchildren of root, so climbing two parents leads back to the
                    // node the search starts from.
                    navigator6 = SyncToNavigator(navigator6, iterator4.Current);
                    if (navigator6.MoveToParent()) {
                        navigator15 = SyncToNavigator(navigator15, navigator6);
                        if (navigator15.MoveToParent()) {
                            // The found flag stops all four nested loops at the first node in
                            // document order that matches and has a child with name 53. A node
                            // whose key matches but lacks that child does not stop the search.
                            bool found = false;
                            iterator20 = new ElementContentIterator();
                            iterator20.Create(navigator15, runtime2.GetAtomizedName(11), runtime2.GetAtomizedName(1));
                            while (!found && iterator20.MoveNext()) {
                                iterator21 = new ElementContentIterator();
                                iterator21.Create(iterator20.Current, runtime2.GetAtomizedName(12), runtime2.GetAtomizedName(1));
                                while (!found && iterator21.MoveNext()) {
                                    iterator23 = new ElementContentIterator();
                                    iterator23.Create(iterator21.Current, runtime2.GetAtomizedName(50), runtime2.GetAtomizedName(1));
                                    while (!found && iterator23.MoveNext()) {
                                        iterator25 = new ElementContentIterator();
                                        iterator25.Create(iterator23.Current, runtime2.GetAtomizedName(51), runtime2.GetAtomizedName(1));
                                        while (!found && iterator25.MoveNext()) {
                                            // The navigator is synced again on each pass because
                                            // the previous MoveToAttribute left it on an
                                            // attribute, not on the element.
                                            navigator7 = SyncToNavigator(navigator7, iterator25.Current);
                                            // An item without attribute 28 has the key "", which
                                            // matches only nodes that carry the attribute with an
                                            // empty value.
                                            if (navigator7.MoveToAttribute(runtime2.GetAtomizedName(28), runtime2.GetAtomizedName(1)) && string.Equals(navigator7.Value, navigator13.Value)) {
                                                iterator24 = new ElementContentIterator();
                                                iterator24.Create(iterator25.Current, runtime2.GetAtomizedName(53), runtime2.GetAtomizedName(1));
                                                if (iterator24.MoveNext()) {
                                                    text3 = iterator24.Current.Value;
                                                    found = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    XPathNavigator navigator14 = runtime2.TextRtfConstruction(text3, @"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl");
                    output.WriteStartElementUnchecked("quantitaPrestazione");
                    output.StartElementContentUnchecked();
                    output.WriteStringUnchecked(navigator14.Value);
                    output.WriteEndElementUnchecked("quantitaPrestazione");
                    XmlQueryRuntime runtime3 = runtime2;
                    XPathNavigator navigator16 = iterator4.Current;
                    iterator22 = new ElementContentIterator();
                    iterator22.Create(iterator4.Current, runtime2.GetAtomizedName(107), runtime2.GetAtomizedName(1));
                    // Arguments map by position onto Execute3. The item itself becomes root, text3
                    // becomes confezioni_quantita, and the attribute key becomes
                    // io_id_prescrizione_farmaco. The notaCuf text becomes codice_nota_AIFA, the
                    // trimmed and replaced description values fill descrizione_farmaco_full, _temp
                    // and descrizione_farmaco, "prest_" plus the count becomes id_item_farmaco_2,
                    // and the count becomes n_prescrizione_2.
                    Execute3(
                        runtime3,
                        navigator16,
                        navigator14,
                        navigator13,
                        navigator12,
                        navigator11,
                        navigator10,
                        navigator9,
                        runtime2.TextRtfConstruction(iterator22.MoveNext() ? iterator22.Current.Value : "", @"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl"),
                        navigator8,
                        navigator5,
                        navigator4,
                        navigator2,
                        runtime2.TextRtfConstruction("prest_" + navigator1.Value, @"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/NormeVio.xsl"),
                        navigator1,
                        id_prescrizione,
                        tipo_di_prescrizione,
                        tipologia_della_ricetta_mw,
                        concessa,
                        tipologia_della_ricetta_siss,
                        tipo_modulo,
                        flagRicElettronica,
                        generaPromemoria,
                        tipo_medico_firmatario_impegnativa,
                        medico_titolare_cf,
                        medico_firmatario_cf,
                        tipo_visita,
                        urgenza_codice,
                        numero_tessera,
                        codice_identificativo_istituzione,
                        data_nascita_assistito,
                        codice_regione_asl_assistito,
                        codice_asl_assistito,
                        quesito,
                        quesito_diagnostico,
                        nota_prescizione,
                        codice_motivo_per_non_sostituibile,
                        oscurata,
                        isEsenzionePerPatologia,
                        flagEsenzionePatologia,
                        codiceEsenzioneConICD9,
                        codiceEsenzione);
                    // This closes prestazioneFarmaceutica after Execute3 has written the rest of
                    // its children into the same open element.
                    output.WriteEndElement();
                }
            }
            // This closes prestazioniFarmaceutiche. The wrapper is written even when no items
            // exist, in which case it is empty.
            output.WriteEndElement();
        }
        // Execute2 runs for every prescription type, so its content always follows the
        // pharmaceutical block, if there is one, inside elencoPrestazioni.
        Execute2(runtime2, root, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
        output.WriteEndElement();
    }
    
    /// <summary>
    /// This passes its values to Execute23 in the reverse of its own parameter order, from
    /// codiceEsenzione first to io_id_prescrizione last. A new parameter has to be added in both
    /// orders.
    /// </summary>
    private static void Execute2(XmlQueryRuntime runtime, XPathNavigator root, XPathNavigator io_id_prescrizione, XPathNavigator tipo_di_prescrizione, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipo_modulo, XPathNavigator flagRicElettronica, XPathNavigator generaPromemoria, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator medico_titolare_cf, XPathNavigator medico_firmatario_cf, XPathNavigator tipo_visita, XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, XPathNavigator data_nascita_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator codice_asl_assistito, XPathNavigator quesito, XPathNavigator quesito_diagnostico, XPathNavigator nota_prescizione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator oscurata, XPathNavigator isEsenzionePerPatologia, XPathNavigator flagEsenzionePatologia, XPathNavigator codiceEsenzioneConICD9, XPathNavigator codiceEsenzione) {
        XmlQueryOutput output = runtime.Output;
        Execute23(runtime, root, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, io_id_prescrizione);
    }
    /// <summary>
    /// The item-level values go to Execute24 in the same order, and the prescription-level values
    /// that follow are reversed, from codiceEsenzione to id_prescrizione. Positions have to stay
    /// aligned when adding parameters.
    /// </summary>
    private static void Execute3(XmlQueryRuntime runtime, XPathNavigator root, XPathNavigator confezioni_quantita, XPathNavigator io_id_prescrizione_farmaco, XPathNavigator codice_nota_AIFA, XPathNavigator nome_equivalenza, XPathNavigator codice_equivalenza, XPathNavigator modo_farmaco_stampato, XPathNavigator codice_atc_principio_attivo, XPathNavigator descrizione_farmaco, XPathNavigator descrizione_farmaco_temp, XPathNavigator descrizione_farmaco_full, XPathNavigator codice_aic_farmaco, XPathNavigator id_item_farmaco_2, XPathNavigator n_prescrizione_2, XPathNavigator id_prescrizione, XPathNavigator tipo_di_prescrizione, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipo_modulo, XPathNavigator flagRicElettronica, XPathNavigator generaPromemoria, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator medico_titolare_cf, XPathNavigator medico_firmatario_cf, XPathNavigator tipo_visita, XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, XPathNavigator data_nascita_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator codice_asl_assistito, XPathNavigator quesito, XPathNavigator quesito_diagnostico, XPathNavigator nota_prescizione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator oscurata, XPathNavigator isEsenzionePerPatologia, XPathNavigator flagEsenzionePatologia, XPathNavigator codiceEsenzioneConICD9, XPathNavigator codiceEsenzione) {
        XmlQueryOutput output = runtime.Output;
        Execute24(runtime, root, confezioni_quantita, io_id_prescrizione_farmaco, codice_nota_AIFA, nome_equivalenza, codice_equivalenza, modo_farmaco_stampato, codice_atc_principio_attivo, descrizione_farmaco, descrizione_farmaco_temp, descrizione_farmaco_full, codice_aic_farmaco, id_item_farmaco_2, n_prescrizione_2, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione);
    }

}
