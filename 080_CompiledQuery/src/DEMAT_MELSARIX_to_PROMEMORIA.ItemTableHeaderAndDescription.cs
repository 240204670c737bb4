/*
 * Builds XSL-FO output for one part of a document, writing every element and attribute straight
 * into the query runtime's output writer. p writes an italic 8pt inline whose text is picked from
 * the string values of child elements of the current node. It compares those values against the
 * codes "180" and "160", tests for empty values, runs an XPath-style contains test, and joins with
 * " - ". q writes a table body with one bordered, centered header row of three cells and then
 * hands the current node and the four parameter navigators to r. r forwards them to s with the
 * arguments reordered. All three methods share the runtime's output; p briefly swaps it out while
 * it builds a result tree fragment.
 */
using System;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class DEMAT_MELSARIX_to_PROMEMORIA
{
  /// <summary>
  /// p writes one fo:inline element. First comes an optional prefix taken when a child element
  /// under name atom 0 equals "180". A result tree fragment is then built from the atom-30
  /// children. The main text follows, and the "160" test on the same atom-0 children picks between
  /// two ways of building it. The four navigator parameters after current are not read here.
  /// </summary>
  private static void p(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator intestazionePrescrizione, XPathNavigator esenzione, XPathNavigator is_fascia_c, XPathNavigator tipo_impegnativa) {
    // This local is passed by reference to StartRtfConstruction and EndRtfConstruction, which
    // replace it and then put it back. Writes must go through this variable, not a cached copy of
    // runtime.Output.
    XmlQueryOutput output = runtime.Output;
    // The outer element is opened with the checked writer and closed by the checked
    // WriteEndElement at the end of the method. Namespace declarations must come right after the
    // start tag and before any attribute.
    output.WriteStartElement("fo", "inline", "http://www.w3.org/1999/XSL/Format");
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
    // The unchecked calls assume a fixed order: start tag, attributes,
    // StartElementContentUnchecked, children, end tag. Moving an attribute write after the content
    // has started would break that order.
    output.WriteStartAttributeUnchecked("font-size");
    output.WriteStringUnchecked("8pt");
    output.WriteEndAttributeUnchecked();
    output.WriteStartAttributeUnchecked("font-style");
    output.WriteStringUnchecked("italic");
    output.WriteEndAttributeUnchecked();
    output.StartElementContentUnchecked();
    // The leader has zero length and no content, so it takes no horizontal space in the inline.
    output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
    output.WriteStartAttributeUnchecked("leader-length");
    output.WriteStringUnchecked("0pt");
    output.WriteEndAttributeUnchecked();
    output.StartElementContentUnchecked();
    output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
    // This scans the children named by atoms 0 and 1 and acts on at most one match. The outer
    // break after the inner loop stops the scan at the first child whose value is exactly "180".
    // If no child matches, nothing is written here.
    ElementContentIterator iterator1 = new ElementContentIterator();
    iterator1.Create(current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
    while (iterator1.MoveNext()) {
      if (!string.Equals(iterator1.Current.Value, "180"))
        continue;
      ElementContentIterator iterator2 = new ElementContentIterator();
      // After a "180" match, the text is written only if some atom-29 child has a non-empty value.
      // Empty children are skipped while searching.
      iterator2.Create(current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
      while (iterator2.MoveNext()) {
        if (string.Equals(iterator2.Current.Value, ""))
          continue;
        ElementContentIterator iterator3 = new ElementContentIterator();
        // A fresh iterator restarts from the first atom-29 child, so the written value is that
        // first child's value. It is not the non-empty child found above. With children "" and
        // "A", this writes "" and not "A".
        iterator3.Create(current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
        output.WriteStringUnchecked(!iterator3.MoveNext() ? "" : iterator3.Current.Value);
        // One write is enough, so the search over atom-29 children stops here.
        break;
      }
      break;
    }
    // From here until EndRtfConstruction, the local output points to a new fragment builder
    // instead of the inline being written.
    runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_MELSARIX_to_PROMEMORIA.xsl", out output);
    // A null argument makes CreateOrReuse return a new sequence. It is filled with copies of every
    // atom-30 child in document order, and an empty sequence is passed if there are none.
    XmlQueryNodeSequence sequence1 = XmlQueryNodeSequence.CreateOrReuse(null);
    ElementContentIterator iterator4 = new ElementContentIterator();
    iterator4.Create(current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
    while (iterator4.MoveNext())
      sequence1.AddClone(iterator4.Current);
    // Anything this call writes goes into the fragment, not into the fo:inline, because output is
    // still redirected.
    c(runtime, sequence1, ".", "");
    // This restores output to the inline writer and returns a navigator over the fragment. Its
    // Value is the concatenated text of the fragment and is the only part used below.
    XPathNavigator xpathNavigator1 = runtime.EndRtfConstruction(out output);
    // Any atom-0 child equal to "160" decides the branch. This is a separate scan from the "180"
    // one, so both can match when there are several atom-0 children.
    bool hasCode160 = false;
    ElementContentIterator iterator5 = new ElementContentIterator();
    iterator5.Create(current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
    while (iterator5.MoveNext()) {
      if (string.Equals(iterator5.Current.Value, "160")) {
        hasCode160 = true;
        break;
      }
    }
    // Without "160", one string str3 is chosen by precedence and written once. The atom-31 text
    // comes first, optionally joined with atom-30. Then comes the atom-32 text, and last the raw
    // atom-30 text. The fragment built above is not used on this path.
    if (!hasCode160) {
      string str3;
      // This is true when at least one atom-31 child has non-empty text. It does not require the
      // first one to be non-empty.
      bool nonEmpty6 = false;
      ElementContentIterator iterator6 = new ElementContentIterator();
      iterator6.Create(current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
      while (iterator6.MoveNext()) {
        if (!string.Equals(iterator6.Current.Value, "")) {
          nonEmpty6 = true;
          break;
        }
      }
      if (nonEmpty6) {
        // This checks whether atom-30 text exists to combine with the atom-31 text.
        bool nonEmpty12 = false;
        ElementContentIterator iterator12 = new ElementContentIterator();
        iterator12.Create(current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
        while (iterator12.MoveNext()) {
          if (!string.Equals(iterator12.Current.Value, "")) {
            nonEmpty12 = true;
            break;
          }
        }
        if (nonEmpty12) {
          ElementContentIterator iterator14 = new ElementContentIterator();
          iterator14.Create(current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
          // The contains test uses the first atom-31 value as the haystack and the first atom-30
          // value as the needle.
          string prefix1 = !iterator14.MoveNext() ? "" : iterator14.Current.Value;
          ElementContentIterator iterator15 = new ElementContentIterator();
          iterator15.Create(current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
          // XPath contains is true when the needle is empty, so an empty first atom-30 value also
          // keeps just the atom-31 text. For example, 31="ABC 10", 30="ABC" gives "ABC 10",
          // because the atom-30 text is already inside.
          if (XsltFunctions.Contains(prefix1, !iterator15.MoveNext() ? "" : iterator15.Current.Value)) {
            ElementContentIterator iterator16 = new ElementContentIterator();
            iterator16.Create(current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
            str3 = !iterator16.MoveNext() ? "" : iterator16.Current.Value;
          } else {
            ElementContentIterator iterator17 = new ElementContentIterator();
            iterator17.Create(current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
            string prefix2 = !iterator17.MoveNext() ? "" : iterator17.Current.Value;
            string str4 = " - ";
            ElementContentIterator iterator18 = new ElementContentIterator();
            iterator18.Create(current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
            string str5 = !iterator18.MoveNext() ? "" : iterator18.Current.Value;
            // When the atom-30 text is not inside the atom-31 text, both are joined. For example,
            // 30="X1" and 31="Foo" give "X1 - Foo".
            str3 = prefix2 + str4 + str5;
          }
        } else {
          ElementContentIterator iterator13 = new ElementContentIterator();
          iterator13.Create(current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
          // No atom-30 text exists, so only the first atom-31 value is used.
          str3 = !iterator13.MoveNext() ? "" : iterator13.Current.Value;
        }
      } else {
        // With no atom-31 text, the code falls back to the atom-32 children.
        bool nonEmpty7 = false;
        ElementContentIterator iterator7 = new ElementContentIterator();
        iterator7.Create(current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
        while (iterator7.MoveNext()) {
          if (!string.Equals(iterator7.Current.Value, "")) {
            nonEmpty7 = true;
            break;
          }
        }
        if (nonEmpty7) {
          // A "-" in any atom-32 child gives an empty result. This holds even when another atom-32
          // child has other text.
          bool isDash10 = false;
          ElementContentIterator iterator10 = new ElementContentIterator();
          iterator10.Create(current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
          while (iterator10.MoveNext()) {
            if (string.Equals(iterator10.Current.Value, "-")) {
              isDash10 = true;
              break;
            }
          }
          if (isDash10) {
            str3 = "";
          } else {
            ElementContentIterator iterator11 = new ElementContentIterator();
            iterator11.Create(current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
            // No child is "-", so the first atom-32 value is written even if it is empty and a
            // later one is not.
            str3 = !iterator11.MoveNext() ? "" : iterator11.Current.Value;
          }
        } else {
          ElementContentIterator iterator9 = new ElementContentIterator();
          iterator9.Create(current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
          // As the last fallback, this takes the raw first atom-30 value and not the fragment's
          // text. When there are no atom-30 children it yields "".
          str3 = !iterator9.MoveNext() ? "" : iterator9.Current.Value;
        }
      }
      // Every non-"160" branch sets str3, so exactly one string is written on this path, possibly
      // an empty one.
      output.WriteStringUnchecked(str3);
    } else {
      // On the "160" path the fragment's text drives the result. Text exists only if the call to c
      // wrote some.
      if (!string.Equals(xpathNavigator1.Value, "")) {
        ElementContentIterator iterator19 = new ElementContentIterator();
        iterator19.Create(current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
        string prefix = !iterator19.MoveNext() ? "" : iterator19.Current.Value;
        ElementContentIterator iterator20 = new ElementContentIterator();
        iterator20.Create(current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
        // The needle here is the raw first atom-30 value, while the text written in the else
        // branch is the fragment's value. The two may differ.
        if (XsltFunctions.Contains(prefix, !iterator20.MoveNext() ? "" : iterator20.Current.Value)) {
          // All atom-31 children are copied and passed to c. Output is no longer redirected, so
          // whatever it writes lands directly inside the fo:inline.
          XmlQueryNodeSequence sequence2 = XmlQueryNodeSequence.CreateOrReuse(null);
          ElementContentIterator iterator21 = new ElementContentIterator();
          iterator21.Create(current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
          while (iterator21.MoveNext())
            sequence2.AddClone(iterator21.Current);
          c(runtime, sequence2, ".", "");
        } else {
          // This joins the fragment text and the first atom-31 value with " - ". For example, a
          // fragment "X1" and 31="Foo" give "X1 - Foo".
          string prefix3 = xpathNavigator1.Value;
          string str6 = " - ";
          ElementContentIterator iterator22 = new ElementContentIterator();
          iterator22.Create(current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
          string str7 = !iterator22.MoveNext() ? "" : iterator22.Current.Value;
          string str8 = prefix3 + str6 + str7;
          output.WriteStringUnchecked(str8);
        }
      }
      // xpathNavigator1 does not change between the two tests, so only one of the two blocks runs.
      // An empty fragment gives the first atom-31 value followed by a single space.
      if (string.Equals(xpathNavigator1.Value, "")) {
        ElementContentIterator iterator22 = new ElementContentIterator();
        iterator22.Create(current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
        string str = !iterator22.MoveNext() ? "" : iterator22.Current.Value;
        string str6 = " ";
        string str7 = str + str6;
        output.WriteStringUnchecked(str7);
      }
    }
    // This closes the fo:inline opened at the top. On every path the text and child content are
    // already written before this call.
    output.WriteEndElement();
  }

  /// <summary>
  /// q writes an fo:table-body whose first row is a header of three cells. The first cell holds the
  /// string value of intestazionePrescrizione, the second the literal "QTA", and the third "NOTA".
  /// The rest of the body is then left to r, which runs while the table-body is still open.
  /// </summary>
  private static void q(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator intestazionePrescrizione, XPathNavigator esenzione, XPathNavigator is_fascia_c, XPathNavigator tipo_impegnativa) {
    XmlQueryOutput output = runtime.Output;
    // Like p, this uses the checked writer for the outer element and redeclares the same ten
    // namespace prefixes. The element stays self-contained wherever it is placed.
    output.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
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
    // Zero start and end indents apply to the whole body, including any rows that r adds.
    output.WriteStartAttributeUnchecked("start-indent");
    output.WriteStringUnchecked("0pt");
    output.WriteEndAttributeUnchecked();
    output.WriteStartAttributeUnchecked("end-indent");
    output.WriteStringUnchecked("0pt");
    output.WriteEndAttributeUnchecked();
    output.StartElementContentUnchecked();
    // This header row is opened and closed in q, so rows added by r become its siblings, not its
    // children.
    output.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
    output.StartElementContentUnchecked();
    // The first cell has 5.4pt left and right padding, no top or bottom padding, and a solid black
    // 0.5pt border on all four sides. The other two cells set the same values in a different
    // attribute order, and the result is the same.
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
    output.WriteStartAttributeUnchecked("border-top-style");
    output.WriteStringUnchecked("solid");
    output.WriteEndAttributeUnchecked();
    output.WriteStartAttributeUnchecked("border-top-color");
    output.WriteStringUnchecked("black");
    output.WriteEndAttributeUnchecked();
    output.WriteStartAttributeUnchecked("border-top-width");
    output.WriteStringUnchecked("0.5pt");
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
    output.StartElementContentUnchecked();
    // All three cells share this block style: centered Helvetica 8pt, line-height 1.3, language
    // IT, and a zero space-after kept as "retain". A style change has to be made in all three
    // copies.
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
    output.WriteStartAttributeUnchecked("font-size");
    output.WriteStringUnchecked("8pt");
    output.WriteEndAttributeUnchecked();
    output.StartElementContentUnchecked();
    // This zero-length, empty leader matches the one in p and adds no width before the cell text.
    output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
    output.WriteStartAttributeUnchecked("leader-length");
    output.WriteStringUnchecked("0pt");
    output.WriteEndAttributeUnchecked();
    output.StartElementContentUnchecked();
    output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
    // The first header cell takes its text from the string value of the intestazionePrescrizione
    // navigator. The other two cells use fixed text.
    output.WriteStringUnchecked(intestazionePrescrizione.Value);
    output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
    output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
    output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
    // The second cell repeats the first cell's padding and four solid borders.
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
    output.WriteStartAttributeUnchecked("border-top-style");
    output.WriteStringUnchecked("solid");
    output.WriteEndAttributeUnchecked();
    output.WriteStartAttributeUnchecked("border-top-color");
    output.WriteStringUnchecked("black");
    output.WriteEndAttributeUnchecked();
    output.WriteStartAttributeUnchecked("border-top-width");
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
    output.WriteStringUnchecked("solid");
    output.WriteEndAttributeUnchecked();
    output.WriteStartAttributeUnchecked("border-right-color");
    output.WriteStringUnchecked("black");
    output.WriteEndAttributeUnchecked();
    output.WriteStartAttributeUnchecked("border-right-width");
    output.WriteStringUnchecked("0.5pt");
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
    output.WriteStringUnchecked("1.3");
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
    // This is fixed header text, written without escaping checks because it has no markup
    // characters.
    output.WriteStringUnchecked("QTA");
    output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
    output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
    output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
    // The third cell uses the same padding and borders as the first two.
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
    output.WriteStartAttributeUnchecked("border-bottom-style");
    output.WriteStringUnchecked("solid");
    output.WriteEndAttributeUnchecked();
    output.WriteStartAttributeUnchecked("border-bottom-color");
    output.WriteStringUnchecked("black");
    output.WriteEndAttributeUnchecked();
    output.WriteStartAttributeUnchecked("border-bottom-width");
    output.WriteStringUnchecked("0.5pt");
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
    output.StartElementContentUnchecked();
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
    // This is fixed text for the third column header.
    output.WriteStringUnchecked("NOTA");
    output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
    output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
    output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
    // The header row must be closed before r runs. Otherwise anything r writes would end up inside
    // the header row.
    output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
    // The arguments are passed in r's own parameter order, with tipo_impegnativa first and
    // intestazionePrescrizione last. Each navigator reaches the parameter with the same name.
    r(runtime, current, tipo_impegnativa, is_fascia_c, esenzione, intestazionePrescrizione);
    // This closes the fo:table-body after r has written its content, so that content stays inside
    // the body.
    output.WriteEndElement();
  }

  /// <summary>
  /// r takes the four navigators in reverse order and passes them on to s in the order
  /// intestazionePrescrizione, esenzione, is_fascia_c, tipo_impegnativa. Changing either signature
  /// means changing both this call and the one in q.
  /// </summary>
  private static void r(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator tipo_impegnativa, XPathNavigator is_fascia_c, XPathNavigator esenzione, XPathNavigator intestazionePrescrizione) {
    // This call is made while q's table-body is still open, and q closes that element only after
    // it returns.
    s(runtime, current, intestazionePrescrizione, esenzione, is_fascia_c, tipo_impegnativa);
  }
}
