/*
 * Lazily computes and caches stylesheet global values in slots 30 through 39 for an XSLT
 * transformation: a priority code, an exemption value, and name and other fields for two groups of
 * doctor elements, all read from the runtime's default input document, directly or through another
 * getter. Each getter checks IsGlobalComputed for its slot, and only on the first call walks the
 * document with nested ElementContentIterator loops, keeping the first match in document order and
 * falling back to an empty string. codice_esenzione and referring_doctor_nominativo call other
 * getters, so those slots get filled as a side effect, and every later call reads only cached
 * values.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.Schema;


public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA {
    /// <summary>
    /// Picks one code from a fixed priority list by testing up to eight field checks in order
    /// against every entry in the document; the first check that matches anywhere decides the
    /// result.
    /// </summary>
    private static XPathNavigator prescription_priority(XmlQueryRuntime runtime) {
        // ElementContentIterator is a struct, so these start as default values and Create fully
        // reinitializes one for each new parent node; the same four locals are reused across all
        // checks.
        ElementContentIterator documents = default(ElementContentIterator);
        ElementContentIterator groups = default(ElementContentIterator);
        ElementContentIterator entries = default(ElementContentIterator);
        ElementContentIterator fields = default(ElementContentIterator);
        XPathNavigator root = null;
        // Slot 30 caches the result, so the whole search runs at most once for each runtime
        // instance.
        if (!runtime.IsGlobalComputed(30)) {
            // Index i ties the three arrays together: field name atom, the exact text that field
            // must have, and the code to return. The first four checks look for "true" in four
            // different fields; the last four all test field atom 43 against "1", "2", "4" and "8"
            // in that order.
            int[] fieldNames = { 39, 40, 41, 42, 43, 43, 43, 43 };
            string[] expectedValues = { "true", "true", "true", "true", "1", "2", "4", "8" };
            string[] priorityCodes = { "U", "B", "D", "P", "P", "U", "D", "B" };
            string result = null;

            // SyncToNavigator is passed a null navigator here and returns one over the default
            // data source; MoveToRoot makes sure each search starts at the document root.
            root = SyncToNavigator(root, runtime.ExternalContext.DefaultDataSource);
            root.MoveToRoot();
            // The loop ends as soon as result is set, so earlier checks take precedence. For
            // example, if no atom-39 field is "true" but some atom-40 field is "true", i reaches
            // 1, the match sets result to "B", and checks 2 to 7 never run.
            for (int i = 0; result == null && i < fieldNames.Length; i++) {
                // The override is consulted only when all four "true" checks have failed. A
                // non-empty override value stops the loop before any atom-43 check, leaving result
                // null so it ends up as an empty string; an empty override lets the numeric checks
                // run.
                if (i == 4 && !string.Equals(priority_override(runtime).Value, "")) {
                    break;
                }
                // found is reset for each check and, once true, stops all four nested loops at
                // once, so the scan for a check ends at the first matching field.
                bool found = false;
                // Every step uses atom 1 as the namespace, so all element names searched in this
                // method share one namespace.
                documents.Create(root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (!found && documents.MoveNext()) {
                    groups.Create(documents.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                    while (!found && groups.MoveNext()) {
                        entries.Create(groups.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                        while (!found && entries.MoveNext()) {
                            // The field name changes with i, so one loop body serves all eight
                            // checks; for i from 4 to 7 the same atom-43 fields are scanned again
                            // with a different expected value.
                            fields.Create(entries.Current, runtime.GetAtomizedName(fieldNames[i]), runtime.GetAtomizedName(1));
                            while (!found && fields.MoveNext()) {
                                // The comparison is exact and ordinal: a value of "True" or "
                                // true" with a space does not match, and there is no trimming
                                // before the test.
                                found = string.Equals(fields.Current.Value, expectedValues[i]);
                            }
                        }
                    }
                }
                // Only a match assigns result, which also ends the outer loop on its next
                // condition check.
                if (found) {
                    result = priorityCodes[i];
                }
            }
            // Reached when no check matched or when the override broke out early; the empty string
            // keeps the stored value non-null.
            if (result == null) {
                result = "";
            }
            // The code is stored as a text result tree fragment built with the stylesheet's base
            // URI, so callers receive a navigator rather than a plain string.
            runtime.SetGlobalValue(30, runtime.TextRtfConstruction(result, "file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl"));
        }
        
        return (XPathNavigator)runtime.GetGlobalValue(30);
    }

    /// <summary>
    /// Returns the normalized text of the first atom-44 field found under documents, groups and
    /// entries, cached as a plain string in slot 31 rather than as a fragment.
    /// </summary>
    private static string riquadro_numero_esenzione(XmlQueryRuntime runtime) {
        ElementContentIterator documents = default(ElementContentIterator);
        ElementContentIterator groups = default(ElementContentIterator);
        ElementContentIterator entries = default(ElementContentIterator);
        ElementContentIterator fields = default(ElementContentIterator);
        XPathNavigator root = null;
        if (!runtime.IsGlobalComputed(31)) {
            string result = null;

            root = SyncToNavigator(root, runtime.ExternalContext.DefaultDataSource);
            root.MoveToRoot();
            documents.Create(root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            // result is checked at every level, so the first entry that has an atom-44 child ends
            // the whole walk. If that field is empty, result becomes "" (not null) and later
            // entries with non-empty values are never examined.
            while (result == null && documents.MoveNext()) {
                groups.Create(documents.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                while (result == null && groups.MoveNext()) {
                    entries.Create(groups.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                    while (result == null && entries.MoveNext()) {
                        fields.Create(entries.Current, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
                        // Only the first atom-44 child of an entry is read; further siblings with
                        // the same name are ignored.
                        if (fields.MoveNext()) {
                            result = fields.Current.Value;
                        }
                    }
                }
            }
            if (result == null) {
                result = "";
            }
            // normalize-space trims leading and trailing whitespace and collapses inner runs to
            // one space, for example "  A  12 " becomes "A 12".
            runtime.SetGlobalValue(31, XsltFunctions.NormalizeSpace(result));
        }
        
        return (string)runtime.GetGlobalValue(31);
    }

    /// <summary>
    /// Wraps the cached string from riquadro_numero_esenzione as a text fragment in slot 32;
    /// calling it fills slot 31 first if that slot has not been computed yet.
    /// </summary>
    private static XPathNavigator codice_esenzione(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(32)) {
            runtime.SetGlobalValue(32, runtime.TextRtfConstruction(riquadro_numero_esenzione(runtime), "file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl"));
        }
        
        return (XPathNavigator)runtime.GetGlobalValue(32);
    }

    /// <summary>
    /// Reads the first atom-48 field along documents, atom-2 groups, atom-45 doctors, atom-46
    /// persons and atom-47 names, normalizes it and caches it as a text fragment in slot 33.
    /// </summary>
    private static XPathNavigator attending_doctor_cognome(XmlQueryRuntime runtime) {
        ElementContentIterator documents = default(ElementContentIterator);
        ElementContentIterator groups = default(ElementContentIterator);
        ElementContentIterator doctors = default(ElementContentIterator);
        ElementContentIterator persons = default(ElementContentIterator);
        ElementContentIterator names = default(ElementContentIterator);
        ElementContentIterator fields = default(ElementContentIterator);
        XPathNavigator root = null;
        if (!runtime.IsGlobalComputed(33)) {
            string result = null;

            root = SyncToNavigator(root, runtime.ExternalContext.DefaultDataSource);
            root.MoveToRoot();
            documents.Create(root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            // Every loop condition tests result, so the first names element that has an atom-48
            // child ends all six levels; an empty first value still counts as found.
            while (result == null && documents.MoveNext()) {
                groups.Create(documents.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                while (result == null && groups.MoveNext()) {
                    doctors.Create(groups.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                    while (result == null && doctors.MoveNext()) {
                        persons.Create(doctors.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                        while (result == null && persons.MoveNext()) {
                            names.Create(persons.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                            while (result == null && names.MoveNext()) {
                                fields.Create(names.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                                if (fields.MoveNext()) {
                                    result = fields.Current.Value;
                                }
                            }
                        }
                    }
                }
            }
            // With no matching path anywhere, the cached value is an empty text fragment rather
            // than null, so callers can always read Value.
            if (result == null) {
                result = "";
            }
            runtime.SetGlobalValue(33, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(result), "file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl"));
        }
        
        return (XPathNavigator)runtime.GetGlobalValue(33);
    }
    
    /// <summary>
    /// Same path as attending_doctor_cognome but reads field atom 49 and caches in slot 34, so the
    /// two values can come from different names elements if the first one lacks a field.
    /// </summary>
    private static XPathNavigator attending_doctor_nome(XmlQueryRuntime runtime) {
        ElementContentIterator documents = default(ElementContentIterator);
        ElementContentIterator groups = default(ElementContentIterator);
        ElementContentIterator doctors = default(ElementContentIterator);
        ElementContentIterator persons = default(ElementContentIterator);
        ElementContentIterator names = default(ElementContentIterator);
        ElementContentIterator fields = default(ElementContentIterator);
        XPathNavigator root = null;
        if (!runtime.IsGlobalComputed(34)) {
            string result = null;

            root = SyncToNavigator(root, runtime.ExternalContext.DefaultDataSource);
            root.MoveToRoot();
            documents.Create(root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (result == null && documents.MoveNext()) {
                groups.Create(documents.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                while (result == null && groups.MoveNext()) {
                    doctors.Create(groups.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                    while (result == null && doctors.MoveNext()) {
                        persons.Create(doctors.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                        while (result == null && persons.MoveNext()) {
                            names.Create(persons.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                            while (result == null && names.MoveNext()) {
                                // Only the last step differs from attending_doctor_cognome: atom
                                // 49 instead of atom 48.
                                fields.Create(names.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                                if (fields.MoveNext()) {
                                    result = fields.Current.Value;
                                }
                            }
                        }
                    }
                }
            }
            if (result == null) {
                result = "";
            }
            runtime.SetGlobalValue(34, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(result), "file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl"));
        }
        
        return (XPathNavigator)runtime.GetGlobalValue(34);
    }

    /// <summary>
    /// Follows the atom-50 doctor element instead of atom 45, then the same persons and names
    /// steps, reading field atom 51 into slot 35.
    /// </summary>
    private static XPathNavigator referring_doctor_codice_fiscale(XmlQueryRuntime runtime) {
        ElementContentIterator documents = default(ElementContentIterator);
        ElementContentIterator groups = default(ElementContentIterator);
        ElementContentIterator doctors = default(ElementContentIterator);
        ElementContentIterator persons = default(ElementContentIterator);
        ElementContentIterator names = default(ElementContentIterator);
        ElementContentIterator fields = default(ElementContentIterator);
        XPathNavigator root = null;
        if (!runtime.IsGlobalComputed(35)) {
            string result = null;

            root = SyncToNavigator(root, runtime.ExternalContext.DefaultDataSource);
            root.MoveToRoot();
            documents.Create(root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (result == null && documents.MoveNext()) {
                groups.Create(documents.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                while (result == null && groups.MoveNext()) {
                    // Atom 50 is the doctor element shared by all four referring_doctor getters,
                    // which separates them from the two attending_doctor getters that use atom 45.
                    doctors.Create(groups.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                    while (result == null && doctors.MoveNext()) {
                        persons.Create(doctors.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                        while (result == null && persons.MoveNext()) {
                            names.Create(persons.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                            while (result == null && names.MoveNext()) {
                                fields.Create(names.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                                if (fields.MoveNext()) {
                                    result = fields.Current.Value;
                                }
                            }
                        }
                    }
                }
            }
            if (result == null) {
                result = "";
            }
            runtime.SetGlobalValue(35, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(result), "file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl"));
        }
        
        return (XPathNavigator)runtime.GetGlobalValue(35);
    }

    /// <summary>
    /// Unlike the other doctor getters this one has no names level: it reads field atom 52 directly
    /// under the atom-46 persons element and caches it in slot 36.
    /// </summary>
    private static XPathNavigator referring_doctor_contratto(XmlQueryRuntime runtime) {
        ElementContentIterator documents = default(ElementContentIterator);
        ElementContentIterator groups = default(ElementContentIterator);
        ElementContentIterator doctors = default(ElementContentIterator);
        ElementContentIterator persons = default(ElementContentIterator);
        ElementContentIterator fields = default(ElementContentIterator);
        XPathNavigator root = null;
        if (!runtime.IsGlobalComputed(36)) {
            string result = null;

            root = SyncToNavigator(root, runtime.ExternalContext.DefaultDataSource);
            root.MoveToRoot();
            documents.Create(root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (result == null && documents.MoveNext()) {
                groups.Create(documents.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                while (result == null && groups.MoveNext()) {
                    doctors.Create(groups.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                    while (result == null && doctors.MoveNext()) {
                        persons.Create(doctors.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                        while (result == null && persons.MoveNext()) {
                            // The field is looked up on persons.Current, one level higher than the
                            // name fields in the sibling getters.
                            fields.Create(persons.Current, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
                            if (fields.MoveNext()) {
                                result = fields.Current.Value;
                            }
                        }
                    }
                }
            }
            if (result == null) {
                result = "";
            }
            runtime.SetGlobalValue(36, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(result), "file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl"));
        }
        
        return (XPathNavigator)runtime.GetGlobalValue(36);
    }

    /// <summary>
    /// Reads field atom 48 under the atom-50 doctor path and caches it in slot 37; it is also one
    /// of the two inputs to referring_doctor_nominativo.
    /// </summary>
    private static XPathNavigator referring_doctor_cognome(XmlQueryRuntime runtime) {
        ElementContentIterator documents = default(ElementContentIterator);
        ElementContentIterator groups = default(ElementContentIterator);
        ElementContentIterator doctors = default(ElementContentIterator);
        ElementContentIterator persons = default(ElementContentIterator);
        ElementContentIterator names = default(ElementContentIterator);
        ElementContentIterator fields = default(ElementContentIterator);
        XPathNavigator root = null;
        if (!runtime.IsGlobalComputed(37)) {
            string result = null;

            root = SyncToNavigator(root, runtime.ExternalContext.DefaultDataSource);
            root.MoveToRoot();
            documents.Create(root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (result == null && documents.MoveNext()) {
                groups.Create(documents.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                while (result == null && groups.MoveNext()) {
                    doctors.Create(groups.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                    while (result == null && doctors.MoveNext()) {
                        persons.Create(doctors.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                        // Nesting and early exit match attending_doctor_cognome; only the doctor
                        // element atom at the third level differs.
                        while (result == null && persons.MoveNext()) {
                            names.Create(persons.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                            while (result == null && names.MoveNext()) {
                                fields.Create(names.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                                if (fields.MoveNext()) {
                                    result = fields.Current.Value;
                                }
                            }
                        }
                    }
                }
            }
            if (result == null) {
                result = "";
            }
            runtime.SetGlobalValue(37, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(result), "file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl"));
        }
        
        return (XPathNavigator)runtime.GetGlobalValue(37);
    }

    /// <summary>
    /// Reads field atom 49 under the atom-50 doctor path and caches it in slot 38; like
    /// referring_doctor_cognome it feeds referring_doctor_nominativo.
    /// </summary>
    private static XPathNavigator referring_doctor_nome(XmlQueryRuntime runtime) {
        ElementContentIterator documents = default(ElementContentIterator);
        ElementContentIterator groups = default(ElementContentIterator);
        ElementContentIterator doctors = default(ElementContentIterator);
        ElementContentIterator persons = default(ElementContentIterator);
        ElementContentIterator names = default(ElementContentIterator);
        ElementContentIterator fields = default(ElementContentIterator);
        XPathNavigator root = null;
        if (!runtime.IsGlobalComputed(38)) {
            string result = null;

            root = SyncToNavigator(root, runtime.ExternalContext.DefaultDataSource);
            root.MoveToRoot();
            documents.Create(root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (result == null && documents.MoveNext()) {
                groups.Create(documents.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                while (result == null && groups.MoveNext()) {
                    doctors.Create(groups.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                    while (result == null && doctors.MoveNext()) {
                        persons.Create(doctors.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                        while (result == null && persons.MoveNext()) {
                            names.Create(persons.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                            while (result == null && names.MoveNext()) {
                                // Atom 49 here and atom 48 in referring_doctor_cognome are looked
                                // up in the same names element when one element has both fields.
                                fields.Create(names.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                                if (fields.MoveNext()) {
                                    result = fields.Current.Value;
                                }
                            }
                        }
                    }
                }
            }
            if (result == null) {
                result = "";
            }
            runtime.SetGlobalValue(38, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(result), "file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl"));
        }
        
        return (XPathNavigator)runtime.GetGlobalValue(38);
    }

    /// <summary>
    /// Builds slot 39 as a result tree fragment whose content is produced by wrap from the
    /// referring doctor's surname and given-name fragments.
    /// </summary>
    private static XPathNavigator referring_doctor_nominativo(XmlQueryRuntime runtime) {
        if (!runtime.IsGlobalComputed(39)) {
        	XmlQueryOutput output;
        	
        	// Output written between StartRtfConstruction and EndRtfConstruction goes into a new
        	// fragment instead of the main result, so wrap must be called inside this pair.
        	runtime.StartRtfConstruction("file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA.xsl", out output);
        	// C# evaluates the arguments left to right, so slot 37 and then slot 38 are computed,
        	// if needed, before wrap runs.
        	wrap(runtime, referring_doctor_cognome(runtime), referring_doctor_nome(runtime));
        	// EndRtfConstruction closes the fragment opened above and returns its navigator, which
        	// is cached so later calls skip both construction and wrap.
        	runtime.SetGlobalValue(39, runtime.EndRtfConstruction(out output));
        }
        
        return (XPathNavigator)runtime.GetGlobalValue(39);
    }
}
