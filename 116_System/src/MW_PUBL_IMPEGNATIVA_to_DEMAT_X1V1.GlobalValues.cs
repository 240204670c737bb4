/*
 * Lazily computes and caches global values of an XSLT transformation in numbered slots 23 to 39 of
 * the XmlQueryRuntime passed in. Each accessor checks IsGlobalComputed for its slot, builds the
 * value only on the first call, stores it with SetGlobalValue, then returns the cached object cast
 * to its type, so later calls on the same runtime get the same value. Text values are result tree
 * fragments holding either a literal or a concatenation of other global accessors, which are
 * themselves computed on demand. Formatter values register an XSLT decimal format with the runtime
 * and cache the double it returns.
 */
#pragma warning disable 1591

    
    
    public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1 {
        
        /// <summary>
        /// Slot 23 holds a literal text fragment; the second argument to TextRtfConstruction is the
        /// base URI attached to the fragment, not part of its text.
        /// </summary>
        private static System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(23) == false)) {
                runtime.SetGlobalValue(23, runtime.TextRtfConstruction(@"TODO-36: codeSystem_catalogo_locale_prestazioni_richiesta_trasporto", @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl"));
            }
            return ((System.Xml.XPath.XPathNavigator)(runtime.GetGlobalValue(23)));
        }
        
        /// <summary>
        /// Calling catalogo_accertamenti_nome and catalogo_accertamenti_versione here computes
        /// those globals first if needed; their string values are joined with " - ", so a name
        /// "Catalogo" and a version "2" give "Catalogo - 2".
        /// </summary>
        private static System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(24) == false)) {
                runtime.SetGlobalValue(24, runtime.TextRtfConstruction(string.Concat(catalogo_accertamenti_nome(runtime).Value, " - ", catalogo_accertamenti_versione(runtime).Value), @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl"));
            }
            return ((System.Xml.XPath.XPathNavigator)(runtime.GetGlobalValue(24)));
        }
        
        /// <summary>
        /// Slot 25 is a literal text fragment, built and cached the same way as slot 23.
        /// </summary>
        private static System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(25) == false)) {
                runtime.SetGlobalValue(25, runtime.TextRtfConstruction(@"TODO-38: codeSystem_catalogo_locale_prestazioni_presidi_e_ausili", @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl"));
            }
            return ((System.Xml.XPath.XPathNavigator)(runtime.GetGlobalValue(25)));
        }
        
        /// <summary>
        /// Builds the same name and version string as slot 24 but caches it in its own slot 26, so
        /// each copy is computed on its own first use.
        /// </summary>
        private static System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(26) == false)) {
                runtime.SetGlobalValue(26, runtime.TextRtfConstruction(string.Concat(catalogo_accertamenti_nome(runtime).Value, " - ", catalogo_accertamenti_versione(runtime).Value), @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl"));
            }
            return ((System.Xml.XPath.XPathNavigator)(runtime.GetGlobalValue(26)));
        }
        
        /// <summary>
        /// Slot 27 caches a fixed OID string; callers read it back through the navigator's Value.
        /// </summary>
        private static System.Xml.XPath.XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(27) == false)) {
                runtime.SetGlobalValue(27, runtime.TextRtfConstruction(@"2.16.840.1.113883.2.9.4.1.1", @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl"));
            }
            return ((System.Xml.XPath.XPathNavigator)(runtime.GetGlobalValue(27)));
        }
        
        /// <summary>
        /// Arguments are evaluated left to right, so the regional code is computed before the ASL
        /// code; they are joined with no separator, so "080" and "201" give "080201".
        /// </summary>
        private static System.Xml.XPath.XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(28) == false)) {
                runtime.SetGlobalValue(28, runtime.TextRtfConstruction(string.Concat(codice_regione_di_convenzione(runtime).Value, codice_asl_di_convenzione(runtime).Value), @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl"));
            }
            return ((System.Xml.XPath.XPathNavigator)(runtime.GetGlobalValue(28)));
        }
        
        /// <summary>
        /// Slot 29 caches another fixed OID string as a text fragment.
        /// </summary>
        private static System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_note_AIFA(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(29) == false)) {
                runtime.SetGlobalValue(29, runtime.TextRtfConstruction(@"2.16.840.1.113883.2.9.6.1.24", @"file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1.xsl"));
            }
            return ((System.Xml.XPath.XPathNavigator)(runtime.GetGlobalValue(29)));
        }
        
        /// <summary>
        /// Pattern "0000" keeps at least four integer digits, so 7 formats as "0007" and 2024 stays
        /// "2024"; the next arguments are the infinity text, the NaN text and the symbol characters
        /// in XSLT order (decimal point, grouping, percent, per-mille, zero digit, digit, pattern
        /// separator, minus). The double returned by the runtime is what gets cached and returned.
        /// </summary>
        private static double fourDigitFormatter1(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(30) == false)) {
                runtime.SetGlobalValue(30, runtime.XsltFunctions.RegisterDecimalFormatter("0000", "Infinity", "NaN", ".,%‰0#;-"));
            }
            return ((double)(runtime.GetGlobalValue(30)));
        }
        
        /// <summary>
        /// Registers a separate four-digit formatter in slot 31; its cached double belongs to this
        /// slot even though the pattern matches slot 30.
        /// </summary>
        private static double fourDigitFormatter2(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(31) == false)) {
                runtime.SetGlobalValue(31, runtime.XsltFunctions.RegisterDecimalFormatter("0000", "Infinity", "NaN", ".,%‰0#;-"));
            }
            return ((double)(runtime.GetGlobalValue(31)));
        }
        
        /// <summary>
        /// Pattern "00" keeps at least two integer digits: 5 becomes "05", 12 stays "12", and 123
        /// keeps all three digits.
        /// </summary>
        private static double twoDigitFormatter1(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(32) == false)) {
                runtime.SetGlobalValue(32, runtime.XsltFunctions.RegisterDecimalFormatter("00", "Infinity", "NaN", ".,%‰0#;-"));
            }
            return ((double)(runtime.GetGlobalValue(32)));
        }
        
        /// <summary>
        /// Same two-digit format as slot 32, registered and cached separately in slot 33.
        /// </summary>
        private static double twoDigitFormatter2(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(33) == false)) {
                runtime.SetGlobalValue(33, runtime.XsltFunctions.RegisterDecimalFormatter("00", "Infinity", "NaN", ".,%‰0#;-"));
            }
            return ((double)(runtime.GetGlobalValue(33)));
        }
        
        /// <summary>
        /// Two-digit format registered in slot 34; each call after the first returns the cached
        /// double without registering again.
        /// </summary>
        private static double twoDigitFormatter3(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(34) == false)) {
                runtime.SetGlobalValue(34, runtime.XsltFunctions.RegisterDecimalFormatter("00", "Infinity", "NaN", ".,%‰0#;-"));
            }
            return ((double)(runtime.GetGlobalValue(34)));
        }
        
        /// <summary>
        /// Two-digit format cached in slot 35, built like the other two-digit accessors.
        /// </summary>
        private static double twoDigitFormatter4(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(35) == false)) {
                runtime.SetGlobalValue(35, runtime.XsltFunctions.RegisterDecimalFormatter("00", "Infinity", "NaN", ".,%‰0#;-"));
            }
            return ((double)(runtime.GetGlobalValue(35)));
        }
        
        /// <summary>
        /// Two-digit format cached in slot 36.
        /// </summary>
        private static double twoDigitFormatter5(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(36) == false)) {
                runtime.SetGlobalValue(36, runtime.XsltFunctions.RegisterDecimalFormatter("00", "Infinity", "NaN", ".,%‰0#;-"));
            }
            return ((double)(runtime.GetGlobalValue(36)));
        }
        
        /// <summary>
        /// Third four-digit formatter, registered in slot 37 with the same arguments as slots 30
        /// and 31.
        /// </summary>
        private static double fourDigitFormatter3(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(37) == false)) {
                runtime.SetGlobalValue(37, runtime.XsltFunctions.RegisterDecimalFormatter("0000", "Infinity", "NaN", ".,%‰0#;-"));
            }
            return ((double)(runtime.GetGlobalValue(37)));
        }
        
        /// <summary>
        /// Two-digit format cached in slot 38.
        /// </summary>
        private static double twoDigitFormatter6(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(38) == false)) {
                runtime.SetGlobalValue(38, runtime.XsltFunctions.RegisterDecimalFormatter("00", "Infinity", "NaN", ".,%‰0#;-"));
            }
            return ((double)(runtime.GetGlobalValue(38)));
        }
        
        /// <summary>
        /// Slot 39 ends this range; reading it through this accessor ensures the formatter is
        /// registered before GetGlobalValue returns it.
        /// </summary>
        private static double twoDigitFormatter7(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
            if ((runtime.IsGlobalComputed(39) == false)) {
                runtime.SetGlobalValue(39, runtime.XsltFunctions.RegisterDecimalFormatter("00", "Infinity", "NaN", ".,%‰0#;-"));
            }
            return ((double)(runtime.GetGlobalValue(39)));
        }
    }
