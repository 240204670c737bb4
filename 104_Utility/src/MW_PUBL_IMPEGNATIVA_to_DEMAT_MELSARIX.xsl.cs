/*
 * String and markup helpers for an XSLT transformation. They filter characters, pull fields out of
 * delimited text, replace substrings, turn CRLF into line breaks, pad, strip repeated prefixes or
 * suffixes, change ASCII case, hex-encode characters and test for digits; af then writes three
 * coded elements. No method returns a value: each one writes its result to runtime.Output. Where a
 * helper needs an intermediate string, it brackets calls with
 * StartRtfConstruction/EndRtfConstruction, which redirect runtime.Output into a temporary tree and
 * must always be paired. Most helpers recurse once per character or per match, so stack depth
 * grows with input length.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX
{
    /// <summary>
    /// Writes prefisso followed by only those characters of str that l accepts, handling one
    /// character per recursive call. Example: prefisso "", str "a€b" gives "a", then "a", then
    /// "ab". The recursion stops when the remaining string compares equal to "".
    /// </summary>
    private static void k(XmlQueryRuntime runtime, string prefisso, IList<XPathItem> str)
    {
        XmlQueryOutput output = runtime.Output;
        XsltLibrary functions = runtime.XsltFunctions;
        double equalityOperator = 0;

        XmlQueryItemSequence emptyString = default;
        emptyString = XmlQueryItemSequence.CreateOrReuse(emptyString, XmlILStorageConverter.StringToAtomicValue("", 1, runtime));
        XmlQueryItemSequence rest = default;
        // XPath general comparison of the remaining string with the empty string; a match ends the
        // recursion and emits everything collected so far.
        if (functions.EqualityOperator(equalityOperator, str, emptyString))
        {
            output.WriteString(prefisso);
        }
        else
        {
            XmlQueryRuntime callerRuntime = runtime;
            string callerPrefisso = prefisso;
            // Redirects output into a temporary tree so the character l writes (or doesn't) can be
            // read back as a string instead of being emitted.
            runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
            MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.l(runtime, XsltFunctions.Substring(XsltConvert.ToString(str), 1, 1));
            // EndRtfConstruction restores the caller's output; the accepted character, possibly
            // empty, is appended to the accumulated prefix.
            string newPrefisso = callerPrefisso + runtime.EndRtfConstruction(out output).Value;
            // The rest of the string from position 2 (XPath positions are 1-based) becomes the
            // next call's input.
            rest = XmlQueryItemSequence.CreateOrReuse(rest, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.Substring(XsltConvert.ToString(str), 2), 1, runtime));
            MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.k(callerRuntime, newPrefisso, rest);
        }
    }

    /// <summary>
    /// Emits carattere unchanged when it occurs in the allowed set: space, some ASCII punctuation,
    /// digits and ASCII letters. Anything else, such as a backslash, underscore or accented letter,
    /// produces no output.
    /// </summary>
    private static void l(XmlQueryRuntime runtime, string carattere)
    {
        XmlQueryOutput output = runtime.Output;

        // Contains is a substring test, so an empty carattere always counts as found and writes
        // nothing.
        if (XsltFunctions.Contains(runtime.TextRtfConstruction(" !\"#$%&'()*+,-./:;<=>?@{|}[]~01234568789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl").Value, carattere))
        {
            output.WriteStringUnchecked(carattere);
        }
    }

    /// <summary>
    /// Writes the text between the first and second occurrence of carattere in the first item of
    /// str. Example: "a|b|c" with "|" gives "b".
    /// </summary>
    private static void m(XmlQueryRuntime runtime, IList<XPathNavigator> str, string carattere)
    {
        XmlQueryOutput output = runtime.Output;

        XmlQueryOutput valueOutput = output;

        int index = -1;
        index++;
        string value;
        // Only the first item is read; an empty list is treated as "".
        if (XsltFunctions.Contains(index >= str.Count ? "" : str[index].Value, carattere))
        {
            int innerIndex = -1;
            innerIndex++;
            // When there is no second occurrence, SubstringBefore returns "", so "a|b" gives an
            // empty result rather than "b".
            value = XsltFunctions.SubstringBefore(XsltFunctions.SubstringAfter(innerIndex >= str.Count ? "" : str[innerIndex].Value, carattere), carattere);
        }
        else
            value = "";

        valueOutput.WriteStringUnchecked(value);
    }

    /// <summary>
    /// Writes the text before the first carattere in the first item of str, or the whole value when
    /// carattere is absent. Example: "a|b" gives "a", "abc" gives "abc".
    /// </summary>
    private static void n(XmlQueryRuntime runtime, IList<XPathNavigator> str, string carattere)
    {
        XmlQueryOutput output = runtime.Output;

        XmlQueryOutput valueOutput = output;

        int index = -1;
        index++;
        string value;
        if (XsltFunctions.Contains(index >= str.Count ? "" : str[index].Value, carattere))
        {
            int innerIndex = -1;
            innerIndex++;
            value = XsltFunctions.SubstringBefore(innerIndex >= str.Count ? "" : str[innerIndex].Value, carattere);
        }
        else
        {
            int innerIndex = -1;
            innerIndex++;
            // No delimiter: the first item is passed through, or "" for an empty list.
            value = innerIndex >= str.Count ? "" : str[innerIndex].Value;
        }

        valueOutput.WriteStringUnchecked(value);
    }

    /// <summary>
    /// Replaces every non-overlapping occurrence of replace with with, scanning left to right and
    /// recursing once per occurrence. Example: "a-b-c", "-", "+" writes "a", "+", then recurses on
    /// "b-c", giving "a+b+c".
    /// </summary>
    private static void o(XmlQueryRuntime runtime, string @string, IList<XPathItem> replace, IList<XPathItem> with)
    {
        XmlQueryOutput output = runtime.Output;

        if (XsltFunctions.Contains(@string, XsltConvert.ToString(replace)))
        {
            output.WriteString(XsltFunctions.SubstringBefore(@string, XsltConvert.ToString(replace)));
            output.WriteString(XsltConvert.ToString(with));
            // Only the text after the match is re-scanned, so a replacement that contains replace
            // is not expanded again.
            MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.o(runtime, XsltFunctions.SubstringAfter(@string, XsltConvert.ToString(replace)), replace, with);
        }
        else
            output.WriteString(@string);
    }

    /// <summary>
    /// Converts each CRLF pair into an empty br element, writing the surrounding text as escaped
    /// text. A lone LF or CR is left in the text.
    /// </summary>
    private static void p(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;

        if (XsltFunctions.Contains(@string, "\r\n"))
        {
            output.WriteString(XsltFunctions.SubstringBefore(@string, "\r\n"));
            output.WriteStartElementLocalName("br");
            output.WriteEndElement();
            MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.p(runtime, XsltFunctions.SubstringAfter(@string, "\r\n"));
        }
        else
            output.WriteString(@string);
    }

    /// <summary>
    /// Uppercases ASCII letters only; other characters, including accented ones, pass through.
    /// </summary>
    private static void q(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;

        output.WriteStringUnchecked(XsltFunctions.Translate(@string, "abcdefghijklmnopqrstuvwxyz", "ABCDEFGHIJKLMNOPQRSTUVWXYZ"));
    }

    /// <summary>
    /// Lowercases ASCII letters only, as the mirror of q.
    /// </summary>
    private static void r(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;

        output.WriteStringUnchecked(XsltFunctions.Translate(@string, "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "abcdefghijklmnopqrstuvwxyz"));
    }

    /// <summary>
    /// Strips substring_to_remove from the start as many times as it repeats. Example: "000123"
    /// with "0" gives "123". Each step wraps the shortened values in text trees because the
    /// parameters are navigators.
    /// </summary>
    private static void s(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove)
    {
        XmlQueryOutput output = runtime.Output;

        if (XsltFunctions.StartsWith(@string.Value, substring_to_remove.Value))
        {
            MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.s(runtime, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(@string.Value, substring_to_remove.Value), "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"));
        }
        else
            output.WriteString(@string.Value);
    }

    /// <summary>
    /// Like s, but it stops removing once the length no longer exceeds final_length. Example:
    /// "000123", "0", 4 goes 6→5→4 characters and writes "0123".
    /// </summary>
    private static void t(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove, XPathNavigator final_length)
    {
        XmlQueryOutput output = runtime.Output;

        // A non-numeric final_length converts to NaN, the comparison is false, and the string is
        // written unchanged.
        if (XsltFunctions.StartsWith(@string.Value, substring_to_remove.Value) && XsltConvert.ToDouble(final_length.Value) < XsltConvert.ToDouble(@string.Value.Length))
        {
            MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.t(runtime, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(@string.Value, substring_to_remove.Value), "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(final_length.Value, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"));
        }
        else
            output.WriteString(@string.Value);
    }

    /// <summary>
    /// Strips substring_to_remove from the end as many times as it repeats. Example: "12300" with
    /// "0" compares the substring from position 5 ("0"), keeps positions 1–4 ("1230"), then repeats
    /// to give "123".
    /// </summary>
    private static void u(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove)
    {
        XmlQueryOutput output = runtime.Output;

        // Takes the tail that has the same length as substring_to_remove and compares it ordinally
        // with that value.
        if (string.Equals(substring_to_remove.Value, XsltFunctions.Substring(@string.Value, XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length) + 1)))
        {
            MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.u(runtime, runtime.TextRtfConstruction(XsltFunctions.Substring(@string.Value, 1d, XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length)), "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"));
        }
        else
            output.WriteString(@string.Value);
    }

    /// <summary>
    /// Suffix version of t: trailing copies are removed only while the string is longer than
    /// final_length.
    /// </summary>
    private static void v(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove, XPathNavigator final_length)
    {
        XmlQueryOutput output = runtime.Output;

        if (string.Equals(substring_to_remove.Value, XsltFunctions.Substring(@string.Value, XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length) + 1)) && XsltConvert.ToDouble(final_length.Value) < XsltConvert.ToDouble(@string.Value.Length))
        {
            MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.v(runtime, runtime.TextRtfConstruction(XsltFunctions.Substring(@string.Value, 1d, XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length)), "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(final_length.Value, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"));
        }
        else
            output.WriteString(@string.Value);
    }

    /// <summary>
    /// Left-pads string with pad_char until its length reaches final_length, adding one character
    /// per recursive call. Example: "42", 5, "0" gives "00042".
    /// </summary>
    private static void w(XmlQueryRuntime runtime, string @string, IList<XPathItem> final_length, IList<XPathItem> pad_char)
    {
        XmlQueryOutput output = runtime.Output;

        XmlQueryItemSequence currentLength = default;
        // Padding is done only when pad_char is exactly one character; an empty or longer value
        // returns the string untouched.
        if (XsltConvert.ToString(pad_char).Length != 1)
        {
            output.WriteString(@string);
        }
        else
        {
            XsltLibrary functions = runtime.XsltFunctions;
            double lessThanOperator = 2;
            currentLength = XmlQueryItemSequence.CreateOrReuse(currentLength, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(@string.Length), 0, runtime));
            // Compares the current length with final_length as XPath values; an empty final_length
            // sequence makes the test false, so no padding is added.
            if (functions.RelationalOperator(lessThanOperator, currentLength, final_length))
            {
                MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.w(runtime, string.Concat(XsltConvert.ToString(pad_char), @string), final_length, pad_char);
            }
            else
                output.WriteString(@string);
        }
    }

    /// <summary>
    /// Right-pad counterpart of w, with the same one-character rule and stop condition. Example:
    /// "ab", 4, "." gives "ab..".
    /// </summary>
    private static void x(XmlQueryRuntime runtime, string @string, IList<XPathItem> final_length, IList<XPathItem> pad_char)
    {
        XmlQueryOutput output = runtime.Output;

        XmlQueryItemSequence currentLength = default;
        if (XsltConvert.ToString(pad_char).Length != 1)
        {
            output.WriteString(@string);
        }
        else
        {
            XsltLibrary functions = runtime.XsltFunctions;
            double lessThanOperator = 2;
            currentLength = XmlQueryItemSequence.CreateOrReuse(currentLength, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(@string.Length), 0, runtime));
            if (functions.RelationalOperator(lessThanOperator, currentLength, final_length))
            {
                MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.x(runtime, string.Concat(@string, XsltConvert.ToString(pad_char)), final_length, pad_char);
            }
            else
                output.WriteString(@string);
        }
    }

    /// <summary>
    /// Title-cases space-separated words: in each word the first character is uppercased and the
    /// rest lowercased. Example: "hELLO wORLD" becomes "Hello world", then "world" is processed
    /// recursively to give "Hello World".
    /// </summary>
    private static void y(XmlQueryRuntime runtime, string input_string)
    {
        XmlQueryOutput output = runtime.Output;

        // Builds the capitalized form of the whole input in a temporary tree so it can be split on
        // its first space afterwards.
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl", out output);
        MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.q(runtime, XsltFunctions.Substring(input_string, 1, 1));
        MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.r(runtime, XsltFunctions.Substring(input_string, 2));
        XPathNavigator capitalized = runtime.EndRtfConstruction(out output);

        // Recursion continues only when something follows the first space, so a trailing space
        // keeps the input as "A ". Runs of spaces are kept: "a  b" gives "A  B".
        if (XsltFunctions.SubstringAfter(capitalized.Value, " ").Length != 0)
        {
            output.WriteStringUnchecked(XsltFunctions.SubstringBefore(capitalized.Value, " "));
            output.WriteStringUnchecked(" ");
            XmlQueryOutput callerOutput = output;
            // The rest of the string is processed into its own temporary tree and copied as text
            // to the output that was active before the split.
            runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl", out output);
            MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.y(runtime, XsltFunctions.SubstringAfter(capitalized.Value, " "));
            callerOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
        }
        else
            output.WriteStringUnchecked(capitalized.Value);
    }

    /// <summary>
    /// Writes each character as two uppercase hex digits of its ASCII code. Example: "A" has 33
    /// characters before it in the table; 33+32=65, 65/16 gives 4 and 65%16 gives 1, so the output
    /// is "41". An empty string writes nothing.
    /// </summary>
    private static void z(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;

        if (@string.Length != 0)
        {
            XPathNavigator hexDigits = runtime.TextRtfConstruction("0123456789ABCDEF", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl");

            // The code is the character's position in a table that starts at space (32). A
            // character missing from the table gives an empty prefix and so code 32, which is
            // written as "20", the same as a space.
            double code = XsltConvert.ToDouble(XsltFunctions.SubstringBefore(runtime.TextRtfConstruction(" !\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~", "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl").Value, XsltFunctions.Substring(@string, 1, 1)).Length) + 32;
            // Substring positions are 1-based, hence the +1 on both the high and the low digit.
            output.WriteString(XsltFunctions.Substring(hexDigits.Value, Math.Floor(code / 16) + 1, 1) + XsltFunctions.Substring(hexDigits.Value, code % 16 + 1, 1));

            // Recurses on the rest, one call per character.
            if (@string.Length > 1)
            {
                MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.z(runtime, XsltFunctions.Substring(@string, 2));
            }
        }
    }

    /// <summary>
    /// Keeps only the digits 0–9. The inner Translate strips the digits to find every other
    /// character present; the outer Translate deletes those. Example: "a1-2b3" → inner "a-b" →
    /// result "123".
    /// </summary>
    private static void aa(XmlQueryRuntime runtime, XPathNavigator @string)
    {
        XmlQueryOutput output = runtime.Output;

        output.WriteStringUnchecked(XsltFunctions.Translate(@string.Value, XsltFunctions.Translate(@string.Value, "0123456789", ""), ""));
    }

    /// <summary>
    /// Same double-Translate filter, but the characters in not_digits_allowed are also kept.
    /// Example: "1,5 kg" with "," gives "1,5".
    /// </summary>
    private static void ab(XmlQueryRuntime runtime, XPathNavigator @string, string not_digits_allowed)
    {
        XmlQueryOutput output = runtime.Output;

        output.WriteStringUnchecked(XsltFunctions.Translate(@string.Value, XsltFunctions.Translate(@string.Value, string.Concat("0123456789", not_digits_allowed), ""), ""));
    }

    private static void ac(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;

        // Writes "true" only for non-blank input made solely of digits and whitespace. Each digit
        // is mapped to a space, so normalize-space gives "" exactly when nothing else remains.
        // Examples: "123" and " 12 3 " give true; "", "12a" give false.
        output.WriteString(!string.Equals(XsltFunctions.NormalizeSpace(@string), "") ? (!string.Equals(XsltFunctions.NormalizeSpace(XsltFunctions.Translate(@string, "0123456789", "          ")), "") ? "false" : "true") : "false");
    }

    /// <summary>
    /// Writes the last token of the string, first jumping past spaces and then past commas.
    /// Example: "Rossi, Mario" → "Mario". "a b," ends as "b," because nothing follows its comma.
    /// </summary>
    private static void ad(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;

        // Text after the first space is taken before any comma is considered, so "a,b c" gives
        // "c".
        if (XsltFunctions.SubstringAfter(@string, " ").Length != 0)
        {
            MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.ad(runtime, XsltFunctions.SubstringAfter(@string, " "));
        }
        else
        {
            if (XsltFunctions.SubstringAfter(@string, ",").Length != 0)
            {
                MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.ad(runtime, XsltFunctions.SubstringAfter(@string, ","));
            }
            else
                output.WriteString(@string);
        }
    }

    private static void ae(XmlQueryRuntime runtime, XPathNavigator @string)
    {
        XmlQueryOutput output = runtime.Output;

        // "true" when the value is not blank and its first character maps to whitespace after
        // turning digits into spaces, which means a digit or a whitespace character. Example: "5a"
        // gives true, "a5" gives false, and " 5" also gives true.
        output.WriteStringUnchecked(!string.Equals(XsltFunctions.NormalizeSpace(@string.Value), "") ? (!string.Equals(XsltFunctions.NormalizeSpace(XsltFunctions.Translate(XsltFunctions.Substring(@string.Value, 1, 1), "0123456789", "          ")), "") ? "false" : "true") : "false");
    }

    /// <summary>
    /// Writes the CodASLAo, CodStruttura and CodSpecializzazione elements in that order, each
    /// declaring the tool prefix, then calls ag.
    /// </summary>
    private static void af(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator referring_doctor_contratto, XPathNavigator codRegioneAppartenenza, XPathNavigator codRegione, XPathNavigator io_id_paziente)
    {
        XmlQueryOutput output = runtime.Output;
        // Namespace used for every child-element lookup in the path searches below.
        string namespaceUri = runtime.GetAtomizedName(1);

        output.WriteStartElementLocalName("CodASLAo");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        output.StartElementContentUnchecked();

        string codAslAo = "";
        // For contract "MKA" the code comes from the parameters: codRegioneAppartenenza, or
        // codRegione when that is empty. Other contracts read it from the input document.
        if (string.Equals(referring_doctor_contratto.Value, "MKA"))
            codAslAo = (string.Equals(codRegioneAppartenenza.Value, "") ? codRegione.Value : codRegioneAppartenenza.Value);
        else
        {
            // Restarts at the document root of the context, so the search does not depend on the
            // current node.
            XPathNavigator root = XmlQueryRuntime.SyncToNavigator(null, context);
            root.MoveToRoot();

            bool found = false;
            ElementContentIterator level1 = default;
            ElementContentIterator level2 = default;
            ElementContentIterator level3 = default;
            ElementContentIterator level4 = default;
            ElementContentIterator level5 = default;
            ElementContentIterator level6 = default;
            ElementContentIterator level7 = default;

            // Walks a fixed seven-step child path depth-first in document order; found stops every
            // loop at the first match, and the value stays "" when the path is absent.
            level1.Create(root, runtime.GetAtomizedName(5), namespaceUri);
            while (!found && level1.MoveNext())
            {
                level2.Create(level1.Current, runtime.GetAtomizedName(13), namespaceUri);
                while (!found && level2.MoveNext())
                {
                    level3.Create(level2.Current, runtime.GetAtomizedName(14), namespaceUri);
                    while (!found && level3.MoveNext())
                    {
                        level4.Create(level3.Current, runtime.GetAtomizedName(15), namespaceUri);
                        while (!found && level4.MoveNext())
                        {
                            level5.Create(level4.Current, runtime.GetAtomizedName(16), namespaceUri);
                            while (!found && level5.MoveNext())
                            {
                                level6.Create(level5.Current, runtime.GetAtomizedName(17), namespaceUri);
                                while (!found && level6.MoveNext())
                                {
                                    level7.Create(level6.Current, runtime.GetAtomizedName(24), namespaceUri);
                                    if (level7.MoveNext())
                                    {
                                        codAslAo = level7.Current.Value;
                                        found = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        output.WriteStringUnchecked(codAslAo);
        output.WriteEndElement();

        output.WriteStartElementLocalName("CodStruttura");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        output.StartElementContentUnchecked();

        string codStruttura = "";
        {
            // Same root-based search over the first four steps of that path, ending in a different
            // leaf element.
            XPathNavigator root = XmlQueryRuntime.SyncToNavigator(null, context);
            root.MoveToRoot();

            bool found = false;
            ElementContentIterator level1 = default;
            ElementContentIterator level2 = default;
            ElementContentIterator level3 = default;
            ElementContentIterator level4 = default;
            ElementContentIterator level5 = default;

            level1.Create(root, runtime.GetAtomizedName(5), namespaceUri);
            while (!found && level1.MoveNext())
            {
                level2.Create(level1.Current, runtime.GetAtomizedName(13), namespaceUri);
                while (!found && level2.MoveNext())
                {
                    level3.Create(level2.Current, runtime.GetAtomizedName(14), namespaceUri);
                    while (!found && level3.MoveNext())
                    {
                        level4.Create(level3.Current, runtime.GetAtomizedName(15), namespaceUri);
                        while (!found && level4.MoveNext())
                        {
                            level5.Create(level4.Current, runtime.GetAtomizedName(25), namespaceUri);
                            if (level5.MoveNext())
                            {
                                codStruttura = level5.Current.Value;
                                found = true;
                            }
                        }
                    }
                }
            }
        }

        // Whitespace in the structure code is normalized before writing.
        output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(codStruttura));
        output.WriteEndElement();

        output.WriteStartElementLocalName("CodSpecializzazione");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
        output.StartElementContentUnchecked();

        // Ordinal, case-sensitive mapping of the contract code: PLS→P, MCA→G, MSP→C, MSA→A, MTI→X,
        // MSZ→Z, MKA→K; any other value, including empty, gives F.
        output.WriteStringUnchecked(!string.Equals(referring_doctor_contratto.Value, "PLS") ? (!string.Equals(referring_doctor_contratto.Value, "MCA") ? (!string.Equals(referring_doctor_contratto.Value, "MSP") ? (!string.Equals(referring_doctor_contratto.Value, "MSA") ? (!string.Equals(referring_doctor_contratto.Value, "MTI") ? (!string.Equals(referring_doctor_contratto.Value, "MSZ") ? (!string.Equals(referring_doctor_contratto.Value, "MKA") ? "F" : "K") : "Z") : "X") : "A") : "C") : "G") : "P");
        output.WriteEndElement();

        // Runs after all three elements are closed, so whatever ag writes follows them in the
        // output.
        MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.ag(runtime, context, io_id_paziente, codRegione, codRegioneAppartenenza, referring_doctor_contratto);
    }
}
