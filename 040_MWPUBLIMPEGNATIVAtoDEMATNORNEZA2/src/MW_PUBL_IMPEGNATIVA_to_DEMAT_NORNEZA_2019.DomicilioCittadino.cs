/*
 * Writes the citizen's domicile address and a conditional card-number element into the result,
 * then passes every parameter on to bc to continue the output. Each element is opened by
 * StartResultElement, filled with a string from FirstPathValue, and closed, so the elements appear
 * in the order of the calls. A value is found by a depth-first search under the context node along
 * a path of atomized-name indices. When no node matches, the value is the empty string, so the
 * element is still written, only empty.
 */
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019 {
    private static void bb(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator nome_prodotto, XPathNavigator versione_prodotto, XPathNavigator id_prescrizione, XPathNavigator tipo_di_prescrizione, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipo_modulo, XPathNavigator flagRicElettronica, XPathNavigator generaPromemoria, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator medico_titolare_cf, XPathNavigator medico_firmatario_cf, XPathNavigator tipo_visita, XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, XPathNavigator data_nascita_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator codice_asl_assistito, XPathNavigator quesito, XPathNavigator quesito_diagnostico, XPathNavigator nota_prescizione, XPathNavigator scheda_ammissione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator oscurata, XPathNavigator isEsenzionePerPatologia, XPathNavigator flagEsenzionePatologia, XPathNavigator codiceEsenzioneConICD9, XPathNavigator codiceEsenzione) {
        XmlQueryOutput output = runtime.Output;

        StartResultElement(output, "indirizzoDomicilioCittadino");
        output.StartElementContentUnchecked();
        // XPath substring is 1-based, so (1, 40) keeps the first 40 characters: a 50-character
        // street becomes characters 1–40, while shorter or empty values pass through unchanged.
        output.WriteStringUnchecked(XsltFunctions.Substring(AddressFieldValue(runtime, context, 26), 1d, 40d));
        output.WriteEndElement();

        StartResultElement(output, "civicoDomicilioCittadino");
        output.StartElementContentUnchecked();
        // Indices 27–31 use the same address path as the street, differing only in the last step,
        // and are written without truncation.
        output.WriteStringUnchecked(AddressFieldValue(runtime, context, 27));
        output.WriteEndElement();

        StartResultElement(output, "idComuneDomicilioCittadino");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(AddressFieldValue(runtime, context, 29));
        output.WriteEndElement();

        StartResultElement(output, "comuneDomicilioCittadino");
        output.StartElementContentUnchecked();
        // Same truncation as the street, but to 35 characters.
        output.WriteStringUnchecked(XsltFunctions.Substring(AddressFieldValue(runtime, context, 131), 1d, 35d));
        output.WriteEndElement();

        StartResultElement(output, "CAPDomicilioCittadino");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(AddressFieldValue(runtime, context, 30));
        output.WriteEndElement();

        StartResultElement(output, "provinciaDomicilioCittadino");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(AddressFieldValue(runtime, context, 31));
        output.WriteEndElement();

        // The element is always opened and closed; only its content depends on the test below.
        StartResultElement(output, "numTessSasn");
        // For any value other than "NA" or "ND", numTessSasn is written as an empty element.
        if (string.Equals(tipologia_della_ricetta_siss.Value, "NA") || string.Equals(tipologia_della_ricetta_siss.Value, "ND")) {
            output.StartElementContentUnchecked();
            // This path leaves the address path at its fourth step (20 instead of 24, 25) and ends
            // at 87.
            output.WriteStringUnchecked(FirstPathValue(runtime, context, new int[] { 16, 17, 18, 20, 87 }));
        }
        output.WriteEndElement();

        // The arguments are passed in the reverse of bb's own parameter order, starting with
        // codiceEsenzione and ending with nome_prodotto.
        bc(runtime, context, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, scheda_ammissione, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione, versione_prodotto, nome_prodotto);
    }

    /// <summary>
    /// Opens an element and repeats the same eight namespace declarations on it. Callers must then
    /// call StartElementContentUnchecked before writing content and WriteEndElement to close it.
    /// </summary>
    private static void StartResultElement(XmlQueryOutput output, string localName) {
        output.WriteStartElementLocalName(localName);
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
    }

    private static string AddressFieldValue(XmlQueryRuntime runtime, XPathNavigator context, int fieldNameIndex) {
        // Prepends the shared five-step address prefix, so index 26 gives the path {16, 17, 18,
        // 24, 25, 26}.
        return FirstPathValue(runtime, context, new int[] { 16, 17, 18, 24, 25, fieldNameIndex });
    }

    private static string FirstPathValue(XmlQueryRuntime runtime, XPathNavigator context, int[] path) {
        string value;
        return TryFindPathValue(runtime, context, path, 0, out value) ? value : "";
    }

    /// <summary>
    /// Iterates the context's child elements named path[level] in the namespace given by atomized
    /// name 1. At the last level it returns the first match's string value. Otherwise it recurses
    /// into each match in turn, so a branch missing the leaf falls through to the next sibling
    /// match instead of ending the search.
    /// </summary>
    private static bool TryFindPathValue(XmlQueryRuntime runtime, XPathNavigator context, int[] path, int level, out string value) {
        ElementContentIterator children = new ElementContentIterator();
        children.Create(context, runtime.GetAtomizedName(path[level]), runtime.GetAtomizedName(1));
        while (children.MoveNext()) {
            if (level == path.Length - 1) {
                value = children.Current.Value;
                return true;
            }
            if (TryFindPathValue(runtime, children.Current, path, level + 1, out value)) {
                return true;
            }
        }
        // Reached when no matching child, or none of their subtrees, yields the leaf. The null
        // value is always paired with false.
        value = null;
        return false;
    }
}
