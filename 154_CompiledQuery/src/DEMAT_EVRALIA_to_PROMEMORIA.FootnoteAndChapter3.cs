/*
 * Emits XSL-FO markup through an XmlQueryRuntime's output writer for two named templates of a
 * partial static class. Render5 writes a single bordered table cell holding two centred lines of
 * fixed text. RenderCHAPTER3 writes a table body with one row. It first builds a temporary
 * result-tree fragment whose text depends on child values under impegnativa, then reads that
 * fragment back as the value shown in the first cell, marks the second cell with " X" when another
 * child value is non-empty, and passes impegnativa and the fragment on to y before closing the
 * row. Both methods depend on strict writer call order: attributes follow their start tag,
 * StartElementContentUnchecked separates attributes from children, and each start is matched by an
 * end.
 */
using System;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;
using System;
using System.IO;

public static partial class DEMAT_EVRALIA_to_PROMEMORIA {

    // Begin Render5(XmlQueryRuntime, XPathNavigator, XPathNavigator, XPathNavigator, XPathNavigator, XPathNavigator, XPathNavigator) 
    private static void Render5(
       XmlQueryRuntime runtime, 
                 // <xsl:template name="Render5">  
       XPathNavigator intestazionePrescrizioneTedesco,
                 // <xsl:param name="intestazionePrescrizioneTedesco"/>  
       XPathNavigator esenzioneDE,
                 // <xsl:param name="esenzioneDE"/>  
       XPathNavigator esenzione,
                 // <xsl:param name="esenzione"/>  
       XPathNavigator is_fascia_c,
                 // <xsl:param name="is_fascia_c"/>  
       XPathNavigator tipo_impegnativa,
                 // <xsl:param name="tipo_impegnativa"/>  
       XPathNavigator intestazionePrescrizione
                 // <xsl:param name="intestazionePrescrizione"/>  
    ) {
      // All writes go through this one writer, and the method leaves it at the nesting depth it
      // found, since its single outer start is matched by the WriteEndElement at the end.
      XmlQueryOutput output = runtime.Output;
      // The outer cell uses the checked start call because this method can be entered in whatever
      // writer state the caller leaves; nested elements written after content has started use the
      // unchecked forms.
      output.WriteStartElement(
        "fo", "table-cell", "http://www.w3.org/1999/XSL/Format"
      );
      // Prefix declarations have to come right after the start tag and before any attribute or
      // content; all ten prefixes are declared on this cell so they are in scope for everything
      // inside it.
      output.WriteNamespaceDeclarationUnchecked(
        "st1", "urn:schemas-microsoft-com:office:smarttags"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "svg", "http://www.w3.org/2000/svg"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "rx", "http://www.renderx.com/XSL/Extensions"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "o", "urn:schemas-microsoft-com:office:office"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "v", "urn:schemas-microsoft-com:vml"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "wx", "http://schemas.microsoft.com/office/word/2003/auxHint"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "aml", "http://schemas.microsoft.com/aml/2001/core"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "w10", "urn:schemas-microsoft-com:office:word"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "w", "http://schemas.microsoft.com/office/word/2003/wordml"
      );
      // Padding is 0pt top and bottom and 5.4pt left and right; each attribute is a start, a
      // string value and an end, in that order.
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
      // All four sides get a solid black 0.5pt border, written as separate style, colour and width
      // attributes for each side.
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
      // Ends the cell's attribute section, so any new cell attribute has to go above this call;
      // after it the writer is in element content.
      output.StartElementContentUnchecked();
      // First centred line: a block of 7pt Helvetica text tagged with language IT, holding one
      // inline.
      output.WriteStartElementUnchecked(
        "fo", "block", "http://www.w3.org/1999/XSL/Format"
      );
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
      output.WriteStartElementUnchecked(
        "fo", "inline", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStartAttributeUnchecked("font-size");
      output.WriteStringUnchecked("7pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      // A leader of length 0pt is opened and closed empty before the text, so the inline begins
      // with a zero-width leader followed by the literal.
      output.WriteStartElementUnchecked(
        "fo", "leader", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStartAttributeUnchecked("leader-length");
      output.WriteStringUnchecked("0pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked(
        "fo", "leader", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStringUnchecked("FUSSNOTE");
      output.WriteEndElementUnchecked(
        "fo", "inline", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteEndElementUnchecked(
        "fo", "block", "http://www.w3.org/1999/XSL/Format"
      );
      // Second line repeats the first block's attributes exactly and differs only in its text, so
      // a style change must be made in both blocks to keep the two lines alike.
      output.WriteStartElementUnchecked(
        "fo", "block", "http://www.w3.org/1999/XSL/Format"
      );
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
      output.WriteStartElementUnchecked(
        "fo", "inline", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStartAttributeUnchecked("font-size");
      output.WriteStringUnchecked("7pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked(
        "fo", "leader", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStartAttributeUnchecked("leader-length");
      output.WriteStringUnchecked("0pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked(
        "fo", "leader", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStringUnchecked("NOTA");
      output.WriteEndElementUnchecked(
        "fo", "inline", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteEndElementUnchecked(
        "fo", "block", "http://www.w3.org/1999/XSL/Format"
      );
      // Closes the table-cell opened at the start; the checked end pairs with the checked start.
      output.WriteEndElement();
    }
    // End Render5(XmlQueryRuntime, XPathNavigator, XPathNavigator, XPathNavigator, XPathNavigator, XPathNavigator, XPathNavigator) 
    // Begin RenderCHAPTER3(XmlQueryRuntime, XPathNavigator, XPathNavigator, XPathNavigator) 
    private static void RenderCHAPTER3(
       XmlQueryRuntime runtime, 
                 // <xsl:template name="RenderCHAPTER3">  
       XPathNavigator impegnativa, 
                 // <xsl:param name="impegnativa"/>  
       XPathNavigator esenzione, 
                 // <xsl:param name="esenzione"/>  
       XPathNavigator esenzioneDE
                 // <xsl:param name="esenzioneDE"/>  
    ) {
      // Three struct iterators, each created once over impegnativa's children and each driven only
      // until its first match or the end of those children.
      ElementContentIterator sIterator = default, hIterator = default, otherIterator = default;
      XmlQueryOutput output = runtime.Output;
      // Opens the table-body with the same ten prefix declarations as Render5's cell, then writes
      // zero start and end indents before the row begins.
      output.WriteStartElement(
        "fo", "table-body", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "st1", "urn:schemas-microsoft-com:office:smarttags"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "svg", "http://www.w3.org/2000/svg"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "rx", "http://www.renderx.com/XSL/Extensions"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "o", "urn:schemas-microsoft-com:office:office"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "v", "urn:schemas-microsoft-com:vml"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "wx", "http://schemas.microsoft.com/office/word/2003/auxHint"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "aml", "http://schemas.microsoft.com/aml/2001/core"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "w10", "urn:schemas-microsoft-com:office:word"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882"
      );
      output.WriteNamespaceDeclarationUnchecked(
        "w", "http://schemas.microsoft.com/office/word/2003/wordml"
      );
      output.WriteStartAttributeUnchecked("start-indent");
      output.WriteStringUnchecked("0pt");
      output.WriteEndAttributeUnchecked();
      output.WriteStartAttributeUnchecked("end-indent");
      output.WriteStringUnchecked("0pt");
      output.WriteEndAttributeUnchecked();
      // The row's start tag is left open while the fragment below is built; the fragment's writes
      // go to a separate writer, so none of them land inside the row.
      output.WriteStartElement(
        "fo", "table-row", "http://www.w3.org/1999/XSL/Format"
      );
      // Switches output to a new result-tree fragment writer; the out parameter replaces output,
      // so every write until EndRtfConstruction goes into the fragment and not into the document.
      runtime.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Vendor.MilleCommons.Utility/Sources/DEMAT_EVRALIA_to_PROMEMORIA.xsl", out output);
      // isTypeS is set when any element child of impegnativa with the atomized name at index 47,
      // in the namespace at index 1, has the string value S.
      bool isTypeS = false;
      sIterator.Create(impegnativa, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
      while (sIterator.MoveNext()) {
        // Ordinal, case-sensitive comparison of the whole string value: a value of s, or S with
        // surrounding spaces, does not match.
        if (
          string.Equals(sIterator.Current.Value, "S")
        ) {
          isTypeS = true;
          break;
        }
      }
      // S takes priority over H. For children with values H then S, the first loop still finds S
      // and SUGG is written; with only H, RICOV is written; with neither value, or with no such
      // children, the fragment gets no text.
      if (isTypeS) {
        // Begin Write literal to Result Tree 
        output.WriteStringUnchecked("SUGG");
        // End Write literal to Result Tree 
      } else {
        bool isTypeH = false;
        // A second scan over the same children, reached only when no S was found, this time
        // looking for H.
        hIterator.Create(impegnativa, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
        while (hIterator.MoveNext()) {
          if (
            string.Equals(hIterator.Current.Value, "H")
          ) {
            isTypeH = true;
            break;
          }
        }
        if (isTypeH) {
          // Begin Write literal to Result Tree 
          output.WriteStringUnchecked("RICOV");
          // End Write literal to Result Tree 
        }
      }
      // Ends the fragment, restores output to the document writer and returns a navigator over the
      // fragment, whose Value is then SUGG, RICOV or the empty string.
      XPathNavigator tipologia = runtime.EndRtfConstruction(out output);
      // First cell of the row, with 3.5pt top padding and no other padding. The checked start lets
      // the writer end the row's still-open start tag itself, since no
      // StartElementContentUnchecked was issued for the row.
      output.WriteStartElement(
        "fo", "table-cell", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStartAttributeUnchecked("padding-top");
      output.WriteStringUnchecked("3.5pt");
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
      // Block holding the VERSCHREIBUNGSTYPOLOGIE: label inline, then a second inline with the
      // fragment's text; unlike Render5's blocks it has no text-align attribute.
      output.WriteStartElementUnchecked(
        "fo", "block", "http://www.w3.org/1999/XSL/Format"
      );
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
      output.WriteStartElementUnchecked(
        "fo", "inline", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStartAttributeUnchecked("font-size");
      output.WriteStringUnchecked("7pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked(
        "fo", "leader", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStartAttributeUnchecked("leader-length");
      output.WriteStringUnchecked("0pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked(
        "fo", "leader", "http://www.w3.org/1999/XSL/Format"
      );
      // Begin Write literal to Result Tree 
      output.WriteStringUnchecked("VERSCHREIBUNGSTYPOLOGIE:");
      // End Write literal to Result Tree 
      output.WriteEndElementUnchecked(
        "fo", "inline", "http://www.w3.org/1999/XSL/Format"
      );
      // Value inline: a 0pt leader, then tipologia.Value. When neither S nor H was found this
      // writes an empty string, so the line shows the label alone.
      output.WriteStartElementUnchecked(
        "fo", "inline", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStartAttributeUnchecked("font-size");
      output.WriteStringUnchecked("7pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked(
        "fo", "leader", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStartAttributeUnchecked("leader-length");
      output.WriteStringUnchecked("0pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked(
        "fo", "leader", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStringUnchecked(tipologia.Value);
      output.WriteEndElementUnchecked(
        "fo", "inline", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteEndElementUnchecked(
        "fo", "block", "http://www.w3.org/1999/XSL/Format"
      );
      // Second block of the cell carries only the fixed TIPOLOGIA PRESCRIZIONE(S,H): label, with
      // no value inline after it.
      output.WriteStartElementUnchecked(
        "fo", "block", "http://www.w3.org/1999/XSL/Format"
      );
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
      output.WriteStartElementUnchecked(
        "fo", "inline", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStartAttributeUnchecked("font-size");
      output.WriteStringUnchecked("7pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked(
        "fo", "leader", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStartAttributeUnchecked("leader-length");
      output.WriteStringUnchecked("0pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked(
        "fo", "leader", "http://www.w3.org/1999/XSL/Format"
      );
      // Begin Write literal to Result Tree 
      output.WriteStringUnchecked("TIPOLOGIA PRESCRIZIONE(S,H):");
      // End Write literal to Result Tree 
      output.WriteEndElementUnchecked(
        "fo", "inline", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteEndElementUnchecked(
        "fo", "block", "http://www.w3.org/1999/XSL/Format"
      );
      // Closes the first table-cell; the checked end matches its checked start.
      output.WriteEndElement();
      // Second cell, with no padding on any side; the unchecked start is used because the writer
      // is already in the row's content after the previous cell's end tag.
      output.WriteStartElementUnchecked(
        "fo", "table-cell", "http://www.w3.org/1999/XSL/Format"
      );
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
        "fo", "block", "http://www.w3.org/1999/XSL/Format"
      );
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
      output.WriteStartElementUnchecked(
        "fo", "inline", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStartAttributeUnchecked("font-size");
      output.WriteStringUnchecked("7pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked(
        "fo", "leader", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStartAttributeUnchecked("leader-length");
      output.WriteStringUnchecked("0pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked(
        "fo", "leader", "http://www.w3.org/1999/XSL/Format"
      );
      // Begin Write literal to Result Tree 
      output.WriteStringUnchecked("ANDERES:");
      // End Write literal to Result Tree 
      output.WriteEndElementUnchecked(
        "fo", "inline", "http://www.w3.org/1999/XSL/Format"
      );
      // The value inline uses checked start and end calls because whether it gets any content is
      // decided only after its font-size attribute has been written.
      output.WriteStartElement(
        "fo", "inline", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStartAttributeUnchecked("font-size");
      output.WriteStringUnchecked("7pt");
      output.WriteEndAttributeUnchecked();
      // hasOther is set when any element child of impegnativa with the atomized name at index 48,
      // in the namespace at index 1, has a non-empty string value. A child holding only spaces
      // counts as non-empty; an empty child, or no such child, leaves it false.
      bool hasOther = false;
      otherIterator.Create(impegnativa, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
      while (otherIterator.MoveNext()) {
        if (
          !string.Equals(otherIterator.Current.Value, "")
        ) {
          hasOther = true;
          break;
        }
      }
      // Content is started only when there is text to write; otherwise the inline ends right after
      // its attribute as an empty element.
      if (hasOther) {
        output.StartElementContentUnchecked();
        // Begin Write literal to Result Tree 
        output.WriteStringUnchecked(" X");
        // End Write literal to Result Tree 
      }
      // The checked end closes the inline in either state it can be in here: with content started,
      // or with its start tag still open.
      output.WriteEndElement();
      output.WriteEndElementUnchecked(
        "fo", "block", "http://www.w3.org/1999/XSL/Format"
      );
      // Third block of the cell holds the fixed ALTRO: label with no value after it.
      output.WriteStartElementUnchecked(
        "fo", "block", "http://www.w3.org/1999/XSL/Format"
      );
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
      output.WriteStartElementUnchecked(
        "fo", "inline", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStartAttributeUnchecked("font-size");
      output.WriteStringUnchecked("7pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteStartElementUnchecked(
        "fo", "leader", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteStartAttributeUnchecked("leader-length");
      output.WriteStringUnchecked("0pt");
      output.WriteEndAttributeUnchecked();
      output.StartElementContentUnchecked();
      output.WriteEndElementUnchecked(
        "fo", "leader", "http://www.w3.org/1999/XSL/Format"
      );
      // Begin Write literal to Result Tree 
      output.WriteStringUnchecked("ALTRO:");
      // End Write literal to Result Tree 
      output.WriteEndElementUnchecked(
        "fo", "inline", "http://www.w3.org/1999/XSL/Format"
      );
      output.WriteEndElementUnchecked(
        "fo", "block", "http://www.w3.org/1999/XSL/Format"
      );
      // Closes the second cell before the call below, while the table-row and table-body stay
      // open; the call receives tipologia, the fragment built above, together with impegnativa,
      // esenzione and esenzioneDE.
      output.WriteEndElementUnchecked(
        "fo", "table-cell", "http://www.w3.org/1999/XSL/Format"
      );
      // ApplyTemplates(XmlQueryRuntime, XPathNavigator, XPathNavigator, XPathNavigator, XPathNavigator) 
      y(
        runtime,                // xsl:apply-templates 
        impegnativa, 
        tipologia, 
        esenzione, 
        esenzioneDE
      );
      // Closes the table-row, and the next line closes the table-body; both were opened with
      // checked calls, so they are closed with checked ends.
      output.WriteEndElement();
      output.WriteEndElement();
    }
    // End RenderCHAPTER3(XmlQueryRuntime, XPathNavigator, XPathNavigator, XPathNavigator) 
}
