/*
 * Builds the MotivazNote element for one prescription by composing a chain of intermediate text
 * fragments from rows selected under the document root. Each fragment is built between
 * StartRtfConstruction and EndRtfConstruction. The helpers below find rows by walking a fixed
 * chain of child names from the root, match a row to the prescription through an attribute
 * compared with io_id_prescrizione, and read the text of the first matching child. Later fragments
 * test the text of earlier ones, so the order of construction matters. The finished string becomes
 * the element's text before control passes to ci.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;
using System.Collections;
using System.Collections.Generic;


public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX
{
    /// <summary>
    /// Each StartRtfConstruction rebinds __output to a fragment writer through its out parameter,
    /// so it must be closed by its EndRtfConstruction before the next fragment begins.
    /// </summary>
    private static void ch(
        XmlQueryRuntime runtime, XPathNavigator current, 
        XPathNavigator motivazioneSostituibile, XPathNavigator numero_sedute, 
        XPathNavigator numero_nota, XPathNavigator catalog, XPathNavigator marca_urg_u, 
        XPathNavigator marca_urg_p, XPathNavigator marca_urg_d, 
        XPathNavigator marca_urg_b, XPathNavigator marca_sra, 
        XPathNavigator marca_sra_r, XPathNavigator marca_sra_s, 
        XPathNavigator urgenza, XPathNavigator diagnosi, XPathNavigator marca_r, 
        XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, 
        XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, 
        XPathNavigator testata_2, XPathNavigator codice_pacc, XPathNavigator motivo, 
        XPathNavigator io_id_paziente, 
        XPathNavigator codRegione, XPathNavigator referring_doctor_contratto, 
        XPathNavigator codEsenzione, XPathNavigator opzione_icd9, 
        XPathNavigator farmaci_lista_56, XPathNavigator farmaci_lista_antibiotici, 
        XPathNavigator farmaci_stampa_icd9, XPathNavigator diagnosiConRao, 
        XPathNavigator marca_urg, XPathNavigator nota_cuf_1, XPathNavigator nota_cuf_2, 
        Double num_riga, XPathNavigator nota_cuf, XPathNavigator io_id_prescrizione, 
        XPathNavigator codice_nomenclatore_tariffario, 
        IList<XPathNavigator> nome_prescrizione, XPathNavigator non_sostituibile, 
        XPathNavigator motivo_per_non_sostituibile, XPathNavigator solo_principio_attivo, 
        XPathNavigator nota_accertamento_qta, XPathNavigator nota_accertamento, 
        XPathNavigator descrizione)
    {
        string sourceUri = "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl";
        XmlQueryOutput __output = runtime.Output;
        ElementContentIterator children = default(ElementContentIterator);
        // rows holds every element reached from the root through the names at indices 5, 46 and
        // 47, in document order; later lookups for this prescription search only these rows.
        XmlQueryNodeSequence rows = ch_SelectFromRoot(runtime, current, 5, 46, 47);

        runtime.StartRtfConstruction(sourceUri, out __output);
        // Row info is produced only for type "F" when the prescription's row has a non-empty child
        // 72. A leading " - " separates it from a non-empty motivazioneSostituibile, so "X" with
        // row info "Y" later yields "X - Y".
        if (ch_FindRowChild(runtime, rows, io_id_prescrizione, 72, true) != null && tipo_impegnativa.Value == "F")
        {
            string rowInfoValue = ch_RowChildValue(runtime, rows, io_id_prescrizione, 72);
            __output.WriteStringUnchecked(motivazioneSostituibile.Value == "" ? rowInfoValue : string.Concat(" - ", rowInfoValue));
        }
        XPathNavigator rowInfoText = runtime.EndRtfConstruction(out __output);

        runtime.StartRtfConstruction(sourceUri, out __output);
        XmlQueryNodeSequence infoRows = new XmlQueryNodeSequence();
        // Keeps every row that has at least one child 72, whatever prescription it belongs to;
        // this step does not filter by io_id_prescrizione.
        foreach (XPathNavigator row in rows)
        {
            children.Create(row, runtime.GetAtomizedName(72), runtime.GetAtomizedName(1));
            if (children.MoveNext())
                infoRows.AddClone(row);
        }
        // Joins the first child 72 of each kept row with " - " between items and none after the
        // last, so rows holding A, B and C give "A - B - C".
        for (int position = 1; position <= infoRows.Count; position++)
        {
            children.Create(infoRows[position - 1], runtime.GetAtomizedName(72), runtime.GetAtomizedName(1));
            __output.WriteStringUnchecked(children.MoveNext() ? children.Current.Value : "");
            if (position != infoRows.Count)
                __output.WriteStringUnchecked(" - ");
        }
        XPathNavigator allRowsInfoText = runtime.EndRtfConstruction(out __output);

        runtime.StartRtfConstruction(sourceUri, out __output);
        XmlQueryNodeSequence regionalNodes = ch_SelectFromRoot(runtime, current, 5, 0, 2, 44);
        // For region code "090" with any joined row info, the regional nodes and that text go to
        // f. Otherwise the first regional node's text is written, or nothing when there are no
        // such nodes.
        if (codRegione.Value == "090" && allRowsInfoText.Value != "")
        {
            f(runtime, regionalNodes, XmlQueryNodeSequence.CreateOrReuse(null, allRowsInfoText), "");
        }
        else
        {
            __output.WriteStringUnchecked(regionalNodes.Count > 0 ? regionalNodes[0].Value : "");
        }
        XPathNavigator regionalText = runtime.EndRtfConstruction(out __output);

        runtime.StartRtfConstruction(sourceUri, out __output);
        // The regional text is added only for type "F". It takes a leading " - " unless both
        // motivazioneSostituibile and the row-info text are empty.
        if (tipo_impegnativa.Value == "F" && regionalText.Value != "")
        {
            __output.WriteStringUnchecked(string.Concat(motivazioneSostituibile.Value, rowInfoText.Value) == "" ? regionalText.Value : string.Concat(" - ", regionalText.Value));
        }
        XPathNavigator regionalSuffixText = runtime.EndRtfConstruction(out __output);

        runtime.StartRtfConstruction(sourceUri, out __output);
        XmlQueryNodeSequence codeNodes = new XmlQueryNodeSequence();
        foreach (XPathNavigator row in rows)
        {
            // Gathers every child 135 of each row of this prescription, in document order, and
            // hands them to f together with the atomic string "--".
            if (ch_IsPrescriptionRow(runtime, row, io_id_prescrizione))
            {
                children.Create(row, runtime.GetAtomizedName(135), runtime.GetAtomizedName(1));
                while (children.MoveNext())
                    codeNodes.AddClone(children.Current);
            }
        }
        XmlQueryItemSequence separator = XmlQueryItemSequence.CreateOrReuse(null, (XPathItem)XmlILStorageConverter.StringToAtomicValue("--", 1, runtime));
        f(runtime, codeNodes, separator, "");
        XPathNavigator codeText = runtime.EndRtfConstruction(out __output);

        runtime.StartRtfConstruction(sourceUri, out __output);
        // A code counts only when it is non-empty and its first two characters, taken by 1-based
        // XPath substring, are not "AA". Code "AB12" with note "N" gives "AB12 - N", while code
        // "AA5" gives only the note, or nothing.
        bool hasCode = codeText.Value != "" && XsltFunctions.Substring(codeText.Value, 1d, 2d) != "AA";
        bool hasNote = ch_FindRowChild(runtime, rows, io_id_prescrizione, 70, true) != null;
        if (hasCode && hasNote)
        {
            __output.WriteStringUnchecked(string.Concat(codeText.Value, " - ", ch_RowChildValue(runtime, rows, io_id_prescrizione, 70)));
        }
        else if (hasCode)
        {
            __output.WriteStringUnchecked(codeText.Value);
        }
        else if (hasNote)
        {
            __output.WriteStringUnchecked(ch_RowChildValue(runtime, rows, io_id_prescrizione, 70));
        }
        XPathNavigator noteText = runtime.EndRtfConstruction(out __output);

        // flagText and classText hold the first child 136 and the first child 51 of the
        // prescription's row, and are empty when that child is absent.
        XPathNavigator flagText = runtime.TextRtfConstruction(ch_RowChildValue(runtime, rows, io_id_prescrizione, 136), sourceUri);
        XPathNavigator classText = runtime.TextRtfConstruction(ch_RowChildValue(runtime, rows, io_id_prescrizione, 51), sourceUri);

        runtime.StartRtfConstruction(sourceUri, out __output);
        // The continuity phrase is written only when all four tests pass: type "F", region "190",
        // a flag of exactly "true", and class text containing "A10AB".
        if (tipo_impegnativa.Value == "F" && codRegione.Value == "190" && flagText.Value == "true" && XsltFunctions.Contains(classText.Value, "A10AB"))
        {
            __output.WriteStringUnchecked("(paziente in continuità terapeutica)");
        }
        XPathNavigator continuityText = runtime.EndRtfConstruction(out __output);

        // The continuity phrase follows the note after two spaces. With an empty note the result
        // is therefore the phrase preceded by two spaces.
        XPathNavigator motivationText = runtime.TextRtfConstruction(continuityText.Value == "" ? noteText.Value : string.Concat(noteText.Value, "  ", continuityText.Value), sourceUri);

        string motivation;
        // With no motivation text, the row info is included only if the regional suffix does not
        // already contain it. XPath contains treats an empty search string as found, so empty row
        // info takes the second branch, which yields the same string.
        if (motivationText.Value == "")
        {
            motivation = !XsltFunctions.Contains(regionalSuffixText.Value, rowInfoText.Value)
                ? string.Concat(motivazioneSostituibile.Value, rowInfoText.Value, regionalSuffixText.Value)
                : string.Concat(motivazioneSostituibile.Value, regionalSuffixText.Value);
        }
        else
        {
            // Otherwise the regional suffix follows after a single space, and
            // motivazioneSostituibile and the row info are left out.
            motivation = regionalSuffixText.Value == "" ? motivationText.Value : string.Concat(motivationText.Value, " ", regionalSuffixText.Value);
        }

        // Writes the element with the tool namespace declared and the composed string as its only
        // text.
        __output.WriteStartElementLocalName("MotivazNote");
        __output.WriteNamespaceDeclarationUnchecked("tool", "http://www.xslt-tools.example/xslt-tools");
        __output.StartElementContentUnchecked();
        __output.WriteStringUnchecked(motivation);
        __output.WriteEndElement();

        // Hands every fragment and every parameter to ci, in the reverse of the order in which
        // they were built or declared.
        ci(runtime, current, motivationText, continuityText, classText, flagText, noteText, codeText, regionalSuffixText, regionalText, allRowsInfoText, rowInfoText, descrizione, nota_accertamento, nota_accertamento_qta, solo_principio_attivo, motivo_per_non_sostituibile, non_sostituibile, nome_prescrizione, codice_nomenclatore_tariffario, io_id_prescrizione, nota_cuf, num_riga, nota_cuf_2, nota_cuf_1, marca_urg, diagnosiConRao, farmaci_stampa_icd9, farmaci_lista_antibiotici, farmaci_lista_56, opzione_icd9, codEsenzione, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, marca_r, diagnosi, urgenza, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u, catalog, numero_nota, numero_sedute, motivazioneSostituibile);
    }


    /// <summary>
    /// Works on a clone of the root so that the caller's navigator stays put, then collects
    /// elements one path entry per level. For example, path (5, 46, 47) yields every 47 under every
    /// 46 under every 5.
    /// </summary>
    private static XmlQueryNodeSequence ch_SelectFromRoot(XmlQueryRuntime runtime, XPathNavigator current, params int[] path)
    {
        XPathNavigator root = current.Clone();
        root.MoveToRoot();
        XmlQueryNodeSequence result = new XmlQueryNodeSequence();
        ch_CollectChildren(runtime, root, path, 0, result);
        return result;
    }


    /// <summary>
    /// Depth-first recursion: at the last step each matching child is cloned into result, otherwise
    /// the walk descends into it with the next step, so results keep document order.
    /// </summary>
    private static void ch_CollectChildren(XmlQueryRuntime runtime, XPathNavigator context, int[] path, int step, XmlQueryNodeSequence result)
    {
        ElementContentIterator children = default(ElementContentIterator);
        children.Create(context, runtime.GetAtomizedName(path[step]), runtime.GetAtomizedName(1));
        while (children.MoveNext())
        {
            if (step == path.Length - 1)
                result.AddClone(children.Current);
            else
                ch_CollectChildren(runtime, children.Current, path, step + 1, result);
        }
    }


    /// <summary>
    /// A row belongs to the prescription when its attribute 63 equals io_id_prescrizione; a row
    /// without that attribute never matches. Cloning leaves the row navigator where it was.
    /// </summary>
    private static bool ch_IsPrescriptionRow(XmlQueryRuntime runtime, XPathNavigator row, XPathNavigator io_id_prescrizione)
    {
        XPathNavigator attribute = row.Clone();
        return attribute.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && attribute.Value == io_id_prescrizione.Value;
    }


    /// <summary>
    /// Scans the prescription's rows in order and returns the first child named childName. With
    /// skipEmpty, children whose value is empty are passed over, and null is returned when nothing
    /// qualifies.
    /// </summary>
    private static XPathNavigator ch_FindRowChild(XmlQueryRuntime runtime, XmlQueryNodeSequence rows, XPathNavigator io_id_prescrizione, int childName, bool skipEmpty)
    {
        ElementContentIterator children = default(ElementContentIterator);
        foreach (XPathNavigator row in rows)
        {
            if (ch_IsPrescriptionRow(runtime, row, io_id_prescrizione))
            {
                children.Create(row, runtime.GetAtomizedName(childName), runtime.GetAtomizedName(1));
                while (children.MoveNext())
                {
                    if (!skipEmpty || children.Current.Value != "")
                        return children.Current;
                }
            }
        }
        return null;
    }


    /// <summary>
    /// Never returns null: an absent child gives the empty string, and an empty first child is
    /// returned as it is rather than skipped.
    /// </summary>
    private static string ch_RowChildValue(XmlQueryRuntime runtime, XmlQueryNodeSequence rows, XPathNavigator io_id_prescrizione, int childName)
    {
        XPathNavigator found = ch_FindRowChild(runtime, rows, io_id_prescrizione, childName, false);
        return found == null ? "" : found.Value;
    }
}
