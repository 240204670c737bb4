public static partial class DEMAT_EVRALIA_to_PROMEMORIA {

    /// <summary>
    /// Writes two fo:table-cell elements into runtime.Output, one after the other. Both have the
    /// same padding, a thin black border on every side and centred content. Each holds a block that
    /// wraps a leader-prefixed inline. Only runtime and context are read here; the remaining
    /// parameters are accepted but unused.
    /// </summary>
    private static void u(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator codicePrestazione, System.Xml.XPath.XPathNavigator codiceGruppoEquival, System.Xml.XPath.XPathNavigator height_empty_row, System.Xml.XPath.XPathNavigator num_prescrizioni, System.Xml.XPath.XPathNavigator intestazionePrescrizione, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator is_fascia_c, System.Xml.XPath.XPathNavigator esenzione, System.Xml.XPath.XPathNavigator esenzioneDE, System.Xml.XPath.XPathNavigator intestazionePrescrizioneTedesco) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;

        output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        WriteFoNamespaces(output);
        WriteCellPadding(output);
        WriteCellBorder(output, "bottom");
        WriteCellBorder(output, "top");
        WriteCellBorder(output, "left");
        WriteCellBorder(output, "right");
        WriteFoAttribute(output, "display-align", "center");
        // Every attribute of the cell must be written before this call, because after it the
        // writer is in element content.
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        WriteParagraphAttributes(output);
        WriteFoAttribute(output, "text-align", "center");
        output.StartElementContentUnchecked();
        // The inline opened here stays open so the text can be written inside it; it is closed two
        // lines below.
        WriteInlineWithLeader(output);
        // Yields the text of the first child named by index 20, or an empty string when context
        // has no such child.
        output.WriteStringUnchecked(FirstChildText(runtime, context, 20));
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElement();

        output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        WriteFoNamespaces(output);
        WriteCellPadding(output);
        WriteCellBorder(output, "right");
        WriteCellBorder(output, "bottom");
        WriteCellBorder(output, "top");
        WriteCellBorder(output, "left");
        WriteFoAttribute(output, "display-align", "center");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        WriteParagraphAttributes(output);
        WriteFoAttribute(output, "text-align", "center");
        output.StartElementContentUnchecked();
        WriteInlineWithLeader(output);

        string cellText;
        // The first branch is taken only when child 33 has non-whitespace text, so whitespace-only
        // text falls through. It joins 33, a space, then 34 and 35 with no gap between them, so
        // "A", "B", "C" gives "A BC". With no child 36 at all, both equality tests are false and
        // the cell ends up empty.
        if (System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(FirstChildText(runtime, context, 33)).Length > 0) {
            cellText = FirstChildText(runtime, context, 33) + " " + FirstChildText(runtime, context, 34) + FirstChildText(runtime, context, 35);
        } else if (AnyChildTextEquals(runtime, context, 36, "") || AnyChildTextEquals(runtime, context, 36, "XXX")) {
            cellText = "---";
        } else {
            cellText = FirstChildText(runtime, context, 36);
        }

        output.WriteStringUnchecked(cellText);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElement();
    }

    /// <summary>
    /// Writes one fo:block whose inline text is chosen by tipo_impegnativa. The exact value "F"
    /// builds a service-description line; any other value builds an access-type line.
    /// </summary>
    private static void v(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator codicePrestazione, System.Xml.XPath.XPathNavigator codiceGruppoEquival, System.Xml.XPath.XPathNavigator height_empty_row, System.Xml.XPath.XPathNavigator num_prescrizioni, System.Xml.XPath.XPathNavigator intestazionePrescrizione, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator is_fascia_c, System.Xml.XPath.XPathNavigator esenzione, System.Xml.XPath.XPathNavigator esenzioneDE, System.Xml.XPath.XPathNavigator intestazionePrescrizioneTedesco) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
        WriteFoNamespaces(output);
        WriteParagraphAttributes(output);
        output.StartElementContentUnchecked();
        WriteInlineWithLeader(output);
        // StartRtfConstruction and EndRtfConstruction swap output through their out parameter. The
        // final text therefore goes through blockOutput so it lands in the block and not in a
        // temporary fragment.
        System.Xml.Xsl.Runtime.XmlQueryOutput blockOutput = output;

        string lineText;
        if (string.Equals(tipo_impegnativa.Value, "F")) {
            string description;
            // If any child 37 has non-empty text, the description joins 39, 40, 41 and 37 with no
            // separators. Otherwise it is the text of the first child 38.
            if (AnyChildTextDiffers(runtime, context, 37, "")) {
                description = FirstChildText(runtime, context, 39) + FirstChildText(runtime, context, 40) + FirstChildText(runtime, context, 41) + FirstChildText(runtime, context, 37);
            } else {
                description = FirstChildText(runtime, context, 38);
            }
            // The description is wrapped as a text fragment, and only its Value is read below.
            System.Xml.XPath.XPathNavigator descriptionFragment = runtime.TextRtfConstruction(description, "file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_EVRALIA_to_PROMEMORIA.xsl");

            // Child 27 equal to "1" takes priority over every other case in this branch.
            if (AnyChildTextEquals(runtime, context, 27, "1")) {
                lineText = "NON SOSTITUIBILE - " + FirstChildText(runtime, context, 43) + " " + descriptionFragment.Value;
            } else if (string.Equals(codicePrestazione.Value + " " + FirstChildText(runtime, context, 30), " ")) {
                lineText = descriptionFragment.Value;
            } else {
                runtime.StartRtfConstruction("file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_EVRALIA_to_PROMEMORIA.xsl", out output);
                // The suffix " - description" is built only when some child 38 has non-empty text,
                // even if the description itself came from child 37. Otherwise the suffix is
                // empty.
                if (AnyChildTextDiffers(runtime, context, 38, "")) {
                    output.WriteStringUnchecked(" - " + descriptionFragment.Value);
                }
                System.Xml.XPath.XPathNavigator suffixFragment = runtime.EndRtfConstruction(out output);

                // The test matches only the exact string "true". For example, code "X1", child 30
                // "Y", suffix " - D" and child 42 "Z" give "X1 Y - D Z".
                if (string.Equals(is_fascia_c.Value, "true")) {
                    lineText = codicePrestazione.Value + " " + FirstChildText(runtime, context, 30) + suffixFragment.Value + " " + FirstChildText(runtime, context, 42);
                } else if (AnyChildTextEquals(runtime, context, 28, "MA")) {
                    lineText = codiceGruppoEquival.Value + " " + FirstChildText(runtime, context, 29) + suffixFragment.Value;
                } else {
                    lineText = codicePrestazione.Value + " " + FirstChildText(runtime, context, 30) + suffixFragment.Value;
                }
            }
        } else {
            runtime.StartRtfConstruction("file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_EVRALIA_to_PROMEMORIA.xsl", out output);
            // "0" is tested first, so a "0" in any child 44 wins over a "1". Any other value, or
            // no child 44, leaves the prefix empty. Both labels end in a space.
            if (AnyChildTextEquals(runtime, context, 44, "0")) {
                output.WriteStringUnchecked("ALTRA TIPOLOGIA DI ACCESSO ");
            } else if (AnyChildTextEquals(runtime, context, 44, "1")) {
                output.WriteStringUnchecked("PRIMO ACCESSO ");
            }
            System.Xml.XPath.XPathNavigator accessFragment = runtime.EndRtfConstruction(out output);

            // The search starts from the document root and walks its element children named by
            // index 45. The loop stops at the first one holding a child 10 equal to "020".
            System.Xml.XPath.XPathNavigator root = SyncToNavigator(null, context);
            root.MoveToRoot();
            System.Xml.Xsl.Runtime.ElementContentIterator documents = default;
            documents.Create(root, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
            bool hasCode020 = false;
            while (!hasCode020 && documents.MoveNext()) {
                hasCode020 = AnyChildTextEquals(runtime, documents.Current, 10, "020");
            }

            if (hasCode020) {
                // If the prefix is "PRIMO ACCESSO " and child 46 is "N", this gives "PRIMO ACCESSO
                // N", with a doubled space from the prefix's own trailing space.
                lineText = accessFragment.Value + " " + FirstChildText(runtime, context, 46);
            } else if (!string.Equals(accessFragment.Value, "")) {
                lineText = accessFragment.Value + " - " + FirstChildText(runtime, context, 32);
            } else {
                // With no prefix, the line is the text of child 32 followed by a single space.
                lineText = FirstChildText(runtime, context, 32) + " ";
            }
        }

        blockOutput.WriteStringUnchecked(lineText);
        // Closes the inline opened by WriteInlineWithLeader, then the block started at the top. By
        // this point output again refers to the block's writer.
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElement();
    }

    /// <summary>
    /// Declares ten prefixes on the element just opened. Both callers invoke it right after the
    /// start tag and before any attribute.
    /// </summary>
    private static void WriteFoNamespaces(System.Xml.Xsl.Runtime.XmlQueryOutput output) {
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
    }

    /// <summary>
    /// Writes an attribute with no namespace. It is valid only while a start tag is open, before
    /// StartElementContentUnchecked.
    /// </summary>
    private static void WriteFoAttribute(System.Xml.Xsl.Runtime.XmlQueryOutput output, string name, string value) {
        output.WriteStartAttributeUnchecked(name);
        output.WriteStringUnchecked(value);
        output.WriteEndAttributeUnchecked();
    }

    /// <summary>
    /// Sets top and bottom padding to zero and left and right padding to 5.4pt.
    /// </summary>
    private static void WriteCellPadding(System.Xml.Xsl.Runtime.XmlQueryOutput output) {
        WriteFoAttribute(output, "padding-top", "0pt");
        WriteFoAttribute(output, "padding-left", "5.4pt");
        WriteFoAttribute(output, "padding-bottom", "0pt");
        WriteFoAttribute(output, "padding-right", "5.4pt");
    }

    /// <summary>
    /// The side is spliced into the attribute names, so "top" yields border-top-style,
    /// border-top-color and border-top-width.
    /// </summary>
    private static void WriteCellBorder(System.Xml.Xsl.Runtime.XmlQueryOutput output, string side) {
        WriteFoAttribute(output, "border-" + side + "-style", "solid");
        WriteFoAttribute(output, "border-" + side + "-color", "black");
        WriteFoAttribute(output, "border-" + side + "-width", "0.5pt");
    }

    /// <summary>
    /// Applies the shared text styling of every cell block. The line-height string is written
    /// exactly as it stands.
    /// </summary>
    private static void WriteParagraphAttributes(System.Xml.Xsl.Runtime.XmlQueryOutput output) {
        WriteFoAttribute(output, "space-after", "0pt");
        WriteFoAttribute(output, "space-after.conditionality", "retain");
        WriteFoAttribute(output, "line-height", "1.3190500000000002");
        WriteFoAttribute(output, "font-family", "Helvetica");
        WriteFoAttribute(output, "font-size", "7pt");
        WriteFoAttribute(output, "language", "IT");
    }

    /// <summary>
    /// Leaves the fo:inline open after an empty zero-length leader. Each caller must write its text
    /// and then close the "inline" element itself.
    /// </summary>
    private static void WriteInlineWithLeader(System.Xml.Xsl.Runtime.XmlQueryOutput output) {
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        WriteFoAttribute(output, "font-size", "7pt");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        WriteFoAttribute(output, "leader-length", "0pt");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
    }

    /// <summary>
    /// Uses index 1 as the namespace of the child's name. The string value of an element is the
    /// concatenated text of its descendants.
    /// </summary>
    private static string FirstChildText(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator navigator, int nameIndex) {
        System.Xml.Xsl.Runtime.ElementContentIterator children = default;
        children.Create(navigator, runtime.GetAtomizedName(nameIndex), runtime.GetAtomizedName(1));
        return !children.MoveNext() ? "" : children.Current.Value;
    }

    /// <summary>
    /// Returns false when no matching child exists. A test against "" is therefore true only if an
    /// actual child with empty text is present.
    /// </summary>
    private static bool AnyChildTextEquals(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator navigator, int nameIndex, string value) {
        System.Xml.Xsl.Runtime.ElementContentIterator children = default;
        children.Create(navigator, runtime.GetAtomizedName(nameIndex), runtime.GetAtomizedName(1));
        while (children.MoveNext()) {
            if (string.Equals(children.Current.Value, value)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns false when there are no matching children. With value "" it returns true only if at
    /// least one child has non-empty text.
    /// </summary>
    private static bool AnyChildTextDiffers(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator navigator, int nameIndex, string value) {
        System.Xml.Xsl.Runtime.ElementContentIterator children = default;
        children.Create(navigator, runtime.GetAtomizedName(nameIndex), runtime.GetAtomizedName(1));
        while (children.MoveNext()) {
            if (!string.Equals(children.Current.Value, value)) {
                return true;
            }
        }
        return false;
    }
}
