/*
 * Writes an XSL-FO table body with one row of four labelled cells, using the XSLT runtime's output
 * writer and values taken from children of the current node. m opens the body and the row, then
 * fills three cells: a numeric total labelled N.CONFEZIONI/PRESTAZIONI, a TIPO RICETTA text and a
 * DATA value rebuilt from a date string. It then calls n, which forwards to o to write the fourth
 * cell, CODICE FISCALE DEL MEDICO. m closes the row and body only after o returns, and that order
 * is what places the fourth cell inside the same row. Every cell repeats the same padding, block,
 * font and leader markup; only the label and value differ.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class DEMAT_MELSARIX_to_PROMEMORIA
{
	/// <summary>
	/// Emits the table body and its single row. current is the context node whose children supply
	/// every value here; the four trailing navigators are handed on through n to o. For each
	/// element, the start tag, then its attributes, then its content must be written in that order,
	/// because the writer expects every attribute before StartElementContentUnchecked is called.
	/// </summary>
	private static void m(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator intestazionePrescrizione, XPathNavigator esenzione, XPathNavigator is_fascia_c, XPathNavigator tipo_impegnativa)
	{
		// Accumulates the XPath sum of quantity values. It is declared at the top but only reset
		// with Create just before the nested loops, so any further use would need another Create
		// first.
		DoubleAggregator packageTotal = new DoubleAggregator();
		XmlQueryOutput output = runtime.Output;
		// The checked WriteStartElement opens the outermost element; its namespace declarations
		// and the two indent attributes must follow it and precede the row element.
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
		// Opens the row that receives all four cells; it stays open until the first of the two
		// closing WriteEndElement calls at the end of the method.
		output.WriteStartElement("fo", "table-row", "http://www.w3.org/1999/XSL/Format");
		output.StartElementContentUnchecked();
		// First cell: a label written in 8pt, then the summed quantities written in 9pt.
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
		// Marks the end of the cell's attributes; after this call only child content can be
		// written to the cell.
		output.StartElementContentUnchecked();
		output.WriteStartElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("space-after");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("space-after.conditionality");
		output.WriteStringUnchecked("retain");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("line-height");
		output.WriteStringUnchecked("1.2");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("font-family");
		output.WriteStringUnchecked("Helvetica");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("font-size");
		output.WriteStringUnchecked("8pt");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("language");
		output.WriteStringUnchecked("IT");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("font-size");
		output.WriteStringUnchecked("8pt");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		// An empty leader of zero length comes before each label and each value text, in this cell
		// and in every other cell.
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
		output.WriteStringUnchecked("9pt");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("leader-length");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		// Resets the aggregator before summing; if nothing matches, the total stays 0 and the cell
		// shows "0".
		packageTotal.Create();
		ElementContentIterator prescriptionIterator = default(ElementContentIterator);
		// Three nested child walks, each matching an atomized local name and atomized namespace
		// name 1. The first takes children named 23 of current, the second their children named
		// 24, and the third their children named 25. Only name-25 values reached at that third
		// level are added, so elements with those names at other depths are ignored.
		prescriptionIterator.Create(current, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
		while (prescriptionIterator.MoveNext())
		{
			ElementContentIterator itemIterator = default(ElementContentIterator);
			itemIterator.Create(prescriptionIterator.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
			while (itemIterator.MoveNext())
			{
				ElementContentIterator quantityIterator = default(ElementContentIterator);
				quantityIterator.Create(itemIterator.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
				while (quantityIterator.MoveNext())
				{
					// Each value is converted by XPath number rules. Text that is not a number
					// becomes NaN, and a single NaN turns the whole sum into NaN, which the cell
					// then shows as "NaN". For values "2", "1.5" and "3" the total is 6.5.
					packageTotal.Sum(XsltConvert.ToDouble(quantityIterator.Current.Value));
				}
			}
		}
		// Formats with XPath number-to-string rules, so a whole total such as 6 prints as "6", not
		// "6.0".
		output.WriteStringUnchecked(XsltConvert.ToString(packageTotal.SumResult));
		output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
		// The second cell's value depends on the children named 2; this scan stops at the first
		// one whose string value is empty.
		bool hasEmptyValue = false;
		ElementContentIterator ssnCheckIterator = default(ElementContentIterator);
		ssnCheckIterator.Create(current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
		while (ssnCheckIterator.MoveNext())
		{
			if (string.Equals(ssnCheckIterator.Current.Value, ""))
			{
				hasEmptyValue = true;
				break;
			}
		}
		string tipoRicettaText;
		// If any name-2 child is empty, the fixed text "Assist.SSN" is used; otherwise the first
		// name-2 child's value is used. When there is no name-2 child at all, the flag stays false
		// and the text becomes the empty string, not "Assist.SSN".
		if (hasEmptyValue)
		{
			tipoRicettaText = "Assist.SSN";
		}
		else
		{
			ElementContentIterator ssnIterator = default(ElementContentIterator);
			ssnIterator.Create(current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
			tipoRicettaText = (ssnIterator.MoveNext() ? ssnIterator.Current.Value : "");
		}
		// Wraps the chosen text in a text-only result tree fragment. Its Value is read back for
		// the cell below, and the same navigator is passed on to n and o.
		XPathNavigator tipoAssistitoRicetta = runtime.TextRtfConstruction(tipoRicettaText, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/DEMAT_MELSARIX_to_PROMEMORIA.xsl");
		// Second cell: the TIPO RICETTA label followed by the text chosen above.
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
		output.WriteStringUnchecked("1.2");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("font-family");
		output.WriteStringUnchecked("Helvetica");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("font-size");
		output.WriteStringUnchecked("8pt");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("language");
		output.WriteStringUnchecked("IT");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("font-size");
		output.WriteStringUnchecked("8pt");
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
		output.WriteStringUnchecked("9pt");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("leader-length");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		// Writes the fragment's string value, which equals tipoRicettaText.
		output.WriteStringUnchecked(tipoAssistitoRicetta.Value);
		output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
		// Third cell: the DATA label and a value reordered from the first child named 26.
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
		output.WriteStringUnchecked("1.2");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("font-family");
		output.WriteStringUnchecked("Helvetica");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("font-size");
		output.WriteStringUnchecked("8pt");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("language");
		output.WriteStringUnchecked("IT");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("font-size");
		output.WriteStringUnchecked("8pt");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("leader-length");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		output.WriteStringUnchecked("DATA:");
		output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("font-size");
		output.WriteStringUnchecked("9pt");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("leader-length");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		// Builds the date from three substrings of that element's value. Each substring is read
		// through its own fresh iterator, which takes only the first child named 26.
		StringConcat dateText = default(StringConcat);
		dateText.Clear();
		ElementContentIterator dayIterator = default(ElementContentIterator);
		dayIterator.Create(current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
		// XPath substring positions are 1-based. For a value shaped YYYY-MM-DD, the three calls
		// take characters 9–10, 6–7 and 1–4, giving DD/MM/YYYY. A missing element yields empty
		// pieces and a short value yields partial ones, down to just "//" when nothing is found.
		dateText.Concat(XsltFunctions.Substring(dayIterator.MoveNext() ? dayIterator.Current.Value : "", 9.0, 2.0));
		dateText.Concat("/");
		ElementContentIterator monthIterator = default(ElementContentIterator);
		monthIterator.Create(current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
		dateText.Concat(XsltFunctions.Substring(monthIterator.MoveNext() ? monthIterator.Current.Value : "", 6.0, 2.0));
		dateText.Concat("/");
		ElementContentIterator yearIterator = default(ElementContentIterator);
		yearIterator.Create(current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
		dateText.Concat(XsltFunctions.Substring(yearIterator.MoveNext() ? yearIterator.Current.Value : "", 1.0, 4.0));
		// The concatenated date goes out as a single text node inside the 9pt inline.
		output.WriteStringUnchecked(dateText.GetResult());
		output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
		// Writes the fourth cell while the row is still open. The navigators are passed in a
		// different order from o's parameters, and n puts them back into o's order.
		n(runtime, current, tipoAssistitoRicetta, tipo_impegnativa, is_fascia_c, esenzione, intestazionePrescrizione);
		// These two calls close the row and then the table body opened at the start; the cell
		// written by o is closed inside o itself.
		output.WriteEndElement();
		output.WriteEndElement();
	}

	/// <summary>
	/// Passes every argument on to o, reordering the navigator parameters to match o's signature;
	/// it writes no output of its own.
	/// </summary>
	private static void n(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator tipoAssistitoRicetta, XPathNavigator tipo_impegnativa, XPathNavigator is_fascia_c, XPathNavigator esenzione, XPathNavigator intestazionePrescrizione)
	{
		o(runtime, current, tipoAssistitoRicetta, intestazionePrescrizione, esenzione, is_fascia_c, tipo_impegnativa);
	}

	/// <summary>
	/// Writes one complete table cell, opening it with the checked WriteStartElement and its own
	/// namespace declarations and closing it with WriteEndElement before returning. Callers must
	/// therefore have a table row open when they call it.
	/// </summary>
	private static void o(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator tipoAssistitoRicetta, XPathNavigator intestazionePrescrizione, XPathNavigator esenzione, XPathNavigator is_fascia_c, XPathNavigator tipo_impegnativa)
	{
		XmlQueryOutput output = runtime.Output;
		output.WriteStartElement("fo", "table-cell", "http://www.w3.org/1999/XSL/Format");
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
		output.WriteStringUnchecked("1.2");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("font-family");
		output.WriteStringUnchecked("Helvetica");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("font-size");
		output.WriteStringUnchecked("8pt");
		output.WriteEndAttributeUnchecked();
		output.WriteStartAttributeUnchecked("language");
		output.WriteStringUnchecked("IT");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("font-size");
		output.WriteStringUnchecked("8pt");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("leader-length");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		// Label text for the doctor's fiscal code cell, written in 8pt like the other labels.
		output.WriteStringUnchecked("CODICE FISCALE DEL MEDICO:");
		output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("font-size");
		output.WriteStringUnchecked("9pt");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteStartElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		output.WriteStartAttributeUnchecked("leader-length");
		output.WriteStringUnchecked("0pt");
		output.WriteEndAttributeUnchecked();
		output.StartElementContentUnchecked();
		output.WriteEndElementUnchecked("fo", "leader", "http://www.w3.org/1999/XSL/Format");
		// The value comes from the children named 27 if any of them has non-empty text; otherwise
		// it comes from the children named 28.
		bool hasPrimaryValue = false;
		ElementContentIterator primaryCheckIterator = default(ElementContentIterator);
		primaryCheckIterator.Create(current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
		while (primaryCheckIterator.MoveNext())
		{
			// The scan stops at the first name-27 child whose string value is not empty.
			if (!string.Equals(primaryCheckIterator.Current.Value, ""))
			{
				hasPrimaryValue = true;
				break;
			}
		}
		string codiceFiscale;
		if (hasPrimaryValue)
		{
			// A new iterator reads the first name-27 child in document order and writes its value.
			ElementContentIterator primaryIterator = default(ElementContentIterator);
			primaryIterator.Create(current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
			codiceFiscale = (primaryIterator.MoveNext() ? primaryIterator.Current.Value : "");
		}
		else
		{
			// Fallback: the first child named 28, or the empty string when there is none, in which
			// case the cell shows only its label.
			ElementContentIterator fallbackIterator = default(ElementContentIterator);
			fallbackIterator.Create(current, runtime.GetAtomizedName(28), runtime.GetAtomizedName(1));
			codiceFiscale = (fallbackIterator.MoveNext() ? fallbackIterator.Current.Value : "");
		}
		output.WriteStringUnchecked(codiceFiscale);
		output.WriteEndElementUnchecked("fo", "inline", "http://www.w3.org/1999/XSL/Format");
		output.WriteEndElementUnchecked("fo", "block", "http://www.w3.org/1999/XSL/Format");
		// Closes the cell opened at the top of this method; m closes the row and the body after
		// this returns.
		output.WriteEndElement();
	}
}
