using System.CodeDom.Compiler;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_LANVEDOR_to_PROMEMORIA {

  private const string FoNamespace = "http://www.w3.org/1999/XSL/Format";

  private static void d(XmlQueryRuntime runtime, XPathNavigator initialContext) {
    XmlQueryOutput output = runtime.Output;
    output.WriteStartElement("fo", "flow", FoNamespace);
    output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
    output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
    output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
    output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
    output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
    output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
    output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
    output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
    WriteAttribute(output, "flow-name", "xsl-region-body");

    output.WriteStartElement("fo", "block", FoNamespace);
    WriteAttribute(output, "widows", "2");
    WriteAttribute(output, "orphans", "2");
    WriteAttribute(output, "font-size", "10pt");
    WriteAttribute(output, "line-height", "1.147");
    WriteAttribute(output, "white-space-collapse", "false");
    output.StartElementContentUnchecked();

    WriteEmptyMarker(output, "first-page-header");
    WriteEmptyMarker(output, "first-page-footer");
    WriteEmptyMarker(output, "odd-page-header");
    WriteEmptyMarker(output, "odd-page-footer");
    WriteEmptyMarker(output, "even-page-header");
    WriteEmptyMarker(output, "even-page-footer");

    output.WriteStartElementUnchecked("fo", "table", FoNamespace);
    WriteDrawingNamespaces(output);
    WriteAttribute(output, "font-family", "Helvetica");
    WriteAttribute(output, "language", "IT");
    WriteAttribute(output, "start-indent", "0pt");
    output.StartElementContentUnchecked();

    WriteTableColumn(output, "1", "177.2pt");
    WriteTableColumn(output, "2", null);

    output.WriteStartElementUnchecked("fo", "table-body", FoNamespace);
    WriteAttribute(output, "start-indent", "0pt");
    WriteAttribute(output, "end-indent", "0pt");
    output.StartElementContentUnchecked();

    output.WriteStartElementUnchecked("fo", "table-row", FoNamespace);
    output.StartElementContentUnchecked();
    WriteHeadingCell(output, "SERVIZIO SANITARIO NAZIONALE", null);
    WriteHeadingCell(output, "RICETTA ELETTRONICA-PROMEMORIA PER L'ASSISTITO", "right");
    output.WriteEndElementUnchecked("fo", "table-row", FoNamespace);

    output.WriteEndElementUnchecked("fo", "table-body", FoNamespace);
    output.WriteEndElementUnchecked("fo", "table", FoNamespace);

    e(runtime, initialContext);
    output.WriteEndElement();

    output.WriteStartElementUnchecked("fo", "block", FoNamespace);
    WriteAttribute(output, "id", "IDACQQDC");
    output.StartElementContentUnchecked();
    output.WriteEndElementUnchecked("fo", "block", FoNamespace);

    output.WriteEndElement();
  }

  private static void WriteAttribute(XmlQueryOutput output, string name, string value) {
    output.WriteStartAttributeUnchecked(name);
    output.WriteStringUnchecked(value);
    output.WriteEndAttributeUnchecked();
  }

  private static void WriteDrawingNamespaces(XmlQueryOutput output) {
    output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
    output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
  }

  private static void WriteEmptyMarker(XmlQueryOutput output, string className) {
    output.WriteStartElementUnchecked("fo", "marker", FoNamespace);
    WriteDrawingNamespaces(output);
    WriteAttribute(output, "marker-class-name", className);
    output.StartElementContentUnchecked();
    output.WriteEndElementUnchecked("fo", "marker", FoNamespace);
  }

  private static void WriteTableColumn(XmlQueryOutput output, string number, string width) {
    output.WriteStartElementUnchecked("fo", "table-column", FoNamespace);
    WriteAttribute(output, "column-number", number);
    if (width != null) {
      WriteAttribute(output, "column-width", width);
    }
    output.StartElementContentUnchecked();
    output.WriteEndElementUnchecked("fo", "table-column", FoNamespace);
  }

  private static void WriteHeadingCell(XmlQueryOutput output, string text, string textAlign) {
    output.WriteStartElementUnchecked("fo", "table-cell", FoNamespace);
    WriteAttribute(output, "padding-top", "0pt");
    WriteAttribute(output, "padding-left", "0pt");
    WriteAttribute(output, "padding-bottom", "0pt");
    WriteAttribute(output, "padding-right", "0pt");
    output.StartElementContentUnchecked();

    output.WriteStartElementUnchecked("fo", "block", FoNamespace);
    WriteAttribute(output, "space-after", "0pt");
    WriteAttribute(output, "space-after.conditionality", "retain");
    WriteAttribute(output, "line-height", "1.147");
    WriteAttribute(output, "font-family", "Helvetica");
    WriteAttribute(output, "font-size", "10pt");
    WriteAttribute(output, "language", "IT");
    if (textAlign != null) {
      WriteAttribute(output, "text-align", textAlign);
    }
    output.StartElementContentUnchecked();

    output.WriteStartElementUnchecked("fo", "inline", FoNamespace);
    WriteAttribute(output, "font-size", "10pt");
    output.StartElementContentUnchecked();

    output.WriteStartElementUnchecked("fo", "leader", FoNamespace);
    WriteAttribute(output, "leader-length", "0pt");
    output.StartElementContentUnchecked();
    output.WriteEndElementUnchecked("fo", "leader", FoNamespace);

    output.WriteStringUnchecked(text);
    output.WriteEndElementUnchecked("fo", "inline", FoNamespace);
    output.WriteEndElementUnchecked("fo", "block", FoNamespace);
    output.WriteEndElementUnchecked("fo", "table-cell", FoNamespace);
  }
}
