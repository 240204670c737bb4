/*
 * Writes an ElencoPrescrizioni element that holds one Prescrizione element for each second-level
 * child of the input, numbered in document order across all first-level children. For each
 * prescription, bp reads its id attribute and derives several values: a nomenclature code, the
 * collected names, a non-substitutable flag, an active-ingredient flag and a reason code.
 * tipo_impegnativa decides which of these lookups run and which CodProdPrest rule applies. The
 * derived values are wrapped as text navigators and handed to br, which passes them on to cc,
 * together with the row number and a note chosen by row. After the loop, bp hands the shared
 * parameters to bq, which forwards them to bs, and then closes the list element. Every lookup
 * restarts from the document root rather than from the prescription's own subtree.
 */
using System;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;
using System.Collections.Generic;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX
{
  /// <summary>
  /// Takes the source node in input and the stylesheet's parameter values as navigators. Most
  /// parameters are only passed through to br and bq; here only tipo_impegnativa, codRegione,
  /// nota_cuf_1 and nota_cuf_2 steer the output.
  /// </summary>
  static private void bp(XmlQueryRuntime runtime, XPathNavigator input, XPathNavigator nota_cuf_2, XPathNavigator nota_cuf_1, XPathNavigator marca_urg, XPathNavigator diagnosiConRao, XPathNavigator farmaci_stampa_icd9, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_lista_56, XPathNavigator opzione_icd9, XPathNavigator codEsenzione, XPathNavigator referring_doctor_contratto, XPathNavigator codRegione, XPathNavigator io_id_paziente, XPathNavigator motivo, XPathNavigator codice_pacc, XPathNavigator testata_2, XPathNavigator piano_AIFA, XPathNavigator tipo_indirizzo, XPathNavigator tipo_impegnativa, XPathNavigator marca_non_esente, XPathNavigator marca_r, XPathNavigator diagnosi, XPathNavigator urgenza, XPathNavigator marca_sra_s, XPathNavigator marca_sra_r, XPathNavigator marca_sra, XPathNavigator marca_urg_b, XPathNavigator marca_urg_d, XPathNavigator marca_urg_p, XPathNavigator marca_urg_u) {
    // These iterators and navigators are declared once and re-created or re-synced for each search
    // below, so each search overwrites the position the previous one left behind.
    ElementContentIterator prescrizioniIter = default(ElementContentIterator);
    ElementContentIterator prescrizioneIter = default(ElementContentIterator);
    ElementContentIterator rootIter = default(ElementContentIterator);
    ElementContentIterator groupIter = default(ElementContentIterator);
    ElementContentIterator itemIter = default(ElementContentIterator);
    ElementContentIterator valueIter = default(ElementContentIterator);
    XPathNavigator idNav = default(XPathNavigator);
    XPathNavigator rootNav = default(XPathNavigator);
    XPathNavigator itemNav = default(XPathNavigator);
    // output_ starts as the runtime's main writer. It is swapped for a fragment writer while the
    // note is built further down, and it is restored before the Prescrizione element closes.
    XmlQueryOutput output_ = runtime.Output;
    XmlQueryNodeSequence nomePrescrizione = default(XmlQueryNodeSequence);
    output_.WriteStartElementLocalName("ElencoPrescrizioni");
    output_.WriteNamespaceDeclaration("tool", "http://www.xslt-tools.example/xslt-tools");
    int contatore = 0;
    // Names are fetched by index from the runtime's atomized-name table, and every lookup in this
    // file passes index 1 as the namespace.
    prescrizioniIter.Create(input, runtime.GetAtomizedName(61), runtime.GetAtomizedName(1));
    while (prescrizioniIter.MoveNext()) {
    prescrizioneIter.Create(prescrizioniIter.Current, runtime.GetAtomizedName(62), runtime.GetAtomizedName(1));
    while (prescrizioneIter.MoveNext()) {
    // The counter is never reset between first-level elements. For example, two lists with two
    // prescriptions each give rows 1, 2, 3, 4, not 1, 2, 1, 2.
    contatore ++;
    // The row number is held as a double, as XSLT numbers are. Small integers convert exactly, so
    // the later tests against 1d and 2d are exact.
    double numRiga = XsltConvert.ToDouble(contatore);
    output_.WriteStartElementLocalName("Prescrizione");
    idNav = SyncToNavigator(idNav, prescrizioneIter.Current);
    // A missing id attribute yields an empty string. Such a prescription still gets its element,
    // but it then matches only items whose id attribute exists and is empty.
    XPathNavigator idPrescrizione = runtime.TextRtfConstruction(!idNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) ? "" : idNav.Value, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

    // gruppo and voce pick the group and item names used by the nomenclature lookup. For any type
    // other than A or V they stay at -1, which skips the lookup and leaves the code empty.
    int gruppo = -1;
    int voce = -1;
    if (string.Equals(tipo_impegnativa.Value, "A"))
    {
      gruppo = 81;
      voce = 82;
    }
    else if (string.Equals(tipo_impegnativa.Value, "V"))
    {
      gruppo = 116;
      voce = 117;
    }
    string codice = "";
    if (gruppo >= 0)
    {
      rootNav = SyncToNavigator(rootNav, prescrizioneIter.Current);
      // From the root, the search walks root-level elements, then group elements, then items.
      // Every loop condition checks trovato, so the walk stops at the first hit.
      rootNav.MoveToRoot();
      bool trovato = false;
      rootIter.Create(rootNav, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
      while (!trovato && rootIter.MoveNext()) {
        groupIter.Create(rootIter.Current, runtime.GetAtomizedName(gruppo), runtime.GetAtomizedName(1));
        while (!trovato && groupIter.MoveNext()) {
          itemIter.Create(groupIter.Current, runtime.GetAtomizedName(voce), runtime.GetAtomizedName(1));
          while (!trovato && itemIter.MoveNext()) {
            itemNav = SyncToNavigator(itemNav, itemIter.Current);
            // An item matches when its id attribute equals the prescription id. A matching item
            // that lacks the value child leaves trovato false, so the search moves on to later
            // items.
            if (itemNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(itemNav.Value, idPrescrizione.Value)) {
              valueIter.Create(itemIter.Current, runtime.GetAtomizedName(115), runtime.GetAtomizedName(1));
              trovato = valueIter.MoveNext();
            }
          }
        }
      }
      // valueIter still points at the found child here only because all three loops stopped as
      // soon as trovato became true.
      if (trovato)
      {
        codice = valueIter.Current.Value;
      }
    }
    XPathNavigator codiceNomenclatore = runtime.TextRtfConstruction(codice, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

    // The sequence is cleared and reused for each prescription, so names from an earlier row do
    // not carry over. Unlike the other lookups, this one gathers the name children of every
    // matching item instead of stopping at the first.
    nomePrescrizione = XmlQueryNodeSequence.CreateOrReuse(nomePrescrizione);
    rootNav = SyncToNavigator(rootNav, prescrizioneIter.Current);
    rootNav.MoveToRoot();
    rootIter.Create(rootNav, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
    while (rootIter.MoveNext()) {
      groupIter.Create(rootIter.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
      while (groupIter.MoveNext()) {
        itemIter.Create(groupIter.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
        while (itemIter.MoveNext()) {
          itemNav = SyncToNavigator(itemNav, itemIter.Current);
          if (itemNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(itemNav.Value, idPrescrizione.Value)) {
            valueIter.Create(itemIter.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
            while (valueIter.MoveNext()) {
              nomePrescrizione.AddClone(valueIter.Current);
            }
          }
        }
      }
    }

    string marcaNonSostituibile = "";
    if (string.Equals(tipo_impegnativa.Value, "F"))
    {
      // Only the first collected name is tested for the ® sign, and later names are ignored. When
      // no names were found, the flag stays empty.
      marcaNonSostituibile = nomePrescrizione.Count > 0 && XsltFunctions.Contains(nomePrescrizione[0].Value, "®") ? "si" : "";
    }
    XPathNavigator nonSostituibile = runtime.TextRtfConstruction(marcaNonSostituibile, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

    string marcaPrincipioAttivo = "";
    // For type F, the flag becomes si when any child with name index 64 under a matching item has
    // the exact value A. The search stops at that first hit.
    if (string.Equals(tipo_impegnativa.Value, "F"))
    {
      bool trovato = false;
      rootNav = SyncToNavigator(rootNav, prescrizioneIter.Current);
      rootNav.MoveToRoot();
      rootIter.Create(rootNav, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
      while (!trovato && rootIter.MoveNext()) {
        groupIter.Create(rootIter.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
        while (!trovato && groupIter.MoveNext()) {
          itemIter.Create(groupIter.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
          while (!trovato && itemIter.MoveNext()) {
            itemNav = SyncToNavigator(itemNav, itemIter.Current);
            if (itemNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(itemNav.Value, idPrescrizione.Value)) {
              valueIter.Create(itemIter.Current, runtime.GetAtomizedName(64), runtime.GetAtomizedName(1));
              while (!trovato && valueIter.MoveNext()) {
                trovato = string.Equals(valueIter.Current.Value, "A");
              }
            }
          }
        }
      }
      if (trovato)
      {
        marcaPrincipioAttivo = "si";
      }
    }
    XPathNavigator soloPrincipioAttivo = runtime.TextRtfConstruction(marcaPrincipioAttivo, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

    // Only types F, A and V write a CodProdPrest element; any other type writes none.
    if (string.Equals(tipo_impegnativa.Value, "F"))
    {
      // When the active-ingredient flag is set, CodProdPrest is written empty and the product
      // lookup is skipped. Otherwise the code comes from the first matching item that has the
      // product child, or stays empty if none does.
      if (string.Equals(soloPrincipioAttivo.Value, "si"))
      {
        output_.WriteStartElementLocalName("CodProdPrest");
        output_.WriteEndElement();
      }
      else
      {
        output_.WriteStartElementLocalName("CodProdPrest");
        output_.StartElementContentUnchecked();
        string codiceProdotto = "";
        bool trovato = false;
        rootNav = SyncToNavigator(rootNav, prescrizioneIter.Current);
        rootNav.MoveToRoot();
        rootIter.Create(rootNav, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (!trovato && rootIter.MoveNext()) {
          groupIter.Create(rootIter.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
          while (!trovato && groupIter.MoveNext()) {
            itemIter.Create(groupIter.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
            while (!trovato && itemIter.MoveNext()) {
              itemNav = SyncToNavigator(itemNav, itemIter.Current);
              if (itemNav.MoveToAttribute(runtime.GetAtomizedName(63), runtime.GetAtomizedName(1)) && string.Equals(itemNav.Value, idPrescrizione.Value)) {
                valueIter.Create(itemIter.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                trovato = valueIter.MoveNext();
              }
            }
          }
        }
        if (trovato)
        {
          codiceProdotto = valueIter.Current.Value;
        }
        output_.WriteStringUnchecked(codiceProdotto);
        output_.WriteEndElement();
      }
    }
    else if (string.Equals(tipo_impegnativa.Value, "A"))
    {
      output_.WriteStartElementLocalName("CodProdPrest");
      // The code is written only when it is non-empty and does not start with MW or DRG. The
      // prefix test is case-sensitive. For example, 12345 is written as text, while MW01 or DRG7
      // leaves CodProdPrest empty.
      if (codiceNomenclatore.Value.Length > 0 && !XsltFunctions.StartsWith(codiceNomenclatore.Value, "MW") && !XsltFunctions.StartsWith(codiceNomenclatore.Value, "DRG")) {
        output_.StartElementContentUnchecked();
        output_.WriteStringUnchecked(codiceNomenclatore.Value);
      }
      output_.WriteEndElement();
    }
    else if (string.Equals(tipo_impegnativa.Value, "V"))
    {
      output_.WriteStartElementLocalName("CodProdPrest");
      // Same rule as type A, applied to the code found through the V group and item names.
      if (codiceNomenclatore.Value.Length > 0 && !XsltFunctions.StartsWith(codiceNomenclatore.Value, "MW") && !XsltFunctions.StartsWith(codiceNomenclatore.Value, "DRG")) {
        output_.StartElementContentUnchecked();
        output_.WriteStringUnchecked(codiceNomenclatore.Value);
      }
      output_.WriteEndElement();
    }

    string codiceMotivo = "";
    // A reason code is derived only when the non-substitutable flag is si; otherwise it stays
    // empty.
    if (string.Equals(nonSostituibile.Value, "si"))
    {
      bool esiste = false;
      bool vuoto = false;
      string primoValore = "";
      rootNav = SyncToNavigator(rootNav, prescrizioneIter.Current);
      rootNav.MoveToRoot();
      rootIter.Create(rootNav, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
      // This scan is not filtered by prescription id. It visits every element with name index 49
      // reached from the root through name indices 0 and 2, keeps the first value it sees, and
      // records whether any value is empty.
      while (rootIter.MoveNext()) {
        groupIter.Create(rootIter.Current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        while (groupIter.MoveNext()) {
          itemIter.Create(groupIter.Current, runtime.GetAtomizedName(2), runtime.GetAtomizedName(1));
          while (itemIter.MoveNext()) {
            valueIter.Create(itemIter.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
            while (valueIter.MoveNext()) {
              if (!esiste)
              {
                esiste = true;
                primoValore = valueIter.Current.Value;
              }
              if (string.Equals(valueIter.Current.Value, ""))
              {
                vuoto = true;
              }
            }
          }
        }
      }
      // If no such element exists, or any of them is empty, the code is 4, even when the first
      // value is non-empty.
      if (!esiste || vuoto)
      {
        codiceMotivo = "4";
      }
      else if (string.Equals(codRegione.Value, "180") && XsltFunctions.Contains(primoValore, " *"))
      {
        // With region 180 and a " *" marker, the 1-based XPath substring takes the third character
        // after the marker. For example, "ab *xyZq" gives "xyZq" and then "Z". A value too short
        // after the marker gives an empty code.
        codiceMotivo = XsltFunctions.Substring(XsltFunctions.SubstringAfter(primoValore, " *"), 3d, 1d);
      }
      else
      {
        // Otherwise the code is the first character of the first value; for example, "2 text"
        // gives "2".
        codiceMotivo = XsltFunctions.Substring(primoValore, 1d, 1d);
      }
    }
    XPathNavigator motivoNonSostituibile = runtime.TextRtfConstruction(codiceMotivo, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl");

    // output_ is redirected into a text fragment so that the note becomes a node value. Rows after
    // the second, or empty notes, produce an empty fragment.
    runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.xsl", out output_);
    // Row 1 takes nota_cuf_1 and row 2 takes nota_cuf_2. Because the row count runs across the
    // whole input, only the first two prescriptions overall can carry a note.
    if (numRiga == 1d && !string.Equals(nota_cuf_1.Value, "")) {
      output_.WriteStringUnchecked(nota_cuf_1.Value);
    }
    if (numRiga == 2d && !string.Equals(nota_cuf_2.Value, "")) {
      output_.WriteStringUnchecked(nota_cuf_2.Value);
    }
    // Arguments are evaluated left to right before br starts. So EndRtfConstruction has already
    // finished the fragment and pointed output_ back at the main writer when br runs. The current
    // prescription node becomes br's input.
    MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.br(runtime, prescrizioneIter.Current, soloPrincipioAttivo, motivoNonSostituibile, nonSostituibile, nomePrescrizione, codiceNomenclatore, idPrescrizione, runtime.EndRtfConstruction(out output_), numRiga, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, urgenza, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao, marca_urg, nota_cuf_1, nota_cuf_2);
    // Closes the Prescrizione element opened at the top of this iteration, writing through the
    // restored main writer.
    output_.WriteEndElement();
    }
    }
    // Runs once, after every prescription has been written, with the original input node rather
    // than a prescription. Anything it writes lands inside ElencoPrescrizioni, after the last
    // Prescrizione.
    MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX.bq(runtime, input, marca_urg_u, marca_urg_p, marca_urg_d, marca_urg_b, marca_sra, marca_sra_r, marca_sra_s, urgenza, diagnosi, marca_r, marca_non_esente, tipo_impegnativa, tipo_indirizzo, piano_AIFA, testata_2, codice_pacc, motivo, io_id_paziente, codRegione, referring_doctor_contratto, codEsenzione, opzione_icd9, farmaci_lista_56, farmaci_lista_antibiotici, farmaci_stampa_icd9, diagnosiConRao, marca_urg, nota_cuf_1, nota_cuf_2);
    output_.WriteEndElement();
  }

  /// <summary>
  /// Adds no output of its own: it forwards its input and all parameters to bs, in a different
  /// order.
  /// </summary>
  static private void bq(XmlQueryRuntime runtime, XPathNavigator input, XPathNavigator marca_urg_u, XPathNavigator marca_urg_p, XPathNavigator marca_urg_d, XPathNavigator marca_urg_b, XPathNavigator marca_sra, XPathNavigator marca_sra_r, XPathNavigator marca_sra_s, XPathNavigator urgenza, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator testata_2, XPathNavigator codice_pacc, XPathNavigator motivo, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator referring_doctor_contratto, XPathNavigator codEsenzione, XPathNavigator opzione_icd9, XPathNavigator farmaci_lista_56, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_stampa_icd9, XPathNavigator diagnosiConRao, XPathNavigator marca_urg, XPathNavigator nota_cuf_1, XPathNavigator nota_cuf_2) {
    XmlQueryOutput output_ = runtime.Output;
    bs(runtime, input, nota_cuf_2, nota_cuf_1, marca_urg, diagnosiConRao, farmaci_stampa_icd9, farmaci_lista_antibiotici, farmaci_lista_56, opzione_icd9, codEsenzione, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, marca_r, diagnosi, urgenza, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u);
  }
  /// <summary>
  /// Receives the values that bp derived for one prescription, the row number and the chosen note,
  /// plus the shared parameters. nome_prescrizione takes the collected name sequence as a list.
  /// </summary>
  static private void br(XmlQueryRuntime runtime, XPathNavigator input, XPathNavigator solo_principio_attivo, XPathNavigator motivo_per_non_sostituibile, XPathNavigator non_sostituibile, IList<XPathNavigator> nome_prescrizione, XPathNavigator codice_nomenclatore_tariffario, XPathNavigator io_id_prescrizione, XPathNavigator nota_cuf, double num_riga, XPathNavigator marca_urg_u, XPathNavigator marca_urg_p, XPathNavigator marca_urg_d, XPathNavigator marca_urg_b, XPathNavigator marca_sra, XPathNavigator marca_sra_r, XPathNavigator marca_sra_s, XPathNavigator urgenza, XPathNavigator diagnosi, XPathNavigator marca_r, XPathNavigator marca_non_esente, XPathNavigator tipo_impegnativa, XPathNavigator tipo_indirizzo, XPathNavigator piano_AIFA, XPathNavigator testata_2, XPathNavigator codice_pacc, XPathNavigator motivo, XPathNavigator io_id_paziente, XPathNavigator codRegione, XPathNavigator referring_doctor_contratto, XPathNavigator codEsenzione, XPathNavigator opzione_icd9, XPathNavigator farmaci_lista_56, XPathNavigator farmaci_lista_antibiotici, XPathNavigator farmaci_stampa_icd9, XPathNavigator diagnosiConRao, XPathNavigator marca_urg, XPathNavigator nota_cuf_1, XPathNavigator nota_cuf_2) {
    XmlQueryOutput output_ = runtime.Output;
    // Passes every argument on to cc unchanged, only reordered, so each parameter must line up by
    // position with cc's signature.
    cc(runtime, input, solo_principio_attivo, motivo_per_non_sostituibile, non_sostituibile, nome_prescrizione, codice_nomenclatore_tariffario, io_id_prescrizione, nota_cuf, num_riga, nota_cuf_2, nota_cuf_1, marca_urg, diagnosiConRao, farmaci_stampa_icd9, farmaci_lista_antibiotici, farmaci_lista_56, opzione_icd9, codEsenzione, referring_doctor_contratto, codRegione, io_id_paziente, motivo, codice_pacc, testata_2, piano_AIFA, tipo_indirizzo, tipo_impegnativa, marca_non_esente, marca_r, diagnosi, urgenza, marca_sra_s, marca_sra_r, marca_sra, marca_urg_b, marca_urg_d, marca_urg_p, marca_urg_u);
  }
}
