/*
 * Builds an XSL-FO addressee table on the runtime's output writer, using child elements of the
 * default data source node. Four scans look for a child of one element name whose value is EE, UE,
 * NE or NX. If one is found, no table is written and only h runs. Otherwise the method writes a
 * one-row, two-column table, then calls ab, then h. The first cell holds a name label and either a
 * notice or a name value. The second cell, holding a value in a 24pt font, appears only when at
 * least one child of the scanned name exists.
 */
#pragma warning disable 1591

using System;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.Schema;
using System.Xml.XPath;

public static partial class DEMAT_EVRALIA_to_PROMEMORIA
{
    /// <summary>
    /// Writes to runtime.Output and reads only direct children of defaultDataSource. The atomized
    /// name indexes 0 to 4 select element local names, and index 1 is the namespace for all of
    /// them. The order of side effects is fixed: the optional table, then ab only when the table
    /// was written, then h in every case.
    /// </summary>
    private static void g(XmlQueryRuntime runtime, XPathNavigator defaultDataSource)
    {
        // Each test has its own iterator, so every scan starts again from the first matching
        // child. None of them depends on where an earlier scan stopped.
        ElementContentIterator eeLineIter = default(ElementContentIterator);
        ElementContentIterator ueLineIter = default(ElementContentIterator);
        ElementContentIterator neLineIter = default(ElementContentIterator);
        ElementContentIterator nxLineIter = default(ElementContentIterator);
        ElementContentIterator privacyFlagIter = default(ElementContentIterator);
        ElementContentIterator patientNameIter = default(ElementContentIterator);
        ElementContentIterator patientNameValueIter = default(ElementContentIterator);
        ElementContentIterator notEeLineIter = default(ElementContentIterator);
        ElementContentIterator notUeLineIter = default(ElementContentIterator);
        ElementContentIterator notNeLineIter = default(ElementContentIterator);
        ElementContentIterator notNxLineIter = default(ElementContentIterator);
        ElementContentIterator barcodeIter = default(ElementContentIterator);

        // Every write below goes through this writer. Start and end calls must be balanced by
        // hand, with the same prefix, local name and namespace on each pair.
        XmlQueryOutput output = runtime.Output;

        // Set to true as soon as any child of name index 0 has one of the four codes. When it is
        // true, the whole table and the call to ab are skipped.
        bool hasSpecialLine = false;
        // This iterator walks children of defaultDataSource that match name index 0 in namespace
        // index 1. The values are compared exactly and case-sensitively, so a child with "ee" or "
        // EE" does not count.
        eeLineIter.Create(defaultDataSource, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        while (eeLineIter.MoveNext()) {
            if (string.Equals(eeLineIter.Current.Value, "EE")) {
                hasSpecialLine = true;
                break;
            }
        }
        // Each later scan runs only while no code has been found, so the search stops at the first
        // hit. For example, if EE is present, the UE, NE and NX scans never run.
        if (!hasSpecialLine) {
            ueLineIter.Create(defaultDataSource, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (ueLineIter.MoveNext()) {
                if (string.Equals(ueLineIter.Current.Value, "UE")) {
                    hasSpecialLine = true;
                    break;
                }
            }
        }
        if (!hasSpecialLine) {
            neLineIter.Create(defaultDataSource, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (neLineIter.MoveNext()) {
                if (string.Equals(neLineIter.Current.Value, "NE")) {
                    hasSpecialLine = true;
                    break;
                }
            }
        }
        if (!hasSpecialLine) {
            nxLineIter.Create(defaultDataSource, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (nxLineIter.MoveNext()) {
                if (string.Equals(nxLineIter.Current.Value, "NX")) {
                    hasSpecialLine = true;
                    break;
                }
            }
        }

        // Only documents without any of the four codes reach this branch. Inside it, every child
        // of name index 0 is therefore known to differ from EE, UE, NE and NX, which the
        // second-cell test further down relies on.
        if (!hasSpecialLine) {
            //fo:table
            output.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
            // These prefixes are declared on the fo:table element, so they are in scope only
            // inside that element's subtree.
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
            // Attributes of an element must be written after its start tag and before
            // StartElementContentUnchecked. Once content has started, no more attributes can be
            // added to that element.
            output.WriteStartAttributeUnchecked("font-family");
            output.WriteStringUnchecked("Helvetica");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("language");
            output.WriteStringUnchecked("IT");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("start-indent");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // Content of fo:table starts here: two column definitions, then the body. The table
            // element itself is closed by the checked WriteEndElement near the end of this branch.
            output.StartElementContentUnchecked();
            //fo:table-column
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            //1
            output.WriteStartAttributeUnchecked("column-number");
            // The column widths add up to 540pt: 340pt for the label cell and 200pt for the
            // optional second cell.
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
            //340pt
            output.WriteStartAttributeUnchecked("column-width");
            output.WriteStringUnchecked("340pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // The column element is empty, so its content is started and then closed at once.
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            //fo:table-column
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            //2
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("2");
            output.WriteEndAttributeUnchecked();
            //200pt
            output.WriteStartAttributeUnchecked("column-width");
            output.WriteStringUnchecked("200pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            //fo:table-body
            output.WriteStartElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
            //0pt
            output.WriteStartAttributeUnchecked("start-indent");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            //0pt
            output.WriteStartAttributeUnchecked("end-indent");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // The body holds a single row. Both cells are written into it, and the second is
            // conditional.
            output.StartElementContentUnchecked();
            //fo:table-row
            output.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            //14.0pt
            output.WriteStartAttributeUnchecked("height");
            output.WriteStringUnchecked("14.0pt");
            output.WriteEndAttributeUnchecked();
            // The row is given a height of 14pt.
            output.StartElementContentUnchecked();
            //fo:table-cell
            output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            //0pt
            output.WriteStartAttributeUnchecked("padding-top");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            //0pt
            output.WriteStartAttributeUnchecked("padding-left");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            //0pt
            output.WriteStartAttributeUnchecked("padding-bottom");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            //0pt
            output.WriteStartAttributeUnchecked("padding-right");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            // The first cell holds two blocks. The first block has a label and the name or notice,
            // and the second block has a second label.
            output.StartElementContentUnchecked();
            //fo:block
            output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            //0pt
            output.WriteStartAttributeUnchecked("space-after");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            //retain
            output.WriteStartAttributeUnchecked("space-after.conditionality");
            output.WriteStringUnchecked("retain");
            output.WriteEndAttributeUnchecked();
            //1.147
            output.WriteStartAttributeUnchecked("line-height");
            output.WriteStringUnchecked("1.147");
            output.WriteEndAttributeUnchecked();
            //Helvetica
            output.WriteStartAttributeUnchecked("font-family");
            output.WriteStringUnchecked("Helvetica");
            output.WriteEndAttributeUnchecked();
            //8pt
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("8pt");
            output.WriteEndAttributeUnchecked();
            //IT
            output.WriteStartAttributeUnchecked("language");
            output.WriteStringUnchecked("IT");
            output.WriteEndAttributeUnchecked();
            // The first block contains two sibling 7pt inlines. The second of these stays open
            // until the privacy decision below has written its nested content.
            output.StartElementContentUnchecked();
            //fo:inline
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            //7pt
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("7pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            //fo:leader
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            //0pt
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // Each label and value is preceded by a zero-length fo:leader, and the same pattern
            // repeats for every inline in this method.
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            //ZUNAME UND NAME DES BETREUTEN:
            output.WriteStringUnchecked("ZUNAME UND NAME DES BETREUTEN:");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            //fo:inline
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            //7pt
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("7pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            //fo:leader
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            //0pt
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            // True only when some child of name index 2 equals "1" and some child of name index 3
            // has a non-empty value. In that case the notice replaces the name value.
            bool showPrivacyNotice = false;
            // The outer loop stops at the first child equal to "1", whether or not a non-empty
            // name index 3 child was found. Later children of name index 2 are never examined.
            privacyFlagIter.Create(defaultDataSource, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
            while (privacyFlagIter.MoveNext()) {
                //1
                if (string.Equals(privacyFlagIter.Current.Value, "1")) {
                    // This scans every name index 3 child, not just the first. For example, with
                    // an empty first child and a non-empty second child, the flag is still set.
                    patientNameIter.Create(defaultDataSource, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                    while (patientNameIter.MoveNext()) {
                        if (!string.Equals(patientNameIter.Current.Value, "")) {
                            showPrivacyNotice = true;
                            break;
                        }
                    }
                    // This break ends the outer loop after the first "1" is handled. The inner
                    // scan's result does not depend on which "1" matched, so checking one is
                    // enough.
                    break;
                }
            }
            // Both branches open and close their own nested inline inside the 7pt inline that is
            // still open. The enclosing inline is closed after the if/else.
            if (showPrivacyNotice) {
                //fo:inline
                output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                //6pt
                output.WriteStartAttributeUnchecked("font-size");
                // The notice is written at 6pt, one point smaller than the surrounding 7pt inline.
                output.WriteStringUnchecked("6pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                //fo:leader
                output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                //0pt
                output.WriteStartAttributeUnchecked("leader-length");
                output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                //DATI DELL'ASSISTITO OSCURATI AI SENSI DELL'ARTICOLO 87 DEL DL 30 giugno 2003, n.196
                output.WriteStringUnchecked("DATI DELL\'ASSISTITO OSCURATI AI SENSI DELL\'ARTICOLO 87 DEL DL 30 giugno 2003, n.196");
                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            }
            else {
                //fo:inline
                output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                //7pt
                output.WriteStartAttributeUnchecked("font-size");
                // Only the first name index 3 child is written here, even if several exist.
                output.WriteStringUnchecked("7pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                //fo:leader
                output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                //0pt
                output.WriteStartAttributeUnchecked("leader-length");
                output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                //xsl:value-of
                patientNameValueIter.Create(defaultDataSource, runtime.GetAtomizedName(3), runtime.GetAtomizedName(1));
                // When no name index 3 child exists, an empty string is written. The inline is
                // still emitted with its leader.
                output.WriteStringUnchecked(patientNameValueIter.MoveNext() ? patientNameValueIter.Current.Value : "");
                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            }
            // This closes the 7pt inline opened before the privacy check. It must follow the
            // nested inline's end in either branch.
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            // The first block ends here. The second block repeats its attributes and differs only
            // in its label text.
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            //fo:block
            output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            //0pt
            output.WriteStartAttributeUnchecked("space-after");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            //retain
            output.WriteStartAttributeUnchecked("space-after.conditionality");
            output.WriteStringUnchecked("retain");
            output.WriteEndAttributeUnchecked();
            //1.147
            output.WriteStartAttributeUnchecked("line-height");
            output.WriteStringUnchecked("1.147");
            output.WriteEndAttributeUnchecked();
            //Helvetica
            output.WriteStartAttributeUnchecked("font-family");
            output.WriteStringUnchecked("Helvetica");
            output.WriteEndAttributeUnchecked();
            //8pt
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("8pt");
            output.WriteEndAttributeUnchecked();
            //IT
            output.WriteStartAttributeUnchecked("language");
            output.WriteStringUnchecked("IT");
            output.WriteEndAttributeUnchecked();
            // The second block holds only a fixed label inside a 7pt inline, with no data-driven
            // content.
            output.StartElementContentUnchecked();
            //fo:inline
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            //7pt
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("7pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            //fo:leader
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            //0pt
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            //COGNOME E NOME DELL'ASSISTITO:
            output.WriteStringUnchecked("COGNOME E NOME DELL\'ASSISTITO:");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            // The block, and then the first cell, are closed in that order to keep the nesting
            // balanced.
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // Each flag records whether some child of name index 0 differs from one code. The
            // flags are chained, so a false result stops the chain, and hasNonNxLine decides
            // whether the second cell is written.
            bool hasNonEeLine = false;
            bool hasNonUeLine = false;
            bool hasNonNeLine = false;
            bool hasNonNxLine = false;
            // In this branch no child of name index 0 equals any of the four codes. The first
            // child, if any, therefore makes every scan in the chain succeed, and the chain as a
            // whole tests whether such a child exists.
            notEeLineIter.Create(defaultDataSource, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
            while (notEeLineIter.MoveNext()) {
                if (!string.Equals(notEeLineIter.Current.Value, "EE")) {
                    hasNonEeLine = true;
                    break;
                }
            }
            // If hasNonEeLine is false, the later flags stay false and their iterators are never
            // created.
            if (hasNonEeLine) {
                notUeLineIter.Create(defaultDataSource, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (notUeLineIter.MoveNext()) {
                    if (!string.Equals(notUeLineIter.Current.Value, "UE")) {
                        hasNonUeLine = true;
                        break;
                    }
                }
            }
            if (hasNonUeLine) {
                notNeLineIter.Create(defaultDataSource, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (notNeLineIter.MoveNext()) {
                    if (!string.Equals(notNeLineIter.Current.Value, "NE")) {
                        hasNonNeLine = true;
                        break;
                    }
                }
            }
            // For example, with children "A1" and "B2", every scan sets its flag on "A1". With no
            // children at all, hasNonEeLine stays false and the second cell is left out.
            if (hasNonNeLine) {
                notNxLineIter.Create(defaultDataSource, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
                while (notNxLineIter.MoveNext()) {
                    if (!string.Equals(notNxLineIter.Current.Value, "NX")) {
                        hasNonNxLine = true;
                        break;
                    }
                }
            }
            // When this is false, the row has only the first cell. The 200pt column is declared
            // either way.
            if (hasNonNxLine) {
                //fo:table-cell
                output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                //7pt
                output.WriteStartAttributeUnchecked("padding-top");
                // The 7pt top padding and the display-align setting of after place the cell's
                // content at the bottom of the 14pt row area.
                output.WriteStringUnchecked("7pt");
                output.WriteEndAttributeUnchecked();
                //0pt
                output.WriteStartAttributeUnchecked("padding-left");
                output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                //0pt
                output.WriteStartAttributeUnchecked("padding-bottom");
                output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                //0pt
                output.WriteStartAttributeUnchecked("padding-right");
                output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                //after
                output.WriteStartAttributeUnchecked("display-align");
                output.WriteStringUnchecked("after");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                //fo:block
                output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                //0pt
                output.WriteStartAttributeUnchecked("space-after");
                output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                //retain
                output.WriteStartAttributeUnchecked("space-after.conditionality");
                output.WriteStringUnchecked("retain");
                output.WriteEndAttributeUnchecked();
                //1.147
                output.WriteStartAttributeUnchecked("line-height");
                output.WriteStringUnchecked("1.147");
                output.WriteEndAttributeUnchecked();
                //Helvetica
                output.WriteStartAttributeUnchecked("font-family");
                output.WriteStringUnchecked("Helvetica");
                output.WriteEndAttributeUnchecked();
                //11pt
                output.WriteStartAttributeUnchecked("font-size");
                output.WriteStringUnchecked("11pt");
                output.WriteEndAttributeUnchecked();
                //IT
                output.WriteStartAttributeUnchecked("language");
                output.WriteStringUnchecked("IT");
                output.WriteEndAttributeUnchecked();
                //right
                output.WriteStartAttributeUnchecked("text-align");
                // The block is right-aligned and set at 11pt. The inline inside it overrides the
                // font family and sets the size to 24pt.
                output.WriteStringUnchecked("right");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                //fo:inline
                output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                //Code 128
                output.WriteStartAttributeUnchecked("font-family");
                // This font family applies only to the text of this inline. The surrounding block
                // keeps the family set on it.
                output.WriteStringUnchecked("Code 128");
                output.WriteEndAttributeUnchecked();
                //24pt
                output.WriteStartAttributeUnchecked("font-size");
                output.WriteStringUnchecked("24pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                //fo:leader
                output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                //0pt
                output.WriteStartAttributeUnchecked("leader-length");
                output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                //xsl:value-of
                barcodeIter.Create(defaultDataSource, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
                // An empty string is written when no name index 4 child exists, and the cell is
                // still emitted.
                output.WriteStringUnchecked(barcodeIter.MoveNext() ? barcodeIter.Current.Value : "");
                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                // The inline, block and cell are closed in reverse order of opening. The cell is
                // closed inside the if, so the row's end tag never comes before it.
                output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            }
            // The row and then the body are closed after the optional second cell.
            output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
            // This checked call closes fo:table, which was also opened with the checked
            // WriteStartElement. All of its content between those two calls uses the unchecked
            // forms.
            output.WriteEndElement();
            // ab runs only after a table has been written, so it is never called for a document
            // that has one of the four codes.
            ab(runtime, defaultDataSource);
        }
        // h runs in every case, after the optional table and ab. Its output always follows
        // whatever this method wrote.
        h(runtime, defaultDataSource);
    }
}
#pragma warning restore 1591
