// Pieces of DEMAT_LANVEDOR_to_PROMEMORIA that no first-commit file holds. e is the body that d hands the
// page flow to: the memo proper, which f starts (patient, exemption, prescription sections in turn).
// x, y, z, Render1 and Render2 are called by the pieces, but nothing in the pieces, their comments or the
// sibling memos says what they wrote, so they write nothing: the rows and tables around them stay whole.
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_LANVEDOR_to_PROMEMORIA {

    private static void e(XmlQueryRuntime runtime, XPathNavigator context) {
        f(runtime, context);
    }

    private static void x(XmlQueryRuntime runtime, XPathNavigator item, XPathNavigator itemLabel, XPathNavigator bracketedCode, XPathNavigator heightEmptyRow, XPathNavigator numPrescrizioni, XPathNavigator esenzione, XPathNavigator is_fascia_c, XPathNavigator tipo_impegnativa, XPathNavigator intestazionePrescrizione) {
    }

    private static void y(XmlQueryRuntime runtime, XPathNavigator item, XPathNavigator itemLabel, XPathNavigator bracketedCode, XPathNavigator heightEmptyRow, XPathNavigator numPrescrizioni, XPathNavigator esenzione, XPathNavigator is_fascia_c, XPathNavigator tipo_impegnativa, XPathNavigator intestazionePrescrizione) {
    }

    private static void z(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator esenzione) {
    }

    private static void Render1(XmlQueryRuntime runtime, XPathNavigator root) {
    }

    private static void Render2(XmlQueryRuntime runtime, XPathNavigator root) {
    }
}
