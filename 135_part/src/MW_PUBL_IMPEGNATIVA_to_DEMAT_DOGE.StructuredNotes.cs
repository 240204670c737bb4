public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE {
    private static void am(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator allergeniList, System.Xml.XPath.XPathNavigator allergeni, System.Xml.XPath.XPathNavigator AllergeniSystemName, System.Xml.XPath.XPathNavigator descOncologicoTNM, System.Xml.XPath.XPathNavigator oncologico, System.Xml.XPath.XPathNavigator mutazioneValue, System.Xml.XPath.XPathNavigator mutazioneCode, System.Xml.XPath.XPathNavigator finalitaValue, System.Xml.XPath.XPathNavigator finalitaCode, System.Xml.XPath.XPathNavigator stadiazioneValue, System.Xml.XPath.XPathNavigator stadiazioneCode, System.Xml.XPath.XPathNavigator solo_principio_attivo, System.Xml.XPath.XPathNavigator motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator non_sostituibile, System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> nome_prescrizione, System.Xml.XPath.XPathNavigator codice_nomenclatore_tariffario, System.Xml.XPath.XPathNavigator io_id_prescrizione, System.Xml.XPath.XPathNavigator nota_cuf, double num_riga, System.Xml.XPath.XPathNavigator nota_cuf_2, System.Xml.XPath.XPathNavigator nota_cuf_1, System.Xml.XPath.XPathNavigator marca_urg, System.Xml.XPath.XPathNavigator marca_urg_u, System.Xml.XPath.XPathNavigator marca_urg_p, System.Xml.XPath.XPathNavigator marca_urg_d, System.Xml.XPath.XPathNavigator marca_urg_b, System.Xml.XPath.XPathNavigator marca_sra, System.Xml.XPath.XPathNavigator marca_sra_r, System.Xml.XPath.XPathNavigator marca_sra_s, System.Xml.XPath.XPathNavigator descrizione_icd9_cm_problema_mw, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator tipo_indirizzo, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator io_id_paziente, System.Xml.XPath.XPathNavigator codRegione, System.Xml.XPath.XPathNavigator contratto_medico_intestatario, System.Xml.XPath.XPathNavigator marca_r, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator codice_icd9_cm_problema_mw, System.Xml.XPath.XPathNavigator descrTestoLiberoNote, System.Xml.XPath.XPathNavigator TempisticaMin, System.Xml.XPath.XPathNavigator TempisticaMax, System.Xml.XPath.XPathNavigator TempisticaTipo, System.Xml.XPath.XPathNavigator tempistiche, System.Xml.XPath.XPathNavigator descTempistiche, System.Xml.XPath.XPathNavigator StadiazioneSystemName, System.Xml.XPath.XPathNavigator FinalitaSystemName, System.Xml.XPath.XPathNavigator MutazioneSystemName, System.Xml.XPath.XPathNavigator descOncologico, System.Xml.XPath.XPathNavigator Oncologico_Code_T, System.Xml.XPath.XPathNavigator Oncologico_Value_T, System.Xml.XPath.XPathNavigator Oncologico_Code_N, System.Xml.XPath.XPathNavigator Oncologico_Value_N, System.Xml.XPath.XPathNavigator Oncologico_Code_M, System.Xml.XPath.XPathNavigator Oncologico_Value_M, System.Xml.XPath.XPathNavigator Oncologico_Code_linea, System.Xml.XPath.XPathNavigator Oncologico_Value_linea, System.Xml.XPath.XPathNavigator oncologico_tnm) {
        System.Xml.Xsl.Runtime.ElementContentIterator seduteCheck = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator seduteValue = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.StringConcat noteConcat = default(System.Xml.Xsl.Runtime.StringConcat);
        System.Xml.Xsl.Runtime.StringConcat noteNewConcat = default(System.Xml.Xsl.Runtime.StringConcat);
        // output is swapped by each StartRtfConstruction/EndRtfConstruction pair. Between the two
        // calls, writes go into a temporary tree, and End hands the outer writer back. Anything
        // written while a capture is open therefore lands in that tree, not in the result.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl", out output);
        // Example: with allergeni "true", AllergeniSystemName "A" and allergeniList "x, y", the
        // captured text is "A:x, y. ". Otherwise allergeniNote is an empty tree whose Value is "".
        if (System.String.Equals(allergeni.Value, "true")) {
            output.WriteStringUnchecked(System.String.Concat(AllergeniSystemName.Value, ":", allergeniList.Value, ". "));
        }
        System.Xml.XPath.XPathNavigator allergeniNote = runtime.EndRtfConstruction(out output);
        // XsltFunctions.Contains is a case-sensitive substring test, so only that exact spelling
        // inside diagnosi sets covid to "true". The result is wrapped as a text tree so later
        // steps read it through .Value, like the other flags.
        System.Xml.XPath.XPathNavigator covid = runtime.TextRtfConstruction((!System.Xml.Xsl.Runtime.XsltFunctions.Contains(diagnosi.Value, "SARS-CoV2") ? "false" : "true"), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl");
        if (System.String.Equals(covid.Value, "true")) {
            // This codes element goes to the outer output because the allergen capture has already
            // been closed. The trailing WriteEndElement closes it after the nested cd block.
            output.WriteStartElementLocalName("codes");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("cd");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("code");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("COVID");
            output.WriteEndElementUnchecked("code");
            output.WriteStartElementUnchecked("displayName");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("TAMPONE PER RICERCA SARS-COV2");
            output.WriteEndElementUnchecked("displayName");
            output.WriteStartElementUnchecked("codeSystemName");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("Dizionario Tamponi RVE");
            output.WriteEndElementUnchecked("codeSystemName");
            output.WriteStartElementUnchecked("codeSystem");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.50.6.54.1");
            output.WriteEndElementUnchecked("codeSystem");
            output.WriteEndElementUnchecked("cd");
            output.WriteEndElement();
        }
        // noteStrutturate is "true" when any of the five flags equals "true". It is written out
        // as-is and also chooses the layout of both note elements below. Flags are compared to the
        // exact string "true", so values such as "TRUE" or "1" count as false.
        System.Xml.XPath.XPathNavigator noteStrutturate = runtime.TextRtfConstruction(
          (System.String.Equals(tempistiche.Value, "true") || System.String.Equals(oncologico.Value, "true") || System.String.Equals(oncologico_tnm.Value, "true") || System.String.Equals(allergeni.Value, "true") || System.String.Equals(covid.Value, "true")) ? "true" : "false", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl");
        output.WriteStartElementLocalName("noteStrutturate");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(noteStrutturate.Value);
        output.WriteEndElement();
        // The sessions suffix is captured into its own tree so it can be appended only to the _NEW
        // note.
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl", out output);
        // Scans the context's child elements with atomized name index 99 and stops at the first
        // whose value, converted to a number, is above zero. A non-numeric value becomes NaN and
        // fails the test. With no such children, hasSedute stays false and sedute is empty.
        seduteCheck.Create(context, runtime.GetAtomizedName(99), runtime.GetAtomizedName(1));
        bool hasSedute = false;
        while (!hasSedute && seduteCheck.MoveNext()) {
            hasSedute = System.Xml.Xsl.Runtime.XsltConvert.ToDouble(seduteCheck.Current.Value) > 0.0;
        }
        if (hasSedute) {
            // A fresh iterator starts again from the first child with that name and writes its
            // value. For a single child "3" the captured text is " (N.SEDUTE: 3)".
            seduteValue.Create(context, runtime.GetAtomizedName(99), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(System.String.Concat(" (N.SEDUTE: ", (seduteValue.MoveNext() ? seduteValue.Current.Value : ""), ")"));
        }
        System.Xml.XPath.XPathNavigator sedute = runtime.EndRtfConstruction(out output);
        output.WriteStartElementLocalName("DescrTestoLiberoNote");
        output.StartElementContentUnchecked();
        string descrNote;
        // Without structured notes, the legacy element carries only the free text, with no
        // sessions suffix.
        if (System.String.Equals(noteStrutturate.Value, "") || System.String.Equals(noteStrutturate.Value, "false")) {
            descrNote = descrTestoLiberoNote.Value;
        }
        else {
            // The pieces are joined in a fixed order with no separator: allergens, oncology, TNM,
            // timing, free text, then the COVID marker. Spacing therefore relies on the pieces
            // themselves, such as the ". " that ends the allergen text.
            noteConcat.Clear();
            noteConcat.Concat(allergeniNote.Value);
            noteConcat.Concat(descOncologico.Value);
            noteConcat.Concat(descOncologicoTNM.Value);
            noteConcat.Concat(descTempistiche.Value);
            noteConcat.Concat(descrTestoLiberoNote.Value);
            // The marker is produced inside a capture so that an empty string is appended when
            // covid is not "true".
            runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl", out output);
            if (System.String.Equals(covid.Value, "true")) {
                output.WriteStringUnchecked("Dizionario Tamponi RVE:COVID.");
            }
            noteConcat.Concat(runtime.EndRtfConstruction(out output).Value);
            descrNote = noteConcat.GetResult();
        }
        output.WriteStringUnchecked(descrNote);
        output.WriteEndElement();
        output.WriteStartElementLocalName("DescrTestoLiberoNote_NEW");
        output.StartElementContentUnchecked();
        string descrNoteNew;
        // The _NEW element always ends with the sessions suffix. In the structured case it also
        // leaves out the COVID marker text that the element above carries.
        if (System.String.Equals(noteStrutturate.Value, "") || System.String.Equals(noteStrutturate.Value, "false")) {
            descrNoteNew = System.String.Concat(descrTestoLiberoNote.Value, sedute.Value);
        }
        else {
            noteNewConcat.Clear();
            noteNewConcat.Concat(allergeniNote.Value);
            noteNewConcat.Concat(descOncologico.Value);
            noteNewConcat.Concat(descOncologicoTNM.Value);
            noteNewConcat.Concat(descTempistiche.Value);
            noteNewConcat.Concat(descrTestoLiberoNote.Value);
            noteNewConcat.Concat(sedute.Value);
            descrNoteNew = noteNewConcat.GetResult();
        }
        output.WriteStringUnchecked(descrNoteNew);
        output.WriteEndElement();
    }
    /// <summary>
    /// Writes one cd element for a molecular mutation. code and displayName come from mutazioneCode
    /// and mutazioneValue, and codeSystemName is a fixed label. codeSystem is looked up in the
    /// input document by prescription id. Of the many parameters, only runtime, context,
    /// mutazioneCode, mutazioneValue and io_id_prescrizione are read.
    /// </summary>
    private static void an(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator oncologico_tnm, System.Xml.XPath.XPathNavigator Oncologico_Value_linea, System.Xml.XPath.XPathNavigator Oncologico_Code_linea, System.Xml.XPath.XPathNavigator Oncologico_Value_M, System.Xml.XPath.XPathNavigator Oncologico_Code_M, System.Xml.XPath.XPathNavigator Oncologico_Value_N, System.Xml.XPath.XPathNavigator Oncologico_Code_N, System.Xml.XPath.XPathNavigator Oncologico_Value_T, System.Xml.XPath.XPathNavigator Oncologico_Code_T, System.Xml.XPath.XPathNavigator descOncologico, System.Xml.XPath.XPathNavigator MutazioneSystemName, System.Xml.XPath.XPathNavigator FinalitaSystemName, System.Xml.XPath.XPathNavigator StadiazioneSystemName, System.Xml.XPath.XPathNavigator descTempistiche, System.Xml.XPath.XPathNavigator tempistiche, System.Xml.XPath.XPathNavigator TempisticaTipo, System.Xml.XPath.XPathNavigator TempisticaMax, System.Xml.XPath.XPathNavigator TempisticaMin, System.Xml.XPath.XPathNavigator descrTestoLiberoNote, System.Xml.XPath.XPathNavigator codice_icd9_cm_problema_mw, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator marca_r, System.Xml.XPath.XPathNavigator contratto_medico_intestatario, System.Xml.XPath.XPathNavigator codRegione, System.Xml.XPath.XPathNavigator io_id_paziente, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator tipo_indirizzo, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator descrizione_icd9_cm_problema_mw, System.Xml.XPath.XPathNavigator marca_sra_s, System.Xml.XPath.XPathNavigator marca_sra_r, System.Xml.XPath.XPathNavigator marca_sra, System.Xml.XPath.XPathNavigator marca_urg_b, System.Xml.XPath.XPathNavigator marca_urg_d, System.Xml.XPath.XPathNavigator marca_urg_p, System.Xml.XPath.XPathNavigator marca_urg_u, System.Xml.XPath.XPathNavigator marca_urg, System.Xml.XPath.XPathNavigator nota_cuf_1, System.Xml.XPath.XPathNavigator nota_cuf_2, double num_riga, System.Xml.XPath.XPathNavigator nota_cuf, System.Xml.XPath.XPathNavigator io_id_prescrizione, System.Xml.XPath.XPathNavigator codice_nomenclatore_tariffario, System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> nome_prescrizione, System.Xml.XPath.XPathNavigator non_sostituibile, System.Xml.XPath.XPathNavigator motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator solo_principio_attivo, System.Xml.XPath.XPathNavigator stadiazioneCode, System.Xml.XPath.XPathNavigator stadiazioneValue, System.Xml.XPath.XPathNavigator finalitaCode, System.Xml.XPath.XPathNavigator finalitaValue, System.Xml.XPath.XPathNavigator mutazioneCode, System.Xml.XPath.XPathNavigator mutazioneValue, System.Xml.XPath.XPathNavigator oncologico) {
        System.Xml.Xsl.Runtime.ElementContentIterator documentElements = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator rootNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator groupIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator rowIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator attributeNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator valueIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("cd");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("code");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(mutazioneCode.Value);
        output.WriteEndElementUnchecked("code");
        output.WriteStartElementUnchecked("displayName");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(mutazioneValue.Value);
        output.WriteEndElementUnchecked("displayName");
        output.WriteStartElementUnchecked("codeSystemName");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("Codifica Mutazione Molecolare");
        output.WriteEndElementUnchecked("codeSystemName");
        output.WriteStartElementUnchecked("codeSystem");
        output.StartElementContentUnchecked();
        // Moving the navigator to the root makes the lookup independent of where context sits in
        // the tree. SyncToNavigator lets the same navigator object be reused.
        rootNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(rootNavigator, context);
        rootNavigator.MoveToRoot();
        // Walks three nested levels of child elements, with atomized names 4, 80 and 81. The
        // !found test in every loop condition stops all three levels at the first hit.
        documentElements.Create(rootNavigator, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        string codeSystem = "";
        bool found = false;
        while (!found && documentElements.MoveNext()) {
            groupIterator.Create(documentElements.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (!found && groupIterator.MoveNext()) {
                rowIterator.Create(groupIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (!found && rowIterator.MoveNext()) {
                    // attributeNavigator is resynced to each row before the attribute test,
                    // because MoveToAttribute leaves it positioned on the attribute.
                    attributeNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(attributeNavigator, rowIterator.Current);
                    // A row matches when its attribute with atomized name 79 equals
                    // io_id_prescrizione.Value exactly. Rows without that attribute are skipped.
                    if (attributeNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && System.String.Equals(attributeNavigator.Value, io_id_prescrizione.Value)) {
                        valueIterator.Create(rowIterator.Current, runtime.GetAtomizedName(136), runtime.GetAtomizedName(1));
                        // A matching row with no child named 136 leaves found false, so the search
                        // goes on to later rows. If no row yields a value, codeSystem stays "" and
                        // an empty codeSystem element is written.
                        if (valueIterator.MoveNext()) {
                            codeSystem = valueIterator.Current.Value;
                            found = true;
                        }
                    }
                }
            }
        }
        output.WriteStringUnchecked(codeSystem);
        output.WriteEndElementUnchecked("codeSystem");
        // Closes the cd element opened with WriteStartElementLocalName; the inner elements were
        // closed by the unchecked calls.
        output.WriteEndElement();
    }
    /// <summary>
    /// Recursively walks the tree under context. The document element whose QName matches index
    /// pair (4, 1) is handed to b, and text-like nodes elsewhere have their string value copied to
    /// the output.
    /// </summary>
    private static void ao(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context) {
        System.Xml.XPath.XPathNavigator parentNavigator = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ContentIterator children = default(System.Xml.Xsl.Runtime.ContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        bool isDocumentElement = false;
        // The element qualifies only when its parent is the document root. An element with the
        // same name deeper in the tree falls through to the generic walk below, and its own
        // children are visited in turn.
        if ((context.NodeType == System.Xml.XPath.XPathNodeType.Element) && runtime.IsQNameEqual(context, 4, 1)) {
            parentNavigator = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(parentNavigator, context);
            isDocumentElement = parentNavigator.MoveToParent() && (parentNavigator.NodeType == System.Xml.XPath.XPathNodeType.Root);
        }
        if (isDocumentElement) {
            b(runtime, context);
        }
        else {
            System.Xml.XPath.XPathNodeType nodeType = context.NodeType;
            if (nodeType == System.Xml.XPath.XPathNodeType.Root || nodeType == System.Xml.XPath.XPathNodeType.Element) {
                // Each call creates its own children iterator, so recursion depth follows the
                // depth of the tree.
                children.Create(context);
                while (children.MoveNext()) {
                    ao(runtime, children.Current);
                }
            }
            else {
                // Attribute, text and whitespace nodes write their string value. Comments,
                // processing instructions and namespace nodes write nothing.
                if (nodeType == System.Xml.XPath.XPathNodeType.Attribute || nodeType == System.Xml.XPath.XPathNodeType.Text || nodeType == System.Xml.XPath.XPathNodeType.SignificantWhitespace || nodeType == System.Xml.XPath.XPathNodeType.Whitespace) {
                    output.WriteString(context.Value);
                }
            }
        }
    }
}
