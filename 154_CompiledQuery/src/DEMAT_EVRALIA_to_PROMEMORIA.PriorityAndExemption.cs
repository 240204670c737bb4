public static partial class DEMAT_EVRALIA_to_PROMEMORIA {
    
    /// <summary>
    /// Writes one fo:table-cell holding two stacked fo:block lines: the first has a German priority
    /// label and phrase, the second the Italian ones. Both phrases come from the same test. The
    /// element children of input, selected by atomized names 49 and 1, are scanned for the codes U,
    /// B, D and P in that order, and the first code found picks the phrase. The cell is opened with
    /// the checked WriteStartElement and closed with the checked WriteEndElement, so the method
    /// leaves the writer's nesting as it found it.
    /// </summary>
    private static void y(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator input, System.Xml.XPath.XPathNavigator indicazionePrescrizione, System.Xml.XPath.XPathNavigator esenzione, System.Xml.XPath.XPathNavigator esenzioneDE) {
        // All writes go to the runtime's single XmlQueryOutput, so every start call below must be
        // matched by an end call in this method. The unchecked calls skip the writer's state
        // checks and depend on this exact order.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // The checked call is used for the outer element so the writer can close any parent start
        // tag left open by the caller. Everything nested inside uses the unchecked calls.
        output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // These ten prefix declarations are written while the table-cell start tag is still open,
        // before any attribute and before content begins. That puts them in scope on the cell and
        // on every fo element nested in it.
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
        // Zero padding on all four sides puts the blocks flush with the cell edges. Each attribute
        // is a start, value, end triple, and all of them must come before
        // StartElementContentUnchecked.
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
        // Closes the cell's start tag. After this no attribute can be added to the table-cell,
        // only child content.
        output.StartElementContentUnchecked();
        // This block style is repeated verbatim for every block in both methods: zero space-after
        // kept with retain, a fixed line-height, 7pt Helvetica and language IT. The line-height
        // string is written as it stands and never computed.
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
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // The label sits in its own 7pt inline, separate from the inline that carries the chosen
        // phrase, so label and phrase are sibling elements in one block.
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // An empty fo:leader of zero length comes before the label text. It opens and closes with
        // no content in between.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // German label. The matching phrase, if any, is appended after this inline in the same
        // block.
        output.WriteStringUnchecked("DRINGLICHKEIT DER VERSCHREIBUNG:");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        // ElementContentIterator is a struct, so default() gives an empty one, and Create binds it
        // to the children of input whose names match atomized names 49 and 1. A new iterator is
        // built for every test below, because each scan runs its iterator up to a match or to the
        // end.
        System.Xml.Xsl.Runtime.ElementContentIterator urgentIteratorDE = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        urgentIteratorDE.Create(input, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
        bool isUrgentDE = false;
        // Scans the matching children in document order and stops at the first whose string value
        // is exactly "U". The comparison is ordinal and case-sensitive, so "u" or " U" does not
        // match. With no matching children at all the flag stays false.
        while (urgentIteratorDE.MoveNext()) {
            if (string.Equals(urgentIteratorDE.Current.Value, "U")) {
                isUrgentDE = true;
                break;
            }
        }
        // The codes are tested by priority, not by document order. With children "P" then "B", the
        // U scan fails, the B scan succeeds and the 10-day phrase is written, and P is never
        // checked. If no child holds any of the four codes, no phrase inline is written and the
        // block shows only the label.
        if (isUrgentDE) {
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("7pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // Printed for code U. The inline repeats the 7pt font-size already set on the
            // enclosing block.
            output.WriteStringUnchecked("in kürzest möglicher Zeit, jedoch innerhalb von 24 Stunden, durchzuführen");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        }
        else {
            // Reached only when no child equals "U". This scan starts again from the first child
            // and looks for "B".
            System.Xml.Xsl.Runtime.ElementContentIterator shortIteratorDE = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            shortIteratorDE.Create(input, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
            bool isShortDE = false;
            while (shortIteratorDE.MoveNext()) {
                if (string.Equals(shortIteratorDE.Current.Value, "B")) {
                    isShortDE = true;
                    break;
                }
            }
            if (isShortDE) {
                output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("font-size");
                output.WriteStringUnchecked("7pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("innerhalb von 10 Tagen durchzuführen");
                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            }
            else {
                // Reached only when neither U nor B is present. This scan looks for "D".
                System.Xml.Xsl.Runtime.ElementContentIterator deferredIteratorDE = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                deferredIteratorDE.Create(input, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                bool isDeferredDE = false;
                while (deferredIteratorDE.MoveNext()) {
                    if (string.Equals(deferredIteratorDE.Current.Value, "D")) {
                        isDeferredDE = true;
                        break;
                    }
                }
                if (isDeferredDE) {
                    output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                    output.WriteStartAttributeUnchecked("font-size");
                    output.WriteStringUnchecked("7pt");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteStringUnchecked("innerhalb von 30 Tagen für Visiten oder 60 Tagen für diagnostisch-instrumentelle Untersuchungen durchzuführen");
                    output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                }
                else {
                    // Last test, reached only when U, B and D are all absent. If "P" is also
                    // missing, nothing follows the label in this block.
                    System.Xml.Xsl.Runtime.ElementContentIterator plannedIteratorDE = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                    plannedIteratorDE.Create(input, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                    bool isPlannedDE = false;
                    while (plannedIteratorDE.MoveNext()) {
                        if (string.Equals(plannedIteratorDE.Current.Value, "P")) {
                            isPlannedDE = true;
                            break;
                        }
                    }
                    if (isPlannedDE) {
                        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                        output.WriteStartAttributeUnchecked("font-size");
                        output.WriteStringUnchecked("7pt");
                        output.WriteEndAttributeUnchecked();
                        output.StartElementContentUnchecked();
                        output.WriteStringUnchecked("innerhalb von 120 Tagen durchzuführen");
                        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                    }
                }
            }
        }
        // Ends the German block. Each of the four branches closes its own inline first, so this
        // end always matches the block opened above.
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Second block, with the same style, carrying the Italian label and phrase for the same
        // code.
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
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The \' in a C# string is a plain apostrophe, so the label reads PRIORITA' PRESCRIZIONE
        // followed by the code list.
        output.WriteStringUnchecked("PRIORITA\' PRESCRIZIONE (U,B,D,P):");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        // Repeats the same U, B, D, P cascade over the same children as the German block, so both
        // blocks always pick the same code. Changing one cascade without the other would make the
        // two languages disagree.
        System.Xml.Xsl.Runtime.ElementContentIterator urgentIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        urgentIterator.Create(input, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
        bool isUrgent = false;
        while (urgentIterator.MoveNext()) {
            if (string.Equals(urgentIterator.Current.Value, "U")) {
                isUrgent = true;
                break;
            }
        }
        // Code U wins over every other code. The else branches run only when no child equals "U".
        if (isUrgent) {
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("7pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("da eseguire nel più breve tempo possibile e, comunque, entro 24 ore");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        }
        else {
            System.Xml.Xsl.Runtime.ElementContentIterator shortIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            shortIterator.Create(input, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
            bool isShort = false;
            while (shortIterator.MoveNext()) {
                if (string.Equals(shortIterator.Current.Value, "B")) {
                    isShort = true;
                    break;
                }
            }
            if (isShort) {
                output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("font-size");
                output.WriteStringUnchecked("7pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked("da eseguire entro 10 giorni");
                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            }
            else {
                System.Xml.Xsl.Runtime.ElementContentIterator deferredIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                deferredIterator.Create(input, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                bool isDeferred = false;
                while (deferredIterator.MoveNext()) {
                    if (string.Equals(deferredIterator.Current.Value, "D")) {
                        isDeferred = true;
                        break;
                    }
                }
                if (isDeferred) {
                    output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                    output.WriteStartAttributeUnchecked("font-size");
                    output.WriteStringUnchecked("7pt");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteStringUnchecked("da eseguire entro 30 giorni per le visite o 60 giorni per gli accertamenti diagnostico strumentali");
                    output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                }
                else {
                    System.Xml.Xsl.Runtime.ElementContentIterator plannedIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                    plannedIterator.Create(input, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                    bool isPlanned = false;
                    while (plannedIterator.MoveNext()) {
                        if (string.Equals(plannedIterator.Current.Value, "P")) {
                            isPlanned = true;
                            break;
                        }
                    }
                    if (isPlanned) {
                        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                        output.WriteStartAttributeUnchecked("font-size");
                        output.WriteStringUnchecked("7pt");
                        output.WriteEndAttributeUnchecked();
                        output.StartElementContentUnchecked();
                        output.WriteStringUnchecked("entro 120 giorni");
                        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                    }
                }
            }
        }
        // Ends the Italian block. The phrase inline, when one was chosen, is already closed inside
        // its branch.
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // The parameterless checked end closes the table-cell opened by the checked start at the
        // top, so these two calls must stay paired.
        output.WriteEndElement();
    }
    
    /// <summary>
    /// Writes an fo:table-body with one fo:table-row and builds its first two cells. The first cell
    /// shows German and Italian exemption labels followed by the string values of esenzioneDE and
    /// esenzione. The second shows a German province label with the first child of input matching
    /// atomized names 50 and 1, then an Italian province label. After the second cell, aa is called
    /// with the same runtime, input and navigators while the row is still open, and then the row
    /// and the body are closed.
    /// </summary>
    private static void z(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator input, System.Xml.XPath.XPathNavigator esenzione, System.Xml.XPath.XPathNavigator esenzioneDE) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Same ten prefix declarations as the table-cell in y, placed on the table-body so every
        // element nested here is in their scope.
        output.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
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
        // Zero start and end indents. These are the only attributes of table-body and are written
        // before any child.
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // No StartElementContentUnchecked is written for table-body. The checked WriteStartElement
        // ends the body's open start tag itself before opening the row, which is why the checked
        // form is used here.
        output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        // Fixed row height of 5.4pt, written before the row's content starts.
        output.WriteStartAttributeUnchecked("height");
        output.WriteStringUnchecked("5.4pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // First cell, with the same zero padding and block style as the cell written by y.
        output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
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
        output.StartElementContentUnchecked();
        // Block style identical to the blocks in y. The label and value inlines follow inside it.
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
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // German exemption label. The value written after it comes from esenzioneDE, not from
        // input.
        output.WriteStringUnchecked("BEFREIUNG:");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        // A separate inline carries the value, again preceded by a zero-length leader, so label
        // and value sit side by side in one block.
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // A navigator's Value is its string value. For an element that is the concatenated text of
        // all its descendants; for an attribute or text node it is its own text. A null
        // esenzioneDE throws NullReferenceException here, partway through the output.
        output.WriteStringUnchecked(esenzioneDE.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Second block of the first cell: the Italian exemption label, followed by the string
        // value of esenzione built the same way.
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
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Italian exemption label, in the same style as the German one above.
        output.WriteStringUnchecked("ESENZIONE:");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Read from esenzione. Both navigators are only read for their values here and are never
        // moved.
        output.WriteStringUnchecked(esenzione.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closes the first cell, which holds both exemption blocks.
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Second cell, with the same zero padding. It holds the pair of province labels.
        output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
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
        output.StartElementContentUnchecked();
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
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // German province label. The value inline follows in the same block.
        output.WriteStringUnchecked("PROVINZKENNZEICHEN:");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // New iterator over the children of input whose names match atomized names 50 and 1, a
        // different name pair from the priority codes read in y.
        System.Xml.Xsl.Runtime.ElementContentIterator provinceIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        provinceIterator.Create(input, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
        // Only the first matching child is used. With two matches holding "AA" then "BB", "AA" is
        // printed and "BB" is ignored. With no match the empty string is substituted, so the write
        // below never gets null.
        string province = ((provinceIterator.MoveNext() ? provinceIterator.Current.Value : ""));
        // Written even when empty, which leaves an inline containing only the leader.
        output.WriteStringUnchecked(province);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // The Italian province block carries only its label. The value read above appears once, in
        // the German block.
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
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStringUnchecked("SIGLA PROVINCIA:");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // Closes the second cell. The row is still open for the call below.
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Called with the same runtime, input and both exemption navigators after the second cell
        // closes and before the row closes. Anything it writes through the shared output therefore
        // lands inside this table-row, after the two cells. It must return with the nesting as it
        // found it, or the two closes below end the wrong elements.
        aa(runtime, input, esenzione, esenzioneDE);
        // The parameterless checked end closes the table-row opened by the checked start above.
        output.WriteEndElement();
        // Closes the table-body opened at the top, balancing this method's other checked start.
        output.WriteEndElement();
    }
    
}
