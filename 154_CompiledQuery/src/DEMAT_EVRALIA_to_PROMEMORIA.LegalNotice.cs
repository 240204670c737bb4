/*
 * Renders a fixed legal notice into the output as XSL-FO, in a German and an Italian version,
 * followed by up to two optional blocks taken from children of the current node. The one method
 * writes straight to the runtime's XmlQueryOutput, always in the same order: the two fixed notice
 * blocks, then a bold header block, then a left-aligned note block. Each optional block is written
 * only when its source element has text that is not blank after space normalisation. The note
 * block also needs a matching type child whose numeric value is not 1.
 */
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_EVRALIA_to_PROMEMORIA
{
    /// <summary>
    /// Element lookups go through current and runtime only; a missing child is read as an empty
    /// string, so absent input drops the optional blocks without raising an error.
    /// </summary>
    static private void l(XmlQueryRuntime runtime,XPathNavigator current,XPathNavigator intestazionePrescrizioneTedesco,XPathNavigator esenzioneDE,XPathNavigator esenzione,XPathNavigator is_fascia_c,XPathNavigator tipo_impegnativa,XPathNavigator intestazionePrescrizione)
    {
      // Every block below is written to this one output, so the emitted elements must open and
      // close in strict nesting order: block, then inline, then leader.
      XmlQueryOutput output = runtime.Output;
      // The outer block uses the checked WriteStartElement, because the writer's state on entry is
      // set by the caller. The inner elements use the unchecked variants, since their state is
      // fixed by the lines just before them.
      output.WriteStartElement("fo","block","http://www.w3.org/1999/XSL/Format");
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
      // Attributes must all be written before StartElementContentUnchecked. Moving one of them
      // after that call would place it where only content is allowed.
      output.WriteStartAttributeUnchecked("space-before");
      output.WriteStringUnchecked("2pt");
      output.WriteEndAttributeUnchecked();
      output.WriteStartAttributeUnchecked("space-after");
      output.WriteStringUnchecked("0pt");
      output.WriteEndAttributeUnchecked();
      output.WriteStartAttributeUnchecked("space-after.conditionality");
      output.WriteStringUnchecked("retain");
      output.WriteEndAttributeUnchecked();
      // The line-height is a unitless factor, so it scales with each block's own font size rather
      // than being a fixed length.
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
      output.WriteStartAttributeUnchecked("text-align");
      output.WriteStringUnchecked("center");
      output.WriteEndAttributeUnchecked();
      // From here on only child content may be written to this block; the inline element that
      // follows holds the italic 7pt notice text.
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("fo","inline","http://www.w3.org/1999/XSL/Format");
      output.WriteStartAttributeUnchecked("font-style");
      output.WriteStringUnchecked("italic");
      output.WriteEndAttributeUnchecked();
      output.WriteStartAttributeUnchecked("font-size");
      output.WriteStringUnchecked("7pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      // A leader with a length of 0pt opens the inline content but draws no visible fill.
      output.WriteStartElementUnchecked("fo","leader","http://www.w3.org/1999/XSL/Format");
      output.WriteStartAttributeUnchecked("leader-length");
      output.WriteStringUnchecked("0pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked("fo","leader","http://www.w3.org/1999/XSL/Format");
      // German-language form of the notice. Its citation must match the Italian text at the second
      // block.
      output.WriteStringUnchecked("Ausgestellt laut Art. 11, Absatz 16, der Notverordnung 31.05.2010, Nr. 78, und Art. 1, Absatz 4, des MD 02.11.2011");
      output.WriteEndElementUnchecked("fo","inline","http://www.w3.org/1999/XSL/Format");
      // The checked WriteEndElement closes the outer block, pairing with the checked start at the
      // top of the method.
      output.WriteEndElement();
      // The second notice block repeats the first block's namespace declarations and styling,
      // except for space-before. This makes it sit directly under the German line with no extra
      // gap.
      output.WriteStartElement("fo","block","http://www.w3.org/1999/XSL/Format");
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
      output.WriteStartAttributeUnchecked("text-align");
      output.WriteStringUnchecked("center");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("fo","inline","http://www.w3.org/1999/XSL/Format");
      output.WriteStartAttributeUnchecked("font-style");
      output.WriteStringUnchecked("italic");
      output.WriteEndAttributeUnchecked();
      output.WriteStartAttributeUnchecked("font-size");
      output.WriteStringUnchecked("7pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked("fo","leader","http://www.w3.org/1999/XSL/Format");
      output.WriteStartAttributeUnchecked("leader-length");
      output.WriteStringUnchecked("0pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked("fo","leader","http://www.w3.org/1999/XSL/Format");
      // Italian-language form of the same notice. If one of the two texts is changed, the other
      // should be changed to match.
      output.WriteStringUnchecked("Rilasciato ai sensi dell\'art.11, comma 16 del DL 31.05.2010, n.78 e dell’art.1, comma 4 del DM 02.11.2011");
      output.WriteEndElementUnchecked("fo","inline","http://www.w3.org/1999/XSL/Format");
      output.WriteEndElement();
      // The check iterator is used once, for the emptiness test. A separate iterator is created
      // later to fetch the text that is actually written.
      ElementContentIterator headerCheckIterator = default;
      headerCheckIterator.Create(current,runtime.GetAtomizedName(15),runtime.GetAtomizedName(1));
      ElementContentIterator headerIterator = default;
      // Only the first matching child is read, and its value is space-normalised just for this
      // test. For example, "   " normalises to "" and the header is skipped, while " ABC " gives
      // "ABC" (length 3) and the header is written.
      if(XsltFunctions.NormalizeSpace((!headerCheckIterator.MoveNext()?"":headerCheckIterator.Current.Value)).Length>0)
      {
        // The header block has no block-level font-size; its inline child sets bold 9pt, and a 1mm
        // space-before separates it from the notices above.
        output.WriteStartElement("fo","block","http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartElementUnchecked("fo","inline","http://www.w3.org/1999/XSL/Format");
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
        output.WriteStartElementUnchecked("fo","leader","http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo","leader","http://www.w3.org/1999/XSL/Format");
        XmlQueryOutput headerOutput = output;
        // A new iterator is created on the same child name, so the written value comes from the
        // same first matching element that passed the test.
        headerIterator.Create(current,runtime.GetAtomizedName(15),runtime.GetAtomizedName(1));
        // The raw value is written, not the normalised one, so leading and trailing spaces such as
        // those in " ABC " reach the output as they are.
        headerOutput.WriteStringUnchecked(!headerIterator.MoveNext()?"":headerIterator.Current.Value);
        output.WriteEndElementUnchecked("fo","inline","http://www.w3.org/1999/XSL/Format");
        output.WriteEndElement();
      }
      // The note is controlled like the header: the first child under atomized name 16 must be
      // non-blank after normalisation, or nothing below is written.
      ElementContentIterator noteCheckIterator = default;
      noteCheckIterator.Create(current,runtime.GetAtomizedName(16),runtime.GetAtomizedName(1));
      ElementContentIterator typeIterator = default;
      ElementContentIterator noteIterator = default;
      // Even when this test passes, the note still depends on the type children checked in the
      // loop below.
      if(XsltFunctions.NormalizeSpace((!noteCheckIterator.MoveNext()?"":noteCheckIterator.Current.Value)).Length>0)
      {
        // Type children are matched by atomized name 17 in the same namespace as the other
        // lookups.
        typeIterator.Create(current,runtime.GetAtomizedName(17),runtime.GetAtomizedName(1));
        // The loop writes at most one note. A type value equal to 1 moves on to the next type
        // child; the first other value writes the note and then breaks, and running out of
        // children also breaks. For example, values "1","1","3" skip twice and write once at the
        // third.
        while(true)
        {
          if(typeIterator.MoveNext())
          {
            if(XsltConvert.ToDouble(typeIterator.Current.Value)==1d)
              continue;
            // The note block is left-aligned at 8pt and has no space-before, unlike the centred
            // 7pt notices and the centred header.
            output.WriteStartElement("fo","block","http://www.w3.org/1999/XSL/Format");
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
            output.WriteStartElementUnchecked("fo","inline","http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("8pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo","leader","http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo","leader","http://www.w3.org/1999/XSL/Format");
            XmlQueryOutput noteOutput = output;
            // The note text is read again from the first element under name 16, whichever type
            // child triggered the write. So the text is the same no matter which type value
            // allowed it.
            noteIterator.Create(current,runtime.GetAtomizedName(16),runtime.GetAtomizedName(1));
            // As with the header, the raw value is written without space normalisation.
            noteOutput.WriteStringUnchecked(!noteIterator.MoveNext()?"":noteIterator.Current.Value);
            output.WriteEndElementUnchecked("fo","inline","http://www.w3.org/1999/XSL/Format");
            output.WriteEndElement();
          }
          // This break is reached after a note is written, and also when MoveNext finds no more
          // type children. The only path that loops again is the continue on a type value of 1.
          break;
        }
      }
    }
}
