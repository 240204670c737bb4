/*
 * String helpers built on the System.Xml.Xsl runtime API, plus one method that writes three code
 * elements for a referring doctor. Every method writes its result to the runtime's current output
 * instead of returning it, and loops are written as recursion that carries the remaining text and,
 * where needed, an accumulated prefix. When one helper needs another's text as a value, it wraps
 * the call in a StartRtfConstruction/EndRtfConstruction pair. That pair temporarily redirects
 * output into a result tree fragment, so the two calls must stay balanced and in order. Several
 * helpers take XPathNavigator parameters, so they rewrap intermediate strings with
 * TextRtfConstruction before recursing.
 */
using System;
using System.IO;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;
using System.Collections.Generic;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_OBDALIN
{
    /// <summary>
    /// Walks str one character at a time, appending whatever h writes for the leading character to
    /// prefisso, and writes the full accumulated prefix once str is empty. Recursion depth equals
    /// the string length, one call per character.
    /// </summary>
    private static void MapCharacters(XmlQueryRuntime runtime, string prefisso, IList<XPathItem> str)
    {
        XmlQueryOutput output = runtime.Output;
        XsltLibrary library = runtime.XsltFunctions;
        double equalityOp = 0d;
        IList<XPathItem> value = str;
        XmlQueryItemSequence emptyString = default(XmlQueryItemSequence);
        emptyString = XmlQueryItemSequence.CreateOrReuse(emptyString, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
        XmlQueryItemSequence rest = default(XmlQueryItemSequence);
        // This empty-string comparison is the recursion's only exit, and it is the only place that
        // writes to the real output.
        if (library.EqualityOperator(equalityOp, value, emptyString))
        {
            output.WriteString(prefisso);
        }
        else
        {
            XmlQueryRuntime nextRuntime = runtime;
            string currentPrefix = prefisso;
            // Redirects output into a fragment so that h's output for the first character is
            // captured as a string rather than emitted directly.
            runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
            h(runtime, XsltFunctions.Substring(XsltConvert.ToString(str), 1d, 1d));
            // EndRtfConstruction restores output to the outer writer and returns the fragment,
            // whose Value is appended to the carried prefix.
            string nextPrefix = currentPrefix + runtime.EndRtfConstruction(out output).Value;
            // Positions are 1-based as in XPath, so substring from 2 drops exactly the character
            // just handled; for "abc" the next call receives "bc".
            rest = XmlQueryItemSequence.CreateOrReuse(rest, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.Substring(XsltConvert.ToString(str), 2d), 1, runtime));
            MapCharacters(nextRuntime, nextPrefix, rest);
            return;
        }

    }

    /// <summary>
    /// Entry point for MapCharacters that wraps a single node as the input sequence and starts with
    /// an empty prefix.
    /// </summary>
    private static void MapCharactersFromStart(XmlQueryRuntime runtime, XPathNavigator str)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryRuntime nextRuntime = runtime;
        string emptyPrefix = "";
        XmlQueryNodeSequence nodes = default(XmlQueryNodeSequence);
        nodes = XmlQueryNodeSequence.CreateOrReuse(nodes, str);
        MapCharacters(nextRuntime, emptyPrefix, nodes);
    }

    /// <summary>
    /// Entry point for FilterAllowedCharacters, starting with an empty prefix and converting the
    /// navigators into items.
    /// </summary>
    private static void FilterAllowedCharactersFromStart(XmlQueryRuntime runtime, IList<XPathNavigator> str)
    {
        XmlQueryOutput output = runtime.Output;
        FilterAllowedCharacters(runtime, "", XmlILStorageConverter.NavigatorsToItems(str));
    }

    /// <summary>
    /// Same recursive shape as MapCharacters, but each character goes through
    /// WriteAllowedCharacter, so the result is str with every character outside its allowed set
    /// removed. For example, "a_b" becomes "ab".
    /// </summary>
    private static void FilterAllowedCharacters(XmlQueryRuntime runtime, string prefisso, IList<XPathItem> str)
    {
        XmlQueryOutput output = runtime.Output;
        XsltLibrary library = runtime.XsltFunctions;
        double equalityOp = 0d;
        IList<XPathItem> value = str;
        XmlQueryItemSequence emptyString = default(XmlQueryItemSequence);
        emptyString = XmlQueryItemSequence.CreateOrReuse(emptyString, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
        XmlQueryItemSequence rest = default(XmlQueryItemSequence);
        if (library.EqualityOperator(equalityOp, value, emptyString))
        {
            output.WriteString(prefisso);
        }
        else
        {
            XmlQueryRuntime nextRuntime = runtime;
            string currentPrefix = prefisso;
            runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
            // Only a character that WriteAllowedCharacter writes reaches the captured fragment; a
            // rejected one contributes an empty string to the prefix.
            WriteAllowedCharacter(runtime, XsltFunctions.Substring(XsltConvert.ToString(str), 1d, 1d));
            string nextPrefix = currentPrefix + runtime.EndRtfConstruction(out output).Value;
            rest = XmlQueryItemSequence.CreateOrReuse(rest, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.Substring(XsltConvert.ToString(str), 2d), 1, runtime));
            FilterAllowedCharacters(nextRuntime, nextPrefix, rest);
            return;
        }

    }

    /// <summary>
    /// Writes carattere unchanged only if it occurs in the literal set of space, ASCII punctuation,
    /// digits and ASCII letters. Characters such as "_", "\\", "^", "`" and every non-ASCII
    /// character are absent from the set and produce no output.
    /// </summary>
    private static void WriteAllowedCharacter(XmlQueryRuntime runtime, string carattere)
    {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.Contains(runtime.TextRtfConstruction(@" !""#$%&'()*+,-./:;<=>?@{|}[]~01234568789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl").Value, carattere))
        {
            output.WriteStringUnchecked(carattere);
        }

    }

    /// <summary>
    /// Writes the text between the first and second occurrence of carattere in the first node's
    /// string value. For "a|b|c" with "|" it writes "b". When the delimiter is missing it writes
    /// "", and for "a|b" it also writes "", because substring-before finds no second delimiter.
    /// </summary>
    private static void SubstringBetween(XmlQueryRuntime runtime, IList<XPathNavigator> str, string carattere)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryOutput resultOutput = output;
        int index = -1;
        index = index + 1;
        string result;
        // Only the first node of str is examined; an empty list is treated as the empty string, so
        // nothing but "" can be written.
        if (XsltFunctions.Contains(index >= str.Count ? "" : str[index].Value, carattere))
        {
            int innerIndex = -1;
            innerIndex = innerIndex + 1;
            result = XsltFunctions.SubstringBefore(XsltFunctions.SubstringAfter(innerIndex >= str.Count ? "" : str[innerIndex].Value, carattere), carattere);
        }
        else
        {
            result = "";
        }
        resultOutput.WriteStringUnchecked(result);
    }

    /// <summary>
    /// Writes the first node's value up to the first carattere, or the whole value when carattere
    /// is absent. For example, "a-b" gives "a" and "ab" gives "ab"; an empty list gives "".
    /// </summary>
    private static void SubstringBeforeOrAll(XmlQueryRuntime runtime, IList<XPathNavigator> str, string carattere)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryOutput resultOutput = output;
        int index = -1;
        index = index + 1;
        string result;
        if (XsltFunctions.Contains(index >= str.Count ? "" : str[index].Value, carattere))
        {
            int beforeIndex = -1;
            beforeIndex = beforeIndex + 1;
            result = XsltFunctions.SubstringBefore(beforeIndex >= str.Count ? "" : str[beforeIndex].Value, carattere);
        }
        else
        {
            int wholeIndex = -1;
            wholeIndex = wholeIndex + 1;
            result = wholeIndex >= str.Count ? "" : str[wholeIndex].Value;
        }
        resultOutput.WriteStringUnchecked(result);
    }

    private static void ReplaceString(XmlQueryRuntime runtime, string @string, IList<XPathItem> replace, IList<XPathItem> @with)
    {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.Contains(@string, XsltConvert.ToString(replace)))
        {
            output.WriteString(XsltFunctions.SubstringBefore(@string, XsltConvert.ToString(replace)));
            output.WriteString(XsltConvert.ToString(@with));
            ReplaceString(runtime, XsltFunctions.SubstringAfter(@string, XsltConvert.ToString(replace)), replace, @with);
            return;
        }

        output.WriteString(@string);
    }

    /// <summary>
    /// Emits an empty br element for each CR LF pair, writing the surrounding text around it. For
    /// "x\r\ny" the output is "x", then br, then "y". Only the two-character pair is matched; a
    /// lone LF or CR is copied unchanged.
    /// </summary>
    private static void LineBreaksToBr(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.Contains(@string, "\r\n"))
        {
            output.WriteString(XsltFunctions.SubstringBefore(@string, "\r\n"));
            output.WriteStartElementLocalName("br");
            output.WriteEndElement();
            LineBreaksToBr(runtime, XsltFunctions.SubstringAfter(@string, "\r\n"));
            return;
        }

        output.WriteString(@string);
    }

    /// <summary>
    /// Maps only the 26 unaccented ASCII letters through translate; any other character, accented
    /// letters included, passes through untouched.
    /// </summary>
    private static void ToUpperCase(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStringUnchecked(XsltFunctions.Translate(@string, "abcdefghijklmnopqrstuvwxyz", "ABCDEFGHIJKLMNOPQRSTUVWXYZ"));
    }

    /// <summary>
    /// Mirror of ToUpperCase, again limited to ASCII letters.
    /// </summary>
    private static void ToLowerCase(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStringUnchecked(XsltFunctions.Translate(@string, "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "abcdefghijklmnopqrstuvwxyz"));
    }

    /// <summary>
    /// Repeatedly removes substring_to_remove from the start while the string still begins with it.
    /// For example, "000123" with "0" becomes "123".
    /// </summary>
    private static void TrimStart(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove)
    {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.StartsWith(@string.Value, substring_to_remove.Value))
        {
            // Recursion needs navigator arguments, so the shortened string and the unchanged
            // prefix are rewrapped as text fragments each round.
            TrimStart(runtime, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(@string.Value, substring_to_remove.Value), "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"));
            return;
        }

        output.WriteString(@string.Value);
    }

    /// <summary>
    /// Like TrimStart, but it also stops once the length is no longer greater than final_length.
    /// For "000123", "0" and 4, lengths 6 and 5 are trimmed and the call stops at "0123". A
    /// non-numeric final_length converts to NaN, which makes the comparison false, so the input is
    /// written unchanged.
    /// </summary>
    private static void TrimStartToLength(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove, XPathNavigator final_length)
    {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.StartsWith(@string.Value, substring_to_remove.Value) && XsltConvert.ToDouble(final_length.Value) < XsltConvert.ToDouble(@string.Value.Length))
        {
            TrimStartToLength(runtime, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(@string.Value, substring_to_remove.Value), "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(final_length.Value, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"));
            return;
        }

        output.WriteString(@string.Value);
    }

    /// <summary>
    /// Repeatedly removes substring_to_remove from the end while the string still ends with it. For
    /// example, "12300" with "0" becomes "123".
    /// </summary>
    private static void TrimEnd(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove)
    {
        XmlQueryOutput output = runtime.Output;
        // Computes the suffix as the substring from position length - suffixLength + 1. For
        // "12300" and "0" that is 5 - 1 + 1 = 5, giving "0". The recursive call then keeps
        // positions 1 to length - suffixLength.
        if (string.Equals(substring_to_remove.Value, XsltFunctions.Substring(@string.Value, XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length) + 1d)))
        {
            TrimEnd(runtime, runtime.TextRtfConstruction(XsltFunctions.Substring(@string.Value, 1d, XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length)), "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"));
            return;
        }

        output.WriteString(@string.Value);
    }

    /// <summary>
    /// TrimEnd with the extra stop condition of TrimStartToLength. For "12300", "0" and 4, one
    /// trailing zero is removed, giving "1230", and trimming stops there because the length 4 is
    /// not greater than 4.
    /// </summary>
    private static void TrimEndToLength(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove, XPathNavigator final_length)
    {
        XmlQueryOutput output = runtime.Output;
        if (string.Equals(substring_to_remove.Value, XsltFunctions.Substring(@string.Value, XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length) + 1d)) && XsltConvert.ToDouble(final_length.Value) < XsltConvert.ToDouble(@string.Value.Length))
        {
            TrimEndToLength(runtime, runtime.TextRtfConstruction(XsltFunctions.Substring(@string.Value, 1d, XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length)), "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(final_length.Value, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"));
            return;
        }

        output.WriteString(@string.Value);
    }

    /// <summary>
    /// Prepends pad_char one character per call until the relational test against final_length
    /// stops holding, then writes the string.
    /// </summary>
    private static void PadLeft(XmlQueryRuntime runtime, string @string, IList<XPathItem> final_length, IList<XPathItem> pad_char)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence currentLength = default(XmlQueryItemSequence);
        // A pad value that is not exactly one character long (empty or several characters)
        // disables padding and returns the input as is. This also keeps every step's growth at
        // exactly one character.
        if (XsltConvert.ToString(pad_char).Length != 1)
        {
            output.WriteString(@string);
        }
        else
        {
            XsltLibrary library = runtime.XsltFunctions;
            double lessThanOp = 2d;
            currentLength = XmlQueryItemSequence.CreateOrReuse(currentLength, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(@string.Length), 0, runtime));
            // The current length is wrapped as a numeric atomic item so it can be compared with
            // the final_length sequence through the runtime's XSLT relational operator.
            if (library.RelationalOperator(lessThanOp, currentLength, final_length))
            {
                PadLeft(runtime, XsltConvert.ToString(pad_char) + @string, final_length, pad_char);
                return;
            }

            output.WriteString(@string);
        }

    }

    /// <summary>
    /// Same as PadLeft, but the pad character is appended at the end instead of prepended.
    /// </summary>
    private static void PadRight(XmlQueryRuntime runtime, string @string, IList<XPathItem> final_length, IList<XPathItem> pad_char)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence currentLength = default(XmlQueryItemSequence);
        if (XsltConvert.ToString(pad_char).Length != 1)
        {
            output.WriteString(@string);
        }
        else
        {
            XsltLibrary library = runtime.XsltFunctions;
            double lessThanOp = 2d;
            currentLength = XmlQueryItemSequence.CreateOrReuse(currentLength, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(@string.Length), 0, runtime));
            if (library.RelationalOperator(lessThanOp, currentLength, final_length))
            {
                PadRight(runtime, @string + XsltConvert.ToString(pad_char), final_length, pad_char);
                return;
            }

            output.WriteString(@string);
        }

    }

    /// <summary>
    /// Uppercases the first character and lowercases the rest of each space-separated word. For
    /// example, "hello WORLD" becomes "Hello World".
    /// </summary>
    private static void CapitalizeWords(XmlQueryRuntime runtime, string input_string)
    {
        XmlQueryOutput output = runtime.Output;
        // Captures the uppercase first letter followed by the lowercase remainder of the whole
        // input as one string. Only the first word's capital survives; later words are
        // recapitalised by the recursive call.
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl", out output);
        ToUpperCase(runtime, XsltFunctions.Substring(input_string, 1d, 1d));
        ToLowerCase(runtime, XsltFunctions.Substring(input_string, 2d));
        XPathNavigator capitalized = runtime.EndRtfConstruction(out output);
        // If no text follows the first space (no space, or only a trailing one), the capitalised
        // string is written whole.
        if (XsltFunctions.SubstringAfter(capitalized.Value, " ").Length != 0)
        {
            output.WriteStringUnchecked(XsltFunctions.SubstringBefore(capitalized.Value, " "));
            output.WriteStringUnchecked(" ");
            // The outer writer is saved here because StartRtfConstruction replaces output. The
            // recursive result is first captured in a fragment, then written to the saved writer.
            XmlQueryOutput outerOutput = output;
            runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl", out output);
            CapitalizeWords(runtime, XsltFunctions.SubstringAfter(capitalized.Value, " "));
            outerOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
        }
        else
        {
            output.WriteStringUnchecked(capitalized.Value);
        }
    }

    /// <summary>
    /// Writes two uppercase hex digits per character by recursing over the string; an empty string
    /// writes nothing.
    /// </summary>
    private static void ToHex(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;
        int notEmpty;
        if (@string.Length == 0)
        {
            notEmpty = 0;
        }
        else
        {
            notEmpty = 1;
        }

        bool hasCharacters = notEmpty != 0;
        if (hasCharacters)
        {
            XPathNavigator hexDigits = runtime.TextRtfConstruction("0123456789ABCDEF", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl");
            // The lookup table lists ASCII 32 to 126 in order, so the length of the text before
            // the character, plus 32, is its ASCII code. For "A", the 33 preceding characters give
            // 33 + 32 = 65.
            double characterCode = XsltConvert.ToDouble(XsltFunctions.SubstringBefore(runtime.TextRtfConstruction(@" !""#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_`abcdefghijklmnopqrstuvwxyz{|}~", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl").Value, XsltFunctions.Substring(@string, 1d, 1d)).Length) + 32d;
            // For 65, floor(65 / 16) = 4 selects position 5, which is "4", and 65 mod 16 = 1
            // selects position 2, which is "1", giving "41". Both positions get +1 because XPath
            // substring is 1-based.
            output.WriteString(XsltFunctions.Substring(hexDigits.Value, Math.Floor(characterCode / 16d) + 1d, 1d) + XsltFunctions.Substring(hexDigits.Value, characterCode % 16d + 1d, 1d));
            if (@string.Length > 1)
            {
                ToHex(runtime, XsltFunctions.Substring(@string, 2d));
            }
        }
    }

    /// <summary>
    /// Keeps only digits with a double translate. The inner translate deletes the digits, leaving
    /// exactly the non-digit characters, and the outer one deletes those from the original. For
    /// example, "a1-2" gives inner "a-" and output "12".
    /// </summary>
    private static void DigitsOnly(XmlQueryRuntime runtime, XPathNavigator @string)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStringUnchecked(XsltFunctions.Translate(@string.Value, XsltFunctions.Translate(@string.Value, "0123456789", ""), ""));
    }

    /// <summary>
    /// Same double-translate filter, with the characters in not_digits_allowed kept as well. For
    /// example, "+39 055" with "+" gives "+39055".
    /// </summary>
    private static void DigitsAndAllowedOnly(XmlQueryRuntime runtime, XPathNavigator @string, string not_digits_allowed)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStringUnchecked(XsltFunctions.Translate(@string.Value, XsltFunctions.Translate(@string.Value, "0123456789" + not_digits_allowed, ""), ""));
    }

    /// <summary>
    /// Writes "false" for blank input. Otherwise it turns digits into spaces and writes "true" only
    /// when nothing but whitespace remains. For example, "123" is true, while "-1" and "1.5" are
    /// false.
    /// </summary>
    private static void IsNumeric(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteString(!string.Equals(XsltFunctions.NormalizeSpace(@string), "") ? !string.Equals(XsltFunctions.NormalizeSpace(XsltFunctions.Translate(@string, "0123456789", "          ")), "") ? "false" : "true" : "false");
    }

    /// <summary>
    /// Keeps the text after each space, then after each comma, until neither separator is followed
    /// by text, and writes what remains. For example, "via Roma, 10" gives "10". Spaces are always
    /// consumed before commas are considered.
    /// </summary>
    private static void LastWord(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.SubstringAfter(@string, " ").Length != 0)
        {
            LastWord(runtime, XsltFunctions.SubstringAfter(@string, " "));
        }
        else if (XsltFunctions.SubstringAfter(@string, ",").Length != 0)
        {
            LastWord(runtime, XsltFunctions.SubstringAfter(@string, ","));
        }
        else
        {
            output.WriteString(@string);
        }
    }

    /// <summary>
    /// Same blank check as IsNumeric, but the digit test is applied to the first character only.
    /// </summary>
    private static void StartsWithDigit(XmlQueryRuntime runtime, XPathNavigator @string)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStringUnchecked(!string.Equals(XsltFunctions.NormalizeSpace(@string.Value), "") ? !string.Equals(XsltFunctions.NormalizeSpace(XsltFunctions.Translate(XsltFunctions.Substring(@string.Value, 1d, 1d), "0123456789", "          ")), "") ? "false" : "true" : "false");
    }

    /// <summary>
    /// Writes the CodASLAo, CodStruttura and CodSpecializzazione elements in that order, each
    /// declaring the tool prefix. The first two codes are taken from parameters or from fixed
    /// element paths searched from the document root. The third is derived from the contract type.
    /// </summary>
    private static void WriteDoctorCodes(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator referring_doctor_contratto, XPathNavigator codRegioneAppartenenza, XPathNavigator codRegione, XPathNavigator io_id_paziente)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("CodASLAo");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.StartElementContentUnchecked();
        XmlQueryOutput aslOutput = output;
        string aslCode;
        // For the MKA contract type, the ASL code comes from the parameters, not the document:
        // codRegioneAppartenenza unless it is empty, otherwise codRegione.
        if (string.Equals(referring_doctor_contratto.Value, "MKA"))
        {
            aslCode = string.Equals(codRegioneAppartenenza.Value, "") ? codRegione.Value : codRegioneAppartenenza.Value;
        }
        else
        {
            aslCode = "";
            bool aslFound = false;
            XPathNavigator aslRoot = default(XPathNavigator);
            // The navigator is moved to the context node's root so that the element path below is
            // searched from the top of the document, not relative to the context.
            aslRoot = SyncToNavigator(aslRoot, contextNode);
            aslRoot.MoveToRoot();
            ElementContentIterator aslStep1 = default(ElementContentIterator);
            aslStep1.Create(aslRoot, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
            // Each nesting level walks the children of one named element step of the path. The
            // aslFound flag in every loop condition stops all levels at the first match in
            // document order, and aslCode stays "" if none is found.
            while (!aslFound && aslStep1.MoveNext())
            {
                ElementContentIterator aslStep2 = default(ElementContentIterator);
                aslStep2.Create(aslStep1.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                while (!aslFound && aslStep2.MoveNext())
                {
                    ElementContentIterator aslStep3 = default(ElementContentIterator);
                    aslStep3.Create(aslStep2.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                    while (!aslFound && aslStep3.MoveNext())
                    {
                        ElementContentIterator aslStep4 = default(ElementContentIterator);
                        aslStep4.Create(aslStep3.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                        while (!aslFound && aslStep4.MoveNext())
                        {
                            ElementContentIterator aslStep5 = default(ElementContentIterator);
                            aslStep5.Create(aslStep4.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
                            while (!aslFound && aslStep5.MoveNext())
                            {
                                ElementContentIterator aslStep6 = default(ElementContentIterator);
                                aslStep6.Create(aslStep5.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                                while (!aslFound && aslStep6.MoveNext())
                                {
                                    ElementContentIterator aslStep7 = default(ElementContentIterator);
                                    aslStep7.Create(aslStep6.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                                    // Only the first matching child under each candidate parent is
                                    // checked, because this step uses if instead of while.
                                    if (aslStep7.MoveNext())
                                    {
                                        aslCode = aslStep7.Current.Value;
                                        aslFound = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // aslOutput was captured before the branch and still refers to the element's writer, so
        // the code is written inside CodASLAo.
        aslOutput.WriteStringUnchecked(aslCode);
        output.WriteEndElement();
        output.WriteStartElementLocalName("CodStruttura");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.StartElementContentUnchecked();
        XmlQueryOutput facilityOutput = output;
        // Runs a second search from the document root along a shorter four-step path. A fifth step
        // supplies the facility code, taken from its first match.
        XPathNavigator facilityRoot = default(XPathNavigator);
        facilityRoot = SyncToNavigator(facilityRoot, contextNode);
        facilityRoot.MoveToRoot();
        string facilityCode = "";
        bool facilityFound = false;
        ElementContentIterator facilityStep1 = default(ElementContentIterator);
        facilityStep1.Create(facilityRoot, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
        while (!facilityFound && facilityStep1.MoveNext())
        {
            ElementContentIterator facilityStep2 = default(ElementContentIterator);
            facilityStep2.Create(facilityStep1.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
            while (!facilityFound && facilityStep2.MoveNext())
            {
                ElementContentIterator facilityStep3 = default(ElementContentIterator);
                facilityStep3.Create(facilityStep2.Current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                while (!facilityFound && facilityStep3.MoveNext())
                {
                    ElementContentIterator facilityStep4 = default(ElementContentIterator);
                    facilityStep4.Create(facilityStep3.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                    while (!facilityFound && facilityStep4.MoveNext())
                    {
                        ElementContentIterator facilityStep5 = default(ElementContentIterator);
                        facilityStep5.Create(facilityStep4.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                        if (facilityStep5.MoveNext())
                        {
                            facilityCode = facilityStep5.Current.Value;
                            facilityFound = true;
                        }
                    }
                }
            }
        }

        // Whitespace is normalised before writing, so padding or line breaks around the source
        // value do not reach CodStruttura.
        facilityOutput.WriteStringUnchecked(XsltFunctions.NormalizeSpace(facilityCode));
        output.WriteEndElement();
        output.WriteStartElementLocalName("CodSpecializzazione");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.StartElementContentUnchecked();
        // Maps the contract type to a one-letter code: PLS gives P, MCA gives G, MSP gives C, MSA
        // gives A, MTI gives X, MSZ gives Z, MKA gives K, and any other value, empty included,
        // gives F.
        output.WriteStringUnchecked(!string.Equals(referring_doctor_contratto.Value, "PLS") ? !string.Equals(referring_doctor_contratto.Value, "MCA") ? !string.Equals(referring_doctor_contratto.Value, "MSP") ? !string.Equals(referring_doctor_contratto.Value, "MSA") ? !string.Equals(referring_doctor_contratto.Value, "MTI") ? !string.Equals(referring_doctor_contratto.Value, "MSZ") ? !string.Equals(referring_doctor_contratto.Value, "MKA") ? "F" : "K" : "Z" : "X" : "A" : "C" : "G" : "P");
        output.WriteEndElement();
        ai(runtime, contextNode, io_id_paziente, codRegione, codRegioneAppartenenza, referring_doctor_contratto);
    }
}
