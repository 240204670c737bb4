public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE
{
    
    // Functions from stylesheet
    private static System.Xml.XPath.XPathNavigator tipo_ricetta(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime)
    {
        System.Xml.Xsl.Runtime.ElementContentIterator _iterRoot = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator inputDoc = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterSection = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterItem = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterField = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // The result is computed only on the first call while slot 20 is unset, and later calls
        // return the cached fragment from GetGlobalValue. This matters because prescription_type_2
        // calls this method up to eight times in one expression, and only the first call scans the
        // document.
        if ((runtime.IsGlobalComputed(20) == false))
        {
            System.String value = "";
            System.Boolean found = false;
            inputDoc = SyncToNavigator(inputDoc, runtime.ExternalContext.DefaultDataSource);
            inputDoc.MoveToRoot();
            _iterRoot.Create(inputDoc, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            // The scan walks the root element, then its section children, then their item
            // children. It stops at the first item that has the field child at all. An empty field
            // still sets found, so a later item with a non-empty field is never read.
            while (!found && (_iterRoot.MoveNext() != false))
            {
                _iterSection.Create(_iterRoot.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                while (!found && (_iterSection.MoveNext() != false))
                {
                    _iterItem.Create(_iterSection.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                    while (!found && (_iterItem.MoveNext() != false))
                    {
                        _iterField.Create(_iterItem.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                        if ((_iterField.MoveNext() != false))
                        {
                            value = _iterField.Current.Value;
                            found = true;
                        }
                    }
                }
            }
            // Surrounding whitespace is stripped and inner runs are collapsed before the text is
            // wrapped as a fragment. For example, "  NA " becomes "NA". If no item has the field,
            // value stays "" and an empty-text fragment is cached.
            runtime.SetGlobalValue(20, (System.Object)runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(value), @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (System.Xml.XPath.XPathNavigator)runtime.GetGlobalValue(20);
    }
    
    private static System.Xml.XPath.XPathNavigator prescription_type_2(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime)
    {
        if ((runtime.IsGlobalComputed(21) == false))
        {
            // The raw value passes through only when it exactly matches one of the seven listed
            // codes (ND, NA, NE, NX, ST, UE, EE). The comparison is ordinal and case-sensitive, so
            // "na" or any other value yields "". The repeated tipo_ricetta calls each return the
            // same cached fragment.
            runtime.SetGlobalValue(21, (System.Object)runtime.TextRtfConstruction((((((((System.String.Equals(tipo_ricetta(runtime).Value, "ND") != false) || (System.String.Equals(tipo_ricetta(runtime).Value, "NA") != false)) || (System.String.Equals(tipo_ricetta(runtime).Value, "NE") != false)) || (System.String.Equals(tipo_ricetta(runtime).Value, "NX") != false)) || (System.String.Equals(tipo_ricetta(runtime).Value, "ST") != false)) || (System.String.Equals(tipo_ricetta(runtime).Value, "UE") != false)) || (System.String.Equals(tipo_ricetta(runtime).Value, "EE") != false)) ? tipo_ricetta(runtime).Value : "", @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (System.Xml.XPath.XPathNavigator)runtime.GetGlobalValue(21);
    }
    
    private static System.Xml.XPath.XPathNavigator prescription_type_3(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime)
    {
        System.Xml.Xsl.Runtime.ElementContentIterator _iterRoot = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator inputDoc = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterSection = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterItem = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterFlag = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        if ((runtime.IsGlobalComputed(22) == false))
        {
            // flagNames and flagTypes are parallel arrays, so flag element i maps to letter i.
            // Their order sets precedence: S is checked first, then H, then A.
            int[] flagNames = { 31, 32, 33 };
            System.String[] flagTypes = { "S", "H", "A" };
            System.String type = "";
            // The loop ends as soon as a letter has been assigned. At most one letter is ever
            // chosen, and a lower-priority flag is not looked at once a higher one matched.
            for (int flag = 0; flag < flagNames.Length && type.Length == 0; flag++)
            {
                System.Boolean found = false;
                // Every flag restarts the scan from the document root. A flag counts if it is
                // "true" on any item, not only the first.
                inputDoc = SyncToNavigator(inputDoc, runtime.ExternalContext.DefaultDataSource);
                inputDoc.MoveToRoot();
                _iterRoot.Create(inputDoc, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (!found && (_iterRoot.MoveNext() != false))
                {
                    _iterSection.Create(_iterRoot.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                    while (!found && (_iterSection.MoveNext() != false))
                    {
                        _iterItem.Create(_iterSection.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                        while (!found && (_iterItem.MoveNext() != false))
                        {
                            _iterFlag.Create(_iterItem.Current, runtime.GetAtomizedName(flagNames[flag]), runtime.GetAtomizedName(1));
                            while (!found && (_iterFlag.MoveNext() != false))
                            {
                                // Only the exact string "true" matches: "True", "1" or " true " do
                                // not. Scanning continues past "false" values. For example, if the
                                // first item has flag S "false" and the second has it "true", the
                                // result is still S.
                                found = System.String.Equals(_iterFlag.Current.Value, "true");
                            }
                        }
                    }
                }
                // When no element for this flag holds "true", type stays empty and the next flag
                // in precedence order is tried. If no flag matches at all, the cached value is an
                // empty fragment.
                if (found)
                {
                    type = flagTypes[flag];
                }
            }
            runtime.SetGlobalValue(22, (System.Object)runtime.TextRtfConstruction(type, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (System.Xml.XPath.XPathNavigator)runtime.GetGlobalValue(22);
    }
    
    private static System.Xml.XPath.XPathNavigator prescription_prescrizione_standard(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime)
    {
        System.Xml.Xsl.Runtime.ElementContentIterator _iterRoot = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator inputDoc = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterGroup = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterItem = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterDetail = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterCode = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        if ((runtime.IsGlobalComputed(23) == false))
        {
            System.Xml.Xsl.Runtime.XmlQueryOutput output;
            System.String standard;
            // The branch depends on prescription_type_1: "ACC" or "RIA" selects the two-path scan
            // below, and any other value, including empty, selects the single path in the else
            // branch.
            if (((System.String.Equals(prescription_type_1(runtime).Value, "ACC") != false) || (System.String.Equals(prescription_type_1(runtime).Value, "RIA") != false)))
            {
                // The fragment built here is only a scratch buffer. One "*" is written for each
                // item that lacks a usable code, and only whether the buffer ends up non-blank is
                // used afterwards.
                runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
                // Each row holds a group element name and an item element name. Both pairs are
                // scanned in turn, so items under either kind of group are checked.
                int[,] itemPaths = { { 34, 35 }, { 36, 37 } };
                for (int path = 0; path < itemPaths.GetLength(0); path++)
                {
                    inputDoc = SyncToNavigator(inputDoc, runtime.ExternalContext.DefaultDataSource);
                    inputDoc.MoveToRoot();
                    _iterRoot.Create(inputDoc, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                    // Unlike the other lookups in this class, there is no found flag here. Every
                    // item in every group is visited, because a single item without a code must be
                    // detected.
                    while ((_iterRoot.MoveNext() != false))
                    {
                        _iterGroup.Create(_iterRoot.Current, runtime.GetAtomizedName(itemPaths[path, 0]), runtime.GetAtomizedName(1));
                        while ((_iterGroup.MoveNext() != false))
                        {
                            _iterItem.Create(_iterGroup.Current, runtime.GetAtomizedName(itemPaths[path, 1]), runtime.GetAtomizedName(1));
                            while ((_iterItem.MoveNext() != false))
                            {
                                // code is reset for each item so that one item's code can never
                                // satisfy the check for the next.
                                System.String code = "";
                                // Detail children are tried in order, and the code comes from the
                                // first detail that has a code child; the break stops there.
                                // Details without a code child are skipped rather than treated as
                                // blank.
                                _iterDetail.Create(_iterItem.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
                                while ((_iterDetail.MoveNext() != false))
                                {
                                    _iterCode.Create(_iterDetail.Current, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
                                    if ((_iterCode.MoveNext() != false))
                                    {
                                        code = _iterCode.Current.Value;
                                        break;
                                    }
                                }
                                // A code made only of whitespace counts as missing, just like an
                                // absent one.
                                if ((System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(code).Length == 0))
                                {
                                    output.WriteStringUnchecked(@"*");
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
                inputDoc = SyncToNavigator(inputDoc, runtime.ExternalContext.DefaultDataSource);
                inputDoc.MoveToRoot();
                _iterRoot.Create(inputDoc, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while ((_iterRoot.MoveNext() != false))
                {
                    _iterGroup.Create(_iterRoot.Current, runtime.GetAtomizedName(40), runtime.GetAtomizedName(1));
                    while ((_iterGroup.MoveNext() != false))
                    {
                        _iterItem.Create(_iterGroup.Current, runtime.GetAtomizedName(41), runtime.GetAtomizedName(1));
                        while ((_iterItem.MoveNext() != false))
                        {
                            _iterCode.Create(_iterItem.Current, runtime.GetAtomizedName(42), runtime.GetAtomizedName(1));
                            // Here only the first code child of each item is examined. When it is
                            // absent, the empty string is tested, so the item is marked.
                            if ((System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(((_iterCode.MoveNext() == false) ? "" : _iterCode.Current.Value)).Length == 0))
                            {
                                output.WriteStringUnchecked(@"*");
                            }
                        }
                    }
                }
            }
            // Any "*" written makes the buffer non-blank and gives "0"; otherwise the result is
            // "1". For example, three items with codes "A1", "  " and "B2" write one "*" and give
            // "0". A document with no items at all gives "1".
            standard = (System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(runtime.EndRtfConstruction(out output).Value).Length > 0) ? @"0" : @"1";
            runtime.SetGlobalValue(23, (System.Object)runtime.TextRtfConstruction(standard, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (System.Xml.XPath.XPathNavigator)runtime.GetGlobalValue(23);
    }
    
    private static System.Xml.XPath.XPathNavigator prescription_priority(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime)
    {
        System.Xml.Xsl.Runtime.ElementContentIterator _iterRoot = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator inputDoc = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterSection = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterItem = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterPriority = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        if ((runtime.IsGlobalComputed(24) == false))
        {
            System.Xml.Xsl.Runtime.XmlQueryOutput output;
            runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
            // sourceCodes and priorities are parallel arrays, so source code D maps to U, 8 to B,
            // 4 to D and 1 to P. The array order, not document order, decides which code wins.
            System.String[] sourceCodes = { "D", "8", "4", "1" };
            System.String[] priorities = { "U", "B", "D", "P" };
            // The whole document is searched once per source code, in array order. For example,
            // items holding "1" and "8" give "B", because "8" is checked before "1" even if "1"
            // appears first in the document.
            for (int code = 0; code < sourceCodes.Length; code++)
            {
                System.Boolean found = false;
                inputDoc = SyncToNavigator(inputDoc, runtime.ExternalContext.DefaultDataSource);
                inputDoc.MoveToRoot();
                _iterRoot.Create(inputDoc, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (!found && (_iterRoot.MoveNext() != false))
                {
                    _iterSection.Create(_iterRoot.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                    while (!found && (_iterSection.MoveNext() != false))
                    {
                        _iterItem.Create(_iterSection.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                        while (!found && (_iterItem.MoveNext() != false))
                        {
                            _iterPriority.Create(_iterItem.Current, runtime.GetAtomizedName(43), runtime.GetAtomizedName(1));
                            while (!found && (_iterPriority.MoveNext() != false))
                            {
                                // The match is exact and case-sensitive, with no whitespace
                                // normalization, so a priority value of " 8" matches nothing.
                                found = System.String.Equals(_iterPriority.Current.Value, sourceCodes[code]);
                            }
                        }
                    }
                }
                if (found)
                {
                    output.WriteStringUnchecked(priorities[code]);
                    // Breaking after the first hit keeps the fragment to a single letter. If no
                    // code matches, nothing is written and the cached fragment is empty.
                    break;
                }
            }
            runtime.SetGlobalValue(24, (System.Object)runtime.EndRtfConstruction(out output));
        }
        return (System.Xml.XPath.XPathNavigator)runtime.GetGlobalValue(24);
    }
    
    private static System.Xml.XPath.XPathNavigator tipo_accesso(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime)
    {
        if ((runtime.IsGlobalComputed(25) == false))
        {
            // Wrapping the priority in pipes makes only a whole letter match. An empty priority
            // produces "||", which the list string does not contain, so it gives "0". Since
            // prescription_priority writes only U, B, D or P, the result is "1" exactly when some
            // priority code was found.
            runtime.SetGlobalValue(25, (System.Object)runtime.TextRtfConstruction((System.Xml.Xsl.Runtime.XsltFunctions.Contains(@"|U|B|D|P|", ((@"|" + prescription_priority(runtime).Value) + @"|")) == false) ? "0" : "1", @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (System.Xml.XPath.XPathNavigator)runtime.GetGlobalValue(25);
    }
    
    private static System.String riquadro_numero_esenzione(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime)
    {
        System.Xml.Xsl.Runtime.ElementContentIterator _iterRoot = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator inputDoc = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterSection = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterItem = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterField = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Unlike the fragment-returning methods, this one caches and returns a plain normalized
        // string in slot 26. It uses the same first-item-with-the-field rule as tipo_ricetta, so
        // an empty field on an earlier item wins over a later filled one.
        if ((runtime.IsGlobalComputed(26) == false))
        {
            System.String value = "";
            System.Boolean found = false;
            inputDoc = SyncToNavigator(inputDoc, runtime.ExternalContext.DefaultDataSource);
            inputDoc.MoveToRoot();
            _iterRoot.Create(inputDoc, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (!found && (_iterRoot.MoveNext() != false))
            {
                _iterSection.Create(_iterRoot.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                while (!found && (_iterSection.MoveNext() != false))
                {
                    _iterItem.Create(_iterSection.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                    while (!found && (_iterItem.MoveNext() != false))
                    {
                        _iterField.Create(_iterItem.Current, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
                        if ((_iterField.MoveNext() != false))
                        {
                            value = _iterField.Current.Value;
                            found = true;
                        }
                    }
                }
            }
            runtime.SetGlobalValue(26, (System.Object)System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(value));
        }
        return (System.String)runtime.GetGlobalValue(26);
    }
    
    private static System.String codice_nazionale_esenzione(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime)
    {
        System.Xml.Xsl.Runtime.ElementContentIterator _iterRoot = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator inputDoc = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterSection = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterItem = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterExemption = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterCode = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        if ((runtime.IsGlobalComputed(27) == false))
        {
            System.String value = "";
            System.Boolean found = false;
            inputDoc = SyncToNavigator(inputDoc, runtime.ExternalContext.DefaultDataSource);
            inputDoc.MoveToRoot();
            _iterRoot.Create(inputDoc, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            // The search goes one level deeper than the others, through exemption children of each
            // item. The first exemption that has a code child supplies the value, even if that
            // code is blank.
            while (!found && (_iterRoot.MoveNext() != false))
            {
                _iterSection.Create(_iterRoot.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                while (!found && (_iterSection.MoveNext() != false))
                {
                    _iterItem.Create(_iterSection.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                    while (!found && (_iterItem.MoveNext() != false))
                    {
                        _iterExemption.Create(_iterItem.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                        while (!found && (_iterExemption.MoveNext() != false))
                        {
                            _iterCode.Create(_iterExemption.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                            if ((_iterCode.MoveNext() != false))
                            {
                                value = _iterCode.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            // If no exemption has a code, the cached value is "". Callers such as codice_esenzione
            // then see an empty code.
            runtime.SetGlobalValue(27, (System.Object)System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(value));
        }
        return (System.String)runtime.GetGlobalValue(27);
    }
    
    private static System.Xml.XPath.XPathNavigator codice_esenzione(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime)
    {
        if ((runtime.IsGlobalComputed(28) == false))
        {
            System.Boolean isSole = false;
            // The list from progetto is scanned for an entry whose value is exactly "SOLE". The
            // first match ends the loop, and an empty list leaves isSole false.
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> projects = progetto(runtime);
            for (int index = 0; index < projects.Count; index++)
            {
                if (System.String.Equals(projects[index].Value, "SOLE"))
                {
                    isSole = true;
                    break;
                }
            }
            // Without the "SOLE" entry, the code from the exemption elements is used. With it, the
            // box number from riquadro_numero_esenzione is used instead, unless it is one of RE1,
            // RE2, RE3, QB or QM, which all yield "". For example, "SOLE" with box value "RE2"
            // gives "", while "SOLE" with "048" gives "048".
            runtime.SetGlobalValue(28, (System.Object)runtime.TextRtfConstruction((isSole == false) ? codice_nazionale_esenzione(runtime) : (((System.String.Equals(riquadro_numero_esenzione(runtime), "RE1") == false) && (System.String.Equals(riquadro_numero_esenzione(runtime), "RE2") == false)) && (System.String.Equals(riquadro_numero_esenzione(runtime), "RE3") == false)) && (System.String.Equals(riquadro_numero_esenzione(runtime), "QB") == false) && (System.String.Equals(riquadro_numero_esenzione(runtime), "QM") == false) ? riquadro_numero_esenzione(runtime) : "", @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (System.Xml.XPath.XPathNavigator)runtime.GetGlobalValue(28);
    }
    
    private static System.Xml.XPath.XPathNavigator scadenza_esenzione(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime)
    {
        System.Xml.Xsl.Runtime.ElementContentIterator _iterRoot = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator inputDoc = default(System.Xml.XPath.XPathNavigator);
        System.Xml.Xsl.Runtime.ElementContentIterator _iterSection = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterItem = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterExemption = default(System.Xml.Xsl.Runtime.ElementContentIterator), _iterExpiry = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        if ((runtime.IsGlobalComputed(29) == false))
        {
            System.Xml.Xsl.Runtime.XmlQueryOutput output;
            // Construction starts before the check below, so the slot always caches a fragment,
            // empty when there is no exemption code.
            runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
            // The expiry is looked up only when the exemption code is not blank after
            // normalization. With a blank code, nothing is written.
            if ((System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(codice_esenzione(runtime).Value).Length != 0))
            {
                System.String expiry = "";
                System.Boolean found = false;
                inputDoc = SyncToNavigator(inputDoc, runtime.ExternalContext.DefaultDataSource);
                inputDoc.MoveToRoot();
                _iterRoot.Create(inputDoc, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                // The expiry comes from the first exemption element that has an expiry child. This
                // search is independent of the element that supplied the code, and in the "SOLE"
                // case the code does not come from exemption elements at all.
                while (!found && (_iterRoot.MoveNext() != false))
                {
                    _iterSection.Create(_iterRoot.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                    while (!found && (_iterSection.MoveNext() != false))
                    {
                        _iterItem.Create(_iterSection.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                        while (!found && (_iterItem.MoveNext() != false))
                        {
                            _iterExemption.Create(_iterItem.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                            while (!found && (_iterExemption.MoveNext() != false))
                            {
                                _iterExpiry.Create(_iterExemption.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                                if ((_iterExpiry.MoveNext() != false))
                                {
                                    expiry = _iterExpiry.Current.Value;
                                    found = true;
                                }
                            }
                        }
                    }
                }
                // format_date receives the normalized expiry, or "" when no exemption has an
                // expiry child. It is called while the fragment is still open, and that fragment
                // is closed and cached right after.
                format_date(runtime, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(expiry));
            }
            runtime.SetGlobalValue(29, (System.Object)runtime.EndRtfConstruction(out output));
        }
        return (System.Xml.XPath.XPathNavigator)runtime.GetGlobalValue(29);
    }
}
