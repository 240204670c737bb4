/*
 * Writes one row of an XSL-FO table body from the child elements of the current input node. The
 * row has four padding-free cells, each showing a fixed Italian label followed by a value: a
 * summed count, a type text, a date rearranged from its source text, and a code read from a single
 * child element. n opens fo:table-body and fo:table-row and writes the first three cells. It then
 * calls o, which only forwards to p, and p writes the fourth cell; n closes the row and the body
 * after that call returns. All three methods write to the one runtime.Output stream, so this call
 * order, and closing each element in reverse order of opening, is what keeps the output well
 * formed.
 */
#pragma warning disable 1591
using System;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_TOSCANA_to_PROMEMORIA {
    
    /// <summary>
    /// Builds the whole table body around the row. runtime.Output must already be at a point where
    /// a fo:table-body element may start, and current must be the node whose children supply every
    /// value shown. The type text chosen here is computed once and then travels on to o and p as a
    /// navigator, together with the other four navigator arguments, which are passed along
    /// unchanged.
    /// </summary>
    private static void n(
                XmlQueryRuntime runtime, 
                XPathNavigator current, 
                XPathNavigator intestazionePrescrizione, 
                XPathNavigator esenzione, 
                XPathNavigator altezza_fustella, 
                XPathNavigator tipo_impegnativa) {
        // Every helper below is a struct declared with its default value and set up only by a
        // later Create or Clear call. Each query gets its own instance, so the state of one
        // finished or half-finished walk never leaks into the next one, for example between the
        // three date parts or the two type lookups.
        DoubleAggregator countSum = default(DoubleAggregator);
        ElementContentIterator outerIter = default(ElementContentIterator);
        ElementContentIterator middleIter = default(ElementContentIterator);
        ElementContentIterator innerIter = default(ElementContentIterator);
        ElementContentIterator typeCheckIter = default(ElementContentIterator);
        ElementContentIterator typeValueIter = default(ElementContentIterator);
        StringConcat dateConcat = default(StringConcat);
        ElementContentIterator dayIter = default(ElementContentIterator);
        ElementContentIterator monthIter = default(ElementContentIterator);
        ElementContentIterator yearIter = default(ElementContentIterator);
        // Every write in n goes to this one output object; the later locals countOutput and
        // dateOutput are copies of this same reference, so text lands in the document strictly in
        // call order.
        XmlQueryOutput output = runtime.Output;
        // The body element is opened with the checked WriteStartElement and then carries ten
        // namespace declarations plus two indent attributes. All of these must be written before
        // the first child element, because once element content has started nothing more can be
        // attached to this element.
        output.WriteStartElement(
                    "fo", 
                    "table-body", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclarationUnchecked(
                    "st1", 
                    "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclarationUnchecked(
                    "svg", 
                    "http://www.w3.org/2000/svg");
        output.WriteNamespaceDeclarationUnchecked(
                    "rx", 
                    "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclarationUnchecked(
                    "o", 
                    "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclarationUnchecked(
                    "v", 
                    "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclarationUnchecked(
                    "wx", 
                    "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclarationUnchecked(
                    "aml", 
                    "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclarationUnchecked(
                    "w10", 
                    "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclarationUnchecked(
                    "dt", 
                    "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.WriteNamespaceDeclarationUnchecked(
                    "w", 
                    "http://schemas.microsoft.com/office/word/2003/wordml");
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("end-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        // The row is also opened with the checked call. It stays open across the call to o and is
        // closed by the first of the two WriteEndElement calls at the end of n.
        output.WriteStartElement(
                    "fo", 
                    "table-row", 
                    "http://www.w3.org/1999/XSL/Format");
        // The row has no attributes, but StartElementContentUnchecked is still needed to end the
        // attribute phase before the first child cell is written.
        output.StartElementContentUnchecked();
        // First cell: a table-cell with zero padding on all four sides, holding one block with a
        // label inline and a value inline. The same cell, block, inline and leader pattern is
        // repeated for every cell in n and in p, so any layout change has to be copied into all
        // four places.
        output.WriteStartElementUnchecked(
                    "fo", 
                    "table-cell", 
                    "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartElementUnchecked(
                    "fo", 
                    "block", 
                    "http://www.w3.org/1999/XSL/Format");
        // The block attributes are written between WriteStartElementUnchecked and
        // StartElementContentUnchecked; written after content has started, they would no longer
        // belong to this block.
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
        output.WriteStartElementUnchecked(
                    "fo", 
                    "inline", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // An empty fo:leader with leader-length 0pt comes first in the label inline, and an
        // identical one comes first in each value inline further down.
        output.WriteStartElementUnchecked(
                    "fo", 
                    "leader", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked(
                    "fo", 
                    "leader", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStringUnchecked("N.CONFEZIONI/PRESTAZIONI:");
        output.WriteEndElementUnchecked(
                    "fo", 
                    "inline", 
                    "http://www.w3.org/1999/XSL/Format");
        // The value goes in a second inline at 9pt, one point larger than the 8pt label inline and
        // block around it.
        output.WriteStartElementUnchecked(
                    "fo", 
                    "inline", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked(
                    "fo", 
                    "leader", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked(
                    "fo", 
                    "leader", 
                    "http://www.w3.org/1999/XSL/Format");
        // Alias of output; the count text is written through it, into the value inline opened just
        // above.
        XmlQueryOutput countOutput = output;
        // Create resets the running total to zero, so when no matching nodes exist the cell shows
        // 0 rather than staying empty.
        countSum.Create();
        // Three nested child-element walks, each in the namespace atomized as 1: first the
        // children of current named by atomized name 17, then their children named 18, then their
        // children named 19. Every node reached at the third level, across all branches, adds to
        // the same total.
        outerIter.Create(
            current, 
            runtime.GetAtomizedName(17), 
            runtime.GetAtomizedName(1));
        while (outerIter.MoveNext()) {
            middleIter.Create(
                outerIter.Current, 
                runtime.GetAtomizedName(18), 
                runtime.GetAtomizedName(1));
            while (middleIter.MoveNext()) {
                innerIter.Create(
                    middleIter.Current, 
                    runtime.GetAtomizedName(19), 
                    runtime.GetAtomizedName(1));
                while (innerIter.MoveNext()) {
                    countSum.Sum(XsltConvert.ToDouble(innerIter.Current.Value));
                }
            }
        }
        // XsltConvert.ToString formats the total the XPath way, so a whole number such as 5 is
        // written as "5" with no decimals, and a NaN total is written as "NaN".
        countOutput.WriteStringUnchecked(XsltConvert.ToString(countSum.SumResult));
        // The inline, block and cell are closed in reverse order of opening; the checked end calls
        // at the end of n rely on the row being the innermost open element by then.
        output.WriteEndElementUnchecked(
                    "fo", 
                    "inline", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked(
                    "fo", 
                    "block", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked(
                    "fo", 
                    "table-cell", 
                    "http://www.w3.org/1999/XSL/Format");
        // Alias of runtime, used only to build the text navigator for the type value.
        XmlQueryRuntime rtfRuntime = runtime;
        // anyEmpty reproduces an XPath general comparison with the empty string. It becomes true
        // if at least one child of current named by atomized name 20 has an empty string value,
        // and the loop stops at the first such child.
        bool anyEmpty = false;
        typeCheckIter.Create(
            current, 
            runtime.GetAtomizedName(20), 
            runtime.GetAtomizedName(1));
        while (typeCheckIter.MoveNext()) {
            if (string.Equals(typeCheckIter.Current.Value, "")) {
                anyEmpty = true;
                break;
            }
        }
        // Chooses the type text. If any of those children is empty, the fixed text "Assist.SSN" is
        // used; otherwise the value of the first child is used, or "" when no such child exists.
        // Children "A" and "" give "Assist.SSN"; a single child "A" gives "A"; no child at all
        // gives "".
        string tipoAssistitoValue;
        if (anyEmpty) {
            tipoAssistitoValue = "Assist.SSN";
        }
        else {
            // A new iterator restarts the walk from the first child, since typeCheckIter has
            // either run to the end or stopped partway through.
            typeValueIter.Create(
                current, 
                runtime.GetAtomizedName(20), 
                runtime.GetAtomizedName(1));
            tipoAssistitoValue = typeValueIter.MoveNext() ? typeValueIter.Current.Value : "";
        }
        // The chosen string is wrapped in a text result-tree-fragment navigator. That lets it be
        // written below through its Value and also passed to o and p as an XPathNavigator
        // argument.
        XPathNavigator tipoAssistitoRicetta = rtfRuntime.TextRtfConstruction(tipoAssistitoValue, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_TOSCANA_to_PROMEMORIA.xsl");
        // Second cell: the same padding and block styling, with the label "TIPO RICETTA:" and the
        // type text as its value.
        output.WriteStartElementUnchecked(
                    "fo", 
                    "table-cell", 
                    "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartElementUnchecked(
                    "fo", 
                    "block", 
                    "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartElementUnchecked(
                    "fo", 
                    "inline", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked(
                    "fo", 
                    "leader", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked(
                    "fo", 
                    "leader", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStringUnchecked("TIPO RICETTA:");
        output.WriteEndElementUnchecked(
                    "fo", 
                    "inline", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked(
                    "fo", 
                    "inline", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked(
                    "fo", 
                    "leader", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked(
                    "fo", 
                    "leader", 
                    "http://www.w3.org/1999/XSL/Format");
        // Writes the string value of the navigator built above, which is exactly the text chosen
        // in the branch before it.
        output.WriteStringUnchecked(tipoAssistitoRicetta.Value);
        output.WriteEndElementUnchecked(
                    "fo", 
                    "inline", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked(
                    "fo", 
                    "block", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked(
                    "fo", 
                    "table-cell", 
                    "http://www.w3.org/1999/XSL/Format");
        // Third cell: the label "DATA:" and a date string built from three substrings of one
        // source value.
        output.WriteStartElementUnchecked(
                    "fo", 
                    "table-cell", 
                    "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartElementUnchecked(
                    "fo", 
                    "block", 
                    "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartElementUnchecked(
                    "fo", 
                    "inline", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked(
                    "fo", 
                    "leader", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked(
                    "fo", 
                    "leader", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStringUnchecked("DATA:");
        output.WriteEndElementUnchecked(
                    "fo", 
                    "inline", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked(
                    "fo", 
                    "inline", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked(
                    "fo", 
                    "leader", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked(
                    "fo", 
                    "leader", 
                    "http://www.w3.org/1999/XSL/Format");
        // Alias of output; the assembled date is written through it as a single text node.
        XmlQueryOutput dateOutput = output;
        // Clear empties the concatenation buffer before the three parts and the two slashes are
        // appended in order.
        dateConcat.Clear();
        // Each date part reads the first child of current named by atomized name 21, each through
        // its own new iterator. If that child is missing, every part is "" and the cell shows just
        // "//".
        dayIter.Create(
            current, 
            runtime.GetAtomizedName(21), 
            runtime.GetAtomizedName(1));
        // XsltFunctions.Substring uses XPath rules: positions count from 1 and the length counts
        // characters. For a value laid out as YYYY-MM-DD, characters 9 and 10 give DD here,
        // characters 6 and 7 give MM next, and characters 1 to 4 give YYYY last, so the result
        // reads DD/MM/YYYY. A shorter value yields only the characters that exist, and no error is
        // raised.
        dateConcat.Concat(
            XsltFunctions.Substring(
                dayIter.MoveNext() ? dayIter.Current.Value : "", 
                9, 
                2));
        dateConcat.Concat("/");
        monthIter.Create(
            current, 
            runtime.GetAtomizedName(21), 
            runtime.GetAtomizedName(1));
        dateConcat.Concat(
            XsltFunctions.Substring(
                monthIter.MoveNext() ? monthIter.Current.Value : "", 
                6, 
                2));
        dateConcat.Concat("/");
        yearIter.Create(
            current, 
            runtime.GetAtomizedName(21), 
            runtime.GetAtomizedName(1));
        // The year part comes last and is taken from the start of the same source value,
        // characters 1 to 4.
        dateConcat.Concat(
            XsltFunctions.Substring(
                yearIter.MoveNext() ? yearIter.Current.Value : "", 
                1, 
                4));
        // GetResult returns the joined string, which is written into the 9pt value inline.
        dateOutput.WriteStringUnchecked(dateConcat.GetResult());
        output.WriteEndElementUnchecked(
                    "fo", 
                    "inline", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked(
                    "fo", 
                    "block", 
                    "http://www.w3.org/1999/XSL/Format");
        // The third cell is closed, but the row is left open so that the cell written by p goes
        // into the same row.
        output.WriteEndElementUnchecked(
                    "fo", 
                    "table-cell", 
                    "http://www.w3.org/1999/XSL/Format");
        // The type navigator and the four other navigators are passed to o in an order that
        // differs from n's own parameter list, and o reorders them again for p. Because all of
        // them share one type, arguments must be matched by name whenever any of these signatures
        // change.
        o(runtime, current, tipoAssistitoRicetta, tipo_impegnativa, altezza_fustella, esenzione, intestazionePrescrizione);
        // These two checked end calls close fo:table-row and then fo:table-body. They must follow
        // the call to o, since p writes its cell into the still-open row.
        output.WriteEndElement();
        output.WriteEndElement();
    }
    
    /// <summary>
    /// Writes nothing itself: it hands every argument to p, rearranging them into p's parameter
    /// order, so the tipoAssistitoRicetta navigator built in n reaches p unchanged.
    /// </summary>
    private static void o(
                XmlQueryRuntime runtime, 
                XPathNavigator current, 
                XPathNavigator tipoAssistitoRicetta, 
                XPathNavigator tipo_impegnativa, 
                XPathNavigator altezza_fustella, 
                XPathNavigator esenzione, 
                XPathNavigator intestazionePrescrizione) {
        XmlQueryOutput output = runtime.Output;
        p(runtime, current, tipoAssistitoRicetta, intestazionePrescrizione, esenzione, altezza_fustella, tipo_impegnativa);
    }
    
    /// <summary>
    /// Writes the fourth cell of the row opened in n. It must run while that row is the innermost
    /// open element, and it leaves the row open for n to close.
    /// </summary>
    private static void p(
                XmlQueryRuntime runtime, 
                XPathNavigator current, 
                XPathNavigator tipoAssistitoRicetta, 
                XPathNavigator intestazionePrescrizione, 
                XPathNavigator esenzione, 
                XPathNavigator altezza_fustella, 
                XPathNavigator tipo_impegnativa) {
        XmlQueryOutput output = runtime.Output;
        // The cell is opened with the checked WriteStartElement and repeats the ten namespace
        // declarations written on the body in n. They are then followed by the same zero padding
        // used on the other cells.
        output.WriteStartElement(
                    "fo", 
                    "table-cell", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclarationUnchecked(
                    "st1", 
                    "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclarationUnchecked(
                    "svg", 
                    "http://www.w3.org/2000/svg");
        output.WriteNamespaceDeclarationUnchecked(
                    "rx", 
                    "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclarationUnchecked(
                    "o", 
                    "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclarationUnchecked(
                    "v", 
                    "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclarationUnchecked(
                    "wx", 
                    "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclarationUnchecked(
                    "aml", 
                    "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclarationUnchecked(
                    "w10", 
                    "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclarationUnchecked(
                    "dt", 
                    "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.WriteNamespaceDeclarationUnchecked(
                    "w", 
                    "http://schemas.microsoft.com/office/word/2003/wordml");
        // Padding attributes must come after the namespace declarations and before
        // StartElementContentUnchecked, just as in the cells written by n.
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
        output.WriteStartElementUnchecked(
                    "fo", 
                    "block", 
                    "http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartElementUnchecked(
                    "fo", 
                    "inline", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("8pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked(
                    "fo", 
                    "leader", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked(
                    "fo", 
                    "leader", 
                    "http://www.w3.org/1999/XSL/Format");
        // Label for the fourth cell, written in the 8pt inline after its empty leader, like the
        // labels in n.
        output.WriteStringUnchecked("CODICE FISCALE DEL MEDICO:");
        output.WriteEndElementUnchecked(
                    "fo", 
                    "inline", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked(
                    "fo", 
                    "inline", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("9pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked(
                    "fo", 
                    "leader", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked(
                    "fo", 
                    "leader", 
                    "http://www.w3.org/1999/XSL/Format");
        // Alias of output; the code value is written through it into the 9pt inline.
        XmlQueryOutput codeOutput = output;
        ElementContentIterator codeIter = default(ElementContentIterator);
        // Looks only at the first child of current named by atomized name 22 in the namespace
        // atomized as 1. Any further children with that name are ignored.
        codeIter.Create(
            current, 
            runtime.GetAtomizedName(22), 
            runtime.GetAtomizedName(1));
        // When no such child exists an empty string is written, so the label still appears with
        // nothing after it.
        codeOutput.WriteStringUnchecked(codeIter.MoveNext() ? codeIter.Current.Value : "");
        output.WriteEndElementUnchecked(
                    "fo", 
                    "inline", 
                    "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked(
                    "fo", 
                    "block", 
                    "http://www.w3.org/1999/XSL/Format");
        // The checked WriteEndElement closes the table-cell, because the inline and the block
        // inside it were already closed just above. Control then returns through o to n, which
        // closes the row and the body.
        output.WriteEndElement();
    }
}
