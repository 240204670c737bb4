/*
 * Writes the patient's province and health-authority elements, then the prescription indication
 * and priority class elements, into the XSLT query output, and then passes control on to v. t
 * leaves both patient elements empty when the current node carries one of four exemption codes.
 * Otherwise it reads them from the client data through FindPatientCodeValue, then calls u with the
 * same parameters. u derives one-letter codes from boolean child flags read with FirstChildValue
 * and forwards its intermediate navigators to v. Every step writes to the shared runtime output,
 * so the call chain fixes the order of the emitted elements.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE {

    // Methods
    private static void t(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator descrizione_icd9_cm_problema_mw, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator contratto_medico_intestatario, XPathNavigator marca_r, XPathNavigator diagnosi, XPathNavigator codice_icd9_cm_problema_mw) {
        // Base URI attached to each text fragment built in this method.
        string baseUri = "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl";
        XmlQueryOutput output = runtime.Output;

        // exemption codes that leave the patient's province and health authority empty
        bool excluded = false;
        // Scans the children of the current node with this name; the first value equal to one of
        // the four codes ends the scan, so later children are not examined.
        ElementContentIterator codes = default(ElementContentIterator);
        codes.Create(current, runtime.GetAtomizedName(28), runtime.GetAtomizedName(1));
        while (codes.MoveNext()) {
            string code = codes.Current.Value;
            if (string.Equals(code, "EE") || string.Equals(code, "UE") || string.Equals(code, "NE") || string.Equals(code, "NX")) {
                excluded = true;
                break;
            }
        }

        // Both elements are still written, only without content, so the output has the same
        // element sequence in either branch.
        if (excluded) {
            output.WriteStartElementLocalName("ProvAssistito");
            output.WriteEndElement();
            output.WriteStartElementLocalName("AslAssistito");
            output.WriteEndElement();
        }
        else {
            // A non-empty leaf 60 under group 59 selects group 59 for both values. Otherwise group
            // 61 is used even if it holds nothing, and the ?? fallback then gives empty strings.
            bool hasCode = FindPatientCodeValue(runtime, current, io_id_paziente, 59, 60, true) != null;
            int group = hasCode ? 59 : 61;
            // These lookups accept blank leaves, so the first matching leaf wins even when it is
            // empty.
            string provinciaValue = FindPatientCodeValue(runtime, current, io_id_paziente, group, 60, false) ?? "";
            string aslValue = FindPatientCodeValue(runtime, current, io_id_paziente, group, 19, false) ?? "";
            XPathNavigator provincia = runtime.TextRtfConstruction(provinciaValue, baseUri);
            XPathNavigator asl = runtime.TextRtfConstruction(aslValue, baseUri);

            output.WriteStartElementLocalName("ProvAssistito");
            // Each element gets content only when the other value is non-empty. For example,
            // province "X" with an empty health authority gives an empty ProvAssistito and an
            // AslAssistito holding an empty string, so no text appears in either.
            if (!string.Equals(asl.Value, "")) {
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(provincia.Value);
            }
            output.WriteEndElement();
            output.WriteStartElementLocalName("AslAssistito");
            if (!string.Equals(provincia.Value, "")) {
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(asl.Value);
            }
            output.WriteEndElement();
        }

        // Arguments are passed in the order u declares them, so each value reaches the parameter
        // with the same name.
        u(runtime, current, codice_icd9_cm_problema_mw, diagnosi, marca_r, contratto_medico_intestatario, codRegione, io_id_paziente, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, descrizione_icd9_cm_problema_mw);
    }

    private static void u(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator codice_icd9_cm_problema_mw, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator contratto_medico_intestatario, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator descrizione_icd9_cm_problema_mw) {
        string baseUri = "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl";
        XmlQueryOutput output = runtime.Output;

        // prescription indication
        XPathNavigator flagS = runtime.TextRtfConstruction(FirstChildValue(runtime, current, 62), baseUri);
        XPathNavigator flagH = runtime.TextRtfConstruction(FirstChildValue(runtime, current, 63), baseUri);
        // Flag 62 takes precedence, so when both flags are "true" the indication is S. Any value
        // other than exactly "true" counts as unset.
        XPathNavigator indicazione = runtime.TextRtfConstruction(string.Equals(flagS.Value, "true") ? "S" : string.Equals(flagH.Value, "true") ? "H" : "", baseUri);
        // The element is left out entirely when neither flag is set, unlike the patient elements
        // written by t.
        if (XsltFunctions.NormalizeSpace(indicazione.Value).Length > 0) {
            output.WriteStartElementLocalName("IndicazionePrescr");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(indicazione.Value);
            output.WriteEndElement();
        }

        // priority class
        XPathNavigator flagB = runtime.TextRtfConstruction(FirstChildValue(runtime, current, 64), baseUri);
        XPathNavigator flagD = runtime.TextRtfConstruction(FirstChildValue(runtime, current, 65), baseUri);
        XPathNavigator flagP = runtime.TextRtfConstruction(FirstChildValue(runtime, current, 66), baseUri);
        XPathNavigator flagU = runtime.TextRtfConstruction(FirstChildValue(runtime, current, 67), baseUri);
        // Flags are tested in B, D, P, U order, so with 65 and 67 both "true" the class is D.
        XPathNavigator classe = runtime.TextRtfConstruction(
            string.Equals(flagB.Value, "true") ? "B"
            : string.Equals(flagD.Value, "true") ? "D"
            : string.Equals(flagP.Value, "true") ? "P"
            : string.Equals(flagU.Value, "true") ? "U"
            : "", baseUri);
        if (XsltFunctions.NormalizeSpace(classe.Value).Length > 0) {
            output.WriteStartElementLocalName("ClassePriorita");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(classe.Value));
            output.WriteEndElement();
        }

        // The navigators built here are forwarded to v together with all of t's parameters.
        v(runtime, current, classe, flagU, flagP, flagD, flagB, indicazione, flagH, flagS, descrizione_icd9_cm_problema_mw, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, io_id_paziente, codRegione, contratto_medico_intestatario, marca_r, diagnosi, codice_icd9_cm_problema_mw);
    }

    // String value of the first child element with the given name, or an empty string.
    private static string FirstChildValue(XmlQueryRuntime runtime, XPathNavigator current, int name) {
        ElementContentIterator children = default(ElementContentIterator);
        children.Create(current, runtime.GetAtomizedName(name), runtime.GetAtomizedName(1));
        // Only the first matching child counts; later children with the same name are ignored.
        return children.MoveNext() ? children.Current.Value : "";
    }

    // Value of the first entry found under the patient's rows of the client data, in document order, or null.
    private static string FindPatientCodeValue(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator patientId, int groupName, int leafName, bool nonEmptyOnly) {
        // A separate navigator is synced from current, so moving it to the root leaves the
        // caller's current node where it was.
        XPathNavigator root = XmlQueryRuntime.SyncToNavigator(null, current);
        root.MoveToRoot();
        XPathNavigator idAttribute = null;
        ElementContentIterator data = default(ElementContentIterator);
        data.Create(root, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        // Walks root children 4, their children 5 and then their children 6, which are the rows
        // compared against the patient id.
        while (data.MoveNext()) {
            ElementContentIterator tables = default(ElementContentIterator);
            tables.Create(data.Current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (tables.MoveNext()) {
                ElementContentIterator rows = default(ElementContentIterator);
                rows.Create(tables.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                while (rows.MoveNext()) {
                    // The same navigator is resynced to each row before it moves to the attribute,
                    // so the move made on the previous row never carries over.
                    idAttribute = XmlQueryRuntime.SyncToNavigator(idAttribute, rows.Current);
                    // Rows without attribute 3, or whose attribute value differs from patientId's
                    // string value, are skipped.
                    if (!idAttribute.MoveToAttribute(runtime.GetAtomizedName(3), runtime.GetAtomizedName(1)) || !string.Equals(idAttribute.Value, patientId.Value)) {
                        continue;
                    }
                    ElementContentIterator groups = default(ElementContentIterator);
                    groups.Create(rows.Current, runtime.GetAtomizedName(groupName), runtime.GetAtomizedName(1));
                    while (groups.MoveNext()) {
                        ElementContentIterator items = default(ElementContentIterator);
                        items.Create(groups.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                        while (items.MoveNext()) {
                            ElementContentIterator leaves = default(ElementContentIterator);
                            leaves.Create(items.Current, runtime.GetAtomizedName(leafName), runtime.GetAtomizedName(1));
                            while (leaves.MoveNext()) {
                                // With nonEmptyOnly false the first leaf is returned even if it is
                                // blank. With true, blank leaves are passed over and the search
                                // continues across items, groups and later matching rows.
                                if (!nonEmptyOnly || !string.Equals(leaves.Current.Value, "")) {
                                    return leaves.Current.Value;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Null means no leaf was found, which lets callers tell a missing value apart from an
        // empty one.
        return null;
    }
}
