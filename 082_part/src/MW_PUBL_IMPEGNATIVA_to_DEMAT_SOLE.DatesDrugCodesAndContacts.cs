/*
 * Reformats and checks dates, and writes prescription, package and patient-contact data as HL7 v2
 * XML elements through the runtime's XmlQueryOutput. The date writers read fixed 1-based XPath
 * substring positions of a YYYY-MM-DD value: year 1-4, month 6-7, day 9-10. The segment writers
 * open each element with WriteOpenSegment, fill it with WriteField or WriteEmptyField, and close
 * it with WriteEndElement, so every open must be matched by exactly one end. Several branches
 * depend on bianca(runtime), which changes which segments appear.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE
{
    /// <summary>
    /// HL7 v2 XML namespace given to every element these helpers write.
    /// </summary>
    private const string Hl7Namespace = "urn:hl7-org:v2xml";
    /// <summary>
    /// Declared under the prefix "tool" on each segment element that is opened with a checked start
    /// call.
    /// </summary>
    private const string ToolsNamespace = "http://www.gp-suite.example/xslt-tools";
    /// <summary>
    /// Base URI passed to every result-tree-fragment construction in this file.
    /// </summary>
    private const string TemplateBaseUri = "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/_mw_/tools.add.template.xsl";

    // Writes "true" when the value is a valid date in the form YYYY-MM-DD, otherwise "false".
    private static void WriteIsValidDate(XmlQueryRuntime runtime, IList<XPathItem> data_mw)
    {
        XmlQueryOutput output = runtime.Output;
        string result;
        // XPath "=" on an empty sequence is false, so an empty input falls through to the length
        // test, where length 0 also gives "false".
        if (ItemsEqualText(runtime, data_mw, ""))
        {
            result = "false";
        }
        else if (XsltConvert.ToString(data_mw).Length != 10)
        {
            result = "false";
        }
        else
        {
            // XPath substring is 1-based, so position 6 with length 2 takes the month characters
            // after the first dash.
            string month = XsltFunctions.Substring(XsltConvert.ToString(data_mw), 6d, 2d);
            string day = XsltFunctions.Substring(XsltConvert.ToString(data_mw), 9d, 2d);
            // Starts as "false" and becomes "true" only when the year, month and day checks all
            // pass.
            result = "false";

            // The year only has to pass CheckNumber; no range is applied, so any four characters
            // that pass that check are accepted.
            string yearCheck = CheckNumber(runtime, XsltFunctions.Substring(XsltConvert.ToString(data_mw), 1d, 4d));
            if (IsTrue(runtime, !string.Equals(yearCheck, "false") ? "true" : "false"))
            {
                string monthCheck = CheckNumber(runtime, month);
                // A month value of "13" passes CheckNumber, but 13 > 12 makes it "false"; "00"
                // fails the lower bound of 1.
                string monthValid = !string.Equals(monthCheck, "false")
                    ? (!(XsltConvert.ToDouble(month) < 1d) && !(XsltConvert.ToDouble(month) > 12d) ? "true" : "false")
                    : "false";
                if (IsTrue(runtime, monthValid))
                {
                    string dayCheck = CheckNumber(runtime, day);
                    // Month and day are converted before dayCheck is examined, but the if chain
                    // below tests dayCheck first, so a non-numeric day never reaches the range
                    // comparisons.
                    double monthNumber = XsltConvert.ToDouble(month);
                    double dayNumber = XsltConvert.ToDouble(day);
                    string dayValid;
                    if (string.Equals(dayCheck, "false"))
                    {
                        dayValid = "false";
                    }
                    else if (dayNumber < 1d)
                    {
                        dayValid = "false";
                    }
                    else if (monthNumber == 2d && dayNumber > 29d)
                    {
                        dayValid = "false";
                    }
                    else if ((monthNumber == 4d || monthNumber == 6d || monthNumber == 9d || monthNumber == 11d) && dayNumber > 30d)
                    {
                        dayValid = "false";
                    }
                    else
                    {
                        dayValid = !(dayNumber > 31d) ? "true" : "false";
                    }

                    if (IsTrue(runtime, dayValid))
                    {
                        result = "true";
                    }
                }
            }
        }
        output.WriteStringUnchecked(result);
    }

    // YYYY-MM-DD -> DD-MM-YYYY
    private static void WriteDateDayMonthYear(XmlQueryRuntime runtime, IList<XPathItem> data_mw)
    {
        XmlQueryOutput output = runtime.Output;
        string result;
        // A blank or short value yields an empty string; any characters after position 10 are
        // ignored.
        if (XsltFunctions.NormalizeSpace(XsltConvert.ToString(data_mw)).Length >= 10)
        {
            string date = XsltConvert.ToString(data_mw);
            result = string.Concat(
                XsltFunctions.Substring(date, 9d, 2d), "-",
                XsltFunctions.Substring(date, 6d, 2d), "-",
                XsltFunctions.Substring(date, 1d, 4d));
        }
        else
        {
            result = "";
        }
        output.WriteStringUnchecked(result);
    }

    // YYYY-MM-DD -> YYYYMMDD000000
    private static void WriteDateTimeMidnight(XmlQueryRuntime runtime, string data_mw)
    {
        XmlQueryOutput output = runtime.Output;
        // A blank value writes nothing at all, unlike WriteDateDayMonthYear, which writes an empty
        // string.
        if (XsltFunctions.NormalizeSpace(data_mw).Length > 0)
        {
            output.WriteStringUnchecked(string.Concat(
                XsltFunctions.Substring(data_mw, 1d, 4d),
                XsltFunctions.Substring(data_mw, 6d, 2d),
                XsltFunctions.Substring(data_mw, 9d, 2d),
                "000000"));
        }
    }

    // YYYY-MM-DD and HH:MM:SS -> YYYYMMDDHHMMSS
    private static void WriteDateTime(XmlQueryRuntime runtime, string data_mw, string ora_mw)
    {
        XmlQueryOutput output = runtime.Output;
        // The time is read only when the date is non-blank, so an empty date suppresses the whole
        // output even if a time is given.
        if (XsltFunctions.NormalizeSpace(data_mw).Length > 0)
        {
            // Takes characters 1-2, 4-5 and 7-8 of HH:MM:SS and drops the colons; an empty time
            // becomes six zeros.
            string time = ora_mw.Length <= 0
                ? "000000"
                : string.Concat(
                    XsltFunctions.Substring(ora_mw, 1d, 2d),
                    XsltFunctions.Substring(ora_mw, 4d, 2d),
                    XsltFunctions.Substring(ora_mw, 7d, 2d));
            // The six-digit time is passed through a text fragment, and that fragment's string
            // value is appended after the eight date digits.
            output.WriteStringUnchecked(string.Concat(
                XsltFunctions.Substring(data_mw, 1d, 4d),
                XsltFunctions.Substring(data_mw, 6d, 2d),
                XsltFunctions.Substring(data_mw, 9d, 2d),
                runtime.TextRtfConstruction(time, TemplateBaseUri).Value));
        }
    }

    // YYYY-MM-DD -> YYYYMMDD
    private static void WriteDateCompact(XmlQueryRuntime runtime, IList<XPathItem> data_mw)
    {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.NormalizeSpace(XsltConvert.ToString(data_mw)).Length > 0)
        {
            string date = XsltConvert.ToString(data_mw);
            output.WriteStringUnchecked(string.Concat(
                XsltFunctions.Substring(date, 1d, 4d),
                XsltFunctions.Substring(date, 6d, 2d),
                XsltFunctions.Substring(date, 9d, 2d)));
        }
    }

    private static void WriteDrugCodes(XmlQueryRuntime runtime, IList<XPathItem> tdl, IList<XPathItem> numero_ripetibilita, XPathNavigator motivazione, XPathNavigator codice_motivazione, XPathNavigator nome_equivalenza, XPathNavigator codice_equivalenza, XPathNavigator non_sostituibile, IList<XPathNavigator> codice_atc, XPathNavigator nota_aifa, XPathNavigator quantity, IList<XPathNavigator> posologia, IList<XPathNavigator> descrizione, XPathNavigator codice_aic)
    {
        XmlQueryOutput output = runtime.Output;
        // When bianca is true, a single RXO.20 carries the tdl value; otherwise RXO.20 carries
        // motivazione, and an optional second RXO.20 carries the AIFA note.
        if (bianca(runtime))
        {
            WriteOpenSegment(output, "RXO.20");
            WriteField(output, "CE.1", XsltConvert.ToString(tdl));
            // Writes "no" when any item of tdl equals "0" and "si" otherwise, including when tdl
            // is empty.
            WriteField(output, "CE.2", !ItemsEqualText(runtime, tdl, "0") ? "si" : "no");
            WriteField(output, "CE.3", "TDL");
            output.WriteEndElement();
        }
        else
        {
            WriteOpenSegment(output, "RXO.20");
            WriteEmptyField(output, "CE.1");
            WriteField(output, "CE.2", motivazione.Value);
            WriteEmptyField(output, "CE.3");
            output.WriteEndElement();
            // The second RXO.20 is written only for a non-blank note, so inside it CE.2 is always
            // labelled "AIFA".
            if (XsltFunctions.NormalizeSpace(nota_aifa.Value).Length > 0)
            {
                WriteOpenSegment(output, "RXO.20");
                WriteField(output, "CE.1", nota_aifa.Value);
                WriteField(output, "CE.2", XsltFunctions.NormalizeSpace(nota_aifa.Value).Length <= 0 ? "" : "AIFA");
                output.WriteEndElement();
            }
        }

        if (!bianca(runtime))
        {
            // Only the first ATC code is written; it is emitted when it is non-blank and at least
            // one code in the list is not "Z".
            string firstAtc = codice_atc.Count > 0 ? codice_atc[0].Value : "";
            if (XsltFunctions.NormalizeSpace(firstAtc).Length > 0)
            {
                bool hasRealAtc = false;
                foreach (XPathNavigator atc in codice_atc)
                {
                    if (!string.Equals(atc.Value, "Z"))
                    {
                        hasRealAtc = true;
                        break;
                    }
                }
                if (hasRealAtc)
                {
                    WriteOpenSegment(output, "RXO.24");
                    WriteField(output, "CE.1", firstAtc);
                    WriteField(output, "CE.3", "ATC");
                    output.WriteEndElement();
                }
            }
        }

        // The text must be exactly "true"; any other value, including "1" or "TRUE", adds no
        // non-substitutable segment.
        if (string.Equals(non_sostituibile.Value, "true"))
        {
            WriteOpenSegment(output, "RXO.24");
            WriteField(output, "CE.1", "1");
            WriteField(output, "CE.3", "nonSost");
            WriteField(output, "CE.4", codice_motivazione.Value);
            WriteField(output, "CE.6", "codMotivazione");
            output.WriteEndElement();
        }
        // Always called last, so every call ends with one equivalence-group RXO.24 segment.
        WriteEquivalenceGroup(runtime, codice_aic, descrizione, posologia, quantity, nota_aifa, codice_atc, non_sostituibile, codice_equivalenza, nome_equivalenza, codice_motivazione, motivazione, numero_ripetibilita, tdl);
    }

    private static void WriteEquivalenceGroup(XmlQueryRuntime runtime, XPathNavigator codice_aic, IList<XPathNavigator> descrizione, IList<XPathNavigator> posologia, XPathNavigator quantity, XPathNavigator nota_aifa, IList<XPathNavigator> codice_atc, XPathNavigator non_sostituibile, XPathNavigator codice_equivalenza, XPathNavigator nome_equivalenza, XPathNavigator codice_motivazione, XPathNavigator motivazione, IList<XPathItem> numero_ripetibilita, IList<XPathItem> tdl)
    {
        XmlQueryOutput output = runtime.Output;
        WriteOpenSegment(output, "RXO.24");
        WriteField(output, "CE.1", codice_equivalenza.Value);
        WriteField(output, "CE.2", nome_equivalenza.Value);
        // The "gruppo equivalenza" label appears when either the code or the name is non-blank;
        // the segment itself is written even when both are empty.
        WriteField(output, "CE.3",
            XsltFunctions.NormalizeSpace(codice_equivalenza.Value).Length <= 0 && XsltFunctions.NormalizeSpace(nome_equivalenza.Value).Length <= 0
                ? ""
                : "gruppo equivalenza");
        output.WriteEndElement();
    }

    private static void WriteSolePackageCode(XmlQueryRuntime runtime, XPathNavigator dmr, IList<XPathNavigator> tempistica_tipo, IList<XPathNavigator> tempistica_max, IList<XPathNavigator> tempistica_min, string proposta, string quesito, string codice_pacchetto_sole, IList<XPathNavigator> dmr_mw, IList<XPathNavigator> branca, string descrizione, IList<XPathNavigator> codice_mw, IList<XPathNavigator> codice_asl)
    {
        XmlQueryOutput output = runtime.Output;
        // The segment is added when the raw code has any characters, but a whitespace-only code
        // gets an empty CE.3 label because the label test uses normalize-space.
        if (codice_pacchetto_sole.Length > 0)
        {
            WriteOpenSegment(output, "OBR.46");
            WriteField(output, "CE.1", codice_pacchetto_sole);
            WriteField(output, "CE.3", XsltFunctions.NormalizeSpace(codice_pacchetto_sole).Length <= 0 ? "" : "Catalogo Unico SOLE");
            output.WriteEndElement();
        }
    }

    private static void WritePatientContacts(XmlQueryRuntime runtime)
    {
        XmlQueryOutput output = runtime.Output;

        // Home address block; XAD.7 "H" and, below, "N" are HL7 address-type codes for the home
        // and birth addresses.
        output.WriteStartElement("", "PID.11", Hl7Namespace);
        output.WriteNamespaceDeclarationUnchecked("tool", ToolsNamespace);
        // XAD.1 is written only for a non-empty street, and it joins the street and civic number
        // with one space.
        if (paziente_domicilio_via_piazza(runtime).Value.Length > 0)
        {
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "XAD.1", Hl7Namespace);
            output.StartElementContentUnchecked();
            WriteField(output, "SAD.1", string.Concat(paziente_domicilio_via_piazza(runtime).Value, " ", paziente_domicilio_numero_civico(runtime).Value));
            output.WriteEndElementUnchecked("", "XAD.1", Hl7Namespace);
        }
        // Content has been started only if the street branch ran, so XAD.3 uses the checked
        // WriteStartElement rather than an Unchecked writer.
        output.WriteStartElement("", "XAD.3", Hl7Namespace);
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(paziente_domicilio_comune(runtime).Value);
        output.WriteEndElement();
        WriteField(output, "XAD.4", paziente_domicilio_codice_regione(runtime).Value);
        if (paziente_domicilio_cap(runtime).Value.Length > 0)
        {
            WriteField(output, "XAD.5", paziente_domicilio_cap(runtime).Value);
        }
        WriteField(output, "XAD.7", "H");
        if (paziente_domicilio_sigla_provincia(runtime).Value.Length > 0)
        {
            WriteField(output, "XAD.8", paziente_domicilio_sigla_provincia(runtime).Value);
        }
        WriteField(output, "XAD.9", paziente_domicilio_codice_comune_istat(runtime).Value);
        output.WriteEndElement();

        // Birth address, phone, mobile, email and citizenship are all written only when bianca is
        // false.
        if (!bianca(runtime))
        {
            WriteOpenSegment(output, "PID.11");
            WriteField(output, "XAD.3", paziente_nascita_comune(runtime).Value);
            WriteField(output, "XAD.7", "N");
            WriteField(output, "XAD.9", paziente_nascita_codice_comune_istat(runtime).Value);
            output.WriteEndElement();

            // Phone and mobile each produce their own PID.13 with type PRN, and email uses NET;
            // each one is skipped when its value is empty.
            if (paziente_telefono(runtime).Value.Length > 0)
            {
                WriteOpenSegment(output, "PID.13");
                WriteField(output, "XTN.2", "PRN");
                WriteField(output, "XTN.4", paziente_telefono(runtime).Value);
                output.WriteEndElement();
            }
            if (paziente_cellulare(runtime).Value.Length > 0)
            {
                WriteOpenSegment(output, "PID.13");
                WriteField(output, "XTN.2", "PRN");
                WriteField(output, "XTN.4", paziente_cellulare(runtime).Value);
                output.WriteEndElement();
            }
            if (paziente_email(runtime).Value.Length > 0)
            {
                WriteOpenSegment(output, "PID.13");
                WriteField(output, "XTN.2", "NET");
                WriteField(output, "XTN.4", paziente_email(runtime).Value);
                output.WriteEndElement();
            }

            output.WriteStartElement("", "PID.26", Hl7Namespace);
            output.WriteNamespaceDeclarationUnchecked("tool", ToolsNamespace);
            output.StartElementContentUnchecked();
            // Uses the first three characters of the birth ISTAT code; when they are "999",
            // characters 4-6 go into CE.4 and CE.5 is left empty.
            if (!string.Equals(XsltFunctions.Substring(paziente_nascita_codice_comune_istat(runtime).Value, 1d, 3d), "999"))
            {
                WriteField(output, "CE.4", "100");
                WriteField(output, "CE.5", "ITALIANA");
            }
            else
            {
                WriteField(output, "CE.4", XsltFunctions.Substring(paziente_nascita_codice_comune_istat(runtime).Value, 4d, 3d));
                WriteEmptyField(output, "CE.5");
            }
            WriteField(output, "CE.6", "ISTAT");
            output.WriteEndElement();
        }
    }

    // XPath "=" between a sequence and a string: true when any item has that string value.
    private static bool ItemsEqualText(XmlQueryRuntime runtime, IList<XPathItem> items, string text)
    {
        // Wraps the text as a single-item atomic sequence, so the XPath general comparison can
        // match it against each item.
        IList<XPathItem> textItem = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(text, 0, runtime));
        // 0 selects the equality comparison
        return runtime.XsltFunctions.EqualityOperator(0d, items, textItem);
    }

    /// <summary>
    /// Runs ab inside a result-tree-fragment construction and returns the captured text; callers
    /// treat the exact text "false" as a failed check.
    /// </summary>
    private static string CheckNumber(XmlQueryRuntime runtime, string value)
    {
        XmlQueryOutput fragment;
        runtime.StartRtfConstruction(TemplateBaseUri, out fragment);
        ab(runtime, value);
        return runtime.EndRtfConstruction(out fragment).Value;
    }

    /// <summary>
    /// Builds a text fragment from the string and compares its value with "true"; any other text,
    /// including an empty one, counts as false.
    /// </summary>
    private static bool IsTrue(XmlQueryRuntime runtime, string text)
    {
        return string.Equals(runtime.TextRtfConstruction(text, TemplateBaseUri).Value, "true");
    }

    /// <summary>
    /// Leaves the element open with content started; the caller adds fields and must close it with
    /// output.WriteEndElement.
    /// </summary>
    private static void WriteOpenSegment(XmlQueryOutput output, string name)
    {
        output.WriteStartElement("", name, Hl7Namespace);
        // The namespace declaration must come before StartElementContentUnchecked, because
        // declarations are not allowed once content has begun.
        output.WriteNamespaceDeclarationUnchecked("tool", ToolsNamespace);
        output.StartElementContentUnchecked();
    }

    /// <summary>
    /// Writes a complete leaf element with its text, so it needs an enclosing element whose content
    /// has already been started.
    /// </summary>
    private static void WriteField(XmlQueryOutput output, string name, string text)
    {
        output.WriteStartElementUnchecked("", name, Hl7Namespace);
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(text);
        output.WriteEndElementUnchecked("", name, Hl7Namespace);
    }

    /// <summary>
    /// Writes a start and an end tag with no text between them, so the field is present but empty
    /// rather than left out.
    /// </summary>
    private static void WriteEmptyField(XmlQueryOutput output, string name)
    {
        output.WriteStartElementUnchecked("", name, Hl7Namespace);
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("", name, Hl7Namespace);
    }
}
