/*
 * Writes XSL-FO table markup into the runtime's XmlQueryOutput. One method writes a table row of a
 * given height holding three bordered, empty cells. The other writes one bordered cell with two
 * centered text lines taken from the context node's child elements. Both open their outermost
 * element with the checked WriteStartElement and close it with WriteEndElement, while every nested
 * element uses unchecked calls whose order of start tag, attributes, content and end must stay
 * balanced. The methods share no state beyond the runtime's output writer, and each repeats the
 * same ten namespace prefix declarations on its outer element.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class DEMAT_VENETO_to_PROMEMORIA
{
   
   /// <summary>
   /// Writes one fo:table-row whose height attribute is copied verbatim from height_empty_row's
   /// string value, followed by three cells with no content. Every cell has 0pt top and bottom
   /// padding, 5.4pt left and right padding, and a 0.5pt solid black border on all four sides, so
   /// the empty row still draws its grid lines. The second and third cells also set display-align
   /// center. The row is written at the output's current position, inside whatever element the
   /// caller has open.
   /// </summary>
   static void WriteEmptyTableRow(XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator height_empty_row, System.Xml.XPath.XPathNavigator num_prescrizioni, System.Xml.XPath.XPathNavigator is_fascia_c, System.Xml.XPath.XPathNavigator esenzione, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator intestazionePrescrizione)
   {XmlQueryOutput output = runtime.Output;
   // The checked start call lets the writer check this element against its current state; the
   // matching checked WriteEndElement at the end of the method closes it.
   output.WriteStartElement("fo",
   "table-row",
   "http://www.w3.org/1999/XSL/Format");
   // Namespace declarations, like attributes, belong to the start tag, so they must come before
   // StartElementContentUnchecked; the same ten prefixes are declared again in WriteCodeCell.
   output.WriteNamespaceDeclarationUnchecked("st1","urn:schemas-microsoft-com:office:smarttags");
   output.WriteNamespaceDeclarationUnchecked("svg","http://www.w3.org/2000/svg");
   output.WriteNamespaceDeclarationUnchecked("rx","http://www.renderx.com/XSL/Extensions");
   output.WriteNamespaceDeclarationUnchecked("o","urn:schemas-microsoft-com:office:office");
   output.WriteNamespaceDeclarationUnchecked("v","urn:schemas-microsoft-com:vml");
   output.WriteNamespaceDeclarationUnchecked("wx","http://schemas.microsoft.com/office/word/2003/auxHint");
   output.WriteNamespaceDeclarationUnchecked("aml","http://schemas.microsoft.com/aml/2001/core");
   output.WriteNamespaceDeclarationUnchecked("w10","urn:schemas-microsoft-com:office:word");
   output.WriteNamespaceDeclarationUnchecked("dt","uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
   output.WriteNamespaceDeclarationUnchecked("w","http://schemas.microsoft.com/office/word/2003/wordml");
   // The height is not checked: an empty value yields height="", and a null navigator throws a
   // NullReferenceException when Value is read.
   output.WriteStartAttributeUnchecked("height");
   output.WriteStringUnchecked(height_empty_row.Value);
   output.WriteEndAttributeUnchecked();
   // Ends the row's start tag; after this only child content may follow, so a new row attribute
   // must be written above this call.
   output.StartElementContentUnchecked();
   // First cell: padding and a border on all four sides, with no display-align.
   output.WriteStartElementUnchecked("fo",
   "table-cell",
   "http://www.w3.org/1999/XSL/Format");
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
   output.WriteStartAttributeUnchecked("border-bottom-style");
   output.WriteStringUnchecked("solid");
   output.WriteEndAttributeUnchecked();
   output.WriteStartAttributeUnchecked("border-bottom-color");
   output.WriteStringUnchecked("black");
   output.WriteEndAttributeUnchecked();
   output.WriteStartAttributeUnchecked("border-bottom-width");
   output.WriteStringUnchecked("0.5pt");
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
   // Ending the start tag and closing the element right away leaves the cell empty; no block is
   // written inside it.
   output.StartElementContentUnchecked();
   output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
   // Second cell: the same padding and borders as the first, listed in a different order, plus
   // display-align center.
   output.WriteStartElementUnchecked("fo",
   "table-cell",
   "http://www.w3.org/1999/XSL/Format");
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
   output.WriteStartAttributeUnchecked("border-bottom-style");
   output.WriteStringUnchecked("solid");
   output.WriteEndAttributeUnchecked();
   output.WriteStartAttributeUnchecked("border-bottom-color");
   output.WriteStringUnchecked("black");
   output.WriteEndAttributeUnchecked();
   output.WriteStartAttributeUnchecked("border-bottom-width");
   output.WriteStringUnchecked("0.5pt");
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
   output.WriteStringUnchecked("center");
   output.WriteEndAttributeUnchecked();
   output.StartElementContentUnchecked();
   output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
   // Third cell: the same attribute set as the second, with the right border listed first;
   // attribute order does not change the output's meaning.
   output.WriteStartElementUnchecked("fo",
   "table-cell",
   "http://www.w3.org/1999/XSL/Format");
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
   output.WriteStartAttributeUnchecked("display-align");
   output.WriteStringUnchecked("center");
   output.WriteEndAttributeUnchecked();
   output.StartElementContentUnchecked();
   output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
   // Closes the fo:table-row; each of the three cell end calls above must match its own start, or
   // this call would close the wrong element.
   output.WriteEndElement();}
   
   /// <summary>
   /// Writes one fo:table-cell with the same padding, border and centering as the row cells,
   /// holding two fo:block lines. The first line is a code string built from child elements of
   /// context whose names the runtime holds at atomized-name indexes 36 to 39. The second line is
   /// the value of the first child named by index 40. Every lookup uses the namespace name at index
   /// 1.
   /// </summary>
   static void WriteCodeCell(XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator codiceAccorpamento, System.Xml.XPath.XPathNavigator codAccorpamento, System.Xml.XPath.XPathNavigator codicePrestazione, System.Xml.XPath.XPathNavigator codiceGruppoEquival, System.Xml.XPath.XPathNavigator height_empty_row, System.Xml.XPath.XPathNavigator num_prescrizioni, System.Xml.XPath.XPathNavigator is_fascia_c, System.Xml.XPath.XPathNavigator esenzione, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator intestazionePrescrizione)
   {ElementContentIterator codeCheck = default, codeIterator = default, secondPartIterator = default, thirdPartIterator = default, emptyCheck = default, placeholderCheck = default, groupIterator = default, descriptionIterator = default;
   // Each ElementContentIterator is a struct created fresh for a single scan, so no lookup shares
   // its position with another.
   XmlQueryOutput output = runtime.Output;
   // Checked start for the outer cell; it is paired with the checked WriteEndElement at the end of
   // the method.
   output.WriteStartElement("fo",
   "table-cell",
   "http://www.w3.org/1999/XSL/Format");
   output.WriteNamespaceDeclarationUnchecked("st1","urn:schemas-microsoft-com:office:smarttags");
   output.WriteNamespaceDeclarationUnchecked("svg","http://www.w3.org/2000/svg");
   output.WriteNamespaceDeclarationUnchecked("rx","http://www.renderx.com/XSL/Extensions");
   output.WriteNamespaceDeclarationUnchecked("o","urn:schemas-microsoft-com:office:office");
   output.WriteNamespaceDeclarationUnchecked("v","urn:schemas-microsoft-com:vml");
   output.WriteNamespaceDeclarationUnchecked("wx","http://schemas.microsoft.com/office/word/2003/auxHint");
   output.WriteNamespaceDeclarationUnchecked("aml","http://schemas.microsoft.com/aml/2001/core");
   output.WriteNamespaceDeclarationUnchecked("w10","urn:schemas-microsoft-com:office:word");
   output.WriteNamespaceDeclarationUnchecked("dt","uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
   output.WriteNamespaceDeclarationUnchecked("w","http://schemas.microsoft.com/office/word/2003/wordml");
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
   output.WriteStartAttributeUnchecked("display-align");
   output.WriteStringUnchecked("center");
   output.WriteEndAttributeUnchecked();
   // Ends the cell's start tag; the two blocks follow as its content.
   output.StartElementContentUnchecked();
   // Both blocks use Helvetica 9pt, centered, language IT and the same fixed line-height, so the
   // code line and the description line are formatted alike.
   output.WriteStartElementUnchecked("fo",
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
   output.WriteStringUnchecked("9pt");
   output.WriteEndAttributeUnchecked();
   output.WriteStartAttributeUnchecked("language");
   output.WriteStringUnchecked("IT");
   output.WriteEndAttributeUnchecked();
   output.WriteStartAttributeUnchecked("text-align");
   output.WriteStringUnchecked("center");
   output.WriteEndAttributeUnchecked();
   output.StartElementContentUnchecked();
   output.WriteStartElementUnchecked("fo",
   "inline",
   "http://www.w3.org/1999/XSL/Format");
   output.WriteStartAttributeUnchecked("font-size");
   output.WriteStringUnchecked("9pt");
   output.WriteEndAttributeUnchecked();
   output.StartElementContentUnchecked();
   // A zero-length leader comes before the text inside the inline, so it adds no width in front of
   // the code.
   output.WriteStartElementUnchecked("fo",
   "leader",
   "http://www.w3.org/1999/XSL/Format");
   output.WriteStartAttributeUnchecked("leader-length");
   output.WriteStringUnchecked("0pt");
   output.WriteEndAttributeUnchecked();
   output.StartElementContentUnchecked();
   output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
   // codeOutput refers to the same writer object as output, not a separate buffer; text written
   // through it lands inside the inline opened above.
   XmlQueryOutput codeOutput = output;
   // This first lookup only tests whether the first child named by index 36 has content; a new
   // iterator reads the value again below.
   codeCheck.Create(context, runtime.GetAtomizedName(36), runtime.GetAtomizedName(1));
   string codeText;
   // NormalizeSpace trims the value and collapses inner whitespace runs, so a missing element
   // (mapped to "") or one holding only spaces counts as empty and selects the fallback branch.
   // For example "   " normalizes to "", whose length is 0, so the else branch runs.
   if (XsltFunctions.NormalizeSpace(!codeCheck.MoveNext()?"":codeCheck.Current.Value).Length > 0)
   {
      codeIterator.Create(context, runtime.GetAtomizedName(36), runtime.GetAtomizedName(1));
      // The first part is taken without normalizing, so any spaces around it in the source stay in
      // the output.
      string firstPart = !codeIterator.MoveNext()?"":codeIterator.Current.Value;
      // One space goes between the first and second parts, but the second and third are joined
      // directly. For example, parts "A1", "23" and "4" give "A1 234"; if the element for index 38
      // is missing, the result is "A1 23".
      string separator = " ";
      secondPartIterator.Create(context, runtime.GetAtomizedName(37), runtime.GetAtomizedName(1));
      string secondPart = !secondPartIterator.MoveNext()?"":secondPartIterator.Current.Value;
      thirdPartIterator.Create(context, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
      codeText = firstPart + separator + secondPart + (!thirdPartIterator.MoveNext()?"":thirdPartIterator.Current.Value);
   }
   else
   {
   // showDashes becomes true when any child named by index 39 is empty or equals "XXX". The checks
   // are two separate passes, and the second runs only if the first found no match.
   bool showDashes = false;
   emptyCheck.Create(context, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
   while (emptyCheck.MoveNext())
   {
      // The comparison is exact, so a value made only of whitespace is not "" and does not trigger
      // the dash marker.
      if (string.Equals(emptyCheck.Current.Value, ""))
      {
         showDashes = true;
         break;
      }
   }
   if (!showDashes)
   {
      placeholderCheck.Create(context, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
      while (placeholderCheck.MoveNext())
      {
         // The match is exact and case-sensitive: "xxx" or " XXX" are not treated as the
         // placeholder.
         if (string.Equals(placeholderCheck.Current.Value, "XXX"))
         {
            showDashes = true;
            break;
         }
      }
   }
   // If no child named by index 39 exists at all, both loops end without setting the flag, so the
   // else branch runs and writes "", which leaves the line blank instead of showing "---".
   if (showDashes)
   {
      // Three hyphens replace the code whenever any group child is empty or holds the placeholder,
      // even if other group children have real values.
      codeText = "---";
   }
   else
   {
      // Only the first matching child's value is shown; later children with the same name were
      // examined by the checks above but never printed. For example, children "G1" then "" give
      // "---", and children "G1" then "G2" give "G1".
      groupIterator.Create(context, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
      codeText = !groupIterator.MoveNext()?"":groupIterator.Current.Value;
   }
   }
   // codeText is assigned on every path of both branches, which C# requires before this read.
   codeOutput.WriteStringUnchecked(codeText);
   // The inline and then the block are closed in the reverse order of opening, as the unchecked
   // calls require.
   output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
   output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
   // The second block repeats the first block's formatting, leader and inline structure exactly.
   output.WriteStartElementUnchecked("fo",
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
   output.WriteStringUnchecked("9pt");
   output.WriteEndAttributeUnchecked();
   output.WriteStartAttributeUnchecked("language");
   output.WriteStringUnchecked("IT");
   output.WriteEndAttributeUnchecked();
   output.WriteStartAttributeUnchecked("text-align");
   output.WriteStringUnchecked("center");
   output.WriteEndAttributeUnchecked();
   output.StartElementContentUnchecked();
   output.WriteStartElementUnchecked("fo",
   "inline",
   "http://www.w3.org/1999/XSL/Format");
   output.WriteStartAttributeUnchecked("font-size");
   output.WriteStringUnchecked("9pt");
   output.WriteEndAttributeUnchecked();
   output.StartElementContentUnchecked();
   output.WriteStartElementUnchecked("fo",
   "leader",
   "http://www.w3.org/1999/XSL/Format");
   output.WriteStartAttributeUnchecked("leader-length");
   output.WriteStringUnchecked("0pt");
   output.WriteEndAttributeUnchecked();
   output.StartElementContentUnchecked();
   output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
   // Again the same writer object as output, used to write the description text inside the second
   // inline.
   XmlQueryOutput descriptionOutput = output;
   // If no child named by index 40 exists, the value becomes "", and the second block is still
   // written with its leader and an empty inline.
   descriptionIterator.Create(context, runtime.GetAtomizedName(40), runtime.GetAtomizedName(1));
   // The description is written as it stands, without whitespace normalization, unlike the test
   // applied to the code's first part.
   descriptionOutput.WriteStringUnchecked(!descriptionIterator.MoveNext()?"":descriptionIterator.Current.Value);
   output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
   output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
   // Closes the fo:table-cell opened with the checked WriteStartElement, after both blocks have
   // been closed.
   output.WriteEndElement();}
}
