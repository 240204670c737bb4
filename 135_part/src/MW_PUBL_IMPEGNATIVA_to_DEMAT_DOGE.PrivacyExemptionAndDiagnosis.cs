/*
 * Writes a run of output elements for one prescription node of an XSLT transform, split over the
 * chain q, r and s. Each method writes its elements to runtime.Output and then calls the next with
 * the navigators it has built, ending with a call to t. Values come from children of current, from
 * current's grandparent, and for Prov from a patient record found anywhere in the document by id.
 * Computed strings are wrapped with TextRtfConstruction so they can be passed on as navigators
 * whose Value is that string. The helpers walk element children by atomized-name index and return
 * "" or false when nothing matches, so missing input gives empty elements rather than errors.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE {

    /// <summary>
    /// Base URI given to every text fragment built in this file.
    /// </summary>
    private const string StylesheetBaseUri = @"file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl";

    /// <summary>
    /// Writes the address, privacy, card and prescription-type elements, then passes the
    /// prescription type and exemption flag on to r; the elements come out in the order written
    /// here.
    /// </summary>
    private static void q(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator contratto_medico_intestatario, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo) {
        XmlQueryOutput output = runtime.Output;

        output.WriteStartElementLocalName("Prov");
        // Content is written only when some name-36 child has a value other than "true"; with no
        // such child, Prov is an empty element.
        if (AnyChildDiffers(runtime, current, 36, @"true")) {
            output.StartElementContentUnchecked();
            // The "R" address type reads the patient's name-35 branch, and any other value reads
            // the name-32 branch.
            output.WriteStringUnchecked(String.Equals(tipo_indirizzo.Value, @"R")
                ? FindPatientValue(runtime, current, io_id_paziente, 35)
                : FindPatientValue(runtime, current, io_id_paziente, 32));
        }
        output.WriteEndElement();

        output.WriteStartElementLocalName("OscuramDati");
        // Gets "1" when any name-36 child is exactly "true", otherwise it stays empty.
        if (AnyChildEquals(runtime, current, 36, @"true")) {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(@"1");
        }
        output.WriteEndElement();

        output.WriteStartElementLocalName("ConfidentialityCode");
        output.WriteEndElement();

        output.WriteStartElementLocalName("NumTessSasn");
        // NumTessSasn and SocNavigaz test the same condition: some name-28 child is "NA" or "ND".
        if (AnyChildEquals(runtime, current, 28, @"NA") || AnyChildEquals(runtime, current, 28, @"ND")) {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(FirstChildValue(runtime, current, 41));
        }
        output.WriteEndElement();

        output.WriteStartElementLocalName("SocNavigaz");
        if (AnyChildEquals(runtime, current, 28, @"NA") || AnyChildEquals(runtime, current, 28, @"ND")) {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(FirstChildValue(runtime, current, 42));
        }
        output.WriteEndElement();

        XPathNavigator tipoImpegnativa = runtime.TextRtfConstruction(FirstChildValue(runtime, current, 43), StylesheetBaseUri);
        output.WriteStartElementLocalName("TipoPrescrizione");
        output.StartElementContentUnchecked();
        // Only an exact "F" stays "F"; empty or any other value becomes "P".
        output.WriteStringUnchecked(!String.Equals(tipoImpegnativa.Value, @"F") ? @"P" : @"F");
        output.WriteEndElement();

        output.WriteStartElementLocalName("RicettaInterna");
        output.WriteEndElement();

        // Exemption flag, read later by r as the exact strings "false" or "true".
        XPathNavigator marcaNonEsente = runtime.TextRtfConstruction(FirstChildValue(runtime, current, 44), StylesheetBaseUri);
        r(runtime, current, marcaNonEsente, tipoImpegnativa, tipo_indirizzo, piano_AIFA, io_id_paziente, codRegione, contratto_medico_intestatario);
    }

    /// <summary>
    /// Writes either CodEsenzione or NonEsente, works out the problem code and the diagnosis text,
    /// then calls s.
    /// </summary>
    private static void r(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator contratto_medico_intestatario) {
        XmlQueryOutput output = runtime.Output;

        // A flag value other than exactly "false" or "true" writes neither exemption element.
        if (String.Equals(marca_non_esente.Value, @"false")) {
            output.WriteStartElementLocalName("CodEsenzione");
            output.StartElementContentUnchecked();
            string esenzione = FirstChildValue(runtime, current, 45);
            string codEsenzione;
            // XSLT substring is 1-based, so this takes the first character: "4A" gives "4" and
            // keeps the raw code.
            if (String.Equals(XsltFunctions.Substring(esenzione, 1d, 1d), @"4")) {
                codEsenzione = esenzione;
            } else if (AnyChildEquals(runtime, current, 45, @"5G1")) {
                codEsenzione = esenzione;
            } else if (AnyGrandchildNotEmpty(runtime, current, 46, 47)) {
                codEsenzione = FirstValueAlongPath(runtime, current, 46, 47);
            } else if (AnyGrandchildNotEmpty(runtime, current, 46, 48)) {
                codEsenzione = FirstValueAlongPath(runtime, current, 46, 48);
            } else {
                codEsenzione = esenzione;
            }
            output.WriteStringUnchecked(codEsenzione);
            output.WriteEndElement();
        }
        if (String.Equals(marca_non_esente.Value, @"true")) {
            output.WriteStartElementLocalName("NonEsente");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(@"1");
            output.WriteEndElement();
        }

        XPathNavigator grandparent = Grandparent(current);
        // With no grandparent, the code is "", and it is normalized before being wrapped.
        string problemCode = grandparent != null ? FirstValueAlongPath(runtime, grandparent, 49, 50, 51) : "";
        XPathNavigator codiceProblema = runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(problemCode), StylesheetBaseUri);

        // StartRtfConstruction redirects output into a new fragment until EndRtfConstruction
        // restores it, so nothing written between the two calls reaches the main result.
        runtime.StartRtfConstruction(StylesheetBaseUri, out output);
        // For type "F" the fragment stays empty, so the diagnosis is "".
        if (!String.Equals(tipo_impegnativa.Value, @"F")) {
            bool hasFirstPart = AnyChildDiffers(runtime, current, 52, "");
            bool hasSecondPart = AnyChildDiffers(runtime, current, 53, "");
            // Joins both parts with " - ": "A" and "B" give "A - B"; a single non-empty part is
            // written alone.
            if (hasFirstPart && hasSecondPart) {
                output.WriteStringUnchecked(String.Concat(FirstChildValue(runtime, current, 52), " - ", FirstChildValue(runtime, current, 53)));
            } else if (hasFirstPart) {
                output.WriteStringUnchecked(FirstChildValue(runtime, current, 52));
            } else if (hasSecondPart) {
                output.WriteStringUnchecked(FirstChildValue(runtime, current, 53));
            }
        }
        XPathNavigator diagnosi = runtime.EndRtfConstruction(out output);

        XPathNavigator marcaR = runtime.TextRtfConstruction(FirstChildValue(runtime, current, 54), StylesheetBaseUri);
        s(runtime, current, codiceProblema, diagnosi, marcaR, contratto_medico_intestatario, codRegione, io_id_paziente, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente);
    }

    /// <summary>
    /// Writes the diagnosis, compilation date, visit type and regional-provision elements, then
    /// calls t with all state gathered so far.
    /// </summary>
    private static void s(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator codice_icd9_cm_problema_mw, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator contratto_medico_intestatario, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente) {
        XmlQueryOutput output = runtime.Output;

        XPathNavigator grandparent = Grandparent(current);
        string problemDescription = grandparent != null ? FirstValueAlongPath(runtime, grandparent, 49, 50, 55) : "";
        XPathNavigator descrizioneProblema = runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(problemDescription), StylesheetBaseUri);

        output.WriteStartElementLocalName("CodDiagnosi");
        // Content is written only when a name-56 child equals "1"; otherwise CodDiagnosi is empty.
        if (AnyChildEquals(runtime, current, 56, @"1")) {
            output.StartElementContentUnchecked();
            string codDiagnosi = "";
            // The code is kept only when the diagnosis is not blank, matches the description alone
            // or as code, space, description, and the grandparent holds exactly one 49/50 node.
            // For example, code "X1" and description "Foo" accept the diagnosis "X1 Foo".
            if (XsltFunctions.NormalizeSpace(diagnosi.Value).Length > 0
                && (String.Equals(descrizioneProblema.Value, diagnosi.Value)
                    || String.Equals(diagnosi.Value, String.Concat(codice_icd9_cm_problema_mw.Value, " ", descrizioneProblema.Value)))
                && CountGrandchildren(runtime, grandparent, 49, 50, 2) == 1) {
                codDiagnosi = codice_icd9_cm_problema_mw.Value;
            }
            output.WriteStringUnchecked(codDiagnosi);
        }
        output.WriteEndElement();

        output.WriteStartElementLocalName("DescrizioneDiagnosi");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(diagnosi.Value));
        output.WriteEndElement();

        output.WriteStartElementLocalName("DataCompilazione");
        output.StartElementContentUnchecked();
        // Appends a midnight time to the name-57 value; with no such child the result is "
        // 00:00:00".
        output.WriteStringUnchecked(String.Concat(FirstChildValue(runtime, current, 57), @" 00:00:00"));
        output.WriteEndElement();

        output.WriteStartElementLocalName("TipoVisita");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("A");
        output.WriteEndElement();

        output.WriteStartElementLocalName("DispReg");
        output.StartElementContentUnchecked();
        string dispReg = XsltFunctions.NormalizeSpace(FirstChildValue(runtime, current, 58));
        // A blank or whitespace-only value becomes "0".
        output.WriteStringUnchecked(dispReg.Length > 0 ? dispReg : "0");
        output.WriteEndElement();

        t(runtime, current, descrizioneProblema, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, io_id_paziente, codRegione, contratto_medico_intestatario, marca_r, diagnosi, codice_icd9_cm_problema_mw);
    }

    /// <summary>
    /// Returns the string value of the first child element with this name in namespace index 1, or
    /// "" when there is none.
    /// </summary>
    private static string FirstChildValue(XmlQueryRuntime runtime, XPathNavigator context, int localName) {
        ElementContentIterator children = default(ElementContentIterator);
        children.Create(context, runtime.GetAtomizedName(localName), runtime.GetAtomizedName(1));
        return children.MoveNext() ? children.Current.Value : "";
    }

    /// <summary>
    /// Returns false when there are no children with this name.
    /// </summary>
    private static bool AnyChildEquals(XmlQueryRuntime runtime, XPathNavigator context, int localName, string value) {
        ElementContentIterator children = default(ElementContentIterator);
        children.Create(context, runtime.GetAtomizedName(localName), runtime.GetAtomizedName(1));
        while (children.MoveNext()) {
            if (String.Equals(children.Current.Value, value)) return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true at the first child whose value is not equal to value; called with "" it means
    /// "some child is non-empty", and with no children it returns false.
    /// </summary>
    private static bool AnyChildDiffers(XmlQueryRuntime runtime, XPathNavigator context, int localName, string value) {
        ElementContentIterator children = default(ElementContentIterator);
        children.Create(context, runtime.GetAtomizedName(localName), runtime.GetAtomizedName(1));
        while (children.MoveNext()) {
            if (!String.Equals(children.Current.Value, value)) return true;
        }
        return false;
    }

    /// <summary>
    /// True when any named child has at least one non-empty grandchild of the second name.
    /// </summary>
    private static bool AnyGrandchildNotEmpty(XmlQueryRuntime runtime, XPathNavigator context, int childName, int grandchildName) {
        ElementContentIterator children = default(ElementContentIterator);
        children.Create(context, runtime.GetAtomizedName(childName), runtime.GetAtomizedName(1));
        while (children.MoveNext()) {
            if (AnyChildDiffers(runtime, children.Current, grandchildName, "")) return true;
        }
        return false;
    }

    /// <summary>
    /// Counts grandchild elements across all named children but stops at limit, so the result never
    /// exceeds it.
    /// </summary>
    private static int CountGrandchildren(XmlQueryRuntime runtime, XPathNavigator context, int childName, int grandchildName, int limit) {
        int count = 0;
        if (context == null) return count;
        ElementContentIterator children = default(ElementContentIterator);
        children.Create(context, runtime.GetAtomizedName(childName), runtime.GetAtomizedName(1));
        while (count < limit && children.MoveNext()) {
            ElementContentIterator grandchildren = default(ElementContentIterator);
            grandchildren.Create(children.Current, runtime.GetAtomizedName(grandchildName), runtime.GetAtomizedName(1));
            while (count < limit && grandchildren.MoveNext()) {
                count++;
            }
        }
        return count;
    }

    private static XPathNavigator Grandparent(XPathNavigator context) {
        XPathNavigator navigator = XmlQueryRuntime.SyncToNavigator(null, context);
        // Needs two parent steps; when either fails the result is null and callers fall back to ""
        // or a count of 0.
        if (navigator.MoveToParent() && navigator.MoveToParent()) return navigator;
        return null;
    }

    /// <summary>
    /// Returns the value of the first node that the path reaches, or "" when the path cannot be
    /// followed to its end.
    /// </summary>
    private static string FirstValueAlongPath(XmlQueryRuntime runtime, XPathNavigator context, params int[] path) {
        XPathNavigator found = FindAlongPath(runtime, context, path, 0);
        return found != null ? found.Value : "";
    }

    /// <summary>
    /// Depth-first search: at each level every matching child is tried in order, and the search
    /// backtracks when a branch lacks the next level. A depth equal to the path length returns the
    /// current node, so an empty path returns context.
    /// </summary>
    private static XPathNavigator FindAlongPath(XmlQueryRuntime runtime, XPathNavigator context, int[] path, int depth) {
        if (depth == path.Length) return context;
        ElementContentIterator children = default(ElementContentIterator);
        children.Create(context, runtime.GetAtomizedName(path[depth]), runtime.GetAtomizedName(1));
        while (children.MoveNext()) {
            XPathNavigator found = FindAlongPath(runtime, children.Current, path, depth + 1);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>
    /// Scans every name-4/5/6 element from the document root for a patient whose name-3 attribute
    /// equals io_id_paziente, and returns that patient's 7/branch/33/40 value.
    /// </summary>
    private static string FindPatientValue(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator io_id_paziente, int branchName) {
        XPathNavigator root = XmlQueryRuntime.SyncToNavigator(null, context);
        root.MoveToRoot();
        XPathNavigator attribute = null;
        ElementContentIterator documents = default(ElementContentIterator);
        documents.Create(root, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        while (documents.MoveNext()) {
            ElementContentIterator groups = default(ElementContentIterator);
            groups.Create(documents.Current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (groups.MoveNext()) {
                ElementContentIterator patients = default(ElementContentIterator);
                patients.Create(groups.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                while (patients.MoveNext()) {
                    // One navigator is reused and repositioned on each patient before the
                    // attribute move, so nothing is allocated per patient.
                    attribute = XmlQueryRuntime.SyncToNavigator(attribute, patients.Current);
                    if (!attribute.MoveToAttribute(runtime.GetAtomizedName(3), runtime.GetAtomizedName(1))
                        || !String.Equals(attribute.Value, io_id_paziente.Value)) continue;
                    XPathNavigator found = FindAlongPath(runtime, patients.Current, new int[] { 7, branchName, 33, 40 }, 0);
                    // A matching patient without the full path does not end the search; later
                    // patients with the same id are still tried.
                    if (found != null) return found.Value;
                }
            }
        }
        // No matching patient with that path gives "".
        return "";
    }
}
