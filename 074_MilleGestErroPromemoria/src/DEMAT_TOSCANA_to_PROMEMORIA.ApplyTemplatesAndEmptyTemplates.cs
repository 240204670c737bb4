// Pieces of DEMAT_TOSCANA_to_PROMEMORIA that no first-commit file holds (ItemTable and AddressRowAndBarcodeCell,
// once named DEMAT_TORNERIX_to_PROMEMORIA, are pieces of this same transform: they share its name table and
// call each other's templates).
// ac is the apply-templates dispatcher Root calls, on the pattern of the sibling memos. l, v and w are
// called by the pieces, but nothing says what they wrote, so they write nothing.
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_TOSCANA_to_PROMEMORIA {

    // The document element (QName 53/1) goes to b, which writes the whole fo:root; every other node
    // follows the built-in rules.
    private static void ac(XmlQueryRuntime runtime, XPathNavigator context) {
        XmlQueryOutput output = runtime.Output;
        if (context.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(context, 53, 1)) {
            XPathNavigator parent = default(XPathNavigator);
            parent = SyncToNavigator(parent, context);
            if (parent.MoveToParent() && parent.NodeType == XPathNodeType.Root) {
                b(runtime, context);
                return;
            }
        }
        if ((1 << (int)(context.NodeType) & 508) == 0) {
            ContentIterator children = default(ContentIterator);
            children.Create(context);
            while (children.MoveNext()) {
                ac(runtime, children.Current);
            }
        } else if ((1 << (int)(context.NodeType) & 395) == 0) {
            output.WriteString(context.Value);
        }
    }

    private static void l(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator prescriptionLabel, XPathNavigator esenzione, XPathNavigator altezza_fustella, XPathNavigator tipo_impegnativa) {
    }

    private static void v(XmlQueryRuntime runtime, XPathNavigator row, XPathNavigator codeText, XPathNavigator noteText, XPathNavigator spacerHeight, XPathNavigator lineBreakCount, XPathNavigator itemCount, XPathNavigator accessType, XPathNavigator hasPipe, XPathNavigator tipo_impegnativa, XPathNavigator altezza_fustella, XPathNavigator esenzione, XPathNavigator intestazionePrescrizione) {
    }

    private static void w(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator prescriptionType, XPathNavigator esenzione, XPathNavigator altezza_fustella) {
    }
}
