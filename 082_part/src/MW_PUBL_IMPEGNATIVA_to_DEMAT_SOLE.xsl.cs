/*
 * Computes a set of cached global values for an XSLT transform on the System.Xml.Xsl runtime,
 * reading each one from the default input document or building it from other values. Every
 * accessor checks IsGlobalComputed for its own slot (6 through 19), computes the value on the
 * first call, stores it with SetGlobalValue and returns GetGlobalValue cast to the slot's type, so
 * later calls in the same run reuse it. Most accessors walk a fixed chain of element names from
 * the document root and keep the first match, with whitespace normalized. Others build result tree
 * fragments. Some values depend on others: prescription_id reads prescription_timestamp, which
 * reads both compilazione values; bianca reads prescription_concesso_ssn; prescription_privacy
 * enumerates SelectPrivacyNodes twice.
 */
#pragma warning disable 1591

using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;
using System.Collections.Generic;


public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE
{
    /// <summary>
    /// Walks root → children named by atomized name 0 → their children named 2 → the first child
    /// named 14, every step in the namespace held at atomized name 1. The value is that element's
    /// string value, whitespace-normalized, and is cached in slot 6. If no element matches at any
    /// level, the cached value is the empty string.
    /// </summary>
    private static string prescription_compilazione_data(System.Xml.Xsl.Runtime.XmlQueryRuntime xmlQueryRuntime) {
        System.Xml.Xsl.Runtime.ElementContentIterator iter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator value = null;
        ElementContentIterator iter_0 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        if ((xmlQueryRuntime.IsGlobalComputed(6) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime cachedGlobals = xmlQueryRuntime;
            int index = 6;
            // The walk starts from the document node of the default data source, so it looks only
            // at absolute paths and never at a current context node.
            value = SyncToNavigator(value, xmlQueryRuntime.ExternalContext.DefaultDataSource);
            value.MoveToRoot();
            iter.Create(value, xmlQueryRuntime.GetAtomizedName(0), xmlQueryRuntime.GetAtomizedName(1));
            string result = "";
            bool found = false;
            // The found flag ends both loops at the first hit, so document order picks the winner.
            // If two outer elements each hold a match, only the first one's value is used and the
            // rest of the tree is not visited.
            while (!found && iter.MoveNext()) {
                iter_0.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(2), xmlQueryRuntime.GetAtomizedName(1));
                while (!found && iter_0.MoveNext()) {
                    iter_1.Create(iter_0.Current, xmlQueryRuntime.GetAtomizedName(14), xmlQueryRuntime.GetAtomizedName(1));
                    // Only the first name-14 child of each name-2 element is tested; if one has
                    // none, the walk moves on to the next name-2 element.
                    if (iter_1.MoveNext()) {
                        result = iter_1.Current.Value;
                        found = true;
                    }
                }
            }
            // NormalizeSpace trims the ends and collapses inner runs of whitespace, so "  12  30 "
            // is cached as "12 30"; an empty result stays empty.
            cachedGlobals.SetGlobalValue(index, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(result));
        }
        // The cast holds because slot 6 is only ever written with a string.
        return ((string)(xmlQueryRuntime.GetGlobalValue(6)));
    }
    
    /// <summary>
    /// Same walk and first-match rule as prescription_compilazione_data, but the leaf is atomized
    /// name 15 and the cache is slot 7.
    /// </summary>
    private static string prescription_compilazione_ora(System.Xml.Xsl.Runtime.XmlQueryRuntime xmlQueryRuntime) {
        System.Xml.Xsl.Runtime.ElementContentIterator iter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator value = null;
        ElementContentIterator iter_0 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        if ((xmlQueryRuntime.IsGlobalComputed(7) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime cachedGlobals = xmlQueryRuntime;
            int index = 7;
            value = SyncToNavigator(value, xmlQueryRuntime.ExternalContext.DefaultDataSource);
            value.MoveToRoot();
            iter.Create(value, xmlQueryRuntime.GetAtomizedName(0), xmlQueryRuntime.GetAtomizedName(1));
            string result = "";
            bool found = false;
            while (!found && iter.MoveNext()) {
                iter_0.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(2), xmlQueryRuntime.GetAtomizedName(1));
                while (!found && iter_0.MoveNext()) {
                    // A name-2 element without a name-15 child is skipped, and the search goes on
                    // to the next one.
                    iter_1.Create(iter_0.Current, xmlQueryRuntime.GetAtomizedName(15), xmlQueryRuntime.GetAtomizedName(1));
                    if (iter_1.MoveNext()) {
                        result = iter_1.Current.Value;
                        found = true;
                    }
                }
            }
            // The value is normalized before it is cached, so callers never see leading or
            // trailing whitespace.
            cachedGlobals.SetGlobalValue(index, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(result));
        }
        return ((string)(xmlQueryRuntime.GetGlobalValue(7)));
    }
    
    /// <summary>
    /// Builds a result tree fragment by calling ah with the cached compilazione data and ora
    /// strings, and caches the resulting navigator in slot 8. Both arguments are evaluated before
    /// ah runs, so slots 6 and 7 are filled as a side effect of the first call here.
    /// </summary>
    private static System.Xml.XPath.XPathNavigator prescription_timestamp(System.Xml.Xsl.Runtime.XmlQueryRuntime xmlQueryRuntime) {
        if ((xmlQueryRuntime.IsGlobalComputed(8) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime cachedGlobals = xmlQueryRuntime;
            int index = 8;
            System.Xml.Xsl.Runtime.XmlQueryOutput output;
            // StartRtfConstruction hands out an output writer and takes a base URI for the
            // fragment; it must be paired with the EndRtfConstruction call below, which closes the
            // writer and returns the finished fragment.
            xmlQueryRuntime.StartRtfConstruction("file:///c:/Users/dev.user/source/repos/GarneNo/Eu.Teltaza.GarneNo.Utility/So" +
                    "urces/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
            ah(xmlQueryRuntime, prescription_compilazione_data(xmlQueryRuntime), prescription_compilazione_ora(xmlQueryRuntime));
            // Whatever ah wrote between the two construction calls becomes the fragment, and its
            // navigator is the cached value.
            cachedGlobals.SetGlobalValue(index, xmlQueryRuntime.EndRtfConstruction(out output));
        }
        return ((System.Xml.XPath.XPathNavigator)(xmlQueryRuntime.GetGlobalValue(8)));
    }
    
    /// <summary>
    /// Caches in slot 9 whatever prescription_timestamp returns, so both slots refer to that value,
    /// and the first call here also fills slots 6, 7 and 8.
    /// </summary>
    private static System.Xml.XPath.XPathNavigator prescription_id(System.Xml.Xsl.Runtime.XmlQueryRuntime xmlQueryRuntime) {
        if ((xmlQueryRuntime.IsGlobalComputed(9) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime cachedGlobals = xmlQueryRuntime;
            cachedGlobals.SetGlobalValue(9, prescription_timestamp(xmlQueryRuntime));
        }
        return ((System.Xml.XPath.XPathNavigator)(xmlQueryRuntime.GetGlobalValue(9)));
    }
    
    /// <summary>
    /// Reads the first element at root/0/16/17/18 (namespace name 1) and normalizes it. If the
    /// result starts with "-", that one leading character is dropped; otherwise the value is kept
    /// as is. For example, "-AB12" becomes "AB12" and "AB12" stays "AB12". The string is wrapped as
    /// a text-only result tree fragment and cached in slot 10.
    /// </summary>
    private static System.Xml.XPath.XPathNavigator prescription_iup(System.Xml.Xsl.Runtime.XmlQueryRuntime xmlQueryRuntime) {
        System.Xml.Xsl.Runtime.ElementContentIterator iter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator value = null;
        ElementContentIterator iter_0 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        ElementContentIterator iter_2 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator value_0 = null;
        ElementContentIterator iter_4 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_7 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator value_1 = null;
        ElementContentIterator iter_8 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_9 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_10 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        if ((xmlQueryRuntime.IsGlobalComputed(10) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime cachedGlobals = xmlQueryRuntime;
            int index = 10;
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime = xmlQueryRuntime;
            value = SyncToNavigator(value, xmlQueryRuntime.ExternalContext.DefaultDataSource);
            value.MoveToRoot();
            iter.Create(value, xmlQueryRuntime.GetAtomizedName(0), xmlQueryRuntime.GetAtomizedName(1));
            string result = "";
            bool found = false;
            // Three nested levels plus the leaf; found stops every loop at the first name-18
            // element, so later matches in document order are ignored.
            while (!found && iter.MoveNext()) {
                iter_0.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(16), xmlQueryRuntime.GetAtomizedName(1));
                while (!found && iter_0.MoveNext()) {
                    iter_1.Create(iter_0.Current, xmlQueryRuntime.GetAtomizedName(17), xmlQueryRuntime.GetAtomizedName(1));
                    while (!found && iter_1.MoveNext()) {
                        iter_2.Create(iter_1.Current, xmlQueryRuntime.GetAtomizedName(18), xmlQueryRuntime.GetAtomizedName(1));
                        if (iter_2.MoveNext()) {
                            result = iter_2.Current.Value;
                            found = true;
                        }
                    }
                }
            }
            string string1;
            // XPath substring positions are 1-based, so substring(s, 1, 1) is the first character.
            // An empty value gives "" here, fails the test and takes the else branch, which caches
            // an empty fragment.
            if (string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.Substring(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(result), 1d, 1d), "-")) {
                // Each branch walks the same path again, starting from the root with its own
                // iterators, so it reads the same first match as the test above.
                value_0 = SyncToNavigator(value_0, xmlQueryRuntime.ExternalContext.DefaultDataSource);
                value_0.MoveToRoot();
                iter_3.Create(value_0, xmlQueryRuntime.GetAtomizedName(0), xmlQueryRuntime.GetAtomizedName(1));
                string result_0 = "";
                bool found_0 = false;
                while (!found_0 && iter_3.MoveNext()) {
                    iter_4.Create(iter_3.Current, xmlQueryRuntime.GetAtomizedName(16), xmlQueryRuntime.GetAtomizedName(1));
                    while (!found_0 && iter_4.MoveNext()) {
                        iter_5.Create(iter_4.Current, xmlQueryRuntime.GetAtomizedName(17), xmlQueryRuntime.GetAtomizedName(1));
                        while (!found_0 && iter_5.MoveNext()) {
                            iter_6.Create(iter_5.Current, xmlQueryRuntime.GetAtomizedName(18), xmlQueryRuntime.GetAtomizedName(1));
                            if (iter_6.MoveNext()) {
                                result_0 = iter_6.Current.Value;
                                found_0 = true;
                            }
                        }
                    }
                }
                // Substring from position 2 keeps everything after the leading "-"; for "-" alone
                // this gives "".
                string1 = System.Xml.Xsl.Runtime.XsltFunctions.Substring(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(result_0), 2d);
            }
            else {
                value_1 = SyncToNavigator(value_1, xmlQueryRuntime.ExternalContext.DefaultDataSource);
                value_1.MoveToRoot();
                iter_7.Create(value_1, xmlQueryRuntime.GetAtomizedName(0), xmlQueryRuntime.GetAtomizedName(1));
                string result_1 = "";
                bool found_1 = false;
                while (!found_1 && iter_7.MoveNext()) {
                    iter_8.Create(iter_7.Current, xmlQueryRuntime.GetAtomizedName(16), xmlQueryRuntime.GetAtomizedName(1));
                    while (!found_1 && iter_8.MoveNext()) {
                        iter_9.Create(iter_8.Current, xmlQueryRuntime.GetAtomizedName(17), xmlQueryRuntime.GetAtomizedName(1));
                        while (!found_1 && iter_9.MoveNext()) {
                            iter_10.Create(iter_9.Current, xmlQueryRuntime.GetAtomizedName(18), xmlQueryRuntime.GetAtomizedName(1));
                            if (iter_10.MoveNext()) {
                                result_1 = iter_10.Current.Value;
                                found_1 = true;
                            }
                        }
                    }
                }
                string1 = System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(result_1);
            }
            // TextRtfConstruction turns the plain string into a fragment holding one text node, so
            // slot 10 holds a navigator rather than a string, unlike the string-valued slots.
            cachedGlobals.SetGlobalValue(index, runtime.TextRtfConstruction(string1, "file:///c:/Users/dev.user/source/repos/GarneNo/Eu.Teltaza.MilleCommo" +
                    "ns.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return ((System.Xml.XPath.XPathNavigator)(xmlQueryRuntime.GetGlobalValue(10)));
    }
    
    /// <summary>
    /// First-match walk over root/0/16/17/19, normalized and cached as a string in slot 11; empty
    /// when nothing matches.
    /// </summary>
    private static string prescription_otto_per_regione(System.Xml.Xsl.Runtime.XmlQueryRuntime xmlQueryRuntime) {
        System.Xml.Xsl.Runtime.ElementContentIterator iter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator value = null;
        ElementContentIterator iter_0 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        ElementContentIterator iter_2 = default(ElementContentIterator);
        if ((xmlQueryRuntime.IsGlobalComputed(11) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime cachedGlobals = xmlQueryRuntime;
            int index = 11;
            value = SyncToNavigator(value, xmlQueryRuntime.ExternalContext.DefaultDataSource);
            value.MoveToRoot();
            iter.Create(value, xmlQueryRuntime.GetAtomizedName(0), xmlQueryRuntime.GetAtomizedName(1));
            string result = "";
            bool found = false;
            while (!found && iter.MoveNext()) {
                iter_0.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(16), xmlQueryRuntime.GetAtomizedName(1));
                while (!found && iter_0.MoveNext()) {
                    iter_1.Create(iter_0.Current, xmlQueryRuntime.GetAtomizedName(17), xmlQueryRuntime.GetAtomizedName(1));
                    while (!found && iter_1.MoveNext()) {
                        // Only the leaf name differs from the sibling accessors, which all share
                        // the 0/16/17 prefix.
                        iter_2.Create(iter_1.Current, xmlQueryRuntime.GetAtomizedName(19), xmlQueryRuntime.GetAtomizedName(1));
                        if (iter_2.MoveNext()) {
                            result = iter_2.Current.Value;
                            found = true;
                        }
                    }
                }
            }
            cachedGlobals.SetGlobalValue(index, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(result));
        }
        return ((string)(xmlQueryRuntime.GetGlobalValue(11)));
    }
    
    /// <summary>
    /// First-match walk over root/0/16/17/20, normalized and cached as a string in slot 12. The
    /// value is kept as text, with no numeric conversion, so a missing element yields "" rather
    /// than zero.
    /// </summary>
    private static string prescription_total_quantity(System.Xml.Xsl.Runtime.XmlQueryRuntime xmlQueryRuntime) {
        System.Xml.Xsl.Runtime.ElementContentIterator iter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator value = null;
        ElementContentIterator iter_0 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        ElementContentIterator iter_2 = default(ElementContentIterator);
        if ((xmlQueryRuntime.IsGlobalComputed(12) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime cachedGlobals = xmlQueryRuntime;
            int index = 12;
            value = SyncToNavigator(value, xmlQueryRuntime.ExternalContext.DefaultDataSource);
            value.MoveToRoot();
            iter.Create(value, xmlQueryRuntime.GetAtomizedName(0), xmlQueryRuntime.GetAtomizedName(1));
            string result = "";
            bool found = false;
            while (!found && iter.MoveNext()) {
                iter_0.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(16), xmlQueryRuntime.GetAtomizedName(1));
                while (!found && iter_0.MoveNext()) {
                    iter_1.Create(iter_0.Current, xmlQueryRuntime.GetAtomizedName(17), xmlQueryRuntime.GetAtomizedName(1));
                    while (!found && iter_1.MoveNext()) {
                        iter_2.Create(iter_1.Current, xmlQueryRuntime.GetAtomizedName(20), xmlQueryRuntime.GetAtomizedName(1));
                        if (iter_2.MoveNext()) {
                            result = iter_2.Current.Value;
                            found = true;
                        }
                    }
                }
            }
            cachedGlobals.SetGlobalValue(index, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(result));
        }
        return ((string)(xmlQueryRuntime.GetGlobalValue(12)));
    }
    
    /// <summary>
    /// First-match walk over root/0/16/17/21, normalized and cached as a string in slot 13.
    /// </summary>
    private static string prescription_oscurata(System.Xml.Xsl.Runtime.XmlQueryRuntime xmlQueryRuntime) {
        System.Xml.Xsl.Runtime.ElementContentIterator iter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator value = null;
        ElementContentIterator iter_0 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        ElementContentIterator iter_2 = default(ElementContentIterator);
        if ((xmlQueryRuntime.IsGlobalComputed(13) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime cachedGlobals = xmlQueryRuntime;
            int index = 13;
            value = SyncToNavigator(value, xmlQueryRuntime.ExternalContext.DefaultDataSource);
            value.MoveToRoot();
            iter.Create(value, xmlQueryRuntime.GetAtomizedName(0), xmlQueryRuntime.GetAtomizedName(1));
            string result = "";
            bool found = false;
            while (!found && iter.MoveNext()) {
                iter_0.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(16), xmlQueryRuntime.GetAtomizedName(1));
                while (!found && iter_0.MoveNext()) {
                    iter_1.Create(iter_0.Current, xmlQueryRuntime.GetAtomizedName(17), xmlQueryRuntime.GetAtomizedName(1));
                    while (!found && iter_1.MoveNext()) {
                        iter_2.Create(iter_1.Current, xmlQueryRuntime.GetAtomizedName(21), xmlQueryRuntime.GetAtomizedName(1));
                        if (iter_2.MoveNext()) {
                            result = iter_2.Current.Value;
                            found = true;
                        }
                    }
                }
            }
            cachedGlobals.SetGlobalValue(index, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(result));
        }
        return ((string)(xmlQueryRuntime.GetGlobalValue(13)));
    }
    
    /// <summary>
    /// First-match walk over root/0/16/17/22, normalized and cached as a string in slot 14.
    /// </summary>
    private static string prescription_motivo(System.Xml.Xsl.Runtime.XmlQueryRuntime xmlQueryRuntime) {
        System.Xml.Xsl.Runtime.ElementContentIterator iter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator value = null;
        ElementContentIterator iter_0 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        ElementContentIterator iter_2 = default(ElementContentIterator);
        if ((xmlQueryRuntime.IsGlobalComputed(14) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime cachedGlobals = xmlQueryRuntime;
            int index = 14;
            value = SyncToNavigator(value, xmlQueryRuntime.ExternalContext.DefaultDataSource);
            value.MoveToRoot();
            iter.Create(value, xmlQueryRuntime.GetAtomizedName(0), xmlQueryRuntime.GetAtomizedName(1));
            string result = "";
            bool found = false;
            while (!found && iter.MoveNext()) {
                iter_0.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(16), xmlQueryRuntime.GetAtomizedName(1));
                while (!found && iter_0.MoveNext()) {
                    iter_1.Create(iter_0.Current, xmlQueryRuntime.GetAtomizedName(17), xmlQueryRuntime.GetAtomizedName(1));
                    while (!found && iter_1.MoveNext()) {
                        iter_2.Create(iter_1.Current, xmlQueryRuntime.GetAtomizedName(22), xmlQueryRuntime.GetAtomizedName(1));
                        if (iter_2.MoveNext()) {
                            result = iter_2.Current.Value;
                            found = true;
                        }
                    }
                }
            }
            cachedGlobals.SetGlobalValue(index, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(result));
        }
        return ((string)(xmlQueryRuntime.GetGlobalValue(14)));
    }
    
    /// <summary>
    /// First-match walk over root/0/16/17/23, normalized and cached as a string in slot 15.
    /// </summary>
    private static string prescription_sintesi(System.Xml.Xsl.Runtime.XmlQueryRuntime xmlQueryRuntime) {
        System.Xml.Xsl.Runtime.ElementContentIterator iter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator value = null;
        ElementContentIterator iter_0 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        ElementContentIterator iter_2 = default(ElementContentIterator);
        if ((xmlQueryRuntime.IsGlobalComputed(15) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime cachedGlobals = xmlQueryRuntime;
            int index = 15;
            value = SyncToNavigator(value, xmlQueryRuntime.ExternalContext.DefaultDataSource);
            value.MoveToRoot();
            iter.Create(value, xmlQueryRuntime.GetAtomizedName(0), xmlQueryRuntime.GetAtomizedName(1));
            string result = "";
            bool found = false;
            while (!found && iter.MoveNext()) {
                iter_0.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(16), xmlQueryRuntime.GetAtomizedName(1));
                while (!found && iter_0.MoveNext()) {
                    iter_1.Create(iter_0.Current, xmlQueryRuntime.GetAtomizedName(17), xmlQueryRuntime.GetAtomizedName(1));
                    while (!found && iter_1.MoveNext()) {
                        iter_2.Create(iter_1.Current, xmlQueryRuntime.GetAtomizedName(23), xmlQueryRuntime.GetAtomizedName(1));
                        if (iter_2.MoveNext()) {
                            result = iter_2.Current.Value;
                            found = true;
                        }
                    }
                }
            }
            cachedGlobals.SetGlobalValue(index, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(result));
        }
        return ((string)(xmlQueryRuntime.GetGlobalValue(15)));
    }
    
    /// <summary>
    /// First-match walk over root/0/16/17/24, normalized and cached as a string in slot 16; bianca
    /// compares this value.
    /// </summary>
    private static string prescription_concesso_ssn(System.Xml.Xsl.Runtime.XmlQueryRuntime xmlQueryRuntime) {
        System.Xml.Xsl.Runtime.ElementContentIterator iter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator value = null;
        ElementContentIterator iter_0 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        ElementContentIterator iter_2 = default(ElementContentIterator);
        if ((xmlQueryRuntime.IsGlobalComputed(16) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime cachedGlobals = xmlQueryRuntime;
            int index = 16;
            value = SyncToNavigator(value, xmlQueryRuntime.ExternalContext.DefaultDataSource);
            value.MoveToRoot();
            iter.Create(value, xmlQueryRuntime.GetAtomizedName(0), xmlQueryRuntime.GetAtomizedName(1));
            string result = "";
            bool found = false;
            while (!found && iter.MoveNext()) {
                iter_0.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(16), xmlQueryRuntime.GetAtomizedName(1));
                while (!found && iter_0.MoveNext()) {
                    iter_1.Create(iter_0.Current, xmlQueryRuntime.GetAtomizedName(17), xmlQueryRuntime.GetAtomizedName(1));
                    while (!found && iter_1.MoveNext()) {
                        iter_2.Create(iter_1.Current, xmlQueryRuntime.GetAtomizedName(24), xmlQueryRuntime.GetAtomizedName(1));
                        if (iter_2.MoveNext()) {
                            result = iter_2.Current.Value;
                            found = true;
                        }
                    }
                }
            }
            cachedGlobals.SetGlobalValue(index, System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(result));
        }
        return ((string)(xmlQueryRuntime.GetGlobalValue(16)));
    }
    
    /// <summary>
    /// True only when prescription_concesso_ssn is exactly "false". The comparison is ordinal and
    /// case-sensitive, so "False", "true" and an empty (missing) value all give false. The result
    /// is stored boxed in slot 17.
    /// </summary>
    private static bool bianca(System.Xml.Xsl.Runtime.XmlQueryRuntime xmlQueryRuntime) {
        if ((xmlQueryRuntime.IsGlobalComputed(17) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime cachedGlobals = xmlQueryRuntime;
            cachedGlobals.SetGlobalValue(17, string.Equals(prescription_concesso_ssn(xmlQueryRuntime), "false"));
        }
        return ((bool)(xmlQueryRuntime.GetGlobalValue(17)));
    }
    
    /// <summary>
    /// Lazily yields, in document order, each element at root/0/25/26 that has at least one name-27
    /// child whose string value equals code exactly. The comparison is ordinal and unnormalized, so
    /// surrounding whitespace or a different letter case means no match. Nothing is cached: each
    /// enumeration starts a new walk from the root.
    /// </summary>
    private static IEnumerable<System.Xml.XPath.XPathNavigator> SelectPrivacyNodes(System.Xml.Xsl.Runtime.XmlQueryRuntime xmlQueryRuntime, string code) {
        System.Xml.Xsl.Runtime.ElementContentIterator iter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_0 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator value = SyncToNavigator(null, xmlQueryRuntime.ExternalContext.DefaultDataSource);
        // The walk is absolute, starting at the document node of the default data source.
        value.MoveToRoot();
        iter.Create(value, xmlQueryRuntime.GetAtomizedName(0), xmlQueryRuntime.GetAtomizedName(1));
        while (iter.MoveNext()) {
            iter_0.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(25), xmlQueryRuntime.GetAtomizedName(1));
            while (iter_0.MoveNext()) {
                iter_1.Create(iter_0.Current, xmlQueryRuntime.GetAtomizedName(26), xmlQueryRuntime.GetAtomizedName(1));
                while (iter_1.MoveNext()) {
                    iter_2.Create(iter_1.Current, xmlQueryRuntime.GetAtomizedName(27), xmlQueryRuntime.GetAtomizedName(1));
                    // All name-27 children are scanned until one matches, unlike the accessors
                    // above, which look only at the first leaf child.
                    while (iter_2.MoveNext()) {
                        if (string.Equals(iter_2.Current.Value, code)) {
                            yield return iter_1.Current;
                            // Leaving the inner loop after a yield makes sure a parent with
                            // several matching name-27 children is returned only once.
                            break;
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Combines the elements matched by the two spellings "sole_mmg_1" and "SOLE_mmg_1" (needed
    /// because the match is case-sensitive) into one XPath union. For each node in the union, it
    /// maps the node's first name-28 child to a code and writes the codes one after another into a
    /// text fragment, cached in slot 18. With no matching nodes the fragment is empty, and the
    /// value becomes "A".
    /// </summary>
    private static System.Xml.XPath.XPathNavigator prescription_privacy(System.Xml.Xsl.Runtime.XmlQueryRuntime xmlQueryRuntime) {
        System.Xml.Xsl.Runtime.UnionIterator iter = default(System.Xml.Xsl.Runtime.UnionIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_0 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        if ((xmlQueryRuntime.IsGlobalComputed(18) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime cachedGlobals = xmlQueryRuntime;
            int index = 18;
            System.Xml.Xsl.Runtime.XmlQueryRuntime runtime = xmlQueryRuntime;
            System.Xml.Xsl.Runtime.XmlQueryOutput output;
            xmlQueryRuntime.StartRtfConstruction("file:///c:/Users/dev.user/source/repos/GarneNo/Eu.Teltaza.GarneNo.Utility/So" +
                    "urces/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
            // The union iterator must be initialized before the first MoveNext; it then drives the
            // loop by telling the caller which input it needs next.
            iter.Create(xmlQueryRuntime);
            IEnumerator<System.Xml.XPath.XPathNavigator> left = SelectPrivacyNodes(xmlQueryRuntime, "sole_mmg_1").GetEnumerator();
            IEnumerator<System.Xml.XPath.XPathNavigator> right = null;
            // The left input is primed with its first node, or with null when it has none; null
            // tells the union that this side is exhausted.
            System.Xml.XPath.XPathNavigator node = left.MoveNext() ? left.Current : null;
            bool done = false;
            while (!done) {
                // Each MoveNext takes the node just fetched and answers with what it wants next: a
                // node from either side, the start of the right side, or done. The default case is
                // the one where it has a current node ready to emit.
                switch (iter.MoveNext(node)) {
                    case System.Xml.Xsl.Runtime.SetIteratorResult.NoMoreNodes:
                        done = true;
                        break;
                    case System.Xml.Xsl.Runtime.SetIteratorResult.InitRightIterator:
                        // The right enumerator is created only when the union first asks for it,
                        // so the second search runs only at that point; its first node, or null,
                        // is fed back on the next MoveNext.
                        right = SelectPrivacyNodes(xmlQueryRuntime, "SOLE_mmg_1").GetEnumerator();
                        node = right.MoveNext() ? right.Current : null;
                        break;
                    case System.Xml.Xsl.Runtime.SetIteratorResult.NeedLeftNode:
                        node = left.MoveNext() ? left.Current : null;
                        break;
                    case System.Xml.Xsl.Runtime.SetIteratorResult.NeedRightNode:
                        node = right.MoveNext() ? right.Current : null;
                        break;
                    // iter.Current is the union's current node; as an XPath union, a node found
                    // under both spellings is emitted once.
                    default: {
                        System.Xml.Xsl.Runtime.XmlQueryOutput output_0 = output;
                        iter_0.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(28), xmlQueryRuntime.GetAtomizedName(1));
                        string code;
                        // A missing name-28 child reads as "", which matches none of the digits
                        // and ends in "A". The digit mapping is: "0"→N, "1"→R, "2"→RC, "3"→S,
                        // "4"→0, "5"→1, "6"→2, and anything else→A.
                        if (string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace((iter_0.MoveNext() == false) ? "" : iter_0.Current.Value), "0")) {
                            code = "N";
                        }
                        else {
                            iter_1.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(28), xmlQueryRuntime.GetAtomizedName(1));
                            if (string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace((iter_1.MoveNext() == false) ? "" : iter_1.Current.Value), "1")) {
                                code = "R";
                            }
                            else {
                                iter_2.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(28), xmlQueryRuntime.GetAtomizedName(1));
                                if (string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace((iter_2.MoveNext() == false) ? "" : iter_2.Current.Value), "2")) {
                                    code = "RC";
                                }
                                else {
                                    iter_3.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(28), xmlQueryRuntime.GetAtomizedName(1));
                                    if (string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace((iter_3.MoveNext() == false) ? "" : iter_3.Current.Value), "3")) {
                                        code = "S";
                                    }
                                    else {
                                        iter_4.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(28), xmlQueryRuntime.GetAtomizedName(1));
                                        if (string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace((iter_4.MoveNext() == false) ? "" : iter_4.Current.Value), "4")) {
                                            code = "0";
                                        }
                                        else {
                                            iter_5.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(28), xmlQueryRuntime.GetAtomizedName(1));
                                            if (string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace((iter_5.MoveNext() == false) ? "" : iter_5.Current.Value), "5")) {
                                                code = "1";
                                            }
                                            else {
                                                iter_6.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(28), xmlQueryRuntime.GetAtomizedName(1));
                                                // This is the last test: "6" maps to "2", and any
                                                // other value, including "" or " 7 ", falls back to
                                                // "A".
                                                code = string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace((iter_6.MoveNext() == false) ? "" : iter_6.Current.Value), "6") ? "2" : "A";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Codes are appended with no separator, so two union nodes holding "1" and
                        // "3" produce the text "RS".
                        output_0.WriteStringUnchecked(code);
                        node = null;
                        break;
                    }
                }
            }
            // The fragment's string value is the concatenation of all written codes; it is checked
            // and rewrapped below.
            System.Xml.XPath.XPathNavigator node_0 = xmlQueryRuntime.EndRtfConstruction(out output);
            // An empty concatenation, meaning no union nodes were found, is replaced by "A", so
            // slot 18 never holds empty text.
            cachedGlobals.SetGlobalValue(index, runtime.TextRtfConstruction(((node_0.Value.Length == 0) 
                                ? "A" : node_0.Value), "file:///c:/Users/dev.user/source/repos/GarneNo/Eu.Teltaza.MilleCommo" +
                        "ns.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
        }
        return ((System.Xml.XPath.XPathNavigator)(xmlQueryRuntime.GetGlobalValue(18)));
    }
    
    /// <summary>
    /// Chooses the text written into a fragment from the name-29 elements under root/0/16/17. If
    /// any of them is exactly "A", the text is "ACC"; otherwise, if any is "V", it is "RIA";
    /// otherwise, if any is "F", it is "TER"; otherwise nothing is written and the fragment is
    /// empty. The priority does not depend on document order: elements "F" then "A" give "ACC". The
    /// result is cached in slot 19.
    /// </summary>
    private static System.Xml.XPath.XPathNavigator prescription_type_1(System.Xml.Xsl.Runtime.XmlQueryRuntime xmlQueryRuntime) {
        System.Xml.Xsl.Runtime.ElementContentIterator iter = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator value = null;
        ElementContentIterator iter_0 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        ElementContentIterator iter_2 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator value_0 = null;
        ElementContentIterator iter_4 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        ElementContentIterator iter_6 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_7 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator value_1 = null;
        ElementContentIterator iter_8 = default(ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator iter_9 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        ElementContentIterator iter_10 = default(ElementContentIterator);
        if ((xmlQueryRuntime.IsGlobalComputed(19) == false)) {
            System.Xml.Xsl.Runtime.XmlQueryRuntime cachedGlobals = xmlQueryRuntime;
            int index = 19;
            System.Xml.Xsl.Runtime.XmlQueryOutput output;
            xmlQueryRuntime.StartRtfConstruction("file:///c:/Users/dev.user/source/repos/GarneNo/Eu.Teltaza.GarneNo.Utility/So" +
                    "urces/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
            value = SyncToNavigator(value, xmlQueryRuntime.ExternalContext.DefaultDataSource);
            value.MoveToRoot();
            iter.Create(value, xmlQueryRuntime.GetAtomizedName(0), xmlQueryRuntime.GetAtomizedName(1));
            bool found = false;
            while (!found && iter.MoveNext()) {
                iter_0.Create(iter.Current, xmlQueryRuntime.GetAtomizedName(16), xmlQueryRuntime.GetAtomizedName(1));
                while (!found && iter_0.MoveNext()) {
                    iter_1.Create(iter_0.Current, xmlQueryRuntime.GetAtomizedName(17), xmlQueryRuntime.GetAtomizedName(1));
                    while (!found && iter_1.MoveNext()) {
                        iter_2.Create(iter_1.Current, xmlQueryRuntime.GetAtomizedName(29), xmlQueryRuntime.GetAtomizedName(1));
                        // Unlike the first-match accessors, this scans every name-29 child and
                        // stops only when one equals "A" exactly, with no whitespace
                        // normalization.
                        while (!found && iter_2.MoveNext()) {
                            // Once found turns true, every loop condition fails, so it cannot be
                            // reset to false by a later element.
                            found = string.Equals(iter_2.Current.Value, "A");
                        }
                    }
                }
            }
            if (found) {
                output.WriteStringUnchecked("ACC");
            }
            else {
                // The "V" search runs only when no "A" exists anywhere on the path, which gives
                // "A" the higher priority.
                value_0 = SyncToNavigator(value_0, xmlQueryRuntime.ExternalContext.DefaultDataSource);
                value_0.MoveToRoot();
                iter_3.Create(value_0, xmlQueryRuntime.GetAtomizedName(0), xmlQueryRuntime.GetAtomizedName(1));
                bool found_0 = false;
                while (!found_0 && iter_3.MoveNext()) {
                    iter_4.Create(iter_3.Current, xmlQueryRuntime.GetAtomizedName(16), xmlQueryRuntime.GetAtomizedName(1));
                    while (!found_0 && iter_4.MoveNext()) {
                        iter_5.Create(iter_4.Current, xmlQueryRuntime.GetAtomizedName(17), xmlQueryRuntime.GetAtomizedName(1));
                        while (!found_0 && iter_5.MoveNext()) {
                            iter_6.Create(iter_5.Current, xmlQueryRuntime.GetAtomizedName(29), xmlQueryRuntime.GetAtomizedName(1));
                            while (!found_0 && iter_6.MoveNext()) {
                                found_0 = string.Equals(iter_6.Current.Value, "V");
                            }
                        }
                    }
                }
                if (found_0) {
                    output.WriteStringUnchecked("RIA");
                }
                else {
                    // The "F" search runs only when neither "A" nor "V" was found.
                    value_1 = SyncToNavigator(value_1, xmlQueryRuntime.ExternalContext.DefaultDataSource);
                    value_1.MoveToRoot();
                    iter_7.Create(value_1, xmlQueryRuntime.GetAtomizedName(0), xmlQueryRuntime.GetAtomizedName(1));
                    bool found_1 = false;
                    while (!found_1 && iter_7.MoveNext()) {
                        iter_8.Create(iter_7.Current, xmlQueryRuntime.GetAtomizedName(16), xmlQueryRuntime.GetAtomizedName(1));
                        while (!found_1 && iter_8.MoveNext()) {
                            iter_9.Create(iter_8.Current, xmlQueryRuntime.GetAtomizedName(17), xmlQueryRuntime.GetAtomizedName(1));
                            while (!found_1 && iter_9.MoveNext()) {
                                iter_10.Create(iter_9.Current, xmlQueryRuntime.GetAtomizedName(29), xmlQueryRuntime.GetAtomizedName(1));
                                while (!found_1 && iter_10.MoveNext()) {
                                    found_1 = string.Equals(iter_10.Current.Value, "F");
                                }
                            }
                        }
                    }
                    // When none of the three letters is present, no text is written, so the cached
                    // fragment is empty; unlike prescription_privacy, no default is supplied.
                    if (found_1) {
                        output.WriteStringUnchecked("TER");
                    }
                }
            }
            // Closes the construction opened at the top; every branch reaches this point, so the
            // writer is always ended exactly once.
            cachedGlobals.SetGlobalValue(index, xmlQueryRuntime.EndRtfConstruction(out output));
        }
        return ((System.Xml.XPath.XPathNavigator)(xmlQueryRuntime.GetGlobalValue(19)));
    }
}

#pragma warning restore 1591
