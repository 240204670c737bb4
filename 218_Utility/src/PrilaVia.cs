/*
 * Writes PRESCRIZIONE_ACCERTAMENTO elements to the XSLT runtime's output, one per call, each with
 * the same fixed run of child elements from PRESCRIZIONE_PADRE to numero_esenzione, most of them
 * left empty. f and g build records whose id starts with RIC_ or DIM_ and fill the sender and name
 * text from child elements of the current node. h builds one record for a measurement chosen by
 * its nome_misura argument. It first builds several pieces as temporary trees, then copies their
 * text into place. All three methods read children through ElementContentIterator with
 * runtime-atomized names and pass a node list to i, which writes a dash-separated value to
 * whatever output is active when it is called.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
using System.Collections.Generic;
public static partial class PrilaVia {
    
    /// <summary>
    /// Emits one record whose id is RIC_ plus position in XPath number form, so position 3 gives
    /// RIC_3 and 2.5 gives RIC_2.5. The sender and name elements get identical text. When any
    /// primary child is non-empty, that text is RICOV. plus the first primary child's value;
    /// otherwise it is the first value of the alternate child. The result of i on the name-18
    /// children fills data_esecuzione, and every other child element is written empty.
    /// </summary>
    private static void f(XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, double position) {
        // Each of the eleven iterators serves exactly one Create and scan, so each lookup of a
        // child name starts a fresh pass over current's children.
        ElementContentIterator senderCheckIterator = new ElementContentIterator();
        ElementContentIterator senderFallbackIterator = new ElementContentIterator();
        ElementContentIterator senderPrimaryIterator = new ElementContentIterator();
        ElementContentIterator senderDetailCheckIterator = new ElementContentIterator();
        ElementContentIterator senderDetailIterator = new ElementContentIterator();
        ElementContentIterator dateIterator = new ElementContentIterator();
        ElementContentIterator nameCheckIterator = new ElementContentIterator();
        ElementContentIterator nameFallbackIterator = new ElementContentIterator();
        ElementContentIterator namePrimaryIterator = new ElementContentIterator();
        ElementContentIterator nameDetailCheckIterator = new ElementContentIterator();
        ElementContentIterator nameDetailIterator = new ElementContentIterator();
        // Every write goes to the runtime's current writer, so the record lands wherever the
        // caller is building, whether that is the main result or a temporary tree.
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("PRESCRIZIONE_ACCERTAMENTO");
        // The io_id_paziente attribute is the constant 1 in every record this method writes.
        output.WriteStartAttributeUnchecked("io_id_paziente");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("io_id_prescrizione");
        output.WriteStringUnchecked("RIC_");
        output.WriteStringUnchecked(XsltConvert.ToString(position));
        output.WriteEndAttributeUnchecked();
        
        // Attributes must be complete before this call; after it only child content may be added
        // to PRESCRIZIONE_ACCERTAMENTO.
        output.StartElementContentUnchecked();
        
        // PRESCRIZIONE_PADRE is always written with an empty io_id_prescrizione attribute and no
        // content.
        output.WriteStartElementUnchecked("PRESCRIZIONE_PADRE");
        output.WriteStartAttributeUnchecked("io_id_prescrizione");
        output.WriteStringUnchecked("");
        output.WriteEndAttributeUnchecked();
        
        output.StartElementContentUnchecked();
        
        output.WriteEndElementUnchecked("PRESCRIZIONE_PADRE");
        output.WriteStartElementUnchecked("io_nome_mittente_accertamento");
        // Acts like an XPath comparison of a node set with the empty string. It is true once one
        // matching child has a non-empty value, and false when there is no match or every match is
        // empty. The break stops at the first hit.
        bool hasSender = false;
        senderCheckIterator.Create(current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        while (senderCheckIterator.MoveNext()) {
            if (!string.Equals(senderCheckIterator.Current.Value, "")) {
                hasSender = true;
                break;
            }
        }
        
        // With a non-empty primary child, the text is RICOV. plus its value, followed by the
        // alternate child in parentheses when that one is non-empty too. The literal spaces,
        // newlines and tabs are part of the output text.
        if (hasSender) {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("   \n\t\t\t\t\tRICOV. ");
            senderPrimaryIterator.Create(current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
            // Only the first matching child is read, even if a later one was the non-empty match;
            // with no match an empty string is written.
            output.WriteStringUnchecked(!senderPrimaryIterator.MoveNext() ? "" : senderPrimaryIterator.Current.Value);
            bool hasSenderDetail = false;
            // The same any-non-empty test, now on the alternate child name, decides whether the
            // parenthesised part is added.
            senderDetailCheckIterator.Create(current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
            while (senderDetailCheckIterator.MoveNext()) {
                if (!string.Equals(senderDetailCheckIterator.Current.Value, "")) {
                    hasSenderDetail = true;
                    break;
                }
            }
            
            if (hasSenderDetail) {
                output.WriteStringUnchecked("\n\t\t\t\t\t\t(");
                senderDetailIterator.Create(current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                output.WriteStringUnchecked(!senderDetailIterator.MoveNext() ? "" : senderDetailIterator.Current.Value);
                output.WriteStringUnchecked(")\n\t\t\t\t\t");
            }
        } else {
            // This is the fallback when no primary child is non-empty. It writes only the first
            // alternate child's value, with no RICOV. prefix or parentheses, and nothing visible
            // when that child is absent too.
            output.StartElementContentUnchecked();
            senderFallbackIterator.Create(current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(!senderFallbackIterator.MoveNext() ? "" : senderFallbackIterator.Current.Value);
        }
        output.WriteEndElementUnchecked("io_nome_mittente_accertamento");
        output.WriteStartElementUnchecked("data_richiesta");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("data_richiesta");
        output.WriteStartElementLocalName("data_esecuzione");
        // The matching children are cloned into a node sequence because i takes a list.
        // XsltConvert.ToString inside i uses the first item's value, or an empty string for an
        // empty list.
        XmlQueryNodeSequence dateNodes = XmlQueryNodeSequence.CreateOrReuse(null);
        dateIterator.Create(current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
        while (dateIterator.MoveNext()) {
            dateNodes.AddClone(dateIterator.Current);
        }
        // i writes straight into data_esecuzione, which is still open; with no matching child it
        // writes nothing and the element stays empty.
        i(runtime, dateNodes);
        // WriteEndElement pairs with the WriteStartElementLocalName above rather than with an
        // unchecked start.
        output.WriteEndElement();
        // The four code elements are always emitted empty by this method.
        output.WriteStartElementUnchecked("codice_mw_prescrizione");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("codice_mw_prescrizione");
        output.WriteStartElementUnchecked("codice_nomenclatore_tariffario");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("codice_nomenclatore_tariffario");
        output.WriteStartElementUnchecked("codice_esterno");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("codice_esterno");
        output.WriteStartElementUnchecked("tipo_codice_esterno");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("tipo_codice_esterno");
        // nome_prescrizione repeats the sender logic above with its own iterators, so the two
        // elements always carry the same text.
        output.WriteStartElementUnchecked("nome_prescrizione");
        bool hasName = false;
        nameCheckIterator.Create(current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        while (nameCheckIterator.MoveNext()) {
            if (!string.Equals(nameCheckIterator.Current.Value, "")) {
                hasName = true;
                break;
            }
        }
        
        if (hasName) {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("   \n\t\t\t\t\tRICOV. ");
            namePrimaryIterator.Create(current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(!namePrimaryIterator.MoveNext() ? "" : namePrimaryIterator.Current.Value);
            bool hasNameDetail = false;
            nameDetailCheckIterator.Create(current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
            while (nameDetailCheckIterator.MoveNext()) {
                if (!string.Equals(nameDetailCheckIterator.Current.Value, "")) {
                    hasNameDetail = true;
                    break;
                }
            }
            
            if (hasNameDetail) {
                output.WriteStringUnchecked("\n\t\t\t\t\t\t(");
                nameDetailIterator.Create(current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                output.WriteStringUnchecked(!nameDetailIterator.MoveNext() ? "" : nameDetailIterator.Current.Value);
                output.WriteStringUnchecked(")\n\t\t\t\t\t");
            }
        } else {
            output.StartElementContentUnchecked();
            nameFallbackIterator.Create(current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(!nameFallbackIterator.MoveNext() ? "" : nameFallbackIterator.Current.Value);
        }
        output.WriteEndElementUnchecked("nome_prescrizione");
        // The remaining result, price and exemption elements are written empty.
        output.WriteStartElementUnchecked("risultato_valore_breve");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("risultato_valore_breve");
        output.WriteStartElementUnchecked("risultato_referto");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("risultato_referto");
        output.WriteStartElementUnchecked("risultato_valori_normali");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("risultato_valori_normali");
        output.WriteStartElementUnchecked("risultato_fuori_norma");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("risultato_fuori_norma");
        output.WriteStartElementUnchecked("risultato_unita_di_misura");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("risultato_unita_di_misura");
        output.WriteStartElementUnchecked("prezzo_unitario_euro");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("prezzo_unitario_euro");
        output.WriteStartElementUnchecked("origine_spesa_indotto");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("origine_spesa_indotto");
        output.WriteStartElementUnchecked("numero_esenzione");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("numero_esenzione");
        // Closes the PRESCRIZIONE_ACCERTAMENTO element opened at the start of the method.
        output.WriteEndElement();
    }
    
    /// <summary>
    /// Emits a record with id DIM_ plus position, so position 1 gives DIM_1. Unlike f, there is no
    /// non-empty test on the primary child. The sender text is always DIMISSIONE followed by the
    /// first primary child's value, plus the name-19 child in parentheses when it is non-empty.
    /// nome_prescrizione gets the DIMISSIONE text without the parenthesised part.
    /// </summary>
    private static void g(XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, double position) {
        ElementContentIterator senderPrimaryIterator = new ElementContentIterator();
        ElementContentIterator senderDetailCheckIterator = new ElementContentIterator();
        ElementContentIterator senderDetailIterator = new ElementContentIterator();
        ElementContentIterator dateIterator = new ElementContentIterator();
        ElementContentIterator namePrimaryIterator = new ElementContentIterator();
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("PRESCRIZIONE_ACCERTAMENTO");
        output.WriteStartAttributeUnchecked("io_id_paziente");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("io_id_prescrizione");
        output.WriteStringUnchecked("DIM_");
        output.WriteStringUnchecked(XsltConvert.ToString(position));
        output.WriteEndAttributeUnchecked();
        
        output.StartElementContentUnchecked();
        
        output.WriteStartElementUnchecked("PRESCRIZIONE_PADRE");
        output.WriteStartAttributeUnchecked("io_id_prescrizione");
        output.WriteStringUnchecked("");
        output.WriteEndAttributeUnchecked();
        
        output.StartElementContentUnchecked();
        
        output.WriteEndElementUnchecked("PRESCRIZIONE_PADRE");
        output.WriteStartElementUnchecked("io_nome_mittente_accertamento");
        
        output.StartElementContentUnchecked();
        // The prefix is written even when the primary child is missing, which leaves just the
        // literal text.
        output.WriteStringUnchecked("\n\t\t\t\t\tDIMISSIONE ");
        senderPrimaryIterator.Create(current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        output.WriteStringUnchecked(!senderPrimaryIterator.MoveNext() ? "" : senderPrimaryIterator.Current.Value);
        bool hasSenderDetail = false;
        // The parenthesised detail here reads a different child name than the detail in f.
        senderDetailCheckIterator.Create(current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
        while (senderDetailCheckIterator.MoveNext()) {
            if (!string.Equals(senderDetailCheckIterator.Current.Value, "")) {
                hasSenderDetail = true;
                break;
            }
        }
        
        if (hasSenderDetail) {
            output.WriteStringUnchecked("\n\t\t\t\t\t\t(");
            senderDetailIterator.Create(current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(!senderDetailIterator.MoveNext() ? "" : senderDetailIterator.Current.Value);
            output.WriteStringUnchecked(")\n\t\t\t\t\t");
        }
        output.WriteEndElementUnchecked("io_nome_mittente_accertamento");
        output.WriteStartElementUnchecked("data_richiesta");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("data_richiesta");
        output.WriteStartElementLocalName("data_esecuzione");
        XmlQueryNodeSequence dateNodes = XmlQueryNodeSequence.CreateOrReuse(null);
        // The value for data_esecuzione comes from another child name than in f, but the
        // formatting through i and the empty result when it is missing are the same.
        dateIterator.Create(current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
        while (dateIterator.MoveNext()) {
            dateNodes.AddClone(dateIterator.Current);
        }
        i(runtime, dateNodes);
        output.WriteEndElement();
        output.WriteStartElementUnchecked("codice_mw_prescrizione");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("codice_mw_prescrizione");
        output.WriteStartElementUnchecked("codice_nomenclatore_tariffario");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("codice_nomenclatore_tariffario");
        output.WriteStartElementUnchecked("codice_esterno");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("codice_esterno");
        output.WriteStartElementUnchecked("tipo_codice_esterno");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("tipo_codice_esterno");
        output.WriteStartElementUnchecked("nome_prescrizione");
        
        output.StartElementContentUnchecked();
        // Only the primary child follows the prefix here; the detail shown in
        // io_nome_mittente_accertamento is left out.
        output.WriteStringUnchecked("\n\t\t\t\t\tDIMISSIONE ");
        namePrimaryIterator.Create(current, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        output.WriteStringUnchecked(!namePrimaryIterator.MoveNext() ? "" : namePrimaryIterator.Current.Value);
        output.WriteEndElementUnchecked("nome_prescrizione");
        output.WriteStartElementUnchecked("risultato_valore_breve");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("risultato_valore_breve");
        output.WriteStartElementUnchecked("risultato_referto");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("risultato_referto");
        output.WriteStartElementUnchecked("risultato_valori_normali");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("risultato_valori_normali");
        output.WriteStartElementUnchecked("risultato_fuori_norma");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("risultato_fuori_norma");
        output.WriteStartElementUnchecked("risultato_unita_di_misura");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("risultato_unita_di_misura");
        output.WriteStartElementUnchecked("prezzo_unitario_euro");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("prezzo_unitario_euro");
        output.WriteStartElementUnchecked("origine_spesa_indotto");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("origine_spesa_indotto");
        output.WriteStartElementUnchecked("numero_esenzione");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("numero_esenzione");
        output.WriteEndElement();
    }
    
    /// <summary>
    /// Emits one measurement record chosen by nome_misura, which must equal peso, altezza,
    /// circonvita or circoncranio exactly, with a case-sensitive ordinal compare. Any other value,
    /// including null, matches no branch. In that case the value, id suffix, code and name all come
    /// out empty, while the element structure is still written in full.
    /// </summary>
    private static void h(XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, double position, string nome_misura) {
        XmlQueryOutput output = runtime.Output;
        // StartRtfConstruction swaps output for a writer that builds a temporary tree. The
        // matching EndRtfConstruction returns that tree as a navigator and restores the previous
        // writer into output. Each Start must be paired with its End before the record itself is
        // written.
        runtime.StartRtfConstruction(@"file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/PrilaVia.xsl", out output);
        ElementContentIterator weightIterator = new ElementContentIterator();
        ElementContentIterator heightIterator = new ElementContentIterator();
        ElementContentIterator waistIterator = new ElementContentIterator();
        ElementContentIterator headIterator = new ElementContentIterator();
        // Picks the child element for the requested measurement; only the first match's value is
        // used, and it is empty when absent.
        if (string.Equals(nome_misura, "peso")) {
            weightIterator.Create(current, runtime.GetAtomizedName(21), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(!weightIterator.MoveNext() ? "" : weightIterator.Current.Value);
        } else
        if (string.Equals(nome_misura, "altezza")) {
            heightIterator.Create(current, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(!heightIterator.MoveNext() ? "" : heightIterator.Current.Value);
        } else
        if (string.Equals(nome_misura, "circonvita")) {
            waistIterator.Create(current, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(!waistIterator.MoveNext() ? "" : waistIterator.Current.Value);
        } else
        if (string.Equals(nome_misura, "circoncranio")) {
            headIterator.Create(current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(!headIterator.MoveNext() ? "" : headIterator.Current.Value);
        }
        // measureValue holds the chosen text; its Value later fills both risultato_valore_breve
        // and risultato_referto.
        XPathNavigator measureValue = runtime.EndRtfConstruction(out output);
        // A second temporary tree captures i's output so the dashed value can be reused in two
        // elements, since i writes into whatever writer is current.
        runtime.StartRtfConstruction(@"file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/PrilaVia.xsl", out output);
        XmlQueryNodeSequence dateNodes = XmlQueryNodeSequence.CreateOrReuse(null);
        ElementContentIterator dateIterator = new ElementContentIterator();
        dateIterator.Create(current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
        while (dateIterator.MoveNext()) {
            dateNodes.AddClone(dateIterator.Current);
        }
        i(runtime, dateNodes);
        XPathNavigator measureDate = runtime.EndRtfConstruction(out output);
        // output is now the writer restored by the last EndRtfConstruction, so the record goes to
        // the caller's destination rather than into a temporary tree.
        output.WriteStartElementLocalName("PRESCRIZIONE_ACCERTAMENTO");
        output.WriteStartAttributeUnchecked("io_id_paziente");
        output.WriteStringUnchecked("1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("io_id_prescrizione");
        {
            // The attribute writer is saved because StartRtfConstruction replaces output. The
            // temporary tree's text is then written into the open attribute through the saved
            // writer, and EndRtfConstruction restores output for WriteEndAttributeUnchecked.
            XmlQueryOutput attributeOutput = output;
            runtime.StartRtfConstruction(@"file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/PrilaVia.xsl", out output);
            // Each measurement has its own id prefix followed by position, so altezza with
            // position 2 gives ALT_2.
            if (string.Equals(nome_misura, "peso")) {
                output.WriteStringUnchecked("PESO_");
                output.WriteStringUnchecked(XsltConvert.ToString(position));
            } else
            if (string.Equals(nome_misura, "altezza")) {
                output.WriteStringUnchecked("ALT_");
                output.WriteStringUnchecked(XsltConvert.ToString(position));
            } else
            if (string.Equals(nome_misura, "circonvita")) {
                output.WriteStringUnchecked("CIR_");
                output.WriteStringUnchecked(XsltConvert.ToString(position));
            } else
            if (string.Equals(nome_misura, "circoncranio")) {
                output.WriteStringUnchecked("CCC_");
                output.WriteStringUnchecked(XsltConvert.ToString(position));
            }
            attributeOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
        }
        output.WriteEndAttributeUnchecked();
        
        output.StartElementContentUnchecked();
        
        output.WriteStartElementUnchecked("PRESCRIZIONE_PADRE");
        output.WriteStartAttributeUnchecked("io_id_prescrizione");
        output.WriteStringUnchecked("");
        output.WriteEndAttributeUnchecked();
        
        output.StartElementContentUnchecked();
        
        output.WriteEndElementUnchecked("PRESCRIZIONE_PADRE");
        output.WriteStartElementUnchecked("io_nome_mittente_accertamento");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("io_nome_mittente_accertamento");
        output.WriteStartElementUnchecked("data_richiesta");
        
        output.StartElementContentUnchecked();
        // The same formatted value fills both data_richiesta and data_esecuzione, whereas f and g
        // leave data_richiesta empty.
        output.WriteStringUnchecked(measureDate.Value);
        output.WriteEndElementUnchecked("data_richiesta");
        output.WriteStartElementUnchecked("data_esecuzione");
        
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(measureDate.Value);
        output.WriteEndElementUnchecked("data_esecuzione");
        output.WriteStartElementUnchecked("codice_mw_prescrizione");
        
        output.StartElementContentUnchecked();
        {
            // Uses the same save, build and copy pattern as the id attribute, yielding a fixed
            // literal per measurement; an unrecognised nome_misura leaves the element empty.
            XmlQueryOutput codeOutput = output;
            runtime.StartRtfConstruction(@"file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/PrilaVia.xsl", out output);
            if (string.Equals(nome_misura, "peso")) {
                output.WriteStringUnchecked("1946");
            } else
            if (string.Equals(nome_misura, "altezza")) {
                output.WriteStringUnchecked("1935");
            } else
            if (string.Equals(nome_misura, "circonvita")) {
                output.WriteStringUnchecked("3560");
            } else
            if (string.Equals(nome_misura, "circoncranio")) {
                output.WriteStringUnchecked("2074");
            }
            codeOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
        }
        output.WriteEndElementUnchecked("codice_mw_prescrizione");
        output.WriteStartElementUnchecked("codice_nomenclatore_tariffario");
        
        output.StartElementContentUnchecked();
        {
            ElementContentIterator tariffCodeIterator = new ElementContentIterator();
            // The tariff code is the first matching child of current, or empty when there is none.
            tariffCodeIterator.Create(current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(!tariffCodeIterator.MoveNext() ? "" : tariffCodeIterator.Current.Value);
        }
        output.WriteEndElementUnchecked("codice_nomenclatore_tariffario");
        output.WriteStartElementUnchecked("codice_esterno");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("codice_esterno");
        output.WriteStartElementUnchecked("tipo_codice_esterno");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("tipo_codice_esterno");
        // Among these methods only h adds CODICE_PRESCRIZIONE, with tipo_codice and codice
        // attributes present but empty.
        output.WriteStartElementUnchecked("CODICE_PRESCRIZIONE");
        output.WriteStartAttributeUnchecked("tipo_codice");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codice");
        output.WriteEndAttributeUnchecked();
        
        output.StartElementContentUnchecked();
        
        output.WriteEndElementUnchecked("CODICE_PRESCRIZIONE");
        output.WriteStartElementUnchecked("nome_prescrizione");
        
        output.StartElementContentUnchecked();
        {
            // Builds the display name per measurement in the same way as the code above; it is
            // empty for an unrecognised nome_misura.
            XmlQueryOutput nameOutput = output;
            runtime.StartRtfConstruction(@"file:///c:/Users/devuser/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/PrilaVia.xsl", out output);
            if (string.Equals(nome_misura, "peso")) {
                output.WriteStringUnchecked("PESO");
            } else
            if (string.Equals(nome_misura, "altezza")) {
                output.WriteStringUnchecked("ALTEZZA");
            } else
            if (string.Equals(nome_misura, "circonvita")) {
                output.WriteStringUnchecked("CIRCONFERENZA VITA");
            } else
            if (string.Equals(nome_misura, "circoncranio")) {
                output.WriteStringUnchecked("CIRCONFERENZA CRANICA");
            }
            nameOutput.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
        }
        output.WriteEndElementUnchecked("nome_prescrizione");
        output.WriteStartElementUnchecked("risultato_valore_breve");
        
        output.StartElementContentUnchecked();
        // The raw measurement text goes into both result elements unchanged, while the range, flag
        // and unit elements stay empty.
        output.WriteStringUnchecked(measureValue.Value);
        output.WriteEndElementUnchecked("risultato_valore_breve");
        output.WriteStartElementUnchecked("risultato_referto");
        
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(measureValue.Value);
        output.WriteEndElementUnchecked("risultato_referto");
        output.WriteStartElementUnchecked("risultato_valori_normali");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("risultato_valori_normali");
        output.WriteStartElementUnchecked("risultato_fuori_norma");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("risultato_fuori_norma");
        output.WriteStartElementUnchecked("risultato_unita_di_misura");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("risultato_unita_di_misura");
        output.WriteStartElementUnchecked("prezzo_unitario_euro");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("prezzo_unitario_euro");
        output.WriteStartElementUnchecked("origine_spesa_indotto");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("origine_spesa_indotto");
        output.WriteStartElementUnchecked("numero_esenzione");
        
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("numero_esenzione");
        output.WriteEndElement();
    }
    
    /// <summary>
    /// Reformats the string value of data_m2000 with 1-based XPath substrings: characters 1 to 4, a
    /// dash, characters 5 and 6, a dash, then characters 7 and 8. For example, 12345678 gives
    /// 1234-56-78. A shorter value gives shorter parts, so 12345 gives 1234-5- because the third
    /// substring starts past the end. An empty list or empty value writes nothing at all.
    /// </summary>
    private static void i(XmlQueryRuntime runtime, System.Collections.Generic.IList<System.Xml.XPath.XPathItem> data_m2000) {
        XmlQueryOutput output = runtime.Output;
        // StringConcat gathers the five pieces so the result reaches the output as a single
        // string.
        StringConcat dateText = new StringConcat();
        if (XsltConvert.ToString(data_m2000).Length > 0) {
            // Writes to the output that is current at call time: an open data_esecuzione in f and
            // g, and a temporary tree in h.
            XmlQueryOutput dateOutput = output;
            dateText.Clear();
            // The list is converted to a string again for each part; any characters after the
            // eighth are dropped.
            dateText.Concat(XsltFunctions.Substring(XsltConvert.ToString(data_m2000), 1d, 4d));
            dateText.Concat("-");
            dateText.Concat(XsltFunctions.Substring(XsltConvert.ToString(data_m2000), 5d, 2d));
            dateText.Concat("-");
            dateText.Concat(XsltFunctions.Substring(XsltConvert.ToString(data_m2000), 7d, 2d));
            dateOutput.WriteString(dateText.GetResult());
        }
    }
}
