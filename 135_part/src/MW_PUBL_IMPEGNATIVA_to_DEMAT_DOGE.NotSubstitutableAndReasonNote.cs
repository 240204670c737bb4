public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE {
    /// <summary>
    /// Writes a NonSost element, then builds three text fragments as result tree fragments (a
    /// substitution reason, a dosage text and a motivation text) and passes them, with every
    /// incoming parameter, to ad, which writes them out. Each fragment reads the earlier ones to
    /// decide whether it needs a " - " separator, so the three must be built in this order.
    /// </summary>
    private static void ac(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator descrTestoLiberoNote, System.Xml.XPath.XPathNavigator codice_icd9_cm_problema_mw, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator marca_r, System.Xml.XPath.XPathNavigator contratto_medico_intestatario, System.Xml.XPath.XPathNavigator codRegione, System.Xml.XPath.XPathNavigator io_id_paziente, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator tipo_indirizzo, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator descrizione_icd9_cm_problema_mw, System.Xml.XPath.XPathNavigator marca_sra_s, System.Xml.XPath.XPathNavigator marca_sra_r, System.Xml.XPath.XPathNavigator marca_sra, System.Xml.XPath.XPathNavigator marca_urg_b, System.Xml.XPath.XPathNavigator marca_urg_d, System.Xml.XPath.XPathNavigator marca_urg_p, System.Xml.XPath.XPathNavigator marca_urg_u, System.Xml.XPath.XPathNavigator marca_urg, System.Xml.XPath.XPathNavigator nota_cuf_1, System.Xml.XPath.XPathNavigator nota_cuf_2, double num_riga, System.Xml.XPath.XPathNavigator nota_cuf, System.Xml.XPath.XPathNavigator io_id_prescrizione, System.Xml.XPath.XPathNavigator codice_nomenclatore_tariffario, System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> nome_prescrizione, System.Xml.XPath.XPathNavigator non_sostituibile, System.Xml.XPath.XPathNavigator motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator solo_principio_attivo) {
        // Each StartRtfConstruction below points output at a new fragment, and each
        // EndRtfConstruction hands the enclosing writer back through the same variable.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Only the exact, case-sensitive string "si" counts. Any other value, including "SI" or
        // empty, gives an empty NonSost element.
        if (string.Equals(non_sostituibile.Value, "si")) {
            output.WriteStartElementLocalName("NonSost");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("1");
            output.WriteEndElement();
        } else {
            output.WriteStartElementLocalName("NonSost");
            output.WriteEndElement();
        }
        // Fragment one gets text only when the item is non-substitutable. XPath substring is
        // 1-based, so starting at 3 drops the first two characters, e.g. "XYabc" becomes "abc".
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl", out output);
        if (string.Equals(non_sostituibile.Value, "si")) {
            // With skipEmpty false the first matching leaf is taken even if its text is empty. A
            // null result, when no leaf exists, becomes an empty string.
            System.Xml.XPath.XPathNavigator substitutionLeaf = FindDocumentLeaf(runtime, current, 53, false);
            string substitutionValue = substitutionLeaf != null ? substitutionLeaf.Value : "";
            output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Substring(substitutionValue, 3d));
        }
        // motivazioneSostituibile is empty when non_sostituibile is not "si", when the leaf is
        // missing, or when its text has two characters or fewer.
        System.Xml.XPath.XPathNavigator motivazioneSostituibile = runtime.EndRtfConstruction(out output);
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl", out output);
        // The first search, with skipEmpty true, only tests that the matching prescription has a
        // non-empty leaf. The value written comes from a second search with skipEmpty false, which
        // takes the first leaf in document order. Nothing is written unless tipo_impegnativa is
        // exactly "F".
        if (FindPrescriptionLeaf(runtime, current, io_id_prescrizione, true) != null && string.Equals(tipo_impegnativa.Value, "F")) {
            System.Xml.XPath.XPathNavigator prescriptionLeaf = FindPrescriptionLeaf(runtime, current, io_id_prescrizione, false);
            string prescriptionValue = prescriptionLeaf != null ? prescriptionLeaf.Value : "";
            string posologiaText;
            // The separator is added only when fragment one has text, so the pieces later join as
            // "abc - 1 tab" or simply "1 tab".
            if (string.Equals(motivazioneSostituibile.Value, "")) {
                posologiaText = prescriptionValue;
            } else {
                posologiaText = string.Concat(" - ", prescriptionValue);
            }
            output.WriteStringUnchecked(posologiaText);
        }
        System.Xml.XPath.XPathNavigator posologia = runtime.EndRtfConstruction(out output);
        // runtime and current are copied before the third fragment is started, and these copies
        // are what ad receives.
        System.Xml.Xsl.Runtime.XmlQueryRuntime savedRuntime = runtime;
        System.Xml.XPath.XPathNavigator savedCurrent = current;
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl", out output);
        // Fragment three uses the same pattern as fragment two: type "F" and a non-empty leaf
        // found anywhere from the document root.
        if (string.Equals(tipo_impegnativa.Value, "F") && FindDocumentLeaf(runtime, current, 52, true) != null) {
            System.Xml.XPath.XPathNavigator motivazioneLeaf = FindDocumentLeaf(runtime, current, 52, false);
            string motivazioneValue = motivazioneLeaf != null ? motivazioneLeaf.Value : "";
            string motivazioneText;
            // The separator goes in when either earlier fragment has text. Two empty fragments
            // give the bare motivation, while "abc" and "" give " - " before it.
            if (!string.Equals(string.Concat(motivazioneSostituibile.Value, posologia.Value), "")) {
                motivazioneText = string.Concat(" - ", motivazioneValue);
            } else {
                motivazioneText = motivazioneValue;
            }
            output.WriteStringUnchecked(motivazioneText);
        }
        // The third fragment is closed inline and passed as ad's motivazione argument. ad takes
        // the parameters in a different order from ac, so arguments must be matched by name, not
        // position.
        ad(savedRuntime, savedCurrent, runtime.EndRtfConstruction(out output), posologia, motivazioneSostituibile, solo_principio_attivo, motivo_per_non_sostituibile, non_sostituibile, nome_prescrizione, codice_nomenclatore_tariffario, io_id_prescrizione, nota_cuf, num_riga, nota_cuf_2, nota_cuf_1, marca_urg, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, descrizione_icd9_cm_problema_mw, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, io_id_paziente, codRegione, contratto_medico_intestatario, marca_r, diagnosi, codice_icd9_cm_problema_mw, descrTestoLiberoNote);
    }

    /// <summary>
    /// Walks from the document root through children with atomized names 4, 0 and 2 down to
    /// leafName, all in the namespace at atomized index 1, and returns the first leaf in document
    /// order. With skipEmpty true, leaves whose string value is empty are passed over. Returns null
    /// when nothing qualifies. The search ignores where current points except to reach its
    /// document.
    /// </summary>
    private static System.Xml.XPath.XPathNavigator FindDocumentLeaf(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, int leafName, bool skipEmpty) {
        string ns = runtime.GetAtomizedName(1);
        // With a null first argument SyncToNavigator returns a clone of current, so MoveToRoot
        // does not move the caller's navigator.
        System.Xml.XPath.XPathNavigator root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(null, current);
        root.MoveToRoot();
        // The iterators are structs reused inside the nested loops. Create resets each one for its
        // new parent element, so every inner loop restarts cleanly.
        System.Xml.Xsl.Runtime.ElementContentIterator documents = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator sections = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator items = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator leaves = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        documents.Create(root, runtime.GetAtomizedName(4), ns);
        while (documents.MoveNext()) {
            sections.Create(documents.Current, runtime.GetAtomizedName(0), ns);
            while (sections.MoveNext()) {
                items.Create(sections.Current, runtime.GetAtomizedName(2), ns);
                while (items.MoveNext()) {
                    leaves.Create(items.Current, runtime.GetAtomizedName(leafName), ns);
                    while (leaves.MoveNext()) {
                        if (!skipEmpty || !string.Equals(leaves.Current.Value, "")) {
                            return leaves.Current;
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Follows the same walk over a different path (atomized names 4, 22 and 23). It searches for
    /// leaves (name 95) only under prescriptions whose attribute (name 79) equals
    /// io_id_prescrizione's value. Prescriptions without that attribute are skipped. If several
    /// prescriptions match, the first qualifying leaf under the earliest one wins, and null means
    /// none did.
    /// </summary>
    private static System.Xml.XPath.XPathNavigator FindPrescriptionLeaf(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator io_id_prescrizione, bool skipEmpty) {
        string ns = runtime.GetAtomizedName(1);
        System.Xml.XPath.XPathNavigator root = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(null, current);
        root.MoveToRoot();
        System.Xml.XPath.XPathNavigator attribute = null;
        System.Xml.Xsl.Runtime.ElementContentIterator documents = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator groups = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator prescriptions = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator leaves = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        documents.Create(root, runtime.GetAtomizedName(4), ns);
        while (documents.MoveNext()) {
            groups.Create(documents.Current, runtime.GetAtomizedName(22), ns);
            while (groups.MoveNext()) {
                prescriptions.Create(groups.Current, runtime.GetAtomizedName(23), ns);
                while (prescriptions.MoveNext()) {
                    // One attribute navigator is reused. SyncToNavigator moves it onto each
                    // prescription rather than cloning it every time.
                    attribute = System.Xml.Xsl.Runtime.XmlQueryRuntime.SyncToNavigator(attribute, prescriptions.Current);
                    // The comparison is exact string equality. MoveToAttribute leaves the
                    // navigator on the attribute, but it is resynced at the next prescription.
                    if (attribute.MoveToAttribute(runtime.GetAtomizedName(79), ns) && string.Equals(attribute.Value, io_id_prescrizione.Value)) {
                        leaves.Create(prescriptions.Current, runtime.GetAtomizedName(95), ns);
                        while (leaves.MoveNext()) {
                            if (!skipEmpty || !string.Equals(leaves.Current.Value, "")) {
                                return leaves.Current;
                            }
                        }
                    }
                }
            }
        }
        return null;
    }
    
    /// <summary>
    /// Writes the MotivazNote, CodMotivazione and NotaProd elements, then forwards everything to ae
    /// along with the two note fragments it builds.
    /// </summary>
    private static void ad(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator motivazione, System.Xml.XPath.XPathNavigator posologia, System.Xml.XPath.XPathNavigator motivazioneSostituibile, System.Xml.XPath.XPathNavigator solo_principio_attivo, System.Xml.XPath.XPathNavigator motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator non_sostituibile, System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> nome_prescrizione, System.Xml.XPath.XPathNavigator codice_nomenclatore_tariffario, System.Xml.XPath.XPathNavigator io_id_prescrizione, System.Xml.XPath.XPathNavigator nota_cuf, double num_riga, System.Xml.XPath.XPathNavigator nota_cuf_2, System.Xml.XPath.XPathNavigator nota_cuf_1, System.Xml.XPath.XPathNavigator marca_urg, System.Xml.XPath.XPathNavigator marca_urg_u, System.Xml.XPath.XPathNavigator marca_urg_p, System.Xml.XPath.XPathNavigator marca_urg_d, System.Xml.XPath.XPathNavigator marca_urg_b, System.Xml.XPath.XPathNavigator marca_sra, System.Xml.XPath.XPathNavigator marca_sra_r, System.Xml.XPath.XPathNavigator marca_sra_s, System.Xml.XPath.XPathNavigator descrizione_icd9_cm_problema_mw, System.Xml.XPath.XPathNavigator marca_non_esente, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator tipo_indirizzo, System.Xml.XPath.XPathNavigator piano_AIFA, System.Xml.XPath.XPathNavigator io_id_paziente, System.Xml.XPath.XPathNavigator codRegione, System.Xml.XPath.XPathNavigator contratto_medico_intestatario, System.Xml.XPath.XPathNavigator marca_r, System.Xml.XPath.XPathNavigator diagnosi, System.Xml.XPath.XPathNavigator codice_icd9_cm_problema_mw, System.Xml.XPath.XPathNavigator descrTestoLiberoNote) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("MotivazNote");
        output.StartElementContentUnchecked();
        // MotivazNote is always written, even when empty. The separators were placed in ac, so the
        // join reads like "abc - 1 tab - reason".
        output.WriteStringUnchecked(string.Concat(motivazioneSostituibile.Value, posologia.Value, motivazione.Value));
        output.WriteEndElement();

        // As with NonSost, only the exact value "si" gives CodMotivazione content. Otherwise the
        // element is written empty.
        if (string.Equals(non_sostituibile.Value, "si")) {
            output.WriteStartElementLocalName("CodMotivazione");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(motivo_per_non_sostituibile.Value);
            output.WriteEndElement();
        } else {
            output.WriteStartElementLocalName("CodMotivazione");
            output.WriteEndElement();
        }
        // nota_cuf is rendered by h into the notaCuf fragment.
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl", out output);
        h(runtime, nota_cuf);
        System.Xml.XPath.XPathNavigator notaCuf = runtime.EndRtfConstruction(out output);
        // A second fragment, notaProd, collects whatever e writes when given notaCuf, "X" and "".
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl", out output);
        System.Xml.Xsl.Runtime.XmlQueryRuntime savedRuntime = runtime;
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence notaCufSequence = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        // CreateOrReuse with the default, null sequence creates a new one-item sequence holding
        // notaCuf.
        notaCufSequence = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(notaCufSequence, notaCuf);
        e(savedRuntime, notaCufSequence, "X", "");
        System.Xml.XPath.XPathNavigator notaProd = runtime.EndRtfConstruction(out output);
        output.WriteStartElementLocalName("NotaProd");
        // NotaProd is always opened and closed, but it gets content only when notaProd has text.
        // Prefixing "000" and taking three characters from length minus 2 keeps the last three
        // characters, left-padded with zeros. For example, "7" becomes "0007" with length 4, so
        // the start is 2 and the result is "007". "12345" becomes "00012345" with length 8, so the
        // start is 6 and the result is "345".
        if (notaProd.Value.Length > 0) {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Substring(string.Concat("000", notaProd.Value), System.Xml.Xsl.Runtime.XsltConvert.ToDouble(string.Concat("000", notaProd.Value).Length) - 2d, 3d));
        }
        output.WriteEndElement();
        // ae gets runtime and current as ad received them, plus notaProd and notaCuf and every
        // fragment from ac.
        ae(runtime, current, notaProd, notaCuf, descrTestoLiberoNote, codice_icd9_cm_problema_mw, diagnosi, marca_r, contratto_medico_intestatario, codRegione, io_id_paziente, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, descrizione_icd9_cm_problema_mw, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u, marca_urg, nota_cuf_1, nota_cuf_2, num_riga, nota_cuf, io_id_prescrizione, codice_nomenclatore_tariffario, nome_prescrizione, non_sostituibile, motivo_per_non_sostituibile, solo_principio_attivo, motivazioneSostituibile, posologia, motivazione);
    }
}
