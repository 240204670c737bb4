/*
 * Writes one four-cell XSL-FO table row to the query runtime's output, one cell per labelled
 * field: "ESENZIONE", "SIGLA PROVINCIA", "CODICE ASL" and "DISPOSIZIONI REGIONALI". Every cell has
 * the same layout: zero padding, a Helvetica 8pt Italian-language block, and two 8.5pt inline
 * spans, the first holding the label and the second the value. The first value comes straight from
 * the esenzione navigator the caller passes in. The other three are read from the first child
 * element of the context node that matches a runtime name-table entry, and become empty text when
 * no such child exists. All output goes through one shared XmlQueryOutput, so elements and
 * attributes must be opened and closed in strict nesting order.
 */
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class DEMAT_TELBELIA_to_PROMEMORIA
{
    /// <summary>
    /// Takes the runtime that owns the output writer and the name table, the context node whose
    /// children supply three of the values, and a navigator whose string value fills the first
    /// cell; it returns nothing and leaves the writer positioned just after the closed table-row.
    /// </summary>
    private static void aa(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator esenzione)
    {
        System.Xml.Xsl.Runtime.XmlQueryOutput output;
        // Every write in this method goes to this single writer taken from the runtime, including
        // the aliases declared further down, so the output is one continuous event stream.
        output = runtime.Output;
        // The row is opened with the checked WriteStartElement and closed by the checked
        // WriteEndElement at the very end, while everything between uses the unchecked variants
        // that take prefix, local name and namespace explicitly.
        output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
        // The ten prefix declarations are written on the row element before any attribute, so they
        // apply to the whole row subtree wherever it is placed in the result document.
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
        // The row height is fixed at 5.4pt whatever the cell contents, so any change to the font
        // sizes below may need a matching change here.
        output.WriteStartAttributeUnchecked("height");
        output.WriteStringUnchecked("5.4pt");
        output.WriteEndAttributeUnchecked();
        // Closes the row's attribute section, so no further attribute or namespace declaration can
        // be added to the row once its first child cell is started.
        output.StartElementContentUnchecked();
        // First cell, the exemption cell. All four cells repeat this same padding, block and
        // inline structure, so a change to the layout has to be made in four places to keep the
        // columns consistent.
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
        // The block carries the typography shared by both spans: an 8pt Helvetica base size,
        // language IT, a fixed line height and a retained zero space-after. The inline spans then
        // override the font size with 8.5pt.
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
        output.StartElementContentUnchecked();
        // Label span. Its font size overrides the 8pt set on the enclosing block.
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8.5pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // A leader of length 0pt is empty and takes no width, and each inline span in the row
        // opens with one before its text.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The label text, including its trailing space, is written after the empty leader closes,
        // so it sits inside the inline span but not inside the leader.
        output.WriteStringUnchecked("ESENZIONE: ");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        // Value span, styled like the label span, so the label and its value differ only in text
        // and not in appearance.
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8.5pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Writes the string value of the esenzione navigator as the cell text. Unlike the other
        // three cells there is no empty-string fallback here, so the caller must pass a navigator.
        output.WriteStringUnchecked(esenzione.Value);
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        // Closing block and then cell here, in reverse order of opening, keeps the nesting valid
        // before the next sibling cell is started.
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Second cell, the province cell. It has the same structure as the first, but its value is
        // looked up under the context node.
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
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8.5pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The label text differs from the first cell only in wording. The surrounding markup is
        // identical.
        output.WriteStringUnchecked("SIGLA PROVINCIA: ");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8.5pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The output alias points to the same writer as output, and the iterator is a struct local
        // to this lookup, so the three lookups share no iterator state.
        System.Xml.Xsl.Runtime.XmlQueryOutput provinciaOutput;
        System.Xml.Xsl.Runtime.ElementContentIterator provinciaIterator;
        provinciaOutput = output;
        // The iterator is a struct, so default gives a blank instance that Create must initialise
        // before MoveNext is called.
        provinciaIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Create sets the iterator to walk the element children of context whose local name and
        // namespace are the atomized names stored at indices 42 and 1 of the runtime's name table.
        // Only direct children are considered.
        provinciaIterator.Create(context, runtime.GetAtomizedName(42), runtime.GetAtomizedName(1));
        // Only the first matching child is used. If there is none, MoveNext returns false and an
        // empty string is written, so the cell and its label still appear with a blank value. For
        // example, two matching children with values A and B produce just A.
        provinciaOutput.WriteStringUnchecked((provinciaIterator.MoveNext() ? provinciaIterator.Current.Value : ""));
        // Closing inline, block and cell here in reverse order of opening keeps the nesting valid
        // before the next cell starts.
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Third cell, the ASL code cell. It repeats the padding, block and inline layout of the
        // previous cells.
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
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8.5pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The label for the third column. As in the other cells, the empty leader is closed before
        // the text is written.
        output.WriteStringUnchecked("CODICE ASL: ");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8.5pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // A separate alias and iterator are used for this lookup, so it starts fresh at the first
        // child of context and does not depend on where the province lookup stopped.
        System.Xml.Xsl.Runtime.XmlQueryOutput aslOutput;
        System.Xml.Xsl.Runtime.ElementContentIterator aslIterator;
        aslOutput = output;
        aslIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Same child-element search as for the province, but for the name at index 43, again in
        // the namespace at index 1.
        aslIterator.Create(context, runtime.GetAtomizedName(43), runtime.GetAtomizedName(1));
        // A missing child element gives an empty value rather than an error, so the row always has
        // four cells even when the context node holds none of these fields.
        aslOutput.WriteStringUnchecked((aslIterator.MoveNext() ? aslIterator.Current.Value : ""));
        // Closing inline, block and cell in that order mirrors the opening sequence and leaves the
        // writer inside the row, ready for the last cell.
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Fourth and last cell, the regional provisions cell, built exactly like the second and
        // third.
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
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8.5pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // Label for the last column. Its trailing space separates it from the value span that
        // follows.
        output.WriteStringUnchecked("DISPOSIZIONI REGIONALI: ");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8.5pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        System.Xml.Xsl.Runtime.XmlQueryOutput disposizioniOutput;
        System.Xml.Xsl.Runtime.ElementContentIterator disposizioniIterator;
        disposizioniOutput = output;
        disposizioniIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // The name is taken from index 44, in the same namespace index 1 as the other lookups, and
        // again only children of context are searched.
        disposizioniIterator.Create(context, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
        // Same first-match-or-empty rule as the other context lookups. Any text value of the child
        // is written as a plain string.
        disposizioniOutput.WriteStringUnchecked((disposizioniIterator.MoveNext() ? disposizioniIterator.Current.Value : ""));
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        // After this cell is closed, the row element is the only one still open.
        output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
        // Closes the table-row opened at the top with the checked writer, and leaves the writer
        // ready for whatever the caller emits next, such as a following row.
        output.WriteEndElement();
    }
}
