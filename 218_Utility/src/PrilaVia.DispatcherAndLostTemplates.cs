// Pieces of PrilaVia that no first-commit file holds: the apply-templates dispatcher that Root calls
// (aa), written on the pattern of the sibling transforms' dispatchers, and the six templates the pieces
// call after a list is written (l, p, s, t, u, v). Nothing in the pieces, their comments or siblings says
// what those six wrote, so they write nothing: the lists around them are complete without them.
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class PrilaVia
{
    // Applies templates to the context node. The document element (QName 75/1) goes to b, which writes
    // the whole Cartella_Completa; every other node follows the built-in rules.
    private static void aa(XmlQueryRuntime runtime, XPathNavigator context)
    {
        XmlQueryOutput output = runtime.Output;
        if (context.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(context, 75, 1))
        {
            XPathNavigator parent = default(XPathNavigator);
            parent = SyncToNavigator(parent, context);
            if (parent.MoveToParent() && parent.NodeType == XPathNodeType.Root)
            {
                b(runtime, context);
                return;
            }
        }
        if ((1 << (int)(context.NodeType) & 508) == 0)
        {
            ContentIterator children = default(ContentIterator);
            children.Create(context);
            while (children.MoveNext())
            {
                aa(runtime, children.Current);
            }
        }
        else if ((1 << (int)(context.NodeType) & 395) == 0)
        {
            output.WriteString(context.Value);
        }
    }

    private static void l(XmlQueryRuntime runtime, XPathNavigator context) { }

    private static void p(XmlQueryRuntime runtime, XPathNavigator root) { }

    private static void s(XmlQueryRuntime runtime, XPathNavigator context) { }

    private static void t(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator idPrefix) { }

    private static void u(XmlQueryRuntime runtime, XPathNavigator context) { }

    private static void v(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator dataRevoca, XPathNavigator dataScelta) { }
}
