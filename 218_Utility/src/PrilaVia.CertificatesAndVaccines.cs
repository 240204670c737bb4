public static partial class PrilaVia
{
    /// <summary>
    /// Builds an Elenco_certificati element from two kinds of source records under root, then calls
    /// o to write what follows it. The first kind is nested children with atoms 33, 34 and 12. The
    /// second is children with atoms 55 and 56. Each child lookup uses
    /// ElementContentIterator.Create with a local-name atom and namespace atom 1. So only direct
    /// element children with that name are visited, in document order.
    /// </summary>
    private static void n(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator root)
    {
        // The iterators are value types that each Create call resets, so one local can be reused
        // for every outer record. The node sequences start null, so the first CreateOrReuse call
        // allocates them and later calls clear and refill the same instance.
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_15 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_16 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence _valueOfCtor_64 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_17 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_18 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_19 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_20 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_21 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence _valueOfCtor_65 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_22 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_23 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence _valueOfCtor_66 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_24 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_25 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence _valueOfCtor_67 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_26 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_27 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence _valueOfCtor_68 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_28 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_29 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence _valueOfCtor_69 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_30 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_31 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Every element here is written through runtime.Output, and the same runtime goes to i and
        // o. Each start must be matched by an end in strict nesting order, or the output breaks.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Written once, even when root has no matching children, so an input without certificates
        // still yields an empty Elenco_certificati.
        output.WriteStartElementLocalName("Elenco_certificati");
        _iterCtor_1.Create(root, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
        while (_iterCtor_1.MoveNext())
        {
            // The atom-34 node from this loop is the context for all the certificate's fields
            // below. The atom-12 child is only used to decide whether a certificate is written.
            _iterCtor_15.Create(_iterCtor_1.Current, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
            while (_iterCtor_15.MoveNext())
            {
                _iterCtor_16.Create(_iterCtor_15.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                while (_iterCtor_16.MoveNext())
                {
                    // Only an atom-12 child whose whole string value is exactly "C" triggers a
                    // certificate. The comparison is ordinal and case-sensitive, so "c" or " C"
                    // are skipped.
                    if (string.Equals(_iterCtor_16.Current.Value, "C"))
                    {
                        output.WriteStartElementLocalName("CERTIFICATO");
                        // The patient id is the constant "1" for every certificate, not a value
                        // read from the source.
                        output.WriteStartAttributeUnchecked("io_id_paziente");
                        output.WriteStringUnchecked("1");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartElementLocalName("data_registrazione");
                        System.Xml.Xsl.Runtime.XmlQueryRuntime dateRuntime = runtime;
                        // The atom-11 children are collected as nodes rather than as a string,
                        // because i receives the whole sequence. The sequence is cleared on the
                        // next certificate, so its contents hold only until the next CreateOrReuse
                        // call.
                        _valueOfCtor_64 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(_valueOfCtor_64);
                        System.Xml.Xsl.Runtime.XmlQueryNodeSequence dateSequence = _valueOfCtor_64;
                        _iterCtor_17.Create(_iterCtor_15.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                        while (_iterCtor_17.MoveNext())
                        {
                            dateSequence.AddClone(_iterCtor_17.Current);
                            dateSequence = _valueOfCtor_64;
                        }

                        // i writes into the open data_registrazione element, because the output is
                        // positioned inside it. An empty sequence still leaves an empty
                        // data_registrazione element.
                        i(dateRuntime, _valueOfCtor_64);
                        output.WriteEndElement();
                        output.WriteStartElementUnchecked("nome_certificato");
                        output.StartElementContentUnchecked();
                        System.Xml.Xsl.Runtime.XmlQueryOutput nameOutput = output;
                        // Only the first atom-13 child is read. When none exists, the element is
                        // still written with empty content, so every certificate has the same set
                        // of child elements.
                        _iterCtor_18.Create(_iterCtor_15.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
                        nameOutput.WriteStringUnchecked(_iterCtor_18.MoveNext() ? _iterCtor_18.Current.Value : string.Empty);
                        output.WriteEndElementUnchecked("nome_certificato");
                        output.WriteStartElementUnchecked("testo_certificato");
                        output.StartElementContentUnchecked();
                        System.Xml.Xsl.Runtime.XmlQueryOutput textOutput = output;
                        // Same first-child-or-empty rule as the name, using atom 54 for the
                        // certificate text.
                        _iterCtor_19.Create(_iterCtor_15.Current, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
                        textOutput.WriteStringUnchecked(_iterCtor_19.MoveNext() ? _iterCtor_19.Current.Value : string.Empty);
                        output.WriteEndElementUnchecked("testo_certificato");
                        // Closes CERTIFICATO. The three children were written in this order:
                        // registration date, name, text.
                        output.WriteEndElement();
                        // Leaves only the loop over atom-12 children. A record with two "C"
                        // children therefore yields one certificate, and the outer loops go on to
                        // the next atom-34 record.
                        break;
                    }
                }
            }
        }

        // A second, unfiltered pass over root. Every atom-56 child of an atom-55 child yields one
        // certificate, with no "C" test.
        _iterCtor_20.Create(root, runtime.GetAtomizedName(55), runtime.GetAtomizedName(1));
        while (_iterCtor_20.MoveNext())
        {
            _iterCtor_21.Create(_iterCtor_20.Current, runtime.GetAtomizedName(56), runtime.GetAtomizedName(1));
            while (_iterCtor_21.MoveNext())
            {
                // This one sequence feeds three outputs below: the name suffix,
                // codice_mw_certificato and the text suffix. It is filled once per record and not
                // cleared between those uses.
                _valueOfCtor_65 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(_valueOfCtor_65);
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence codeSequence = _valueOfCtor_65;
                // Gathers atom-57 grandchildren from every atom-7 child, so codes from several
                // atom-7 children are merged into one sequence in document order.
                _iterCtor_22.Create(_iterCtor_21.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                while (_iterCtor_22.MoveNext())
                {
                    _iterCtor_23.Create(_iterCtor_22.Current, runtime.GetAtomizedName(57), runtime.GetAtomizedName(1));
                    while (_iterCtor_23.MoveNext())
                    {
                        codeSequence.AddClone(_iterCtor_23.Current);
                        codeSequence = _valueOfCtor_65;
                    }
                }

                // Children here come in a different order than in the first pass: name,
                // registration date, code, text, illness start, prognosis.
                output.WriteStartElementLocalName("CERTIFICATO");
                output.WriteStartAttributeUnchecked("io_id_paziente");
                output.WriteStringUnchecked("1");
                output.WriteEndAttributeUnchecked();
                // Ends the attribute phase before the unchecked child-element writes that follow.
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("nome_certificato");
                output.StartElementContentUnchecked();
                // The literal prefix and the first collected code are written as adjacent text.
                // With codes "A1" and "B2" collected, the name is "INPS_A1", and "B2" is not used.
                output.WriteStringUnchecked("INPS_");
                System.Xml.Xsl.Runtime.XmlQueryOutput nameOutput = output;
                // The index goes from -1 to 0, so the first item of the sequence is read. With an
                // empty sequence, 0 < 0 fails and an empty string is written, giving a name of
                // just "INPS_".
                int index = -1;
                index++;
                nameOutput.WriteStringUnchecked(index < _valueOfCtor_65.Count ? _valueOfCtor_65[index].Value : string.Empty);
                output.WriteEndElementUnchecked("nome_certificato");
                output.WriteStartElementLocalName("data_registrazione");
                System.Xml.Xsl.Runtime.XmlQueryRuntime dateRuntime = runtime;
                // The registration date comes from atom-59 grandchildren under each atom-58 child
                // of the current record.
                _valueOfCtor_66 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(_valueOfCtor_66);
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence dateSequence = _valueOfCtor_66;
                _iterCtor_24.Create(_iterCtor_21.Current, runtime.GetAtomizedName(58), runtime.GetAtomizedName(1));
                while (_iterCtor_24.MoveNext())
                {
                    _iterCtor_25.Create(_iterCtor_24.Current, runtime.GetAtomizedName(59), runtime.GetAtomizedName(1));
                    while (_iterCtor_25.MoveNext())
                    {
                        dateSequence.AddClone(_iterCtor_25.Current);
                        dateSequence = _valueOfCtor_66;
                    }
                }

                // The whole collected sequence goes to i inside data_registrazione. More than one
                // atom-58 child means more than one node in that sequence.
                i(dateRuntime, _valueOfCtor_66);
                output.WriteEndElement();
                output.WriteStartElementUnchecked("codice_mw_certificato");
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput codeOutput = output;
                // Same first-item rule as the name: index 0 if present, else empty. So
                // codice_mw_certificato holds the bare code without the "INPS_" prefix.
                int index2 = -1;
                index2++;
                codeOutput.WriteStringUnchecked(index2 < _valueOfCtor_65.Count ? _valueOfCtor_65[index2].Value : string.Empty);
                output.WriteEndElementUnchecked("codice_mw_certificato");
                output.WriteStartElementUnchecked("testo_certificato");
                output.StartElementContentUnchecked();
                // The text is the fixed phrase followed directly by the same first code. With code
                // "A1" it reads "Certificato Malattia INPS A1".
                output.WriteStringUnchecked("Certificato Malattia INPS ");
                System.Xml.Xsl.Runtime.XmlQueryOutput textOutput = output;
                int index3 = -1;
                index3++;
                textOutput.WriteStringUnchecked(index3 < _valueOfCtor_65.Count ? _valueOfCtor_65[index3].Value : string.Empty);
                output.WriteEndElementUnchecked("testo_certificato");
                output.WriteStartElementLocalName("inizio_malattia");
                System.Xml.Xsl.Runtime.XmlQueryRuntime startRuntime = runtime;
                _valueOfCtor_67 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(_valueOfCtor_67);
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence startSequence = _valueOfCtor_67;
                // Reads the same atom-58/atom-59 path as the registration date, but into its own
                // sequence. So inizio_malattia receives the same source nodes as
                // data_registrazione.
                _iterCtor_26.Create(_iterCtor_21.Current, runtime.GetAtomizedName(58), runtime.GetAtomizedName(1));
                while (_iterCtor_26.MoveNext())
                {
                    _iterCtor_27.Create(_iterCtor_26.Current, runtime.GetAtomizedName(59), runtime.GetAtomizedName(1));
                    while (_iterCtor_27.MoveNext())
                    {
                        startSequence.AddClone(_iterCtor_27.Current);
                        startSequence = _valueOfCtor_67;
                    }
                }

                i(startRuntime, _valueOfCtor_67);
                output.WriteEndElement();
                // giorni_prognosi gets two values written one after the other: atom-60 nodes and
                // then atom-61 nodes, both under atom-58 children. The shown code adds no
                // separator between them.
                output.WriteStartElementLocalName("giorni_prognosi");
                System.Xml.Xsl.Runtime.XmlQueryRuntime prognosisRuntime = runtime;
                _valueOfCtor_68 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(_valueOfCtor_68);
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence prognosisSequence = _valueOfCtor_68;
                _iterCtor_28.Create(_iterCtor_21.Current, runtime.GetAtomizedName(58), runtime.GetAtomizedName(1));
                while (_iterCtor_28.MoveNext())
                {
                    _iterCtor_29.Create(_iterCtor_28.Current, runtime.GetAtomizedName(60), runtime.GetAtomizedName(1));
                    while (_iterCtor_29.MoveNext())
                    {
                        prognosisSequence.AddClone(_iterCtor_29.Current);
                        prognosisSequence = _valueOfCtor_68;
                    }
                }

                // Writes the atom-60 part into giorni_prognosi. The element is still open, so the
                // atom-61 part below lands in the same element.
                i(prognosisRuntime, _valueOfCtor_68);
                System.Xml.Xsl.Runtime.XmlQueryRuntime prognosisEndRuntime = runtime;
                _valueOfCtor_69 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(_valueOfCtor_69);
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence prognosisEndSequence = _valueOfCtor_69;
                // Each of the two parts has its own sequence. Reusing _valueOfCtor_68 here would
                // clear the first part's nodes after i has received them.
                _iterCtor_30.Create(_iterCtor_21.Current, runtime.GetAtomizedName(58), runtime.GetAtomizedName(1));
                while (_iterCtor_30.MoveNext())
                {
                    _iterCtor_31.Create(_iterCtor_30.Current, runtime.GetAtomizedName(61), runtime.GetAtomizedName(1));
                    while (_iterCtor_31.MoveNext())
                    {
                        prognosisEndSequence.AddClone(_iterCtor_31.Current);
                        prognosisEndSequence = _valueOfCtor_69;
                    }
                }

                // Second write into giorni_prognosi. With no atom-61 nodes only the first part
                // appears, and with neither part the element is empty.
                i(prognosisEndRuntime, _valueOfCtor_69);
                // Closes giorni_prognosi; the next line closes this record's CERTIFICATO.
                output.WriteEndElement();
                output.WriteEndElement();
            }
        }

        // Closes Elenco_certificati after both passes, so certificates from the first pass always
        // come before those from the second.
        output.WriteEndElement();
        // o runs only after the list is closed, so its Elenco_vaccini is written as a following
        // sibling, not inside the certificate list.
        o(runtime, root);
    }

    /// <summary>
    /// Writes Elenco_vaccini with one VACCINO per atom-63 child of each atom-62 child of root, then
    /// passes the same runtime and root to p. Most fields take the first matching child's value, or
    /// empty when none exists. The vaccine name and the short note follow the extra rules below.
    /// </summary>
    private static void o(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator root)
    {
        // These locals are separate from the same-named ones in n. Their sequences start null and
        // are allocated by the first CreateOrReuse here.
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_31 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_32 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence _valueOfCtor_69 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_33 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_34 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_35 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_36 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_37 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_38 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_39 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_40 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence _valueOfCtor_70 = default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_41 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_42 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_43 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_44 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_45 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_46 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_47 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_48 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_49 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterCtor_50 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Written even when there are no vaccine records, giving an empty list element.
        output.WriteStartElementLocalName("Elenco_vaccini");
        _iterCtor_31.Create(root, runtime.GetAtomizedName(62), runtime.GetAtomizedName(1));
        while (_iterCtor_31.MoveNext())
        {
            _iterCtor_32.Create(_iterCtor_31.Current, runtime.GetAtomizedName(63), runtime.GetAtomizedName(1));
            while (_iterCtor_32.MoveNext())
            {
                // Like the certificates, each vaccine carries the constant patient id "1".
                output.WriteStartElementLocalName("VACCINO");
                output.WriteStartAttributeUnchecked("io_id_paziente");
                output.WriteStringUnchecked("1");
                output.WriteEndAttributeUnchecked();
                output.WriteStartElementLocalName("data_esecuzione");
                System.Xml.Xsl.Runtime.XmlQueryRuntime dateRuntime = runtime;
                // Atom-64 children are collected and handed to i inside data_esecuzione. The
                // sequence is cleared for each vaccine record.
                _valueOfCtor_69 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(_valueOfCtor_69);
                System.Xml.Xsl.Runtime.XmlQueryNodeSequence dateSequence = _valueOfCtor_69;
                _iterCtor_33.Create(_iterCtor_32.Current, runtime.GetAtomizedName(64), runtime.GetAtomizedName(1));
                while (_iterCtor_33.MoveNext())
                {
                    dateSequence.AddClone(_iterCtor_33.Current);
                    dateSequence = _valueOfCtor_69;
                }

                i(dateRuntime, _valueOfCtor_69);
                output.WriteEndElement();
                output.WriteStartElementUnchecked("nome_vaccino");
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput vaccineNameOutput = output;
                // null means no name chosen yet. Three passes over the atom-65 children run in
                // priority order, and each later pass runs only while the name is still null.
                string vaccineName = null;
                _iterCtor_34.Create(_iterCtor_32.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
                while (_iterCtor_34.MoveNext())
                {
                    // Any atom-65 child equal to "ANTINFLUENZALE", at any position, maps to
                    // "INFLUENZA". The match is exact and case-sensitive.
                    if (string.Equals(_iterCtor_34.Current.Value, "ANTINFLUENZALE"))
                    {
                        vaccineName = "INFLUENZA";
                        break;
                    }
                }

                if (vaccineName == null)
                {
                    _iterCtor_35.Create(_iterCtor_32.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
                    while (_iterCtor_35.MoveNext())
                    {
                        // A "PNEOMO" value is mapped to "PNEUMOCOCCO". It is checked only when
                        // no "ANTINFLUENZALE" was found, so influenza wins when both are present.
                        if (string.Equals(_iterCtor_35.Current.Value, "PNEOMO"))
                        {
                            vaccineName = "PNEUMOCOCCO";
                            break;
                        }
                    }
                }

                if (vaccineName == null)
                {
                    // Fallback when neither mapped value is present: the first atom-65 child's raw
                    // value, or empty when there is none. With children "XYZ" and "PNEOMO", the
                    // second pass would already have chosen "PNEUMOCOCCO", so this fallback runs
                    // only when neither special value occurs.
                    _iterCtor_36.Create(_iterCtor_32.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
                    var hasVaccineName = _iterCtor_36.MoveNext();
                    vaccineName = hasVaccineName ? _iterCtor_36.Current.Value : string.Empty;
                }

                // Always writes a non-null string, because every path above sets vaccineName.
                vaccineNameOutput.WriteStringUnchecked(vaccineName);
                output.WriteEndElementUnchecked("nome_vaccino");
                output.WriteStartElementUnchecked("nome_farmaco");
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput drugOutput = output;
                // nome_farmaco, lotto_e_scadenza and the fields after them all use the
                // first-child-or-empty rule. Each such element is written even when its source
                // child is missing.
                _iterCtor_37.Create(_iterCtor_32.Current, runtime.GetAtomizedName(66), runtime.GetAtomizedName(1));
                var hasDrug = _iterCtor_37.MoveNext();
                var drugName = hasDrug ? _iterCtor_37.Current.Value : string.Empty;
                drugOutput.WriteStringUnchecked(drugName);
                output.WriteEndElementUnchecked("nome_farmaco");
                output.WriteStartElementUnchecked("lotto_e_scadenza");
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput batchOutput = output;
                _iterCtor_38.Create(_iterCtor_32.Current, runtime.GetAtomizedName(67), runtime.GetAtomizedName(1));
                var hasBatch = _iterCtor_38.MoveNext();
                var batch = hasBatch ? _iterCtor_38.Current.Value : string.Empty;
                batchOutput.WriteStringUnchecked(batch);
                output.WriteEndElementUnchecked("lotto_e_scadenza");
                output.WriteStartElementUnchecked("codice_mw_categoria_rischio_vaccino");
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput riskOutput = output;
                // Atom 68 also feeds the motivo element further down, so the same source value
                // appears in both codice_mw_categoria_rischio_vaccino and motivo.
                _iterCtor_39.Create(_iterCtor_32.Current, runtime.GetAtomizedName(68), runtime.GetAtomizedName(1));
                var hasRisk = _iterCtor_39.MoveNext();
                var riskCategory = hasRisk ? _iterCtor_39.Current.Value : string.Empty;
                riskOutput.WriteStringUnchecked(riskCategory);
                output.WriteEndElementUnchecked("codice_mw_categoria_rischio_vaccino");
                // breve_nota_vaccino is built from up to two optional parts, each ending in " ; ".
                // With neither present, the element is written empty.
                output.WriteStartElementLocalName("breve_nota_vaccino");
                // The recall part is included only when at least one atom-69 child has a non-empty
                // value. Children whose value is empty do not count.
                bool hasRecallDate = false;
                _iterCtor_40.Create(_iterCtor_32.Current, runtime.GetAtomizedName(69), runtime.GetAtomizedName(1));
                while (_iterCtor_40.MoveNext())
                {
                    if (!string.Equals(_iterCtor_40.Current.Value, string.Empty))
                    {
                        hasRecallDate = true;
                        break;
                    }
                }

                if (hasRecallDate)
                {
                    // Begins element content explicitly before the unchecked string write, because
                    // this may be the first content of breve_nota_vaccino.
                    output.StartElementContentUnchecked();
                    output.WriteStringUnchecked("DATA RIC:");
                    System.Xml.Xsl.Runtime.XmlQueryRuntime recallRuntime = runtime;
                    _valueOfCtor_70 = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(_valueOfCtor_70);
                    System.Xml.Xsl.Runtime.XmlQueryNodeSequence recallSequence = _valueOfCtor_70;
                    // Once the test has passed, every atom-69 child is collected, empty ones
                    // included, and handed to i after the "DATA RIC:" label.
                    _iterCtor_41.Create(_iterCtor_32.Current, runtime.GetAtomizedName(69), runtime.GetAtomizedName(1));
                    while (_iterCtor_41.MoveNext())
                    {
                        recallSequence.AddClone(_iterCtor_41.Current);
                        recallSequence = _valueOfCtor_70;
                    }

                    i(recallRuntime, _valueOfCtor_70);
                    // Separator after the recall part. With a recall date and a note, the element
                    // reads "DATA RIC:" then i's output, then " ; NOTE: ", the note and " ; ".
                    output.WriteStringUnchecked(" ; ");
                }

                // Same non-empty test as the recall part, applied to atom-6 children.
                bool hasNote = false;
                _iterCtor_42.Create(_iterCtor_32.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                while (_iterCtor_42.MoveNext())
                {
                    if (!string.Equals(_iterCtor_42.Current.Value, string.Empty))
                    {
                        hasNote = true;
                        break;
                    }
                }

                if (hasNote)
                {
                    // Uses the checked WriteString, so the element's content is started correctly
                    // whether or not the recall branch already did so.
                    output.WriteString("NOTE: ");
                    System.Xml.Xsl.Runtime.XmlQueryOutput noteTextOutput = output;
                    _iterCtor_43.Create(_iterCtor_32.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                    var hasNoteText = _iterCtor_43.MoveNext();
                    var noteText = hasNoteText ? _iterCtor_43.Current.Value : string.Empty;
                    noteTextOutput.WriteStringUnchecked(noteText);
                    output.WriteStringUnchecked(" ; ");
                }

                // Closes breve_nota_vaccino whichever optional parts were written.
                output.WriteEndElement();
                output.WriteStartElementUnchecked("aicprodotto");
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput productOutput = output;
                _iterCtor_44.Create(_iterCtor_32.Current, runtime.GetAtomizedName(70), runtime.GetAtomizedName(1));
                var hasProduct = _iterCtor_44.MoveNext();
                var productCode = hasProduct ? _iterCtor_44.Current.Value : string.Empty;
                productOutput.WriteStringUnchecked(productCode);
                output.WriteEndElementUnchecked("aicprodotto");
                output.WriteStartElementUnchecked("note");
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput noteOutput = output;
                // The first atom-6 value is written again here, so a note can appear both inside
                // breve_nota_vaccino and in this element. Here it is written even when empty.
                _iterCtor_45.Create(_iterCtor_32.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                var hasNotes = _iterCtor_45.MoveNext();
                var notes = hasNotes ? _iterCtor_45.Current.Value : string.Empty;
                noteOutput.WriteStringUnchecked(notes);
                output.WriteEndElementUnchecked("note");
                output.WriteStartElementUnchecked("motivo");
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput reasonOutput = output;
                // Same atom-68 source as the risk category above.
                _iterCtor_46.Create(_iterCtor_32.Current, runtime.GetAtomizedName(68), runtime.GetAtomizedName(1));
                var hasReason = _iterCtor_46.MoveNext();
                var reason = hasReason ? _iterCtor_46.Current.Value : string.Empty;
                reasonOutput.WriteStringUnchecked(reason);
                output.WriteEndElementUnchecked("motivo");
                output.WriteStartElementUnchecked("viasomministrazione");
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput routeOutput = output;
                _iterCtor_47.Create(_iterCtor_32.Current, runtime.GetAtomizedName(71), runtime.GetAtomizedName(1));
                var hasRoute = _iterCtor_47.MoveNext();
                var route = hasRoute ? _iterCtor_47.Current.Value : string.Empty;
                routeOutput.WriteStringUnchecked(route);
                output.WriteEndElementUnchecked("viasomministrazione");
                output.WriteStartElementUnchecked("sitoinoculazione");
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput siteOutput = output;
                _iterCtor_48.Create(_iterCtor_32.Current, runtime.GetAtomizedName(72), runtime.GetAtomizedName(1));
                var hasSite = _iterCtor_48.MoveNext();
                var site = hasSite ? _iterCtor_48.Current.Value : string.Empty;
                siteOutput.WriteStringUnchecked(site);
                output.WriteEndElementUnchecked("sitoinoculazione");
                output.WriteStartElementUnchecked("sottocategoria");
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput subcategoryOutput = output;
                _iterCtor_49.Create(_iterCtor_32.Current, runtime.GetAtomizedName(73), runtime.GetAtomizedName(1));
                var hasSubcategory = _iterCtor_49.MoveNext();
                var subcategory = hasSubcategory ? _iterCtor_49.Current.Value : string.Empty;
                subcategoryOutput.WriteStringUnchecked(subcategory);
                output.WriteEndElementUnchecked("sottocategoria");
                output.WriteStartElementUnchecked("mancatasomm");
                output.StartElementContentUnchecked();
                System.Xml.Xsl.Runtime.XmlQueryOutput missedOutput = output;
                _iterCtor_50.Create(_iterCtor_32.Current, runtime.GetAtomizedName(74), runtime.GetAtomizedName(1));
                var hasMissed = _iterCtor_50.MoveNext();
                var missed = hasMissed ? _iterCtor_50.Current.Value : string.Empty;
                missedOutput.WriteStringUnchecked(missed);
                output.WriteEndElementUnchecked("mancatasomm");
                // Closes this VACCINO; the outer loops then move to the next atom-63 record.
                output.WriteEndElement();
            }
        }

        // Closes Elenco_vaccini before handing over, so whatever p writes follows the vaccine list
        // as a sibling.
        output.WriteEndElement();
        p(runtime, root);
    }
}
