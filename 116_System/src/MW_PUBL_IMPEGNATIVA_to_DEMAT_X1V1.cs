using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
using System.Xml.Schema;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "4.0.0.0")]
public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_X1V1 {
    static XPathNavigator SyncToNavigator(XPathNavigator navigator, XPathNavigator other) {
        if (navigator != null && navigator.MoveTo(other))
            return navigator;
        return other.Clone();
    }
    static Type[] ebTypes;
    private static void Execute(XmlQueryRuntime runtime) {
        Root(runtime);
    }
    // Templates
    private static void Root(XmlQueryRuntime runtime) {
        // Construction
        XmlQueryOutput output = runtime.Output;
        output.WriteStartRoot();
        br(runtime, runtime.ExternalContext.DefaultDataSource);

        output.WriteEndRoot();
    }
}
