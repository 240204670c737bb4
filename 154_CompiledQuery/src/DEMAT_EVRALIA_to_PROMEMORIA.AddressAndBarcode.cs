/*
 * Builds one XSL-FO table body with a single row from child elements of the navigator's node,
 * writing through runtime.Output. A label cell shows "ADRESSE: " followed by one child value, plus
 * an "INDIRIZZO: " block. Three value cells and an optional barcode cell come after it. Child
 * values are read with ElementContentIterator, matched by atomized local names and the namespace
 * at atomized index 1. Each Start helper writes its start tag and attributes, then opens element
 * content, and leaves the element open for the caller to close in reverse order.
 */
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class DEMAT_EVRALIA_to_PROMEMORIA
{
    private const string FoNamespace = "http://www.w3.org/1999/XSL/Format";

    private static void WriteAddressTableBody(XmlQueryRuntime runtime, XPathNavigator navigator)
    {
        XmlQueryOutput output = runtime.Output;
        // The table-body and table-row start with the checked WriteStartElement, so the plain
        // WriteEndElement calls at the end of this method close them, row first.
        output.WriteStartElement("fo", "table-body", FoNamespace);
        // Namespace declarations go right after the start tag and before attributes or content;
        // only table-body and the barcode cell carry them.
        WriteNamespaces(output);
        WriteAttribute(output, "start-indent", "0pt");
        WriteAttribute(output, "end-indent", "0pt");
        output.WriteStartElement("fo", "table-row", FoNamespace);
        output.StartElementContentUnchecked();

        StartCell(output);
        StartBlock(output, null);
        StartInline(output);
        output.WriteStringUnchecked("ADRESSE: ");
        output.WriteEndElementUnchecked("fo", "inline", FoNamespace);
        StartInline(output);
        // A missing child gives an empty string, so the inline is still written, just empty.
        output.WriteStringUnchecked(FirstChildValue(runtime, navigator, 53));
        output.WriteEndElementUnchecked("fo", "inline", FoNamespace);
        output.WriteEndElementUnchecked("fo", "block", FoNamespace);
        StartBlock(output, null);
        StartInline(output);
        output.WriteStringUnchecked("INDIRIZZO: ");
        output.WriteEndElementUnchecked("fo", "inline", FoNamespace);
        output.WriteEndElementUnchecked("fo", "block", FoNamespace);
        output.WriteEndElementUnchecked("fo", "table-cell", FoNamespace);

        WriteValueCell(output, FirstChildValue(runtime, navigator, 54));
        WriteValueCell(output, FirstChildValue(runtime, navigator, 55));
        WriteValueCell(output, FirstChildValue(runtime, navigator, 56));

        // This may write nothing, leaving the row with four cells instead of five.
        WriteBarcodeCell(runtime, navigator);
        output.WriteEndElement();
        output.WriteEndElement();
    }

    private static void WriteBarcodeCell(XmlQueryRuntime runtime, XPathNavigator navigator)
    {
        // The cell is skipped when no child matches or when every match equals one and the same
        // code of the four. Example: the values {"EE"} fail the first check, so nothing is
        // written. The values {"EE","UE"} pass all four checks, because each check finds a value
        // that differs from its code.
        if (!HasValueOtherThan(runtime, navigator, "EE")
            || !HasValueOtherThan(runtime, navigator, "UE")
            || !HasValueOtherThan(runtime, navigator, "NE")
            || !HasValueOtherThan(runtime, navigator, "NX"))
            return;

        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("fo", "table-cell", FoNamespace);
        WriteNamespaces(output);
        WritePaddings(output);
        output.StartElementContentUnchecked();
        StartBlock(output, "center");
        StartInline(output);
        // The value is framed by asterisks; a missing child yields "**".
        output.WriteStringUnchecked("*" + FirstChildValue(runtime, navigator, 57) + "*");
        output.WriteEndElementUnchecked("fo", "inline", FoNamespace);
        output.WriteEndElementUnchecked("fo", "block", FoNamespace);
        output.WriteEndElement();
    }

    private static bool HasValueOtherThan(XmlQueryRuntime runtime, XPathNavigator navigator, string excluded)
    {
        // Walks child elements matching atomized name 0 in namespace 1. It returns true at the
        // first value that differs from excluded, using an ordinal comparison. It returns false
        // when there are no children or all of them equal excluded.
        ElementContentIterator iterator = default(ElementContentIterator);
        iterator.Create(navigator, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        while (iterator.MoveNext())
        {
            if (!string.Equals(iterator.Current.Value, excluded))
                return true;
        }
        return false;
    }

    private static string FirstChildValue(XmlQueryRuntime runtime, XPathNavigator navigator, int nameIndex)
    {
        ElementContentIterator iterator = default(ElementContentIterator);
        iterator.Create(navigator, runtime.GetAtomizedName(nameIndex), runtime.GetAtomizedName(1));
        // Only the first matching child counts; later siblings with the same name are ignored.
        return !iterator.MoveNext() ? "" : iterator.Current.Value;
    }

    /// <summary>
    /// Writes a complete, closed cell, unlike StartCell, which leaves the cell open for the caller.
    /// </summary>
    private static void WriteValueCell(XmlQueryOutput output, string text)
    {
        StartCell(output);
        StartBlock(output, null);
        StartInline(output);
        output.WriteStringUnchecked(text);
        output.WriteEndElementUnchecked("fo", "inline", FoNamespace);
        output.WriteEndElementUnchecked("fo", "block", FoNamespace);
        output.WriteEndElementUnchecked("fo", "table-cell", FoNamespace);
    }

    /// <summary>
    /// Declares the same ten prefixes each time it is called, on whichever element was just
    /// started.
    /// </summary>
    private static void WriteNamespaces(XmlQueryOutput output)
    {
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
    }

    /// <summary>
    /// Must run after an element start and before StartElementContentUnchecked, since attributes
    /// cannot follow content.
    /// </summary>
    private static void WriteAttribute(XmlQueryOutput output, string name, string value)
    {
        output.WriteStartAttributeUnchecked(name);
        output.WriteStringUnchecked(value);
        output.WriteEndAttributeUnchecked();
    }

    private static void WritePaddings(XmlQueryOutput output)
    {
        WriteAttribute(output, "padding-top", "0pt");
        WriteAttribute(output, "padding-left", "0pt");
        WriteAttribute(output, "padding-bottom", "0pt");
        WriteAttribute(output, "padding-right", "0pt");
    }

    private static void StartCell(XmlQueryOutput output)
    {
        output.WriteStartElementUnchecked("fo", "table-cell", FoNamespace);
        WritePaddings(output);
        output.StartElementContentUnchecked();
    }

    /// <summary>
    /// A null textAlign omits the text-align attribute; only the barcode cell passes "center".
    /// </summary>
    private static void StartBlock(XmlQueryOutput output, string textAlign)
    {
        output.WriteStartElementUnchecked("fo", "block", FoNamespace);
        WriteAttribute(output, "space-after", "0pt");
        WriteAttribute(output, "space-after.conditionality", "retain");
        WriteAttribute(output, "line-height", "1.147");
        WriteAttribute(output, "font-family", "Helvetica");
        WriteAttribute(output, "font-size", "7pt");
        WriteAttribute(output, "language", "IT");
        if (textAlign != null)
            WriteAttribute(output, "text-align", textAlign);
        output.StartElementContentUnchecked();
    }

    /// <summary>
    /// Leaves the inline open but writes and closes an empty zero-length leader inside it, so any
    /// text written next follows the leader within the same inline.
    /// </summary>
    private static void StartInline(XmlQueryOutput output)
    {
        output.WriteStartElementUnchecked("fo", "inline", FoNamespace);
        WriteAttribute(output, "font-size", "7pt");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", FoNamespace);
        WriteAttribute(output, "leader-length", "0pt");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", FoNamespace);
    }
}
