/*
 * Writes the DescrProdPrest, CodGruppoEquival and DescrGruppoEquival elements for one prescription
 * to the shared query output, reading values from the source document aq. FindPrescrizioneNode
 * does the lookup: it walks root children, then group, item and child elements by atomized-name
 * index, keeping only items whose attribute at index 79 equals io_id_prescrizione. z writes
 * DescrProdPrest and then calls aa, which writes the two equivalence-group elements and then calls
 * ab. Because each method writes in turn to the same output, this call chain sets the order of the
 * emitted elements.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE {
    /// <summary>
    /// Returns the first child at index childName, in document order, found under a matching item
    /// at root/group/item. It returns null if no item has the prescription id or no child matches.
    /// Several callers treat null as an empty string.
    /// </summary>
    private static XPathNavigator FindPrescrizioneNode(XmlQueryRuntime ap, XPathNavigator aq, XPathNavigator io_id_prescrizione, int groupName, int itemName, int childName, string codice) {
        XPathNavigator at = null;
        ElementContentIterator @as = new ElementContentIterator();
        ElementContentIterator au = new ElementContentIterator();
        ElementContentIterator av = new ElementContentIterator();
        XPathNavigator aw = null;
        ElementContentIterator ax = new ElementContentIterator();
        // The walk starts at the document root on each call, so results do not depend on where aq
        // is positioned.
        at = SyncToNavigator(at, aq);
        at.MoveToRoot();
        @as.Create(at, ap.GetAtomizedName(4), ap.GetAtomizedName(1));
        while (@as.MoveNext()) {
            au.Create(@as.Current, ap.GetAtomizedName(groupName), ap.GetAtomizedName(1));
            while (au.MoveNext()) {
                av.Create(au.Current, ap.GetAtomizedName(itemName), ap.GetAtomizedName(1));
                while (av.MoveNext()) {
                    // aw is synced to each item before the attribute test, so MoveToAttribute
                    // works on aw and not on the iterator's current node.
                    aw = SyncToNavigator(aw, av.Current);
                    // An item without the index-79 attribute is skipped. Attribute and id are
                    // compared as exact ordinal strings.
                    if (aw.MoveToAttribute(ap.GetAtomizedName(79), ap.GetAtomizedName(1)) && string.Equals(aw.Value, io_id_prescrizione.Value)) {
                        ax.Create(av.Current, ap.GetAtomizedName(childName), ap.GetAtomizedName(1));
                        while (ax.MoveNext()) {
                            // A null codice accepts the first child. Otherwise a child matches
                            // only if its whole string value equals codice exactly, so "983790294"
                            // would not match " 983790294".
                            if (codice == null || string.Equals(ax.Current.Value, codice)) {
                                return ax.Current;
                            }
                        }
                    }
                }
            }
        }
        // Reached when every level is exhausted without a match, including when the root has no
        // index-4 children.
        return null;
    }

    /// <summary>
    /// Emits DescrProdPrest, whose content depends on tipo_impegnativa, then always finishes by
    /// calling aa with the same values in aa's parameter order.
    /// </summary>
    private static void z(XmlQueryRuntime ap, XPathNavigator aq, XPathNavigator solo_principio_attivo, XPathNavigator motivo_per_non_sostituibile, XPathNavigator non_sostituibile, IList<XPathNavigator> nome_prescrizione, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator io_id_prescrizione, XPathNavigator nota_cuf, double num_riga, XPathNavigator nota_cuf_2, XPathNavigator nota_cuf_1, XPathNavigator marca_urg, XPathNavigator marca_urg_u, XPathNavigator marca_urg_p, XPathNavigator marca_urg_d, XPathNavigator marca_urg_b, XPathNavigator marca_sra, XPathNavigator marca_sra_r, XPathNavigator marca_sra_s, XPathNavigator descrizione_icd9_cm_problema_mw, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator contratto_medico_intestatario, XPathNavigator marca_r, XPathNavigator diagnosi, XPathNavigator codice_icd9_cm_problema_mw) {
        XmlQueryOutput ar = ap.Output;
        // "F" prescriptions take their description from the index 22/23 structure. Every other
        // value uses the 80/81 and 83/84 structures in the else branch.
        if (string.Equals(tipo_impegnativa.Value, "F")) {
            // When solo_principio_attivo is "si", the element is written empty and no lookup runs.
            if (string.Equals(solo_principio_attivo.Value, "si")) {
                ar.WriteStartElementLocalName("DescrProdPrest");
                ar.WriteEndElement();
            }
            else if (FindPrescrizioneNode(ap, aq, io_id_prescrizione, 22, 23, 87, "983790294") != null) {
                ar.WriteStartElementLocalName("DescrProdPrest");
                ar.StartElementContentUnchecked();
                ar.WriteStringUnchecked("ESECUZIONE TAMPONE RAPIDO RICONOSCIUTO UE PER COVID-19 A STUDENTI DI SCUOLE SECONDARIE DI I E II GRADO SU PRESCRIZIONE PLS O MMG (A CARICO SSN)");
                ar.WriteEndElement();
            }
            else if (FindPrescrizioneNode(ap, aq, io_id_prescrizione, 22, 23, 87, "984144384") != null) {
                ar.WriteStartElementLocalName("DescrProdPrest");
                ar.StartElementContentUnchecked();
                ar.WriteStringUnchecked("TAMPONE RAPIDO UE*COVID19 STUDENTI PRIMARIE E SECOND I II SU PRESCRIZIONE PLS O MMG (A CARICO SSN)");
                ar.WriteEndElement();
            }
            else if (FindPrescrizioneNode(ap, aq, io_id_prescrizione, 22, 23, 87, "983800602") != null) {
                ar.WriteStartElementLocalName("DescrProdPrest");
                ar.StartElementContentUnchecked();
                ar.WriteStringUnchecked("ESECUZIONE TAMPONE RAPIDO RICONOSCIUTO UE PER COVID-19 A STUDENTI DI SCUOLE PRIMARIE SU PRESCRIZIONE PLS O MMG (A CARICO SSN)");
                ar.WriteEndElement();
            }
            else {
                // The fallback collects every index-85 child of every matching item, not just the
                // first. It passes them to i inside a result-tree fragment and writes the
                // fragment's string value as plain text.
                ar.WriteStartElementLocalName("DescrProdPrest");
                ar.StartElementContentUnchecked();
                // bj keeps the writer for DescrProdPrest, because StartRtfConstruction replaces ar
                // with a writer for the fragment.
                XmlQueryOutput bj = ar;
                ap.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl", out ar);
                XmlQueryRuntime bk = ap;
                XmlQueryNodeSequence bl = XmlQueryNodeSequence.CreateOrReuse(null);
                XPathNavigator bh = null;
                ElementContentIterator bd = new ElementContentIterator();
                ElementContentIterator be = new ElementContentIterator();
                ElementContentIterator bg = new ElementContentIterator();
                XPathNavigator bx = null;
                ElementContentIterator bi = new ElementContentIterator();
                bh = SyncToNavigator(bh, aq);
                bh.MoveToRoot();
                bd.Create(bh, ap.GetAtomizedName(4), ap.GetAtomizedName(1));
                while (bd.MoveNext()) {
                    be.Create(bd.Current, ap.GetAtomizedName(22), ap.GetAtomizedName(1));
                    while (be.MoveNext()) {
                        bg.Create(be.Current, ap.GetAtomizedName(23), ap.GetAtomizedName(1));
                        while (bg.MoveNext()) {
                            bx = SyncToNavigator(bx, bg.Current);
                            if (bx.MoveToAttribute(ap.GetAtomizedName(79), ap.GetAtomizedName(1)) && string.Equals(bx.Value, io_id_prescrizione.Value)) {
                                bi.Create(bg.Current, ap.GetAtomizedName(85), ap.GetAtomizedName(1));
                                while (bi.MoveNext()) {
                                    // AddClone stores a copy of the navigator, so the stored nodes
                                    // stay put when bi advances.
                                    bl.AddClone(bi.Current);
                                }
                            }
                        }
                    }
                }
                i(bk, bl);
                // EndRtfConstruction hands the outer writer back through ar, so the following
                // WriteEndElement closes DescrProdPrest rather than something inside the fragment.
                bj.WriteStringUnchecked(ap.EndRtfConstruction(out ar).Value);
                ar.WriteEndElement();
            }
        }
        else {
            ar.WriteStartElementLocalName("DescrProdPrest");
            ar.StartElementContentUnchecked();
            // Two lookups with different group/item pairs but the same child index 85, with no
            // code filter.
            XPathNavigator by = FindPrescrizioneNode(ap, aq, io_id_prescrizione, 80, 81, 85, null);
            XPathNavigator ce = FindPrescrizioneNode(ap, aq, io_id_prescrizione, 83, 84, 85, null);
            XPathNavigator bs = by;
            // ce replaces by when by is missing, or when ce comes earlier in document order. For
            // example, if by is null and ce is found, ce is used. If both are found and ce follows
            // by, by is kept.
            if (ce != null && (bs == null || ce.ComparePosition(bs) == XmlNodeOrder.Before)) {
                bs = ce;
            }
            // With no match in either structure, DescrProdPrest is still written, with empty text.
            string ci = bs != null ? bs.Value : "";
            ar.WriteStringUnchecked(ci);
            ar.WriteEndElement();
        }
        aa(ap, aq, codice_icd9_cm_problema_mw, diagnosi, marca_r, contratto_medico_intestatario, codRegione, io_id_paziente, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, descrizione_icd9_cm_problema_mw, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u, marca_urg, nota_cuf_1, nota_cuf_2, num_riga, nota_cuf, io_id_prescrizione, codice_nomenclatore_tariffario, nome_prescrizione, non_sostituibile, motivo_per_non_sostituibile, solo_principio_attivo);
    }
    /// <summary>
    /// Writes CodGruppoEquival and then DescrGruppoEquival. Both are empty unless tipo_impegnativa
    /// is "F" and motivo_per_non_sostituibile is not "4".
    /// </summary>
    private static void aa(XmlQueryRuntime ap, XPathNavigator aq, XPathNavigator codice_icd9_cm_problema_mw, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator contratto_medico_intestatario, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator descrizione_icd9_cm_problema_mw, XPathNavigator marca_sra_s, XPathNavigator marca_sra_r, XPathNavigator marca_sra, XPathNavigator marca_urg_b, XPathNavigator marca_urg_d, XPathNavigator marca_urg_p, XPathNavigator marca_urg_u, XPathNavigator marca_urg, XPathNavigator nota_cuf_1, XPathNavigator nota_cuf_2, double num_riga, XPathNavigator nota_cuf, XPathNavigator io_id_prescrizione, XPathNavigator codice_nomenclatore_tariffario, IList<XPathNavigator> nome_prescrizione, XPathNavigator non_sostituibile, XPathNavigator motivo_per_non_sostituibile, XPathNavigator solo_principio_attivo) {
        XmlQueryOutput ar = ap.Output;
        if (string.Equals(tipo_impegnativa.Value, "F")) {
            // Reason "4" blanks the code here and the description below, since both branches test
            // the same two values.
            if (string.Equals(motivo_per_non_sostituibile.Value, "4")) {
                ar.WriteStartElementLocalName("CodGruppoEquival");
                ar.WriteEndElement();
            }
            else {
                ar.WriteStartElementLocalName("CodGruppoEquival");
                ar.StartElementContentUnchecked();
                XmlQueryOutput ay = ar;
                // Uses the first index-88 child of the matching item. A missing child gives an
                // empty element, not an absent one.
                XPathNavigator ax = FindPrescrizioneNode(ap, aq, io_id_prescrizione, 22, 23, 88, null);
                string az = ax != null ? ax.Value : "";
                ay.WriteStringUnchecked(az);
                ar.WriteEndElement();
            }
        }
        else {
            ar.WriteStartElementLocalName("CodGruppoEquival");
            ar.WriteEndElement();
        }
        if (string.Equals(tipo_impegnativa.Value, "F")) {
            if (string.Equals(motivo_per_non_sostituibile.Value, "4")) {
                ar.WriteStartElementLocalName("DescrGruppoEquival");
                ar.WriteEndElement();
            }
            else {
                XmlQueryRuntime bg = ap;
                // The description starts as the first index-89 child. It is wrapped as a text
                // fragment so its length can be measured below.
                XPathNavigator be = FindPrescrizioneNode(ap, aq, io_id_prescrizione, 22, 23, 89, null);
                string bh = be != null ? be.Value : "";
                XPathNavigator bi = bg.TextRtfConstruction(bh, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl");
                ar.WriteStartElementLocalName("DescrGruppoEquival");
                ar.StartElementContentUnchecked();
                XmlQueryOutput bj = ar;
                ap.StartRtfConstruction("file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl", out ar);
                XmlQueryRuntime bk = ap;
                XmlQueryNodeSequence bl = XmlQueryNodeSequence.CreateOrReuse(null);
                XmlQueryNodeSequence bm = bl;
                XmlQueryRuntime bn = ap;
                string bo;
                // Only text longer than 200 characters is replaced. A 201-character index-89 value
                // switches to the first index-90 child, even if that one is empty or longer. A
                // value of exactly 200 characters is kept.
                if ((bi.Value.Length > 200)) {
                    XPathNavigator bw = FindPrescrizioneNode(ap, aq, io_id_prescrizione, 22, 23, 90, null);
                    bo = bw != null ? bw.Value : "";
                }
                else {
                    bo = bi.Value;
                }
                // The chosen text becomes a single text fragment in bl, reusing the sequence made
                // above, before it is handed to i inside the outer fragment.
                bl = XmlQueryNodeSequence.CreateOrReuse(bm, bn.TextRtfConstruction(bo, "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_DOGE.xsl"));
                i(bk, bl);
                // As in z, the fragment's string value goes to the saved outer writer, and the
                // restored ar closes DescrGruppoEquival.
                bj.WriteStringUnchecked(ap.EndRtfConstruction(out ar).Value);
                ar.WriteEndElement();
            }
        }
        else {
            ar.WriteStartElementLocalName("DescrGruppoEquival");
            ar.WriteEndElement();
        }
        // Control passes on to ab with the parameters back in z's order, so the elements ab writes
        // follow DescrGruppoEquival.
        ab(ap, aq, solo_principio_attivo, motivo_per_non_sostituibile, non_sostituibile, nome_prescrizione, codice_nomenclatore_tariffario, io_id_prescrizione, nota_cuf, num_riga, nota_cuf_2, nota_cuf_1, marca_urg, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, descrizione_icd9_cm_problema_mw, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, io_id_paziente, codRegione, contratto_medico_intestatario, marca_r, diagnosi, codice_icd9_cm_problema_mw);
    }
}
