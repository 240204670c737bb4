/*
 * Reads prescription item data from an input XML tree and writes the matching result elements
 * through the query runtime's output writer. The method au walks every item two levels below its
 * input node and emits one prestazioneSpecialistica element per item, with code, description,
 * quantity, note and flag children. The method av works on one input node: it derives a quantity
 * and a note, writes four sibling elements, and then passes those derived values with all its
 * parameters on to aw. The two methods share no state. Each one reads child elements by atomized
 * name indices from the runtime and writes in the writer's required order: start tag, namespace
 * declarations, element content, end tag.
 */
using System;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class NormeVio
{
  /// <summary>
  /// Of all its parameters only runtime and i are read. Items are the element children (name 116)
  /// of each element child (name 115) of i, visited in document order. Each item yields one
  /// self-contained output element, and every field lookup falls back to an empty string when the
  /// source element is missing.
  /// </summary>
  static void au(XmlQueryRuntime runtime, XPathNavigator i, XPathNavigator codiceEsenzione, XPathNavigator codiceEsenzioneConICD9, XPathNavigator flagEsenzionePatologia, XPathNavigator isEsenzionePerPatologia, XPathNavigator oscurata, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator nota_prescizione, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator codice_asl_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator data_nascita_assistito, String codice_identificativo_istituzione, String numero_tessera, XPathNavigator urgenza_codice, XPathNavigator tipo_visita, XPathNavigator medico_firmatario_cf, XPathNavigator medico_titolare_cf, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator generaPromemoria, XPathNavigator flagRicElettronica, XPathNavigator tipo_modulo, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator tipo_di_prescrizione, XPathNavigator id_prescrizione)
  {
    // The iterators and scratch navigators are declared once and re-created or re-synced for each
    // item, so the loops below reuse them instead of allocating new ones per item.
    ElementContentIterator prestazioni = default(ElementContentIterator);
    ElementContentIterator elementiPrestazione = default(ElementContentIterator);
    ElementContentIterator classificazioni = default(ElementContentIterator);
    ElementContentIterator fonti = default(ElementContentIterator);
    ElementContentIterator codifiche = default(ElementContentIterator);
    ElementContentIterator descrizioni = default(ElementContentIterator);
    XPathNavigator genitore = null;
    XPathNavigator nonno = null;
    ElementContentIterator livello1 = default(ElementContentIterator);
    ElementContentIterator livello2 = default(ElementContentIterator);
    ElementContentIterator livello3 = default(ElementContentIterator);
    ElementContentIterator livello4 = default(ElementContentIterator);
    XPathNavigator radiceVoce = null;
    XPathNavigator radicePrestazione = null;
    ElementContentIterator valori = default(ElementContentIterator);
    ElementContentIterator esenzioni = default(ElementContentIterator);
    ElementContentIterator noteConEsenzione = default(ElementContentIterator);
    ElementContentIterator noteSenzaEsenzione = default(ElementContentIterator);
    ElementContentIterator flagRicetta = default(ElementContentIterator);
    XmlQueryOutput output = runtime.Output;
    // The second atomized name passed to every Create call in this file is the same index 1, so
    // all lookups use one namespace and differ only in their local name.
    prestazioni.Create(i, runtime.GetAtomizedName(115), runtime.GetAtomizedName(1));
    while (prestazioni.MoveNext())
    {
      elementiPrestazione.Create(prestazioni.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
      while (elementiPrestazione.MoveNext())
      {
        XPathNavigator prestazione = elementiPrestazione.Current;
        // Each output element re-declares the same fixed set of namespace prefixes before its
        // content is started. Declarations have to be written before StartElementContentUnchecked,
        // which closes the start tag.
        output.WriteStartElementLocalName("prestazioneSpecialistica");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("codicePrestazione");
        output.StartElementContentUnchecked();
        {
          // The code comes from the first classification that has a source child equal to
          // REF_030000 and that also has a coding child. A classification with a matching source
          // but no coding does not stop the search, so a later classification can still supply the
          // code.
          string codice = "";
          bool codiceTrovato = false;
          classificazioni.Create(prestazione, runtime.GetAtomizedName(108), runtime.GetAtomizedName(1));
          while (!codiceTrovato && classificazioni.MoveNext())
          {
            bool fonteRegionale = false;
            fonti.Create(classificazioni.Current, runtime.GetAtomizedName(109), runtime.GetAtomizedName(1));
            // The loop stops at the first matching source. A classification only needs one
            // matching source among several for it to qualify.
            while (!fonteRegionale && fonti.MoveNext())
            {
              fonteRegionale = String.Equals(fonti.Current.Value, "REF_030000");
            }
            // Classifications without a matching source are skipped before their codings are
            // looked at. Their codings never take part in the result.
            if (!fonteRegionale)
            {
              continue;
            }
            codifiche.Create(classificazioni.Current, runtime.GetAtomizedName(110), runtime.GetAtomizedName(1));
            if (codifiche.MoveNext())
            {
              codice = codifiche.Current.Value;
              codiceTrovato = true;
            }
          }
          // XPath substring from position 3 removes the first two characters. For example "AB1234"
          // becomes "1234", and a code of one or two characters, or none found, is written as an
          // empty string.
          output.WriteStringUnchecked(XsltFunctions.Substring(codice, 3D));
        }

        output.WriteEndElementUnchecked("codicePrestazione");
        output.WriteStartElementUnchecked("descrizionePrestazione");
        output.StartElementContentUnchecked();
        descrizioni.Create(prestazione, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
        // Only the first description child is used. With none the element is written empty rather
        // than left out.
        output.WriteStringUnchecked((!descrizioni.MoveNext()) ? "" : descrizioni.Current.Value);
        output.WriteEndElementUnchecked("descrizionePrestazione");
        output.WriteStartElementUnchecked("quantitaPrestazione");
        output.StartElementContentUnchecked();
        {
          string quantita = "";
          // The item was reached as a child of a child of i, so two moves up land back on i. The
          // quantity table is then searched from there, four element levels down (names 11, 12,
          // 50, 51).
          genitore = SyncToNavigator(genitore, prestazione);
          if (genitore.MoveToParent())
          {
            nonno = SyncToNavigator(nonno, genitore);
            if (nonno.MoveToParent())
            {
              bool trovata = false;
              livello1.Create(nonno, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
              while (!trovata && livello1.MoveNext())
              {
                livello2.Create(livello1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                while (!trovata && livello2.MoveNext())
                {
                  livello3.Create(livello2.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                  while (!trovata && livello3.MoveNext())
                  {
                    livello4.Create(livello3.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                    while (!trovata && livello4.MoveNext())
                    {
                      // A level-4 entry is only considered if it carries attribute 28. An entry
                      // without it is skipped even when the item also lacks the attribute.
                      radiceVoce = SyncToNavigator(radiceVoce, livello4.Current);
                      if (!radiceVoce.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)))
                      {
                        continue;
                      }
                      string radice = radiceVoce.Value;
                      radicePrestazione = SyncToNavigator(radicePrestazione, prestazione);
                      // The item's own attribute 28 is read as the key, or an empty string if it
                      // is absent. For example, an item with the attribute set to "R1" matches
                      // only level-4 entries whose attribute 28 is also exactly "R1", compared
                      // ordinally.
                      string radiceAttesa = runtime.TextRtfConstruction((!radicePrestazione.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1))) ? "" : radicePrestazione.Value, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/NormeVio.xsl").Value;
                      if (!String.Equals(radice, radiceAttesa))
                      {
                        continue;
                      }
                      // A matching entry with no value child does not end the search. Only a found
                      // value sets trovata, which stops all four loops at once.
                      valori.Create(livello4.Current, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
                      if (valori.MoveNext())
                      {
                        quantita = valori.Current.Value;
                        trovata = true;
                      }
                    }
                  }
                }
              }
            }
          }
          // If no entry matches, or i has no parent chain, the quantity element is written empty.
          output.WriteStringUnchecked(runtime.TextRtfConstruction(quantita, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/NormeVio.xsl").Value);
        }

        output.WriteEndElementUnchecked("quantitaPrestazione");
        output.WriteStartElementUnchecked("notaPrestazione");
        output.StartElementContentUnchecked();
        {
          string nota;
          // Only the first exemption child is checked. A non-empty value selects the
          // note-with-exemption child (118), and a missing or empty value selects the
          // note-without-exemption child (119).
          esenzioni.Create(prestazione, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
          if (((!esenzioni.MoveNext()) ? "" : esenzioni.Current.Value).Length > 0)
          {
            noteConEsenzione.Create(prestazione, runtime.GetAtomizedName(118), runtime.GetAtomizedName(1));
            nota = (!noteConEsenzione.MoveNext()) ? "" : noteConEsenzione.Current.Value;
          }
          else
          {
            noteSenzaEsenzione.Create(prestazione, runtime.GetAtomizedName(119), runtime.GetAtomizedName(1));
            nota = (!noteSenzaEsenzione.MoveNext()) ? "" : noteSenzaEsenzione.Current.Value;
          }
          output.WriteStringUnchecked(nota);
        }

        output.WriteEndElementUnchecked("notaPrestazione");
        output.WriteStartElementUnchecked("prescrizione1");
        output.StartElementContentUnchecked();
        {
          bool ricettaFlaggata = false;
          // The flag counts as set if any flag child holds exactly "true". The ordinal comparison
          // means "True" or " true" do not match.
          flagRicetta.Create(prestazione, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
          while (!ricettaFlaggata && flagRicetta.MoveNext())
          {
            ricettaFlaggata = String.Equals(flagRicetta.Current.Value, "true");
          }
          // A set flag writes "TV;", otherwise the element is written empty.
          output.WriteStringUnchecked(ricettaFlaggata ? "TV;" : "");
        }

        output.WriteEndElementUnchecked("prescrizione1");
        // This closes prestazioneSpecialistica, which was opened with WriteStartElementLocalName.
        // The earlier Unchecked end calls closed its child elements.
        output.WriteEndElement();
      }
    }
  }

  /// <summary>
  /// Of its extra parameters, only prescrizioni_quantita is read here. Every parameter, including
  /// the derived note and quantity, is forwarded to aw after the four elements are written. The
  /// quantity navigator must not be null, because its Value is read on every path.
  /// </summary>
  static void av(XmlQueryRuntime runtime, XPathNavigator i, XPathNavigator prescrizioni_quantita, XPathNavigator io_id_prescrizione_accertamento, XPathNavigator codiceEsenzione, XPathNavigator codiceEsenzioneConICD9, XPathNavigator flagEsenzionePatologia, XPathNavigator isEsenzionePerPatologia, XPathNavigator oscurata, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator nota_prescizione, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator codice_asl_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator data_nascita_assistito, String codice_identificativo_istituzione, String numero_tessera, XPathNavigator urgenza_codice, XPathNavigator tipo_visita, XPathNavigator medico_firmatario_cf, XPathNavigator medico_titolare_cf, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator generaPromemoria, XPathNavigator flagRicElettronica, XPathNavigator tipo_modulo, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator tipo_di_prescrizione, XPathNavigator id_prescrizione)
  {
    ElementContentIterator erogabili = default(ElementContentIterator);
    ElementContentIterator massime = default(ElementContentIterator);
    ElementContentIterator primaMassima = default(ElementContentIterator);
    ElementContentIterator esenzioni = default(ElementContentIterator);
    ElementContentIterator noteConEsenzione = default(ElementContentIterator);
    ElementContentIterator noteSenzaEsenzione = default(ElementContentIterator);
    ElementContentIterator flagRicetta = default(ElementContentIterator);
    ElementContentIterator descrizioni = default(ElementContentIterator);
    XPathNavigator genitore = null;
    XPathNavigator nonno = null;
    ElementContentIterator livello1 = default(ElementContentIterator);
    ElementContentIterator livello2 = default(ElementContentIterator);
    ElementContentIterator categorie = default(ElementContentIterator);
    ElementContentIterator numeriNota = default(ElementContentIterator);
    XmlQueryOutput output = runtime.Output;

    // The mode flags are scanned over every child with name 121, and any matching child is enough.
    // "N" is checked first and, when present, overrides "G" and "C".
    bool nonErogabile = false;
    erogabili.Create(i, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
    while (!nonErogabile && erogabili.MoveNext())
    {
      nonErogabile = String.Equals(erogabili.Current.Value, "N");
    }

    String quantitaCalcolata;
    if (nonErogabile)
    {
      quantitaCalcolata = prescrizioni_quantita.Value;
    }
    else
    {
      // G and C are scanned independently. If both occur, the G branch below wins because it is
      // tested first.
      bool erogabileG = false;
      erogabili.Create(i, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
      while (!erogabileG && erogabili.MoveNext())
      {
        erogabileG = String.Equals(erogabili.Current.Value, "G");
      }

      bool erogabileC = false;
      erogabili.Create(i, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
      while (!erogabileC && erogabili.MoveNext())
      {
        erogabileC = String.Equals(erogabili.Current.Value, "C");
      }

      // massimaPositiva is true if any maximum child parses to a number above zero. Non-numeric
      // text converts to NaN and does not count.
      bool massimaPositiva = false;
      massime.Create(i, runtime.GetAtomizedName(122), runtime.GetAtomizedName(1));
      while (!massimaPositiva && massime.MoveNext())
      {
        massimaPositiva = XsltConvert.ToDouble(massime.Current.Value) > 0D;
      }

      if (erogabileG && massimaPositiva)
      {
        Double quantita = XsltConvert.ToDouble(prescrizioni_quantita.Value);
        primaMassima.Create(i, runtime.GetAtomizedName(122), runtime.GetAtomizedName(1));
        // In G mode the quantity is divided by the first maximum and rounded up, so 7 with a
        // maximum of 3 gives ceil(2.33) = 3. A non-numeric quantity converts to NaN and is written
        // as "NaN".
        quantitaCalcolata = XsltConvert.ToString(Math.Ceiling(quantita / XsltConvert.ToDouble((!primaMassima.MoveNext()) ? "" : primaMassima.Current.Value)));
      }
      else if (erogabileC && massimaPositiva)
      {
        // In C mode the first maximum is looked up twice, once for the division and once for the
        // remainder, by re-creating the iterator each time.
        Double quantita = XsltConvert.ToDouble(prescrizioni_quantita.Value);
        primaMassima.Create(i, runtime.GetAtomizedName(122), runtime.GetAtomizedName(1));
        Double confezioni = Math.Floor(quantita / XsltConvert.ToDouble((!primaMassima.MoveNext()) ? "" : primaMassima.Current.Value));
        Double quantitaResto = XsltConvert.ToDouble(prescrizioni_quantita.Value);
        primaMassima.Create(i, runtime.GetAtomizedName(122), runtime.GetAtomizedName(1));
        quantitaCalcolata = XsltConvert.ToString(confezioni + quantitaResto % XsltConvert.ToDouble((!primaMassima.MoveNext()) ? "" : primaMassima.Current.Value));
      }
      else
      {
        // Without a positive maximum, or with neither G nor C, the prescribed quantity passes
        // through unchanged as text.
        quantitaCalcolata = prescrizioni_quantita.Value;
      }
    }

    // The computed quantity is wrapped as a text tree fragment. The same navigator supplies the
    // written element text and is also handed to aw.
    XPathNavigator quantitaRtf = runtime.TextRtfConstruction(quantitaCalcolata, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/NormeVio.xsl");

    String nota;
    // This is the same exemption-driven choice as in au, but read from i itself. The plain note,
    // without any prefix, is what goes to aw.
    esenzioni.Create(i, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
    if (((!esenzioni.MoveNext()) ? "" : esenzioni.Current.Value).Length > 0)
    {
      noteConEsenzione.Create(i, runtime.GetAtomizedName(118), runtime.GetAtomizedName(1));
      nota = (!noteConEsenzione.MoveNext()) ? "" : noteConEsenzione.Current.Value;
    }
    else
    {
      noteSenzaEsenzione.Create(i, runtime.GetAtomizedName(119), runtime.GetAtomizedName(1));
      nota = (!noteSenzaEsenzione.MoveNext()) ? "" : noteSenzaEsenzione.Current.Value;
    }

    XPathNavigator notaRtf = runtime.TextRtfConstruction(nota, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/NormeVio.xsl");
    output.WriteStartElementLocalName("quantitaPrestazione");
    output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
    output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
    output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
    output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
    output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
    output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
    output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
    output.WriteNamespaceDeclarationUnchecked("my", "my:my");
    output.StartElementContentUnchecked();
    // quantitaPrestazione, notaPrestazione, tipoAccesso and numeroNotaMelsarix are written in this
    // fixed order as sibling elements.
    output.WriteStringUnchecked(quantitaRtf.Value);
    output.WriteEndElement();
    output.WriteStartElementLocalName("notaPrestazione");
    output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
    output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
    output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
    output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
    output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
    output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
    output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
    output.WriteNamespaceDeclarationUnchecked("my", "my:my");
    output.StartElementContentUnchecked();
    {
      bool ricettaFlaggata = false;
      flagRicetta.Create(i, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
      while (!ricettaFlaggata && flagRicetta.MoveNext())
      {
        ricettaFlaggata = String.Equals(flagRicetta.Current.Value, "true");
      }
      // A flag child equal to exactly "true" adds the prefix "TLM " to the written note. For
      // example a note "N1" becomes "TLM N1", and an empty note becomes "TLM ".
      output.WriteStringUnchecked(ricettaFlaggata ? "TLM " + notaRtf.Value : notaRtf.Value);
    }

    output.WriteEndElement();
    output.WriteStartElementLocalName("tipoAccesso");
    output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
    output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
    output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
    output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
    output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
    output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
    output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
    output.WriteNamespaceDeclarationUnchecked("my", "my:my");
    output.StartElementContentUnchecked();
    {
      String tipoAccesso;
      // A non-empty description child (name 123) takes priority over the category lookup.
      bool descrizionePresente = false;
      descrizioni.Create(i, runtime.GetAtomizedName(123), runtime.GetAtomizedName(1));
      while (!descrizionePresente && descrizioni.MoveNext())
      {
        descrizionePresente = !String.Equals(descrizioni.Current.Value, "");
      }

      if (descrizionePresente)
      {
        descrizioni.Create(i, runtime.GetAtomizedName(123), runtime.GetAtomizedName(1));
        tipoAccesso = (!descrizioni.MoveNext()) ? "" : descrizioni.Current.Value;
      }
      else
      {
        // The category search starts two levels above i and descends through names 11 and 12 to
        // the category children (124). If i has no parent or grandparent, both searches find
        // nothing and the result is an empty string.
        bool categoria2 = false;
        genitore = SyncToNavigator(genitore, i);
        if (genitore.MoveToParent())
        {
          nonno = SyncToNavigator(nonno, genitore);
          if (nonno.MoveToParent())
          {
            livello1.Create(nonno, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!categoria2 && livello1.MoveNext())
            {
              livello2.Create(livello1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
              while (!categoria2 && livello2.MoveNext())
              {
                categorie.Create(livello2.Current, runtime.GetAtomizedName(124), runtime.GetAtomizedName(1));
                while (!categoria2 && categorie.MoveNext())
                {
                  categoria2 = String.Equals(categorie.Current.Value, "2");
                }
              }
            }
          }
        }

        // Category "2" is tested before "3", so a tree holding both gives "0".
        if (categoria2)
        {
          tipoAccesso = "0";
        }
        else
        {
          // The second pass repeats the same walk from scratch, this time looking for "3". It
          // re-syncs the shared navigators because the first pass may have left them on a
          // different node.
          bool categoria3 = false;
          genitore = SyncToNavigator(genitore, i);
          if (genitore.MoveToParent())
          {
            nonno = SyncToNavigator(nonno, genitore);
            if (nonno.MoveToParent())
            {
              livello1.Create(nonno, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
              while (!categoria3 && livello1.MoveNext())
              {
                livello2.Create(livello1.Current, runtime.GetAtomizedName(12), runtime.GetAtomizedName(1));
                while (!categoria3 && livello2.MoveNext())
                {
                  categorie.Create(livello2.Current, runtime.GetAtomizedName(124), runtime.GetAtomizedName(1));
                  while (!categoria3 && categorie.MoveNext())
                  {
                    categoria3 = String.Equals(categorie.Current.Value, "3");
                  }
                }
              }
            }
          }

          // With neither category present, tipoAccesso is written as an empty element.
          tipoAccesso = categoria3 ? "1" : "";
        }
      }

      output.WriteStringUnchecked(tipoAccesso);
    }

    output.WriteEndElement();
    output.WriteStartElementLocalName("numeroNotaMelsarix");
    output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.norneza.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
    output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
    output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
    output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
    output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
    output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
    output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
    output.WriteNamespaceDeclarationUnchecked("my", "my:my");
    output.StartElementContentUnchecked();
    // numeroNotaMelsarix is filled from the same field that decides the exemption note above, so it is
    // empty exactly when the note without exemption was chosen.
    numeriNota.Create(i, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
    output.WriteStringUnchecked((!numeriNota.MoveNext()) ? "" : numeriNota.Current.Value);
    output.WriteEndElement();
    // The arguments are passed in a different order than av's own parameter list. The derived note
    // and quantity come right after i, and prescrizioni_quantita is passed last.
    aw(runtime, i, notaRtf, quantitaRtf, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, generaPromemoria, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione, io_id_prescrizione_accertamento, prescrizioni_quantita);
  }
}
