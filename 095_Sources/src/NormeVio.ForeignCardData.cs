/*
 * Writes six empty-or-filled sibling elements, in fixed order, to the XSLT runtime's single output
 * stream, then passes control to bc with every argument it received. The first element,
 * socNavigaz, gets content only when tipologia_della_ricetta_siss is "NA" or "ND". The other five
 * get content only when tipo_modulo is "09" and that code is "UE", "EE", "NE" or "NX". Most
 * content is read from the context document along a five-step child-element path; the first four
 * steps are the same for every lookup and only the last name differs. Because all writes go
 * through the one XmlQueryOutput, each element must be opened, given namespaces, filled and closed
 * before the next one starts.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;


public static partial class NormeVio {
    /// <summary>
    /// Of its many navigator and string parameters, bb itself reads only
    /// tipologia_della_ricetta_siss, tipo_modulo and data_nascita_assistito; the rest are handed
    /// unchanged to bc. A null navigator among those three would throw a NullReferenceException at
    /// its first .Value access.
    /// </summary>
    private static void bb(XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator codiceEsenzione, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, System.Xml.XPath.XPathNavigator urgenza_codice, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator generaPromemoria, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator id_prescrizione) {
      // The iterators are structs declared up front, five per lookup, one for each depth of the
      // path; each is re-created with Create for every parent node it descends from.
      ElementContentIterator socLevel1 = default(ElementContentIterator);
      ElementContentIterator socLevel2 = default(ElementContentIterator);
      ElementContentIterator socLevel3 = default(ElementContentIterator);
      ElementContentIterator socLevel4 = default(ElementContentIterator);
      ElementContentIterator socLevel5 = default(ElementContentIterator);
      ElementContentIterator istLevel1 = default(ElementContentIterator);
      ElementContentIterator istLevel2 = default(ElementContentIterator);
      ElementContentIterator istLevel3 = default(ElementContentIterator);
      ElementContentIterator istLevel4 = default(ElementContentIterator);
      ElementContentIterator istLevel5 = default(ElementContentIterator);
      ElementContentIterator tesseraLevel1 = default(ElementContentIterator);
      ElementContentIterator tesseraLevel2 = default(ElementContentIterator);
      ElementContentIterator tesseraLevel3 = default(ElementContentIterator);
      ElementContentIterator tesseraLevel4 = default(ElementContentIterator);
      ElementContentIterator tesseraLevel5 = default(ElementContentIterator);
      // Holds the nodes gathered for dataScadenzaTesseraEuropea; it is the only lookup here that
      // gathers several nodes rather than a single string.
      XmlQueryNodeSequence scadenzaNodes = default(XmlQueryNodeSequence);
      ElementContentIterator scadenzaLevel1 = default(ElementContentIterator);
      ElementContentIterator scadenzaLevel2 = default(ElementContentIterator);
      ElementContentIterator scadenzaLevel3 = default(ElementContentIterator);
      ElementContentIterator scadenzaLevel4 = default(ElementContentIterator);
      ElementContentIterator scadenzaLevel5 = default(ElementContentIterator);
      ElementContentIterator statoLevel1 = default(ElementContentIterator);
      ElementContentIterator statoLevel2 = default(ElementContentIterator);
      ElementContentIterator statoLevel3 = default(ElementContentIterator);
      ElementContentIterator statoLevel4 = default(ElementContentIterator);
      ElementContentIterator statoLevel5 = default(ElementContentIterator);

      // Every element below is written through this one output object, so the order of the Write
      // calls is the order of the emitted markup.
      XmlQueryOutput output = runtime.Output;
      // Namespace declarations must come before StartElementContentUnchecked, so they are written
      // even when the element ends up empty.
      output.WriteStartElementLocalName("socNavigaz");
      output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
      output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
      output.WriteNamespaceDeclarationUnchecked("my", "my:my");
      // string.Equals here is ordinal and case-sensitive: "ND" opens content, while "nd" or " ND"
      // leaves socNavigaz as an empty element with no content started.
      if (string.Equals(tipologia_della_ricetta_siss.Value, "NA") || string.Equals(tipologia_della_ricetta_siss.Value, "ND")) {
        output.StartElementContentUnchecked();
        XmlQueryOutput socWriter = output;
        // Each level's Create selects child elements of the previous level's current node by
        // atomized-name index, always with namespace index 1; levels 1–4 use names 16, 17, 18 and
        // 20 in every lookup in this method.
        socLevel1.Create(context, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
        string socValue = "";
        bool socFound = false;
        // Every loop tests the found flag before calling MoveNext, so the walk stops at the first
        // match in document order and no outer iterator advances after it.
        while (!socFound && socLevel1.MoveNext()) {
          socLevel2.Create(socLevel1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
          while (!socFound && socLevel2.MoveNext()) {
            socLevel3.Create(socLevel2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            while (!socFound && socLevel3.MoveNext()) {
              socLevel4.Create(socLevel3.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
              while (!socFound && socLevel4.MoveNext()) {
                // Only the first level-5 child of each level-4 node is checked; if it is missing,
                // the search moves on to the next level-4 node.
                socLevel5.Create(socLevel4.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                if (socLevel5.MoveNext()) {
                  socValue = socLevel5.Current.Value;
                  socFound = true;
                }
              }
            }
          }
        }
        // When no node is found the empty initial value is written, so the element is still opened
        // for content but holds no text.
        socWriter.WriteStringUnchecked(socValue);
      }
      // Closes socNavigaz whether or not content was started, so the element always appears in the
      // output.
      output.WriteEndElement();
      output.WriteStartElementLocalName("istituzCompetente");
      output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
      output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
      output.WriteNamespaceDeclarationUnchecked("my", "my:my");
      // The two nested tests require both conditions; for example, tipo_modulo "09" with tipologia
      // "NA" leaves istituzCompetente empty.
      if (string.Equals(tipo_modulo.Value, "09")) {
        if (string.Equals(tipologia_della_ricetta_siss.Value, "UE") || string.Equals(tipologia_della_ricetta_siss.Value, "EE") || string.Equals(tipologia_della_ricetta_siss.Value, "NE") || string.Equals(tipologia_della_ricetta_siss.Value, "NX")) {
          output.StartElementContentUnchecked();
          XmlQueryOutput istWriter = output;
          // Walks the same five-step path as socNavigaz, ending in name 82, and so yields the same
          // first-found value when both elements get content.
          istLevel1.Create(context, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
          string istValue = "";
          bool istFound = false;
          while (!istFound && istLevel1.MoveNext()) {
            istLevel2.Create(istLevel1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
            while (!istFound && istLevel2.MoveNext()) {
              istLevel3.Create(istLevel2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
              while (!istFound && istLevel3.MoveNext()) {
                istLevel4.Create(istLevel3.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
                while (!istFound && istLevel4.MoveNext()) {
                  istLevel5.Create(istLevel4.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                  if (istLevel5.MoveNext()) {
                    istValue = istLevel5.Current.Value;
                    istFound = true;
                  }
                }
              }
            }
          }
          // The value comes from the context document, not from the
          // codice_identificativo_istituzione parameter.
          istWriter.WriteStringUnchecked(istValue);
        }
      }
      output.WriteEndElement();
      output.WriteStartElementLocalName("numeroTesseraEuropea");
      output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
      output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
      output.WriteNamespaceDeclarationUnchecked("my", "my:my");
      // Uses the same tipo_modulo and four-code gate as istituzCompetente, so the two elements are
      // either both filled or both empty.
      if (string.Equals(tipo_modulo.Value, "09")) {
        if (string.Equals(tipologia_della_ricetta_siss.Value, "UE") || string.Equals(tipologia_della_ricetta_siss.Value, "EE") || string.Equals(tipologia_della_ricetta_siss.Value, "NE") || string.Equals(tipologia_della_ricetta_siss.Value, "NX")) {
          output.StartElementContentUnchecked();
          XmlQueryOutput tesseraWriter = output;
          tesseraLevel1.Create(context, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
          string tesseraValue = "";
          bool tesseraFound = false;
          while (!tesseraFound && tesseraLevel1.MoveNext()) {
            tesseraLevel2.Create(tesseraLevel1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
            while (!tesseraFound && tesseraLevel2.MoveNext()) {
              tesseraLevel3.Create(tesseraLevel2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
              while (!tesseraFound && tesseraLevel3.MoveNext()) {
                tesseraLevel4.Create(tesseraLevel3.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
                while (!tesseraFound && tesseraLevel4.MoveNext()) {
                  // Only the last step differs from the previous lookups, using name 83; the
                  // numero_tessera parameter is not read here.
                  tesseraLevel5.Create(tesseraLevel4.Current, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
                  if (tesseraLevel5.MoveNext()) {
                    tesseraValue = tesseraLevel5.Current.Value;
                    tesseraFound = true;
                  }
                }
              }
            }
          }
          tesseraWriter.WriteStringUnchecked(tesseraValue);
        }
      }
      output.WriteEndElement();
      output.WriteStartElementLocalName("dataNascitaAssIstEstera");
      output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
      output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
      output.WriteNamespaceDeclarationUnchecked("my", "my:my");
      // Same gate again, but the content is taken straight from a parameter instead of from a
      // document walk.
      if (string.Equals(tipo_modulo.Value, "09")) {
        if (string.Equals(tipologia_della_ricetta_siss.Value, "UE") || string.Equals(tipologia_della_ricetta_siss.Value, "EE") || string.Equals(tipologia_della_ricetta_siss.Value, "NE") || string.Equals(tipologia_della_ricetta_siss.Value, "NX")) {
          output.StartElementContentUnchecked();
          // Writes the navigator's string value; an empty string value still leaves the element
          // with its content opened.
          output.WriteStringUnchecked(data_nascita_assistito.Value);
        }
      }
      output.WriteEndElement();
      // Unlike the other five elements, this one declares its prefixes with the checked
      // WriteNamespaceDeclaration calls, and no StartElementContentUnchecked call is made in this
      // method.
      output.WriteStartElementLocalName("dataScadenzaTesseraEuropea");
      output.WriteNamespaceDeclaration("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
      output.WriteNamespaceDeclaration("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      output.WriteNamespaceDeclaration("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      output.WriteNamespaceDeclaration("xsd", "http://www.w3.org/1999/XMLSchema");
      output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      output.WriteNamespaceDeclaration("msxsl", "urn:schemas-microsoft-com:xslt");
      output.WriteNamespaceDeclaration("tool", "http://www.sylenor.it/xslt-tools");
      output.WriteNamespaceDeclaration("my", "my:my");
      // When the gate fails, the element is closed with only its namespace declarations and f is
      // not called.
      if (string.Equals(tipo_modulo.Value, "09")) {
        if (string.Equals(tipologia_della_ricetta_siss.Value, "UE") || string.Equals(tipologia_della_ricetta_siss.Value, "EE") || string.Equals(tipologia_della_ricetta_siss.Value, "NE") || string.Equals(tipologia_della_ricetta_siss.Value, "NX")) {
          XmlQueryRuntime scadenzaRuntime = runtime;
          // Starts from the null local declared above, so the sequence filled below holds only
          // nodes found during this call.
          scadenzaNodes = XmlQueryNodeSequence.CreateOrReuse(scadenzaNodes);
          XmlQueryNodeSequence scadenzaTarget = scadenzaNodes;
          scadenzaLevel1.Create(context, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
          // These loops have no found flag, so every level-5 match under every level-4 node is
          // gathered; for example, two matching nodes under one level-4 node and one under another
          // give a sequence of three.
          while (scadenzaLevel1.MoveNext()) {
            scadenzaLevel2.Create(scadenzaLevel1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
            while (scadenzaLevel2.MoveNext()) {
              scadenzaLevel3.Create(scadenzaLevel2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
              while (scadenzaLevel3.MoveNext()) {
                scadenzaLevel4.Create(scadenzaLevel3.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
                while (scadenzaLevel4.MoveNext()) {
                  scadenzaLevel5.Create(scadenzaLevel4.Current, runtime.GetAtomizedName(130), runtime.GetAtomizedName(1));
                  while (scadenzaLevel5.MoveNext()) {
                    // Stores a clone of each match, so each stored node stays on its element while
                    // the iterator moves on.
                    scadenzaTarget.AddClone(scadenzaLevel5.Current);
                    scadenzaTarget = scadenzaNodes;
                  }
                }
              }
            }
          }
          // Hands the whole gathered sequence, possibly empty, to f together with the runtime; the
          // element is closed only after f returns.
          f(scadenzaRuntime, scadenzaNodes);
        }
      }
      output.WriteEndElement();
      output.WriteStartElementLocalName("siglaStatoEstero");
      output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
      output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
      output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
      output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
      output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
      output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
      output.WriteNamespaceDeclarationUnchecked("my", "my:my");
      if (string.Equals(tipo_modulo.Value, "09")) {
        // The same four codes as the earlier gates, listed in a different order, which does not
        // change the result.
        if (string.Equals(tipologia_della_ricetta_siss.Value, "UE") || string.Equals(tipologia_della_ricetta_siss.Value, "NE") || string.Equals(tipologia_della_ricetta_siss.Value, "NX") || string.Equals(tipologia_della_ricetta_siss.Value, "EE")) {
          output.StartElementContentUnchecked();
          XmlQueryOutput statoWriter = output;
          statoLevel1.Create(context, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
          string statoValue = "";
          bool statoFound = false;
          while (!statoFound && statoLevel1.MoveNext()) {
            statoLevel2.Create(statoLevel1.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
            while (!statoFound && statoLevel2.MoveNext()) {
              statoLevel3.Create(statoLevel2.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
              while (!statoFound && statoLevel3.MoveNext()) {
                statoLevel4.Create(statoLevel3.Current, runtime.GetAtomizedName(20), runtime.GetAtomizedName(1));
                while (!statoFound && statoLevel4.MoveNext()) {
                  // The final step uses name 131 with first-match-only behaviour, as in the
                  // socNavigaz, istituzCompetente and numeroTesseraEuropea lookups.
                  statoLevel5.Create(statoLevel4.Current, runtime.GetAtomizedName(131), runtime.GetAtomizedName(1));
                  if (statoLevel5.MoveNext()) {
                    statoValue = statoLevel5.Current.Value;
                    statoFound = true;
                  }
                }
              }
            }
          }
          // Writes the found value, or the empty string when the path has no match.
          statoWriter.WriteStringUnchecked(statoValue);
        }
      }
      output.WriteEndElement();
      // Runs only after all six elements are closed, so whatever bc writes follows
      // siglaStatoEstero; the arguments are passed in the reverse of the order bb receives them,
      // after runtime and context.
      bc(runtime, context, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
    }
}
