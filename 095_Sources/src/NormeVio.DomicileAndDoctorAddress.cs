/*
 * Writes seven text elements into an XSLT query output, each holding the text of the first element
 * reached from the current node by a fixed chain of child names given as name-table indexes. z
 * only forwards to aa. aa writes the elements in a fixed order and then hands control to ab. Each
 * element is opened by WriteStartElementWithNamespaces, which puts the same namespace declarations
 * on it, and is closed right after its text. A missing source element yields empty text, so every
 * element is still written.
 */
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class NormeVio
{
    private static void z(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator nota_prescizione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator id_prescrizione)
    {
        // Forwards every argument unchanged and does nothing else.
        aa(runtime, current, nota_prescizione, codice_motivo_per_non_sostituibile, quesito_diagnostico, quesito, tipologia_della_ricetta_siss, tipologia_della_ricetta_mw, id_prescrizione);
    }

    private static void aa(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator nota_prescizione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator id_prescrizione)
    {
        // All writes below go to this one writer, so the order of the blocks is the order of the
        // elements in the result.
        XmlQueryOutput output = runtime.Output;

        WriteStartElementWithNamespaces(output, "idComuneDomicilioCittadino");
        // The three lookups share their first five name indexes and differ only in the last one.
        // Each search starts again from current.
        output.WriteStringUnchecked(FirstElementPathValue(runtime, current, 16, 17, 18, 24, 25, 29));
        output.WriteEndElement();

        WriteStartElementWithNamespaces(output, "CAPDomicilioCittadino");
        output.WriteStringUnchecked(FirstElementPathValue(runtime, current, 16, 17, 18, 24, 25, 30));
        output.WriteEndElement();

        WriteStartElementWithNamespaces(output, "provinciaDomicilioCittadino");
        output.WriteStringUnchecked(FirstElementPathValue(runtime, current, 16, 17, 18, 24, 25, 31));
        output.WriteEndElement();

        WriteStartElementWithNamespaces(output, "indirizzoMedico");
        // NormalizeSpace trims the text and collapses runs of whitespace, so "  Via   Roma "
        // becomes "Via Roma". The three values above are written as found.
        output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(FirstElementPathValue(runtime, current, 5, 32, 33, 24, 25, 26)));
        output.WriteEndElement();

        WriteStartElementWithNamespaces(output, "civicoMedico");
        output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(FirstElementPathValue(runtime, current, 5, 32, 33, 24, 25, 27)));
        output.WriteEndElement();

        WriteStartElementWithNamespaces(output, "idComuneMedico");
        output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(FirstElementPathValue(runtime, current, 5, 32, 33, 24, 25, 29)));
        output.WriteEndElement();

        WriteStartElementWithNamespaces(output, "CAPMedico");
        output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(FirstElementPathValue(runtime, current, 5, 32, 33, 24, 25, 30)));
        output.WriteEndElement();

        // Runs only after all seven elements are closed. The navigators are passed in the reverse
        // order of aa's own parameter list.
        ab(runtime, current, id_prescrizione, tipologia_della_ricetta_mw, tipologia_della_ricetta_siss, quesito, quesito_diagnostico, codice_motivo_per_non_sostituibile, nota_prescizione);
    }

    private static void WriteStartElementWithNamespaces(XmlQueryOutput output, string localName)
    {
        // Namespace declarations are only valid between opening the element and
        // StartElementContentUnchecked.
        output.WriteStartElementLocalName(localName);
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // Ends the namespace phase, so from here on only content may be written, and callers write
        // the text next.
        output.StartElementContentUnchecked();
    }

    // Value of the first element, in document order, reached by the given chain of child element names; empty when none.
    private static string FirstElementPathValue(XmlQueryRuntime runtime, XPathNavigator context, params int[] localNameIndexes)
    {
        // Turns a miss (null) into "", so the writer always receives a string.
        return FindFirstElementValue(runtime, context, localNameIndexes, 0) ?? "";
    }

    /// <summary>
    /// Depth-first search over child elements that takes one name index per level, recursing until
    /// the last index.
    /// </summary>
    private static string FindFirstElementValue(XmlQueryRuntime runtime, XPathNavigator context, int[] localNameIndexes, int depth)
    {
        ElementContentIterator children = default(ElementContentIterator);
        // Matches children by the local name for this depth and by the namespace at name index 1,
        // which is the same at every level.
        children.Create(context, runtime.GetAtomizedName(localNameIndexes[depth]), runtime.GetAtomizedName(1));
        while (children.MoveNext())
        {
            if (depth == localNameIndexes.Length - 1)
            {
                // Value is the string value of the matched element, which is all of its descendant
                // text joined together.
                return children.Current.Value;
            }
            // A null result means this branch has no full match, so the loop moves on to the next
            // same-named sibling. The first match found is therefore the first in document order.
            string value = FindFirstElementValue(runtime, children.Current, localNameIndexes, depth + 1);
            if (value != null)
            {
                return value;
            }
        }
        // Returns null rather than "", so a match with empty text still stops the search.
        return null;
    }
}
