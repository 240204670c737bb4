/*
 * Writes two XSL-FO fragments for a prescription printout through the runtime's output writer: a
 * text line describing one prescribed item, and a right-aligned table cell stating its priority.
 * Both methods read their data from child elements of the context node, looked up by atomized
 * name, and write start tags, namespace declarations, attributes, content and end tags in the
 * strict order the writer expects. WritePrescriptionLine chooses its text from the
 * tipo_impegnativa parameter and several child flags, building an optional note in a temporary
 * result-tree fragment. WritePriorityCell turns the highest-precedence priority code it finds into
 * a deadline phrase.
 */
using System;
using System.CodeDom.Compiler;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_VENETO_to_PROMEMORIA
{
    private static void WritePrescriptionLine(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator codiceAccorpamento, XPathNavigator codAccorpamento, XPathNavigator codicePrestazione, XPathNavigator codiceGruppoEquival, XPathNavigator height_empty_row, XPathNavigator num_prescrizioni, XPathNavigator is_fascia_c, XPathNavigator esenzione, XPathNavigator tipo_impegnativa, XPathNavigator intestazionePrescrizione)
    {
        // The writer held here is replaced in one branch below while a note fragment is built, so
        // the original is also saved before that happens.
        XmlQueryOutput output = runtime.Output;
        // The checked WriteStartElement opens the outer fo:block, which is closed by the checked
        // WriteEndElement at the end of the method; the namespace declarations are written onto
        // this element.
        output.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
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
        // Every attribute must be written before StartElementContentUnchecked is called, because
        // the element's content begins at that call.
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
        // An empty fo:leader of length 0pt is emitted before any text, so it adds no width.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The comparison is exact and case-sensitive: only the value "F" takes the descriptive
        // branch, and any other value takes the access-type branch.
        if (string.Equals(tipo_impegnativa.Value, "F"))
        {
            // This keeps the page writer, because StartRtfConstruction below reassigns output to a
            // fragment writer; the final text must go to the page, not the fragment.
            XmlQueryOutput mainOutput = output;
            string lineText;
            bool nonSostituibile = false;
            ElementContentIterator flagIterator = default(ElementContentIterator);
            // Any matching child whose value is exactly "1" marks the item as non-substitutable,
            // and the loop stops at the first one.
            flagIterator.Create(context, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
            while (flagIterator.MoveNext())
            {
                if (string.Equals(flagIterator.Current.Value, "1"))
                {
                    nonSostituibile = true;
                    break;
                }
            }
            if (nonSostituibile)
            {
                string prefix = "NON SOSTITUIBILE - ";
                ElementContentIterator reasonIterator = default(ElementContentIterator);
                reasonIterator.Create(context, runtime.GetAtomizedName(43), runtime.GetAtomizedName(1));
                // A missing child gives an empty string, so with reason "X" and no note the text
                // is "NON SOSTITUIBILE - X " with a trailing space.
                string reason = !reasonIterator.MoveNext() ? "" : reasonIterator.Current.Value;
                string separator = " ";
                ElementContentIterator noteIterator = default(ElementContentIterator);
                noteIterator.Create(context, runtime.GetAtomizedName(41), runtime.GetAtomizedName(1));
                lineText = string.Concat(prefix, reason, separator, !noteIterator.MoveNext() ? "" : noteIterator.Current.Value);
            }
            else
            {
                string code = codicePrestazione.Value;
                string separator = " ";
                ElementContentIterator descriptionIterator = default(ElementContentIterator);
                descriptionIterator.Create(context, runtime.GetAtomizedName(35), runtime.GetAtomizedName(1));
                // The joined text equals a single space only when both the code and the first
                // description are empty, for example "" + " " + "". In that case the line shows
                // just the note, or nothing if there is no note.
                if (string.Equals(string.Concat(code, separator, !descriptionIterator.MoveNext() ? "" : descriptionIterator.Current.Value), " "))
                {
                    ElementContentIterator noteIterator = default(ElementContentIterator);
                    noteIterator.Create(context, runtime.GetAtomizedName(41), runtime.GetAtomizedName(1));
                    lineText = !noteIterator.MoveNext() ? "" : noteIterator.Current.Value;
                }
                else
                {
                    // From here until EndRtfConstruction, everything written through output goes
                    // into a result-tree fragment instead of the page, and is later read back as a
                    // string.
                    runtime.StartRtfConstruction("file:///c:/Users/dev.user/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_SELRIVO_to_PROMEMORIA.xsl", out output);
                    bool hasNote = false;
                    ElementContentIterator noteCheckIterator = default(ElementContentIterator);
                    noteCheckIterator.Create(context, runtime.GetAtomizedName(41), runtime.GetAtomizedName(1));
                    // A note counts as present if any matching child is non-empty, but the text
                    // written below is always taken from the first matching child.
                    while (noteCheckIterator.MoveNext())
                    {
                        if (!string.Equals(noteCheckIterator.Current.Value, ""))
                        {
                            hasNote = true;
                            break;
                        }
                    }
                    if (hasNote)
                    {
                        XmlQueryOutput fragmentOutput = output;
                        string dash = " - ";
                        ElementContentIterator noteIterator = default(ElementContentIterator);
                        noteIterator.Create(context, runtime.GetAtomizedName(41), runtime.GetAtomizedName(1));
                        // The fragment's text becomes " - " followed by the note, so it can be
                        // appended directly after a description.
                        fragmentOutput.WriteStringUnchecked(string.Concat(dash, !noteIterator.MoveNext() ? "" : noteIterator.Current.Value));
                    }
                    // This ends the fragment and restores output to the page writer;
                    // noteFragment.Value is either empty or starts with " - ".
                    XPathNavigator noteFragment = runtime.EndRtfConstruction(out output);
                    // Only the exact string "true" selects the fascia layout; "True" or "1" fall
                    // through to the group and service cases.
                    if (string.Equals(is_fascia_c.Value, "true"))
                    {
                        // For example, code "123", description "ABC", note " - N" and the child
                        // read at index 42 equal to "C" produce "123 ABC - N C". With no note this
                        // gives "123 ABC C".
                        StringConcat concat = default(StringConcat);
                        concat.Clear();
                        concat.Concat(codicePrestazione.Value);
                        concat.Concat(" ");
                        ElementContentIterator fasciaDescriptionIterator = default(ElementContentIterator);
                        fasciaDescriptionIterator.Create(context, runtime.GetAtomizedName(35), runtime.GetAtomizedName(1));
                        concat.Concat(!fasciaDescriptionIterator.MoveNext() ? "" : fasciaDescriptionIterator.Current.Value);
                        concat.Concat(noteFragment.Value);
                        concat.Concat(" ");
                        ElementContentIterator fasciaIterator = default(ElementContentIterator);
                        fasciaIterator.Create(context, runtime.GetAtomizedName(42), runtime.GetAtomizedName(1));
                        concat.Concat(!fasciaIterator.MoveNext() ? "" : fasciaIterator.Current.Value);
                        lineText = concat.GetResult();
                    }
                    else
                    {
                        bool isGroup = false;
                        ElementContentIterator typeIterator = default(ElementContentIterator);
                        typeIterator.Create(context, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
                        while (typeIterator.MoveNext())
                        {
                            // If any matching child has the value "MA", the line is labelled with
                            // the equivalence-group code and its own description instead of the
                            // service code.
                            if (string.Equals(typeIterator.Current.Value, "MA"))
                            {
                                isGroup = true;
                                break;
                            }
                        }
                        if (isGroup)
                        {
                            string groupCode = codiceGruppoEquival.Value;
                            string groupSeparator = " ";
                            ElementContentIterator groupDescriptionIterator = default(ElementContentIterator);
                            groupDescriptionIterator.Create(context, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
                            string groupDescription = !groupDescriptionIterator.MoveNext() ? "" : groupDescriptionIterator.Current.Value;
                            // With group code "G1", description "DESC" and no note, this gives "G1
                            // DESC"; there is no separator before the note because the fragment
                            // already begins with " - ".
                            lineText = string.Concat(groupCode, groupSeparator, groupDescription, noteFragment.Value);
                        }
                        else
                        {
                            string serviceCode = codicePrestazione.Value;
                            string serviceSeparator = " ";
                            ElementContentIterator serviceDescriptionIterator = default(ElementContentIterator);
                            serviceDescriptionIterator.Create(context, runtime.GetAtomizedName(35), runtime.GetAtomizedName(1));
                            string serviceDescription = !serviceDescriptionIterator.MoveNext() ? "" : serviceDescriptionIterator.Current.Value;
                            // This is the same layout as the group case, but uses the service code
                            // and the description child read at index 35.
                            lineText = string.Concat(serviceCode, serviceSeparator, serviceDescription, noteFragment.Value);
                        }
                    }
                }
            }
            // The chosen text is written once, through the saved page writer, whichever branch
            // produced it.
            mainOutput.WriteStringUnchecked(lineText);
        }
        else
        {
            // The check for "0" runs before the check for "1", so if both values appear, "ALTRA
            // TIPOLOGIA DI ACCESSO" wins. If neither appears, no text is written.
            bool otherAccess = false;
            ElementContentIterator otherAccessIterator = default(ElementContentIterator);
            otherAccessIterator.Create(context, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
            while (otherAccessIterator.MoveNext())
            {
                if (string.Equals(otherAccessIterator.Current.Value, "0"))
                {
                    otherAccess = true;
                    break;
                }
            }
            if (otherAccess)
            {
                output.WriteStringUnchecked("ALTRA TIPOLOGIA DI ACCESSO");
            }
            else
            {
                bool firstAccess = false;
                ElementContentIterator firstAccessIterator = default(ElementContentIterator);
                firstAccessIterator.Create(context, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
                while (firstAccessIterator.MoveNext())
                {
                    if (string.Equals(firstAccessIterator.Current.Value, "1"))
                    {
                        firstAccess = true;
                        break;
                    }
                }
                if (firstAccess)
                    output.WriteStringUnchecked("PRIMO ACCESSO");
            }
        }
        // The suffix applies to both branches and follows the main text. It is added only if some
        // matching child is non-empty, and the written value is taken from the first matching
        // child.
        bool hasSuffix = false;
        ElementContentIterator suffixCheckIterator = default(ElementContentIterator);
        suffixCheckIterator.Create(context, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
        while (suffixCheckIterator.MoveNext())
        {
            if (!string.Equals(suffixCheckIterator.Current.Value, ""))
            {
                hasSuffix = true;
                break;
            }
        }
        if (hasSuffix)
        {
            XmlQueryOutput suffixOutput = output;
            string space = " ";
            ElementContentIterator suffixIterator = default(ElementContentIterator);
            suffixIterator.Create(context, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
            suffixOutput.WriteStringUnchecked(string.Concat(space, !suffixIterator.MoveNext() ? "" : suffixIterator.Current.Value));
        }
        // The inline is closed first and then the outer block, matching the order in which they
        // were opened.
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElement();
    }
    /// <summary>
    /// Writes a table cell with zero padding that holds a right-aligned block: a fixed 9pt label
    /// followed, when a priority code is found, by an 8pt deadline phrase.
    /// </summary>
    private static void WritePriorityCell(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator indicazionePrescrizione, XPathNavigator esenzione)
    {
        XmlQueryOutput output = runtime.Output;
        // This is the only element opened with the checked writer call; it is closed by the final
        // WriteEndElement, after the block.
        output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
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
        // The block sets 8pt and right alignment; the label inline below overrides the size to
        // 9pt, and the priority inline keeps 8pt.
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
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("text-align");
        output.WriteStringUnchecked("right");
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
        // The label is written and its inline closed before any code is looked up, so it appears
        // even when no priority is found.
        output.WriteStringUnchecked("PRIORITA' PRESCRIZIONE (U,B,D,P): ");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        // Null means that no code has matched yet; each later search runs only while it is still
        // null.
        string priorityText = null;
        ElementContentIterator urgentIterator = default(ElementContentIterator);
        urgentIterator.Create(context, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
        // The codes are tested in a fixed order, U, then B, then D, then P, rather than in
        // document order. For example, children "P" and "B" produce the B phrase.
        while (urgentIterator.MoveNext())
        {
            if (string.Equals(urgentIterator.Current.Value, "U"))
            {
                priorityText = "entro 24 ore dalla presentazione";
                break;
            }
        }
        // Each search rescans all matching children from the beginning with a new iterator.
        if (priorityText == null)
        {
            ElementContentIterator shortIterator = default(ElementContentIterator);
            shortIterator.Create(context, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
            while (shortIterator.MoveNext())
            {
                if (string.Equals(shortIterator.Current.Value, "B"))
                {
                    priorityText = "entro 10 giorni dalla prenotazione";
                    break;
                }
            }
        }
        if (priorityText == null)
        {
            ElementContentIterator deferrableIterator = default(ElementContentIterator);
            deferrableIterator.Create(context, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
            while (deferrableIterator.MoveNext())
            {
                if (string.Equals(deferrableIterator.Current.Value, "D"))
                {
                    priorityText = "entro 30 giorni dalla prenotazione";
                    break;
                }
            }
        }
        if (priorityText == null)
        {
            ElementContentIterator plannedIterator = default(ElementContentIterator);
            plannedIterator.Create(context, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
            while (plannedIterator.MoveNext())
            {
                if (string.Equals(plannedIterator.Current.Value, "P"))
                {
                    priorityText = "entro 60/90 giorni dalla prenotazione";
                    break;
                }
            }
        }
        // An unknown or missing code leaves the value null, and then nothing follows the label.
        if (priorityText != null)
        {
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("8pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(priorityText);
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        }
        // The block is closed here, and the cell is closed by the checked call that follows.
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElement();
    }
}
