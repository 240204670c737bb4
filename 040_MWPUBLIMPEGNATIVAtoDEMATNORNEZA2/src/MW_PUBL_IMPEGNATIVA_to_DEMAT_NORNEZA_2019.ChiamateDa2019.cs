/*
 * Builds parts of an XML request by writing elements directly to the shared XmlQueryOutput of the
 * runtime passed in. Values come from the child elements of one input node and from navigator
 * parameters. chiamateDaImpegnativa_2019 writes six elements, taking tipoAccesso either from a
 * child of input or from a search under input's grandparent. chiamateDaNotaPrestazione_2019 writes
 * four: a note text of up to 256 characters, and three values that depend on whether
 * descrizione_farmaco_full contains "®". chiamateDaPrescrizione1_2019 only forwards its arguments
 * to scriviPrescrizione1_2019. Each element is opened, given the same eight namespace
 * declarations, filled, then closed before the next one starts.
 */
#pragma warning disable 1591

using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019
{
    /// <summary>
    /// Writes, in this fixed order, tipoAccesso, numeroNotaMelsarix, condErogabilitaMelsarix,
    /// approprPrescrittiva, patologia and prescrizione1 for one referral node. The output order is
    /// the element order of the request, so steps must not be reordered.
    /// </summary>
    private static void chiamateDaImpegnativa_2019(XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator input, System.Xml.XPath.XPathNavigator notaPrestazione, System.Xml.XPath.XPathNavigator confezioni_quantita, System.Xml.XPath.XPathNavigator nome_prodotto, System.Xml.XPath.XPathNavigator versione_prodotto, System.Xml.XPath.XPathNavigator id_prescrizione, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator generaPromemoria, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, System.Xml.XPath.XPathNavigator data_nascita_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator scheda_ammissione, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator codiceEsenzione, System.Xml.XPath.XPathNavigator io_id_prescrizione_accertamento, System.Xml.XPath.XPathNavigator prescrizioni_quantita, System.Xml.XPath.XPathNavigator numero_sedute)
    {
        // Every child lookup gets its own iterator. Nested loops need separate ones, because
        // calling Create on an iterator that an outer loop is still walking would restart it and
        // lose the outer position.
        ElementContentIterator iter = default(ElementContentIterator);
        XPathNavigator elt = null;
        XPathNavigator root = null;
        XPathNavigator elt0 = null;
        XPathNavigator root0 = null;
        ElementContentIterator iter0 = default(ElementContentIterator);
        ElementContentIterator iter1 = default(ElementContentIterator);
        ElementContentIterator iter2 = default(ElementContentIterator);
        ElementContentIterator iter3 = default(ElementContentIterator);
        ElementContentIterator iter4 = default(ElementContentIterator);
        ElementContentIterator iter5 = default(ElementContentIterator);
        ElementContentIterator iter6 = default(ElementContentIterator);
        ElementContentIterator iter7 = default(ElementContentIterator);
        ElementContentIterator iter8 = default(ElementContentIterator);
        ElementContentIterator iter9 = default(ElementContentIterator);
        ElementContentIterator iter10 = default(ElementContentIterator);
        ElementContentIterator iter11 = default(ElementContentIterator);
        // Every element below follows the same sequence: WriteStartElementLocalName, the namespace
        // declarations, StartElementContentUnchecked, the text, then WriteEndElement. The
        // declarations must come before StartElementContentUnchecked, and a change to the prefix
        // list should be repeated in every block so the elements stay alike.
        XmlQueryOutput output = runtime.Output;
        // tipoAccesso ends up holding the input's own child value, "0", "1" or nothing, depending
        // on the checks below.
        output.WriteStartElementLocalName("tipoAccesso");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // Checks whether any child of input matching atomized names 125 and 1 has a non-empty
        // string value; the loop stops at the first such child.
        iter.Create(input, runtime.GetAtomizedName(125), runtime.GetAtomizedName(1));
        bool hasValue = false;
        while (iter.MoveNext())
        {
            if (!string.Equals(iter.Current.Value, ""))
            {
                hasValue = true;
                break;
            }
        }

        // Stays empty when no rule below sets it, so tipoAccesso is then written as an empty
        // element.
        string s_mw_publ_impegnativa = "";
        if (hasValue)
        {
            // Rereads from the start and writes the first matching child, which need not be the
            // non-empty one found above: with children "" and "A", hasValue is true but "" is
            // written.
            iter6.Create(input, runtime.GetAtomizedName(125), runtime.GetAtomizedName(1));
            s_mw_publ_impegnativa = iter6.MoveNext() ? iter6.Current.Value : "";
        }
        else
        {
            // When no child has a value, the code goes two levels up from input and walks children
            // matching atomized names 11, then 12, then 126 beneath that grandparent, testing each
            // value for "2".
            bool found0 = false;
            // SyncToNavigator yields a navigator on input's position that is separate from input,
            // so the MoveToParent calls below leave input in place for the later steps that still
            // read it.
            elt = XmlQueryRuntime.SyncToNavigator(elt, input);
            if (elt.MoveToParent())
            {
                root = XmlQueryRuntime.SyncToNavigator(root, elt);
                // If input has no parent or no grandparent, the search is skipped and found0 stays
                // false. The "3" search is then skipped the same way, and tipoAccesso ends up
                // empty.
                if (root.MoveToParent())
                {
                    iter0.Create(root, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                    // The !found0 test in each loop condition ends all three nested loops as soon
                    // as one match is found.
                    while (!found0 && iter0.MoveNext())
                    {
                        iter1.Create(iter0.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                        while (!found0 && iter1.MoveNext())
                        {
                            iter2.Create(iter1.Current, runtime.GetAtomizedName(126), runtime.GetAtomizedName(1));
                            while (!found0 && iter2.MoveNext())
                            {
                                // The comparison is ordinal and exact, so values such as " 2" or
                                // "02" do not match.
                                found0 = string.Equals(iter2.Current.Value, "2");
                            }
                        }
                    }
                }
            }

            // A "2" anywhere in the walk wins over a "3", whatever their order: values "3" then
            // "2" give "0", because the "3" search runs only when no "2" was found.
            if (found0)
            {
                s_mw_publ_impegnativa = "0";
            }
            else
            {
                // The second walk repeats the same path from a fresh navigator on input, now
                // looking for "3", so the same nodes are traversed a second time.
                bool found1 = false;
                elt0 = XmlQueryRuntime.SyncToNavigator(elt0, input);
                if (elt0.MoveToParent())
                {
                    root0 = XmlQueryRuntime.SyncToNavigator(root0, elt0);
                    if (root0.MoveToParent())
                    {
                        iter3.Create(root0, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                        while (!found1 && iter3.MoveNext())
                        {
                            iter4.Create(iter3.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                            while (!found1 && iter4.MoveNext())
                            {
                                iter5.Create(iter4.Current, runtime.GetAtomizedName(126), runtime.GetAtomizedName(1));
                                while (!found1 && iter5.MoveNext())
                                {
                                    found1 = string.Equals(iter5.Current.Value, "3");
                                }
                            }
                        }
                    }
                }

                // When neither "2" nor "3" is found, the empty string set above is kept.
                if (found1)
                {
                    s_mw_publ_impegnativa = "1";
                }
            }
        }

        output.WriteStringUnchecked(s_mw_publ_impegnativa);
        output.WriteEndElement();
        output.WriteStartElementLocalName("numeroNotaMelsarix");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        iter7.Create(input, runtime.GetAtomizedName(119), runtime.GetAtomizedName(1));
        // Only the first matching child is used, and a missing one writes an empty element.
        // condErogabilitaMelsarix, approprPrescrittiva and patologia below follow the same rule.
        output.WriteStringUnchecked(iter7.MoveNext() ? iter7.Current.Value : "");
        output.WriteEndElement();
        output.WriteStartElementLocalName("condErogabilitaMelsarix");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        iter8.Create(input, runtime.GetAtomizedName(127), runtime.GetAtomizedName(1));
        output.WriteStringUnchecked(iter8.MoveNext() ? iter8.Current.Value : "");
        output.WriteEndElement();
        output.WriteStartElementLocalName("approprPrescrittiva");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        iter9.Create(input, runtime.GetAtomizedName(128), runtime.GetAtomizedName(1));
        output.WriteStringUnchecked(iter9.MoveNext() ? iter9.Current.Value : "");
        output.WriteEndElement();
        output.WriteStartElementLocalName("patologia");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        iter10.Create(input, runtime.GetAtomizedName(129), runtime.GetAtomizedName(1));
        output.WriteStringUnchecked(iter10.MoveNext() ? iter10.Current.Value : "");
        output.WriteEndElement();
        output.WriteStartElementLocalName("prescrizione1");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // prescrizione1 gets "TV;" when any child matching atomized name 122 has the value exactly
        // "true". The match is ordinal and case-sensitive, so "True" or " true" does not count,
        // and the loop stops at the first hit.
        iter11.Create(input, runtime.GetAtomizedName(122), runtime.GetAtomizedName(1));
        string s = "";
        while (iter11.MoveNext())
        {
            if (string.Equals(iter11.Current.Value, "true"))
            {
                s = "TV;";
                break;
            }
        }

        // With no such child, or none equal to "true", an empty prescrizione1 element is still
        // written.
        output.WriteStringUnchecked(s);
        output.WriteEndElement();
    }

    /// <summary>
    /// Writes notaPrestazione, flagNonSostituibile, codMotivazione and motivazNote in that order
    /// for one input node. Beyond input's own children it reads nota_prescizione,
    /// descrizione_farmaco_full, codice_motivo_per_non_sostituibile and quesito_diagnostico.
    /// </summary>
    private static void chiamateDaNotaPrestazione_2019(XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator input, System.Xml.XPath.XPathNavigator confezioni_quantita, System.Xml.XPath.XPathNavigator io_id_prescrizione_farmaco, System.Xml.XPath.XPathNavigator codice_nota_AIFA, System.Xml.XPath.XPathNavigator nome_equivalenza, System.Xml.XPath.XPathNavigator codice_equivalenza, System.Xml.XPath.XPathNavigator modo_farmaco_stampato, System.Xml.XPath.XPathNavigator codice_atc_principio_attivo, System.Xml.XPath.XPathNavigator descrizione_farmaco, System.Xml.XPath.XPathNavigator descrizione_farmaco_temp, System.Xml.XPath.XPathNavigator descrizione_farmaco_full, System.Xml.XPath.XPathNavigator codice_aic_farmaco, System.Xml.XPath.XPathNavigator id_item_farmaco_2, System.Xml.XPath.XPathNavigator n_prescrizione_2, System.Xml.XPath.XPathNavigator codiceEsenzione, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator scheda_ammissione, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, System.Xml.XPath.XPathNavigator urgenza_codice, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator generaPromemoria, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator id_prescrizione, System.Xml.XPath.XPathNavigator versione_prodotto, System.Xml.XPath.XPathNavigator nome_prodotto)
    {
        ElementContentIterator iter = default(ElementContentIterator);
        ElementContentIterator iter0 = default(ElementContentIterator);
        ElementContentIterator iter1 = default(ElementContentIterator);
        ElementContentIterator iter2 = default(ElementContentIterator);
        ElementContentIterator iter3 = default(ElementContentIterator);
        ElementContentIterator iter4 = default(ElementContentIterator);
        ElementContentIterator iter5 = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("notaPrestazione");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // bothPresent is true only when the first child matching atomized name 54 and the first
        // child matching 55 both have non-empty values; 55 is read only if 54 is non-empty.
        iter.Create(input, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
        bool bothPresent = false;
        if ((iter.MoveNext() ? iter.Current.Value : "").Length > 0)
        {
            iter0.Create(input, runtime.GetAtomizedName(55), runtime.GetAtomizedName(1));
            bothPresent = (iter0.MoveNext() ? iter0.Current.Value : "").Length > 0;
        }

        string s;
        if (bothPresent)
        {
            iter1.Create(input, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
            string s1 = iter1.MoveNext() ? iter1.Current.Value : "";
            string s0 = " - ";
            iter2.Create(input, runtime.GetAtomizedName(55), runtime.GetAtomizedName(1));
            // Joins both values with " - " between them and keeps characters 1 to 256 using XPath
            // substring, which counts from 1. For example, "AB" and "CD" give "AB - CD", and a
            // 300-character join keeps its first 256 characters.
            s = XsltFunctions.Substring(string.Concat(s1, s0, iter2.MoveNext() ? iter2.Current.Value : ""), 1.0, 256.0);
        }
        else
        {
            // Otherwise the first non-empty source wins, in this order: the 54 child, then the
            // string value of nota_prescizione, then the 55 child. Each is cut to 256 characters
            // the same way.
            iter3.Create(input, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
            if ((iter3.MoveNext() ? iter3.Current.Value : "").Length > 0)
            {
                iter4.Create(input, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
                s = XsltFunctions.Substring(iter4.MoveNext() ? iter4.Current.Value : "", 1.0, 256.0);
            }
            else if (nota_prescizione.Value.Length > 0)
            {
                // Here nota_prescizione outranks the 55 child: with 54 empty, 55 equal to "CD" and
                // nota_prescizione equal to "X", "X" is written.
                s = XsltFunctions.Substring(nota_prescizione.Value, 1.0, 256.0);
            }
            else
            {
                // Reached when both 54 and nota_prescizione are empty; if 55 is empty too,
                // notaPrestazione is written empty.
                iter5.Create(input, runtime.GetAtomizedName(55), runtime.GetAtomizedName(1));
                s = XsltFunctions.Substring(iter5.MoveNext() ? iter5.Current.Value : "", 1.0, 256.0);
            }
        }

        // s is set on every branch above, so notaPrestazione always gets a text node, possibly an
        // empty one.
        output.WriteStringUnchecked(s);
        output.WriteEndElement();
        output.WriteStartElementLocalName("flagNonSostituibile");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // Writes "S" when the string value of descrizione_farmaco_full contains "®" (ordinal,
        // case-sensitive), otherwise "N". The same test guards codMotivazione and motivazNote
        // below, so their content appears only alongside "S".
        output.WriteStringUnchecked(!descrizione_farmaco_full.Value.Contains("®") ? "N" : "S");
        output.WriteEndElement();
        output.WriteStartElementLocalName("codMotivazione");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // Without "®", StartElementContentUnchecked is skipped and the element is closed right
        // after its declarations, giving an empty codMotivazione. With it, the string value of
        // codice_motivo_per_non_sostituibile is written even if that value is empty.
        if (descrizione_farmaco_full.Value.Contains("®"))
        {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(codice_motivo_per_non_sostituibile.Value);
        }

        // The element is closed on both paths, so the next element always starts as a sibling.
        output.WriteEndElement();
        output.WriteStartElementLocalName("motivazNote");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // Follows the same rule as codMotivazione: motivazNote carries the string value of
        // quesito_diagnostico only when the description contains "®".
        if (descrizione_farmaco_full.Value.Contains("®"))
        {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(quesito_diagnostico.Value);
        }

        output.WriteEndElement();
    }

    private static void chiamateDaPrescrizione1_2019(XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator input, System.Xml.XPath.XPathNavigator nome_prodotto, System.Xml.XPath.XPathNavigator versione_prodotto, System.Xml.XPath.XPathNavigator id_prescrizione, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator generaPromemoria, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, System.Xml.XPath.XPathNavigator data_nascita_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator scheda_ammissione, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator codiceEsenzione)
    {
        // Arguments go to scriviPrescrizione1_2019 in exactly the reverse of this method's
        // parameter order, codiceEsenzione first and nome_prodotto last. A parameter added or
        // moved here must take the mirrored position in the call.
        scriviPrescrizione1_2019(runtime, input, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, scheda_ammissione, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione, versione_prodotto, nome_prodotto);
    }
}

#pragma warning restore 1591
