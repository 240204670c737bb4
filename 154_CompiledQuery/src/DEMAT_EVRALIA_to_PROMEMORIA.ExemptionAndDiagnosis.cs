public static partial class DEMAT_EVRALIA_to_PROMEMORIA {
    private static void h(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context) {
        System.Xml.Xsl.Runtime.ElementContentIterator notExemptIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator notExemptCheckIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator exemptionCodeIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator prescriptionTypeIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator bandIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        output.WriteStartAttributeUnchecked("border-after-style");
        output.WriteStringUnchecked("solid");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-after-color");
        output.WriteStringUnchecked("black");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-after-width");
        output.WriteStringUnchecked("0.75pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("border-after-width.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-after");
        output.WriteStringUnchecked("1pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("padding-after.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("3pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("line-height");
        output.WriteStringUnchecked("1.0");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("1pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-before");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElement();
        runtime.StartRtfConstruction("file:///c:/Users/builder/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_EVRALIA_to_PROMEMORIA.xsl", out output);
        notExemptIterator.Create(context, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (notExemptIterator.MoveNext()) {
            if (string.Equals(notExemptIterator.Current.Value, "1")) {
                output.WriteStringUnchecked("NICHT BEFREIT");
                break;
            }
        }
        System.Xml.XPath.XPathNavigator exemptionDe = runtime.EndRtfConstruction(out output);
        bool notExempt = false;
        notExemptCheckIterator.Create(context, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (notExemptCheckIterator.MoveNext()) {
            if (string.Equals(notExemptCheckIterator.Current.Value, "1")) {
                notExempt = true;
                break;
            }
        }
        string exemptionText;
        if (notExempt) {
            exemptionText = "NON ESENTE";
        } else {
            exemptionCodeIterator.Create(context, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
            exemptionText = !exemptionCodeIterator.MoveNext() ? "" : exemptionCodeIterator.Current.Value;
        }
        System.Xml.XPath.XPathNavigator exemption = runtime.TextRtfConstruction(exemptionText, "file:///c:/Users/builder/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_EVRALIA_to_PROMEMORIA.xsl");
        output.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclaration("st1", "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclaration("svg", "http://www.w3.org/2000/svg");
        output.WriteNamespaceDeclaration("rx", "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclaration("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclaration("aml", "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclaration("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.WriteNamespaceDeclaration("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("116.1pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("125.15pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("3");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("111.75pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("4");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("161.25pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        z(runtime, context, exemption, exemptionDe);
        output.WriteEndElement();
        output.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclaration("st1", "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclaration("svg", "http://www.w3.org/2000/svg");
        output.WriteNamespaceDeclaration("rx", "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclaration("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclaration("aml", "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclaration("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.WriteNamespaceDeclaration("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("6cm");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("3cm");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("3");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        x(runtime, context, exemption, exemptionDe);
        output.WriteEndElement();
        prescriptionTypeIterator.Create(context, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
        System.Xml.XPath.XPathNavigator prescriptionType = runtime.TextRtfConstruction(!prescriptionTypeIterator.MoveNext() ? "" : prescriptionTypeIterator.Current.Value, "file:///c:/Users/builder/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_EVRALIA_to_PROMEMORIA.xsl");
        System.Xml.XPath.XPathNavigator prescriptionHeader = runtime.TextRtfConstruction(!string.Equals(prescriptionType.Value, "F") ? "PRESCRIZIONE VALIDA 180 GIORNI AI FINI DELLA PRENOTAZIONE" : "PRESCRIZIONE", "file:///c:/Users/builder/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_EVRALIA_to_PROMEMORIA.xsl");
        bandIterator.Create(context, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
        System.Xml.XPath.XPathNavigator isBandC = runtime.TextRtfConstruction(!System.Xml.Xsl.Runtime.XsltFunctions.Contains(!bandIterator.MoveNext() ? "" : bandIterator.Current.Value, "|") ? "false" : "true", "file:///c:/Users/builder/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_EVRALIA_to_PROMEMORIA.xsl");
        i(runtime, context, prescriptionHeader, prescriptionType, isBandC, exemption, exemptionDe);
    }
    private static void i(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator intestazionePrescrizione, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator is_fascia_c, System.Xml.XPath.XPathNavigator esenzione, System.Xml.XPath.XPathNavigator esenzioneDE) {
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence diagnosisNodes =
        default(System.Xml.Xsl.Runtime.XmlQueryNodeSequence);
        System.Xml.Xsl.Runtime.ElementContentIterator diagnosisNodeIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator typeIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator descriptionCheckIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator codeCheckIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator diagnosisValueIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator codeDashIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator codeValueIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator descriptionValueIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator joinedDescriptionIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.ElementContentIterator plainDescriptionIterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.XPath.XPathNavigator headerDe = runtime.TextRtfConstruction(!string.Equals(tipo_impegnativa.Value, "F") ? "Verschreibung gültig für 180 Tage hinsichtlich der Vormerkung" : "VERSCHREIBUNG", "file:///c:/Users/builder/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_EVRALIA_to_PROMEMORIA.xsl");
        output.WriteStartElement("fo", "table", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclaration("st1", "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclaration("svg", "http://www.w3.org/2000/svg");
        output.WriteNamespaceDeclaration("rx", "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclaration("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclaration("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclaration("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclaration("aml", "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclaration("w10", "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclaration("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.WriteNamespaceDeclaration("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("start-indent");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("446.8pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("2");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("35.4pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("column-number");
        output.WriteStringUnchecked("3");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("column-width");
        output.WriteStringUnchecked("62.05pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "table-column", "http://www.w3.org/1999/XSL/Format");
        p(runtime, context, headerDe, esenzioneDE, esenzione, is_fascia_c, tipo_impegnativa, intestazionePrescrizione);
        output.WriteEndElement();
        output.WriteStartElement("fo", "block", "http://www.w3.org/1999/XSL/Format");
        output.WriteNamespaceDeclarationUnchecked("st1", "urn:schemas-microsoft-com:office:smarttags");
        output.WriteNamespaceDeclarationUnchecked("svg", "http://www.w3.org/2000/svg");
        output.WriteNamespaceDeclarationUnchecked("rx", "http://www.renderx.com/XSL/Extensions");
        output.WriteNamespaceDeclarationUnchecked("o", "urn:schemas-microsoft-com:office:office");
        output.WriteNamespaceDeclarationUnchecked("v", "urn:schemas-microsoft-com:vml");
        output.WriteNamespaceDeclarationUnchecked("wx", "http://schemas.microsoft.com/office/word/2003/auxHint");
        output.WriteNamespaceDeclarationUnchecked("aml", "http://schemas.microsoft.com/aml/2001/core");
        output.WriteNamespaceDeclarationUnchecked("w10", "urn:schemas-microsoft-com:office:word");
        output.WriteNamespaceDeclarationUnchecked("dt", "uuid:C2F41010-65B3-11d1-A29F-00AA00C14882");
        output.WriteNamespaceDeclarationUnchecked("w", "http://schemas.microsoft.com/office/word/2003/wordml");
        output.WriteStartAttributeUnchecked("space-before");
        output.WriteStringUnchecked("1pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("space-after.conditionality");
        output.WriteStringUnchecked("retain");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("line-height");
        output.WriteStringUnchecked("1.3190500000000002");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-family");
        output.WriteStringUnchecked("Helvetica");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("language");
        output.WriteStringUnchecked("IT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStringUnchecked("DIAGNOSTISCHE AKBLÄRUNG/QUESITO DIAGNOSTICO:");
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("font-size");
        output.WriteStringUnchecked("7pt");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("font-style");
        output.WriteStringUnchecked("italic");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        output.WriteStartAttributeUnchecked("leader-length");
        output.WriteStringUnchecked("0pt");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
        runtime.StartRtfConstruction("file:///c:/Users/builder/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_EVRALIA_to_PROMEMORIA.xsl", out output);
        diagnosisNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(diagnosisNodes);
        diagnosisNodeIterator.Create(context, runtime.GetAtomizedName(9), runtime.GetAtomizedName(1));
        while (diagnosisNodeIterator.MoveNext()) {
            diagnosisNodes.AddClone(diagnosisNodeIterator.Current);
        }
        doReplace(runtime, diagnosisNodes, ".", "");
        System.Xml.XPath.XPathNavigator diagnosisText = runtime.EndRtfConstruction(out output);
        bool isType160 = false;
        typeIterator.Create(context, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
        while (typeIterator.MoveNext()) {
            if (string.Equals(typeIterator.Current.Value, "160")) {
                isType160 = true;
                break;
            }
        }
        if (isType160) {
            if (!string.Equals(diagnosisText.Value, "")) {
                joinedDescriptionIterator.Create(context, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                output.WriteStringUnchecked(string.Concat(diagnosisText.Value, " - ", !joinedDescriptionIterator.MoveNext() ? "" : joinedDescriptionIterator.Current.Value));
            }
            if (string.Equals(diagnosisText.Value, "")) {
                plainDescriptionIterator.Create(context, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                output.WriteStringUnchecked(string.Concat(!plainDescriptionIterator.MoveNext() ? "" : plainDescriptionIterator.Current.Value, " "));
            }
        } else {
            bool hasDescription = false;
            descriptionCheckIterator.Create(context, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (descriptionCheckIterator.MoveNext()) {
                if (!string.Equals(descriptionCheckIterator.Current.Value, "")) {
                    hasDescription = true;
                    break;
                }
            }
            string questionText;
            if (hasDescription) {
                descriptionValueIterator.Create(context, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                questionText = !descriptionValueIterator.MoveNext() ? "" : descriptionValueIterator.Current.Value;
            } else {
                bool hasCode = false;
                codeCheckIterator.Create(context, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                while (codeCheckIterator.MoveNext()) {
                    if (!string.Equals(codeCheckIterator.Current.Value, "")) {
                        hasCode = true;
                        break;
                    }
                }
                if (hasCode) {
                    bool isDash = false;
                    codeDashIterator.Create(context, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                    while (codeDashIterator.MoveNext()) {
                        if (string.Equals(codeDashIterator.Current.Value, "-")) {
                            isDash = true;
                            break;
                        }
                    }
                    if (isDash) {
                        questionText = "";
                    } else {
                        codeValueIterator.Create(context, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                        questionText = !codeValueIterator.MoveNext() ? "" : codeValueIterator.Current.Value;
                    }
                } else {
                    diagnosisValueIterator.Create(context, runtime.GetAtomizedName(9), runtime.GetAtomizedName(1));
                    questionText = !diagnosisValueIterator.MoveNext() ? "" : diagnosisValueIterator.Current.Value;
                }
            }
            output.WriteStringUnchecked(questionText);
        }
        output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
        output.WriteEndElement();
        j(runtime, context, headerDe, esenzioneDE, esenzione, is_fascia_c, tipo_impegnativa, intestazionePrescrizione);
    }
}
