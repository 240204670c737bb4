using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

[GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "4.0.0.0")]
public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TOSCANA {
  // Type Names Array
  private static Type[] ebTypes;

  // Synchronize "navigatorOld" with "navigatorNew"
  private static XPathNavigator SyncToNavigator(XPathNavigator navigatorOld, XPathNavigator navigatorNew) {
    if (navigatorOld != null && navigatorOld.MoveTo(navigatorNew))
      return navigatorOld;
    return navigatorNew.Clone();
  }

  // Initiate a call to the template named "root".
  private static void Execute(XmlQueryRuntime runtime) {
    Root(runtime);
  }

  private static void Root(XmlQueryRuntime runtime) {
    XmlQueryOutput output = runtime.Output;
    output.WriteStartRoot();
    bq(runtime, /*external-source*/runtime.ExternalContext.DefaultDataSource);
    output.WriteEndRoot();
  }
}
