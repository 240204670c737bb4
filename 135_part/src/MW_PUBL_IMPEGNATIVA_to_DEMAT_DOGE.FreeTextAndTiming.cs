/*
 * Builds the free-text notes and timing part of one prescription line, for the prescription
 * selected by io_id_prescrizione. It searches the whole input document from its root down three
 * element levels for an item whose attribute matches that id, and reads one child value from that
 * item. The notes text is built into a result tree fragment first. Unless tipo_impegnativa is "F",
 * the method also writes an optional timing element and builds a readable timing sentence. Both
 * fragments are handed to aj, and the notes fragment is then handed to ac, with the caller's
 * parameters passed through unchanged.
 */
#pragma warning disable 1591

public static partial class @MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE {
    /// <summary>
    /// Most parameters are not read here and only pass through to aj and ac. The ones used locally
    /// are codice_nomenclatore_tariffario, tipo_impegnativa and io_id_prescrizione, plus current as
    /// the start point for reaching the document root.
    /// </summary>
    private static void ab(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator solo_principio_attivo, System.Xml.XPath.XPathNavigator motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator non_sostituibile, System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> nome_prescrizione, System.Xml.XPath.XPathNavigator codice_nomenclatore_tariffario, System.Xml.XPath.XPathNavigator io_id_prescrizione, System.Xml.XPath.XPathNavigator nota_cuf, double num_riga, System.Xml.XPath.XPathNavigator nota_cuf_2, System.Xml.XPath.XPathNavigator nota_cuf_1, System.Xml.XPath.XPathNavigator marca_urg, System.Xml.XPath.XPathNavigator marca_urg_u, System.Xml.XPath.XPathNavigator marca_urg_p, System.Xml.XPath.XPathNavigator marca_urg_d, System.Xml.XPath.XPathNavigator marca_urg_b, System.Xml.XPath.XPathNavigator marca_sra, System.Xml.XPath.XPathNavigator marca_sra_r, System.Xml.XPath.XPathNavigator marca_sra_s, System.Xml.XPath.XPathNavigator descrizione_icd9_cm_problema_mw, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator tipo_indirizzo, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator io_id_paziente, System.Xml.XPath.XPathNavigator codRegione, System.Xml.XPath.XPathNavigator contratto_medico_intestatario, System.Xml.XPath.XPathNavigator marca_r, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator codice_icd9_cm_problema_mw) {
        // Used only as the base URI argument for every result tree fragment this method starts or
        // builds.
        const string sourceUri = @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl";
        // Four reusable iterators, one per nesting level: prescriptions under the root, groups,
        // items, and the value children of a matching item. Each is re-created with Create before
        // every scan, so no iteration state carries over between searches.
        System.Xml.Xsl.Runtime.ElementContentIterator prescriptionIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator groupIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator itemIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator valueIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        // Both navigators start null and are set through SyncToNavigator before first use.
        // rootNavigator is re-synced to current before every search, because MoveToRoot moves it
        // away from current.
        System.Xml.XPath.XPathNavigator rootNavigator = null;
        System.Xml.XPath.XPathNavigator itemNavigator = null;
        System.Xml.Xsl.Runtime.StringConcat textBuilder = new System.Xml.Xsl.Runtime.StringConcat();
        // Shared stop flag for every nested search. It is reset before each scan, and once it is
        // true, all enclosing while loops exit, so only the first match counts.
        bool found;
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Redirects output into a new result tree fragment, so the notes text below is captured
        // rather than written to the real output. Nothing may be written between this call and the
        // matching EndRtfConstruction except the notes text.
        runtime.StartRtfConstruction(sourceUri, out output);
        // The notes child name depends on the tariff code. A non-empty code that starts with
        // neither "MW" nor "DRG" reads the child at atomized index 91. An empty code, or one with
        // either prefix, goes to the else branch, which reads index 85.
        if (((codice_nomenclatore_tariffario.Value.Length > 0) && ! (System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(codice_nomenclatore_tariffario.Value, "MW"))) && ! (System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(codice_nomenclatore_tariffario.Value, "DRG"))) {
            // Type "A" looks under group/item names 80/81, and type "V" under 83/84. Any other
            // type writes nothing, so the notes fragment stays empty.
            if (string.Equals(tipo_impegnativa.Value, "A")) {
                rootNavigator = SyncToNavigator(rootNavigator, current);
                rootNavigator.MoveToRoot();
                prescriptionIterator.Create(rootNavigator, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
                // Stays empty if no item matches the id, or if the matching item lacks the child.
                // In that case an empty string is written and the fragment has no text.
                string noteValue = "";
                found = false;
                while (!found && prescriptionIterator.MoveNext()) {
                    groupIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                    while (!found && groupIterator.MoveNext()) {
                        itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                        while (!found && itemIterator.MoveNext()) {
                            itemNavigator = SyncToNavigator(itemNavigator, itemIterator.Current);
                            // An item matches only if it has the id attribute (index 79) and that
                            // attribute equals io_id_prescrizione exactly, with a case-sensitive
                            // ordinal comparison.
                            if (itemNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(itemNavigator.Value, io_id_prescrizione.Value)) {
                                valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(91), runtime.GetAtomizedName(1));
                                // Only the first child with that name is read. If a matching item
                                // has none, found stays false and scanning goes on to later items
                                // with the same id.
                                if (valueIterator.MoveNext()) {
                                    noteValue = valueIterator.Current.Value;
                                    found = true;
                                }
                            }
                        }
                    }
                }
                output.WriteStringUnchecked(noteValue);
            }
            else {
                // Same search as the "A" branch, with only the group and item names changed.
                if (string.Equals(tipo_impegnativa.Value, "V")) {
                    rootNavigator = SyncToNavigator(rootNavigator, current);
                    rootNavigator.MoveToRoot();
                    prescriptionIterator.Create(rootNavigator, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
                    string noteValue = "";
                    found = false;
                    while (!found && prescriptionIterator.MoveNext()) {
                        groupIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
                        while (!found && groupIterator.MoveNext()) {
                            itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
                            while (!found && itemIterator.MoveNext()) {
                                itemNavigator = SyncToNavigator(itemNavigator, itemIterator.Current);
                                if (itemNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(itemNavigator.Value, io_id_prescrizione.Value)) {
                                    valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(91), runtime.GetAtomizedName(1));
                                    if (valueIterator.MoveNext()) {
                                        noteValue = valueIterator.Current.Value;
                                        found = true;
                                    }
                                }
                            }
                        }
                    }
                    output.WriteStringUnchecked(noteValue);
                }
            }
        }
        else {
            // Same structure as the branch above, but the value child is index 85 instead of 91.
            if (string.Equals(tipo_impegnativa.Value, "A")) {
                rootNavigator = SyncToNavigator(rootNavigator, current);
                rootNavigator.MoveToRoot();
                prescriptionIterator.Create(rootNavigator, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
                string noteValue = "";
                found = false;
                while (!found && prescriptionIterator.MoveNext()) {
                    groupIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                    while (!found && groupIterator.MoveNext()) {
                        itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                        while (!found && itemIterator.MoveNext()) {
                            itemNavigator = SyncToNavigator(itemNavigator, itemIterator.Current);
                            if (itemNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(itemNavigator.Value, io_id_prescrizione.Value)) {
                                valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(85), runtime.GetAtomizedName(1));
                                if (valueIterator.MoveNext()) {
                                    noteValue = valueIterator.Current.Value;
                                    found = true;
                                }
                            }
                        }
                    }
                }
                output.WriteStringUnchecked(noteValue);
            }
            else {
                if (string.Equals(tipo_impegnativa.Value, "V")) {
                    rootNavigator = SyncToNavigator(rootNavigator, current);
                    rootNavigator.MoveToRoot();
                    prescriptionIterator.Create(rootNavigator, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
                    string noteValue = "";
                    found = false;
                    while (!found && prescriptionIterator.MoveNext()) {
                        groupIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
                        while (!found && groupIterator.MoveNext()) {
                            itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
                            while (!found && itemIterator.MoveNext()) {
                                itemNavigator = SyncToNavigator(itemNavigator, itemIterator.Current);
                                if (itemNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(itemNavigator.Value, io_id_prescrizione.Value)) {
                                    valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(85), runtime.GetAtomizedName(1));
                                    if (valueIterator.MoveNext()) {
                                        noteValue = valueIterator.Current.Value;
                                        found = true;
                                    }
                                }
                            }
                        }
                    }
                    output.WriteStringUnchecked(noteValue);
                }
            }
        }
        System.Xml.XPath.XPathNavigator notesRtf = runtime.EndRtfConstruction(out output);
        // For type "F", both text elements are written empty, and no timing or aj call happens.
        // Only ac runs afterwards.
        if (string.Equals(tipo_impegnativa.Value, "F")) {
            output.WriteStartElementLocalName(@"TestoLibero"); 
            output.WriteEndElement();
            output.WriteStartElementLocalName(@"DescrTestoLiberoNote"); 
            output.WriteEndElement();
        }
        else {
            // An empty TestoLibero is written here. DescrTestoLiberoNote is not written on this
            // path.
            output.WriteStartElementLocalName(@"TestoLibero"); 
            output.WriteEndElement();

            // The same lookup is run separately for the "from" value (child 92), the "to" value
            // (child 93) and the time unit (child 94). These searches always use group/item names
            // 80/81, whatever tipo_impegnativa is.
            rootNavigator = SyncToNavigator(rootNavigator, current);
            rootNavigator.MoveToRoot();
            prescriptionIterator.Create(rootNavigator, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            string fromValue = "";
            found = false;
            while (!found && prescriptionIterator.MoveNext()) {
                groupIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                while (!found && groupIterator.MoveNext()) {
                    itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!found && itemIterator.MoveNext()) {
                        itemNavigator = SyncToNavigator(itemNavigator, itemIterator.Current);
                        if (itemNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(itemNavigator.Value, io_id_prescrizione.Value)) {
                            valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(92), runtime.GetAtomizedName(1));
                            if (valueIterator.MoveNext()) {
                                fromValue = valueIterator.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            // Wrapping the value as a text fragment lets the later checks read it through .Value,
            // as with the other fragments. An empty string yields an empty Value.
            System.Xml.XPath.XPathNavigator fromRtf = runtime.TextRtfConstruction(fromValue, sourceUri);

            rootNavigator = SyncToNavigator(rootNavigator, current);
            rootNavigator.MoveToRoot();
            prescriptionIterator.Create(rootNavigator, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            string toValue = "";
            found = false;
            while (!found && prescriptionIterator.MoveNext()) {
                groupIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                while (!found && groupIterator.MoveNext()) {
                    itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!found && itemIterator.MoveNext()) {
                        itemNavigator = SyncToNavigator(itemNavigator, itemIterator.Current);
                        if (itemNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(itemNavigator.Value, io_id_prescrizione.Value)) {
                            valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(93), runtime.GetAtomizedName(1));
                            if (valueIterator.MoveNext()) {
                                toValue = valueIterator.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            // Holds the "to" bound. A non-empty value here is required, together with a non-empty
            // "from", before any timing is emitted.
            System.Xml.XPath.XPathNavigator toRtf = runtime.TextRtfConstruction(toValue, sourceUri);

            // First pass of the unit lookup. Every child 94 of a matching item is checked, not
            // just the first, and the search stops at the first one equal to "ore".
            rootNavigator = SyncToNavigator(rootNavigator, current);
            rootNavigator.MoveToRoot();
            prescriptionIterator.Create(rootNavigator, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
            string timeUnit;
            found = false;
            while (!found && prescriptionIterator.MoveNext()) {
                groupIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                while (!found && groupIterator.MoveNext()) {
                    itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    while (!found && itemIterator.MoveNext()) {
                        itemNavigator = SyncToNavigator(itemNavigator, itemIterator.Current);
                        if (itemNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(itemNavigator.Value, io_id_prescrizione.Value)) {
                            valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(94), runtime.GetAtomizedName(1));
                            while (!found && valueIterator.MoveNext()) {
                                if (string.Equals(valueIterator.Current.Value, "ore")) {
                                    found = true;
                                }
                            }
                        }
                    }
                }
            }
            // Unit precedence is "ore" → "h", then "giorni" → "g", otherwise "m". For example, an
            // item with unit children "giorni" and "ore" yields "h", because the whole "ore" pass
            // runs first.
            if (found) {
                timeUnit = "h";
            }
            else {
                // found is still false here, since the first pass ended without a match. The
                // second pass can therefore reuse it without a reset.
                rootNavigator = SyncToNavigator(rootNavigator, current);
                rootNavigator.MoveToRoot();
                prescriptionIterator.Create(rootNavigator, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
                while (!found && prescriptionIterator.MoveNext()) {
                    groupIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                    while (!found && groupIterator.MoveNext()) {
                        itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                        while (!found && itemIterator.MoveNext()) {
                            itemNavigator = SyncToNavigator(itemNavigator, itemIterator.Current);
                            if (itemNavigator.MoveToAttribute(runtime.GetAtomizedName(79), runtime.GetAtomizedName(1)) && string.Equals(itemNavigator.Value, io_id_prescrizione.Value)) {
                                valueIterator.Create(itemIterator.Current, runtime.GetAtomizedName(94), runtime.GetAtomizedName(1));
                                while (!found && valueIterator.MoveNext()) {
                                    if (string.Equals(valueIterator.Current.Value, "giorni")) {
                                        found = true;
                                    }
                                }
                            }
                        }
                    }
                }
                // "m" is the fallback for anything else, including a missing unit child or no
                // matching item at all.
                timeUnit = found ? "g" : "m";
            }
            System.Xml.XPath.XPathNavigator timeUnitRtf = runtime.TextRtfConstruction(timeUnit, sourceUri);
            System.Xml.XPath.XPathNavigator hasTimingRtf = runtime.TextRtfConstruction(((((fromRtf.Value.Length > 0) && (toRtf.Value.Length > 0)) && (timeUnitRtf.Value.Length > 0)) ? "true" : "false"), sourceUri);
            // The element's children are written with the unchecked writer calls, so they must
            // stay in this order. TempisticaTipo comes first, then an optional low, then high,
            // then the closing WriteEndElement.
            if (string.Equals(hasTimingRtf.Value, "true")) {
                output.WriteStartElementLocalName(@"effectiveTimeRVE"); 
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked(@"TempisticaTipo"); 
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(timeUnitRtf.Value);
                output.WriteEndElementUnchecked(@"TempisticaTipo"); 
                // A "from" of exactly "0" means no lower bound, so low is omitted. Other values,
                // including "00", are written as they are.
                if (! (string.Equals(fromRtf.Value, "0"))) {
                    output.WriteStartElementUnchecked(@"low"); 
                    output.StartElementContentUnchecked();
                    output.WriteStringUnchecked(fromRtf.Value);
                    output.WriteEndElementUnchecked(@"low"); 
                }
                // high is always written when timing is present, because "to" was checked to be
                // non-empty.
                output.WriteStartElementUnchecked(@"high"); 
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(toRtf.Value);
                output.WriteEndElementUnchecked(@"high"); 
                output.WriteEndElement();
            }
            // Three fixed label strings, wrapped as text fragments and passed to aj.
            System.Xml.XPath.XPathNavigator mutationCodingLabel = runtime.TextRtfConstruction(@"Codifica mutazione molecolare", sourceUri);
            System.Xml.XPath.XPathNavigator treatmentPurposeLabel = runtime.TextRtfConstruction(@"Codifica finalita trattamento", sourceUri);
            System.Xml.XPath.XPathNavigator stagingLabel = runtime.TextRtfConstruction(@"Codifica Stadiazione", sourceUri);
            // Starts a second fragment for the timing sentence. It stays empty when there is no
            // timing. It is closed inside the argument list of aj, and because C# evaluates
            // arguments left to right, output is restored before aj runs.
            runtime.StartRtfConstruction(sourceUri, out output);
            if (string.Equals(hasTimingRtf.Value, "true")) {
                string timingText;
                // Example: from "0", to "30", unit "g" gives "controllo da eseguire entro 30g. ".
                // The trailing space is part of the text.
                if (string.Equals(fromRtf.Value, "0")) {
                    timingText = "controllo da eseguire entro " + toRtf.Value + timeUnitRtf.Value + ". ";
                }
                else {
                    // Example: from "2", to "5", unit "h" gives "controllo da eseguire da 2h a 5h.
                    // ". textBuilder is cleared first because it is a single instance held by this
                    // method.
                    textBuilder.Clear();
                    textBuilder.Concat("controllo da eseguire da ");
                    textBuilder.Concat(fromRtf.Value);
                    textBuilder.Concat(timeUnitRtf.Value);
                    textBuilder.Concat(" a ");
                    textBuilder.Concat(toRtf.Value);
                    textBuilder.Concat(timeUnitRtf.Value);
                    textBuilder.Concat(". ");
                    timingText = textBuilder.GetResult();
                }
                output.WriteStringUnchecked(timingText);
            }
            // EndRtfConstruction here returns the timing-sentence fragment, which aj receives in
            // sixth position. The timing, unit, bound and notes fragments follow it, then the
            // original parameters in reverse order.
            aj(runtime, current, mutationCodingLabel, treatmentPurposeLabel, stagingLabel, runtime.EndRtfConstruction(out output), hasTimingRtf, timeUnitRtf, toRtf, fromRtf, notesRtf, codice_icd9_cm_problema_mw, diagnosi, marca_r, contratto_medico_intestatario, codRegione, io_id_paziente, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, descrizione_icd9_cm_problema_mw, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u, marca_urg, nota_cuf_1, nota_cuf_2, num_riga, nota_cuf, io_id_prescrizione, codice_nomenclatore_tariffario, nome_prescrizione, non_sostituibile, motivo_per_non_sostituibile, solo_principio_attivo);
        }
        // Runs for every tipo_impegnativa, including "F". It receives the notes fragment built at
        // the start, which may be empty, and the same pass-through parameters.
        ac(runtime, current, notesRtf, codice_icd9_cm_problema_mw, diagnosi, marca_r, contratto_medico_intestatario, codRegione, io_id_paziente, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, descrizione_icd9_cm_problema_mw, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u, marca_urg, nota_cuf_1, nota_cuf_2, num_riga, nota_cuf, io_id_prescrizione, codice_nomenclatore_tariffario, nome_prescrizione, non_sostituibile, motivo_per_non_sostituibile, solo_principio_attivo);
    }
}
#pragma warning restore 1591
