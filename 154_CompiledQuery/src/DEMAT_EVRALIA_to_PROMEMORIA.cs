using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Schema;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "4.0.0.0")]
public static partial class DEMAT_EVRALIA_to_PROMEMORIA {
    private static Type[] ebTypes;

    private static XPathNavigator SyncToNavigator(XPathNavigator navigatorThis, XPathNavigator ndThere) {
        if (((navigatorThis != null) && navigatorThis.MoveTo(ndThere))) {
            return navigatorThis;
        }
        return ndThere.Clone();
    }
    
    private static void Execute(XmlQueryRuntime runtime) {
        Root(runtime);
    }

    private static void Root(XmlQueryRuntime runtime) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartRoot();
        ApplyRootTemplates(runtime, runtime.ExternalContext.DefaultDataSource);
        output.WriteEndRoot();
    }
    
    private static void Text_Rtf_Container(XmlQueryRuntime runtime, XPathNavigator i) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("fo", "root", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclaration("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "layout-master-set", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "simple-page-master", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("master-name");
        output.WriteStringUnchecked("section1-first-page");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("page-width");
        output.WriteStringUnchecked("8.268055555555555in");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("page-height");
        output.WriteStringUnchecked("11.693055555555556in");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("margin-top");
        output.WriteStringUnchecked("30.45pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("margin-bottom");
        output.WriteStringUnchecked("30.45pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("margin-right");
        output.WriteStringUnchecked("28.35pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("margin-left");
        output.WriteStringUnchecked("28.35pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "region-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("margin-top");
        output.WriteStringUnchecked("-21.25pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("margin-bottom");
        output.WriteStringUnchecked("-7.1pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "region-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "region-before", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("region-name");
        output.WriteStringUnchecked("first-page-header");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("extent");
        output.WriteStringUnchecked("11in");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "region-before", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "region-after", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("region-name");
        output.WriteStringUnchecked("first-page-footer");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("extent");
        output.WriteStringUnchecked("11in");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("display-align");
        output.WriteStringUnchecked("after");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "region-after", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "simple-page-master", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "simple-page-master", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("master-name");
        output.WriteStringUnchecked("section1-odd-page");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("page-width");
        output.WriteStringUnchecked("8.268055555555555in");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("page-height");
        output.WriteStringUnchecked("11.693055555555556in");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("margin-top");
        output.WriteStringUnchecked("30.45pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("margin-bottom");
        output.WriteStringUnchecked("30.45pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("margin-right");
        output.WriteStringUnchecked("28.35pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("margin-left");
        output.WriteStringUnchecked("28.35pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "region-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("margin-top");
        output.WriteStringUnchecked("-21.25pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("margin-bottom");
        output.WriteStringUnchecked("-7.1pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "region-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "region-before", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("region-name");
        output.WriteStringUnchecked("odd-page-header");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("extent");
        output.WriteStringUnchecked("11in");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "region-before", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "region-after", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("region-name");
        output.WriteStringUnchecked("odd-page-footer");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("extent");
        output.WriteStringUnchecked("11in");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("display-align");
        output.WriteStringUnchecked("after");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "region-after", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "simple-page-master", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "simple-page-master", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("master-name");
        output.WriteStringUnchecked("section1-even-page");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("page-width");
        output.WriteStringUnchecked("8.268055555555555in");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("page-height");
        output.WriteStringUnchecked("11.693055555555556in");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("margin-top");
        output.WriteStringUnchecked("30.45pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("margin-bottom");
        output.WriteStringUnchecked("30.45pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("margin-right");
        output.WriteStringUnchecked("28.35pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("margin-left");
        output.WriteStringUnchecked("28.35pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "region-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("margin-top");
        output.WriteStringUnchecked("-21.25pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("margin-bottom");
        output.WriteStringUnchecked("-7.1pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "region-body", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "region-before", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("region-name");
        output.WriteStringUnchecked("even-page-header");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("extent");
        output.WriteStringUnchecked("11in");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "region-before", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "region-after", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("region-name");
        output.WriteStringUnchecked("even-page-footer");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("extent");
        output.WriteStringUnchecked("11in");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("display-align");
        output.WriteStringUnchecked("after");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "region-after", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "simple-page-master", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "page-sequence-master", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("master-name");
        output.WriteStringUnchecked("section1-page-sequence-master");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "repeatable-page-master-alternatives", "http://www.w3.org/1999/XSL/Format");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "conditional-page-master-reference", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("odd-or-even");
        output.WriteStringUnchecked("odd");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("master-reference");
        output.WriteStringUnchecked("section1-odd-page");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "conditional-page-master-reference", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "conditional-page-master-reference", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("odd-or-even");
        output.WriteStringUnchecked("even");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("master-reference");
        output.WriteStringUnchecked("section1-even-page");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "conditional-page-master-reference", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "repeatable-page-master-alternatives", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "page-sequence-master", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "layout-master-set", "http://www.w3.org/1999/XSL/Format");
        MakeoneRtfString(runtime, i);
        output.WriteEndElement();
    }
    
    private static void doReplace(XmlQueryRuntime runtime, IList<XPathItem> sString, string sFrom, string sTo) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryItemSequence rest = null;
        if (XsltFunctions.Contains(XsltConvert.ToString(sString), sFrom)) {
            output.WriteString(XsltFunctions.SubstringBefore(XsltConvert.ToString(sString), sFrom));
            output.WriteString(sTo);
            XmlQueryRuntime nextRuntime = runtime;
            rest = XmlQueryItemSequence.CreateOrReuse(rest, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.SubstringAfter(XsltConvert.ToString(sString), sFrom), 0, runtime));
            doReplace(nextRuntime, rest, sFrom, sTo);
        }
        else {
            output.WriteString(XsltConvert.ToString(sString));
        }
    }
}
