/*
 * String utilities and code-to-label lookups for an XSLT runtime, each writing its result straight
 * to runtime.Output. Most text helpers loop by calling themselves on the unprocessed remainder and
 * stop when a test on it fails. Intermediate strings are passed on either as text result-tree
 * navigators or as one-item sequences. Some helpers capture another helper's output with
 * StartRtfConstruction and EndRtfConstruction, then work on the captured text. ImpegnativaType
 * writes an attribute on the caller's open element and then calls ID_Provenienza_RR, which adds a
 * child element, so the attribute is always written before any content.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1 {
    // Calling template `br-replace`
    private static void ex_br_replace(XmlQueryRuntime runtime, string var_word) {
        // Each CRLF pair becomes an empty br element. A lone LF or CR matches nothing and stays in
        // the text, so "a\r\nb\r\nc" writes "a", br, "b", br, "c".
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.Contains(var_word, "\r\n")) {
            output.WriteString(XsltFunctions.SubstringBefore(var_word, "\r\n"));
            output.WriteStartElementLocalName("br");
            output.WriteEndElement();
            // Recursing on the text after the first CRLF handles the next break, and a piece with
            // no CRLF left ends the chain at the final WriteString.
            ex_br_replace(runtime, XsltFunctions.SubstringAfter(var_word, "\r\n"));
            return;
        }
        output.WriteString(var_word);
    }
    // Calling template `toupper`
    private static void ex_toupper(XmlQueryRuntime runtime, string var_string) {
        XmlQueryOutput output = runtime.Output;
        // Only the 26 unaccented ASCII letters are mapped, so accented or other letters pass
        // through unchanged.
        output.WriteStringUnchecked(XsltFunctions.Translate(var_string, "abcdefghijklmnopqrstuvwxyz", "ABCDEFGHIJKLMNOPQRSTUVWXYZ"));
    }
    // Calling template `tolower`
    private static void ex_tolower(XmlQueryRuntime runtime, IList<XPathItem> var_string) {
        XmlQueryOutput output = runtime.Output;
        // The item list is first reduced to its string value, so tolower accepts a node sequence
        // as well as an atomic value.
        output.WriteStringUnchecked(XsltFunctions.Translate(XsltConvert.ToString(var_string), "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "abcdefghijklmnopqrstuvwxyz"));
    }
    // Calling template `remove_substring_string_global`
    private static void ex_remove_substring_string_global(XmlQueryRuntime runtime, XPathNavigator var_string, IList<XPathItem> var_substring_to_remove) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryNodeSequence substringSequence = default;
        // Only leading occurrences are removed, one per call, so "000123" with "0" becomes
        // "00123", then "0123", then "123", which is written.
        if (XsltFunctions.StartsWith(var_string.Value, XsltConvert.ToString(var_substring_to_remove))) {
            XmlQueryRuntime recursionRuntime = runtime;
            // The remainder and the substring are wrapped as text result-tree navigators because
            // the recursive call takes an XPathNavigator and reads .Value.
            XPathNavigator remainder = runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(var_string.Value, XsltConvert.ToString(var_substring_to_remove)), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl");
            substringSequence = XmlQueryNodeSequence.CreateOrReuse(substringSequence, runtime.TextRtfConstruction(XsltConvert.ToString(var_substring_to_remove), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"));
            ex_remove_substring_string_global(recursionRuntime, remainder, substringSequence);
            return;
        }
        output.WriteString(var_string.Value);
    }
    // Calling template `remove_substring_string_global_with_safe`
    private static void ex_remove_substring_string_global_with_safe(XmlQueryRuntime runtime, XPathNavigator var_string, XPathNavigator var_substring_to_remove, XPathNavigator var_final_length) {
        XmlQueryOutput output = runtime.Output;
        // Removal continues only while the string is still longer than var_final_length, so "0007"
        // with "0" and length 2 stops at "07". A non-numeric length converts to NaN and the
        // comparison is false, so the string is written unchanged.
        if (XsltFunctions.StartsWith(var_string.Value, var_substring_to_remove.Value) && XsltConvert.ToDouble(var_final_length.Value) < XsltConvert.ToDouble(var_string.Value.Length)) {
            // All three arguments are rewrapped as navigators because the recursive call reads
            // each of them through .Value.
            ex_remove_substring_string_global_with_safe(runtime, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(var_string.Value, var_substring_to_remove.Value), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(var_substring_to_remove.Value, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(var_final_length.Value, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"));
            return;
        }
        output.WriteString(var_string.Value);
    }
    // Calling template `remove_substring_string`
    private static void ex_remove_substring_string(XmlQueryRuntime runtime, XPathNavigator var_string, XPathNavigator var_substring_to_remove) {
        XmlQueryOutput output = runtime.Output;
        // XPath substring is 1-based, so starting at length(string) - length(substring) + 1 takes
        // a tail as long as the substring. For "ABC00" and "0": 5 - 1 + 1 = 5, the tail is "0",
        // and the call repeats on substring(1, 4) = "ABC0".
        if (string.Equals(var_substring_to_remove.Value, XsltFunctions.Substring(var_string.Value, XsltConvert.ToDouble(var_string.Value.Length) - XsltConvert.ToDouble(var_substring_to_remove.Value.Length) + 1))) {
            // The kept part is substring(1, length(string) - length(substring)), the text in front
            // of the matching tail. Removal repeats until the tail no longer matches.
            ex_remove_substring_string(runtime, runtime.TextRtfConstruction(XsltFunctions.Substring(var_string.Value, 1d, XsltConvert.ToDouble(var_string.Value.Length) - XsltConvert.ToDouble(var_substring_to_remove.Value.Length)), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(var_substring_to_remove.Value, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"));
            return;
        }
        output.WriteString(var_string.Value);
    }
    // Calling template `remove_substring_string_with_safe`
    private static void ex_remove_substring_string_with_safe(XmlQueryRuntime runtime, XPathNavigator var_string, XPathNavigator var_substring_to_remove, XPathNavigator var_final_length) {
        XmlQueryOutput output = runtime.Output;
        // This combines the trailing match with the length guard. "1000" with "0" and length 2
        // becomes "100", then "10", and stops there because 2 < 2 is false.
        if (string.Equals(var_substring_to_remove.Value, XsltFunctions.Substring(var_string.Value, XsltConvert.ToDouble(var_string.Value.Length) - XsltConvert.ToDouble(var_substring_to_remove.Value.Length) + 1)) && XsltConvert.ToDouble(var_final_length.Value) < XsltConvert.ToDouble(var_string.Value.Length)) {
            ex_remove_substring_string_with_safe(runtime, runtime.TextRtfConstruction(XsltFunctions.Substring(var_string.Value, 1d, XsltConvert.ToDouble(var_string.Value.Length) - XsltConvert.ToDouble(var_substring_to_remove.Value.Length)), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(var_substring_to_remove.Value, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(var_final_length.Value, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"));
            return;
        }
        output.WriteString(var_string.Value);
    }
    // Calling template `pad_string`
    private static void ex_pad_string(XmlQueryRuntime runtime, IList<XPathItem> var_string, double var_final_length, double var_pad_char) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence paddedSequence = default;
        if (XsltConvert.ToString(var_pad_char).Length != 1) {
            output.WriteString(XsltConvert.ToString(var_string));
        }
        else {
            // The pad character is prepended one at a time. "42" with pad 0 and length 5 goes
            // "042", "0042", "00042", which is written once it is no longer shorter than 5.
            if (XsltConvert.ToDouble(XsltConvert.ToString(var_string).Length) < var_final_length) {
                XmlQueryRuntime recursionRuntime = runtime;
                // The padded text is rewrapped as a one-item string sequence because the recursive
                // call takes its string as an item list.
                paddedSequence = XmlQueryItemSequence.CreateOrReuse(paddedSequence, (XPathItem)XmlILStorageConverter.StringToAtomicValue(XsltConvert.ToString(var_pad_char) + XsltConvert.ToString(var_string), 0, runtime));
                ex_pad_string(recursionRuntime, paddedSequence, var_final_length, var_pad_char);
            }
            else {
                output.WriteString(XsltConvert.ToString(var_string));
            }
        }
    }
    // Calling template `pad_string_left`
    private static void ex_pad_string_left(XmlQueryRuntime runtime, string var_string, IList<XPathItem> var_final_length, IList<XPathItem> var_pad_char) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence lengthSequence = default;
        // The pad character must convert to a one-character string, or the input is written as is.
        if (XsltConvert.ToString(var_pad_char).Length != 1) {
            output.WriteString(var_string);
        }
        else {
            XsltLibrary library = runtime.XsltFunctions;
            double lessThanOperator = 2;
            // The current length is boxed as a double item so the runtime's relational operator
            // can compare it with the var_final_length item list under XPath comparison rules.
            lengthSequence = XmlQueryItemSequence.CreateOrReuse(lengthSequence, (XPathItem)XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(var_string.Length), 1, runtime));
            // The relational test uses the operator code held in lessThanOperator. When it holds,
            // the pad character is appended to the end and the call repeats, so "7" with pad "0"
            // and length 3 gives "70" and then "700".
            if (library.RelationalOperator(lessThanOperator, lengthSequence, var_final_length)) {
                ex_pad_string_left(runtime, var_string + XsltConvert.ToString(var_pad_char), var_final_length, var_pad_char);
            }
            else {
                output.WriteString(var_string);
            }
        }
    }

    // Calling template `string_to_hex`
    private static void ex_string_to_hex(XmlQueryRuntime runtime, string var_input_string) {
        // Capitalises each space-separated word: "hello WORLD" becomes "Hello World".
        XmlQueryOutput output = runtime.Output;
        // Output is redirected into a result tree so the upper-cased first character and
        // lower-cased rest can be read back as one string before any splitting.
        runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl", out output);
        ex_toupper(runtime, XsltFunctions.Substring(var_input_string, 1, 1));
        XmlQueryRuntime lowerRuntime = runtime;
        XmlQueryItemSequence restSequence = default;
        // XPath substring from 2 takes everything after the first character, and an empty or
        // one-character input gives "".
        restSequence = XmlQueryItemSequence.CreateOrReuse(restSequence, (XPathItem)XmlILStorageConverter.StringToAtomicValue(XsltFunctions.Substring(var_input_string, 2), 0, runtime));
        ex_tolower(lowerRuntime, restSequence);
        // EndRtfConstruction hands back the captured tree and resets output to the writer that was
        // active before StartRtfConstruction.
        XPathNavigator converted = runtime.EndRtfConstruction(out output);
        // When the text after the first space is non-empty, the first word and a space are written
        // and the rest is processed by recursion. A trailing space leaves nothing after it, so "a
        // " is written as "A ".
        if (XsltFunctions.SubstringAfter(converted.Value, " ").Length != 0) {
            output.WriteStringUnchecked(XsltFunctions.SubstringBefore(converted.Value, " "));
            output.WriteStringUnchecked(" ");
            // outerOutput keeps the current writer because StartRtfConstruction replaces output
            // with the nested tree's writer, whose captured value must then be copied out.
            XmlQueryOutput outerOutput = output;
            runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl", out output);
            ex_string_to_hex(runtime, XsltFunctions.SubstringAfter(converted.Value, " "));
            outerOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
        }
        else {
            output.WriteStringUnchecked(converted.Value);
        }
    }
    // Calling template `StringToHexString`
    private static void ex_StringToHexString(XmlQueryRuntime runtime, string var_string) {
        XmlQueryOutput output = runtime.Output;
        if (var_string.Length != 0) {
            XPathNavigator hexDigits = runtime.TextRtfConstruction("0123456789ABCDEF", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl");
            // The character's code is 32 plus its position in the printable-character run, found
            // as the length of the text before it. For "A" that is 33 + 32 = 65. A character
            // absent from the run gives an empty prefix, so it is coded 32, the same as a space.
            double charCode = XsltConvert.ToDouble(XsltFunctions.SubstringBefore(runtime.TextRtfConstruction(" !\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl").Value, XsltFunctions.Substring(var_string, 1, 1)).Length) + 32;
            // Two hex digits are picked 1-based from hexDigits: floor(65 / 16) + 1 = 5 gives "4"
            // and 65 mod 16 + 1 = 2 gives "1", so "A" becomes "41".
            output.WriteString((XsltFunctions.Substring(hexDigits.Value, Math.Floor(charCode / 16d) + 1, 1) + XsltFunctions.Substring(hexDigits.Value, (charCode % 16) + 1, 1)));
            // Each call emits one character's pair and recurses on the rest, so an empty string
            // writes nothing.
            if (var_string.Length > 1) {
                ex_StringToHexString(runtime, XsltFunctions.Substring(var_string, 2));
            }
        }
    }
    // Calling template `IsDigits`
    private static void ex_IsDigits(XmlQueryRuntime runtime, string var_string) {
        XmlQueryOutput output = runtime.Output;
        // Digits are turned into spaces, so the result is "true" only when the value is non-blank
        // and contains nothing but digits and whitespace. "12a" leaves "a" and gives "false",
        // while " 1 2 " gives "true".
        output.WriteString((!string.Equals(XsltFunctions.NormalizeSpace(var_string), "")) ? ((!string.Equals(XsltFunctions.NormalizeSpace(XsltFunctions.Translate(var_string, "0123456789", "          ")), "")) ? "false" : "true") : "false");
    }
    // Calling template `first_char_to_last`
    private static void ex_first_char_to_last(XmlQueryRuntime runtime, string var_string) {
        XmlQueryOutput output = runtime.Output;
        // Recursion keeps the text after the first space until none follows. Then, inside that
        // last token, it keeps the text after commas, so "Rossi, Mario" writes "Mario". A trailing
        // space yields empty text and stops, so "a b " writes "b ".
        if (XsltFunctions.SubstringAfter(var_string, " ").Length != 0) {
            ex_first_char_to_last(runtime, XsltFunctions.SubstringAfter(var_string, " "));
        }
        else {
            if (XsltFunctions.SubstringAfter(var_string, ",").Length != 0) {
                ex_first_char_to_last(runtime, XsltFunctions.SubstringAfter(var_string, ","));
            }
            else {
                output.WriteString(var_string);
            }
        }
    }
    // Calling template `is_cf_vaild_chars`
    private static void ex_is_cf_vaild_chars(XmlQueryRuntime runtime, XPathNavigator var_cf) {
        XmlQueryOutput output = runtime.Output;
        // Only the first character is tested once the whole value is known to be non-blank. It
        // yields "true" when that character is a digit or whitespace, and "false" when it is
        // anything else.
        output.WriteStringUnchecked((!string.Equals(XsltFunctions.NormalizeSpace(var_cf.Value), "")) ? ((!string.Equals(XsltFunctions.NormalizeSpace(XsltFunctions.Translate(XsltFunctions.Substring(var_cf.Value, 1, 1), "0123456789", "          ")), "")) ? "false" : "true") : "false");
    }
    // Calling template `is_cf_format_chars_valid`
    private static void ex_is_cf_format_chars_valid(XmlQueryRuntime runtime, XPathNavigator var_cf) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryNodeSequence cfSequence = default;
        // Blank or whitespace-only input is rejected at once without building the lower-cased
        // copy.
        if (string.Equals(XsltFunctions.NormalizeSpace(var_cf.Value), "")) {
            output.WriteStringUnchecked("false");
        }
        else {
            // The value is lower-cased into a captured tree so the prefix test ignores case, and
            // EndRtfConstruction restores output for the answer.
            runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl", out output);
            XmlQueryRuntime lowerRuntime = runtime;
            cfSequence = XmlQueryNodeSequence.CreateOrReuse(cfSequence, var_cf);
            ex_tolower(lowerRuntime, cfSequence);
            XPathNavigator var_retval = runtime.EndRtfConstruction(out output);
            // After the "stp" prefix, substring from position 4 must pass IsDigits. "STP123"
            // checks "123" and gives "true", while a bare "STP" checks "" and gives "false".
            if (XsltFunctions.StartsWith(var_retval.Value, "stp")) {
                ex_IsDigits(runtime, XsltFunctions.Substring(var_retval.Value, 4));
            }
            else {
                output.WriteStringUnchecked("false");
            }
        }
    }
    // Calling template `region_codeTranst`
    private static void ex_region_codeTranst(XmlQueryRuntime runtime, XPathNavigator var_codice_regione_a_tre_cifre) {
        XmlQueryOutput output = runtime.Output;
        // Codes are matched as exact strings, so "10" does not match "010". A code outside this
        // list writes nothing.
        if (string.Equals(var_codice_regione_a_tre_cifre.Value, "010")) {
            output.WriteStringUnchecked("Regione Cyvinia");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "020")) {
            output.WriteStringUnchecked("Regione Val D’Garrovo");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "030")) {
            output.WriteStringUnchecked("Regione Norneza");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "041")) {
            output.WriteStringUnchecked("Provincia Autonoma di Evralia");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "042")) {
            output.WriteStringUnchecked("Provincia Autonoma di Trento");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "050")) {
            output.WriteStringUnchecked("Regione Veneto");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "060")) {
            output.WriteStringUnchecked("Regione Friuli Venezia Giulia");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "070")) {
            output.WriteStringUnchecked("Regione Obdalin");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "080")) {
            output.WriteStringUnchecked("Regione Emilia Romagna");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "090")) {
            output.WriteStringUnchecked("Regione Toscana");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "100")) {
            output.WriteStringUnchecked("Regione Umbria");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "110")) {
            output.WriteStringUnchecked("Regione Calsavio");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "120")) {
            output.WriteStringUnchecked("Regione Lazio");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "130")) {
            output.WriteStringUnchecked("Regione Abruzzo");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "140")) {
            output.WriteStringUnchecked("Regione Molise");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "150")) {
            output.WriteStringUnchecked("Regione Galvevia");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "160")) {
            output.WriteStringUnchecked("Regione Telbelia");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "170")) {
            output.WriteStringUnchecked("Regione Basilicata");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "180")) {
            output.WriteStringUnchecked("Regione Calabria");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "190")) {
            output.WriteStringUnchecked("Regione Jalvebex");
        }
        else if (string.Equals(var_codice_regione_a_tre_cifre.Value, "200")) {
            output.WriteStringUnchecked("Regione Lanvedor");
        }
    }
    // Calling template `region_disp_environment`
    private static void ex_region_disp_environment(XmlQueryRuntime runtime, XPathNavigator var_codice_regione) {
        XmlQueryOutput output = runtime.Output;
        // Each nested test pairs a code with the label after its colon, read inside-out. 010 gives
        // TO_ASL3, 110 gives CALSAVIO and 130 gives ABRUZZO. Every other value, empty included,
        // falls through to MILLEBRIDGE.
        output.WriteStringUnchecked((!string.Equals(var_codice_regione.Value, "010")) ? ((!string.Equals(var_codice_regione.Value, "020")) ? ((!string.Equals(var_codice_regione.Value, "041")) ? ((!string.Equals(var_codice_regione.Value, "050")) ? ((!string.Equals(var_codice_regione.Value, "090")) ? ((!string.Equals(var_codice_regione.Value, "100")) ? ((!string.Equals(var_codice_regione.Value, "110")) ? ((!string.Equals(var_codice_regione.Value, "120")) ? ((!string.Equals(var_codice_regione.Value, "130")) ? "MILLEBRIDGE" : "ABRUZZO") : "RIETI") : "CALSAVIO") : "UMBRIA") : "TOSCANA") : "DOGE") : "EVRALIA") : "GARROVO_FSE") : "TO_ASL3");
    }
    // Calling template `ImpegnativaType`
    private static void ex_ImpegnativaType(XmlQueryRuntime runtime, XPathNavigator var_medico_tipo_contratto) {
        XmlQueryOutput output = runtime.Output;
        // The attribute goes on the element the caller has open, so the caller must not have
        // written child content yet. Attributes must precede content.
        output.WriteStartAttributeLocalName("displayName");
        // Tests run in the order MMG, MTI, PLS, MCA, MSP, MSA, MSZ. MMG, MTI and any unlisted
        // value all give "Medico di Medicina Generale", and MSP and MSA share the
        // ambulatory-specialist label.
        output.WriteStringUnchecked((!string.Equals(var_medico_tipo_contratto.Value, "MMG")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "MTI")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "PLS")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "MCA")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "MSP")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "MSA")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "MSZ")) ? "Medico di Medicina Generale" : "Medico del Servizio / Struttura del Distretto /Azienda") : "Medico Specialista Ambulatoriale") : "Medico Specialista Ambulatoriale") : "Medico Continuità Assistenziale") : "Pediatra di Libera Scelta") : "Medico di Medicina Generale") : "Medico di Medicina Generale");
        output.WriteEndAttribute();
        // The translation child is added only after displayName has been written, which keeps the
        // attribute ahead of element content.
        ex_ID_Provenienza_RR(runtime, var_medico_tipo_contratto);
    }
    // Calling template `ID_Provenienza_RR`
    private static void ex_ID_Provenienza_RR(XmlQueryRuntime runtime, XPathNavigator var_medico_tipo_contratto) {
        XmlQueryOutput output = runtime.Output;
        // The element is created in the HL7 v3 namespace with an empty prefix, and it also
        // declares the tool prefix.
        output.WriteStartElement("", "translation", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
        output.WriteStartAttributeUnchecked("code");
        // Read inside-out, MSA maps to "A", MSP to "C", MMG to "F", MCA to "G", PLS to "P", MTI to
        // "X" and MSZ to "Z". Any other value, empty included, also gets "F".
        output.WriteStringUnchecked((!string.Equals(var_medico_tipo_contratto.Value, "MSA")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "MSP")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "MMG")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "MCA")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "PLS")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "MTI")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "MSZ")) ? "F" : "Z") : "X") : "P") : "G") : "F") : "C") : "A");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("displayName");
        // The display name follows the same test order as the code attribute, so each code's label
        // lines up with its letter, and unmatched values again share MMG's label.
        output.WriteStringUnchecked((!string.Equals(var_medico_tipo_contratto.Value, "MSA")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "MSP")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "MMG")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "MCA")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "PLS")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "MTI")) ? ((!string.Equals(var_medico_tipo_contratto.Value, "MSZ")) ? "Medico di Medicina Generale" : "Altra Specializzazione") : "Altro (Tirocinanti, Specializzandi, ecc.)") : "Pediatra di Libera Scelta") : "Guardia Medica") : "Medico di Medicina Generale") : "Specialista di Struttura Privata Accreditata") : "Specialista Ambulatoriale (ex SUMAI)");
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
    }
}
