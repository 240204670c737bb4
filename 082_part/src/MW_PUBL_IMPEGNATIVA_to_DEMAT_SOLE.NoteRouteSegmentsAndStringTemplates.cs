public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE
{
    /// <summary>
    /// Writes an NTE element only when the string value of comment is non-empty; an empty or absent
    /// comment produces no output at all. NTE.2 is always the literal "P", NTE.3 the comment text,
    /// and NTE.4 a CE pair of the type code and description passed in. The start tag goes through
    /// the checked writer and everything inside it through the unchecked writers.
    /// </summary>
    private static void k(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> comment, string comment_type_code, string comment_type_description)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        if ((System.Xml.Xsl.Runtime.XsltConvert.ToString(comment).Length > 0))
        {
            __output.WriteStartElement("", "NTE", "urn:hl7-org:v2xml");
            __output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
            __output.StartElementContentUnchecked();
            __output.WriteStartElementUnchecked("", "NTE.2", "urn:hl7-org:v2xml");
            __output.StartElementContentUnchecked();
            __output.WriteStringUnchecked("P");
            __output.WriteEndElementUnchecked("", "NTE.2", "urn:hl7-org:v2xml");
            __output.WriteStartElementUnchecked("", "NTE.3", "urn:hl7-org:v2xml");
            __output.StartElementContentUnchecked();
            __output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltConvert.ToString(comment));
            __output.WriteEndElementUnchecked("", "NTE.3", "urn:hl7-org:v2xml");
            __output.WriteStartElementUnchecked("", "NTE.4", "urn:hl7-org:v2xml");
            __output.StartElementContentUnchecked();
            __output.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            __output.StartElementContentUnchecked();
            __output.WriteStringUnchecked(comment_type_code);
            __output.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            __output.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
            __output.StartElementContentUnchecked();
            __output.WriteStringUnchecked(comment_type_description);
            __output.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
            __output.WriteEndElementUnchecked("", "NTE.4", "urn:hl7-org:v2xml");
            __output.WriteEndElement();
        }
    }

    /// <summary>
    /// Builds one RXO element from the prescription fields; only codice_aic, descrizione,
    /// posologia, quantita_prodotto and numero_ripetibilita are read here, and every field, tdl
    /// included, is handed on to the TDL helper. The element is opened at the start and closed only
    /// after that helper returns, so whatever the helper writes lands inside RXO.
    /// </summary>
    private static void l(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, System.Xml.XPath.XPathNavigator __node, double quantita_prodotto, System.Xml.XPath.XPathNavigator codice_aic, System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> descrizione, System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> posologia, System.Xml.XPath.XPathNavigator quantity, System.Xml.XPath.XPathNavigator nota_aifa, System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> codice_atc, System.Xml.XPath.XPathNavigator non_sostituibile, System.Xml.XPath.XPathNavigator codice_equivalenza, System.Xml.XPath.XPathNavigator nome_equivalenza, System.Xml.XPath.XPathNavigator codice_motivazione, System.Xml.XPath.XPathNavigator motivazione, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> numero_ripetibilita, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> tdl)
    {
        System.Xml.Xsl.Runtime.ElementContentIterator firstIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator secondIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        __output.WriteStartElement("", "RXO", "urn:hl7-org:v2xml");
        __output.WriteNamespaceDeclaration("tool", "http://tools.example/xslt-tools");
        __output.StartElementContentUnchecked();
        __output.WriteStartElementUnchecked("", "RXO.1", "urn:hl7-org:v2xml");
        __output.StartElementContentUnchecked();
        __output.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
        __output.StartElementContentUnchecked();
        // CE.1 takes the AIC value as-is, and CE.3 below is filled with "AIC" only when that value
        // has non-whitespace content.
        __output.WriteStringUnchecked(codice_aic.Value);
        __output.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
        __output.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
        __output.StartElementContentUnchecked();
        // The description is chosen in priority order: a fixed text when codice_aic itself equals
        // the first code; otherwise a second fixed text if any matching child of __node has the
        // second code; otherwise a third if one has the third code; otherwise the first
        // descrizione item.
        string description;
        if (string.Equals(codice_aic.Value, "983790294"))
        {
            description = "ESECUZIONE TAMPONE RAPIDO RICONOSCIUTO UE PER COVID-19 A STUDENTI DI SCUOLE SECONDARIE DI I E II GRADO SU PRESCRIZIONE PLS O MMG (A CARICO SSN)";
        } // end if
        else
        {
            bool foundCombined = false;
            // Scans element children of __node selected by the two atomized names and stops at the
            // first whose value equals the code; the second scan below repeats the same walk with
            // a fresh iterator for a different code.
            firstIterator.Create(__node, __resData.GetAtomizedName(86), __resData.GetAtomizedName(1));
            while (firstIterator.MoveNext())
            {
                if (string.Equals(firstIterator.Current.Value, "984144384"))
                {
                    foundCombined = true;
                    break;
                }
            }

            if (foundCombined)
            {
                description = "TAMPONE RAPIDO UE*COVID19 STUDENTI PRIMARIE E SECOND I II SU PRESCRIZIONE PLS O MMG (A CARICO SSN)";
            }
            else
            {
                bool foundPrimary = false;
                secondIterator.Create(__node, __resData.GetAtomizedName(86), __resData.GetAtomizedName(1));
                while (secondIterator.MoveNext())
                {
                    if (string.Equals(secondIterator.Current.Value, "983800602"))
                    {
                        foundPrimary = true;
                        break;
                    }
                }

                if (foundPrimary)
                {
                    description = "ESECUZIONE TAMPONE RAPIDO RICONOSCIUTO UE PER COVID-19 A STUDENTI DI SCUOLE PRIMARIE SU PRESCRIZIONE PLS O MMG (A CARICO SSN)";
                }
                else
                {
                    // Starting at -1 and incrementing yields index 0, so this takes the first
                    // descrizione node, or the empty string when the list is empty.
                    int descriptionIndex = -1;
                    descriptionIndex++;
                    description = ((descriptionIndex >= descrizione.Count) ? "" : descrizione[descriptionIndex].Value);
                }
            }
        } // end else
        __output.WriteStringUnchecked(description);
        __output.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
        __output.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
        __output.StartElementContentUnchecked();
        // NormalizeSpace makes a whitespace-only AIC count as empty, so "  " gives an empty CE.3
        // while "012345" gives "AIC".
        __output.WriteStringUnchecked((System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(codice_aic.Value).Length <= 0) ? "" : "AIC");
        __output.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
        __output.WriteEndElementUnchecked("", "RXO.1", "urn:hl7-org:v2xml");
        // RXO.6 (quantity) and RXO.13 (repeatability) are mutually exclusive: the first is written
        // when bianca returns false, the second when it returns true.
        if (!bianca(__resData))
        {
            __output.WriteStartElementUnchecked("", "RXO.6", "urn:hl7-org:v2xml");
            __output.StartElementContentUnchecked();
            __output.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
            __output.StartElementContentUnchecked();
            // The quantity is a double, so it is formatted with XPath number-to-string rules: 2
            // prints as "2" and NaN as "NaN".
            __output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltConvert.ToString(quantita_prodotto));
            __output.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
            __output.WriteEndElementUnchecked("", "RXO.6", "urn:hl7-org:v2xml");
        } // end if
        __output.WriteStartElementUnchecked("", "RXO.7", "urn:hl7-org:v2xml");
        __output.StartElementContentUnchecked();
        __output.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
        __output.StartElementContentUnchecked();
        int posologyIndex;
        // Same -1-then-increment pattern as the description: index 0, or the empty string when
        // posologia is empty.
        posologyIndex = -1;
        posologyIndex++;
        __output.WriteStringUnchecked((posologyIndex >= posologia.Count) ? "" : posologia[posologyIndex].Value);
        __output.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
        __output.WriteEndElementUnchecked("", "RXO.7", "urn:hl7-org:v2xml");
        if (bianca(__resData))
        {
            // RXO.13 is always opened in this branch; text is added only when the normalized value
            // is non-empty, so a blank value leaves an empty RXO.13 element.
            __output.WriteStartElement("", "RXO.13", "urn:hl7-org:v2xml");
            if ((System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(System.Xml.Xsl.Runtime.XsltConvert.ToString(numero_ripetibilita)).Length > 0))
            {
                __output.StartElementContentUnchecked();
                __output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltConvert.ToString(numero_ripetibilita));
            } // end if
            __output.WriteEndElement();
        }

        // Called before RXO is closed so the helper's output becomes further content of RXO.
        tools_medical_impegnative_add_template_call_function_and_insert_TDL_LA_template_681399798_52B623FB(__resData, tdl, numero_ripetibilita, motivazione, codice_motivazione, nome_equivalenza, codice_equivalenza, non_sostituibile, codice_atc, nota_aifa, quantity, posologia, descrizione, codice_aic);
        __output.WriteEndElement();
    }

    /// <summary>
    /// Writes an RXR segment whose RXR.1/CE.1 is always empty; the method takes no data.
    /// </summary>
    private static void m(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        __output.WriteStartElement("", "RXR", "urn:hl7-org:v2xml");
        __output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        __output.StartElementContentUnchecked();
        __output.WriteStartElementUnchecked("", "RXR.1", "urn:hl7-org:v2xml");
        __output.StartElementContentUnchecked();
        __output.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
        __output.StartElementContentUnchecked();
        __output.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
        __output.WriteEndElementUnchecked("", "RXR.1", "urn:hl7-org:v2xml");
        __output.WriteEndElement();
    }

    /// <summary>
    /// Replaces every occurrence of replace with with by recursion: writes the text before the
    /// first match, then the replacement, then recurses on the text after it. Example: "a-b-c",
    /// "-", "+" writes "a","+", recurses on "b-c" writing "b","+", then on "c", which has no match
    /// and is written whole, giving "a+b+c".
    /// </summary>
    private static void n(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, string @string, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> replace, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> with)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        if (System.Xml.Xsl.Runtime.XsltFunctions.Contains(@string, System.Xml.Xsl.Runtime.XsltConvert.ToString(replace)))
        {
            __output.WriteString(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(@string, System.Xml.Xsl.Runtime.XsltConvert.ToString(replace)));
            __output.WriteString(System.Xml.Xsl.Runtime.XsltConvert.ToString(with));
            n(__resData, System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(@string, System.Xml.Xsl.Runtime.XsltConvert.ToString(replace)), replace, with);
        } // end if
        else
        {
            __output.WriteString(@string);
        } // end else
    }

    /// <summary>
    /// Turns each CRLF pair into an empty br element, recursing on the remainder after each one.
    /// Example: "x\r\ny" writes "x", a br, then "y"; a lone "\n" does not match and is written
    /// unchanged.
    /// </summary>
    private static void o(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, string @string)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        if (System.Xml.Xsl.Runtime.XsltFunctions.Contains(@string, "\r\n"))
        {
            __output.WriteString(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(@string, "\r\n"));
            __output.WriteStartElementLocalName("br");
            __output.WriteEndElement();
            o(__resData, System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(@string, "\r\n"));
        } // end if
        else
        {
            __output.WriteString(@string);
        } // end else
    }

    /// <summary>
    /// Upper-cases only the 26 ASCII letters through Translate; accented and other characters pass
    /// through unchanged.
    /// </summary>
    private static void p(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, string @string)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        __output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Translate(@string, "abcdefghijklmnopqrstuvwxyz", "ABCDEFGHIJKLMNOPQRSTUVWXYZ"));
    }

    /// <summary>
    /// Lower-case counterpart of p, with the same ASCII-only scope.
    /// </summary>
    private static void q(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, string @string)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        __output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Translate(@string, "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "abcdefghijklmnopqrstuvwxyz"));
    }

    /// <summary>
    /// Strips repeated leading copies of substring_to_remove, wrapping each intermediate string in
    /// a text RTF because the recursive call takes navigators. Example: "000123" with "0" recurses
    /// on "00123", "0123", "123", then writes "123".
    /// </summary>
    private static void r(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, System.Xml.XPath.XPathNavigator @string, System.Xml.XPath.XPathNavigator substring_to_remove)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        if (System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(@string.Value, substring_to_remove.Value))
        {
            r(__resData, __resData.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(@string.Value, substring_to_remove.Value), "file:///c:/build/xslt/Sources/_mw_/tools.add.template.xsl"), __resData.TextRtfConstruction(substring_to_remove.Value, "file:///c:/build/xslt/Sources/_mw_/tools.add.template.xsl"));
        } // end if
        else
        {
            __output.WriteString(@string.Value);
        } // end else
    }

    /// <summary>
    /// Like r, but stops stripping once the length is no longer greater than final_length. Example:
    /// "000123", "0", "4": 6 &gt; 4 gives "00123", 5 &gt; 4 gives "0123", then 4 &lt; 4 fails and
    /// "0123" is written.
    /// </summary>
    private static void s(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, System.Xml.XPath.XPathNavigator @string, System.Xml.XPath.XPathNavigator substring_to_remove, System.Xml.XPath.XPathNavigator final_length)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        if (System.Xml.Xsl.Runtime.XsltFunctions.StartsWith(@string.Value, substring_to_remove.Value) && (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(final_length.Value) < System.Xml.Xsl.Runtime.XsltConvert.ToDouble(@string.Value.Length)))
        {
            s(__resData, __resData.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(@string.Value, substring_to_remove.Value), "file:///c:/build/xslt/Sources/_mw_/tools.add.template.xsl"), __resData.TextRtfConstruction(substring_to_remove.Value, "file:///c:/build/xslt/Sources/_mw_/tools.add.template.xsl"), __resData.TextRtfConstruction(final_length.Value, "file:///c:/build/xslt/Sources/_mw_/tools.add.template.xsl"));
        } // end if
        else
        {
            __output.WriteString(@string.Value);
        } // end else
    }

    /// <summary>
    /// Strips repeated trailing copies of substring_to_remove. Substring from (length -
    /// removeLength + 1) yields the last removeLength characters. Example: "12300" with "0": 5-1+1
    /// = 5 gives "0", a match, so the string is cut to its first 4 characters, "1230"; then "123"
    /// ends in "3" and is written.
    /// </summary>
    private static void t(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, System.Xml.XPath.XPathNavigator @string, System.Xml.XPath.XPathNavigator substring_to_remove)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        if (string.Equals(substring_to_remove.Value, System.Xml.Xsl.Runtime.XsltFunctions.Substring(@string.Value, (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(@string.Value.Length) - System.Xml.Xsl.Runtime.XsltConvert.ToDouble(substring_to_remove.Value.Length)) + 1)))
        {
            t(__resData, __resData.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.Substring(@string.Value, 1d, System.Xml.Xsl.Runtime.XsltConvert.ToDouble(@string.Value.Length) - System.Xml.Xsl.Runtime.XsltConvert.ToDouble(substring_to_remove.Value.Length)), "file:///c:/build/xslt/Sources/_mw_/tools.add.template.xsl"), __resData.TextRtfConstruction(substring_to_remove.Value, "file:///c:/build/xslt/Sources/_mw_/tools.add.template.xsl"));
        } // end if
        else
        {
            __output.WriteString(@string.Value);
        } // end else
    }

    /// <summary>
    /// Trailing counterpart of s: a suffix is removed only while the current length exceeds
    /// final_length. Example: "12300", "0", "4" removes one zero to reach "1230", then 4 &lt; 4
    /// fails and "1230" is written.
    /// </summary>
    private static void u(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, System.Xml.XPath.XPathNavigator @string, System.Xml.XPath.XPathNavigator substring_to_remove, System.Xml.XPath.XPathNavigator final_length)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        if ((string.Equals(substring_to_remove.Value, System.Xml.Xsl.Runtime.XsltFunctions.Substring(@string.Value, (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(@string.Value.Length) - System.Xml.Xsl.Runtime.XsltConvert.ToDouble(substring_to_remove.Value.Length)) + 1)) && (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(final_length.Value) < System.Xml.Xsl.Runtime.XsltConvert.ToDouble(@string.Value.Length))))
        {
            u(__resData, __resData.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.Substring(@string.Value, 1d, System.Xml.Xsl.Runtime.XsltConvert.ToDouble(@string.Value.Length) - System.Xml.Xsl.Runtime.XsltConvert.ToDouble(substring_to_remove.Value.Length)), "file:///c:/build/xslt/Sources/_mw_/tools.add.template.xsl"), __resData.TextRtfConstruction(substring_to_remove.Value, "file:///c:/build/xslt/Sources/_mw_/tools.add.template.xsl"), __resData.TextRtfConstruction(final_length.Value, "file:///c:/build/xslt/Sources/_mw_/tools.add.template.xsl"));
        } // end if
        else
        {
            __output.WriteString(@string.Value);
        } // end else
    }

    private static void v(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> @string, double final_length, double pad_char)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence paddedString = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        if ((System.Xml.Xsl.Runtime.XsltConvert.ToString(pad_char).Length != 1))
        {
            __output.WriteString(System.Xml.Xsl.Runtime.XsltConvert.ToString(@string));
        } // end if
        else
        {
            if ((System.Xml.Xsl.Runtime.XsltConvert.ToDouble(System.Xml.Xsl.Runtime.XsltConvert.ToString(@string).Length) < final_length))
            {
                // Prepends one pad character and wraps the result as a one-item sequence for the
                // recursive call. Example: "42", length 5, pad 0 gives "042", then "0042", then
                // "00042", which is no longer shorter than 5 and is written.
                paddedString = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(paddedString, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue(System.Xml.Xsl.Runtime.XsltConvert.ToString(pad_char) + System.Xml.Xsl.Runtime.XsltConvert.ToString(@string), 0, __resData));
                v(__resData, paddedString, final_length, pad_char);
            } // end if
            else
            {
                __output.WriteString(System.Xml.Xsl.Runtime.XsltConvert.ToString(@string));
            } // end else
        } // end else
    }

    private static void w(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, string @string, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> final_length, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> pad_char)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        System.Xml.Xsl.Runtime.XmlQueryItemSequence currentLength = default(System.Xml.Xsl.Runtime.XmlQueryItemSequence);
        if ((System.Xml.Xsl.Runtime.XsltConvert.ToString(pad_char).Length != 1))
        {
            __output.WriteString(@string);
        } // end if
        else
        {
            System.Xml.Xsl.Runtime.XsltLibrary xsltFunctions;
            double lessThan;
            xsltFunctions = __resData.XsltFunctions;
            lessThan = 2d;
            // The current length is wrapped as an atomic double so the runtime's general
            // relational operator can compare it with the final_length sequence; while that check
            // with operator code lessThan succeeds, one pad_char is appended and the method
            // recurses.
            currentLength = System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(currentLength, System.Xml.Xsl.Runtime.XmlILStorageConverter.DoubleToAtomicValue(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(@string.Length), 1, __resData));
            if (xsltFunctions.RelationalOperator(lessThan, currentLength, final_length))
            {
                w(__resData, @string + System.Xml.Xsl.Runtime.XsltConvert.ToString(pad_char), final_length, pad_char);
            } // end if
            else
            {
                __output.WriteString(@string);
            } // end else
        } // end else
    }

    /// <summary>
    /// Title-cases each space-separated word: the first character is upper-cased and the rest
    /// lower-cased into a temporary RTF. If a space remains, the text up to it and a single space
    /// are written, and the remainder is processed recursively into a nested RTF whose text is
    /// copied to the saved outer output. Example: "mARIO rossi" becomes "Mario rossi", then "Mario"
    /// + " " + recursion on "rossi", giving "Mario Rossi".
    /// </summary>
    private static void x(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, string input_string)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        // Rebinds __output to an RTF builder so that p and q write into the temporary value rather
        // than the result.
        __resData.StartRtfConstruction("file:///c:/build/xslt/Sources/_mw_/tools.add.template.xsl", out __output);
        p(__resData, System.Xml.Xsl.Runtime.XsltFunctions.Substring(input_string, 1d, 1d));
        q(__resData, System.Xml.Xsl.Runtime.XsltFunctions.Substring(input_string, 2d));
        // Ending the RTF hands __output back to the writer that was active before
        // StartRtfConstruction, so the writes below go to the caller's output.
        System.Xml.XPath.XPathNavigator capitalized = __resData.EndRtfConstruction(out __output);
        if ((System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(capitalized.Value, " ").Length != 0))
        {
            __output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(capitalized.Value, " "));
            __output.WriteStringUnchecked(" ");
            // The current writer is saved because the nested RTF construction replaces __output;
            // the recursive result must be written to this saved writer.
            System.Xml.Xsl.Runtime.XmlQueryOutput outerOutput = __output;
            __resData.StartRtfConstruction("file:///c:/build/xslt/Sources/_mw_/tools.add.template.xsl", out __output);
            x(__resData, System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(capitalized.Value, " "));
            outerOutput.WriteStringUnchecked(__resData.EndRtfConstruction(out __output).Value);
        } // end if
        else
        {
            __output.WriteStringUnchecked(capitalized.Value);
        } // end else
    }

    /// <summary>
    /// Writes each character as two uppercase hexadecimal digits, recursing on the string from its
    /// second character onward; an empty string writes nothing.
    /// </summary>
    private static void y(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, string @string)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        System.Xml.XPath.XPathNavigator hexDigits;
        bool hasCharacters;
        if ((@string.Length == 0))
        {
            hasCharacters = false;
        } // end if
        else
        {
            hasCharacters = true;
        } // end else

        if (hasCharacters)
        {
            hexDigits = __resData.TextRtfConstruction("0123456789ABCDEF", "file:///c:/build/xslt/Sources/_mw_/tools.add.template.xsl");

            double characterCode;
            // The character's code is its position in a table of the printable ASCII characters,
            // which starts at space, plus 32. Example: "A" has 33 characters before it, so 33 + 32
            // = 65. A character missing from the table makes SubstringBefore return empty and
            // yields 32, the same as a space.
            characterCode = (System.Xml.Xsl.Runtime.XsltConvert.ToDouble(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(__resData.TextRtfConstruction(" !\"#$%&\'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~", "file:///c:/build/xslt/Sources/_mw_/tools.add.template.xsl").Value, System.Xml.Xsl.Runtime.XsltFunctions.Substring(@string, 1d, 1d)).Length) + 32d);
            // High digit is floor(code/16)+1 and low digit is code mod 16 + 1, both as 1-based
            // positions in the hex table. Example: 65 gives positions 5 and 2, producing "41".
            __output.WriteString(System.Xml.Xsl.Runtime.XsltFunctions.Substring(hexDigits.Value, System.Math.Floor(characterCode / 16d) + 1d, 1d) + System.Xml.Xsl.Runtime.XsltFunctions.Substring(hexDigits.Value, (characterCode % 16d) + 1d, 1d));
            if ((@string.Length > 1))
            {
                y(__resData, System.Xml.Xsl.Runtime.XsltFunctions.Substring(@string, 2d));
            } // end if
        } // end if
    }

    /// <summary>
    /// Keeps only the digits: the inner Translate deletes the digits, leaving the set of non-digit
    /// characters, and the outer Translate deletes that set. Example: "A1-2b3" gives "A-b" inside,
    /// and "123" is written.
    /// </summary>
    private static void z(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, System.Xml.XPath.XPathNavigator @string)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        __output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Translate(@string.Value, System.Xml.Xsl.Runtime.XsltFunctions.Translate(@string.Value, "0123456789", ""), ""));
    }

    /// <summary>
    /// Same double-Translate filter as z, but the characters in not_digits_allowed are kept
    /// alongside the digits; for example "." keeps a decimal point.
    /// </summary>
    private static void aa(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, System.Xml.XPath.XPathNavigator @string, string not_digits_allowed)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        __output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Translate(@string.Value, System.Xml.Xsl.Runtime.XsltFunctions.Translate(@string.Value, ("0123456789" + not_digits_allowed), ""), ""));
    }

    /// <summary>
    /// Writes "true" when the string has non-whitespace content and, once each digit is turned into
    /// a space, normalizes to empty, meaning it holds only digits and whitespace. " 12 3 " gives
    /// "true"; an empty string or "12a" gives "false".
    /// </summary>
    private static void ab(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, string @string)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        __output.WriteString(((!string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(@string), string.Empty) && string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(System.Xml.Xsl.Runtime.XsltFunctions.Translate(@string, "0123456789", "          ")), string.Empty))
                    ? "true"
                    : "false"));
    }

    /// <summary>
    /// Returns the last token by recursing past spaces first and then commas. Example: "Rossi,
    /// Mario Luigi" recurses to "Mario Luigi", then "Luigi", which is written. A trailing separator
    /// leaves nothing after it, so "abc " is written as-is.
    /// </summary>
    private static void ac(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, string @string)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        if ((System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(@string, " ").Length != 0))
        {
            ac(__resData, System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(@string, " "));
        } // end if
        else
        {
            if ((System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(@string, ",").Length != 0))
            {
                ac(__resData, System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(@string, ","));
            } // end if
            else
            {
                __output.WriteString(@string);
            } // end else
        } // end else
    }

    /// <summary>
    /// Writes "true" when the string has non-whitespace content and its first character, after a
    /// digit is mapped to a space, normalizes to empty; so a leading digit or leading whitespace
    /// gives "true".
    /// </summary>
    private static void ad(System.Xml.Xsl.Runtime.XmlQueryRuntime __resData, System.Xml.XPath.XPathNavigator @string)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput __output = __resData.Output;
        __output.WriteStringUnchecked(((!string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(@string.Value), string.Empty) && string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(System.Xml.Xsl.Runtime.XsltFunctions.Translate(System.Xml.Xsl.Runtime.XsltFunctions.Substring(@string.Value, 1d, 1d), "0123456789", "          ")), string.Empty))
                    ? "true"
                    : "false"));
    }
}
