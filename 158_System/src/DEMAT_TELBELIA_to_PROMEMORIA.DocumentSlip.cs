// Piece of DEMAT_TELBELIA_to_PROMEMORIA that no first-commit file holds: f, which e calls after the page
// header to write the slip itself. Root hands the root node down unchanged, and g reads the slip's fields
// as children of its context, so f walks the document element (the name-34 child of the root, the same
// one the pieces look up from the root at the prescription rows) and writes g's slip section for it.
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_TELBELIA_to_PROMEMORIA {
    private static void f(XmlQueryRuntime runtime, XPathNavigator current) {
        ElementContentIterator slipIterator = default(ElementContentIterator);
        slipIterator.Create(current, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
        while (slipIterator.MoveNext()) {
            g(runtime, slipIterator.Current);
        }
    }
}
