/*
 * Writes two XSL-FO table cells to the runtime's output, each holding a label block followed by a
 * value block taken from children of the current node. Method o runs straight through: it opens
 * the first cell, writes the fixed label, then rebuilds a date-like child value into
 * day/month/year order. It then opens the second cell, writes its label, and writes a code chosen
 * between two children. All writes go to the one XmlQueryOutput held by the runtime, so the start
 * and end calls must stay balanced in the order shown.
 */
#pragma warning disable 1591

    using System;
    using System.Xml.Schema;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Xml.Xsl.Runtime;
    
    
    public static partial class DEMAT_EVRALIA_to_PROMEMORIA {

        /// <summary>
        /// Reads values only through current and the runtime's atomized names, and returns nothing;
        /// its result is the sequence of elements and text it appends to runtime.Output, leaving
        /// that writer at the same nesting depth it found it.
        /// </summary>
        private static void o(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator tipoAssistitoRicetta, XPathNavigator intestazionePrescrizioneTedesco, XPathNavigator esenzioneDE, XPathNavigator esenzione, XPathNavigator is_fascia_c, XPathNavigator tipo_impegnativa, XPathNavigator intestazionePrescrizione) {
            // The struct locals start as default values and are set up by Clear or Create just
            // before each use, so each iterator always begins at the first matching child.
            StringConcat concat = default(StringConcat);
            ElementContentIterator dayIterator = default(ElementContentIterator);
            ElementContentIterator monthIterator = default(ElementContentIterator);
            ElementContentIterator yearIterator = default(ElementContentIterator);
            ElementContentIterator checkIterator = default(ElementContentIterator);
            ElementContentIterator primaryIterator = default(ElementContentIterator);
            ElementContentIterator fallbackIterator = default(ElementContentIterator);
            // Every write below goes through this one writer, so the order of start, attribute,
            // content and end calls here is the order of the produced markup.
            XmlQueryOutput output = runtime.Output;
            // The checked start is used for the outer cell, so the writer validates its own state
            // on entry; the nested elements use unchecked calls, which assume the sequence written
            // in this method is already well formed.
            output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            // The prefix declarations are repeated on each table-cell and must be written before
            // StartElementContentUnchecked, because no namespace or attribute can be added once
            // content has started.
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
            // Each padding attribute is a start, string, end triple; the value string has to sit
            // between the start and end calls or it would become element text.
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
            // Closes the attribute section of the cell; from here on only child elements and text
            // may be written to it.
            output.StartElementContentUnchecked();
            // The label block and the value block share the same spacing, line-height, font and
            // language attributes, so both lines of the cell render with the same metrics.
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
            // An empty leader with zero length is written before the text, so the inline starts
            // with a leader element and then the label string.
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            // The label text sits inside the inline, after the leader has been closed, and is
            // closed with the inline and block below.
            output.WriteStringUnchecked("DATUM/DATA:");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // The second block repeats the first block's attributes and holds the computed date
            // instead of a fixed label.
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
            // dateOutput is the same writer object under another name; the string is written to it
            // only after concat is complete.
            XmlQueryOutput dateOutput = output;
            // Clear prepares the concatenation buffer; GetResult below returns everything added
            // since this call.
            concat.Clear();
            // Only the first child matching the name pair for index 21 is read; when there is
            // none, the empty string stands in and every substring below yields empty, so the
            // output is just "//".
            dayIterator.Create(current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
            // XPath substring counts from 1, so positions 9 and 10 give the day part; for a value
            // "abcd-ef-gh" this yields "gh".
            concat.Concat(XsltFunctions.Substring((!dayIterator.MoveNext()) ? "" : dayIterator.Current.Value, 9d, 2d));
            concat.Concat("/");
            monthIterator.Create(current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
            // A fresh iterator reads the same first child again; positions 6 and 7 of "abcd-ef-gh"
            // give "ef".
            concat.Concat(XsltFunctions.Substring((!monthIterator.MoveNext()) ? "" : monthIterator.Current.Value, 6d, 2d));
            concat.Concat("/");
            yearIterator.Create(current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
            // Positions 1 to 4 give the year part, so "abcd-ef-gh" becomes "gh/ef/abcd" in total;
            // a value shorter than the positions asked for just gives shorter or empty pieces.
            concat.Concat(XsltFunctions.Substring((!yearIterator.MoveNext()) ? "" : yearIterator.Current.Value, 1d, 4d));
            // The date string is written as the block text, after the zero-length leader.
            dateOutput.WriteStringUnchecked(concat.GetResult());
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // This unchecked-free end call pairs with the checked start of the first table-cell.
            output.WriteEndElement();
            // The second cell repeats the first cell's namespaces and padding, so both cells carry
            // the same declarations whatever the surrounding output holds.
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
            // The second cell's label is fixed text; only the value block below depends on the
            // input.
            output.WriteStringUnchecked("STEUERN. DES ARZ./COD. FIS. MED.");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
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
            // codeOutput is again the same writer; the chosen string is written once, after both
            // branches have settled on it.
            XmlQueryOutput codeOutput = output;
            // This scan looks at every child matching the name pair for index 22, not just the
            // first, to decide which source to use.
            checkIterator.Create(current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
            bool hasPrimaryValue = false;
            // The loop stops at the first match with a non-empty value; when no child matches or
            // all are empty, the flag stays false and the fallback name is used.
            while (checkIterator.MoveNext()) {
                if (!string.Equals(checkIterator.Current.Value, "")) {
                    hasPrimaryValue = true;
                    break;
                }
            }
            string s;
            // When the flag is set, the value written is still the first match's value, which is
            // empty if only a later match is non-empty.
            if (hasPrimaryValue) {
                // A new iterator is created, because checkIterator may already have moved past the
                // first match during the scan.
                primaryIterator.Create(current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
                s = (!primaryIterator.MoveNext()) ? "" : primaryIterator.Current.Value;
            }
            else {
                // The fallback reads the first child matching the name pair for index 23; if there
                // is none, the cell's value block gets an empty string.
                fallbackIterator.Create(current, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
                s = (!fallbackIterator.MoveNext()) ? "" : fallbackIterator.Current.Value;
            }
            // The empty-string cases still produce the enclosing inline and block, so the cell
            // layout does not change when values are missing.
            codeOutput.WriteStringUnchecked(s);
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            // Closes the second table-cell opened with the checked start, returning the writer to
            // the depth at which the method began.
            output.WriteEndElement();
        }
    }
