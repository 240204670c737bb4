/*
 * Turns an input XML document into a series of flat output elements for a
 * prescription-registration message, and writes them to the shared XmlQueryRuntime output.
 * registraImpegnativa writes five elements in a fixed order. It looks up some values by walking
 * chains of child elements from the root, and others it takes from the navigator parameters. It
 * then hands the same argument set to registraRichIssueDettaglioPrescrizione, which adds a sixth
 * element, testata1. funComProtEsenzione walks a subtree recursively: two element names go to
 * dedicated handlers, and plain text is copied as is. myReps builds, once per runtime, a small
 * lookup tree that maps accented vowels to a plain vowel plus an apostrophe.
 */
using System; 
using System.Xml.XPath; 
using System.Xml.Xsl; 
using System.Xml.Xsl.Runtime; 

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019 {

    /// <summary>
    /// Writes ASLAssistito, provAssistito, generaPromemoria, contatorePAI and nrProtocollo in that
    /// order, then calls registraRichIssueDettaglioPrescrizione, so testata1 always follows
    /// nrProtocollo. Each element is opened and closed here. When its condition fails, the element
    /// is still emitted, with no content. Only root, tipologia_della_ricetta_siss,
    /// codice_regione_asl_assistito, codice_asl_assistito, flagRicElettronica and generaPromemoria
    /// are read directly; the full parameter set is forwarded to the next method.
    /// </summary>
    private static void registraImpegnativa(XmlQueryRuntime runtime, XPathNavigator root, XPathNavigator nome_prodotto, XPathNavigator versione_prodotto, XPathNavigator id_prescrizione, XPathNavigator tipo_di_prescrizione, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipo_modulo, XPathNavigator flagRicElettronica, XPathNavigator generaPromemoria, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator medico_titolare_cf, XPathNavigator medico_firmatario_cf, XPathNavigator tipo_visita, XPathNavigator urgenza_codice, String numero_tessera, String codice_identificativo_istituzione, XPathNavigator data_nascita_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator codice_asl_assistito, XPathNavigator quesito, XPathNavigator quesito_diagnostico, XPathNavigator nota_prescizione, XPathNavigator scheda_ammissione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator oscurata, XPathNavigator isEsenzionePerPatologia, XPathNavigator flagEsenzionePatologia, XPathNavigator codiceEsenzioneConICD9, XPathNavigator codiceEsenzione)
    {
      // The one writer for every element below; each element must be closed with WriteEndElement
      // before the next one opens.
      XmlQueryOutput q;
      // Each iterator stands for one level of a child-element path. It starts as a default value
      // and is re-created with Create for every parent node, so its state is reset on each pass.
      ElementContentIterator i_1_1 = default(ElementContentIterator);
      ElementContentIterator i_2_1 = default(ElementContentIterator);
      ElementContentIterator i_3_1 = default(ElementContentIterator);
      ElementContentIterator i_4_1 = default(ElementContentIterator);
      ElementContentIterator i_5_1 = default(ElementContentIterator);
      ElementContentIterator i_6_1 = default(ElementContentIterator);
      ElementContentIterator i_7_1 = default(ElementContentIterator);
      ElementContentIterator i_8_1 = default(ElementContentIterator);
      ElementContentIterator i_9_1 = default(ElementContentIterator);
      ElementContentIterator i_10_1 = default(ElementContentIterator);
      ElementContentIterator i_11_1 = default(ElementContentIterator);
      ElementContentIterator i_12_1 = default(ElementContentIterator);
      ElementContentIterator i_13_1 = default(ElementContentIterator);
      ElementContentIterator i_14_1 = default(ElementContentIterator);
      ElementContentIterator i_15_1 = default(ElementContentIterator);
      ElementContentIterator i_16_1 = default(ElementContentIterator);
      ElementContentIterator i_17_1 = default(ElementContentIterator);
      ElementContentIterator i_18_1 = default(ElementContentIterator);
      ElementContentIterator i_19_1 = default(ElementContentIterator);
      ElementContentIterator i_20_1 = default(ElementContentIterator);
      ElementContentIterator i_21_1 = default(ElementContentIterator);
      ElementContentIterator i_22_1 = default(ElementContentIterator);
      ElementContentIterator i_23_1 = default(ElementContentIterator);
      ElementContentIterator i_24_1 = default(ElementContentIterator);
      ElementContentIterator i_25_1 = default(ElementContentIterator);
      ElementContentIterator i_26_1 = default(ElementContentIterator);
      ElementContentIterator i_27_1 = default(ElementContentIterator);
      ElementContentIterator i_28_1 = default(ElementContentIterator);
      ElementContentIterator i_29_1 = default(ElementContentIterator);
      ElementContentIterator i_30_1 = default(ElementContentIterator);
      ElementContentIterator i_31_1 = default(ElementContentIterator);
      ElementContentIterator i_32_1 = default(ElementContentIterator);
      // Writes into whatever output the runtime currently has open, so the caller decides where
      // these elements land.
      q = runtime.Output;
      // Every output element repeats the same eight namespace declarations. Keep this block in
      // step with its copies if a prefix is added or changed.
      q.WriteStartElementLocalName("ASLAssistito");
      q.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
      q.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      q.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      q.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
      q.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      q.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
      q.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
      q.WriteNamespaceDeclarationUnchecked("my", "my:my");
      // ASLAssistito gets text only when the SISS prescription type is exactly the empty string.
      // The text is the region code followed directly by the ASL code. For example, "030" and
      // "301" give "030301". With any other type, the element is written empty.
      if (string.Equals(tipologia_della_ricetta_siss.Value, "")) {
        q.StartElementContentUnchecked();
        q.WriteStringUnchecked(string.Concat(codice_regione_asl_assistito.Value, codice_asl_assistito.Value));
      }
      q.WriteEndElement();
      // provAssistito is filled under the same empty-SISS-type condition as ASLAssistito.
      // Otherwise it stays empty.
      q.WriteStartElementLocalName("provAssistito");
      q.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
      q.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      q.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      q.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
      q.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      q.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
      q.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
      q.WriteNamespaceDeclarationUnchecked("my", "my:my");
      if (string.Equals(tipologia_della_ricetta_siss.Value, "")) {
        q.StartElementContentUnchecked();
        XmlQueryOutput q_1 = q;
        string tmp_1 = "";
        bool found_1 = false;
        // First lookup: a four-level chain of child elements from the root, then the value of the
        // first matching fifth-level child. found_1 stops every enclosing loop at the first hit.
        // If no path matches, tmp_1 stays "".
        i_1_1.Create(root, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        while (!found_1 && i_1_1.MoveNext()) {
          i_2_1.Create(i_1_1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
          while (!found_1 && i_2_1.MoveNext()) {
            i_3_1.Create(i_2_1.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
            while (!found_1 && i_3_1.MoveNext()) {
              i_4_1.Create(i_3_1.Current, runtime.GetAtomizedName(76), runtime.GetAtomizedName(1));
              while (!found_1 && i_4_1.MoveNext()) {
                i_5_1.Create(i_4_1.Current, runtime.GetAtomizedName(134), runtime.GetAtomizedName(1));
                // Only the first matching leaf under the current parent is read. If that parent
                // has none, the search moves on to the next candidate parent one level up.
                if (i_5_1.MoveNext()) {
                  tmp_1 = i_5_1.Current.Value;
                  found_1 = true;
                }
              }
            }
          }
        }
        
        string tmp_2 = "";
        bool found_2 = false;
        // An empty tmp_1 switches to a different six-level path from the root. A non-empty tmp_1
        // walks the first path again with the same early stop, so tmp_2 ends up equal to tmp_1.
        // For example, if the first path yields "MI", "MI" is written; if it yields "", the second
        // path's first value is written, or "" if there is none.
        if (tmp_1.Length == 0) {
          i_6_1.Create(root, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
          while (!found_2 && i_6_1.MoveNext()) {
            i_7_1.Create(i_6_1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
            while (!found_2 && i_7_1.MoveNext()) {
              i_8_1.Create(i_7_1.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
              while (!found_2 && i_8_1.MoveNext()) {
                i_9_1.Create(i_8_1.Current, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
                while (!found_2 && i_9_1.MoveNext()) {
                  i_10_1.Create(i_9_1.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                  while (!found_2 && i_10_1.MoveNext()) {
                    i_11_1.Create(i_10_1.Current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
                    if (i_11_1.MoveNext()) {
                      tmp_2 = i_11_1.Current.Value;
                      found_2 = true;
                    }
                  }
                }
              }
            }
          }
        } else {
          i_12_1.Create(root, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
          while (!found_2 && i_12_1.MoveNext()) {
            i_13_1.Create(i_12_1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
            while (!found_2 && i_13_1.MoveNext()) {
              i_14_1.Create(i_13_1.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
              while (!found_2 && i_14_1.MoveNext()) {
                i_15_1.Create(i_14_1.Current, runtime.GetAtomizedName(76), runtime.GetAtomizedName(1));
                while (!found_2 && i_15_1.MoveNext()) {
                  i_16_1.Create(i_15_1.Current, runtime.GetAtomizedName(134), runtime.GetAtomizedName(1));
                  if (i_16_1.MoveNext()) {
                    tmp_2 = i_16_1.Current.Value;
                    found_2 = true;
                  }
                }
              }
            }
          }
        }
        // The value may be empty; the element is then opened for content but carries no text.
        q_1.WriteStringUnchecked(tmp_2);
      }
      q.WriteEndElement();
      q.WriteStartElementLocalName("generaPromemoria");
      q.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
      q.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      q.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      q.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
      q.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      q.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
      q.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
      q.WriteNamespaceDeclarationUnchecked("my", "my:my");
      q.StartElementContentUnchecked();
      // Ordinal, case-sensitive test. Only flagRicElettronica exactly "E" combined with
      // generaPromemoria not equal to "false" gives "SI". For example, "E" with "" gives "SI", "E"
      // with "false" gives "NO", and "e" with "true" gives "NO".
      q.WriteStringUnchecked((string.Equals(flagRicElettronica.Value, "E") && !string.Equals(generaPromemoria.Value, "false")) ? "SI" : "NO");
      q.WriteEndElement();
      q.WriteStartElementLocalName("contatorePAI");
      q.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
      q.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      q.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      q.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
      q.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      q.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
      q.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
      q.WriteNamespaceDeclarationUnchecked("my", "my:my");
      // Existence test: true if any fourth-level node under the chain has the value "true". The
      // loops stop at the first such node. Values such as "TRUE" or " true" do not count.
      bool found_3 = false;
      i_17_1.Create(root, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
      while (!found_3 && i_17_1.MoveNext()) {
        i_18_1.Create(i_17_1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
        while (!found_3 && i_18_1.MoveNext()) {
          i_19_1.Create(i_18_1.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
          while (!found_3 && i_19_1.MoveNext()) {
            i_20_1.Create(i_19_1.Current, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
            while (!found_3 && i_20_1.MoveNext()) {
              found_3 = string.Equals(i_20_1.Current.Value, "true");
            }
          }
        }
      }
      // contatorePAI gets text only when the flag test passed. Otherwise it is written empty.
      if (found_3) {
        q.StartElementContentUnchecked();
        XmlQueryOutput q_2 = q;
        string tmp_5 = "";
        bool found_4 = false;
        // Walks the same three levels as the flag test again, but reads a different leaf: the
        // first one found under any matching parent. The value need not come from the same parent
        // whose flag was "true" when several parents match.
        i_21_1.Create(root, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
        while (!found_4 && i_21_1.MoveNext()) {
          i_22_1.Create(i_21_1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
          while (!found_4 && i_22_1.MoveNext()) {
            i_23_1.Create(i_22_1.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
            while (!found_4 && i_23_1.MoveNext()) {
              i_24_1.Create(i_23_1.Current, runtime.GetAtomizedName(40), runtime.GetAtomizedName(1));
              if (i_24_1.MoveNext()) {
                tmp_5 = i_24_1.Current.Value;
                found_4 = true;
              }
            }
          }
        }
        // Writes "" when no such leaf exists, even though the flag was true.
        q_2.WriteStringUnchecked(tmp_5);
      }
      q.WriteEndElement();
      // nrProtocollo follows the contatorePAI pattern. It uses the same "true" flag test, then
      // reads yet another leaf under the same three-level chain.
      q.WriteStartElementLocalName("nrProtocollo");
      q.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
      q.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      q.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      q.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
      q.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      q.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
      q.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
      q.WriteNamespaceDeclarationUnchecked("my", "my:my");
      bool found_5 = false;
      i_25_1.Create(root, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
      while (!found_5 && i_25_1.MoveNext()) {
        i_26_1.Create(i_25_1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
        while (!found_5 && i_26_1.MoveNext()) {
          i_27_1.Create(i_26_1.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
          while (!found_5 && i_27_1.MoveNext()) {
            i_28_1.Create(i_27_1.Current, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
            while (!found_5 && i_28_1.MoveNext()) {
              found_5 = string.Equals(i_28_1.Current.Value, "true");
            }
          }
        }
      }
      if (found_5) {
        q.StartElementContentUnchecked();
        XmlQueryOutput q_3 = q;
        string tmp_6 = "";
        bool found_6 = false;
        i_29_1.Create(root, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
        while (!found_6 && i_29_1.MoveNext()) {
          i_30_1.Create(i_29_1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
          while (!found_6 && i_30_1.MoveNext()) {
            i_31_1.Create(i_30_1.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
            while (!found_6 && i_31_1.MoveNext()) {
              i_32_1.Create(i_31_1.Current, runtime.GetAtomizedName(41), runtime.GetAtomizedName(1));
              if (i_32_1.MoveNext()) {
                tmp_6 = i_32_1.Current.Value;
                found_6 = true;
              }
            }
          }
        }
        q_3.WriteStringUnchecked(tmp_6);
      }
      q.WriteEndElement();
      // The arguments are passed in reverse order, which matches the callee's reversed parameter
      // list one to one. Reordering either list alone would shift values into the wrong
      // parameters.
      registraRichIssueDettaglioPrescrizione(runtime, root, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, scheda_ammissione, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, generaPromemoria, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione, versione_prodotto, nome_prodotto);
    }
  
    /// <summary>
    /// Builds testata1. Its text concatenates one "PT=value;" entry for each qualifying node under
    /// a two-level child path from the root, written in document order. The text is gathered in a
    /// temporary result tree first, then written as one string.
    /// </summary>
    private static void registraRichIssueDettaglioPrescrizione(XmlQueryRuntime runtime, XPathNavigator root, XPathNavigator codiceEsenzione, XPathNavigator codiceEsenzioneConICD9, XPathNavigator flagEsenzionePatologia, XPathNavigator isEsenzionePerPatologia, XPathNavigator oscurata, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator scheda_ammissione, XPathNavigator nota_prescizione, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator codice_asl_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator data_nascita_assistito, String codice_identificativo_istituzione, String numero_tessera, XPathNavigator urgenza_codice, XPathNavigator tipo_visita, XPathNavigator medico_firmatario_cf, XPathNavigator medico_titolare_cf, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator generaPromemoria, XPathNavigator flagRicElettronica, XPathNavigator tipo_modulo, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator tipo_di_prescrizione, XPathNavigator id_prescrizione, XPathNavigator versione_prodotto, XPathNavigator nome_prodotto)
    {
      XmlQueryOutput q;
      ElementContentIterator i_33_1 = default(ElementContentIterator);
      ElementContentIterator i_34_1 = default(ElementContentIterator);
      ElementContentIterator i_35_1 = default(ElementContentIterator);
      ElementContentIterator i_36_1 = default(ElementContentIterator);
      ElementContentIterator i_37_1 = default(ElementContentIterator);
      ElementContentIterator i_38_1 = default(ElementContentIterator);
      q = runtime.Output;
      q.WriteStartElementLocalName("testata1");
      q.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2019-01/registraPrescrizioniPrescrittoreDC/");
      q.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      q.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      q.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
      q.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      q.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
      q.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
      q.WriteNamespaceDeclarationUnchecked("my", "my:my");
      q.StartElementContentUnchecked();
      // q_4 holds the real output. StartRtfConstruction then points q at a temporary tree, so
      // everything written to q in the loop is buffered until EndRtfConstruction. The file URI
      // only labels the temporary tree.
      XmlQueryOutput q_4 = q;
      runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl", out q);
      // Unlike the lookups in registraImpegnativa, these loops have no early stop: every
      // first-level and every second-level match is visited.
      i_33_1.Create(root, runtime.GetAtomizedName(42), runtime.GetAtomizedName(1));
      while (i_33_1.MoveNext()) {
        i_34_1.Create(i_33_1.Current, runtime.GetAtomizedName(43), runtime.GetAtomizedName(1));
        while (i_34_1.MoveNext()) {
          i_35_1.Create(i_34_1.Current, runtime.GetAtomizedName(135), runtime.GetAtomizedName(1));
          // A second-level node qualifies when any of its children with the tested name has the
          // value "true". The scan stops at the first one.
          bool isTrue = false;
          while (!isTrue && i_35_1.MoveNext()) {
            isTrue = string.Equals(i_35_1.Current.Value, "true");
          }
          if (isTrue) {
            XmlQueryRuntime runtime_1 = runtime;
            i_36_1.Create(i_34_1.Current, runtime.GetAtomizedName(136), runtime.GetAtomizedName(1));
            string tmp_3;
            // Takes the first child of the preferred name when its value is non-empty. Otherwise
            // it takes the first child of the alternative name, or "" when that is missing too.
            // For example, "" and "X9" give "X9"; "A1" and "X9" give "A1".
            if ((i_36_1.MoveNext() ? i_36_1.Current.Value : "").Length > 0) {
              i_37_1.Create(i_34_1.Current, runtime.GetAtomizedName(136), runtime.GetAtomizedName(1));
              tmp_3 = i_37_1.MoveNext() ? i_37_1.Current.Value : "";
            } else {
              i_38_1.Create(i_34_1.Current, runtime.GetAtomizedName(137), runtime.GetAtomizedName(1));
              tmp_3 = i_38_1.MoveNext() ? i_38_1.Current.Value : "";
            }
            // Wraps the chosen string in a text-only result tree. Its Value is the same string and
            // is tested just below.
            XPathNavigator tmp_4 = runtime_1.TextRtfConstruction(tmp_3, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl");
            if (tmp_4.Value.Length > 0) {
              // Entries are appended with no separator beyond the trailing semicolon. For example,
              // two qualifying nodes with values "A1" and "B2" give "PT=A1;PT=B2;". Nodes whose
              // chosen value is empty add nothing.
              q.WriteStringUnchecked(string.Concat("PT=", tmp_4.Value, ";"));
            }
          }
        }
      }
      // EndRtfConstruction restores q to the original output and returns the buffered tree. Its
      // string value becomes the text of testata1, so testata1 is written empty when nothing
      // qualified.
      q_4.WriteStringUnchecked(runtime.EndRtfConstruction(out q).Value);
      // Runs on the restored writer and closes testata1.
      q.WriteEndElement();
    }

    /// <summary>
    /// Recursive walker over a node and its descendants, in document order. Elements with either of
    /// two specific qualified names are handed whole to protezioneEsen or PPatologia and are not
    /// descended into here. Other elements, and the root node, are searched child by child.
    /// </summary>
    private static void funComProtEsenzione(XmlQueryRuntime runtime, XPathNavigator nomNodo) {
      XmlQueryOutput output = runtime.Output;
      
      // The name test compares the node's local name and namespace against entries of the
      // runtime's atomized name table by index. The first matching branch wins.
      if (nomNodo.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(nomNodo, 138, 1)) {
        protezioneEsen(runtime, nomNodo);
      } else if (nomNodo.NodeType == XPathNodeType.Element && runtime.IsQNameEqual(nomNodo, 139, 1)) {
        PPatologia(runtime, nomNodo);
      } else {
        XPathNodeType nodeType = nomNodo.NodeType;
        // Root and element nodes recurse into each child node in turn. Comment and
        // processing-instruction nodes match neither branch and produce no output.
        if (nodeType == XPathNodeType.Root || nodeType == XPathNodeType.Element) {
          ContentIterator iterator = default(ContentIterator);
          iterator.Create(nomNodo);
          while (iterator.MoveNext()) {
            funComProtEsenzione(runtime, iterator.Current);
          }
        } else if (nodeType == XPathNodeType.Attribute || nodeType == XPathNodeType.Text || nodeType == XPathNodeType.SignificantWhitespace || nodeType == XPathNodeType.Whitespace) {
          // Text and whitespace nodes, and attribute nodes passed in directly, are copied as plain
          // string output without escaping changes.
          output.WriteString(nomNodo.Value);
        }
      }
    }
  
    /// <summary>
    /// Returns global slot 0, a lookup tree built lazily. The first call on a runtime builds and
    /// stores it, and every later call returns the stored navigator unchanged.
    /// </summary>
    private static XPathNavigator myReps(XmlQueryRuntime runtime) {
      if ((!runtime.IsGlobalComputed(0))) {
        XmlQueryRuntime runtime_2 = runtime;
        int globalIndex = 0;
        XmlQueryOutput origOut;
        // Builds a my:reps element with six rep children, each holding an old string and its new
        // replacement. Each accented vowel maps to the plain vowel followed by an apostrophe. For
        // example, both "è" and "é" map to "e'".
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019.xsl", out origOut);
        origOut.WriteStartElement("my", "reps", "my:my");
        origOut.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        origOut.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        origOut.WriteStartElementLocalName("rep");
        origOut.StartElementContentUnchecked();
        origOut.WriteStartElementUnchecked("old");
        origOut.StartElementContentUnchecked();
        origOut.WriteStringUnchecked("à");
        origOut.WriteEndElementUnchecked("old");
        origOut.WriteStartElementUnchecked("new");
        origOut.StartElementContentUnchecked();
        origOut.WriteStringUnchecked("a'");
        origOut.WriteEndElementUnchecked("new");
        origOut.WriteEndElement();
        origOut.WriteStartElementLocalName("rep");
        origOut.StartElementContentUnchecked();
        origOut.WriteStartElementUnchecked("old");
        origOut.StartElementContentUnchecked();
        origOut.WriteStringUnchecked("è");
        origOut.WriteEndElementUnchecked("old");
        origOut.WriteStartElementUnchecked("new");
        origOut.StartElementContentUnchecked();
        origOut.WriteStringUnchecked("e'");
        origOut.WriteEndElementUnchecked("new");
        origOut.WriteEndElement();
        origOut.WriteStartElementLocalName("rep");
        origOut.StartElementContentUnchecked();
        origOut.WriteStartElementUnchecked("old");
        origOut.StartElementContentUnchecked();
        origOut.WriteStringUnchecked("é");
        origOut.WriteEndElementUnchecked("old");
        origOut.WriteStartElementUnchecked("new");
        origOut.StartElementContentUnchecked();
        origOut.WriteStringUnchecked("e'");
        origOut.WriteEndElementUnchecked("new");
        origOut.WriteEndElement();
        origOut.WriteStartElementLocalName("rep");
        origOut.StartElementContentUnchecked();
        origOut.WriteStartElementUnchecked("old");
        origOut.StartElementContentUnchecked();
        origOut.WriteStringUnchecked("ì");
        origOut.WriteEndElementUnchecked("old");
        origOut.WriteStartElementUnchecked("new");
        origOut.StartElementContentUnchecked();
        origOut.WriteStringUnchecked("i'");
        origOut.WriteEndElementUnchecked("new");
        origOut.WriteEndElement();
        origOut.WriteStartElementLocalName("rep");
        origOut.StartElementContentUnchecked();
        origOut.WriteStartElementUnchecked("old");
        origOut.StartElementContentUnchecked();
        origOut.WriteStringUnchecked("ò");
        origOut.WriteEndElementUnchecked("old");
        origOut.WriteStartElementUnchecked("new");
        origOut.StartElementContentUnchecked();
        origOut.WriteStringUnchecked("o'");
        origOut.WriteEndElementUnchecked("new");
        origOut.WriteEndElement();
        origOut.WriteStartElementLocalName("rep");
        origOut.StartElementContentUnchecked();
        origOut.WriteStartElementUnchecked("old");
        origOut.StartElementContentUnchecked();
        origOut.WriteStringUnchecked("ù");
        origOut.WriteEndElementUnchecked("old");
        origOut.WriteStartElementUnchecked("new");
        origOut.StartElementContentUnchecked();
        origOut.WriteStringUnchecked("u'");
        origOut.WriteEndElementUnchecked("new");
        origOut.WriteEndElement();
        origOut.WriteEndElement();
        // Storing the tree in slot 0 marks the global as computed, so this whole block runs at
        // most once per runtime instance.
        runtime_2.SetGlobalValue(globalIndex, runtime.EndRtfConstruction(out origOut));
      }
      // The slot holds the navigator stored above, so the cast matches what SetGlobalValue
      // received.
      return (XPathNavigator)runtime.GetGlobalValue(0);
    }
}
