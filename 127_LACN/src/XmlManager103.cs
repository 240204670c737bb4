/*
 * Builds a flat XML export. Under a records root it writes the doctor's 5-digit regional code and
 * fiscal code, then one record element for each admission, PPIP and visit of each patient, in that
 * order. Each record repeats the patient's identity and is built by BuildNodo, which receives
 * every item as a Visita and picks the type, code and extra fields by its runtime type. PPIP codes
 * pass through DecodeCodiceMwPpip, which XmlManager112 also uses.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Beans;
using Sesso = Eu.Teltaza.MilleCommons.Beans.Sesso;

namespace LACN
{
  public class XmlManager103 : IXmlManager
  {
    #region IXmlManager Members

    // The PPIP codes this flow decodes
    public List<string> RequiredPpip()
    {
        // Y99 is also what DecodeCodiceMwPpip returns for any unmatched code, so both arguments
        // name the same fallback.
        return XmlManagerBase.CodiciPpip(DecodeCodiceMwPpip, "Y99");
    }

    /// <summary>
    /// DataDa and DataA are not written into this document; only the doctor header and the records
    /// are.
    /// </summary>
    public XmlDocument CreateXml(ACNUser User, DateTime DataDa, DateTime DataA, List<Assistito59Bis> Assistiti)
    {
      XmlDocument Doc = new XmlDocument();
      Doc.LoadXml("<records />");

      //Codice Regionale Medico
      XmlElement NodoCodiceRegionaleMedico = Doc.CreateElement("codiceregionalemedico");
      // Left-pads to exactly five characters by prefixing zeros and keeping the last five: 123
      // becomes 00000123 and then 00123, while a seven-character code keeps only its last five
      // characters.
      string codicereg = "00000" + User.CodiceRegionale;
      codicereg = codicereg.Substring(codicereg.Length - 5);
      NodoCodiceRegionaleMedico.InnerText = codicereg;
      Doc.DocumentElement.AppendChild(NodoCodiceRegionaleMedico);

      //Codice Fiscale Medico
      XmlElement NodoCodiceFiscaleMedico = Doc.CreateElement("codicefiscalemedico");
      NodoCodiceFiscaleMedico.InnerText = User.CodiceFiscale;
      Doc.DocumentElement.AppendChild(NodoCodiceFiscaleMedico);


      //Nodi visite
      foreach (Assistito59Bis Assistito in Assistiti)
      {
        //Ciclo sui ricoveri
        foreach (Ricovero ricovero in Assistito.Ricoveri)
        {
          XmlNode node = BuildNodo(Assistito, ricovero, Doc);
          Doc.DocumentElement.AppendChild(node);
        }


        //Ciclo sulle ppip
        foreach (PPIP ppip in Assistito.Ppips)
        {
          XmlNode node = BuildNodo(Assistito, ppip, Doc);
          Doc.DocumentElement.AppendChild(node);
        }

        //Ciclo sulle visite
        foreach (Visita visita in Assistito.Visite)
        {
          XmlNode node = BuildNodo(Assistito, visita, Doc);
          Doc.DocumentElement.AppendChild(node);
        }
      }



      return Doc;
    }

    private XmlNode BuildNodo(Assistito59Bis Assistito, Visita Visita, XmlDocument Doc)
    {
      XmlNode node = Doc.CreateElement("record");
      #region NodoAssistito

      XmlNode NodoAssistito = Doc.CreateElement("assistito");
      node.AppendChild(NodoAssistito);

      XmlNode NodoCodiceFiscale = Doc.CreateElement("codicefiscale");
      NodoCodiceFiscale.InnerText = Assistito.CodiceFiscale;
      NodoAssistito.AppendChild(NodoCodiceFiscale);

      XmlNode NodoCognome = Doc.CreateElement("cognome");
      NodoCognome.InnerText = Assistito.Cognome;
      NodoAssistito.AppendChild(NodoCognome);

      XmlNode NodoNome = Doc.CreateElement("nome");
      NodoNome.InnerText = Assistito.Nome;
      NodoAssistito.AppendChild(NodoNome);

      XmlNode NodoSesso = Doc.CreateElement("sesso");
      // Only Maschio and Femmina are mapped; any other value leaves sesso empty but still present.
      switch (Assistito.Sesso)
      {
        case Sesso.Maschio:
          NodoSesso.InnerText = "M";
          break;
        case Sesso.Femmina:
          NodoSesso.InnerText = "F";
          break;
      }
      NodoAssistito.AppendChild(NodoSesso);

      XmlNode NodoDataNascita = Doc.CreateElement("datanascita");
      // A missing birth date keeps an empty datanascita element instead of dropping it.
      if (Assistito.DataNascita != null)
        NodoDataNascita.InnerText = Assistito.DataNascita.Value.ToString("yyyyMMdd");
      NodoAssistito.AppendChild(NodoDataNascita);

      XmlNode NodoComuneNascita = Doc.CreateElement("natoa");
      NodoComuneNascita.InnerText = Assistito.ComuneNascita;
      NodoAssistito.AppendChild(NodoComuneNascita);
      #endregion
      #region Visite
      //Data Prestazione
      XmlNode NodoDataPrestazione = Doc.CreateElement("data");
      NodoDataPrestazione.InnerText = Visita.DataEffettuazione.ToString("yyyyMMdd");
      node.AppendChild(NodoDataPrestazione);

      //Tipo Prestazione
      XmlNode NodoTipoPrestazione = Doc.CreateElement("tipo");
      // The type checks run in this order and the first match wins; a plain visit gets 02.
      if (Visita is Ricovero)
      { NodoTipoPrestazione.InnerText = "01"; }
      else if (Visita is PPIP)
      { NodoTipoPrestazione.InnerText = "03"; }
      else if (Visita is BilancioSalute)
      { NodoTipoPrestazione.InnerText = "04"; }
      else if (Visita != null)
      { NodoTipoPrestazione.InnerText = "02"; }

      node.AppendChild(NodoTipoPrestazione);

      //Codice Prestazione
      XmlNode NodoCodicePrestazione = Doc.CreateElement("codice");
      // Admissions take their code from the diagnosis type, PPIPs from DecodeCodiceMwPpip, health
      // checks from their own code and visits from Tipologia; an enum value with no case leaves
      // codice empty.
      if (Visita is Ricovero)
      {
        Ricovero ric = (Ricovero)Visita;
        switch (ric.TipoDiagnosi)
        {
          case TipoDiagnosi.Principale:
            NodoCodicePrestazione.InnerText = "02";
            break;
          case TipoDiagnosi.Secondaria:
            NodoCodicePrestazione.InnerText = "01";
            break;
          case TipoDiagnosi.Accessoria:
            NodoCodicePrestazione.InnerText = "03";
            break;
        }
      }
      else if (Visita is PPIP)
      { NodoCodicePrestazione.InnerText = DecodeCodiceMwPpip((Visita as PPIP).Codice); }
      else if (Visita is BilancioSalute)
      { NodoCodicePrestazione.InnerText = (Visita as BilancioSalute).Codice; }
      else if (Visita != null)
      {
        // The codes follow this table, not the order of the cases: Ricetta gives 06 and
        // PrimoAccessoCONTROPARTITA gives 05.
        switch (Visita.Tipologia)
        {
          case Tipologia.PrimoAccesso:
            NodoCodicePrestazione.InnerText = "01";
            break;
          case Tipologia.RinnovoNonProgrammato:
            NodoCodicePrestazione.InnerText = "02";
            break;
          case Tipologia.RinnovoPluriennale:
            NodoCodicePrestazione.InnerText = "03";
            break;
          case Tipologia.RinnovoProgrammato:
            NodoCodicePrestazione.InnerText = "04";
            break;
          case Tipologia.Ricetta:
            NodoCodicePrestazione.InnerText = "06";
            break;
          case Tipologia.PrimoAccessoCONTROPARTITA:
            NodoCodicePrestazione.InnerText = "05";
            break;
        }
      }

      node.AppendChild(NodoCodicePrestazione);

      // tiporicovero is added only for admissions; DayHospital and DayService both give S here.
      if (Visita is Ricovero)
      {
        XmlNode NodoTipoRicovero = Doc.CreateElement("tiporicovero");
        Ricovero Ric = (Ricovero)Visita;
        switch (Ric.Tipo)
        {
          case TipoRicovero.Ordinario:
            NodoTipoRicovero.InnerText = "P";
            break;
          case TipoRicovero.DayHospital:
            NodoTipoRicovero.InnerText = "S";
            break;
          case TipoRicovero.DayService:
            NodoTipoRicovero.InnerText = "S";
            break;
          case TipoRicovero.FlussoUnico:
            NodoTipoRicovero.InnerText = "U";
            break;
        }
        node.AppendChild(NodoTipoRicovero);
      }

      // descrizione is always appended but filled only for PPIPs and health checks.
      XmlNode NodoDescrizione = Doc.CreateElement("descrizione");
      if (Visita is PPIP)
      { NodoDescrizione.InnerText = (Visita as PPIP).Descrizione; }
      if (Visita is BilancioSalute)
      { NodoDescrizione.InnerText = (Visita as BilancioSalute).Descrizione; }
      node.AppendChild(NodoDescrizione);

      return node;
      #endregion
    }

    /// <summary>
    /// Maps a seven-digit PPIP code by exact, case-sensitive string match; Codice must not be null,
    /// because Equals is called on it. Several codes share a result: 0000010 and 0000011 both give
    /// A10, 0000018 to 0000020 all give B04, and anything unlisted, such as 0000014, falls through
    /// to Y99.
    /// </summary>
    public static string DecodeCodiceMwPpip(string Codice)
    {
      if (Codice.Equals("0000001"))
        return "A01";
      else if (Codice.Equals("0000002"))
        return "A02";
      else if (Codice.Equals("0000003"))
        return "A03";
      else if (Codice.Equals("0000004"))
        return "A04";
      else if (Codice.Equals("0000005"))
        return "A05";
      else if (Codice.Equals("0000006"))
        return "A06";
      else if (Codice.Equals("0000007"))
        return "A07";
      else if (Codice.Equals("0000008"))
        return "A08";
      else if (Codice.Equals("0000009"))
        return "A09";
      else if (Codice.Equals("0000010"))
        return "A10";
      else if (Codice.Equals("0000011"))
        return "A10";
      else if (Codice.Equals("0000012"))
        return "A11";
      else if (Codice.Equals("0000013"))
        return "A13";
      else if (Codice.Equals("0000015"))
        return "B01";
      else if (Codice.Equals("0000016"))
        return "B02";
      else if (Codice.Equals("0000017"))
        return "B03";
      else if (Codice.Equals("0000018"))
        return "B04";
      else if (Codice.Equals("0000019"))
        return "B04";
      else if (Codice.Equals("0000020"))
        return "B04";
      return "Y99";
    }

    #endregion
  }
}
