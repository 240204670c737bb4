/*
 * Writes part of a prescription line into an XSLT query output stream. Most element values come
 * from the input document, from the element whose identifying attribute equals io_id_prescrizione.
 * aq writes DescrGruppoEquival, NonSost, CodMotivazione, Tdl, DescrTestoLiberoNote and Quantita,
 * then calls ar, which writes Posologia through Prescrizione2 into the same stream. at writes
 * DesRegione from a region code and then calls au. Each lookup walks fixed element names down from
 * the document root, stops at the first match and falls back to a default. Every method writes to
 * runtime.Output, so the call order fixes the element order.
 */
using System;
using System.CodeDom.Compiler;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;


public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX {

    // Begin Generated Code

    private static void aq(XmlQueryRuntime runtime, XPathNavigator root, XPathNavigator motivo_per_non_sostituibile, XPathNavigator farmaci_stampa_icd9, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_lista_56, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator codRegioneAppartenenza, XPathNavigator referring_doctor_contratto, XPathNavigator testata_2, XPathNavigator motivo, XPathNavigator diagnosi, XPathNavigator opzione_icd9, double num_riga, XPathNavigator io_id_prescrizione, XPathNavigator solo_principio_attivo, XPathNavigator non_sostituibile) {
      // Every lookup below has its own iterators and navigators, so the position left by one walk
      // never affects the next.
      ElementContentIterator iters0 = default(ElementContentIterator);
      XPathNavigator nav0 = null;
      ElementContentIterator iters1 = default(ElementContentIterator);
      ElementContentIterator iters2 = default(ElementContentIterator);
      XPathNavigator nav1 = null;
      ElementContentIterator iters3 = default(ElementContentIterator);
      XmlQueryNodeSequence seq0 = null;
      ElementContentIterator iters4 = default(ElementContentIterator);
      XPathNavigator nav2 = null;
      ElementContentIterator iters5 = default(ElementContentIterator);
      ElementContentIterator iters6 = default(ElementContentIterator);
      XPathNavigator nav3 = null;
      ElementContentIterator iters7 = default(ElementContentIterator);
      ElementContentIterator iters8 = default(ElementContentIterator);
      XPathNavigator nav4 = null;
      ElementContentIterator iters9 = default(ElementContentIterator);
      ElementContentIterator iters10 = default(ElementContentIterator);
      XPathNavigator nav5 = null;
      ElementContentIterator iters11 = default(ElementContentIterator);
      ElementContentIterator iters12 = default(ElementContentIterator);
      XPathNavigator nav6 = null;
      ElementContentIterator iters13 = default(ElementContentIterator);
      ElementContentIterator iters14 = default(ElementContentIterator);
      XPathNavigator nav7 = null;
      ElementContentIterator iters15 = default(ElementContentIterator);
      ElementContentIterator iters16 = default(ElementContentIterator);
      XPathNavigator nav8 = null;
      ElementContentIterator iters17 = default(ElementContentIterator);
      ElementContentIterator iters18 = default(ElementContentIterator);
      ElementContentIterator iters19 = default(ElementContentIterator);
      ElementContentIterator iters20 = default(ElementContentIterator);
      XPathNavigator nav9 = null;
      ElementContentIterator iters21 = default(ElementContentIterator);
      // This writer is replaced while the temporary tree is built at the next step. The out
      // parameter of EndRtfConstruction then puts the original writer back.
      XmlQueryOutput output = runtime.Output;
      // DescrGruppoEquival is always opened and always closed further down. When the reason code
      // is "4", the element is written empty.
      output.WriteStartElementLocalName("DescrGruppoEquival");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      // The comparison is exact and case-sensitive, so only the single-character string "4" skips
      // the content. " 4" or "04" still fill the element.
      if (!(string.Equals(motivo_per_non_sostituibile.Value, "4"))) {
      output.StartElementContentUnchecked();
      // This keeps the real writer so the final text lands inside DescrGruppoEquival and not in
      // the temporary tree that output points to after StartRtfConstruction.
      XmlQueryOutput output_variable = output;
      {
        XmlQueryRuntime runtime_variable = runtime;
        nav0 = SyncToNavigator(nav0, root);
        nav0.MoveToRoot();
        // The walk goes three levels: root children of one name, their children of a second name,
        // then their children of a third name. The shared found0 flag ends all three loops after
        // the first hit.
        iters0.Create(nav0, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        String value_variable = "";
        bool found0 = false;
        while (!found0 && iters0.MoveNext()) {
          iters1.Create(iters0.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
          while (!found0 && iters1.MoveNext()) {
            iters2.Create(iters1.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
            while (!found0 && iters2.MoveNext()) {
              nav1 = SyncToNavigator(nav1, iters2.Current);
              // MoveToAttribute puts nav1 on the attribute, so nav1.Value below reads the
              // attribute text. Elements without that attribute are passed over.
              if (nav1.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
                // The id must match character for character: "12" does not match "012".
                if (String.Equals(nav1.Value, io_id_prescrizione.Value)) {
                  iters3.Create(iters2.Current, runtime.GetAtomizedName(67), runtime.GetAtomizedName(1));
                  // Only the first child of the wanted name is read. If a matching element lacks
                  // that child, found0 stays false and the walk goes on to later elements that
                  // carry the same id.
                  if (iters3.MoveNext()) {
                    value_variable = iters3.Current.Value;
                    found0 = true;
                  }
                }
              }
            }
          }
        }
        // The found text is wrapped as a text-only tree, so its length and value can be read the
        // same way as the value built later.
        XPathNavigator RtfRepresentation= runtime_variable.TextRtfConstruction(value_variable, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");
        // From here until EndRtfConstruction, output points to a new tree builder, and anything j
        // writes is collected there.
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl",out output);
        XmlQueryRuntime runtime_variable1= runtime;
        // seq0 is still null on this path, so the CreateOrReuse call below builds a fresh sequence
        // rather than refilling an old one.
        XmlQueryNodeSequence seq0_variable = seq0;

        XmlQueryRuntime runtime_variable2 = runtime;
        {
          String value_variable0;
          // Text over 200 characters is replaced by another child of the same matched element.
          // With 250 characters the second lookup runs; with exactly 200 the first text is kept.
          if (RtfRepresentation.Value.Length>200) {
            nav2 = SyncToNavigator(nav2, root);
            nav2.MoveToRoot();
            iters4.Create(nav2, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            // If the second lookup finds nothing, the result is empty; it does not go back to the
            // long first text.
            value_variable0 = "";
            bool found1 = false;
            while (!found1 && iters4.MoveNext()) {
              iters5.Create(iters4.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
              while (!found1 && iters5.MoveNext()) {
                iters6.Create(iters5.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                while (!found1 && iters6.MoveNext()) {
                  nav3 = SyncToNavigator(nav3, iters6.Current);
                  if (nav3.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
                    if (String.Equals(nav3.Value, io_id_prescrizione.Value)) {
                      iters7.Create(iters6.Current, runtime.GetAtomizedName(68), runtime.GetAtomizedName(1));
                      if (iters7.MoveNext()) {
                        value_variable0 = iters7.Current.Value;
                        found1 = true;
                      }
                    }
                  }
                }
              }
            }
          }
          else {
            // Short text, up to 200 characters, passes through unchanged.
            value_variable0 = RtfRepresentation.Value;
          }
          
          // The chosen text is wrapped again and handed to j as a one-item sequence. What j writes
          // goes into the temporary tree opened above.
          seq0 = XmlQueryNodeSequence.CreateOrReuse(seq0_variable, runtime_variable2.TextRtfConstruction(value_variable0, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl"));
          j(runtime_variable1, seq0);
        }
        // Closing the temporary tree puts the original writer back into output. Its whole string
        // value is then written as plain text, so any markup j produced is flattened. This must
        // happen before WriteEndElement, or the closing tag would go to the temporary builder.
        output_variable.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
      }
      }
      output.WriteEndElement();
      // NonSost is always written. It holds "1" only when non_sostituibile is exactly "si"; "SI"
      // or an empty value leave the element empty.
      output.WriteStartElementLocalName("NonSost");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      if (String.Equals(non_sostituibile.Value, "si")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked("1");
      }
      output.WriteEndElement();
      // The same "si" condition controls CodMotivazione, which copies the raw reason code. With
      // "si" and reason "4", the output holds NonSost 1 and CodMotivazione 4, while
      // DescrGruppoEquival stays empty.
      output.WriteStartElementLocalName("CodMotivazione");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      if (String.Equals(non_sostituibile.Value, "si")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked( motivo_per_non_sostituibile.Value);
      }
      output.WriteEndElement();
      output.WriteStartElementLocalName("Tdl");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();
      XmlQueryOutput output_variable0 = output;
      nav4 = SyncToNavigator(nav4, root);
      nav4.MoveToRoot();
      iters8.Create(nav4, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
      // The default is "false", so Tdl always has content even when no prescription element
      // matches.
      String value_variable1 = "false";
      bool found2 = false;
      while (!found2 && iters8.MoveNext()) {
        iters9.Create(iters8.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
        while (!found2 && iters9.MoveNext()) {
          iters10.Create(iters9.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
          while (!found2 && iters10.MoveNext()) {
            nav5 = SyncToNavigator(nav5, iters10.Current);
            // The && only reads nav5.Value after MoveToAttribute succeeds, so an element without
            // the attribute is never compared.
            if (nav5.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && String.Equals(nav5.Value, io_id_prescrizione.Value)) {
              iters11.Create(iters10.Current, runtime.GetAtomizedName(69), runtime.GetAtomizedName(1));
              // Unlike the other lookups, this scans every child of that name, and any child
              // exactly "true" wins. Children "false","true" give "true". With no "true" child,
              // found2 stays false and later elements with the same id are still checked.
              while (iters11.MoveNext()) {
                if (String.Equals(iters11.Current.Value, "true")) {
                  value_variable1 = "true";
                  found2 = true;
                  // break only leaves the child loop; found2 is what stops the three outer loops.
                  break;
                }
              }
            }
          }
        }
      }
      output_variable0.WriteStringUnchecked(value_variable1);
      output.WriteEndElement();
      // DescrTestoLiberoNote uses the same three-level walk as DescrGruppoEquival but reads a
      // different child. The default is an empty string.
      output.WriteStartElementLocalName("DescrTestoLiberoNote");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();
      XmlQueryOutput output_variable1 = output;
      nav6 = SyncToNavigator(nav6, root);
      nav6.MoveToRoot();
      iters12.Create(nav6, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
      String value_variable2 = "";
      bool found3 = false;
      while (!found3 && iters12.MoveNext()) {
        iters13.Create(iters12.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
        while (!found3 && iters13.MoveNext()) {
          iters14.Create(iters13.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
          while (!found3 && iters14.MoveNext()) {
            nav7 = SyncToNavigator(nav7, iters14.Current);
            if (nav7.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
              if (String.Equals(nav7.Value, io_id_prescrizione.Value)) {
                iters15.Create(iters14.Current, runtime.GetAtomizedName(70), runtime.GetAtomizedName(1));
                if (iters15.MoveNext()) {
                  value_variable2 = iters15.Current.Value;
                  found3 = true;
                }
              }
            }
          }
        }
      }
      output_variable1.WriteStringUnchecked(value_variable2);
      output.WriteEndElement();
      // Quantita is read from a separate, deeper branch of the document. The id must also appear
      // on the elements at the end of that branch.
      output.WriteStartElementLocalName("Quantita");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();
      XmlQueryOutput output_variable2 = output;
      nav8 = SyncToNavigator(nav8, root);
      nav8.MoveToRoot();
      iters16.Create(nav8, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
      String value_variable3 = "";
      bool found4 = false;
      while (!found4 && iters16.MoveNext()) {
        // This walk runs five levels below the root, and the shared found4 flag stops every loop
        // at the first element whose attribute matches and that has the wanted child.
        iters17.Create(iters16.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        while (!found4 && iters17.MoveNext()) {
          iters18.Create(iters17.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
          while (!found4 && iters18.MoveNext()) {
            iters19.Create(iters18.Current, runtime.GetAtomizedName(61), runtime.GetAtomizedName(1));
            while (!found4 && iters19.MoveNext()) {
              iters20.Create(iters19.Current, runtime.GetAtomizedName(62), runtime.GetAtomizedName(1));
              while (!found4 && iters20.MoveNext()) {
                nav9 = SyncToNavigator(nav9, iters20.Current);
                if (nav9.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
                  if (String.Equals(nav9.Value, io_id_prescrizione.Value)) {
                    iters21.Create(iters20.Current, runtime.GetAtomizedName(71), runtime.GetAtomizedName(1));
                    if (iters21.MoveNext()) {
                      value_variable3 = iters21.Current.Value;
                      found4 = true;
                    }
                  }
                }
              }
            }
          }
        }
      }
      output_variable2.WriteStringUnchecked(value_variable3);
      output.WriteEndElement();
      // ar continues with the next sibling elements in the same output stream, so it has to run
      // after Quantita is closed. Every argument goes to the parameter of the same name in ar's
      // list.
      ar(runtime, root, non_sostituibile, solo_principio_attivo, io_id_prescrizione, num_riga, opzione_icd9, diagnosi, motivo, testata_2, referring_doctor_contratto, codRegioneAppartenenza, codRegione, io_id_paziente, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, motivo_per_non_sostituibile);
    }

    /// <summary>
    /// Writes the second group of elements for the same prescription line. Posologia,
    /// NumRipetibilita and ValiditaFarm are looked up by io_id_prescrizione; the other elements are
    /// always written empty.
    /// </summary>
    private static void ar(XmlQueryRuntime runtime, XPathNavigator root, XPathNavigator non_sostituibile, XPathNavigator solo_principio_attivo, XPathNavigator io_id_prescrizione, double num_riga, XPathNavigator opzione_icd9, XPathNavigator diagnosi, XPathNavigator motivo, XPathNavigator testata_2, XPathNavigator referring_doctor_contratto, XPathNavigator codRegioneAppartenenza, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator farmaci_lista_56, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_stampa_icd9, XPathNavigator motivo_per_non_sostituibile) {
      // These locals belong to ar alone. Reusing names from aq does not share any iterator
      // position.
      ElementContentIterator iters20 = default(ElementContentIterator);
      XPathNavigator nav9 = null;
      ElementContentIterator iters21 = default(ElementContentIterator);
      ElementContentIterator iters22 = default(ElementContentIterator);
      XPathNavigator nav10 = null;
      ElementContentIterator iters23 = default(ElementContentIterator);
      ElementContentIterator iters24 = default(ElementContentIterator);
      XPathNavigator nav11 = null;
      ElementContentIterator iters25 = default(ElementContentIterator);
      ElementContentIterator iters26 = default(ElementContentIterator);
      ElementContentIterator iters27 = default(ElementContentIterator);
      ElementContentIterator iters28 = default(ElementContentIterator);
      XPathNavigator nav12 = null;
      ElementContentIterator iters29 = default(ElementContentIterator);
      ElementContentIterator iters30 = default(ElementContentIterator);
      XPathNavigator nav13 = null;
      ElementContentIterator iters31 = default(ElementContentIterator);
      ElementContentIterator iters32 = default(ElementContentIterator);
      XPathNavigator nav14 = null;
      ElementContentIterator iters33 = default(ElementContentIterator);
      XmlQueryOutput output = runtime.Output;
      output.WriteStartElementLocalName("Posologia");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();
      XmlQueryOutput output_variable = output;
      nav9 = SyncToNavigator(nav9, root);
      nav9.MoveToRoot();
      // Posologia follows the same three-level walk as in aq, reads the first child of its own
      // name, and falls back to an empty string.
      iters20.Create(nav9, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
      String value_variable = "";
      bool found0 = false;
      while (!found0 && iters20.MoveNext()) {
        iters21.Create(iters20.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
        while (!found0 && iters21.MoveNext()) {
          iters22.Create(iters21.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
          while (!found0 && iters22.MoveNext()) {
            nav10 = SyncToNavigator(nav10, iters22.Current);
            if (nav10.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
              if (String.Equals(nav10.Value, io_id_prescrizione.Value)) {
                iters23.Create(iters22.Current, runtime.GetAtomizedName(72), runtime.GetAtomizedName(1));
                if (iters23.MoveNext()) {
                  value_variable = iters23.Current.Value;
                  found0 = true;
                }
              }
            }
          }
        }
      }
      output_variable.WriteStringUnchecked(value_variable);
      output.WriteEndElement();
      // DurataTrattamento, ModalitaImpiego and PreparazFarmaceutica are opened and closed with no
      // content call, so each is always an empty element.
      output.WriteStartElementLocalName("DurataTrattamento");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.WriteEndElement();
      output.WriteStartElementLocalName("ModalitaImpiego");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.WriteEndElement();
      output.WriteStartElementLocalName("PreparazFarmaceutica");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.WriteEndElement();
      output.WriteStartElementLocalName("NumRipetibilita");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();
      XmlQueryOutput output_variable0 = output;
      nav11 = SyncToNavigator(nav11, root);
      nav11.MoveToRoot();
      // NumRipetibilita uses the five-level branch, like Quantita, so its value comes from the
      // deeper part of the document.
      iters24.Create(nav11, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
      String value_variable0 = "";
      bool found1 = false;
      while (!found1 && iters24.MoveNext()) {
        iters25.Create(iters24.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        while (!found1 && iters25.MoveNext()) {
          iters26.Create(iters25.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
          while (!found1 && iters26.MoveNext()) {
            iters27.Create(iters26.Current, runtime.GetAtomizedName(61), runtime.GetAtomizedName(1));
            while (!found1 && iters27.MoveNext()) {
              iters28.Create(iters27.Current, runtime.GetAtomizedName(62), runtime.GetAtomizedName(1));
              // found1 is shared by all five loops, so the first element with a matching id and
              // the wanted child ends the whole walk.
              while (!found1 && iters28.MoveNext()) {
                nav12 = SyncToNavigator(nav12, iters28.Current);
                if (nav12.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
                  if (String.Equals(nav12.Value, io_id_prescrizione.Value)) {
                    iters29.Create(iters28.Current, runtime.GetAtomizedName(73), runtime.GetAtomizedName(1));
                    if (iters29.MoveNext()) {
                      value_variable0 = iters29.Current.Value;
                      found1 = true;
                    }
                  }
                }
              }
            }
          }
        }
      }
      output_variable0.WriteStringUnchecked(value_variable0);
      output.WriteEndElement();
      // ValiditaFarm goes back to the three-level walk and keeps an empty string when nothing
      // matches.
      output.WriteStartElementLocalName("ValiditaFarm");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.StartElementContentUnchecked();
      XmlQueryOutput output_variable1 = output;
      nav13 = SyncToNavigator(nav13, root);
      nav13.MoveToRoot();
      iters30.Create(nav13, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
      String value_variable1 = "";
      bool found2 = false;
      while (!found2 && iters30.MoveNext()) {
        iters31.Create(iters30.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
        while (!found2 && iters31.MoveNext()) {
          iters32.Create(iters31.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
          while (!found2 && iters32.MoveNext()) {
            nav14 = SyncToNavigator(nav14, iters32.Current);
            if (nav14.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1))) {
              if (String.Equals(nav14.Value, io_id_prescrizione.Value)) {
                iters33.Create(iters32.Current, runtime.GetAtomizedName(74), runtime.GetAtomizedName(1));
                if (iters33.MoveNext()) {
                  value_variable1 = iters33.Current.Value;
                  found2 = true;
                }
              }
            }
          }
        }
      }
      output_variable1.WriteStringUnchecked(value_variable1);
      output.WriteEndElement();
      // Prescrizione1 and Prescrizione2 are always written as empty elements and close the
      // sequence ar produces.
      output.WriteStartElementLocalName("Prescrizione1");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.WriteEndElement();
      output.WriteStartElementLocalName("Prescrizione2");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      output.WriteEndElement();
    }

    /// <summary>
    /// Writes DesRegione from the three-digit region code, then hands off to au. Codes must match
    /// exactly, leading zeros included: "010" maps to Cyvinia, but "10" matches nothing.
    /// </summary>
    private static void at(XmlQueryRuntime runtime, XPathNavigator root, XPathNavigator codRegione, XPathNavigator io_id_paziente) {
      // DesRegione is written once per call. The else-if chain lets at most one branch add text.
      XmlQueryOutput output = runtime.Output;
      output.WriteStartElementLocalName("DesRegione");
      output.WriteNamespaceDeclarationUnchecked("tool", "http://www.tools.example/xslt-tools");
      // The element gets content only inside a branch that matches, so a code outside the list,
      // such as "999" or an empty value, gives an empty DesRegione.
      if (String.Equals(codRegione.Value, "010")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Cyvinia");
      }
      else if (String.Equals(codRegione.Value, "020")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Valle d\'Garrovo");
      }
      else if (String.Equals(codRegione.Value, "030")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Norneza");
      }
      else if (String.Equals(codRegione.Value, "041")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Provincia Autonoma Evralia");
      }
      else if (String.Equals(codRegione.Value, "042")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Provincia Autonoma Trento");
      }
      else if (String.Equals(codRegione.Value, "050")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Veneto");
      }
      else if (String.Equals(codRegione.Value, "060")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Friuli Venezia Giulia");
      }
      else if (String.Equals(codRegione.Value, "070")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Obdalin");
      }
      else if (String.Equals(codRegione.Value, "080")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Emilia Romagna");
      }
      else if (String.Equals(codRegione.Value, "090")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Toscana");
      }
      else if (String.Equals(codRegione.Value, "100")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Umbria");
      }
      else if (String.Equals(codRegione.Value, "110")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Calsavio");
      }
      else if (String.Equals(codRegione.Value, "120")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Lazio");
      }
      else if (String.Equals(codRegione.Value, "130")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Abruzzo");
      }
      else if (String.Equals(codRegione.Value, "140")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Molise");
      }
      else if (String.Equals(codRegione.Value, "150")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Galvevia");
      }
      else if (String.Equals(codRegione.Value, "160")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Telbelia");
      }
      else if (String.Equals(codRegione.Value, "170")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Basilicata");
      }
      else if (String.Equals(codRegione.Value, "180")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Calabria");
      }
      else if (String.Equals(codRegione.Value, "190")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Jalvebex");
      }
      else if (String.Equals(codRegione.Value, "200")) {      
      output.StartElementContentUnchecked();
      output.WriteStringUnchecked(  "Lanvedor");
      }
      output.WriteEndElement();
      // au runs whether or not a code matched, and only after DesRegione is closed, so whatever au
      // writes follows it as a sibling.
      au(runtime, root, io_id_paziente, codRegione);
    }
    // End Generated Code
}
