/*
 * Writes a sequence of XSL-FO blocks into the query runtime's output. Each block is built from
 * fixed styling and Italian text, and all but the first depend on child elements of the context
 * node. The single method writes one unconditional block, then tests four groups of children in a
 * fixed order and writes up to four more blocks, so the notices appear in the order of the tests.
 * Each test reads only the first matching child's string value, or an empty string when there is
 * none. Every element the method opens is closed before it returns, so the shared writer ends at
 * the nesting depth it had on entry.
 */
using System;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;


public static partial class DEMAT_MELSARIX_to_PROMEMORIA
{
    /// <summary>
    /// Returns nothing and writes its result straight to runtime.Output. The children of context
    /// decide which of the later blocks appear.
    /// </summary>
    private static void l(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator tipo_impegnativa, XPathNavigator is_fascia_c, XPathNavigator esenzione, XPathNavigator intestazionePrescrizione)
    {
        // All writes below go through this one writer. Start and end calls must pair in exactly
        // the nesting order shown, or the emitted element tree comes out malformed.
        XmlQueryOutput output = runtime.Output;
        // This first block has no condition and is written on every call. Top-level blocks open
        // with the checked WriteStartElement and close with the checked WriteEndElement, while the
        // inline and leader inside them use the Unchecked calls. The same ten namespace
        // declarations are repeated on every block before its attributes.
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
        // Every attribute of the block must be written before StartElementContentUnchecked. Once
        // element content has started, no further attribute can be attached to this block.
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("line-height");
        output.WriteStringUnchecked("1.2");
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
        output.WriteStringUnchecked("center");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-before");
        output.WriteStringUnchecked("1mm");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-style");
        output.WriteStringUnchecked("italic");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // Every block built here places a leader with leader-length 0pt ahead of its text. The
        // leader is an empty element and carries no text of its own.
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        // The inline closes right after this text, before the outer block is closed, keeping the
        // nesting order block, inline, leader.
        output.WriteStringUnchecked("Rilasciato ai sensi dell'art.11, comma 16 del DL 31 mag 2010, n.78 e dell’art.1, comma 4 del DM 2 nov 2011");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        // Closes the outer block, which returns the writer to the depth it had at entry before the
        // conditional blocks start.
        output.WriteEndElement();
        // ElementContentIterator is a struct. Its default value cannot be moved until Create binds
        // it to a context node and a name.
        ElementContentIterator sourceIterator = default(ElementContentIterator);
        // Selects the children of context whose local name and namespace are the runtime's
        // atomized names at indexes 17 and 1. Index 1 is the namespace used by every lookup in
        // this method.
        sourceIterator.Create(context, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
        // Declared here but bound only inside the branch, so it is never created or moved when the
        // test below fails.
        ElementContentIterator codeIterator = default(ElementContentIterator);
        // Tests whether the first such child's string value contains the substring
        // integrazione_to_asl3. The match is case sensitive and may fall anywhere, so
        // x_integrazione_to_asl3_y passes and INTEGRAZIONE_TO_ASL3 does not. With no such child
        // the test reads an empty string and fails.
        if (XsltFunctions.Contains((!(sourceIterator.MoveNext()) ? "" : sourceIterator.Current.Value), "integrazione_to_asl3"))
        {
            // Walks the children under atomized name 18, looking for one whose value is exactly
            // 98.
            codeIterator.Create(context, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            // The loop is a search: continue skips a child that does not match. The break after
            // the if ends the loop both after a block is written and when the children run out. So
            // at most one consent block is emitted, however many children equal 98.
            while (true)
            {
                if (codeIterator.MoveNext())
                {
                    // This is an exact string comparison with no trimming or number conversion: 98
                    // matches, but ' 98' and 98.0 do not. The flag test in the last group compares
                    // numbers instead.
                    if (!(string.Equals(codeIterator.Current.Value, "98")))
                        continue;
                    // Same outer block structure as the first one, but aligned left, and the
                    // line-height is set from a constant string.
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
                    output.WriteStringUnchecked("left");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                    output.WriteStartAttributeUnchecked("font-style");
                    output.WriteStringUnchecked("italic");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("font-size");
                    output.WriteStringUnchecked("8pt");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                    output.WriteStartAttributeUnchecked("leader-length");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                    // The text ends with a newline and indentation, which are written into the
                    // output as part of the string.
                    output.WriteStringUnchecked("ACCONSENTO, ai sensi delle normative vigenti sulla Privacy (D.Leg.196/2003 e succ.), alla condivisione informatica dei risultati delle analisi con il mio MMG. Sarà mia cura ritirare comunque il referto cartaceo e se dovuto pagare il ticket. FIRMA\n                ");
                    output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                    output.WriteEndElement();
                }
                // Reached both when MoveNext fails and right after a match is written. Only the
                // continue above keeps the search going.
                break;
            }
        }
        // Third group: the first child under atomized name 19 decides whether the cancellation
        // notice is shown.
        ElementContentIterator cancelIterator = default(ElementContentIterator);
        cancelIterator.Create(context, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
        // normalize-space strips leading and trailing whitespace and collapses inner runs. A child
        // holding only spaces or newlines therefore counts as empty and writes nothing, while ' x
        // ' normalizes to length 1 and passes. The child's text is only tested here; the block
        // always writes the fixed notice.
        if ((XsltFunctions.NormalizeSpace((!(cancelIterator.MoveNext()) ? "" : cancelIterator.Current.Value)).Length > 0))
        {
            // The block is centered, and its inline uses italic 12pt instead of the 8pt used
            // elsewhere, with a 0.5cm margin-top.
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
            output.WriteStartAttributeUnchecked("space-after");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("space-after.conditionality");
            output.WriteStringUnchecked("retain");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("line-height");
            output.WriteStringUnchecked("1.2");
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
            output.WriteStringUnchecked("center");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("font-style");
            output.WriteStringUnchecked("italic");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("12pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("margin-top");
            output.WriteStringUnchecked("0.5cm");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStringUnchecked("DOCUMENTO ANNULLATO DAL MMG/PLS\n                ");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElement();
        }
        // Fourth group: prints the value of the first child under atomized name 20 rather than
        // fixed text.
        ElementContentIterator noteIterator = default(ElementContentIterator);
        noteIterator.Create(context, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
        // A second iterator over the same children, bound only inside the branch. It re-selects
        // the child whose value is written below.
        ElementContentIterator noteValueIterator = default(ElementContentIterator);
        // The test uses the normalized value, but the text written below is the raw value. A value
        // of '  a   b ' passes because it normalizes to 'a b', and it is written with its original
        // spacing.
        if ((XsltFunctions.NormalizeSpace((!(noteIterator.MoveNext()) ? "" : noteIterator.Current.Value)).Length > 0))
        {
            // Unlike the other blocks, this one sets no font-size on the block itself. The inline
            // sets 9pt bold.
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
            output.WriteStartAttributeUnchecked("space-before");
            output.WriteStringUnchecked("1mm");
            output.WriteEndAttributeUnchecked();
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
            output.WriteStartAttributeUnchecked("language");
            output.WriteStringUnchecked("IT");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("text-align");
            output.WriteStringUnchecked("center");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("font-weight");
            output.WriteStringUnchecked("bold");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("9pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("margin-top");
            output.WriteStringUnchecked("0cm");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            // An alias of the same writer object, not a separate output, so its writes land inside
            // the inline that is currently open.
            XmlQueryOutput noteOutput = output;
            // Repeats the lookup made for the test, so it finds the same first child the test
            // found non-empty.
            noteValueIterator.Create(context, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
            // Writes that child's raw string value as the inline's text. The empty-string fallback
            // mirrors the test's form, but the test has already shown that a child exists.
            noteOutput.WriteStringUnchecked((!(noteValueIterator.MoveNext()) ? "" : noteValueIterator.Current.Value));
            // Closes the inline and then the outer block, in the same order as the other blocks.
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElement();
        }
        // Last group: the first child under atomized name 21 supplies the text, and the children
        // under atomized name 22 decide whether it is shown.
        ElementContentIterator messageIterator = default(ElementContentIterator);
        messageIterator.Create(context, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
        // Both iterators are declared outside the branch but bound only inside it, one for the
        // flag search and one for re-reading the message.
        ElementContentIterator flagIterator = default(ElementContentIterator), messageValueIterator = default(ElementContentIterator);
        // An empty or whitespace-only message skips the whole group, and the flag children are
        // never examined.
        if ((XsltFunctions.NormalizeSpace((!(messageIterator.MoveNext()) ? "" : messageIterator.Current.Value)).Length > 0))
        {
            // Searches the flag children for any whose numeric value differs from 1.
            flagIterator.Create(context, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
            // The search works like the one for value 98: continue skips a flag equal to 1, and
            // the break ends the loop after one block or when the flags run out.
            while (true)
            {
                if (flagIterator.MoveNext())
                {
                    if ((XsltConvert.ToDouble(flagIterator.Current.Value) == 1))
                        continue;
                    // Left aligned, with an 8pt inline that sets neither bold nor italic.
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
                    output.WriteStringUnchecked("left");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                    output.WriteStartAttributeUnchecked("font-size");
                    output.WriteStringUnchecked("8pt");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("margin-top");
                    output.WriteStringUnchecked("0cm");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                    output.WriteStartAttributeUnchecked("leader-length");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                    // An alias of the same writer, so the message text lands inside the inline
                    // that is open.
                    XmlQueryOutput messageOutput = output;
                    // Re-selects the message children that the test above already found non-empty.
                    messageValueIterator.Create(context, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
                    // Writes the message's raw value, with its whitespace unnormalized, even
                    // though the test used the normalized form.
                    messageOutput.WriteStringUnchecked((!(messageValueIterator.MoveNext()) ? "" : messageValueIterator.Current.Value));
                    output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                    output.WriteEndElement();
                }
                // Ends the search after one written block, or when the flags run out. If every
                // flag child equals 1 numerically, the message never appears.
                break;
            }
        }
    }
}
