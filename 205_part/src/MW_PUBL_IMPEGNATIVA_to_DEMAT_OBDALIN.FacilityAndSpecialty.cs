/*
 * Writes the CodASLAo, CodStruttura and CodSpecializzazione elements to the runtime output in that
 * order. Each method emits one element and then calls the next: ay calls az, az calls ba, and ba
 * hands off to bb. Values are read by walking paths of atomized-name indices from the document
 * root, and the region code picks between alternative branches. The helpers keep no state:
 * HasChildWithValue tests direct children of the context, FindFromRoot and FindElement search
 * depth-first along a path, and ValueOrEmpty turns a missing match into an empty string.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_OBDALIN {

  private static void ay(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator io_id_paziente, XPathNavigator codRegione) {
    XmlQueryOutput output = runtime.Output;
    output.WriteStartElementLocalName("CodASLAo");
    output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.example/xslt-tools");
    output.StartElementContentUnchecked();
    string codAsl;
    // The fixed code 001 is used when any child of the context under name index 21 holds one of
    // these four values; each test stops at its first matching child.
    if (HasChildWithValue(runtime, context, 21, "NA")
        || HasChildWithValue(runtime, context, 21, "ND")
        || HasChildWithValue(runtime, context, 21, "NE")
        || HasChildWithValue(runtime, context, 21, "NX")) {
      codAsl = "001";
    }
    else if (HasChildWithValue(runtime, context, 4, "068")
        && !string.Equals(codRegione.Value, "010")
        && !string.Equals(codRegione.Value, "050")
        && !string.Equals(codRegione.Value, "060")
        && !string.Equals(codRegione.Value, "070")
        && !string.Equals(codRegione.Value, "160")) {
      // Reached only when a child under name index 4 equals 068 and the region code is none of the
      // five listed, so region 080 gives 001 while region 050 falls through to the path lookup.
      codAsl = "001";
    }
    else {
      // Takes the value of the first element on this root path; if none exists, the element is
      // written empty.
      codAsl = ValueOrEmpty(FindFromRoot(runtime, context, null, 3, 15, 16, 17, 18, 19, 25));
    }
    output.WriteStringUnchecked(codAsl);
    output.WriteEndElement();
    az(runtime, context, codRegione, io_id_paziente);
  }

  private static void az(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator codRegione, XPathNavigator io_id_paziente) {
    XmlQueryOutput output = runtime.Output;
    output.WriteStartElementLocalName("CodStruttura");
    output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.example/xslt-tools");
    output.StartElementContentUnchecked();
    string codStruttura;
    // With an excluded value, FindFromRoot returns the first element at the path whose value
    // differs from it. These two tests therefore require some element there that is not
    // 00962520110 and some that is not 81004790093. The value under name 76 must then not contain
    // the value of the first element found at the name-22 path.
    if (string.Equals(codRegione.Value, "070")
        && FindFromRoot(runtime, context, "00962520110", 3, 15, 75, 17, 10, 22) != null
        && FindFromRoot(runtime, context, "81004790093", 3, 15, 75, 17, 10, 22) != null
        && !XsltFunctions.Contains(
              ValueOrEmpty(FindFromRoot(runtime, context, null, 3, 15, 75, 17, 76)),
              ValueOrEmpty(FindFromRoot(runtime, context, null, 3, 15, 75, 17, 10, 22)))) {
      // When the region test passes, the code is read from the branch under name 75 instead of
      // name 16.
      codStruttura = XsltFunctions.NormalizeSpace(ValueOrEmpty(FindFromRoot(runtime, context, null, 3, 15, 75, 17, 26)));
    }
    else {
      codStruttura = XsltFunctions.NormalizeSpace(ValueOrEmpty(FindFromRoot(runtime, context, null, 3, 15, 16, 17, 26)));
    }
    output.WriteStringUnchecked(codStruttura);
    output.WriteEndElement();
    ba(runtime, context, io_id_paziente, codRegione);
  }

  private static void ba(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator io_id_paziente, XPathNavigator codRegione) {
    XmlQueryOutput output = runtime.Output;
    string codSpecializzazione;
    // This is the same test as in az, so the structure and specialization codes come from the same
    // branch; a change to one must be mirrored in the other.
    if (string.Equals(codRegione.Value, "070")
        && FindFromRoot(runtime, context, "00962520110", 3, 15, 75, 17, 10, 22) != null
        && FindFromRoot(runtime, context, "81004790093", 3, 15, 75, 17, 10, 22) != null
        && !XsltFunctions.Contains(
              ValueOrEmpty(FindFromRoot(runtime, context, null, 3, 15, 75, 17, 76)),
              ValueOrEmpty(FindFromRoot(runtime, context, null, 3, 15, 75, 17, 10, 22)))) {
      codSpecializzazione = XsltFunctions.NormalizeSpace(ValueOrEmpty(FindFromRoot(runtime, context, null, 3, 15, 75, 17, 23)));
    }
    else {
      codSpecializzazione = XsltFunctions.NormalizeSpace(ValueOrEmpty(FindFromRoot(runtime, context, null, 3, 15, 16, 17, 23)));
    }
    // The code is wrapped as a navigator so it can be compared below and passed on to bb.
    XPathNavigator specializzazione = runtime.TextRtfConstruction(codSpecializzazione, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");
    output.WriteStartElementLocalName("CodSpecializzazione");
    output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.example/xslt-tools");
    output.StartElementContentUnchecked();
    // Maps PLS to P, MCA to G, MSP to C, MSA to A, MTI to X and MSZ to Z; any other value,
    // including an empty one, gives F.
    output.WriteStringUnchecked(!string.Equals(specializzazione.Value, "PLS") ? !string.Equals(specializzazione.Value, "MCA") ? !string.Equals(specializzazione.Value, "MSP") ? !string.Equals(specializzazione.Value, "MSA") ? !string.Equals(specializzazione.Value, "MTI") ? !string.Equals(specializzazione.Value, "MSZ") ? "F" : "Z" : "X" : "A" : "C" : "G" : "P");
    output.WriteEndElement();
    bb(runtime, context, specializzazione, codRegione, io_id_paziente);
  }

  private static bool HasChildWithValue(XmlQueryRuntime runtime, XPathNavigator parent, int nameIndex, string value) {
    ElementContentIterator children = default(ElementContentIterator);
    children.Create(parent, runtime.GetAtomizedName(nameIndex), runtime.GetAtomizedName(1));
    while (children.MoveNext()) {
      if (string.Equals(children.Current.Value, value)) {
        return true;
      }
    }
    return false;
  }

  private static XPathNavigator FindFromRoot(XmlQueryRuntime runtime, XPathNavigator context, string excludedValue, params int[] path) {
    XPathNavigator root = XmlQueryRuntime.SyncToNavigator(null, context);
    // The search always starts at the document root, whatever position the context is at.
    root.MoveToRoot();
    return FindElement(runtime, root, path, 0, excludedValue);
  }

  private static XPathNavigator FindElement(XmlQueryRuntime runtime, XPathNavigator parent, int[] path, int depth, string excludedValue) {
    ElementContentIterator children = default(ElementContentIterator);
    children.Create(parent, runtime.GetAtomizedName(path[depth]), runtime.GetAtomizedName(1));
    while (children.MoveNext()) {
      if (depth == path.Length - 1) {
        // The excluded value is checked only at the last step of the path; elements along the way
        // are never filtered by it.
        if (excludedValue != null && string.Equals(children.Current.Value, excludedValue)) {
          continue;
        }
        return children.Current;
      }
      // When a branch has no match, null comes back and the next sibling is tried, so the result
      // is the first match in document order.
      XPathNavigator found = FindElement(runtime, children.Current, path, depth + 1, excludedValue);
      if (found != null) {
        return found;
      }
    }
    return null;
  }

  private static string ValueOrEmpty(XPathNavigator navigator) {
    return navigator == null ? "" : navigator.Value;
  }
}
