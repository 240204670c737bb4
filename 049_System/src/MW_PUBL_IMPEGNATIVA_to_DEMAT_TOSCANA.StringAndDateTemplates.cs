/*
 * Provides string helpers that write their results to the runtime's output: recursive
 * find-and-replace, character filters, fixed-position date reformatting and digit extraction.
 * Replace and filter routines handle one step per call and recurse on the rest of the string,
 * passed as a new one-item sequence. Filter routines redirect output into a result-tree fragment
 * so that each character's result can be captured as a string and added to an accumulated prefix.
 * That prefix is written only once the remaining input is empty.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {

    /// <summary>
    /// Writes the text before the first sFrom, then sTo, then recurses on the text after it. For
    /// example, "a-b-c" with "-" and "+" writes "a", "+", "b", "+", "c".
    /// </summary>
    private static void replAll(XmlQueryRuntime runtime, IList<XPathItem> sString, IList<XPathItem> sFrom, string sTo) {
      XmlQueryOutput output = runtime.Output;
      XmlQueryItemSequence LV111 = null;

      // If sFrom is not present, the remaining text is written unchanged, which ends the
      // recursion.
      if (XsltFunctions.Contains(XsltConvert.ToString(sString), XsltConvert.ToString(sFrom))) {
        output.WriteString(XsltFunctions.SubstringBefore(XsltConvert.ToString(sString), XsltConvert.ToString(sFrom)));
        output.WriteString(sTo);
        LV111 = XmlQueryItemSequence.CreateOrReuse(LV111, (XPathItem) XmlILStorageConverter.StringToAtomicValue(XsltFunctions.SubstringAfter(XsltConvert.ToString(sString), XsltConvert.ToString(sFrom)), 0, runtime));
        replAll(runtime, LV111, sFrom, sTo);
        return;
      }
      output.WriteString(XsltConvert.ToString(sString));
    }

    /// <summary>
    /// Works the same way as replAll but with plain string arguments, and it returns the text
    /// unchanged when there is nothing to match.
    /// </summary>
    private static void replXmlWithArg(XmlQueryRuntime runtime, IList<XPathItem> text, string replace, string by) {
      XmlQueryOutput output = runtime.Output;
      XsltLibrary funcs_XsltLibrary = runtime.XsltFunctions;

      // An empty text or an empty replace string skips replacement. An empty pattern would match
      // at every position without consuming any input.
      if (funcs_XsltLibrary.EqualityOperator(0d, text, (IList<XPathItem>) (XmlQueryItemSequence.CreateOrReuse(null, (XPathItem) XmlILStorageConverter.StringToAtomicValue("", 0, runtime)))) || string.Equals(replace, "") || replace.Length == 0) {
        output.WriteString(XsltConvert.ToString(text));
      } else {
        XmlQueryItemSequence LV112 = null;

        if (XsltFunctions.Contains(XsltConvert.ToString(text), replace)) {
          output.WriteString(XsltFunctions.SubstringBefore(XsltConvert.ToString(text), replace));
          output.WriteString(by);
          LV112 = XmlQueryItemSequence.CreateOrReuse(LV112, (XPathItem) XmlILStorageConverter.StringToAtomicValue(XsltFunctions.SubstringAfter(XsltConvert.ToString(text), replace), 0, runtime));
          replXmlWithArg(runtime, LV112, replace, by);
          return;
        }
        output.WriteString(XsltConvert.ToString(text));
      }
    }

    /// <summary>
    /// Entry point for error-message sanitizing, which wraps the single node in a sequence and
    /// starts with an empty prefix.
    /// </summary>
    private static void msg_error(XmlQueryRuntime runtime, XPathNavigator str) {
      XmlQueryOutput output = runtime.Output;

      msg_errorInternal(runtime, "", XmlQueryNodeSequence.CreateOrReuse(null, str));
    }

    /// <summary>
    /// Builds the result character by character in prefisso. Input "a_b" would produce "ab",
    /// because '_' is not in the allowed set.
    /// </summary>
    private static void msg_errorInternal(XmlQueryRuntime runtime, string prefisso, IList<XPathItem> str) {
      XmlQueryOutput output = runtime.Output;
      XsltLibrary funcs_XsltLibrary = runtime.XsltFunctions;

      // Once the remaining string equals "", the accumulated prefix is the whole result and is
      // written in one call.
      if (funcs_XsltLibrary.EqualityOperator(0d, str, (IList<XPathItem>) (XmlQueryItemSequence.CreateOrReuse(null, (XPathItem) XmlILStorageConverter.StringToAtomicValue("", 0, runtime))))) {
        output.WriteString(prefisso);
      } else {
        XmlQueryItemSequence LV113 = null;

        XmlQueryRuntime LV114 = runtime;
        string LV115 = prefisso;

        // Output is redirected to a fragment so that sanitizeCharInternal's output for the first
        // character (XPath substring is 1-based) is captured and appended to the prefix.
        // EndRtfConstruction hands back the previous output through the out parameter.
        runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
        sanitizeCharInternal(runtime, XsltFunctions.Substring(XsltConvert.ToString(str), 1d, 1d));
        LV115 = string.Concat(LV115, runtime.EndRtfConstruction(out output).Value);

        // Recurses on everything from the second character onward.
        LV113 = XmlQueryItemSequence.CreateOrReuse(LV113, (XPathItem) XmlILStorageConverter.StringToAtomicValue(XsltFunctions.Substring(XsltConvert.ToString(str), 2d), 0, runtime));
        msg_errorInternal(LV114, LV115, LV113);
        return;
      }
    }

    /// <summary>
    /// Writes the character only if it is a space, an ASCII letter or a digit. Otherwise it writes
    /// nothing.
    /// </summary>
    private static void sanitizeCharInternal(XmlQueryRuntime runtime, string carattere) {
      XmlQueryOutput output = runtime.Output;

      if (XsltFunctions.Contains(runtime.TextRtfConstruction(" 01234568789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz", @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value, carattere)) {
        output.WriteStringUnchecked(carattere);
      }
    }

    /// <summary>
    /// Uses only the first node. Characters 1–4, 6–7 and 9–10 are concatenated, so the separators
    /// at positions 5 and 8 are dropped. An empty or missing value writes nothing.
    /// </summary>
    private static void compDateYYYYMMDD(XmlQueryRuntime runtime, IList<XPathNavigator> data_mw) {
      XmlQueryOutput output = runtime.Output;

      if ((0 >= data_mw.Count ? "" : data_mw[0].Value).Length > 0) {
        output.WriteStringUnchecked(string.Concat((XsltFunctions.Substring((0 >= data_mw.Count ? "" : data_mw[0].Value), 1d, 4d)), (XsltFunctions.Substring((0 >= data_mw.Count ? "" : data_mw[0].Value), 6d, 2d)), (XsltFunctions.Substring((0 >= data_mw.Count ? "" : data_mw[0].Value), 9d, 2d))));
      }
    }

    /// <summary>
    /// Keeps characters 1–2, 4–5 and 7–8 of the first node and drops positions 3 and 6, so
    /// "12:34:56" becomes "123456". An empty value writes nothing.
    /// </summary>
    private static void compDateDDMMYYYY(XmlQueryRuntime runtime, IList<XPathNavigator> ora_mw) {
      XmlQueryOutput output = runtime.Output;

      if ((0 >= ora_mw.Count ? "" : ora_mw[0].Value).Length > 0) {
        output.WriteStringUnchecked(string.Concat((XsltFunctions.Substring((0 >= ora_mw.Count ? "" : ora_mw[0].Value), 1d, 2d)), (XsltFunctions.Substring((0 >= ora_mw.Count ? "" : ora_mw[0].Value), 4d, 2d)), (XsltFunctions.Substring((0 >= ora_mw.Count ? "" : ora_mw[0].Value), 7d, 2d))));
      }
    }

    /// <summary>
    /// Entry point for message sanitizing. It converts the nodes to items and starts with an empty
    /// prefix.
    /// </summary>
    private static void msg_sanitize(XmlQueryRuntime runtime, IList<XPathNavigator> str) {
      XmlQueryOutput output = runtime.Output;

      msg_sanitizeInternal(runtime, "", XmlILStorageConverter.NavigatorsToItems(str));
    }

    /// <summary>
    /// Follows the same recursion as msg_errorInternal, but it filters each character through
    /// sanitizeMsgCharInternal.
    /// </summary>
    private static void msg_sanitizeInternal(XmlQueryRuntime runtime, string prefisso, IList<XPathItem> str) {
      XmlQueryOutput output = runtime.Output;
      XsltLibrary funcs_XsltLibrary = runtime.XsltFunctions;

      if (funcs_XsltLibrary.EqualityOperator(0d, str, (IList<XPathItem>) (XmlQueryItemSequence.CreateOrReuse(null, (XPathItem) XmlILStorageConverter.StringToAtomicValue("", 0, runtime))))) {
        output.WriteString(prefisso);
      } else {
        XmlQueryItemSequence LV116 = null;

        XmlQueryRuntime LV117 = runtime;
        string LV118 = prefisso;

        runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl", out output);
        sanitizeMsgCharInternal(runtime, XsltFunctions.Substring(XsltConvert.ToString(str), 1d, 1d));
        LV118 = string.Concat(LV118, runtime.EndRtfConstruction(out output).Value);

        LV116 = XmlQueryItemSequence.CreateOrReuse(LV116, (XPathItem) XmlILStorageConverter.StringToAtomicValue(XsltFunctions.Substring(XsltConvert.ToString(str), 2d), 0, runtime));
        msg_sanitizeInternal(LV117, LV118, LV116);
        return;
      }
    }

    /// <summary>
    /// Uses the same whitelist as sanitizeCharInternal and also allows the listed ASCII
    /// punctuation.
    /// </summary>
    private static void sanitizeMsgCharInternal(XmlQueryRuntime runtime, string carattere) {
      XmlQueryOutput output = runtime.Output;

      if (XsltFunctions.Contains(runtime.TextRtfConstruction(" !\"#$%&'()*+,-./:;<=>?@{|}~01234568789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz", @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA.xsl").Value, carattere)) {
        output.WriteStringUnchecked(carattere);
      }
    }

    private static void Venti(XmlQueryRuntime runtime, IList<XPathNavigator> @string) {
      XmlQueryOutput output = runtime.Output;

      // The inner translate deletes the digits and leaves only non-digit characters. The outer
      // translate then deletes those, so only the digits remain. "A1-2b3" gives "A-b" and then
      // "123".
      output.WriteStringUnchecked(XsltFunctions.Translate((0 >= @string.Count ? "" : @string[0].Value), XsltFunctions.Translate((0 >= @string.Count ? "" : @string[0].Value), "0123456789", ""), ""));
    }
}
