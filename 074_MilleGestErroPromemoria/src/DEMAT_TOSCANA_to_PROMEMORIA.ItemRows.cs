public static partial class DEMAT_TOSCANA_to_PROMEMORIA
{
    /// <summary>
    /// Writes one fo:table-row for each name-18 item under the context node's name-17 children,
    /// then calls t once. First it builds shared values as result-tree fragments: a pipe flag, the
    /// access type, an element count, a newline count and a spacer height. For each row it builds a
    /// code label and an optional bracketed note, picks the row text from tipo_impegnativa and the
    /// row's fields, and passes the row and the shared values to v inside the cell and to u after
    /// the cell. esenzione and intestazionePrescrizione are only passed on to v, u and t.
    /// </summary>
    private static void s(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator contextNode, System.Xml.XPath.XPathNavigator intestazionePrescrizione, System.Xml.XPath.XPathNavigator esenzione, System.Xml.XPath.XPathNavigator altezza_fustella, System.Xml.XPath.XPathNavigator tipo_impegnativa)
    {

        // Each iterator is declared once and reset by Create just before each use, so a node seen
        // for one row never carries over to the next. Searches nested inside one another each keep
        // their own iterator because several are active at the same time.
        System.Xml.Xsl.Runtime.ElementContentIterator pipeSource = default(System.Xml.Xsl.Runtime.ElementContentIterator), accessTypeSource = default(System.Xml.Xsl.Runtime.ElementContentIterator), countGroups = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.NodeKindContentIterator countChildren = default(System.Xml.Xsl.Runtime.NodeKindContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator lengthGroups0 = default(System.Xml.Xsl.Runtime.ElementContentIterator), lengthItems0 = default(System.Xml.Xsl.Runtime.ElementContentIterator), lengthValues0 = default(System.Xml.Xsl.Runtime.ElementContentIterator), lengthGroups1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), lengthItems1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), lengthValues1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), breakGroups0 = default(System.Xml.Xsl.Runtime.ElementContentIterator), breakItems0 = default(System.Xml.Xsl.Runtime.ElementContentIterator), breakValues0 = default(System.Xml.Xsl.Runtime.ElementContentIterator), breakGroups1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), breakItems1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), breakValues1 = default(System.Xml.Xsl.Runtime.ElementContentIterator), rowGroups = default(System.Xml.Xsl.Runtime.ElementContentIterator), rows = default(System.Xml.Xsl.Runtime.ElementContentIterator), noteCheck = default(System.Xml.Xsl.Runtime.ElementContentIterator), noteValue = default(System.Xml.Xsl.Runtime.ElementContentIterator), codeCheck = default(System.Xml.Xsl.Runtime.ElementContentIterator), flagCheck = default(System.Xml.Xsl.Runtime.ElementContentIterator), noteCheck2 = default(System.Xml.Xsl.Runtime.ElementContentIterator), flaggedCode = default(System.Xml.Xsl.Runtime.ElementContentIterator), plainCode = default(System.Xml.Xsl.Runtime.ElementContentIterator), code = default(System.Xml.Xsl.Runtime.ElementContentIterator), extraCheck = default(System.Xml.Xsl.Runtime.ElementContentIterator), extraValue = default(System.Xml.Xsl.Runtime.ElementContentIterator), flagCheck2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.StringConcat separatedText = default(System.Xml.Xsl.Runtime.StringConcat);
        System.Xml.Xsl.Runtime.ElementContentIterator descriptionA = default(System.Xml.Xsl.Runtime.ElementContentIterator), detailA = default(System.Xml.Xsl.Runtime.ElementContentIterator), kindCheck = default(System.Xml.Xsl.Runtime.ElementContentIterator), noteDetailA = default(System.Xml.Xsl.Runtime.ElementContentIterator), descriptionB = default(System.Xml.Xsl.Runtime.ElementContentIterator), noteCheck3 = default(System.Xml.Xsl.Runtime.ElementContentIterator), descriptionC = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.StringConcat notedText = default(System.Xml.Xsl.Runtime.StringConcat);
        System.Xml.Xsl.Runtime.ElementContentIterator descriptionD = default(System.Xml.Xsl.Runtime.ElementContentIterator), noteDetailB = default(System.Xml.Xsl.Runtime.ElementContentIterator), descriptionE = default(System.Xml.Xsl.Runtime.ElementContentIterator), descriptionF = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // output starts as the runtime's main writer. StartRtfConstruction and EndRtfConstruction
        // below swap it through their out parameter, so each write goes to whichever writer output
        // holds at that moment.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // hasPipe is "true" when the value of the first name-23 child contains "|", and "false"
        // otherwise. With no such child the empty string is tested, so the result is "false".
        pipeSource.Create(contextNode, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
        System.Xml.XPath.XPathNavigator hasPipe = runtime.TextRtfConstruction(!System.Xml.Xsl.Runtime.XsltFunctions.Contains(!pipeSource.MoveNext() ? "" : pipeSource.Current.Value, "|") ? "false" : "true", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TOSCANA_to_PROMEMORIA.xsl");
        // accessType holds the first name-24 child's value, or the empty string if there is none.
        // Only the exact value "HH" changes the row text further down.
        accessTypeSource.Create(contextNode, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
        System.Xml.XPath.XPathNavigator accessType = runtime.TextRtfConstruction(!accessTypeSource.MoveNext() ? "" : accessTypeSource.Current.Value, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TOSCANA_to_PROMEMORIA.xsl");
        int elementCount = 0;
        // Adds up the element children of every name-17 child; for example, groups holding 3 and 2
        // elements give 5. Only element nodes are counted, so text and comments between them are
        // skipped.
        countGroups.Create(contextNode, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));

        while (countGroups.MoveNext())
        {
            countChildren.Create(countGroups.Current, System.Xml.XPath.XPathNodeType.Element);

            while (countChildren.MoveNext())
            {
                elementCount = elementCount + 1;
            }
        }
        // The count goes through double and back to string in XPath form, so 5 becomes "5" and no
        // groups gives "0". The spacer formula parses it back into a number.
        System.Xml.XPath.XPathNavigator itemCount = runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(elementCount)), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TOSCANA_to_PROMEMORIA.xsl");
        lengthGroups0.Create(contextNode, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));

        string lengthText0 = "";

        while (lengthGroups0.MoveNext())
        {
            int position0 = 0;
            bool found0 = false;
            lengthItems0.Create(lengthGroups0.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));

            while (lengthItems0.MoveNext())
            {
                position0++;

                if (position0 > 0)
                {
                    break;
                }

                if (position0 == 0)
                {
                    lengthValues0.Create(lengthItems0.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));

                    if (lengthValues0.MoveNext())
                    {
                        found0 = true;
                        break;
                    }
                }
            }

            if (found0)
            {
                lengthText0 = lengthValues0.Current.Value;
                break;
            }
        }

        // Walks the name-17 groups in order and stops at the first group whose first name-18 item
        // has a name-25 child, taking that child's value. Later items in a group are never
        // examined, and if no group qualifies, lengthText1 stays empty.
        lengthGroups1.Create(contextNode, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));

        string lengthText1 = "";

        while (lengthGroups1.MoveNext())
        {
            int position1 = 0;
            bool found1 = false;
            lengthItems1.Create(lengthGroups1.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));

            while (lengthItems1.MoveNext())
            {
                position1++;

                if (position1 > 1)
                {
                    break;
                }

                if (position1 == 1)
                {
                    lengthValues1.Create(lengthItems1.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));

                    if (lengthValues1.MoveNext())
                    {
                        found1 = true;
                        break;
                    }
                }
            }

            if (found1)
            {
                lengthText1 = lengthValues1.Current.Value;
                break;
            }
        }

        // textLength is the character count of the texts gathered by the two searches above, held
        // as a double for the subtraction below.
        double textLength = System.Xml.Xsl.Runtime.XsltConvert.ToDouble((lengthText0 + lengthText1).Length);

        breakGroups0.Create(contextNode, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));

        string breakText0 = "";

        while (breakGroups0.MoveNext())
        {
            int position2 = 0;
            bool found2 = false;
            breakItems0.Create(breakGroups0.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));

            while (breakItems0.MoveNext())
            {
                position2++;

                if (position2 > 0)
                {
                    break;
                }

                if (position2 == 0)
                {
                    breakValues0.Create(breakItems0.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));

                    if (breakValues0.MoveNext())
                    {
                        found2 = true;
                        break;
                    }
                }
            }

            if (found2)
            {
                breakText0 = breakValues0.Current.Value;
                break;
            }
        }

        // Repeats the search made for lengthText1 over the same nodes, so breakText1 ends up with
        // the same value as lengthText1.
        breakGroups1.Create(contextNode, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));

        string breakText1 = "";

        while (breakGroups1.MoveNext())
        {
            int position3 = 0;
            bool found3 = false;
            breakItems1.Create(breakGroups1.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));

            while (breakItems1.MoveNext())
            {
                position3++;

                if (position3 > 1)
                {
                    break;
                }

                if (position3 == 1)
                {
                    breakValues1.Create(breakItems1.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));

                    if (breakValues1.MoveNext())
                    {
                        found3 = true;
                        break;
                    }
                }
            }

            if (found3)
            {
                breakText1 = breakValues1.Current.Value;
                break;
            }
        }

        // The break texts are read by the same searches as the length texts. Deleting "\n" with
        // translate and subtracting the shorter length from textLength therefore gives the number
        // of newline characters. For example, "ab\ncd" has length 5 and "abcd" has length 4,
        // giving "1"; empty text gives "0".
        System.Xml.XPath.XPathNavigator lineBreakCount = runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(textLength - System.Xml.Xsl.Runtime.XsltConvert.ToDouble(System.Xml.Xsl.Runtime.XsltFunctions.Translate(breakText0 + breakText1, "\n", "").Length)), "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TOSCANA_to_PROMEMORIA.xsl");
        // spacerHeight is (8 − itemCount) × 22.7 − altezza_fustella + 20 − lineBreakCount × 12,
        // with "pt" appended. For example, itemCount 3, altezza_fustella 50 and one newline give
        // 113.5 − 50 + 20 − 12 = 71.5, so "71.5pt". A non-numeric altezza_fustella becomes NaN
        // under XPath number rules, which gives "NaNpt".
        System.Xml.XPath.XPathNavigator spacerHeight = runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString((8d - System.Xml.Xsl.Runtime.XsltConvert.ToDouble(itemCount.Value)) * 22.7 - System.Xml.Xsl.Runtime.XsltConvert.ToDouble(altezza_fustella.Value) + 20d - System.Xml.Xsl.Runtime.XsltConvert.ToDouble(lineBreakCount.Value) * 12d) + "pt", "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TOSCANA_to_PROMEMORIA.xsl");

        // Each name-18 item under each name-17 group becomes one table row, in document order. The
        // shared values computed above stay the same for every row.
        rowGroups.Create(contextNode, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));

        while (rowGroups.MoveNext())
        {
            rows.Create(rowGroups.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));

            while (rows.MoveNext())
            {
                // Until EndRtfConstruction, writes go into a temporary fragment instead of the
                // result. noteText becomes "(" + note + ")" when the row has a non-empty name-26
                // child, and stays empty otherwise.
                runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TOSCANA_to_PROMEMORIA.xsl", out output);

                noteCheck.Create(rows.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));

                while (noteCheck.MoveNext())
                {
                    // Empty name-26 children are skipped. The first non-empty one triggers a
                    // single write and the break ends the search.
                    if (string.Equals(noteCheck.Current.Value, "")) continue;

                    noteValue.Create(rows.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));

                    // The text inside the parentheses is read again from the row's first name-26
                    // child, through a fresh iterator.
                    output.WriteStringUnchecked("(" + (!noteValue.MoveNext() ? "" : noteValue.Current.Value) + ")");

                    break;
                }
                System.Xml.XPath.XPathNavigator noteText = runtime.EndRtfConstruction(out output);

                // A second fragment collects codeText. Its content depends on whether
                // tipo_impegnativa is exactly "F".
                runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TOSCANA_to_PROMEMORIA.xsl", out output);

                // For "F", a label is written only if some name-27 child is non-empty. It is "
                // [code]" with a leading space when a name-28 child equals "1" and a non-empty
                // name-26 note exists, and "[code]" otherwise. For example, code A12 flagged with
                // note x gives " [A12]", and unflagged gives "[A12]".
                if (string.Equals(tipo_impegnativa.Value, "F"))
                {

                    codeCheck.Create(rows.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));

                    while (codeCheck.MoveNext())
                    {
                        if (string.Equals(codeCheck.Current.Value, "")) continue;

                        string codeLabel = null;

                        flagCheck.Create(rows.Current, runtime.GetAtomizedName(28), runtime.GetAtomizedName(1));

                        // Only the first name-28 child equal to "1" leads to the note check. The
                        // outer break ends the search whether or not a note was found, so
                        // codeLabel stays null when there is no note.
                        while (flagCheck.MoveNext())
                        {
                            if (!string.Equals(flagCheck.Current.Value, "1")) continue;

                            noteCheck2.Create(rows.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));

                            while (noteCheck2.MoveNext())
                            {
                                if (string.Equals(noteCheck2.Current.Value, "")) continue;

                                flaggedCode.Create(rows.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));

                                codeLabel = " [" + (!flaggedCode.MoveNext() ? "" : flaggedCode.Current.Value) + "]";

                                break;
                            }
                            break;
                        }

                        // A null label means the flagged-with-note form was not chosen, so the
                        // plain bracketed form without a leading space is used.
                        if (codeLabel == null)
                        {
                            plainCode.Create(rows.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));

                            codeLabel = "[" + (!plainCode.MoveNext() ? "" : plainCode.Current.Value) + "]";
                        }

                        // Only one label is written per row, because the break right after ends
                        // the name-27 loop.
                        output.WriteStringUnchecked(codeLabel);

                        break;
                    }
                }
                else
                {
                    // For any other tipo_impegnativa, the bare first name-27 value is written, or
                    // nothing if it is missing. When some name-29 child is non-empty, " - [" + the
                    // first name-29 value + "] " is appended; for example, code A12 with extra 2
                    // gives "A12 - [2] ".
                    code.Create(rows.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));

                    output.WriteStringUnchecked(!code.MoveNext() ? "" : code.Current.Value);

                    extraCheck.Create(rows.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));

                    while (extraCheck.MoveNext())
                    {
                        if (string.Equals(extraCheck.Current.Value, "")) continue;

                        extraValue.Create(rows.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));

                        output.WriteStringUnchecked(" - [" + (!extraValue.MoveNext() ? "" : extraValue.Current.Value) + "] ");

                        break;
                    }

                }
                // EndRtfConstruction puts the main writer back into output, so the table row below
                // goes to the result and not into codeText.
                System.Xml.XPath.XPathNavigator codeText = runtime.EndRtfConstruction(out output);

                // Every row gets the same namespace declarations and a fixed height of 20pt,
                // whatever its content.
                output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");

                output.WriteNamespaceDeclaration("st1", "urn:schemas-microsoft-com:office:smarttags");

                output.WriteNamespaceDeclaration("svg", "http://www.w3.org/2000/svg");

                output.WriteNamespaceDeclaration("rx", "http://www.renderx.com/XSL/Extensions");

                output.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");

                output.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");

                output.WriteNamespaceDeclaration("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");

                output.WriteNamespaceDeclaration("aml", "http://schemas.microsoft.com/aml/2001/core");

                output.WriteNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");

                output.WriteNamespaceDeclaration("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");

                output.WriteNamespaceDeclaration("w", "http://schemas.microsoft.com/office/word/2003/wordml");

                output.WriteStartAttributeUnchecked("height");

                output.WriteStringUnchecked("20pt");

                output.WriteEndAttributeUnchecked();

                output.StartElementContentUnchecked();

                // One table-cell with 0.5pt solid black borders on all four sides and 5.4pt left
                // and right padding holds both blocks of the row. It stays open until v has
                // returned.
                output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");

                output.WriteStartAttributeUnchecked("display-align");

                output.WriteStringUnchecked("center");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("padding-top");

                output.WriteStringUnchecked("0pt");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("padding-left");

                output.WriteStringUnchecked("5.4pt");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("padding-bottom");

                output.WriteStringUnchecked("0pt");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("padding-right");

                output.WriteStringUnchecked("5.4pt");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("border-left-style");

                output.WriteStringUnchecked("solid");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("border-left-color");

                output.WriteStringUnchecked("black");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("border-left-width");

                output.WriteStringUnchecked("0.5pt");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("border-bottom-style");

                output.WriteStringUnchecked("solid");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("border-bottom-color");

                output.WriteStringUnchecked("black");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("border-bottom-width");

                output.WriteStringUnchecked("0.5pt");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("border-top-style");

                output.WriteStringUnchecked("solid");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("border-top-color");

                output.WriteStringUnchecked("black");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("border-top-width");

                output.WriteStringUnchecked("0.5pt");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("border-right-style");

                output.WriteStringUnchecked("solid");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("border-right-color");

                output.WriteStringUnchecked("black");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("border-right-width");

                output.WriteStringUnchecked("0.5pt");

                output.WriteEndAttributeUnchecked();

                output.StartElementContentUnchecked();

                // The first block holds the row text in 9pt Helvetica. Its inline starts with a
                // zero-length fo:leader written before rowText, so the leader comes ahead of the
                // text.
                output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");

                output.WriteStartAttributeUnchecked("space-after");

                output.WriteStringUnchecked("0pt");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("space-after.conditionality");

                output.WriteStringUnchecked("retain");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("line-height");

                output.WriteStringUnchecked("1.3190500000000002");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("font-family");

                output.WriteStringUnchecked("Helvetica");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("font-size");

                output.WriteStringUnchecked("9pt");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("language");

                output.WriteStringUnchecked("IT");

                output.WriteEndAttributeUnchecked();

                output.StartElementContentUnchecked();

                output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");

                output.WriteStartAttributeUnchecked("font-size");

                output.WriteStringUnchecked("9pt");

                output.WriteEndAttributeUnchecked();

                output.StartElementContentUnchecked();

                output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");

                output.WriteStartAttributeUnchecked("leader-length");

                output.WriteStringUnchecked("0pt");

                output.WriteEndAttributeUnchecked();

                output.StartElementContentUnchecked();

                output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");

                string rowText;

                // For "F", the deciding test is whether any name-28 child equals "1", followed by
                // the pipe flag or the note. For other types, only accessType "HH" changes the
                // text.
                if (string.Equals(tipo_impegnativa.Value, "F"))
                {
                    bool flagged = false;

                    flagCheck2.Create(rows.Current, runtime.GetAtomizedName(28), runtime.GetAtomizedName(1));

                    // Any name-28 child equal to "1" marks the row as flagged, not just the first
                    // one.
                    while (flagCheck2.MoveNext())
                    {
                        if (string.Equals(flagCheck2.Current.Value, "1"))
                        {
                            flagged = true;
                            break;
                        }
                    }

                    if (!flagged)
                    {
                        // For unflagged rows when the name-23 value contained a pipe, the text is
                        // the code, the name-30 description and the name-31 detail joined by
                        // single spaces, for example "[A12] Ecografia dx". Empty parts still keep
                        // their separating spaces.
                        if (string.Equals(hasPipe.Value, "true"))
                        {
                            // The StringConcat is shared across rows, so it must be cleared before
                            // each use or the previous row's text would be prepended.
                            separatedText.Clear();
                            separatedText.Concat(codeText.Value);
                            separatedText.Concat(" ");
                            descriptionA.Create(rows.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                            separatedText.Concat(!descriptionA.MoveNext() ? "" : descriptionA.Current.Value);
                            separatedText.Concat(" ");
                            detailA.Create(rows.Current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
                            separatedText.Concat(!detailA.MoveNext() ? "" : detailA.Current.Value);
                            rowText = separatedText.GetResult();
                        }
                        else
                        {
                            // For unflagged rows without a pipe, a row with any name-32 child
                            // equal to "MA" shows code and description. Every other row shows
                            // noteText followed by the name-33 value in place of the code, for
                            // example "(x) detail".
                            bool isMa = false;

                            kindCheck.Create(rows.Current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));

                            while (kindCheck.MoveNext())
                            {
                                if (string.Equals(kindCheck.Current.Value, "MA"))
                                {
                                    isMa = true;
                                    break;
                                }
                            }

                            if (isMa)
                            {
                                descriptionB.Create(rows.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                                rowText = codeText.Value + " " + (!descriptionB.MoveNext() ? "" : descriptionB.Current.Value);
                            }
                            else
                            {
                                noteDetailA.Create(rows.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
                                rowText = noteText.Value + " " + (!noteDetailA.MoveNext() ? "" : noteDetailA.Current.Value);
                            }
                        }
                    }
                    else
                    {
                        // A flagged row with a non-empty name-26 note shows code, description, " -
                        // ", the parenthesised note and the name-33 value, for example " [A12]
                        // Ecografia - (x) detail". Without a note it shows only code and
                        // description.
                        bool hasNote = false;

                        noteCheck3.Create(rows.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));

                        while (noteCheck3.MoveNext())
                        {
                            if (!string.Equals(noteCheck3.Current.Value, ""))
                            {
                                hasNote = true;
                                break;
                            }
                        }

                        if (hasNote)
                        {
                            // Cleared for the same reason as separatedText, because this buffer
                            // also lives across all rows.
                            notedText.Clear();
                            notedText.Concat(codeText.Value);
                            notedText.Concat(" ");
                            descriptionD.Create(rows.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                            notedText.Concat(!descriptionD.MoveNext() ? "" : descriptionD.Current.Value);
                            notedText.Concat(" - ");
                            notedText.Concat(noteText.Value);
                            notedText.Concat(" ");
                            noteDetailB.Create(rows.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
                            notedText.Concat(!noteDetailB.MoveNext() ? "" : noteDetailB.Current.Value);
                            rowText = notedText.GetResult();
                        }
                        else
                        {
                            descriptionC.Create(rows.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                            rowText = codeText.Value + " " + (!descriptionC.MoveNext() ? "" : descriptionC.Current.Value);
                        }
                    }
                }
                else if (string.Equals(accessType.Value, "HH"))
                {
                    descriptionE.Create(rows.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                    rowText = codeText.Value + " " + (!descriptionE.MoveNext() ? "" : descriptionE.Current.Value) + " (DOMICILIARE)";
                }
                else
                {
                    descriptionF.Create(rows.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                    rowText = codeText.Value + " " + (!descriptionF.MoveNext() ? "" : descriptionF.Current.Value);
                }

                // Every branch above assigns rowText, so it is fully decided by now. It is written
                // as plain text inside the inline.
                output.WriteStringUnchecked(rowText);

                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");

                output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");

                // The second block allows wrapping and keeps line feeds and white space as
                // written, so newlines and runs of spaces in any text written into it are
                // preserved.
                output.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");

                output.WriteStartAttributeUnchecked("space-after");

                output.WriteStringUnchecked("0pt");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("space-after.conditionality");

                output.WriteStringUnchecked("retain");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("line-height");

                output.WriteStringUnchecked("1.3190500000000002");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("font-family");

                output.WriteStringUnchecked("Helvetica");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("font-size");

                output.WriteStringUnchecked("9pt");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("language");

                output.WriteStringUnchecked("IT");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("wrap-option");

                output.WriteStringUnchecked("wrap");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("linefeed-treatment");

                output.WriteStringUnchecked("preserve");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("white-space-treatment");

                output.WriteStringUnchecked("preserve");

                output.WriteEndAttributeUnchecked();

                output.WriteStartAttributeUnchecked("white-space-collapse");

                output.WriteStringUnchecked("false");

                output.WriteEndAttributeUnchecked();

                // v gets the current row and every shared value while the second block is open,
                // and that block is closed only after v returns.
                v(runtime, rows.Current, codeText, noteText, spacerHeight, lineBreakCount, itemCount, accessType, hasPipe, tipo_impegnativa, altezza_fustella, esenzione, intestazionePrescrizione);

                // The checked end closes the second block. The cell is closed right after, so that
                // end must come first.
                output.WriteEndElement();

                output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");

                // u runs after the cell is closed but before the row element ends, so anything it
                // writes stays inside the current table-row.
                u(runtime, rows.Current, codeText, noteText, spacerHeight, lineBreakCount, itemCount, accessType, hasPipe, tipo_impegnativa, altezza_fustella, esenzione, intestazionePrescrizione);

                // Closes the fo:table-row opened at the start of this iteration, leaving output
                // ready for the next row.
                output.WriteEndElement();

            }
        }

        // t runs once after all rows with the shared values but no row node. If there are no rows
        // at all, t is still called and no table-row is written.
        t(runtime, spacerHeight, lineBreakCount, itemCount, accessType, hasPipe, tipo_impegnativa, altezza_fustella, esenzione, intestazionePrescrizione);
    }
}
