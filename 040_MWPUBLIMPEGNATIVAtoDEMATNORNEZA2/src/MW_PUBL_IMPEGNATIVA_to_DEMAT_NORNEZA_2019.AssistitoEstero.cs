/*
 * Writes six sibling elements into the runtime's XML output and then hands control to bd. Each
 * element redeclares the same eight namespace prefixes, and it gets content only when the
 * prescription-type and module values match fixed codes. Elements whose condition fails are closed
 * with no content. Four elements take the first value found along a fixed five-step child path
 * below source, one copies the birth-date argument directly, and one collects every node at the
 * end of such a path and passes the set to f.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019 {

    /// <summary>
    /// Writes the six elements in a fixed order at the output's current position, then calls bd.
    /// The navigators source, tipologia_della_ricetta_siss, tipo_modulo and data_nascita_assistito
    /// must be non-null because their Value is read without checks. The other parameters are not
    /// read here and are only forwarded to bd.
    /// </summary>
    private static void bc(XmlQueryRuntime runtime, XPathNavigator source, XPathNavigator codiceEsenzione, XPathNavigator codiceEsenzioneConICD9, XPathNavigator flagEsenzionePatologia, XPathNavigator isEsenzionePerPatologia, XPathNavigator oscurata, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator scheda_ammissione, XPathNavigator nota_prescizione, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator codice_asl_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, XPathNavigator urgenza_codice, XPathNavigator tipo_visita, XPathNavigator medico_firmatario_cf, XPathNavigator medico_titolare_cf, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator generaPromemoria, XPathNavigator flagRicElettronica, XPathNavigator tipo_modulo, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator tipo_di_prescrizione, XPathNavigator id_prescrizione, XPathNavigator versione_prodotto, XPathNavigator nome_prodotto) {
      // Starts as null, and is only turned into a real sequence inside the
      // dataScadenzaTesseraEuropea branch, where CreateOrReuse builds a new one from this default.
      XmlQueryNodeSequence sequence = default;
      // Every element below is written through this one output object, so the siblings appear in
      // exactly the order of the calls.
      XmlQueryOutput output = runtime.Output;
      // socNavigaz gets content only when tipologia_della_ricetta_siss is exactly "NA" or "ND".
      output.WriteStartElementLocalName("socNavigaz");
      // Namespace declarations have to be written before StartElementContentUnchecked, because
      // once content starts no more declarations can be added to the element.
      output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
      output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
      output.WriteNamespaceDeclarationUnchecked("my", "my:my");
      // string.Equals is an ordinal, case-sensitive comparison, so a value of "na" or " NA" does
      // not match and leaves the element empty.
      if (string.Equals(tipologia_della_ricetta_siss.Value, "NA") || string.Equals(tipologia_della_ricetta_siss.Value, "ND")) {
        // Closes the element's declaration section so the text written below becomes its content.
        output.StartElementContentUnchecked();
        // The iterators are structs left at their default values; each one is initialised by
        // Create before its first MoveNext.
        ElementContentIterator step1 = default, step2 = default, step3 = default, step4 = default, step5 = default;
        // Stays empty if no node is found along the path, so the element is still given a text
        // write, just an empty one.
        string value = "";
        bool found = false;
        // Each step selects child elements whose local name and namespace are the runtime's
        // atomized names at the given indexes. All five steps share namespace index 1.
        step1.Create(source, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        // Once found is set, every enclosing loop stops before its next MoveNext, so only the
        // first match in document order is used. For example, if two first-level children both
        // contain the full path, only the value under the first one is written.
        while (!found && step1.MoveNext()) {
          step2.Create(step1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
          while (!found && step2.MoveNext()) {
            step3.Create(step2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            while (!found && step3.MoveNext()) {
              step4.Create(step3.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
              while (!found && step4.MoveNext()) {
                // step5 is created again for each step4 node, and only its first matching child is
                // examined, because this is an if rather than a loop.
                step5.Create(step4.Current, runtime.GetAtomizedName(86), runtime.GetAtomizedName(1));
                if (step5.MoveNext()) {
                  // Value is the node's string value, which is the concatenated text of all its
                  // descendants.
                  value = step5.Current.Value;
                  found = true;
                }
              }
            }
          }
        }
        output.WriteStringUnchecked(value);
      }
      // Closes socNavigaz whether or not content was written; when the condition fails, only the
      // namespace declarations are present.
      output.WriteEndElement();
      // istituzCompetente reads the same path and final name as socNavigaz but under a different
      // condition. The two conditions share no code, so at most one of these two elements gets the
      // value.
      output.WriteStartElementLocalName("istituzCompetente");
      output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
      output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
      output.WriteNamespaceDeclarationUnchecked("my", "my:my");
      // The && short-circuits, so tipologia_della_ricetta_siss is only compared when tipo_modulo
      // is exactly "09". For example, module "09" with type "EE" is filled, while module "9" with
      // type "EE" is not.
      if (string.Equals(tipo_modulo.Value, "09") && (string.Equals(tipologia_della_ricetta_siss.Value, "UE") || string.Equals(tipologia_della_ricetta_siss.Value, "EE") || string.Equals(tipologia_della_ricetta_siss.Value, "NE") || string.Equals(tipologia_della_ricetta_siss.Value, "NX"))) {
        output.StartElementContentUnchecked();
        ElementContentIterator step1 = default, step2 = default, step3 = default, step4 = default, step5 = default;
        string value = "";
        bool found = false;
        step1.Create(source, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        while (!found && step1.MoveNext()) {
          step2.Create(step1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
          while (!found && step2.MoveNext()) {
            step3.Create(step2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            while (!found && step3.MoveNext()) {
              step4.Create(step3.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
              while (!found && step4.MoveNext()) {
                step5.Create(step4.Current, runtime.GetAtomizedName(86), runtime.GetAtomizedName(1));
                if (step5.MoveNext()) {
                  value = step5.Current.Value;
                  found = true;
                }
              }
            }
          }
        }
        output.WriteStringUnchecked(value);
      }
      output.WriteEndElement();
      // numeroTesseraEuropea uses the same condition as istituzCompetente, but the final path step
      // ends at a different name.
      output.WriteStartElementLocalName("numeroTesseraEuropea");
      output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
      output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
      output.WriteNamespaceDeclarationUnchecked("my", "my:my");
      if (string.Equals(tipo_modulo.Value, "09") && (string.Equals(tipologia_della_ricetta_siss.Value, "UE") || string.Equals(tipologia_della_ricetta_siss.Value, "EE") || string.Equals(tipologia_della_ricetta_siss.Value, "NE") || string.Equals(tipologia_della_ricetta_siss.Value, "NX"))) {
        output.StartElementContentUnchecked();
        ElementContentIterator step1 = default, step2 = default, step3 = default, step4 = default, step5 = default;
        string value = "";
        bool found = false;
        step1.Create(source, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        while (!found && step1.MoveNext()) {
          step2.Create(step1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
          while (!found && step2.MoveNext()) {
            step3.Create(step2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            while (!found && step3.MoveNext()) {
              step4.Create(step3.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
              while (!found && step4.MoveNext()) {
                // This is the only difference from the istituzCompetente search: the last step
                // looks for atomized name 87 instead of 86.
                step5.Create(step4.Current, runtime.GetAtomizedName(87), runtime.GetAtomizedName(1));
                if (step5.MoveNext()) {
                  value = step5.Current.Value;
                  found = true;
                }
              }
            }
          }
        }
        output.WriteStringUnchecked(value);
      }
      output.WriteEndElement();
      // dataNascitaAssIstEstera has the same condition but does no search; it copies the string
      // value of data_nascita_assistito as it stands.
      output.WriteStartElementLocalName("dataNascitaAssIstEstera");
      output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
      output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
      output.WriteNamespaceDeclarationUnchecked("my", "my:my");
      if (string.Equals(tipo_modulo.Value, "09") && (string.Equals(tipologia_della_ricetta_siss.Value, "UE") || string.Equals(tipologia_della_ricetta_siss.Value, "EE") || string.Equals(tipologia_della_ricetta_siss.Value, "NE") || string.Equals(tipologia_della_ricetta_siss.Value, "NX"))) {
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(data_nascita_assistito.Value);
      }
      output.WriteEndElement();
      // Unlike its siblings, this element uses the checked WriteNamespaceDeclaration and never
      // calls StartElementContentUnchecked. The output tracks its own state here, because the
      // content is written by f rather than by this method.
      output.WriteStartElementLocalName("dataScadenzaTesseraEuropea");
      output.WriteNamespaceDeclaration("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
      output.WriteNamespaceDeclaration("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      output.WriteNamespaceDeclaration("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      output.WriteNamespaceDeclaration("xsd", "http://www.w3.org/1999/XMLSchema");
      output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      output.WriteNamespaceDeclaration("msxsl", "urn:schemas-microsoft-com:xslt");
      output.WriteNamespaceDeclaration("tool", "http://www.vendor.example/xslt-tools");
      output.WriteNamespaceDeclaration("my", "my:my");
      if (string.Equals(tipo_modulo.Value, "09") && (string.Equals(tipologia_della_ricetta_siss.Value, "UE") || string.Equals(tipologia_della_ricetta_siss.Value, "EE") || string.Equals(tipologia_della_ricetta_siss.Value, "NE") || string.Equals(tipologia_della_ricetta_siss.Value, "NX"))) {
        // The node set is built only when the condition holds, so f is never called for elements
        // whose condition fails.
        sequence = XmlQueryNodeSequence.CreateOrReuse(sequence);
        ElementContentIterator step1 = default, step2 = default, step3 = default, step4 = default, step5 = default;
        step1.Create(source, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        // There is no found flag here, so the search collects every match at every level in
        // document order instead of stopping at the first.
        while (step1.MoveNext()) {
          step2.Create(step1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
          while (step2.MoveNext()) {
            step3.Create(step2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            while (step3.MoveNext()) {
              step4.Create(step3.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
              while (step4.MoveNext()) {
                step5.Create(step4.Current, runtime.GetAtomizedName(132), runtime.GetAtomizedName(1));
                while (step5.MoveNext()) {
                  // AddClone keeps a copy of each position, because step5.Current is the navigator
                  // that the next MoveNext moves.
                  sequence.AddClone(step5.Current);
                }
              }
            }
          }
        }
        // f receives the collected nodes and may get an empty sequence when the path matches
        // nothing.
        f(runtime, sequence);
      }
      output.WriteEndElement();
      // siglaStatoEstero lists the codes in a different order (UE, NE, NX, EE). The comparisons
      // have no side effects, so this accepts exactly the same values as the earlier conditions.
      // Its final path step uses atomized name 133.
      output.WriteStartElementLocalName("siglaStatoEstero");
      output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
      output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
      output.WriteNamespaceDeclarationUnchecked("my", "my:my");
      if (string.Equals(tipo_modulo.Value, "09") && (string.Equals(tipologia_della_ricetta_siss.Value, "UE") || string.Equals(tipologia_della_ricetta_siss.Value, "NE") || string.Equals(tipologia_della_ricetta_siss.Value, "NX") || string.Equals(tipologia_della_ricetta_siss.Value, "EE"))) {
        output.StartElementContentUnchecked();
        ElementContentIterator step1 = default, step2 = default, step3 = default, step4 = default, step5 = default;
        string value = "";
        bool found = false;
        step1.Create(source, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        while (!found && step1.MoveNext()) {
          step2.Create(step1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
          while (!found && step2.MoveNext()) {
            step3.Create(step2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            while (!found && step3.MoveNext()) {
              step4.Create(step3.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
              while (!found && step4.MoveNext()) {
                step5.Create(step4.Current, runtime.GetAtomizedName(133), runtime.GetAtomizedName(1));
                if (step5.MoveNext()) {
                  value = step5.Current.Value;
                  found = true;
                }
              }
            }
          }
        }
        output.WriteStringUnchecked(value);
      }
      output.WriteEndElement();
      // bd receives every argument after runtime and source in the reverse of this method's
      // parameter order, starting with nome_prodotto and ending with codiceEsenzione. Any new
      // parameter must keep that mirrored placement.
      bd(runtime, source, nome_prodotto, versione_prodotto, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, scheda_ammissione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
    }
}
