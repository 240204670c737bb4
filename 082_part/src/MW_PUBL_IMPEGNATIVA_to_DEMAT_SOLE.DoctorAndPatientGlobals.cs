/*
 * Lazily computes and caches read-only values for the referring doctor, the signing doctor and the
 * patient, drawn from the transformation's default input document. Each method uses its own global
 * slot in the XmlQueryRuntime, from 42 to 55. On the first call it fills that slot and on later
 * calls it returns the stored object. Most methods walk a fixed chain of child element names from
 * the root, take the first full match, normalize its whitespace and wrap it as a text result tree
 * fragment. The two tipologia_medico methods instead map a contratto value to a one-letter code.
 * identificativo_codice_fonte stores the result of progetto.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;



public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE {
    // Get top-level variable or parameter called 'referring_doctor_asl_regione'.
    private static XPathNavigator referring_doctor_asl_regione(XmlQueryRuntime runtime) {
        // The iterators are structs left at their defaults. Each level is re-initialised by Create
        // for every parent reached at the level above, so one variable serves each depth.
        ElementContentIterator iterRoot = default;
        XPathNavigator rootNavigator = null;
        ElementContentIterator iterLevel1 = default, iterLevel2 = default, iterLevel3 = default, iterLevel4 = default, iterLevel5 = default, iterLevel6 = default;
        // Slot 42 belongs only to this variable. Once it is set, callers get the cached navigator
        // and the document is not searched again for the rest of the run.
        if (!runtime.IsGlobalComputed(42)) {
            // The navigator is synced to the default data source and then moved to the root. The
            // search therefore starts at the document node, wherever the source navigator happened
            // to be positioned.
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, runtime.ExternalContext.DefaultDataSource);
            rootNavigator.MoveToRoot();
            // Every step in the chain passes atomized name 1 as the namespace. Only the local name
            // changes from level to level.
            iterRoot.Create(rootNavigator, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            // If no element matches the full chain, value stays empty. The stored fragment then
            // has an empty Value instead of the call failing.
            string value = "";
            bool found = false;
            // Each loop also tests !found, so the walk stops at the first complete match in
            // document order. Example: the first level-1 child may lack the deeper chain while the
            // second has it. The loops then advance to the second child and take its leaf, and
            // later siblings are never visited.
            while (!found && iterRoot.MoveNext()) {
                iterLevel1.Create(iterRoot.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                while (!found && iterLevel1.MoveNext()) {
                    iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                    while (!found && iterLevel2.MoveNext()) {
                        iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                        while (!found && iterLevel3.MoveNext()) {
                            iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
                            while (!found && iterLevel4.MoveNext()) {
                                iterLevel5.Create(iterLevel4.Current, runtime.GetAtomizedName(66), runtime.GetAtomizedName(1));
                                while (!found && iterLevel5.MoveNext()) {
                                    // The innermost step uses if, not while. Only the first leaf
                                    // child of each parent is read. A parent without that leaf
                                    // makes the loop above try its next sibling.
                                    iterLevel6.Create(iterLevel5.Current, runtime.GetAtomizedName(67), runtime.GetAtomizedName(1));
                                    if (iterLevel6.MoveNext()) {
                                        // Current.Value is the string value of the element, that
                                        // is, the text of all its descendants joined together.
                                        value = iterLevel6.Current.Value;
                                        found = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // NormalizeSpace trims the text and collapses runs of whitespace, so "  AB   12 "
            // becomes "AB 12". The result is stored as a text fragment, and the string literal is
            // passed as its base URI.
            runtime.SetGlobalValue(42, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(value), @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        // The cast matches the type written by SetGlobalValue. A change to what is stored in slot
        // 42 must be mirrored here.
        return (XPathNavigator)runtime.GetGlobalValue(42);
    }
    // Get top-level variable or parameter called 'referring_doctor_asl_codice'.
    private static XPathNavigator referring_doctor_asl_codice(XmlQueryRuntime runtime) {
        ElementContentIterator iterRoot = default;
        XPathNavigator rootNavigator = null;
        ElementContentIterator iterLevel1 = default, iterLevel2 = default, iterLevel3 = default, iterLevel4 = default, iterLevel5 = default, iterLevel6 = default;
        // Slot 43 is separate from slot 42 even though the walk is almost the same. The two values
        // are cached on their own and can be computed in either order.
        if (!runtime.IsGlobalComputed(43)) {
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, runtime.ExternalContext.DefaultDataSource);
            rootNavigator.MoveToRoot();
            iterRoot.Create(rootNavigator, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            string value = "";
            bool found = false;
            while (!found && iterRoot.MoveNext()) {
                iterLevel1.Create(iterRoot.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                while (!found && iterLevel1.MoveNext()) {
                    iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                    while (!found && iterLevel2.MoveNext()) {
                        iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                        while (!found && iterLevel3.MoveNext()) {
                            iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
                            while (!found && iterLevel4.MoveNext()) {
                                iterLevel5.Create(iterLevel4.Current, runtime.GetAtomizedName(66), runtime.GetAtomizedName(1));
                                while (!found && iterLevel5.MoveNext()) {
                                    // This is the only step that differs from
                                    // referring_doctor_asl_regione. It reads name 68 where that
                                    // method reads name 67, under the same parent chain.
                                    iterLevel6.Create(iterLevel5.Current, runtime.GetAtomizedName(68), runtime.GetAtomizedName(1));
                                    if (iterLevel6.MoveNext()) {
                                        value = iterLevel6.Current.Value;
                                        found = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The value is normalized just as in the other lookups. A leaf holding only whitespace
            // ends up with an empty Value.
            runtime.SetGlobalValue(43, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(value), @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (XPathNavigator)runtime.GetGlobalValue(43);
    }
    // Get top-level variable or parameter called 'referring_doctor_contratto'.
    private static XPathNavigator referring_doctor_contratto(XmlQueryRuntime runtime) {
        ElementContentIterator iterRoot = default;
        XPathNavigator rootNavigator = null;
        ElementContentIterator iterLevel1 = default, iterLevel2 = default, iterLevel3 = default, iterLevel4 = default;
        // Slot 44 is also read, through its Value, by referring_doctor_tipologia_medico. That
        // method triggers this computation on demand if it has not run yet.
        if (!runtime.IsGlobalComputed(44)) {
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, runtime.ExternalContext.DefaultDataSource);
            rootNavigator.MoveToRoot();
            iterRoot.Create(rootNavigator, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            string value = "";
            bool found = false;
            while (!found && iterRoot.MoveNext()) {
                iterLevel1.Create(iterRoot.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                while (!found && iterLevel1.MoveNext()) {
                    iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                    while (!found && iterLevel2.MoveNext()) {
                        iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                        while (!found && iterLevel3.MoveNext()) {
                            // This walk is two levels shorter than the ASL lookups. Name 69 is
                            // read directly under the chain 0, 2, 48, 49.
                            iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(69), runtime.GetAtomizedName(1));
                            if (iterLevel4.MoveNext()) {
                                value = iterLevel4.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            // Because the text is normalized here, the string comparisons in
            // referring_doctor_tipologia_medico accept codes padded with surrounding whitespace.
            runtime.SetGlobalValue(44, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(value), @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (XPathNavigator)runtime.GetGlobalValue(44);
    }
    // Get top-level variable or parameter called 'referring_doctor_tipologia_medico'.
    private static XPathNavigator referring_doctor_tipologia_medico(XmlQueryRuntime runtime) {
        // Slot 45 depends on slot 44. The first evaluation of this method fills both slots if
        // neither is set yet.
        if (!runtime.IsGlobalComputed(45)) {
            // referring_doctor_contratto is called up to seven times, but after the first call
            // each call returns the cached slot 44. The comparisons are case-sensitive and
            // ordinal. The mapping is MSA to A, MSP to C, MMG to F, MCA to G, PLS to P, MTI to X,
            // MSZ to Z, and any other value, including an empty one, to F. For example, "pls" in
            // lower case matches nothing and yields F.
            runtime.SetGlobalValue(45, runtime.TextRtfConstruction(!string.Equals(MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.referring_doctor_contratto(runtime).Value, "MSA") ? (!string.Equals(MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.referring_doctor_contratto(runtime).Value, "MSP") ? (!string.Equals(MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.referring_doctor_contratto(runtime).Value, "MMG") ? (!string.Equals(MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.referring_doctor_contratto(runtime).Value, "MCA") ? (!string.Equals(MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.referring_doctor_contratto(runtime).Value, "PLS") ? (!string.Equals(MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.referring_doctor_contratto(runtime).Value, "MTI") ? (!string.Equals(MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.referring_doctor_contratto(runtime).Value, "MSZ") ? "F" : "Z") : "X") : "P") : "G") : "F") : "C") : "A", @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        // The cached fragment holds a single letter, as computed above.
        return (XPathNavigator)runtime.GetGlobalValue(45);
    }
    // Get top-level variable or parameter called 'signer_doctor_codice_fiscale'.
    private static XPathNavigator signer_doctor_codice_fiscale(XmlQueryRuntime runtime) {
        ElementContentIterator iterRoot = default;
        XPathNavigator rootNavigator = null;
        ElementContentIterator iterLevel1 = default, iterLevel2 = default, iterLevel3 = default, iterLevel4 = default, iterLevel5 = default;
        // The three signer fields below share the parent chain 0, 2, 70, 49, 50, and each reads a
        // different leaf. The chain differs from the referring doctor's because it uses 70 where
        // that one uses 48.
        if (!runtime.IsGlobalComputed(46)) {
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, runtime.ExternalContext.DefaultDataSource);
            rootNavigator.MoveToRoot();
            iterRoot.Create(rootNavigator, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            string value = "";
            bool found = false;
            while (!found && iterRoot.MoveNext()) {
                iterLevel1.Create(iterRoot.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                while (!found && iterLevel1.MoveNext()) {
                    iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(70), runtime.GetAtomizedName(1));
                    while (!found && iterLevel2.MoveNext()) {
                        iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                        while (!found && iterLevel3.MoveNext()) {
                            iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                            while (!found && iterLevel4.MoveNext()) {
                                // Leaf name 51 is read here. The same leaf index appears again in
                                // paziente_codice_fiscale, but under a different parent chain.
                                iterLevel5.Create(iterLevel4.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                                if (iterLevel5.MoveNext()) {
                                    value = iterLevel5.Current.Value;
                                    found = true;
                                }
                            }
                        }
                    }
                }
            }
            runtime.SetGlobalValue(46, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(value), @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (XPathNavigator)runtime.GetGlobalValue(46);
    }
    // Get top-level variable or parameter called 'signer_doctor_cognome'.
    private static XPathNavigator signer_doctor_cognome(XmlQueryRuntime runtime) {
        ElementContentIterator iterRoot = default;
        XPathNavigator rootNavigator = null;
        ElementContentIterator iterLevel1 = default, iterLevel2 = default, iterLevel3 = default, iterLevel4 = default, iterLevel5 = default;
        // Slot 47 is filled independently of slot 46. The document is searched again from the root
        // instead of reusing the node found by signer_doctor_codice_fiscale.
        if (!runtime.IsGlobalComputed(47)) {
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, runtime.ExternalContext.DefaultDataSource);
            rootNavigator.MoveToRoot();
            iterRoot.Create(rootNavigator, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            string value = "";
            bool found = false;
            while (!found && iterRoot.MoveNext()) {
                iterLevel1.Create(iterRoot.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                while (!found && iterLevel1.MoveNext()) {
                    iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(70), runtime.GetAtomizedName(1));
                    while (!found && iterLevel2.MoveNext()) {
                        iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                        while (!found && iterLevel3.MoveNext()) {
                            iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                            while (!found && iterLevel4.MoveNext()) {
                                // Leaf name 52 is read here. The same index is used by
                                // paziente_cognome, under the patient chain.
                                iterLevel5.Create(iterLevel4.Current, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
                                if (iterLevel5.MoveNext()) {
                                    value = iterLevel5.Current.Value;
                                    found = true;
                                }
                            }
                        }
                    }
                }
            }
            runtime.SetGlobalValue(47, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(value), @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (XPathNavigator)runtime.GetGlobalValue(47);
    }
    // Get top-level variable or parameter called 'signer_doctor_nome'.
    private static XPathNavigator signer_doctor_nome(XmlQueryRuntime runtime) {
        ElementContentIterator iterRoot = default;
        XPathNavigator rootNavigator = null;
        ElementContentIterator iterLevel1 = default, iterLevel2 = default, iterLevel3 = default, iterLevel4 = default, iterLevel5 = default;
        // The slot index 48 is unrelated to the atomized name index 48 used by the referring
        // doctor lookups. Slot numbers and name indices are separate tables.
        if (!runtime.IsGlobalComputed(48)) {
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, runtime.ExternalContext.DefaultDataSource);
            rootNavigator.MoveToRoot();
            iterRoot.Create(rootNavigator, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            string value = "";
            bool found = false;
            while (!found && iterRoot.MoveNext()) {
                iterLevel1.Create(iterRoot.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                while (!found && iterLevel1.MoveNext()) {
                    iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(70), runtime.GetAtomizedName(1));
                    while (!found && iterLevel2.MoveNext()) {
                        iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                        while (!found && iterLevel3.MoveNext()) {
                            iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                            while (!found && iterLevel4.MoveNext()) {
                                // Leaf name 53 is read here. The same index is used by
                                // paziente_nome.
                                iterLevel5.Create(iterLevel4.Current, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
                                if (iterLevel5.MoveNext()) {
                                    value = iterLevel5.Current.Value;
                                    found = true;
                                }
                            }
                        }
                    }
                }
            }
            runtime.SetGlobalValue(48, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(value), @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (XPathNavigator)runtime.GetGlobalValue(48);
    }
    // Get top-level variable or parameter called 'signer_doctor_contratto'.
    private static XPathNavigator signer_doctor_contratto(XmlQueryRuntime runtime) {
        ElementContentIterator iterRoot = default;
        XPathNavigator rootNavigator = null;
        ElementContentIterator iterLevel1 = default, iterLevel2 = default, iterLevel3 = default, iterLevel4 = default;
        // This mirrors referring_doctor_contratto, reading name 69 directly under 0, 2, 70, 49.
        // Its result is what signer_doctor_tipologia_medico compares.
        if (!runtime.IsGlobalComputed(49)) {
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, runtime.ExternalContext.DefaultDataSource);
            rootNavigator.MoveToRoot();
            iterRoot.Create(rootNavigator, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            string value = "";
            bool found = false;
            while (!found && iterRoot.MoveNext()) {
                iterLevel1.Create(iterRoot.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
                while (!found && iterLevel1.MoveNext()) {
                    iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(70), runtime.GetAtomizedName(1));
                    while (!found && iterLevel2.MoveNext()) {
                        iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                        while (!found && iterLevel3.MoveNext()) {
                            iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(69), runtime.GetAtomizedName(1));
                            // Only the first name-69 child of the first matching parent is taken,
                            // so any later duplicates are ignored.
                            if (iterLevel4.MoveNext()) {
                                value = iterLevel4.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            runtime.SetGlobalValue(49, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(value), @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (XPathNavigator)runtime.GetGlobalValue(49);
    }
    // Get top-level variable or parameter called 'signer_doctor_tipologia_medico'.
    private static XPathNavigator signer_doctor_tipologia_medico(XmlQueryRuntime runtime) {
        // Slot 50 depends on slot 49. The first call computes signer_doctor_contratto if it is not
        // cached yet.
        if (!runtime.IsGlobalComputed(50)) {
            // The code table and its fallback to F are the same as in
            // referring_doctor_tipologia_medico, but they are written out separately. A change to
            // one table does not affect the other.
            runtime.SetGlobalValue(50, runtime.TextRtfConstruction(!string.Equals(MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.signer_doctor_contratto(runtime).Value, "MSA") ? (!string.Equals(MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.signer_doctor_contratto(runtime).Value, "MSP") ? (!string.Equals(MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.signer_doctor_contratto(runtime).Value, "MMG") ? (!string.Equals(MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.signer_doctor_contratto(runtime).Value, "MCA") ? (!string.Equals(MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.signer_doctor_contratto(runtime).Value, "PLS") ? (!string.Equals(MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.signer_doctor_contratto(runtime).Value, "MTI") ? (!string.Equals(MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.signer_doctor_contratto(runtime).Value, "MSZ") ? "F" : "Z") : "X") : "P") : "G") : "F") : "C") : "A", @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (XPathNavigator)runtime.GetGlobalValue(50);
    }
    // Get top-level variable or parameter called 'paziente_codice_fiscale'.
    private static XPathNavigator paziente_codice_fiscale(XmlQueryRuntime runtime) {
        ElementContentIterator iterRoot = default;
        XPathNavigator rootNavigator = null;
        ElementContentIterator iterLevel1 = default, iterLevel2 = default, iterLevel3 = default, iterLevel4 = default;
        // The patient lookups do not pass through name 2. They follow 0, 71, 72, 50 and then read
        // one leaf.
        if (!runtime.IsGlobalComputed(51)) {
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, runtime.ExternalContext.DefaultDataSource);
            rootNavigator.MoveToRoot();
            iterRoot.Create(rootNavigator, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            string value = "";
            bool found = false;
            while (!found && iterRoot.MoveNext()) {
                iterLevel1.Create(iterRoot.Current, runtime.GetAtomizedName(71), runtime.GetAtomizedName(1));
                while (!found && iterLevel1.MoveNext()) {
                    iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(72), runtime.GetAtomizedName(1));
                    while (!found && iterLevel2.MoveNext()) {
                        iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                        while (!found && iterLevel3.MoveNext()) {
                            // Leaf name 51 is read here. With four levels, a match needs only one
                            // chain 71, 72, 50 that has this leaf as its first such child.
                            iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                            if (iterLevel4.MoveNext()) {
                                value = iterLevel4.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            runtime.SetGlobalValue(51, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(value), @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (XPathNavigator)runtime.GetGlobalValue(51);
    }
    // Get top-level variable or parameter called 'identificativo_codice_fonte'.
    private static IList<XPathNavigator> identificativo_codice_fonte(XmlQueryRuntime runtime) {
        // Nothing is read from the document here. Slot 52 simply holds whatever progetto returns,
        // so both values are the same node list.
        if (!runtime.IsGlobalComputed(52)) {
            runtime.SetGlobalValue(52, MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.progetto(runtime));
        }
        // The cast assumes that progetto returns an IList of XPathNavigator. If it returned
        // another type, this would throw InvalidCastException at runtime.
        return (IList<XPathNavigator>)runtime.GetGlobalValue(52);
    }
    // Get top-level variable or parameter called 'paziente_cognome'.
    private static XPathNavigator paziente_cognome(XmlQueryRuntime runtime) {
        ElementContentIterator iterRoot = default;
        XPathNavigator rootNavigator = null;
        ElementContentIterator iterLevel1 = default, iterLevel2 = default, iterLevel3 = default, iterLevel4 = default;
        // Slot 53 is computed on first use, independently of slots 51, 54 and 55, even though they
        // share the walk down to name 50.
        if (!runtime.IsGlobalComputed(53)) {
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, runtime.ExternalContext.DefaultDataSource);
            rootNavigator.MoveToRoot();
            iterRoot.Create(rootNavigator, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            string value = "";
            bool found = false;
            while (!found && iterRoot.MoveNext()) {
                iterLevel1.Create(iterRoot.Current, runtime.GetAtomizedName(71), runtime.GetAtomizedName(1));
                while (!found && iterLevel1.MoveNext()) {
                    iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(72), runtime.GetAtomizedName(1));
                    while (!found && iterLevel2.MoveNext()) {
                        iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                        while (!found && iterLevel3.MoveNext()) {
                            // Leaf name 52 under the patient chain is read here. When it is absent
                            // the result is an empty fragment, not an error.
                            iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
                            if (iterLevel4.MoveNext()) {
                                value = iterLevel4.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            runtime.SetGlobalValue(53, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(value), @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (XPathNavigator)runtime.GetGlobalValue(53);
    }
    // Get top-level variable or parameter called 'paziente_nome'.
    private static XPathNavigator paziente_nome(XmlQueryRuntime runtime) {
        ElementContentIterator iterRoot = default;
        XPathNavigator rootNavigator = null;
        ElementContentIterator iterLevel1 = default, iterLevel2 = default, iterLevel3 = default, iterLevel4 = default;
        // Slot 54 follows the same first-match rule. If several name-71 children exist, the
        // earliest one holding the full chain supplies the name.
        if (!runtime.IsGlobalComputed(54)) {
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, runtime.ExternalContext.DefaultDataSource);
            rootNavigator.MoveToRoot();
            iterRoot.Create(rootNavigator, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            string value = "";
            bool found = false;
            while (!found && iterRoot.MoveNext()) {
                iterLevel1.Create(iterRoot.Current, runtime.GetAtomizedName(71), runtime.GetAtomizedName(1));
                while (!found && iterLevel1.MoveNext()) {
                    iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(72), runtime.GetAtomizedName(1));
                    while (!found && iterLevel2.MoveNext()) {
                        iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                        while (!found && iterLevel3.MoveNext()) {
                            // Leaf name 53 is read here.
                            iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
                            if (iterLevel4.MoveNext()) {
                                value = iterLevel4.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            runtime.SetGlobalValue(54, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(value), @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (XPathNavigator)runtime.GetGlobalValue(54);
    }
    // Get top-level variable or parameter called 'paziente_titolo'.
    private static XPathNavigator paziente_titolo(XmlQueryRuntime runtime) {
        ElementContentIterator iterRoot = default;
        XPathNavigator rootNavigator = null;
        ElementContentIterator iterLevel1 = default, iterLevel2 = default, iterLevel3 = default, iterLevel4 = default;
        // Slot 55 is the last slot filled in this part. The next variable must use a different
        // slot, or it would read this cached fragment.
        if (!runtime.IsGlobalComputed(55)) {
            rootNavigator = XmlQueryRuntime.SyncToNavigator(rootNavigator, runtime.ExternalContext.DefaultDataSource);
            rootNavigator.MoveToRoot();
            iterRoot.Create(rootNavigator, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            string value = "";
            bool found = false;
            while (!found && iterRoot.MoveNext()) {
                iterLevel1.Create(iterRoot.Current, runtime.GetAtomizedName(71), runtime.GetAtomizedName(1));
                while (!found && iterLevel1.MoveNext()) {
                    iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(72), runtime.GetAtomizedName(1));
                    while (!found && iterLevel2.MoveNext()) {
                        iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                        while (!found && iterLevel3.MoveNext()) {
                            // Leaf name 73 appears only in this lookup. Every other leaf index
                            // here is shared with at least one other field.
                            iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(73), runtime.GetAtomizedName(1));
                            if (iterLevel4.MoveNext()) {
                                value = iterLevel4.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
            // As with the other text lookups, normalization turns internal line breaks or tabs in
            // the element into single spaces.
            runtime.SetGlobalValue(55, runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(value), @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return (XPathNavigator)runtime.GetGlobalValue(55);
    }
}
