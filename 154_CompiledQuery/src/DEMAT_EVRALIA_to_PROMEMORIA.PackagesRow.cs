using System.CodeDom.Compiler;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;


public static partial class DEMAT_EVRALIA_to_PROMEMORIA
{
	private static void m(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator intestazionePrescrizioneTedesco, XPathNavigator esenzioneDE, XPathNavigator esenzione, XPathNavigator is_fascia_c, XPathNavigator tipo_impegnativa, XPathNavigator intestazionePrescrizione)
	{
		XmlQueryOutput output = runtime.Output;
		output.WriteStartElement("fo", "table-body", "http://www.w3.org/1999/XSL/Format");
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
		output.WriteStartAttributeUnchecked("start-indent");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("end-indent");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
		output.StartElementContentUnchecked();
		output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("padding-top");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("padding-left");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("padding-bottom");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("padding-right");
		output.WriteStringUnchecked("0pt");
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
		output.WriteStringUnchecked("NR PACKUNGEN/LEISTUNGEN:");
		output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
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
		output.WriteStringUnchecked("N.CONFEZIONI/PRESTAZIONI:");
		output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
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
		XmlQueryOutput xmlQueryOutput = output;
		DoubleAggregator doubleAggregator = new DoubleAggregator();
		doubleAggregator.Create();
		ElementContentIterator iterPV = new ElementContentIterator();
		iterPV.Create(context, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
		while (iterPV.MoveNext())
		{
			ElementContentIterator iterMES = new ElementContentIterator();
			iterMES.Create(iterPV.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
			while (iterMES.MoveNext())
			{
				ElementContentIterator iterMEM = new ElementContentIterator();
				iterMEM.Create(iterMES.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
				while (iterMEM.MoveNext())
				{
					double num = XsltConvert.ToDouble(iterMEM.Current.Value);
					doubleAggregator.Sum(num);
				}
			}
		}
		xmlQueryOutput.WriteStringUnchecked(XsltConvert.ToString(doubleAggregator.SumResult));
		output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
		XmlQueryRuntime queryRuntime = runtime;
		bool hasEmptyValue = false;
		ElementContentIterator iterST0 = new ElementContentIterator();
		iterST0.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
		while (iterST0.MoveNext())
		{
			if (string.Equals(iterST0.Current.Value, ""))
			{
				hasEmptyValue = true;
				break;
			}
		}
		string assistitoSSN;
		if (hasEmptyValue)
		{
			assistitoSSN = "Assist.SSN";
		}
		else
		{
			ElementContentIterator iterST1 = new ElementContentIterator();
			iterST1.Create(context, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
			assistitoSSN = (iterST1.MoveNext() ? iterST1.Current.Value : "");
		}
		string str = "file:///c:/Users/developer/source/repos/MilleCommons/MilleCommons.Utility/Sources/DEMAT_EVRALIA_to_PROMEMORIA.xsl";
		XPathNavigator xpathNavigator = queryRuntime.TextRtfConstruction(assistitoSSN, str);
		output.WriteStartElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("padding-top");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("padding-left");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("padding-bottom");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("padding-right");
		output.WriteStringUnchecked("0pt");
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
		output.WriteStringUnchecked("ART DER VERSCHREIBUNG:");
		output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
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
		output.WriteStringUnchecked("TIPO RICETTA:");
		output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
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
		output.WriteStringUnchecked(xpathNavigator.Value);
		output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
		DEMAT_EVRALIA_to_PROMEMORIA.n(runtime, context, xpathNavigator, intestazionePrescrizione, tipo_impegnativa, is_fascia_c, esenzione, esenzioneDE, intestazionePrescrizioneTedesco);
		output.WriteEndElement();
		output.WriteEndElement();
	}

	private static void n(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator tipoAssistitoRicetta, XPathNavigator intestazionePrescrizione, XPathNavigator tipo_impegnativa, XPathNavigator is_fascia_c, XPathNavigator esenzione, XPathNavigator esenzioneDE, XPathNavigator intestazionePrescrizioneTedesco)
	{
		DEMAT_EVRALIA_to_PROMEMORIA.o(runtime, context, tipoAssistitoRicetta, intestazionePrescrizioneTedesco, esenzioneDE, esenzione, is_fascia_c, tipo_impegnativa, intestazionePrescrizione);
	}
}
