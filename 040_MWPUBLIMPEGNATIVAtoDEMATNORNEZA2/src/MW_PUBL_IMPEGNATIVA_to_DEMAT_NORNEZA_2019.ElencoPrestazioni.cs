public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019 {
    /// <summary>
    /// Writes the elencoPrestazioni element for one prescription. When tipo_di_prescrizione is
    /// exactly "01", it first emits a prestazioniFarmaceutiche block with one
    /// prestazioneFarmaceutica per grandchild item of current. It then always hands off to ao with
    /// the same prescription-wide values, passed in the reverse of the order an receives them.
    /// numero_tessera and codice_identificativo_istituzione are plain strings; every other value is
    /// a navigator whose Value is read as text.
    /// </summary>
    private static void an(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator current, global::System.Xml.XPath.XPathNavigator codiceEsenzione, global::System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, global::System.Xml.XPath.XPathNavigator flagEsenzionePatologia, global::System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, global::System.Xml.XPath.XPathNavigator oscurata, global::System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, global::System.Xml.XPath.XPathNavigator scheda_ammissione, global::System.Xml.XPath.XPathNavigator nota_prescizione, global::System.Xml.XPath.XPathNavigator quesito_diagnostico, global::System.Xml.XPath.XPathNavigator quesito, global::System.Xml.XPath.XPathNavigator codice_asl_assistito, global::System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, global::System.Xml.XPath.XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, global::System.Xml.XPath.XPathNavigator urgenza_codice, global::System.Xml.XPath.XPathNavigator tipo_visita, global::System.Xml.XPath.XPathNavigator medico_firmatario_cf, global::System.Xml.XPath.XPathNavigator medico_titolare_cf, global::System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, global::System.Xml.XPath.XPathNavigator generaPromemoria, global::System.Xml.XPath.XPathNavigator flagRicElettronica, global::System.Xml.XPath.XPathNavigator tipo_modulo, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, global::System.Xml.XPath.XPathNavigator concessa, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, global::System.Xml.XPath.XPathNavigator tipo_di_prescrizione, global::System.Xml.XPath.XPathNavigator id_prescrizione, global::System.Xml.XPath.XPathNavigator versione_prodotto, global::System.Xml.XPath.XPathNavigator nome_prodotto) {
        // These iterators, sequences and navigators are declared once and reused for every item in
        // the loops below. Each Create or SyncToNavigator call repositions one to the node passed
        // in, so it never continues from where the previous item left it.
        global::System.Xml.Xsl.Runtime.ElementContentIterator gruppiIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator farmaciIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator aicIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator descrizioneIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence descrizioneSequence = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        global::System.Xml.Xsl.Runtime.ElementContentIterator descrizioneCopiaIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence descrizioneTempSequence = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        global::System.Xml.Xsl.Runtime.ElementContentIterator modoStampatoIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator equivalenzaIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator nomeEquivalenzaIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator nomeAlternativoIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator nomeAlternativoValoreIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator nomeEquivalenzaBreveIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence notaSequence = default(global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        global::System.Xml.Xsl.Runtime.ElementContentIterator notaIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.XPath.XPathNavigator idNavigator = default(global::System.Xml.XPath.XPathNavigator);
        global::System.Xml.XPath.XPathNavigator parentNavigator = default(global::System.Xml.XPath.XPathNavigator);
        global::System.Xml.XPath.XPathNavigator grandParentNavigator = default(global::System.Xml.XPath.XPathNavigator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator livello1Iterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator livello2Iterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator livello3Iterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator livello4Iterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.XPath.XPathNavigator matchNavigator = default(global::System.Xml.XPath.XPathNavigator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator quantitaIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        global::System.Xml.Xsl.Runtime.ElementContentIterator atcIterator = default(global::System.Xml.Xsl.Runtime.ElementContentIterator);
        // This is a local copy of the runtime writer. Each StartRtfConstruction and
        // EndRtfConstruction call below replaces it through an out parameter, so every later write
        // must go through this variable and not through runtime.Output.
        global::System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;

        {
            // The prefixes are declared on elencoPrestazioni before any child is written, so they
            // are in scope for every descendant, including whatever ao and ap emit beneath it.
            output.WriteStartElementLocalName("elencoPrestazioni");
            output.WriteNamespaceDeclaration("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
            output.WriteNamespaceDeclaration("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclaration("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclaration("xsd", "http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclaration("msxsl", "urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclaration("tool", "http://www.tools.example/xslt-tools");
            output.WriteNamespaceDeclaration("my", "my:my");
            // The comparison is exact and ordinal, so values such as "1", " 01" or an empty string
            // skip the pharmaceutical block entirely, and elencoPrestazioni then holds only what
            // ao writes.
            if (string.Equals(tipo_di_prescrizione.Value, "01"))
            {
                {
                    // prestazioniFarmaceutiche is opened before the loops and closed after them,
                    // so it appears even when no items are found.
                    output.WriteStartElementLocalName("prestazioniFarmaceutiche");
                    // The counter runs across all groups and is never reset between them. With two
                    // groups of 2 and 3 items, the last item gets 5, not 3.
                    int indicePrestazione = 0;
                    // The outer loop walks children of current that have the atomized name at
                    // table index 42. The inner loop walks each of those children's own children
                    // with index 43, so output follows document order, one prestazioneFarmaceutica
                    // per grandchild.
                    gruppiIterator.Create(current, runtime.GetAtomizedName(42), runtime.GetAtomizedName(1));
                    while (gruppiIterator.MoveNext()) {
                        farmaciIterator.Create(gruppiIterator.Current, runtime.GetAtomizedName(43), runtime.GetAtomizedName(1));
                        while (farmaciIterator.MoveNext()) {
                            indicePrestazione++;
                            // The counter goes through the XSLT number-to-string conversion, which
                            // prints whole doubles without a decimal part, so item 3 yields "3".
                            // The same text later becomes "prest_3" for ap.
                            global::System.Xml.XPath.XPathNavigator nPrescrizione = runtime.TextRtfConstruction(global::System.Xml.Xsl.Runtime.XsltConvert.ToString(global::System.Xml.Xsl.Runtime.XsltConvert.ToDouble(indicePrestazione)), "file:///c:/Projects/Utility/Sources/MW" +
                                    "_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                            aicIterator.Create(farmaciIterator.Current, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
                            // Only the first matching child is read, and the result is the empty
                            // string when there is none. That empty value later decides the
                            // codiceGE branch. Every single-value read in this loop uses the same
                            // first-or-empty pattern.
                            global::System.Xml.XPath.XPathNavigator codiceAicFarmaco = runtime.TextRtfConstruction((!aicIterator.MoveNext() ? "" : aicIterator.Current.Value), "file:///c:/Projects/Utility/Sources/MW" +
                                    "_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                            descrizioneIterator.Create(farmaciIterator.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                            // XPath substring is 1-based with a length, so this keeps the first 70
                            // characters: an 85-character description keeps characters 1 to 70,
                            // and a 40-character one stays whole. This value never passes through
                            // g and is what the "®" test further down inspects.
                            global::System.Xml.XPath.XPathNavigator descrizioneFarmacoFull = runtime.TextRtfConstruction(global::System.Xml.Xsl.Runtime.XsltFunctions.Substring((!descrizioneIterator.MoveNext() ? "" : descrizioneIterator.Current.Value), 1, 70), "file:///c:/Projects/Utility/Sources/MW" +
                                    "_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                            // From here to EndRtfConstruction, output points at a new text
                            // fragment, so g's writes land in descrizioneFarmacoTemp rather than
                            // in the document. No element of the real output may be written until
                            // EndRtfConstruction restores the writer.
                            runtime.StartRtfConstruction("file:///c:/Projects/Utility/Sources/MW" +
                                    "_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl", out output);
                            // CreateOrReuse hands back the same sequence object on every item
                            // rather than allocating a new one for each.
                            descrizioneSequence = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(descrizioneSequence);
                            // Unlike the single read above, this clones every child with name
                            // index 45 into the sequence and applies no 70-character cut. The g
                            // result can therefore differ from descrizioneFarmacoFull in length as
                            // well as content.
                            descrizioneCopiaIterator.Create(farmaciIterator.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                            while (descrizioneCopiaIterator.MoveNext()) {
                                descrizioneSequence.AddClone(descrizioneCopiaIterator.Current);
                            }
                            g(runtime, descrizioneSequence, "®", "");
                            // The intermediate fragment is kept because it feeds the second pass
                            // and is also passed to ap as descrizione_farmaco_temp.
                            global::System.Xml.XPath.XPathNavigator descrizioneFarmacoTemp = runtime.EndRtfConstruction(out output);
                            runtime.StartRtfConstruction("file:///c:/Projects/Utility/Sources/MW" +
                                    "_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl", out output);
                            // The second pass runs g on the fragment produced by the first, not on
                            // the source nodes, so descrizioneFarmaco reflects both calls in this
                            // order. Feeding it descrizioneSequence again instead would lose the
                            // first pass.
                            descrizioneTempSequence = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(descrizioneTempSequence, descrizioneFarmacoTemp);
                            g(runtime, descrizioneTempSequence, "·", "");
                            global::System.Xml.XPath.XPathNavigator descrizioneFarmaco = runtime.EndRtfConstruction(out output);
                            modoStampatoIterator.Create(farmaciIterator.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                            // The printed mode is read once here and drives the AIC, GE and
                            // equivalence choices below, and it is also forwarded to ap.
                            global::System.Xml.XPath.XPathNavigator modoFarmacoStampato = runtime.TextRtfConstruction((!modoStampatoIterator.MoveNext() ? "" : modoStampatoIterator.Current.Value), "file:///c:/Projects/Utility/Sources/MW" +
                                    "_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                            equivalenzaIterator.Create(farmaciIterator.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                            global::System.Xml.XPath.XPathNavigator codiceEquivalenza = runtime.TextRtfConstruction((!equivalenzaIterator.MoveNext() ? "" : equivalenzaIterator.Current.Value), "file:///c:/Projects/Utility/Sources/MW" +
                                    "_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                            nomeEquivalenzaIterator.Create(farmaciIterator.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                            // null means no name has been chosen yet. An empty alternative read on
                            // the next branch is still a valid choice, so the fallback below tests
                            // for null and not for length.
                            string nomeEquivalenzaTesto = null;
                            // A 90-character name with a non-empty alternative uses that
                            // alternative whole, with no truncation. A 90-character name with no
                            // alternative, or any name of 70 characters or fewer, falls through to
                            // the 70-character cut below.
                            if (((!nomeEquivalenzaIterator.MoveNext() ? "" : nomeEquivalenzaIterator.Current.Value).Length > 70)) {
                                nomeAlternativoIterator.Create(farmaciIterator.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                                if (((!nomeAlternativoIterator.MoveNext() ? "" : nomeAlternativoIterator.Current.Value).Length > 0)) {
                                    // A fresh iterator re-reads the alternative because
                                    // nomeAlternativoIterator was already advanced by the length
                                    // test. Both read the first child with name index 49.
                                    nomeAlternativoValoreIterator.Create(farmaciIterator.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                                    nomeEquivalenzaTesto = (!nomeAlternativoValoreIterator.MoveNext() ? "" : nomeAlternativoValoreIterator.Current.Value);
                                }
                            }
                            if (nomeEquivalenzaTesto == null) {
                                nomeEquivalenzaBreveIterator.Create(farmaciIterator.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                                nomeEquivalenzaTesto = global::System.Xml.Xsl.Runtime.XsltFunctions.Substring((!nomeEquivalenzaBreveIterator.MoveNext() ? "" : nomeEquivalenzaBreveIterator.Current.Value), 1, 70);
                            }
                            // The chosen name is wrapped as a text fragment so the same value
                            // serves descrizioneGE here and the nome_equivalenza argument to ap.
                            global::System.Xml.XPath.XPathNavigator nomeEquivalenza = runtime.TextRtfConstruction(nomeEquivalenzaTesto, "file:///c:/Projects/Utility/Sources/MW" +
                                    "_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                            runtime.StartRtfConstruction("file:///c:/Projects/Utility/Sources/MW" +
                                    "_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl", out output);
                            // The note is built the same way as the description: all children with
                            // name index 108 are cloned, passed through g, and the fragment's text
                            // becomes codiceNotaAifa.
                            notaSequence = global::System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(notaSequence);
                            notaIterator.Create(farmaciIterator.Current, runtime.GetAtomizedName(108), runtime.GetAtomizedName(1));
                            while (notaIterator.MoveNext()) {
                                notaSequence.AddClone(notaIterator.Current);
                            }
                            g(runtime, notaSequence, ".", "");
                            global::System.Xml.XPath.XPathNavigator codiceNotaAifa = runtime.EndRtfConstruction(out output);
                            {
                                // The element layout is fixed whatever the data: codiceAIC,
                                // descrizioneAIC, notaCuf, codiceGE, descrizioneGE, then
                                // quantitaPrestazione, then whatever ap writes. Missing values
                                // produce empty elements and are never omitted.
                                output.WriteStartElementLocalName("prestazioneFarmaceutica");
                                // Only a printed mode of exactly "A" blanks both AIC elements. Any
                                // other value, including the empty string, writes the AIC code
                                // read above.
                                if (!string.Equals(modoFarmacoStampato.Value, "A")) {
                                    // Both branches start prestazioneFarmaceutica's content before
                                    // writing codiceAIC, because codiceAIC is its first child.
                                    output.StartElementContentUnchecked();
                                    output.WriteStartElementUnchecked("codiceAIC");
                                    output.StartElementContentUnchecked();
                                    output.WriteStringUnchecked(codiceAicFarmaco.Value);
                                    output.WriteEndElementUnchecked("codiceAIC");
                                }
                                else {
                                    output.StartElementContentUnchecked();
                                    output.WriteStartElementUnchecked("codiceAIC");
                                    output.StartElementContentUnchecked();
                                    output.WriteEndElementUnchecked("codiceAIC");
                                }
                                if (!string.Equals(modoFarmacoStampato.Value, "A")) {
                                    {
                                        output.WriteStartElementUnchecked("descrizioneAIC");
                                        output.StartElementContentUnchecked();
                                        // Three specific AIC codes replace the description with a
                                        // fixed text. Any other code writes descrizioneFarmaco,
                                        // the g-processed copy, not the 70-character
                                        // descrizioneFarmacoFull.
                                        output.WriteStringUnchecked(((!string.Equals(codiceAicFarmaco.Value, "983790294")) ? ((!string.Equals(codiceAicFarmaco.Value, "984144384")) ? ((!string.Equals(codiceAicFarmaco.Value, "983800602")) ? (descrizioneFarmaco.Value) : ("ESECUZIONE TAMPONE STUDENTI")) : ("ESECUZIONE TAMPONE STUDENTI")) : ("ESECUZIONE TAMPONE STUDENTI")));
                                        output.WriteEndElementUnchecked("descrizioneAIC");
                                    }
                                }
                                else {
                                    output.WriteStartElementUnchecked("descrizioneAIC");
                                    output.StartElementContentUnchecked();
                                    output.WriteEndElementUnchecked("descrizioneAIC");
                                }
                                output.WriteStartElementUnchecked("notaCuf");
                                output.StartElementContentUnchecked();
                                // notaCuf is written for every item and is empty when the item had
                                // no note children.
                                output.WriteStringUnchecked(codiceNotaAifa.Value);
                                output.WriteEndElementUnchecked("notaCuf");
                                // An item with no AIC code, or with printed mode "A", always gets
                                // codiceGE and descrizioneGE filled with the equivalence values,
                                // even if those are empty strings. Otherwise the else branch
                                // applies the narrower test below.
                                if (((codiceAicFarmaco.Value.Length == 0) || string.Equals(modoFarmacoStampato.Value, "A"))) {
                                    output.WriteStartElementUnchecked("codiceGE");
                                    output.StartElementContentUnchecked();
                                    output.WriteStringUnchecked(codiceEquivalenza.Value);
                                    output.WriteEndElementUnchecked("codiceGE");
                                    output.WriteStartElementUnchecked("descrizioneGE");
                                    output.StartElementContentUnchecked();
                                    output.WriteStringUnchecked(nomeEquivalenza.Value);
                                    output.WriteEndElementUnchecked("descrizioneGE");
                                }
                                else {
                                    // Both GE elements are filled only when the mode contains "M"
                                    // and the equivalence code is non-empty, except when the
                                    // 70-character description contains "®" and
                                    // codice_motivo_per_non_sostituibile is "4". Contains is a
                                    // substring test, so a mode such as "M1" also passes. A "®"
                                    // placed beyond character 70 is not seen here.
                                    if (((global::System.Xml.Xsl.Runtime.XsltFunctions.Contains(modoFarmacoStampato.Value, "M") && (codiceEquivalenza.Value.Length > 0)) && (!(global::System.Xml.Xsl.Runtime.XsltFunctions.Contains(descrizioneFarmacoFull.Value, "®") && string.Equals(codice_motivo_per_non_sostituibile.Value, "4"))))) {
                                        output.WriteStartElementUnchecked("codiceGE");
                                        output.StartElementContentUnchecked();
                                        output.WriteStringUnchecked(codiceEquivalenza.Value);
                                        output.WriteEndElementUnchecked("codiceGE");
                                        output.WriteStartElementUnchecked("descrizioneGE");
                                        output.StartElementContentUnchecked();
                                        output.WriteStringUnchecked(nomeEquivalenza.Value);
                                        output.WriteEndElementUnchecked("descrizioneGE");
                                    }
                                    else {
                                        // When the test fails, both GE elements are still written,
                                        // empty.
                                        output.WriteStartElementUnchecked("codiceGE");
                                        output.StartElementContentUnchecked();
                                        output.WriteEndElementUnchecked("codiceGE");
                                        output.WriteStartElementUnchecked("descrizioneGE");
                                        output.StartElementContentUnchecked();
                                        output.WriteEndElementUnchecked("descrizioneGE");
                                    }
                                }
                            }
                            // The attribute with name index 28 is read through a separate
                            // navigator synced to the item, so moving to the attribute leaves
                            // farmaciIterator's position untouched. A missing attribute yields "".
                            idNavigator = global::System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(idNavigator, farmaciIterator.Current);
                            // This id is both the key for the quantity search below and the
                            // io_id_prescrizione_farmaco value passed to ap.
                            global::System.Xml.XPath.XPathNavigator ioIdPrescrizioneFarmaco = runtime.TextRtfConstruction((!idNavigator.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) ? "" : idNavigator.Value), "file:///c:/Projects/Utility/Sources/MW" +
                                    "_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                            // The quantity lives outside the item. The code climbs from the item
                            // to its parent and then its grandparent. Below that it searches four
                            // nested levels (name indexes 11, 12, 50, 51) for an element whose
                            // index-28 attribute equals this item's id.
                            parentNavigator = global::System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(parentNavigator, farmaciIterator.Current);
                            string quantita = "";
                            // Once set, this flag stops every level of the search, so only the
                            // first match in document order counts and later duplicates with the
                            // same id are ignored.
                            bool quantitaTrovata = false;
                            // If the item has no parent or grandparent, or nothing matches,
                            // quantita stays "" and quantitaPrestazione is written empty.
                            if (parentNavigator.MoveToParent()) {
                                grandParentNavigator = global::System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(grandParentNavigator, parentNavigator);
                                if (grandParentNavigator.MoveToParent()) {
                                    livello1Iterator.Create(grandParentNavigator, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                                    while (!quantitaTrovata && livello1Iterator.MoveNext()) {
                                        livello2Iterator.Create(livello1Iterator.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                                        while (!quantitaTrovata && livello2Iterator.MoveNext()) {
                                            livello3Iterator.Create(livello2Iterator.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                                            while (!quantitaTrovata && livello3Iterator.MoveNext()) {
                                                livello4Iterator.Create(livello3Iterator.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                                                while (!quantitaTrovata && livello4Iterator.MoveNext()) {
                                                    matchNavigator = global::System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(matchNavigator, livello4Iterator.Current);
                                                    // Candidates without the attribute are skipped. If
                                                    // the item itself had no id, its id is "", so the
                                                    // first candidate whose attribute value is empty
                                                    // matches.
                                                    if (matchNavigator.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1))) {
                                                        if (string.Equals(matchNavigator.Value, ioIdPrescrizioneFarmaco.Value)) {
                                                            // A matching candidate with no child of name index
                                                            // 53 does not set the flag, so the search continues
                                                            // to later candidates with the same id.
                                                            quantitaIterator.Create(livello4Iterator.Current, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
                                                            if (quantitaIterator.MoveNext()) {
                                                                quantita = quantitaIterator.Current.Value;
                                                                quantitaTrovata = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // The found text is wrapped as a fragment so it can be written here
                            // and passed to ap like the other per-item values.
                            global::System.Xml.XPath.XPathNavigator confezioniQuantita = runtime.TextRtfConstruction(quantita, "file:///c:/Projects/Utility/Sources/MW" +
                                    "_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
                            // quantitaPrestazione follows the GE elements as the last child
                            // written here, before ap adds anything.
                            output.WriteStartElementUnchecked("quantitaPrestazione");
                            output.StartElementContentUnchecked();
                            output.WriteStringUnchecked(confezioniQuantita.Value);
                            output.WriteEndElementUnchecked("quantitaPrestazione");
                            // The ATC value is the first child with name index 109, or "" when
                            // absent. It is built inline as ap's codice_atc_principio_attivo
                            // argument.
                            atcIterator.Create(farmaciIterator.Current, runtime.GetAtomizedName(109), runtime.GetAtomizedName(1));
                            // ap runs while prestazioneFarmaceutica is still open, so anything it
                            // writes becomes further children of this item. It receives both
                            // descrizioneFarmacoTemp and descrizioneFarmaco, plus an id made of
                            // "prest_" and the item number, for example "prest_3".
                            ap(runtime, farmaciIterator.Current, confezioniQuantita, ioIdPrescrizioneFarmaco, codiceNotaAifa, nomeEquivalenza, codiceEquivalenza, modoFarmacoStampato, runtime.TextRtfConstruction((!atcIterator.MoveNext() ? "" : atcIterator.Current.Value), "file:///c:/Projects/Utility/Sources/MW" +
                                    "_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl"), descrizioneFarmaco, descrizioneFarmacoTemp, descrizioneFarmacoFull, codiceAicFarmaco, runtime.TextRtfConstruction(string.Concat("prest_", nPrescrizione.Value), "file:///c:/Projects/Utility/Sources/MW" +
                                    "_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl"), nPrescrizione, nome_prodotto, versione_prodotto, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, scheda_ammissione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
                            // Closes prestazioneFarmaceutica. It must come after ap so that ap's
                            // output nests inside the item.
                            output.WriteEndElement();
                        }
                    }
                    // Closes prestazioniFarmaceutiche, leaving it empty when no grandchild items
                    // were found.
                    output.WriteEndElement();
                }
            }
            // Runs for every prescription type. When there is a pharmaceutical block, ao's output
            // follows prestazioniFarmaceutiche inside elencoPrestazioni.
            ao(runtime, current, nome_prodotto, versione_prodotto, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, scheda_ammissione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
            // Closes elencoPrestazioni. output is the document writer again here, because every
            // StartRtfConstruction above is paired with an EndRtfConstruction inside the same
            // item.
            output.WriteEndElement();
        }
    }

    /// <summary>
    /// Passes the prescription-wide values straight to aq in reverse order: ao takes nome_prodotto
    /// first and codiceEsenzione last, and aq receives codiceEsenzione first, the same order an
    /// itself uses. It writes nothing of its own, so the caller gets exactly what aq emits at the
    /// current position.
    /// </summary>
    private static void ao(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator current, global::System.Xml.XPath.XPathNavigator nome_prodotto, global::System.Xml.XPath.XPathNavigator versione_prodotto, global::System.Xml.XPath.XPathNavigator id_prescrizione, global::System.Xml.XPath.XPathNavigator tipo_di_prescrizione, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, global::System.Xml.XPath.XPathNavigator concessa, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, global::System.Xml.XPath.XPathNavigator tipo_modulo, global::System.Xml.XPath.XPathNavigator flagRicElettronica, global::System.Xml.XPath.XPathNavigator generaPromemoria, global::System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, global::System.Xml.XPath.XPathNavigator medico_titolare_cf, global::System.Xml.XPath.XPathNavigator medico_firmatario_cf, global::System.Xml.XPath.XPathNavigator tipo_visita, global::System.Xml.XPath.XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, global::System.Xml.XPath.XPathNavigator data_nascita_assistito, global::System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, global::System.Xml.XPath.XPathNavigator codice_asl_assistito, global::System.Xml.XPath.XPathNavigator quesito, global::System.Xml.XPath.XPathNavigator quesito_diagnostico, global::System.Xml.XPath.XPathNavigator nota_prescizione, global::System.Xml.XPath.XPathNavigator scheda_ammissione, global::System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, global::System.Xml.XPath.XPathNavigator oscurata, global::System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, global::System.Xml.XPath.XPathNavigator flagEsenzionePatologia, global::System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, global::System.Xml.XPath.XPathNavigator codiceEsenzione) {
        {
            aq(runtime, current, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, scheda_ammissione, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione, versione_prodotto, nome_prodotto);
        }
    }

    /// <summary>
    /// Forwards one pharmaceutical item to ay. The thirteen item values, from confezioni_quantita
    /// to n_prescrizione_2, keep their order, and the prescription-wide values after them are
    /// passed reversed, codiceEsenzione first. It writes nothing itself, so ay's output lands
    /// inside the prestazioneFarmaceutica element that an still has open.
    /// </summary>
    private static void ap(global::System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, global::System.Xml.XPath.XPathNavigator current, global::System.Xml.XPath.XPathNavigator confezioni_quantita, global::System.Xml.XPath.XPathNavigator io_id_prescrizione_farmaco, global::System.Xml.XPath.XPathNavigator codice_nota_AIFA, global::System.Xml.XPath.XPathNavigator nome_equivalenza, global::System.Xml.XPath.XPathNavigator codice_equivalenza, global::System.Xml.XPath.XPathNavigator modo_farmaco_stampato, global::System.Xml.XPath.XPathNavigator codice_atc_principio_attivo, global::System.Xml.XPath.XPathNavigator descrizione_farmaco, global::System.Xml.XPath.XPathNavigator descrizione_farmaco_temp, global::System.Xml.XPath.XPathNavigator descrizione_farmaco_full, global::System.Xml.XPath.XPathNavigator codice_aic_farmaco, global::System.Xml.XPath.XPathNavigator id_item_farmaco_2, global::System.Xml.XPath.XPathNavigator n_prescrizione_2, global::System.Xml.XPath.XPathNavigator nome_prodotto, global::System.Xml.XPath.XPathNavigator versione_prodotto, global::System.Xml.XPath.XPathNavigator id_prescrizione, global::System.Xml.XPath.XPathNavigator tipo_di_prescrizione, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, global::System.Xml.XPath.XPathNavigator concessa, global::System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, global::System.Xml.XPath.XPathNavigator tipo_modulo, global::System.Xml.XPath.XPathNavigator flagRicElettronica, global::System.Xml.XPath.XPathNavigator generaPromemoria, global::System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, global::System.Xml.XPath.XPathNavigator medico_titolare_cf, global::System.Xml.XPath.XPathNavigator medico_firmatario_cf, global::System.Xml.XPath.XPathNavigator tipo_visita, global::System.Xml.XPath.XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, global::System.Xml.XPath.XPathNavigator data_nascita_assistito, global::System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, global::System.Xml.XPath.XPathNavigator codice_asl_assistito, global::System.Xml.XPath.XPathNavigator quesito, global::System.Xml.XPath.XPathNavigator quesito_diagnostico, global::System.Xml.XPath.XPathNavigator nota_prescizione, global::System.Xml.XPath.XPathNavigator scheda_ammissione, global::System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, global::System.Xml.XPath.XPathNavigator oscurata, global::System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, global::System.Xml.XPath.XPathNavigator flagEsenzionePatologia, global::System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, global::System.Xml.XPath.XPathNavigator codiceEsenzione) {
        {
            ay(runtime, current, confezioni_quantita, io_id_prescrizione_farmaco, codice_nota_AIFA, nome_equivalenza, codice_equivalenza, modo_farmaco_stampato, codice_atc_principio_attivo, descrizione_farmaco, descrizione_farmaco_temp, descrizione_farmaco_full, codice_aic_farmaco, id_item_farmaco_2, n_prescrizione_2, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, scheda_ammissione, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione, versione_prodotto, nome_prodotto);
        }
    }
}
