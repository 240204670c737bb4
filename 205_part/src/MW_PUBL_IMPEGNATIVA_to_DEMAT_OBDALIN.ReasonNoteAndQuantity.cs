/*
 * Writes a run of output elements that each declare the tool prefix, for one prescription line,
 * then passes control on to cm. ck copies three input values, builds the informazioni_aggiuntive
 * text and CodMotivazione, builds two result tree fragments through k and g, and writes a
 * three-character NotaProd from the second. cl then writes Quantita: either the raw value of a
 * child of source, or a figure derived from detail elements that FindPrescriptionDetail finds for
 * the current prescription id. Everything goes through runtime.Output, so the calls must stay in
 * this order for the elements to come out in sequence.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_OBDALIN
{
    /// <summary>
    /// Namespace bound to the tool prefix on every element written in this file, including the
    /// empty ones.
    /// </summary>
    private const string ToolsNamespace = "http://www.millewin.it/xslt-tools";
    /// <summary>
    /// Base URI passed to StartRtfConstruction for both fragments built in ck.
    /// </summary>
    private const string SourceStylesheetUri = "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl";

    /// <summary>
    /// Entry step of this chain. Its parameters are forwarded unchanged to cl, with the two
    /// fragments added in front of them.
    /// </summary>
    private static void ck(XmlQueryRuntime runtime, XPathNavigator source, XPathNavigator informazioni_aggiuntive, XPathNavigator nota_insulina, XPathNavigator codice_atc, XPathNavigator farmaco_continuazione, XPathNavigator informazioni_aggiuntive_1, XPathNavigator codice_ter, XPathNavigator motivazione, XPathNavigator motivo_senza_posologia, XPathNavigator posologia_concatenata, XPathNavigator posologia, XPathNavigator descrizione, XPathNavigator nota_accertamento, XPathNavigator nota_accertamento_qta, XPathNavigator solo_principio_attivo, XPathNavigator motivo_per_non_sostituibile, XPathNavigator non_sostituibile, IList<XPathNavigator> nome_prescrizione, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator io_id_prescrizione, XPathNavigator nota_cuf, double num_riga, XPathNavigator nota_cuf_2, XPathNavigator nota_cuf_1, XPathNavigator marca_urg, XPathNavigator diagnosiConRao, XPathNavigator farmaci_stampa_icd9, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_lista_56, XPathNavigator opzione_icd9, XPathNavigator codEsenzione, XPathNavigator referring_doctor_contratto, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator motivo, XPathNavigator codice_pacc, XPathNavigator testata_2, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator marca_r, XPathNavigator diagnosi, XPathNavigator urgenza, XPathNavigator marca_sra_s, XPathNavigator marca_sra_r, XPathNavigator marca_sra, XPathNavigator marca_urg_b, XPathNavigator marca_urg_d, XPathNavigator marca_urg_p, XPathNavigator marca_urg_u, XPathNavigator catalog, XPathNavigator numero_nota, XPathNavigator numero_sedute, XPathNavigator motivazioneSostituibile)
    {
        // This local is reassigned by the out parameters of StartRtfConstruction and
        // EndRtfConstruction. After the second fragment it again refers to the enclosing writer.
        XmlQueryOutput output = runtime.Output;

        // These three values are written verbatim. They also decide the prefix used in the next
        // element.
        WriteToolElement(output, "motivazioneSostituibile", motivazioneSostituibile.Value);
        WriteToolElement(output, "posologia", posologia.Value);
        WriteToolElement(output, "motivazione", motivazione.Value);

        // Three cases, with the first match winning. If informazioni_aggiuntive_1 is empty, the
        // raw text is used. If the three values above are all empty, the text is prefixed with "
        // Motiv. ". Otherwise it is prefixed with " - Motiv. ". Example: informazioni_aggiuntive_1
        // "x", posologia "2 cp", informazioni_aggiuntive "abc" gives " - Motiv. abc".
        string additionalInformation;
        if (string.Equals(informazioni_aggiuntive_1.Value, ""))
        {
            additionalInformation = informazioni_aggiuntive.Value;
        }
        else if (string.Equals(string.Concat(motivazioneSostituibile.Value, posologia.Value, motivazione.Value), ""))
        {
            additionalInformation = string.Concat(" Motiv. ", informazioni_aggiuntive.Value);
        }
        else
        {
            additionalInformation = string.Concat(" - Motiv. ", informazioni_aggiuntive.Value);
        }
        WriteToolElement(output, "informazioni_aggiuntive", additionalInformation);

        // Only the exact lowercase text "si" copies the reason code. Any other value, including an
        // empty one, yields an empty CodMotivazione element with no content.
        if (string.Equals(non_sostituibile.Value, "si"))
        {
            WriteToolElement(output, "CodMotivazione", motivo_per_non_sostituibile.Value);
        }
        else
        {
            output.WriteStartElementLocalName("CodMotivazione");
            output.WriteNamespaceDeclarationUnchecked("tool", ToolsNamespace);
            output.WriteEndElement();
        }

        // Whatever k writes through the runtime while this construction is open goes into the
        // fragment dppDopo2, not into the main output.
        runtime.StartRtfConstruction(SourceStylesheetUri, out output);
        k(runtime, nota_cuf);
        XPathNavigator dppDopo2 = runtime.EndRtfConstruction(out output);

        runtime.StartRtfConstruction(SourceStylesheetUri, out output);
        // The first fragment is wrapped as a one-node sequence. It is passed to g together with
        // the atomic string "X" and an empty string. The result is collected as the second
        // fragment dppDopo3.
        XmlQueryNodeSequence noteSequence = XmlQueryNodeSequence.CreateOrReuse(null, dppDopo2);
        XmlQueryItemSequence markerSequence = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue("X", 1, runtime));
        g(runtime, noteSequence, markerSequence, "");
        XPathNavigator dppDopo3 = runtime.EndRtfConstruction(out output);

        // NotaProd is always written, even when the second fragment is empty; in that case it has
        // no content.
        output.WriteStartElementLocalName("NotaProd");
        output.WriteNamespaceDeclarationUnchecked("tool", ToolsNamespace);
        if (dppDopo3.Value.Length > 0)
        {
            // Left-padding with "000" and then taking the last three characters through the
            // 1-based XPath substring gives a fixed width. "7" becomes "0007", length 4, start 2,
            // giving "007". "12345" becomes "00012345", start 6, giving "345", so longer values
            // keep only their last three characters.
            string paddedNote = string.Concat("000", dppDopo3.Value);
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(XsltFunctions.Substring(paddedNote, XsltConvert.ToDouble(paddedNote.Length) - 2d, 3d));
        }
        output.WriteEndElement();

        // Both fragments are handed on, so later steps can reuse them without rebuilding.
        cl(runtime, source, dppDopo3, dppDopo2, motivazioneSostituibile, numero_sedute, numero_nota, catalog, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, urgenza, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao, marca_urg, nota_cuf_1, nota_cuf_2, num_riga, nota_cuf, io_id_prescrizione, codice_nomenclatore_tariffario, nome_prescrizione, non_sostituibile, motivo_per_non_sostituibile, solo_principio_attivo, nota_accertamento_qta, nota_accertamento, descrizione, posologia, posologia_concatenata, motivo_senza_posologia, motivazione, codice_ter, informazioni_aggiuntive_1, farmaco_continuazione, codice_atc, nota_insulina, informazioni_aggiuntive);
    }

    /// <summary>
    /// Writes the Quantita element and then continues the chain with cm. The branches apply only
    /// when tipo_impegnativa is exactly "A"; any other type falls through to the raw value.
    /// </summary>
    private static void cl(XmlQueryRuntime runtime, XPathNavigator source, XPathNavigator dpp_dopo3, XPathNavigator dpp_dopo2, XPathNavigator motivazioneSostituibile, XPathNavigator numero_sedute, XPathNavigator numero_nota, XPathNavigator catalog, XPathNavigator marca_urg_u, XPathNavigator marca_urg_p, XPathNavigator marca_urg_d, XPathNavigator marca_urg_b, XPathNavigator marca_sra, XPathNavigator marca_sra_r, XPathNavigator marca_sra_s, XPathNavigator urgenza, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator testata_2, XPathNavigator codice_pacc, XPathNavigator motivo, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator referring_doctor_contratto, XPathNavigator codEsenzione, XPathNavigator opzione_icd9, XPathNavigator farmaci_lista_56, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_stampa_icd9, XPathNavigator diagnosiConRao, XPathNavigator marca_urg, XPathNavigator nota_cuf_1, XPathNavigator nota_cuf_2, double num_riga, XPathNavigator nota_cuf, XPathNavigator io_id_prescrizione, XPathNavigator codice_nomenclatore_tariffario, IList<XPathNavigator> nome_prescrizione, XPathNavigator non_sostituibile, XPathNavigator motivo_per_non_sostituibile, XPathNavigator solo_principio_attivo, XPathNavigator nota_accertamento_qta, XPathNavigator nota_accertamento, XPathNavigator descrizione, XPathNavigator posologia, XPathNavigator posologia_concatenata, XPathNavigator motivo_senza_posologia, XPathNavigator motivazione, XPathNavigator codice_ter, XPathNavigator informazioni_aggiuntive_1, XPathNavigator farmaco_continuazione, XPathNavigator codice_atc, XPathNavigator nota_insulina, XPathNavigator informazioni_aggiuntive)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("Quantita");
        output.WriteNamespaceDeclarationUnchecked("tool", ToolsNamespace);
        output.StartElementContentUnchecked();

        bool isTypeA = string.Equals(tipo_impegnativa.Value, "A");
        string quantity;

        // Checked first, so a prescription that has any detail (atomized index 133) equal to "N"
        // keeps the raw quantity, even if it also has "G" or "C" details.
        if (isTypeA && FindPrescriptionDetail(runtime, source, io_id_prescrizione, 133, detail => string.Equals(detail.Value, "N")) != null)
        {
            quantity = ReadFirstChildValue(runtime, source, 71);
        }
        else if (isTypeA
            && FindPrescriptionDetail(runtime, source, io_id_prescrizione, 133, detail => string.Equals(detail.Value, "G")) != null
            && FindPrescriptionDetail(runtime, source, io_id_prescrizione, 134, detail => XsltConvert.ToDouble(detail.Value) > 0d) != null)
        {
            double requested = XsltConvert.ToDouble(ReadFirstChildValue(runtime, source, 71));
            string packageSize = ReadPrescriptionDetailValue(runtime, source, io_id_prescrizione, 134);
            // The quantity is rounded up to whole packages. For example, requested 10 with size 3
            // gives Ceiling(3.33) = 4, and requested 9 gives 3. The size is read from the first
            // index 134 detail, whatever its value.
            quantity = XsltConvert.ToString(Math.Ceiling(requested / XsltConvert.ToDouble(packageSize)));
        }
        else if (isTypeA
            && FindPrescriptionDetail(runtime, source, io_id_prescrizione, 133, detail => string.Equals(detail.Value, "C")) != null
            && FindPrescriptionDetail(runtime, source, io_id_prescrizione, 134, detail => XsltConvert.ToDouble(detail.Value) > 0d) != null)
        {
            double requested = XsltConvert.ToDouble(ReadFirstChildValue(runtime, source, 71));
            double packageSize = XsltConvert.ToDouble(ReadPrescriptionDetailValue(runtime, source, io_id_prescrizione, 134));
            // For example, requested 10 with size 3 gives Floor(3.33) = 3, plus the remainder 10 %
            // 3 = 1, so the result is "4". Requested 9 gives 3 + 0 = "3".
            double wholePackages = Math.Floor(requested / packageSize);
            quantity = XsltConvert.ToString(wholePackages + requested % packageSize);
        }
        else
        {
            // Also used when type A matches none of the detail patterns. An absent child yields an
            // empty Quantita.
            quantity = ReadFirstChildValue(runtime, source, 71);
        }

        output.WriteStringUnchecked(quantity);
        output.WriteEndElement();

        // Parameters are passed back in ck's order, with the two fragments appended at the end.
        cm(runtime, source, informazioni_aggiuntive, nota_insulina, codice_atc, farmaco_continuazione, informazioni_aggiuntive_1, codice_ter, motivazione, motivo_senza_posologia, posologia_concatenata, posologia, descrizione, nota_accertamento, nota_accertamento_qta, solo_principio_attivo, motivo_per_non_sostituibile, non_sostituibile, nome_prescrizione, codice_nomenclatore_tariffario, io_id_prescrizione, nota_cuf, num_riga, nota_cuf_2, nota_cuf_1, marca_urg, diagnosiConRao, farmaci_stampa_icd9, farmaci_lista_antibiotici, farmaci_lista_56, opzione_icd9, codEsenzione, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, marca_r, diagnosi, urgenza, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u, catalog, numero_nota, numero_sedute, motivazioneSostituibile, dpp_dopo2, dpp_dopo3);
    }

    /// <summary>
    /// Writes one complete element: start tag, tool prefix declaration, text content and end tag.
    /// The text is written without escaping checks, exactly as given.
    /// </summary>
    private static void WriteToolElement(XmlQueryOutput output, string localName, string value)
    {
        output.WriteStartElementLocalName(localName);
        output.WriteNamespaceDeclarationUnchecked("tool", ToolsNamespace);
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(value);
        output.WriteEndElement();
    }

    /// <summary>
    /// Only the first child element whose name has the given atomized index, in the namespace at
    /// index 1, is read. Its value is the element's full string value, and the result is empty when
    /// no such child exists.
    /// </summary>
    private static string ReadFirstChildValue(XmlQueryRuntime runtime, XPathNavigator node, int nameIndex)
    {
        ElementContentIterator children = default(ElementContentIterator);
        children.Create(node, runtime.GetAtomizedName(nameIndex), runtime.GetAtomizedName(1));
        return !children.MoveNext() ? "" : children.Current.Value;
    }

    /// <summary>
    /// Takes the first detail with that name regardless of its value. The result is empty when the
    /// prescription or the detail is missing.
    /// </summary>
    private static string ReadPrescriptionDetailValue(XmlQueryRuntime runtime, XPathNavigator source, XPathNavigator prescriptionId, int detailNameIndex)
    {
        XPathNavigator detail = FindPrescriptionDetail(runtime, source, prescriptionId, detailNameIndex, candidate => true);
        return detail == null ? "" : detail.Value;
    }

    /// <summary>
    /// Starts from the root of the document that contains source. It walks three element levels
    /// (name indexes 3, 81 and 82) to reach prescription elements. For each prescription whose
    /// attribute at index 63 equals prescriptionId, it tests that prescription's detail children in
    /// document order. The first detail that passes isMatch across the whole walk is returned, or
    /// null if none does.
    /// </summary>
    private static XPathNavigator FindPrescriptionDetail(XmlQueryRuntime runtime, XPathNavigator source, XPathNavigator prescriptionId, int detailNameIndex, Func<XPathNavigator, bool> isMatch)
    {
        string namespaceUri = runtime.GetAtomizedName(1);
        XPathNavigator root = SyncToNavigator(null, source);
        root.MoveToRoot();
        XPathNavigator attributeReader = null;

        ElementContentIterator documents = default(ElementContentIterator);
        documents.Create(root, runtime.GetAtomizedName(3), namespaceUri);
        while (documents.MoveNext())
        {
            ElementContentIterator groups = default(ElementContentIterator);
            groups.Create(documents.Current, runtime.GetAtomizedName(81), namespaceUri);
            while (groups.MoveNext())
            {
                ElementContentIterator prescriptions = default(ElementContentIterator);
                prescriptions.Create(groups.Current, runtime.GetAtomizedName(82), namespaceUri);
                while (prescriptions.MoveNext())
                {
                    // The attribute test runs on attributeReader, which is synced from the current
                    // prescription on each pass, while prescriptions.Current is passed to the
                    // details iterator.
                    attributeReader = SyncToNavigator(attributeReader, prescriptions.Current);
                    // The comparison is an exact string match. If the attribute is missing, that
                    // prescription is skipped.
                    if (attributeReader.MoveToAttribute(runtime.GetAtomizedName(63), namespaceUri) && string.Equals(attributeReader.Value, prescriptionId.Value))
                    {
                        ElementContentIterator details = default(ElementContentIterator);
                        details.Create(prescriptions.Current, runtime.GetAtomizedName(detailNameIndex), namespaceUri);
                        while (details.MoveNext())
                        {
                            if (isMatch(details.Current))
                            {
                                return details.Current;
                            }
                        }
                    }
                }
            }
        }

        // Reached when no prescription matches the id, or when none of its details satisfy
        // isMatch. Callers treat this as "not found".
        return null;
    }
}
