/*
 * Writes the TestoLibero, DescrTestoLiberoNote and NonSost elements for one prescription line,
 * then builds a small result-tree fragment holding a code and passes it on. The fragment is empty
 * unless non_sostituibile is "si". When it is, the code comes from the first element along a fixed
 * four-level path from the document root. A marker-based extraction is tried only for codRegione
 * "180", with a position-based substring as the fallback. The main output is redirected into the
 * fragment between StartRtfConstruction and EndRtfConstruction, and the finished fragment goes to
 * ch with almost every parameter forwarded.
 */
using System;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.CodeDom.Compiler;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX
{
	/// <summary>
	/// Of its parameters only runtime, current, tipo_impegnativa, nota_accertamento_qta,
	/// descrizione, non_sostituibile and codRegione are read here; all others go unchanged to ch,
	/// in a different order.
	/// </summary>
	private static void cg(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator descrizione, XPathNavigator nota_accertamento, XPathNavigator nota_accertamento_qta, XPathNavigator solo_principio_attivo, XPathNavigator motivo_per_non_sostituibile, XPathNavigator non_sostituibile, IList<XPathNavigator> nome_prescrizione, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator io_id_prescrizione, XPathNavigator nota_cuf, double num_riga, XPathNavigator nota_cuf_2, XPathNavigator nota_cuf_1, XPathNavigator marca_urg, XPathNavigator diagnosiConRao, XPathNavigator farmaci_stampa_icd9, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_lista_56, XPathNavigator opzione_icd9, XPathNavigator codEsenzione, XPathNavigator referring_doctor_contratto, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator motivo, XPathNavigator codice_pacc, XPathNavigator testata_2, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator marca_r, XPathNavigator diagnosi, XPathNavigator urgenza, XPathNavigator marca_sra_s, XPathNavigator marca_sra_r, XPathNavigator marca_sra, XPathNavigator marca_urg_b, XPathNavigator marca_urg_d, XPathNavigator marca_urg_p, XPathNavigator marca_urg_u, XPathNavigator catalog, XPathNavigator numero_nota, XPathNavigator numero_sedute)
	{
		// Three sets of iterators and navigators, one per lookup, each walking the same
		// root-to-leaf element path.
		ElementContentIterator checkLevel1 = default(ElementContentIterator);
		XPathNavigator checkNavigator = default(XPathNavigator);
		ElementContentIterator checkLevel2 = default(ElementContentIterator);
		ElementContentIterator checkLevel3 = default(ElementContentIterator);
		ElementContentIterator checkLevel4 = default(ElementContentIterator);
		ElementContentIterator codeLevel1 = default(ElementContentIterator);
		XPathNavigator codeNavigator = default(XPathNavigator);
		ElementContentIterator codeLevel2 = default(ElementContentIterator);
		ElementContentIterator codeLevel3 = default(ElementContentIterator);
		ElementContentIterator codeLevel4 = default(ElementContentIterator);
		ElementContentIterator fallbackLevel1 = default(ElementContentIterator);
		XPathNavigator fallbackNavigator = default(XPathNavigator);
		ElementContentIterator fallbackLevel2 = default(ElementContentIterator);
		ElementContentIterator fallbackLevel3 = default(ElementContentIterator);
		ElementContentIterator fallbackLevel4 = default(ElementContentIterator);
		// Local copy of the main writer; it is reassigned to the fragment writer by the out
		// parameter of StartRtfConstruction.
		XmlQueryOutput output = runtime.Output;
		// Both branches emit TestoLibero as an empty element; they differ only in whether
		// DescrTestoLiberoNote gets text.
		if (string.Equals(tipo_impegnativa.Value, "F"))
		{
			output.WriteStartElementLocalName("TestoLibero");
			output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools-vendor.example/xslt-tools");
			output.WriteEndElement();
			output.WriteStartElementLocalName("DescrTestoLiberoNote");
			output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools-vendor.example/xslt-tools");
			output.WriteEndElement();
		}
		else
		{
			output.WriteStartElementLocalName("TestoLibero");
			output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools-vendor.example/xslt-tools");
			output.WriteEndElement();
			output.WriteStartElementLocalName("DescrTestoLiberoNote");
			output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools-vendor.example/xslt-tools");
			output.StartElementContentUnchecked();
			// The text is nota_accertamento_qta followed by descrizione, capped at 256 characters.
			// For a 300-character concatenation, XPath substring from position 1 with length 252
			// keeps 252 characters and " ..." adds 4, giving exactly 256.
			output.WriteStringUnchecked((string.Concat(nota_accertamento_qta.Value, descrizione.Value).Length <= 256) ? string.Concat(nota_accertamento_qta.Value, descrizione.Value) : string.Concat(XsltFunctions.Substring(string.Concat(nota_accertamento_qta.Value, descrizione.Value), 1.0, 252.0), " ..."));
			output.WriteEndElement();
		}
		// NonSost always appears, holding "1" only when non_sostituibile is "si" and empty
		// otherwise.
		if (string.Equals(non_sostituibile.Value, "si"))
		{
			output.WriteStartElementLocalName("NonSost");
			output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools-vendor.example/xslt-tools");
			output.StartElementContentUnchecked();
			output.WriteStringUnchecked("1");
			output.WriteEndElement();
		}
		else
		{
			output.WriteStartElementLocalName("NonSost");
			output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools-vendor.example/xslt-tools");
			output.WriteEndElement();
		}
		// The call to ch uses these references, taken before output is redirected into the
		// fragment.
		XmlQueryRuntime savedRuntime = runtime;
		XPathNavigator savedCurrent = current;
		// From here until EndRtfConstruction every write goes into a result-tree fragment instead
		// of the main output.
		runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
		if (string.Equals(non_sostituibile.Value, "si"))
		{
			// Captures the fragment writer so the code string can be written after the lookups
			// finish.
			XmlQueryOutput fragmentOutput = output;
			string codeText = null;
			// The marker-based extraction is attempted only for this region code; otherwise
			// codeText stays null and the fallback runs.
			if (string.Equals(codRegione.Value, "180"))
			{
				checkNavigator = SyncToNavigator(checkNavigator, current);
				checkNavigator.MoveToRoot();
				checkLevel1.Create(checkNavigator, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
				string checkValue = "";
				bool checkFound = false;
				// The nested loops walk child elements named by atomized names 5, 0, 2 and 49 in
				// document order and stop every level at the first leaf found. If no leaf exists,
				// checkValue stays "".
				while (!checkFound && checkLevel1.MoveNext())
				{
					checkLevel2.Create(checkLevel1.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
					while (!checkFound && checkLevel2.MoveNext())
					{
						checkLevel3.Create(checkLevel2.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
						while (!checkFound && checkLevel3.MoveNext())
						{
							checkLevel4.Create(checkLevel3.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
							if (checkLevel4.MoveNext())
							{
								checkValue = checkLevel4.Current.Value;
								checkFound = true;
							}
						}
					}
				}
				// The marker " *" must be present, or this branch leaves codeText null.
				if (XsltFunctions.Contains(checkValue, " *"))
				{
					codeNavigator = SyncToNavigator(codeNavigator, current);
					codeNavigator.MoveToRoot();
					codeLevel1.Create(codeNavigator, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
					string codeValue = "";
					bool codeFound = false;
					while (!codeFound && codeLevel1.MoveNext())
					{
						codeLevel2.Create(codeLevel1.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
						while (!codeFound && codeLevel2.MoveNext())
						{
							codeLevel3.Create(codeLevel2.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
							while (!codeFound && codeLevel3.MoveNext())
							{
								codeLevel4.Create(codeLevel3.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
								if (codeLevel4.MoveNext())
								{
									codeValue = codeLevel4.Current.Value;
									codeFound = true;
								}
							}
						}
					}
					// Takes the text after the first " *" and drops its first five characters,
					// since XPath substring starts at position 6. Example: "AB *12345XYZ" gives
					// "12345XYZ", then "XYZ".
					codeText = XsltFunctions.Substring(XsltFunctions.SubstringAfter(codeValue, " *"), 6.0);
				}
			}
			// Null means either the region is not "180" or the leaf value lacks the marker.
			if (codeText == null)
			{
				fallbackNavigator = SyncToNavigator(fallbackNavigator, current);
				fallbackNavigator.MoveToRoot();
				fallbackLevel1.Create(fallbackNavigator, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
				string fallbackValue = "";
				bool fallbackFound = false;
				while (!fallbackFound && fallbackLevel1.MoveNext())
				{
					fallbackLevel2.Create(fallbackLevel1.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
					while (!fallbackFound && fallbackLevel2.MoveNext())
					{
						fallbackLevel3.Create(fallbackLevel2.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
						while (!fallbackFound && fallbackLevel3.MoveNext())
						{
							fallbackLevel4.Create(fallbackLevel3.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
							if (fallbackLevel4.MoveNext())
							{
								fallbackValue = fallbackLevel4.Current.Value;
								fallbackFound = true;
							}
						}
					}
				}
				// Drops the first two characters of the leaf value. Example: "AB123" gives "123".
				// A missing leaf yields "", so codeText is never null when written.
				codeText = XsltFunctions.Substring(fallbackValue, 3.0);
			}
			fragmentOutput.WriteStringUnchecked(codeText);
		}
		// EndRtfConstruction returns the finished fragment and restores output to the main writer
		// before ch runs with the saved runtime and current node.
		ch(savedRuntime, savedCurrent, runtime.EndRtfConstruction(out output), numero_sedute, numero_nota, catalog, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, urgenza, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao, marca_urg, nota_cuf_1, nota_cuf_2, num_riga, nota_cuf, io_id_prescrizione, codice_nomenclatore_tariffario, nome_prescrizione, non_sostituibile, motivo_per_non_sostituibile, solo_principio_attivo, nota_accertamento_qta, nota_accertamento, descrizione);
	}
}
