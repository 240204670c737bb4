/*
 * Builds a nested XML export. A records root holds the production timestamp, a periodo element
 * with the requested start and end dates, and a medico element. That element carries the 6-digit
 * regional code, the fiscal code and one assistito element per patient. Inside each patient,
 * admissions, PPIPs and visits are appended as richiestaRicovero, ppip and accesso children, in
 * that order. PPIP codes go through XmlManager103.DecodeCodiceMwPpip, so both flows share one code
 * table.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Beans;
using Sesso = Eu.Teltaza.MilleCommons.Beans.Sesso;

namespace LACN
{
  class XmlManager112 : IXmlManager
  {

    #region IXmlManager Members

    // The PPIP codes this flow decodes
    public List<string> RequiredPpip()
    {
        // Passes the same decoder and fallback as XmlManager103, so both flows hand CodiciPpip
        // identical arguments.
        return XmlManagerBase.CodiciPpip(XmlManager103.DecodeCodiceMwPpip, "Y99");
    }

    public XmlDocument CreateXml(ACNUser User, DateTime DataDa, DateTime DataA, List<Assistito59Bis> Assistiti)
    {
      XmlDocument Doc = new XmlDocument();
      Doc.LoadXml("<records />");

      //DataOraProduzione
      XmlElement NodoDataOraProduzione = Doc.CreateElement("dataOraProduzione");
      // Local time as 14 digits, from year to seconds, taken when the document is built.
      NodoDataOraProduzione.InnerText = DateTime.Now.ToString("yyyyMMddHHmmss");
      Doc.DocumentElement.AppendChild(NodoDataOraProduzione);


      //Periodo
      XmlElement root = Doc.CreateElement("periodo");
      Doc.DocumentElement.AppendChild(root);

      XmlElement dataInizio = Doc.CreateElement("dataInizio");
      // The period bounds are written as dates only, so any time part of DataDa or DataA is
      // dropped.
      dataInizio.InnerText = DataDa.ToString("yyyyMMdd");
      root.AppendChild(dataInizio);

      XmlElement dataFine = Doc.CreateElement("dataFine");
      dataFine.InnerText = DataA.ToString("yyyyMMdd");
      root.AppendChild(dataFine);

      XmlElement mainNode = Doc.CreateElement("medico");
      Doc.DocumentElement.AppendChild(mainNode);


      //Codice Regionale Medico
      XmlElement NodoCodiceRegionaleMedico = Doc.CreateElement("codiceRegionaleMedico");
      // Pads to six digits, unlike the five of XmlManager103: 123 becomes 000000123 and then
      // 000123.
      string codicereg = "000000" + User.CodiceRegionale;
      codicereg = codicereg.Substring(codicereg.Length - 6);
      NodoCodiceRegionaleMedico.InnerText = codicereg;
      mainNode.AppendChild(NodoCodiceRegionaleMedico);

      //Codice Fiscale Medico
      XmlElement NodoCodiceFiscaleMedico = Doc.CreateElement("codiceFiscaleMedico");
      NodoCodiceFiscaleMedico.InnerText = User.CodiceFiscale;
      mainNode.AppendChild(NodoCodiceFiscaleMedico);


      //Ciclo sui nodi assistiti
      foreach (Assistito59Bis Assistito in Assistiti)
      {
        // Patient elements sit inside medico, and each patient's activities are appended to its
        // own element, not to the root.
        XmlElement NodoAssistito = CreaNodeAssistito(Doc, Assistito);
        mainNode.AppendChild(NodoAssistito);

        //Ciclo sui ricoveri
        foreach (Ricovero ricovero in Assistito.Ricoveri)
        {
          XmlNode NodoRicovero = CreaNodoRichiestaRicovero(ricovero, Doc);
          NodoAssistito.AppendChild(NodoRicovero);
        }

        //Ciclo sulle ppip
        foreach (PPIP ppip in Assistito.Ppips)
        {
          XmlNode NodoPpip = CreaNodoPpip(ppip, Doc);
          NodoAssistito.AppendChild(NodoPpip);
        }

        //Ciclo sulle visite
        foreach (Visita visita in Assistito.Visite)
        {
          XmlNode NodoVisita = CreaNodoVisita(visita, Doc);
          NodoAssistito.AppendChild(NodoVisita);
        }
      }
      return Doc;
    }

    /// <summary>
    /// Public and static, needing only the document; a Tipologia value with no case leaves
    /// tipologia empty, and the codes match XmlManager103's codice table.
    /// </summary>
    public static XmlElement CreaNodoVisita(Visita Visita, XmlDocument Doc)
    {
      XmlElement NodeAccesso = Doc.CreateElement("accesso");

      XmlElement NodoData = Doc.CreateElement("data");
      NodoData.InnerText = Visita.DataEffettuazione.ToString("yyyyMMdd");
      NodeAccesso.AppendChild(NodoData);

      XmlElement NodoTipologia = Doc.CreateElement("tipologia");
      switch (Visita.Tipologia)
      {
        case
        Tipologia.PrimoAccesso: NodoTipologia.InnerText = "01"; break;
        case
        Tipologia.RinnovoNonProgrammato: NodoTipologia.InnerText = "02"; break;
        case
        Tipologia.RinnovoPluriennale: NodoTipologia.InnerText = "03"; break;
        case
        Tipologia.RinnovoProgrammato: NodoTipologia.InnerText = "04"; break;
        case
        Tipologia.Ricetta: NodoTipologia.InnerText = "06"; break;
        case
        Tipologia.PrimoAccessoCONTROPARTITA: NodoTipologia.InnerText = "05"; break;
      }
      NodeAccesso.AppendChild(NodoTipologia);

      return NodeAccesso;
    }

    private XmlElement CreaNodoPpip(PPIP Ppip, XmlDocument Doc)
    {
      XmlElement NodePpip = Doc.CreateElement("ppip");

      XmlElement NodoData = Doc.CreateElement("data");
      NodoData.InnerText = Ppip.DataEffettuazione.ToString("yyyyMMdd");
      NodePpip.AppendChild(NodoData);

      XmlElement NodoTipologia = Doc.CreateElement("tipologia");
      // Unknown PPIP codes appear here as Y99 through the shared decoder.
      NodoTipologia.InnerText = XmlManager103.DecodeCodiceMwPpip(Ppip.Codice);
      NodePpip.AppendChild(NodoTipologia);

      XmlElement NodoDescrizione = Doc.CreateElement("descrizione");
      NodoDescrizione.InnerText = Ppip.Descrizione;
      NodePpip.AppendChild(NodoDescrizione);

      return NodePpip;
    }

    public static XmlElement CreaNodoRichiestaRicovero(Ricovero Ricovero, XmlDocument Doc)
    {
      XmlElement NodeRichiestaRicovero = Doc.CreateElement("richiestaRicovero");

      XmlElement NodoData = Doc.CreateElement("data");
      NodoData.InnerText = Ricovero.DataEffettuazione.ToString("yyyyMMdd");
      NodeRichiestaRicovero.AppendChild(NodoData);

      XmlElement NodoTipologia = Doc.CreateElement("tipologia");
      // DayService gives Y here, where XmlManager103 writes S; an unmapped type leaves tipologia
      // empty.
      switch (Ricovero.Tipo)
      {
        case TipoRicovero.Ordinario: NodoTipologia.InnerText = "P"; break;
        case TipoRicovero.DayHospital: NodoTipologia.InnerText = "S"; break;
        case TipoRicovero.DayService: NodoTipologia.InnerText = "Y"; break;
        case TipoRicovero.FlussoUnico: NodoTipologia.InnerText = "U"; break;
      }
      NodeRichiestaRicovero.AppendChild(NodoTipologia);

      // motivo is left out entirely when the admission has no reason object.
      if (Ricovero.Motivo != null)
      {
        XmlElement MotivoRicovero = CreateNodeMotivo(Doc, Ricovero.Motivo);
        NodeRichiestaRicovero.AppendChild(MotivoRicovero);
      }

      return NodeRichiestaRicovero;
    }

    /// <summary>
    /// Adds each child only when its text is non-empty, so a reason whose three fields are all
    /// empty yields an empty motivo element.
    /// </summary>
    private static XmlElement CreateNodeMotivo(XmlDocument Doc, MotivoRicovero Motivo)
    {
      XmlElement NodeMotivo = Doc.CreateElement("motivo");

      if (!string.IsNullOrEmpty(Motivo.Ipotesi))
      {
        XmlElement NodeIpotesi = Doc.CreateElement("ipotesi");
        NodeIpotesi.InnerText = Motivo.Ipotesi;
        NodeMotivo.AppendChild(
          NodeIpotesi);
      }

      if (!string.IsNullOrEmpty(Motivo.CodiceICPC2))
      {
        XmlElement NodeCodiceIcpc2 = Doc.CreateElement("codiceIcpc2");
        NodeCodiceIcpc2.InnerText = Motivo.CodiceICPC2;
        NodeMotivo.AppendChild(NodeCodiceIcpc2);
      }

      if (!string.IsNullOrEmpty(Motivo.CodiceICD9))
      {
        XmlElement NodeCodiceIcd9 = Doc.CreateElement("codiceIcd9");
        NodeCodiceIcd9.InnerText = Motivo.CodiceICD9;
        NodeMotivo.AppendChild(NodeCodiceIcd9);
      }

      return NodeMotivo;
    }

    private XmlElement CreaNodeAssistito(XmlDocument Doc, Assistito59Bis Assistito)
    {
      XmlElement NodeAssistito = Doc.CreateElement("assistito");

      XmlElement NodoCodiceFiscale = Doc.CreateElement("codiceFiscale");
      NodoCodiceFiscale.InnerText = Assistito.CodiceFiscale;
      NodeAssistito.AppendChild(NodoCodiceFiscale);

      XmlElement NodoCognome = Doc.CreateElement("cognome");
      NodoCognome.InnerText = Assistito.Cognome;
      NodeAssistito.AppendChild(NodoCognome);

      XmlElement NodoNome = Doc.CreateElement("nome");
      // Each space in the first name becomes a hyphen, so a two-word name is sent as one token;
      // Nome must not be null here, because Replace is called on it.
      NodoNome.InnerText = Assistito.Nome.Replace(" ", "-");
      NodeAssistito.AppendChild(NodoNome);

      XmlElement NodoSesso = Doc.CreateElement("sesso");
      // Any other sex value leaves sesso empty but present.
      if (Assistito.Sesso == Sesso.Maschio)
        NodoSesso.InnerText = "M";
      if (Assistito.Sesso == Sesso.Femmina)
        NodoSesso.InnerText = "F";
      NodeAssistito.AppendChild(NodoSesso);

      XmlElement NodoDataNascita = Doc.CreateElement("dataNascita");
      // A missing birth date still emits an empty dataNascita.
      if (Assistito.DataNascita != null)
        NodoDataNascita.InnerText = Assistito.DataNascita.Value.ToString("yyyyMMdd");
      NodeAssistito.AppendChild(NodoDataNascita);

      XmlElement NodeComuneNascita = CreateNodeComuneNascita(Doc, Assistito);
      NodeAssistito.AppendChild(NodeComuneNascita);

      return NodeAssistito;
    }

    /// <summary>
    /// Always emits nome, codiceCatastale and codiceIstat under comuneNascita, leaving each empty
    /// when its source text is null or empty, so the element keeps the same shape.
    /// </summary>
    private XmlElement CreateNodeComuneNascita(XmlDocument Doc, Assistito59Bis Assistito)
    {
      XmlElement NodeComune = Doc.CreateElement("comuneNascita");

      XmlElement NodeNome = Doc.CreateElement("nome");
      if (!string.IsNullOrEmpty(Assistito.ComuneNascita))
      {
        NodeNome.InnerText = Assistito.ComuneNascita;
      }

      NodeComune.AppendChild(NodeNome);

      XmlElement NodeCodiceCatastale = Doc.CreateElement("codiceCatastale");
      if (!string.IsNullOrEmpty(Assistito.ComuneNascitaCodiceCatastale))
      {
        NodeCodiceCatastale.InnerText = Assistito.ComuneNascitaCodiceCatastale;
      }
      NodeComune.AppendChild(NodeCodiceCatastale);

      XmlElement NodeCodiceIstat = Doc.CreateElement("codiceIstat");
      if (!string.IsNullOrEmpty(Assistito.ComuneNascitaCodiceIstat))
      {
        NodeCodiceIstat.InnerText = Assistito.ComuneNascitaCodiceIstat;
      }
      NodeComune.AppendChild(NodeCodiceIstat);

      return NodeComune;
    }
    #endregion
  }
}
