/*
 * Builds the diagnosis part of an output record from an XSLT-style query runtime, writing the
 * DescrizioneDiagnosi, DataCompilazione, TipoVisita and DispReg elements in that order. bi first
 * builds two temporary result tree fragments: a list of row texts, used only when codRegione is
 * "060", and a "COD.DIAGNOSI:" code list. It combines them with the diagnosi text into the
 * description, then picks the compilation date by region. bi then calls bj, passing the first
 * fragment on as diagnosiConRao. bj writes the two fixed-position elements and hands every
 * parameter on to bk, which receives diagnosiConRao last.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX
{
	/// <summary>
	/// Writes DescrizioneDiagnosi and DataCompilazione to runtime.Output, then continues in bj. The
	/// parameters are passed on unchanged, except that the row-text fragment built here is added as
	/// an extra argument.
	/// </summary>
	private static void bi(XmlQueryRuntime runtime, XPathNavigator _Impegnativa_W, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator testata_2, XPathNavigator codice_pacc, XPathNavigator motivo, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator referring_doctor_contratto, XPathNavigator codEsenzione, XPathNavigator opzione_icd9, XPathNavigator farmaci_lista_56, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_stampa_icd9)
	{
		XmlQueryNodeSequence seq_rowdiagnosi = default(XmlQueryNodeSequence);
		ElementContentIterator iterator_impegnativa = default(ElementContentIterator);
		XPathNavigator nav_root = default(XPathNavigator);
		ElementContentIterator iterator_rdg = default(ElementContentIterator);
		ElementContentIterator iterator_rowdiagnosi = default(ElementContentIterator);
		ElementContentIterator iterator_testo_check = default(ElementContentIterator);
		ElementContentIterator iterator_testo_write = default(ElementContentIterator);
		ElementContentIterator iterator_testo_separator = default(ElementContentIterator);
		ElementContentIterator iterator_testo_separator_check = default(ElementContentIterator);
		ElementContentIterator iterator_codifiche = default(ElementContentIterator);
		XPathNavigator nav_parent = default(XPathNavigator);
		XPathNavigator nav_grandparent = default(XPathNavigator);
		ElementContentIterator iterator_ra = default(ElementContentIterator);
		ElementContentIterator iterator_cod_diagnosi = default(ElementContentIterator);
		XmlQueryNodeSequence seq_codici = default(XmlQueryNodeSequence);
		XPathNavigator nav_parent_codici = default(XPathNavigator);
		XPathNavigator nav_grandparent_codici = default(XPathNavigator);
		ElementContentIterator iterator_ra_codici = default(ElementContentIterator);
		ElementContentIterator iterator_cod_diagnosi_codici = default(ElementContentIterator);
		ElementContentIterator iterator_codice_diagnosi = default(ElementContentIterator);
		StringConcat concat_descrizione = default(StringConcat);
		ElementContentIterator iterator_impegnativa_data = default(ElementContentIterator);
		XPathNavigator nav_root_data = default(XPathNavigator);
		ElementContentIterator iterator_creatore_data = default(ElementContentIterator);
		ElementContentIterator iterator_data = default(ElementContentIterator);
		ElementContentIterator iterator_impegnativa_ora = default(ElementContentIterator);
		XPathNavigator nav_root_ora = default(XPathNavigator);
		ElementContentIterator iterator_creatore_ora = default(ElementContentIterator);
		ElementContentIterator iterator_ora = default(ElementContentIterator);
		ElementContentIterator iterator_data_prescrizione = default(ElementContentIterator);
		// output is reassigned by each Start/EndRtfConstruction pair, so every write goes to
		// whichever fragment or writer is current at that moment.
		XmlQueryOutput output = runtime.Output;
		// From here until EndRtfConstruction, writes go into a temporary fragment instead of the
		// real output; this fragment becomes nav_rtfds_DescrizioneDiagnosi.
		runtime.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
		if (string.Equals(codRegione.Value, "060"))
		{
			// Walks from the document root through three levels of named children and clones each
			// match into one sequence, in document order, so the loop below can tell the last row
			// by its count.
			seq_rowdiagnosi = XmlQueryNodeSequence.CreateOrReuse(seq_rowdiagnosi);
			XmlQueryNodeSequence seq_target = seq_rowdiagnosi;
			nav_root = SyncToNavigator(nav_root, _Impegnativa_W);
			nav_root.MoveToRoot();
			iterator_impegnativa.Create(nav_root, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
			while (iterator_impegnativa.MoveNext())
			{
				iterator_rdg.Create(iterator_impegnativa.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
				while (iterator_rdg.MoveNext())
				{
					iterator_rowdiagnosi.Create(iterator_rdg.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
					while (iterator_rowdiagnosi.MoveNext())
					{
						seq_target.AddClone(iterator_rowdiagnosi.Current);
						seq_target = seq_rowdiagnosi;
					}
				}
			}
			// For each row, the row text is written only if diagnosi does not already contain it.
			// The row's first named child supplies the text, and only its first 100 characters
			// (XPath positions 1 to 100) are tested. For example, with diagnosi "XYZ" and rows "A"
			// and "B", the fragment becomes "A - B"; if diagnosi contains "A", the fragment
			// becomes "B".
			int position_row = 0;
			// ---------------------------- Begin for-each block ---------------------------
			for (int index_row = 0; index_row < seq_rowdiagnosi.Count; index_row++)
			{
				XPathNavigator nav_row = seq_rowdiagnosi[index_row];
				position_row = position_row + 1;
				string diagnosi_text = diagnosi.Value;
				iterator_testo_check.Create(nav_row, runtime.GetAtomizedName(95), runtime.GetAtomizedName(1));
				// An empty or missing text gives an empty substring, which every string contains,
				// so such rows write nothing.
				if (!XsltFunctions.Contains(diagnosi_text, XsltFunctions.Substring((iterator_testo_check.MoveNext() ? iterator_testo_check.Current.Value : ""), 1d, 100d)))
				{
					XmlQueryOutput output_row = output;
					iterator_testo_write.Create(nav_row, runtime.GetAtomizedName(95), runtime.GetAtomizedName(1));
					output_row.WriteStringUnchecked((iterator_testo_write.MoveNext() ? iterator_testo_write.Current.Value : ""));
				}
				// position_row equals Count only on the final row, so no " - " follows the last
				// row.
				if (XsltConvert.ToDouble(position_row) != XsltConvert.ToDouble(seq_rowdiagnosi.Count))
				{
					iterator_testo_separator.Create(nav_row, runtime.GetAtomizedName(95), runtime.GetAtomizedName(1));
					while (iterator_testo_separator.MoveNext())
					{
						// Empty values are skipped. The first non-empty one decides the separator,
						// and the break stops after it.
						if (string.Equals(iterator_testo_separator.Current.Value, ""))
						{
							continue;
						}
						string diagnosi_text_next = diagnosi.Value;
						// This test restarts at the row's first named child, so it checks the same
						// text as the write test above rather than the non-empty value just found.
						iterator_testo_separator_check.Create(nav_row, runtime.GetAtomizedName(95), runtime.GetAtomizedName(1));
						if (!XsltFunctions.Contains(diagnosi_text_next, XsltFunctions.Substring((iterator_testo_separator_check.MoveNext() ? iterator_testo_separator_check.Current.Value : ""), 1d, 100d)))
						{
							output.WriteStringUnchecked(" - ");
						}
						break;
					}
				}
			}
			// ----------------------------- End for-each block ----------------------------
		}
		else
		{
			// For every other region the fragment stays empty, which sends the description into
			// the plain branch further down.
			output.WriteStringUnchecked("");
		}
		// Closes the fragment and restores output to the real writer before the element is opened.
		XPathNavigator nav_rtfds_DescrizioneDiagnosi = runtime.EndRtfConstruction(out output);
		// ---------------------------- End construct tree Rtf ---------------------------------
		// -------------------------- Starting construction new element --------------------------
		output.WriteStartElementLocalName("DescrizioneDiagnosi");
		output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
		output.StartElementContentUnchecked();
		// The element writer is captured here, before the second fragment swaps output, so the
		// final description lands inside DescrizioneDiagnosi once output is restored.
		XmlQueryOutput output_descrizione = output;
		runtime.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output);
		bool contiene_codifiche = false;
		// The code list is built only if at least one named child of _Impegnativa_W has the value
		// "1"; otherwise nav_rtfds_FRAZIONE is empty.
		iterator_codifiche.Create(_Impegnativa_W, runtime.GetAtomizedName(58), runtime.GetAtomizedName(1));
		while (iterator_codifiche.MoveNext())
		{
			if (string.Equals(iterator_codifiche.Current.Value, "1"))
			{
				contiene_codifiche = true;
				break;
			}
		}
		if (contiene_codifiche)
		{
			// Goes up two levels from _Impegnativa_W and counts code nodes two levels below that
			// ancestor. Counting stops once it passes 1, since only "more than one" matters. If
			// either parent move fails, the count stays 0 and nothing is written.
			int count_codici = 0;
			nav_parent = SyncToNavigator(nav_parent, _Impegnativa_W);
			if (nav_parent.MoveToParent())
			{
				nav_grandparent = SyncToNavigator(nav_grandparent, nav_parent);
				if (nav_grandparent.MoveToParent())
				{
					iterator_ra.Create(nav_grandparent, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
					// The inner break leaves only the inner loop; this condition ends the outer
					// one as well.
					while (count_codici <= 1 && iterator_ra.MoveNext())
					{
						iterator_cod_diagnosi.Create(iterator_ra.Current, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
						while (iterator_cod_diagnosi.MoveNext())
						{
							count_codici = count_codici + 1;
							if (count_codici > 1)
							{
								break;
							}
						}
					}
				}
			}
			// A single code is never listed; at least two matching nodes are required.
			if (count_codici > 1)
			{
				seq_codici = XmlQueryNodeSequence.CreateOrReuse(seq_codici);
				XmlQueryNodeSequence seq_codici_target = seq_codici;
				nav_parent_codici = SyncToNavigator(nav_parent_codici, _Impegnativa_W);
				if (nav_parent_codici.MoveToParent())
				{
					nav_grandparent_codici = SyncToNavigator(nav_grandparent_codici, nav_parent_codici);
					if (nav_grandparent_codici.MoveToParent())
					{
						iterator_ra_codici.Create(nav_grandparent_codici, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
						while (iterator_ra_codici.MoveNext())
						{
							iterator_cod_diagnosi_codici.Create(iterator_ra_codici.Current, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
							while (iterator_cod_diagnosi_codici.MoveNext())
							{
								seq_codici_target.AddClone(iterator_cod_diagnosi_codici.Current);
								seq_codici_target = seq_codici;
							}
						}
					}
				}

				int cnt_rowcodici = 0;
				for (int index_codice = 0; index_codice < seq_codici.Count; index_codice++)
				{
					XPathNavigator nav_codici = seq_codici[index_codice];
					cnt_rowcodici = cnt_rowcodici + 1;
					// The prefix is written once, before the first code. For example, codes "a",
					// "b" and "c" give "COD.DIAGNOSI:a-b-c".
					if (cnt_rowcodici == 1)
					{
						output.WriteStringUnchecked("COD.DIAGNOSI:");
					}
					XmlQueryOutput output_codice = output;
					iterator_codice_diagnosi.Create(nav_codici, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
					output_codice.WriteStringUnchecked((iterator_codice_diagnosi.MoveNext() ? iterator_codice_diagnosi.Current.Value : ""));
					// A "-" follows every code except the last, the same position-versus-count
					// test as the row loop.
					if (XsltConvert.ToDouble(cnt_rowcodici) != XsltConvert.ToDouble(seq_codici.Count))
					{
						output.WriteStringUnchecked("-");
					}
				}
			}
		}
		XPathNavigator nav_rtfds_FRAZIONE = runtime.EndRtfConstruction(out output);
		// ---------------------------- End construct tree Rtf ---------------------------
		// ---------------------- Starting ValueOf block --------------------
		string descrizione_diagnosi;
		// When codRegione is "060" and rows produced text, the description is rows + " - " +
		// diagnosi + " " + codes. For example, "A - B", "DIAG" and "" give "A - B - DIAG ". The
		// result keeps a trailing space when the code fragment is empty.
		if (string.Equals(codRegione.Value, "060") && !string.Equals(nav_rtfds_DescrizioneDiagnosi.Value, ""))
		{
			concat_descrizione.Clear();
			concat_descrizione.Concat(nav_rtfds_DescrizioneDiagnosi.Value);
			concat_descrizione.Concat(" - ");
			concat_descrizione.Concat(diagnosi.Value);
			concat_descrizione.Concat(" ");
			concat_descrizione.Concat(nav_rtfds_FRAZIONE.Value);
			descrizione_diagnosi = concat_descrizione.GetResult();
		}
		else
		{
			// In every other case the result is diagnosi, a space, and the code list, so the space
			// is present even when both fragments are empty.
			descrizione_diagnosi = string.Concat(diagnosi.Value, " ", nav_rtfds_FRAZIONE.Value);
		}
		output_descrizione.WriteStringUnchecked(descrizione_diagnosi);
		// ----------------------- End of ValueOf block ---------------------
		// -------------------------- End construction -------------------------
		output.WriteEndElement();
		// -------------------------- Starting construction new element --------------------------
		output.WriteStartElementLocalName("DataCompilazione");
		output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
		output.StartElementContentUnchecked();
		XmlQueryOutput output_data = output;
		// ---------------------- Starting ValueOf block --------------------
		string data_compilazione;
		// When codRegione is "200", the date and time each come from the first matching grandchild
		// under any root-level element, searched in document order.
		if (string.Equals(codRegione.Value, "200"))
		{
			nav_root_data = SyncToNavigator(nav_root_data, _Impegnativa_W);
			nav_root_data.MoveToRoot();
			iterator_impegnativa_data.Create(nav_root_data, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
			string data_value = "";
			bool data_found = false;
			// data_found ends the outer loop once a value is taken; the break alone would only
			// leave the inner loop.
			while (!data_found && iterator_impegnativa_data.MoveNext())
			{
				iterator_creatore_data.Create(iterator_impegnativa_data.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
				while (iterator_creatore_data.MoveNext())
				{
					iterator_data.Create(iterator_creatore_data.Current, runtime.GetAtomizedName(59), runtime.GetAtomizedName(1));
					if (iterator_data.MoveNext())
					{
						data_value = iterator_data.Current.Value;
						data_found = true;
						break;
					}
				}
			}
			// NormalizeSpace trims and collapses internal whitespace. A missing date yields "".
			string data_normalized = XsltFunctions.NormalizeSpace(data_value);
			string separator = " ";
			nav_root_ora = SyncToNavigator(nav_root_ora, _Impegnativa_W);
			nav_root_ora.MoveToRoot();
			iterator_impegnativa_ora.Create(nav_root_ora, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
			string ora_value = "";
			bool ora_found = false;
			while (!ora_found && iterator_impegnativa_ora.MoveNext())
			{
				iterator_creatore_ora.Create(iterator_impegnativa_ora.Current, runtime.GetAtomizedName(13), runtime.GetAtomizedName(1));
				while (iterator_creatore_ora.MoveNext())
				{
					iterator_ora.Create(iterator_creatore_ora.Current, runtime.GetAtomizedName(60), runtime.GetAtomizedName(1));
					if (iterator_ora.MoveNext())
					{
						ora_value = iterator_ora.Current.Value;
						ora_found = true;
						break;
					}
				}
			}
			// The result is date + " " + time. If neither is found, the result is a single space.
			data_compilazione = string.Concat(data_normalized, separator, XsltFunctions.NormalizeSpace(ora_value));
		}
		else
		{
			// Every other region uses the first named child of _Impegnativa_W with a fixed
			// midnight time appended. When that child is absent, the result is " 00:00:00".
			iterator_data_prescrizione.Create(_Impegnativa_W, runtime.GetAtomizedName(96), runtime.GetAtomizedName(1));
			data_compilazione = string.Concat((iterator_data_prescrizione.MoveNext() ? iterator_data_prescrizione.Current.Value : ""), " 00:00:00");
		}
		output_data.WriteStringUnchecked(data_compilazione);
		// ----------------------- End of ValueOf block ---------------------
		// -------------------------- End construction -------------------------
		output.WriteEndElement();
		// The row-text fragment goes in third position, where bj's signature names it
		// diagnosiConRao. The rest of the arguments are passed in bj's order, which differs from
		// bi's.
		bj(runtime, _Impegnativa_W, nav_rtfds_DescrizioneDiagnosi, farmaci_stampa_icd9, farmaci_lista_antibiotici, farmaci_lista_56, opzione_icd9, codEsenzione, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, marca_r, diagnosi);
	}

	/// <summary>
	/// Writes TipoVisita with a constant value and DispReg with an optional code, then forwards
	/// everything to bk in bi's parameter order, with diagnosiConRao appended last.
	/// </summary>
	private static void bj(XmlQueryRuntime runtime, XPathNavigator _Impegnativa_W, XPathNavigator diagnosiConRao, XPathNavigator farmaci_stampa_icd9, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_lista_56, XPathNavigator opzione_icd9, XPathNavigator codEsenzione, XPathNavigator referring_doctor_contratto, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator motivo, XPathNavigator codice_pacc, XPathNavigator testata_2, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator marca_r, XPathNavigator diagnosi)
	{
		ElementContentIterator iterator_disp_compare = default(ElementContentIterator);
		ElementContentIterator iterator_disp_number = default(ElementContentIterator);
		ElementContentIterator iterator_disp_dot = default(ElementContentIterator);
		ElementContentIterator iterator_disp_write = default(ElementContentIterator);
		ElementContentIterator iterator_disp_other = default(ElementContentIterator);
		XmlQueryOutput output = runtime.Output;
		// -------------------------- Starting construction new element --------------------------
		output.WriteStartElementLocalName("TipoVisita");
		output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
		output.StartElementContentUnchecked();
		// The value is the same for every call.
		output.WriteStringUnchecked("A");
		// -------------------------- End construction -------------------------
		output.WriteEndElement();
		// -------------------------- Starting construction new element --------------------------
		output.WriteStartElementLocalName("DispReg");
		output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
		// The element is always opened. Content is started and written only in the branches that
		// call StartElementContentUnchecked, so when codRegione is "150" DispReg can end up empty.
		if (string.Equals(codRegione.Value, "150"))
		{
			bool differs_from_esenzione = false;
			// This is true if any named child's value differs from codEsenzione. With no such
			// child it stays false, and nothing is written.
			iterator_disp_compare.Create(_Impegnativa_W, runtime.GetAtomizedName(97), runtime.GetAtomizedName(1));
			while (iterator_disp_compare.MoveNext())
			{
				if (!string.Equals(iterator_disp_compare.Current.Value, codEsenzione.Value))
				{
					differs_from_esenzione = true;
					break;
				}
			}
			if (differs_from_esenzione)
			{
				bool excluded = false;
				iterator_disp_number.Create(_Impegnativa_W, runtime.GetAtomizedName(97), runtime.GetAtomizedName(1));
				// Characters 2–3 of the first value are converted to a number. A NaN result means
				// they are not numeric, and the value is kept.
				if (!string.Equals(XsltConvert.ToString(XsltConvert.ToDouble(XsltFunctions.Substring((iterator_disp_number.MoveNext() ? iterator_disp_number.Current.Value : ""), 2d, 2d))), "NaN"))
				{
					iterator_disp_dot.Create(_Impegnativa_W, runtime.GetAtomizedName(97), runtime.GetAtomizedName(1));
					// A numeric pair followed by "." at position 4 marks the value as excluded.
					// For example, "A12.3" is excluded, but "A12X" is written.
					if (string.Equals(XsltFunctions.Substring((iterator_disp_dot.MoveNext() ? iterator_disp_dot.Current.Value : ""), 4d, 1d), "."))
					{
						excluded = true;
					}
				}
				// Content is started only when a value will be written.
				if (!excluded)
				{
					output.StartElementContentUnchecked();
					XmlQueryOutput output_disp = output;
					iterator_disp_write.Create(_Impegnativa_W, runtime.GetAtomizedName(97), runtime.GetAtomizedName(1));
					output_disp.WriteStringUnchecked((iterator_disp_write.MoveNext() ? iterator_disp_write.Current.Value : ""));
				}
			}
		}
		else
		{
			// Outside "150" the first value is written with no checks, or an empty string if there
			// is none.
			output.StartElementContentUnchecked();
			XmlQueryOutput output_disp_other = output;
			iterator_disp_other.Create(_Impegnativa_W, runtime.GetAtomizedName(97), runtime.GetAtomizedName(1));
			output_disp_other.WriteStringUnchecked((iterator_disp_other.MoveNext() ? iterator_disp_other.Current.Value : ""));
		}
		// -------------------------- End construction -------------------------
		output.WriteEndElement();
		// Continues with the remaining output elements, passing the fragment from bi as the last
		// argument.
		bk(runtime, _Impegnativa_W, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao);
	}
}
