#pragma warning disable 1591

    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Xsl;
    using System.Xml.XPath;
    using System.Xml.Xsl.Runtime;
    
    
    public static partial class DEMAT_LANVEDOR_to_PROMEMORIA
    {
        
        private static void m(
                    XmlQueryRuntime runtime, 
                    XPathNavigator root, 
                    XPathNavigator dicituraSoloRegione, 
                    XPathNavigator intestazionePrescrizione, 
                    XPathNavigator tipo_impegnativa, 
                    XPathNavigator is_fascia_c, 
                    XPathNavigator esenzione) {
            XmlQueryOutput output = runtime.Output;
            output.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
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
            output.WriteStartAttributeUnchecked("font-family");
            output.WriteStringUnchecked("Helvetica");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("language");
            output.WriteStringUnchecked("IT");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("start-indent");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("column-width");
            output.WriteStringUnchecked("13cm");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("column-number");
            output.WriteStringUnchecked("2");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("start-indent");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("end-indent");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("height");
            output.WriteStringUnchecked("0.5cm");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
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
            output.WriteStartAttributeUnchecked("border-top-style");
            output.WriteStringUnchecked("none");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("border-left-style");
            output.WriteStringUnchecked("none");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("border-bottom-style");
            output.WriteStringUnchecked("none");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("border-right-style");
            output.WriteStringUnchecked("none");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("font-family");
            output.WriteStringUnchecked("Helvetica");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("language");
            output.WriteStringUnchecked("IT");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("font-style");
            output.WriteStringUnchecked("italic");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("font-size");
            output.WriteStringUnchecked("6pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStartAttributeUnchecked("leader-length");
            output.WriteStringUnchecked("0pt");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
            output.WriteStringUnchecked("Rilasciato ai sensi dell\'art.11, comma 16 del DL 31 mag 2010, n.78 e " +
                        "dell’art.1, comma 4 del DM 2 nov 2011");
            output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            if (string.Equals(dicituraSoloRegione.Value, "true")) {
                output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("horizontal-alignment");
                output.WriteStringUnchecked("right");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("font-family");
                output.WriteStringUnchecked("Helvetica");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("language");
                output.WriteStringUnchecked("IT");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("font-style");
                output.WriteStringUnchecked("italic");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("font-size");
                output.WriteStringUnchecked("6pt");
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("display-align");
                output.WriteStringUnchecked("right");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                output.WriteStartAttributeUnchecked("leader-length");
                output.WriteStringUnchecked("0pt");
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                output.WriteStringUnchecked("Non utilizzabile al di fuori del territorio regionale");
                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
                output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
            }
            output.WriteEndElementUnchecked("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElementUnchecked("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
            output.WriteEndElement();
            ElementContentIterator iterator = default(ElementContentIterator);
            iterator.Create(root, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
            ElementContentIterator valueOfIterator = default(ElementContentIterator);
            if ((0 < XsltFunctions.NormalizeSpace((iterator.MoveNext() ? iterator.Current.Value : "")).Length)) {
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
                XmlQueryOutput valueOfIterator_1 = output;
                valueOfIterator.Create(root, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                valueOfIterator_1.WriteStringUnchecked(valueOfIterator.MoveNext() ? valueOfIterator.Current.Value : "");
                output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                output.WriteEndElement();
            }
            ElementContentIterator iterator_1 = default(ElementContentIterator);
            iterator_1.Create(root, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
            ElementContentIterator iterator_2 = default(ElementContentIterator), valueOfIterator_2 = default(ElementContentIterator);
            if ((0 < XsltFunctions.NormalizeSpace((iterator_1.MoveNext() ? iterator_1.Current.Value : "")).Length)) {
                iterator_2.Create(root, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
                while (iterator_2.MoveNext()) {
                    if ((XsltConvert.ToDouble(iterator_2.Current.Value) == 1d)) {
                        continue;
                    }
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
                    output.StartElementContentUnchecked();
                    output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                    output.WriteStartAttributeUnchecked("leader-length");
                    output.WriteStringUnchecked("0pt");
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
                    XmlQueryOutput valueOfIterator_2_1 = output;
                    valueOfIterator_2.Create(root, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                    valueOfIterator_2_1.WriteStringUnchecked(valueOfIterator_2.MoveNext() ? valueOfIterator_2.Current.Value : "");
                    output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
                    output.WriteEndElement();
                    break;
                }
            }
        }
    }
