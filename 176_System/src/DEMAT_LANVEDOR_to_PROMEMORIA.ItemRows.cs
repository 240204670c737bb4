/*
 * Writes XSL-FO table rows through an XmlQueryRuntime for the item children of the context node. v
 * counts those items, works out a filler height, then writes one fo:table-row per item. For each
 * item it first builds two short texts as temporary text trees, a bracketed code and a label, and
 * uses them to write the row's first cell. It hands both texts and the caller's parameters to y
 * and x, which fill the rest of the row. v calls w last, so every call ends with one extra row
 * whose height is the filler height and whose cell may hold a note read from the context node.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_LANVEDOR_to_PROMEMORIA {
    /// <summary>
    /// Emits the item rows followed by the closing row. tipo_impegnativa is compared with "F" in
    /// several places, and that choice changes the filler height, the label format and the
    /// first-cell text.
    /// </summary>
    private static void v(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator intestazionePrescrizione, XPathNavigator tipo_impegnativa, XPathNavigator is_fascia_c, XPathNavigator esenzione) {
        // Passed as the base URI to every text-tree construction below.
        const string sourceUri = "file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_LANVEDOR_to_PROMEMORIA.xsl";
        // The iterators are structs, and each Create call resets one. This lets searchIterator and
        // valueIterator be reused for different child names inside one item. Each search loop must
        // finish with a result before the same iterator is created again.
        ElementContentIterator sectionIterator = default(ElementContentIterator);
        NodeKindContentIterator childIterator = default(NodeKindContentIterator);
        ElementContentIterator itemIterator = default(ElementContentIterator);
        ElementContentIterator searchIterator = default(ElementContentIterator);
        ElementContentIterator valueIterator = default(ElementContentIterator);
        // StartRtfConstruction and EndRtfConstruction replace this variable through their out
        // parameters. Writes between them go into a temporary text tree, and after
        // EndRtfConstruction the variable points to the main writer again.
        XmlQueryOutput output = runtime.Output;

        // The first pass counts every element child of the matching section elements, whatever its
        // name. The second pass writes rows only for children with one particular name, so the
        // count can be higher than the number of rows.
        int itemCount = 0;
        sectionIterator.Create(context, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
        while (sectionIterator.MoveNext()) {
            childIterator.Create(sectionIterator.Current, XPathNodeType.Element);
            while (childIterator.MoveNext()) {
                itemCount = itemCount + 1;
            }
        }
        // Turns the count into text through a double. For example, 2 items give "2", and the next
        // line reads that text back as a number.
        XPathNavigator numPrescrizioni = runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(itemCount)), sourceUri);
        // Gives 0.7 for each item short of three. With 2 items this is (3 - 2) * 0.7 = 0.7. With
        // more than three items the result is negative, for example 4 items give -0.7.
        double emptyHeight = (3d - XsltConvert.ToDouble(numPrescrizioni.Value)) * 0.7;
        // For "F" the height is used as is, for example "0.7cm" with 2 items. Any other value adds
        // 5, giving "5.7cm" with 2 items and "6.4cm" with 1.
        XPathNavigator heightEmptyRow = runtime.TextRtfConstruction(!string.Equals(tipo_impegnativa.Value, "F")
            ? string.Concat(XsltConvert.ToString(emptyHeight + 5d), "cm")
            : string.Concat(XsltConvert.ToString(emptyHeight), "cm"), sourceUri);

        // The second pass walks the same sections again but visits only the item children, one row
        // per item in document order.
        sectionIterator.Create(context, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
        while (sectionIterator.MoveNext()) {
            itemIterator.Create(sectionIterator.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
            while (itemIterator.MoveNext()) {
                XPathNavigator item = itemIterator.Current;

                // hasCode is true when at least one name-21 child of the item has a non-empty
                // value. A missing child or only empty children leave it false.
                bool hasCode = false;
                searchIterator.Create(item, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                while (searchIterator.MoveNext()) {
                    if (!string.Equals(searchIterator.Current.Value, "")) {
                        hasCode = true;
                        break;
                    }
                }

                // bracketedCode stays an empty text tree unless hasCode is true.
                runtime.StartRtfConstruction(sourceUri, out output);
                if (hasCode) {
                    valueIterator.Create(item, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                    // Writes the first name-21 child wrapped in parentheses, for example "(A1)".
                    // The first child is used even when a later child is the one that made hasCode
                    // true.
                    output.WriteStringUnchecked(string.Concat("(", !valueIterator.MoveNext() ? "" : valueIterator.Current.Value, ")"));
                }
                XPathNavigator bracketedCode = runtime.EndRtfConstruction(out output);

                // itemLabel is built into a second text tree, and its format depends on
                // tipo_impegnativa.
                runtime.StartRtfConstruction(sourceUri, out output);
                // For "F", the label is written only when some name-22 child is non-empty.
                if (string.Equals(tipo_impegnativa.Value, "F")) {
                    bool hasLabel = false;
                    searchIterator.Create(item, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
                    while (searchIterator.MoveNext()) {
                        if (!string.Equals(searchIterator.Current.Value, "")) {
                            hasLabel = true;
                            break;
                        }
                    }
                    if (hasLabel) {
                        // isFlagged is true when any name-23 child equals exactly "1".
                        bool isFlagged = false;
                        searchIterator.Create(item, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
                        while (searchIterator.MoveNext()) {
                            if (string.Equals(searchIterator.Current.Value, "1")) {
                                isFlagged = true;
                                break;
                            }
                        }
                        valueIterator.Create(item, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
                        string label = !valueIterator.MoveNext() ? "" : valueIterator.Current.Value;
                        // With label "X", a flagged item that has a code gives " - (X)". Every
                        // other case gives "(X)". The leading " - " lets the label sit between the
                        // main text and the code in the row text below.
                        output.WriteStringUnchecked(isFlagged && hasCode
                            ? string.Concat(" - (", label, ")")
                            : string.Concat("(", label, ")"));
                    }
                } else {
                    // When the value is not "F", the first name-22 value is written bare, and an
                    // empty string is written when there is none.
                    valueIterator.Create(item, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
                    output.WriteStringUnchecked(!valueIterator.MoveNext() ? "" : valueIterator.Current.Value);
                    bool hasDetail = false;
                    searchIterator.Create(item, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                    while (searchIterator.MoveNext()) {
                        if (!string.Equals(searchIterator.Current.Value, "")) {
                            hasDetail = true;
                            break;
                        }
                    }
                    // A non-empty name-24 child adds its first value as " (detail) ", with a space
                    // on both sides.
                    if (hasDetail) {
                        valueIterator.Create(item, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
                        output.WriteStringUnchecked(string.Concat(" (", !valueIterator.MoveNext() ? "" : valueIterator.Current.Value, ") "));
                    }
                }
                XPathNavigator itemLabel = runtime.EndRtfConstruction(out output);

                // Opens the item row. This row's height is fixed at 0.7cm, the same 0.7 that
                // emptyHeight uses for each item short of three.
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
                output.WriteStringUnchecked("0.7cm");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("border-bottom-style");
                output.WriteStringUnchecked("none");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("border-top-style");
                output.WriteStringUnchecked("none");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                // The first cell has a left border only. Its content is two blocks, first the row
                // text and then whatever y writes.
                output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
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
                output.WriteStartAttributeUnchecked("border-right-style");
                output.WriteStringUnchecked("none");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                // The first block uses 8.5pt Helvetica. Its inline child narrows the text to
                // 7.9pt.
                output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("space-after");
                output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("space-after.conditionality");
                output.WriteStringUnchecked("retain");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("line-height");
                output.WriteStringUnchecked("1.3");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("font-family");
                output.WriteStringUnchecked("Helvetica");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("font-size");
                output.WriteStringUnchecked("8.5pt");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("language");
                output.WriteStringUnchecked("IT");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("font-size");
                output.WriteStringUnchecked("7.9pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                // A leader of zero length is written before the text in both blocks of this cell.
                output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("leader-length");
                output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");

                // textOutput is the same writer as output. rowText is chosen by the branches below
                // and written once after them.
                XmlQueryOutput textOutput = output;
                string rowText;
                // For "F" the text depends first on the name-23 flag and then on a name-25 value
                // of "MA". Any other value depends on a name-28 flag.
                if (string.Equals(tipo_impegnativa.Value, "F")) {
                    bool isFlagged = false;
                    searchIterator.Create(item, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
                    while (searchIterator.MoveNext()) {
                        if (string.Equals(searchIterator.Current.Value, "1")) {
                            isFlagged = true;
                            break;
                        }
                    }
                    // Flagged items start with itemLabel followed by the name-27 value. If a code
                    // exists, the bracketed code and the name-26 value follow.
                    if (isFlagged) {
                        valueIterator.Create(item, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
                        string mainText = !valueIterator.MoveNext() ? "" : valueIterator.Current.Value;
                        if (hasCode) {
                            valueIterator.Create(item, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                            string secondaryText = !valueIterator.MoveNext() ? "" : valueIterator.Current.Value;
                            // With itemLabel " - (X)", main text "M", code "(A1)" and secondary
                            // "S", this gives " - (X) M - (A1) S".
                            rowText = string.Concat(new string[] { itemLabel.Value, " ", mainText, " - ", bracketedCode.Value, " ", secondaryText });
                        } else {
                            rowText = string.Concat(itemLabel.Value, " ", mainText);
                        }
                    } else {
                        // isMA is true only when some name-25 child equals exactly "MA".
                        bool isMA = false;
                        searchIterator.Create(item, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                        while (searchIterator.MoveNext()) {
                            if (string.Equals(searchIterator.Current.Value, "MA")) {
                                isMA = true;
                                break;
                            }
                        }
                        // "MA" items show the label and the name-27 value. Other unflagged items
                        // show the bracketed code and the name-26 value, for example "(A1) S". The
                        // code part is empty when hasCode is false.
                        if (isMA) {
                            valueIterator.Create(item, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
                            rowText = string.Concat(itemLabel.Value, " ", !valueIterator.MoveNext() ? "" : valueIterator.Current.Value);
                        } else {
                            valueIterator.Create(item, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                            rowText = string.Concat(bracketedCode.Value, " ", !valueIterator.MoveNext() ? "" : valueIterator.Current.Value);
                        }
                    }
                } else {
                    // isAlternative is true when any name-28 child equals exactly "1".
                    bool isAlternative = false;
                    searchIterator.Create(item, runtime.GetAtomizedName(28), runtime.GetAtomizedName(1));
                    while (searchIterator.MoveNext()) {
                        if (string.Equals(searchIterator.Current.Value, "1")) {
                            isAlternative = true;
                            break;
                        }
                    }
                    // Flagged items show only the first name-28 value and skip the label. The rest
                    // show itemLabel, a space and the name-27 value.
                    if (isAlternative) {
                        valueIterator.Create(item, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
                        rowText = !valueIterator.MoveNext() ? "" : valueIterator.Current.Value;
                    } else {
                        valueIterator.Create(item, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
                        rowText = string.Concat(itemLabel.Value, " ", !valueIterator.MoveNext() ? "" : valueIterator.Current.Value);
                    }
                }
                // A missing child reads as an empty string in every branch, so rowText is never
                // null.
                textOutput.WriteStringUnchecked(rowText);

                // Closes the 7.9pt inline and the first block, so the second block opens as a
                // sibling inside the same cell.
                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                // The second block has the same settings as the first except its 9pt font size.
                output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("space-after");
                output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("space-after.conditionality");
                output.WriteStringUnchecked("retain");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("line-height");
                output.WriteStringUnchecked("1.3");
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
                // The checked WriteStartElement opens the inline while the block is still taking
                // attributes.
                output.WriteStartElement("fo", "inline", "http://www.w3.org/1999/XSL/Format");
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
                // y writes inside the 9pt inline after the leader. It receives the item, both text
                // trees, the filler height, the count and the caller's parameters.
                y(runtime, item, itemLabel, bracketedCode, heightEmptyRow, numPrescrizioni, esenzione, is_fascia_c, tipo_impegnativa, intestazionePrescrizione);
                // Closes the inline opened by the checked WriteStartElement, then the block and
                // the table cell, in that order.
                output.WriteEndElement();
                output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                // x writes after the first cell is closed, so whatever it emits goes directly into
                // the item row.
                x(runtime, item, itemLabel, bracketedCode, heightEmptyRow, numPrescrizioni, esenzione, is_fascia_c, tipo_impegnativa, intestazionePrescrizione);
                // Closes the table-row opened at the start of the item loop.
                output.WriteEndElement();
            }
        }
        // Runs once after all items, and also when there are none.
        w(runtime, context, heightEmptyRow, numPrescrizioni, esenzione, is_fascia_c, tipo_impegnativa, intestazionePrescrizione);
    }

    /// <summary>
    /// Writes one row: its height is height_empty_row, it has no top border, and it holds a single
    /// cell. That cell contains the context node's note when a usable one exists. The other
    /// parameters are accepted but not read here.
    /// </summary>
    private static void w(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator height_empty_row, XPathNavigator num_prescrizioni, XPathNavigator esenzione, XPathNavigator is_fascia_c, XPathNavigator tipo_impegnativa, XPathNavigator intestazionePrescrizione) {
        ElementContentIterator noteIterator = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;
        // The row takes the same namespace declarations as the item rows.
        output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        output.WriteStartAttributeUnchecked("border-top-style");
        output.WriteStringUnchecked("none");
        output.WriteEndAttributeUnchecked();
        // The height text arrives already carrying its "cm" unit.
        output.WriteStartAttributeUnchecked("height");
        output.WriteStringUnchecked(height_empty_row.Value);
        output.WriteEndAttributeUnchecked();
        // The cell has zero padding and solid black 0.5pt borders on the left, bottom and right.
        // Its text is centred, aligned to the bottom, and set in 10pt Helvetica.
        output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("padding-top");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-left");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-bottom");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-right");
        output.WriteStringUnchecked("0pt");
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
        output.WriteStartAttributeUnchecked("border-right-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-right-width");
        output.WriteStringUnchecked("0.5pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("display-align");
        output.WriteStringUnchecked("after");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("text-align");
        output.WriteStringUnchecked("center");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("10pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        // The cell spans three columns, so the whole row is one merged area.
        output.WriteStartAttributeUnchecked("number-columns-spanned");
        output.WriteStringUnchecked("3");
        output.WriteEndAttributeUnchecked();

        // hasNote is true when any name-30 child of the context node has a non-empty value.
        bool hasNote = false;
        noteIterator.Create(context, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
        while (noteIterator.MoveNext()) {
            if (!string.Equals(noteIterator.Current.Value, "")) {
                hasNote = true;
                break;
            }
        }
        // Checked only after hasNote. It becomes true when any name-30 child differs from "...". A
        // single note of "..." therefore leaves the cell empty, and so does a single empty note or
        // no note at all.
        bool hasRealNote = false;
        if (hasNote) {
            noteIterator.Create(context, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
            while (noteIterator.MoveNext()) {
                if (!string.Equals(noteIterator.Current.Value, "...")) {
                    hasRealNote = true;
                    break;
                }
            }
        }
        // The block is written only in this case. Otherwise the cell is closed with no content.
        if (hasRealNote) {
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.StartElementContentUnchecked();
            XmlQueryOutput textOutput = output;
            noteIterator.Create(context, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
            // Writes the first name-30 child's value, which need not be the child that passed the
            // two tests above.
            textOutput.WriteStringUnchecked(!noteIterator.MoveNext() ? "" : noteIterator.Current.Value);
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        }
        // The first call closes the cell and the second closes the row.
        output.WriteEndElement();
        output.WriteEndElement();
    }
}
