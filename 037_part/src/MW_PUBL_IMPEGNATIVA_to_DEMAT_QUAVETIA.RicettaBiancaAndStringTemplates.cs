/*
 * Writes one prescription detail element and provides string, number and date helpers that stream
 * their results to the XSLT runtime's output writer. Most helpers write to runtime.Output instead
 * of returning values, so a caller that needs a helper's result as a string wraps the call in
 * StartRtfConstruction/EndRtfConstruction and reads the temporary tree's Value. Several helpers
 * (CapitalizeWords, FormatFullName, IsValidDate) compose others this way, keeping the original
 * writer in outerOutput so only the final text reaches the real output. Recursive helpers use no
 * loops: each call handles one character, match or word and passes the rest to the next call.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_QUAVETIA
{
    /// <summary>
    /// Emits a dettaglioPrescrizioneRicettaBianca element whose children always appear in this
    /// fixed order, one per argument. Navigator arguments are read through .Value, so each must be
    /// non-null. For the two list arguments only the first item is used, and an empty list produces
    /// an empty element.
    /// </summary>
    private static void WriteRicettaBiancaDetail(XmlQueryRuntime runtime, XPathNavigator codProdPrest, XPathNavigator descrProdPrest, XPathNavigator codGruppoEquival, XPathNavigator descrGruppoEquival, XPathNavigator nonSost, XPathNavigator codMotivazNonSost, XPathNavigator tdl, IList<XPathNavigator> descTestoLiberoNote, XPathNavigator quantita, XPathNavigator posologia, string durataTrattamento, string modalitaImpiego, string preparazFarmaceutica, XPathNavigator numRipetibilita, IList<XPathNavigator> validitaFarm, string prescrizione1, string prescrizione2)
    {
      XmlQueryOutput output = runtime.Output;
      output.WriteStartElementLocalName("dettaglioPrescrizioneRicettaBianca");
      // The tool prefix is declared on the wrapper so the children inherit it; nothing written
      // here uses the prefix.
      output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
      output.StartElementContentUnchecked();
      // The Unchecked writer calls skip the writer's state checks, so every start, content-start
      // and end call must stay paired and in this order or the emitted XML is malformed.
      output.WriteStartElementUnchecked("codProdPrest");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(codProdPrest.Value);
      output.WriteEndElementUnchecked("codProdPrest");
      output.WriteStartElementUnchecked("descrProdPrest");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(descrProdPrest.Value);
      output.WriteEndElementUnchecked("descrProdPrest");
      output.WriteStartElementUnchecked("codGruppoEquival");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(codGruppoEquival.Value);
      output.WriteEndElementUnchecked("codGruppoEquival");
      output.WriteStartElementUnchecked("descrGruppoEquival");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(descrGruppoEquival.Value);
      output.WriteEndElementUnchecked("descrGruppoEquival");
      output.WriteStartElementUnchecked("nonSost");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(nonSost.Value);
      output.WriteEndElementUnchecked("nonSost");
      output.WriteStartElementUnchecked("codMotivazNonSost");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(codMotivazNonSost.Value);
      output.WriteEndElementUnchecked("codMotivazNonSost");
      output.WriteStartElementUnchecked("tdl");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(tdl.Value);
      output.WriteEndElementUnchecked("tdl");
      output.WriteStartElementUnchecked("descTestoLiberoNote");
      output.StartElementContentUnchecked();
      // Only descTestoLiberoNote and validitaFarm tolerate absent input; a missing note yields
      // <descTestoLiberoNote></descTestoLiberoNote> instead of an error.
      output.WriteStringUnchecked(descTestoLiberoNote.Count > 0 ? descTestoLiberoNote[0].Value : "");
      output.WriteEndElementUnchecked("descTestoLiberoNote");
      output.WriteStartElementUnchecked("quantita");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(quantita.Value);
      output.WriteEndElementUnchecked("quantita");
      output.WriteStartElementUnchecked("posologia");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(posologia.Value);
      output.WriteEndElementUnchecked("posologia");
      output.WriteStartElementUnchecked("durataTrattamento");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(durataTrattamento);
      output.WriteEndElementUnchecked("durataTrattamento");
      output.WriteStartElementUnchecked("modalitaImpiego");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(modalitaImpiego);
      output.WriteEndElementUnchecked("modalitaImpiego");
      output.WriteStartElementUnchecked("preparazFarmaceutica");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(preparazFarmaceutica);
      output.WriteEndElementUnchecked("preparazFarmaceutica");
      output.WriteStartElementUnchecked("numRipetibilita");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(numRipetibilita.Value);
      output.WriteEndElementUnchecked("numRipetibilita");
      output.WriteStartElementUnchecked("validitaFarm");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(validitaFarm.Count > 0 ? validitaFarm[0].Value : "");
      output.WriteEndElementUnchecked("validitaFarm");
      output.WriteStartElementUnchecked("prescrizione1");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(prescrizione1);
      output.WriteEndElementUnchecked("prescrizione1");
      output.WriteStartElementUnchecked("prescrizione2");
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(prescrizione2);
      output.WriteEndElementUnchecked("prescrizione2");
      // Closes the dettaglioPrescrizioneRicettaBianca element opened by
      // WriteStartElementLocalName.
      output.WriteEndElement();
    }

    /// <summary>
    /// Replaces every occurrence of replace in the string with with. Each call writes the text
    /// before the first match plus the replacement, then recurses on the text after that match, so
    /// the recursion depth equals the number of matches. Example: "a-b-c" with "-" and "/" gives
    /// "a/" then "b/" then "c", which is "a/b/c".
    /// </summary>
    private static void ReplaceString(XmlQueryRuntime runtime, string @string, IList<XPathItem> replace, IList<XPathItem> @with)
    {
      XmlQueryOutput output = runtime.Output;
      // Both sequences are flattened to strings on every use, so a multi-item sequence contributes
      // only its string value.
      if (XsltFunctions.Contains(@string, XsltConvert.ToString(replace))) {
        output.WriteString(XsltFunctions.SubstringBefore(@string, XsltConvert.ToString(replace)));
        output.WriteString(XsltConvert.ToString(@with));
        ReplaceString(runtime, XsltFunctions.SubstringAfter(@string, XsltConvert.ToString(replace)), replace, @with);
      } else {
        output.WriteString(@string);
      }
    }

    /// <summary>
    /// Writes the string with each CRLF pair replaced by an empty br element. A lone LF or CR is
    /// not matched and passes through as text. Example: "a\r\nb" gives "a", &lt;br/&gt;, "b".
    /// </summary>
    private static void ReplaceNewlineWithBr(XmlQueryRuntime runtime, string @string)
    {
      XmlQueryOutput output = runtime.Output;
      if (XsltFunctions.Contains(@string, "\r\n")) {
        output.WriteString(XsltFunctions.SubstringBefore(@string, "\r\n"));
        output.WriteStartElementLocalName("br");
        output.WriteEndElement();
        ReplaceNewlineWithBr(runtime, XsltFunctions.SubstringAfter(@string, "\r\n"));
      } else {
        output.WriteString(@string);
      }
    }

    /// <summary>
    /// Only the 26 ASCII letters are mapped; accented or other non-ASCII letters such as "è" pass
    /// through unchanged.
    /// </summary>
    private static void ToUpperCase(XmlQueryRuntime runtime, string @string)
    {
      XmlQueryOutput output = runtime.Output;
      output.WriteStringUnchecked(XsltFunctions.Translate(@string, "abcdefghijklmnopqrstuvwxyz", "ABCDEFGHIJKLMNOPQRSTUVWXYZ"));
    }

    /// <summary>
    /// Mirror of ToUpperCase with the same ASCII-only mapping.
    /// </summary>
    private static void ToLowerCase(XmlQueryRuntime runtime, string @string)
    {
      XmlQueryOutput output = runtime.Output;
      output.WriteStringUnchecked(XsltFunctions.Translate(@string, "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "abcdefghijklmnopqrstuvwxyz"));
    }

    /// <summary>
    /// Strips repeated copies of a prefix. Example: "000123" with "0" recurses three times, leaving
    /// "123". Each recursive call gets the shortened text wrapped in a new text-node navigator,
    /// because the parameters are navigators and not strings.
    /// </summary>
    private static void RemoveLeading(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove)
    {
      XmlQueryOutput output = runtime.Output;
      if (XsltFunctions.StartsWith(@string.Value, substring_to_remove.Value)) {
        RemoveLeading(runtime, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(@string.Value, substring_to_remove.Value), @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"));
      } else {
        output.WriteString(@string.Value);
      }
    }

    /// <summary>
    /// Like RemoveLeading, but it stops once the string is no longer than final_length. Example:
    /// "000123", "0", 4 gives "00123" (5 &gt; 4), then "0123", whose length 4 is not below 4, so
    /// "0123" is written.
    /// </summary>
    private static void RemoveLeadingToLength(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove, XPathNavigator final_length)
    {
      XmlQueryOutput output = runtime.Output;
      if (XsltFunctions.StartsWith(@string.Value, substring_to_remove.Value) && (XsltConvert.ToDouble(final_length.Value) < XsltConvert.ToDouble(@string.Value.Length))) {
        RemoveLeadingToLength(runtime, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(@string.Value, substring_to_remove.Value), @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(final_length.Value, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"));
      } else {
        output.WriteString(@string.Value);
      }
    }

    /// <summary>
    /// Strips repeated copies of a suffix. Example: "12.00" with "0" gives "12.0", then "12.",
    /// which no longer ends in "0".
    /// </summary>
    private static void RemoveTrailing(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove)
    {
      XmlQueryOutput output = runtime.Output;
      // Substring from position len - sublen + 1 (1-based, no length) takes the last sublen
      // characters, e.g. "12.00" from position 5 gives "0".
      if ((substring_to_remove.Value == XsltFunctions.Substring(@string.Value, (XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length)) + 1d))) {
        // Substring(1, len - sublen) is the string with that suffix cut off.
        RemoveTrailing(runtime, runtime.TextRtfConstruction(XsltFunctions.Substring(@string.Value, 1d, XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length)), @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"));
      } else {
        output.WriteString(@string.Value);
      }
    }

    /// <summary>
    /// Combines the suffix test of RemoveTrailing with the length limit of RemoveLeadingToLength,
    /// so stripping stops when the string is no longer than final_length.
    /// </summary>
    private static void RemoveTrailingToLength(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove, XPathNavigator final_length)
    {
      XmlQueryOutput output = runtime.Output;
      if (((substring_to_remove.Value == XsltFunctions.Substring(@string.Value, (XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length)) + 1d)) && (XsltConvert.ToDouble(final_length.Value) < XsltConvert.ToDouble(@string.Value.Length)))) {
        RemoveTrailingToLength(runtime, runtime.TextRtfConstruction(XsltFunctions.Substring(@string.Value, 1d, XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length)), @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(final_length.Value, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl"));
      } else {
        output.WriteString(@string.Value);
      }
    }

    /// <summary>
    /// Left-pads by prepending pad_char one character per recursive call until the length reaches
    /// final_length. Because pad_char is a double, it passes the single-character test only when it
    /// converts to one digit (0 to 9). Example: "42", 5, 0 gives "042", "0042", "00042".
    /// </summary>
    private static void PadLeft(XmlQueryRuntime runtime, IList<XPathItem> @string, double final_length, double pad_char)
    {
      XmlQueryOutput output = runtime.Output;
      XmlQueryItemSequence padded = null;
      // Any pad value whose string form is not exactly one character (10, -1, NaN) leaves the
      // input unpadded.
      if ((XsltConvert.ToString(pad_char).Length != 1)) {
        output.WriteString(XsltConvert.ToString(@string));
      } else {
        if ((XsltConvert.ToDouble(XsltConvert.ToString(@string).Length) < final_length)) {
          // The padded string is wrapped into a one-item sequence because the recursive call takes
          // a sequence, not a string.
          padded = XmlQueryItemSequence.CreateOrReuse(padded, (XPathItem) XmlILStorageConverter.StringToAtomicValue((XsltConvert.ToString(pad_char) + XsltConvert.ToString(@string)), 0, runtime));
          PadLeft(runtime, padded, final_length, pad_char);
        } else {
          output.WriteString(XsltConvert.ToString(@string));
        }
      }
    }

    /// <summary>
    /// Right-pads by appending one pad_char per recursive call. The stop condition is the
    /// relational comparison of the current length with final_length below; a pad_char whose string
    /// value is not one character long leaves the string as is.
    /// </summary>
    private static void PadRight(XmlQueryRuntime runtime, string @string, IList<XPathItem> final_length, IList<XPathItem> pad_char)
    {
      XmlQueryOutput output = runtime.Output;
      XmlQueryItemSequence currentLength = null;
      if ((XsltConvert.ToString(pad_char).Length != 1)) {
        output.WriteString(@string);
      } else {
        // The current length is boxed as a one-item sequence so it can be compared with the
        // final_length sequence using XPath general comparison rules.
        currentLength = XmlQueryItemSequence.CreateOrReuse(currentLength, (XPathItem) XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(@string.Length), 1, runtime));
        if (runtime.XsltFunctions.RelationalOperator(2d, currentLength, final_length)) {
          PadRight(runtime, (@string + XsltConvert.ToString(pad_char)), final_length, pad_char);
        } else {
          output.WriteString(@string);
        }
      }
    }

    /// <summary>
    /// Uppercases the first character of each space-separated word and lowercases the rest. The
    /// first step works on the whole remaining text, so every later word is already lowercased
    /// before its own recursive call capitalizes its first letter. Example: "mario ROSSI" becomes
    /// "Mario rossi", then "Mario " plus the result for "rossi", which is "Rossi".
    /// </summary>
    private static void CapitalizeWords(XmlQueryRuntime runtime, string input_string)
    {
      XmlQueryOutput output = runtime.Output;
      // The case helpers write into this temporary tree, so their combined output can be read back
      // as one string.
      runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl", out output);
      ToUpperCase(runtime, XsltFunctions.Substring(input_string, 1d, 1d));
      ToLowerCase(runtime, XsltFunctions.Substring(input_string, 2d));
      XPathNavigator capitalized = runtime.EndRtfConstruction(out output);
      // When nothing follows the first space (one word or a trailing space), the whole capitalized
      // text is written as is.
      if ((XsltFunctions.SubstringAfter(capitalized.Value, " ").Length != 0)) {
        output.WriteStringUnchecked(XsltFunctions.SubstringBefore(capitalized.Value, " "));
        output.WriteStringUnchecked(" ");
        // The current writer is saved before the nested temporary tree replaces output, so the
        // recursive result can be written to it afterwards.
        XmlQueryOutput outerOutput = output;
        runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl", out output);
        CapitalizeWords(runtime, XsltFunctions.SubstringAfter(capitalized.Value, " "));
        outerOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
      } else {
        output.WriteStringUnchecked(capitalized.Value);
      }
    }

    /// <summary>
    /// Builds "SURNAME Name": the surname is whitespace-normalized and uppercased, and the first
    /// name is normalized and passed through CapitalizeWords. Example: "  rossi " and "mario
    /// bianca" give "ROSSI Mario Bianca".
    /// </summary>
    private static void FormatFullName(XmlQueryRuntime runtime, XPathNavigator cognome, XPathNavigator nome)
    {
      XmlQueryOutput output = runtime.Output;
      XmlQueryOutput outerOutput = output;
      runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl", out output);
      ToUpperCase(runtime, XsltFunctions.NormalizeSpace(cognome.Value));
      XPathNavigator formattedSurname = runtime.EndRtfConstruction(out output);
      runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl", out output);
      CapitalizeWords(runtime, XsltFunctions.NormalizeSpace(nome.Value));
      XPathNavigator formattedName = runtime.EndRtfConstruction(out output);
      // The surname text is read here, before the separator is built, so the final concatenation
      // is surname, separator, first name.
      string surnameValue = formattedSurname.Value;
      runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl", out output);
      // The separating space is produced only when both parts are non-blank, so a missing surname
      // or first name leaves no stray leading or trailing space.
      if (((XsltFunctions.NormalizeSpace(formattedSurname.Value).Length > 0) && (XsltFunctions.NormalizeSpace(formattedName.Value).Length > 0))) {
        output.WriteStringUnchecked(" ");
      }
      outerOutput.WriteStringUnchecked((surnameValue + runtime.EndRtfConstruction(out output).Value + formattedName.Value));
    }

    /// <summary>
    /// Writes two uppercase hex digits per character, handling one character per recursive call; an
    /// empty string writes nothing.
    /// </summary>
    private static void ToHex(XmlQueryRuntime runtime, string @string)
    {
      XmlQueryOutput output = runtime.Output;
      if ((@string.Length == 0)) {
        return;
      }
      XPathNavigator hexDigits = runtime.TextRtfConstruction("0123456789ABCDEF", @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl");
      // The character's code is its position in this table of printable ASCII (starting with the
      // space, code 32), counted as the length of the text before it, plus 32. Example: for "A",
      // 33 characters precede it, so charCode is 65. A character missing from the table gives an
      // empty prefix and is treated as 32.
      double charCode = XsltConvert.ToDouble(XsltFunctions.SubstringBefore(runtime.TextRtfConstruction(" !\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~", @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl").Value, XsltFunctions.Substring(@string, 1d, 1d)).Length) + 32d;
      // The 1-based substring positions pick the digits: 65 gives floor(65/16)+1 = 5, which is
      // "4", and 65 mod 16 + 1 = 2, which is "1", so "A" is written as "41".
      output.WriteString((XsltFunctions.Substring(hexDigits.Value, (Math.Floor((charCode / 16d)) + 1d), 1d) + XsltFunctions.Substring(hexDigits.Value, ((charCode % 16d) + 1d), 1d)));
      if ((@string.Length > 1)) {
        ToHex(runtime, XsltFunctions.Substring(@string, 2d));
      }
    }

    /// <summary>
    /// Keeps only the digits.
    /// </summary>
    private static void DigitsOnly(XmlQueryRuntime runtime, XPathNavigator @string)
    {
      XmlQueryOutput output = runtime.Output;
      // The inner translate deletes the digits, leaving exactly the characters to drop; the outer
      // translate then deletes those. Example: "12-34a" gives inner "-a", and outer "1234".
      output.WriteStringUnchecked(XsltFunctions.Translate(@string.Value, XsltFunctions.Translate(@string.Value, "0123456789", ""), ""));
    }

    /// <summary>
    /// Same two-step translate as DigitsOnly, with not_digits_allowed added to the kept set.
    /// Example: "1.5 kg" with "." gives "1.5".
    /// </summary>
    private static void DigitsAndAllowed(XmlQueryRuntime runtime, XPathNavigator @string, string not_digits_allowed)
    {
      XmlQueryOutput output = runtime.Output;
      output.WriteStringUnchecked(XsltFunctions.Translate(@string.Value, XsltFunctions.Translate(@string.Value, ("0123456789" + not_digits_allowed), ""), ""));
    }

    /// <summary>
    /// Writes "true" when the string is not blank and contains only digits and whitespace. Digits
    /// become spaces, so after normalizing, anything left is a non-digit. Example: "123" gives
    /// "true"; "1.5", "-1" and "" give "false".
    /// </summary>
    private static void IsNumber(XmlQueryRuntime runtime, string @string)
    {
      XmlQueryOutput output = runtime.Output;
      output.WriteString(((XsltFunctions.NormalizeSpace(@string) != "") ? ((XsltFunctions.NormalizeSpace(XsltFunctions.Translate(@string, "0123456789", "          ")) != "") ? "false" : "true") : "false"));
    }

    /// <summary>
    /// Writes the text after the last space; if that text has no space, it continues after the last
    /// comma. Example: "via Roma, 12,b" gives "12,b", then "b". When nothing follows the last
    /// space, as in "abc ", the comma search still runs on the text from before that space.
    /// </summary>
    private static void LastWord(XmlQueryRuntime runtime, string @string)
    {
      XmlQueryOutput output = runtime.Output;
      if ((XsltFunctions.SubstringAfter(@string, " ").Length != 0)) {
        LastWord(runtime, XsltFunctions.SubstringAfter(@string, " "));
        return;
      }
      if ((XsltFunctions.SubstringAfter(@string, ",").Length != 0)) {
        LastWord(runtime, XsltFunctions.SubstringAfter(@string, ","));
        return;
      }
      output.WriteString(@string);
    }

    /// <summary>
    /// Writes "true" when the first character of a non-blank string is a digit. Because the first
    /// character is translated and then normalized, a leading whitespace character also yields
    /// "true" whenever the string is not blank.
    /// </summary>
    private static void StartsWithDigit(XmlQueryRuntime runtime, XPathNavigator @string)
    {
      XmlQueryOutput output = runtime.Output;
      output.WriteStringUnchecked(((XsltFunctions.NormalizeSpace(@string.Value) != "") ? ((XsltFunctions.NormalizeSpace(XsltFunctions.Translate(XsltFunctions.Substring(@string.Value, 1d, 1d), "0123456789", "          ")) != "") ? "false" : "true") : "false"));
    }

    /// <summary>
    /// Writes "true" or "false" for a yyyy-mm-dd value: exactly 10 characters, numeric year at 1 to
    /// 4, month 1 to 12 at 6 to 7, and day at 9 to 10 within the month's limit. The characters at
    /// positions 5 and 8 are not checked, and February accepts up to 29 days in any year. Example:
    /// "2024-04-31" fails because April allows 30 days.
    /// </summary>
    private static void IsValidDate(XmlQueryRuntime runtime, IList<XPathItem> data_mw)
    {
      XmlQueryOutput output = runtime.Output;
      XmlQueryOutput outerOutput = output;
      XmlQueryItemSequence emptyString = null;
      // The empty string is held as a one-item sequence so it can be compared with the input
      // sequence using XPath equality.
      emptyString = XmlQueryItemSequence.CreateOrReuse(emptyString, (XPathItem) XmlILStorageConverter.StringToAtomicValue("", 0, runtime));
      string result = "false";
      // XPath general equality is true if any input item equals "", so an empty value is rejected
      // here.
      if (runtime.XsltFunctions.EqualityOperator(0d, data_mw, emptyString)) {
        result = "false";
      } else if ((XsltConvert.ToString(data_mw).Length != 10)) {
        result = "false";
      } else {
        string month = XsltFunctions.Substring(XsltConvert.ToString(data_mw), 6d, 2d);
        string day = XsltFunctions.Substring(XsltConvert.ToString(data_mw), 9d, 2d);
        runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl", out output);
        IsNumber(runtime, XsltFunctions.Substring(XsltConvert.ToString(data_mw), 1d, 4d));
        // Each IsNumber call writes into a temporary tree and is read back, so its "true" or
        // "false" never reaches the real output; only result is written, once, through
        // outerOutput.
        string yearValid = (runtime.EndRtfConstruction(out output).Value != "false") ? "true" : "false";
        if (yearValid == "true") {
          runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl", out output);
          IsNumber(runtime, month);
          string monthValid = (runtime.EndRtfConstruction(out output).Value != "false") ? ((!(XsltConvert.ToDouble(month) < 1d) && !(XsltConvert.ToDouble(month) > 12d)) ? "true" : "false") : "false";
          if (monthValid == "true") {
            runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl", out output);
            IsNumber(runtime, day);
            string dayValid;
            if (runtime.EndRtfConstruction(out output).Value == "false") {
              dayValid = "false";
            } else if (XsltConvert.ToDouble(day) < 1d) {
              dayValid = "false";
            } else if ((XsltConvert.ToDouble(month) == 2d) && (XsltConvert.ToDouble(day) > 29d)) {
              dayValid = "false";
            } else if (((XsltConvert.ToDouble(month) == 4d) || (XsltConvert.ToDouble(month) == 6d) || (XsltConvert.ToDouble(month) == 9d) || (XsltConvert.ToDouble(month) == 11d)) && (XsltConvert.ToDouble(day) > 30d)) {
              dayValid = "false";
            } else {
              dayValid = !(XsltConvert.ToDouble(day) > 31d) ? "true" : "false";
            }
            if (dayValid == "true") {
              result = "true";
            }
          }
        }
      }
      // Exactly one "true" or "false" is written per call, whichever branch ran.
      outerOutput.WriteStringUnchecked(result);
    }

    /// <summary>
    /// Reorders yyyy-mm-dd into dd-mm-yyyy, e.g. "2024-03-15" becomes "15-03-2024". Only the fixed
    /// positions are read, so any time part after the tenth character is ignored.
    /// </summary>
    private static void FormatDateDdMmYyyy(XmlQueryRuntime runtime, IList<XPathItem> data_mw)
    {
      XmlQueryOutput output = runtime.Output;
      XmlQueryOutput outerOutput = output;
      StringConcat concat = default(StringConcat);
      string result;
      // The length test uses the normalized text, but the substrings are taken from the raw text,
      // so leading spaces shift the picked positions. Anything shorter than 10 characters after
      // normalizing yields an empty string.
      if ((XsltFunctions.NormalizeSpace(XsltConvert.ToString(data_mw)).Length >= 10)) {
        concat.Clear();
        concat.Concat(XsltFunctions.Substring(XsltConvert.ToString(data_mw), 9d, 2d));
        concat.Concat("-");
        concat.Concat(XsltFunctions.Substring(XsltConvert.ToString(data_mw), 6d, 2d));
        concat.Concat("-");
        concat.Concat(XsltFunctions.Substring(XsltConvert.ToString(data_mw), 1d, 4d));
        result = concat.GetResult();
      } else {
        result = "";
      }
      outerOutput.WriteStringUnchecked(result);
    }

    /// <summary>
    /// Turns yyyy-mm-dd into a yyyyMMdd000000 stamp with the time part forced to zeros; a blank
    /// value writes nothing at all, not even an empty string.
    /// </summary>
    private static void FormatDateTimestamp(XmlQueryRuntime runtime, string data_mw)
    {
      XmlQueryOutput output = runtime.Output;
      if ((XsltFunctions.NormalizeSpace(data_mw).Length > 0)) {
        // Example: "2024-03-15" gives "2024" + "03" + "15" + "000000", which is "20240315000000".
        // Shorter input produces a shorter stamp, because substring clamps to the available
        // characters.
        output.WriteStringUnchecked((XsltFunctions.Substring(data_mw, 1d, 4d) + XsltFunctions.Substring(data_mw, 6d, 2d) + XsltFunctions.Substring(data_mw, 9d, 2d) + "000000"));
      }
    }
}
