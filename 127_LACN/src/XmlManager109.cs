/*
 * Builds this flow's XML report: a records root holding the production timestamp, the reporting
 * period and a medico node, with one assistito node per patient under medico. Patient details come
 * from the local helpers. Hospital requests and visits come from XmlManager106's shared builders.
 * PPIP entries come from CreaNodoPpip, whose type code is mapped by DecodeCodiceMwPpip, and
 * RequiredPpip passes that same decoder on. The document is only built and returned here, not
 * saved or sent.
 */
using Beans;
using Sesso = Eu.Teltaza.MilleCommons.Beans.Sesso;
using System.Xml;
using System;
using System.Collections.Generic;

namespace LACN
{
  public class XmlManager109 : IXmlManager
  {
    // The PPIP codes this flow decodes
    public List<string> RequiredPpip()
    {
        // Hands XmlManagerBase the same decoder used for tipologia, plus the fallback "Y99" that
        // the decoder returns for unmatched codes.
        return XmlManagerBase.CodiciPpip(DecodeCodiceMwPpip, "Y99");
    }

    public XmlDocument CreateXml(ACNUser User, DateTime DataDa, DateTime DataA, List<Assistito59Bis> Assistiti)
    {
      XmlDocument Doc = new XmlDocument();
      Doc.LoadXml("<records />");
      XmlElement DataOraProduzione = Doc.CreateElement("dataOraProduzione");
      // Production time is the local clock in 24-hour form, to the second. The period bounds use
      // the date only, so any time part of DataDa or DataA is dropped.
      DataOraProduzione.InnerText = DateTime.Now.ToString("yyyyMMddHHmmss");
      Doc.DocumentElement.AppendChild(DataOraProduzione);
      XmlElement Periodo = Doc.CreateElement("periodo");
      Doc.DocumentElement.AppendChild(Periodo);
      XmlElement DataInizio = Doc.CreateElement("dataInizio");
      DataInizio.InnerText = DataDa.ToString("yyyyMMdd");
      Periodo.AppendChild(DataInizio);
      XmlElement DataFine = Doc.CreateElement("dataFine");
      DataFine.InnerText = DataA.ToString("yyyyMMdd");
      Periodo.AppendChild(DataFine);
      XmlElement Medico = Doc.CreateElement("medico");
      Doc.DocumentElement.AppendChild(Medico);
      XmlElement CodiceRegionaleMedico = Doc.CreateElement("codiceRegionaleMedico");
      // Left-pads to six digits by prefixing zeros and keeping the last six characters: "123"
      // becomes "000000123", then "000123". A seven-digit "1234567" loses its first digit and
      // becomes "234567".
      string CodiceRegionale = "000000" + User.CodiceRegionale;
      string CodiceRegionalePadded = CodiceRegionale.Substring(CodiceRegionale.Length - 6);
      CodiceRegionaleMedico.InnerText = CodiceRegionalePadded;
      Medico.AppendChild(CodiceRegionaleMedico);
      XmlElement CodiceFiscaleMedico = Doc.CreateElement("codiceFiscaleMedico");
      CodiceFiscaleMedico.InnerText = User.CodiceFiscale;
      Medico.AppendChild(CodiceFiscaleMedico);
      // Within each assistito, children come in a fixed order: the patient details, then every
      // ricovero, every visit and every PPIP, with each group in list order.
      foreach (Assistito59Bis Assistito in Assistiti)
      {
        XmlElement AssistitoNode = this.CreaNodeAssistito(Doc, Assistito);
        Medico.AppendChild(AssistitoNode);
        foreach (Ricovero Ricovero in Assistito.Ricoveri)
        {
          XmlNode node = XmlManager106.CreaNodoRichiestaRicovero(Ricovero, Doc);
          AssistitoNode.AppendChild(node);
        }
        foreach (Visita Visita in Assistito.Visite)
        {
          XmlNode node = XmlManager106.CreaNodoVisita(Visita, Doc);
          AssistitoNode.AppendChild(node);
        }
        foreach (PPIP Ppip in Assistito.Ppips)
        {
          XmlNode node = this.CreaNodoPpip(Ppip, Doc);
          AssistitoNode.AppendChild(node);
        }
      }
      return Doc;
    }
    private XmlElement CreaNodoPpip(PPIP Ppip, XmlDocument Doc)
    {
      XmlElement PpipElem = Doc.CreateElement("ppip");
      XmlElement Data = Doc.CreateElement("data");
      // The date is read as DataEffettuazione through the Visita view of the PPIP and formatted as
      // yyyyMMdd.
      Data.InnerText = ((Visita) Ppip).DataEffettuazione.ToString("yyyyMMdd");
      PpipElem.AppendChild(Data);
      XmlElement Tipologia = Doc.CreateElement("tipologia");
      Tipologia.InnerText = this.DecodeCodiceMwPpip(Ppip.Codice);
      PpipElem.AppendChild(Tipologia);
      XmlElement Descrizione = Doc.CreateElement("descrizione");
      Descrizione.InnerText = Ppip.Descrizione;
      PpipElem.AppendChild(Descrizione);
      return PpipElem;
    }
    /// <summary>
    /// Maps a seven-digit PPIP code to a tipologia by exact string match. Several inputs share one
    /// result: 0000010 and 0000011 both give A10, and 0000018 to 0000020 all give B04. Anything
    /// unmatched, and also 0000014, yields Y99. A null code throws on the first Equals call.
    /// </summary>
    private string DecodeCodiceMwPpip(string Codice)
    {
      if (Codice.Equals("0000001"))
        return "A01";
      if (Codice.Equals("0000002"))
        return "A02";
      if (Codice.Equals("0000003"))
        return "A03";
      if (Codice.Equals("0000004"))
        return "A04";
      if (Codice.Equals("0000005"))
        return "A05";
      if (Codice.Equals("0000006"))
        return "A06";
      if (Codice.Equals("0000007"))
        return "A07";
      if (Codice.Equals("0000008"))
        return "A08";
      if (Codice.Equals("0000009"))
        return "A09";
      if (Codice.Equals("0000010"))
        return "A10";
      if (Codice.Equals("0000011"))
        return "A10";
      if (Codice.Equals("0000012"))
        return "A11";
      if (Codice.Equals("0000013"))
        return "A13";
      if (Codice.Equals("0000014"))
        return "Y99";
      if (Codice.Equals("0000015"))
        return "B01";
      if (Codice.Equals("0000016"))
        return "B01";
      if (Codice.Equals("0000017"))
        return "B02";
      if (Codice.Equals("0000018"))
        return "B04";
      if (Codice.Equals("0000019"))
        return "B04";
      if (Codice.Equals("0000020"))
        return "B04";
      else
        return "Y99";
    }
    private XmlElement CreaNodeAssistito(XmlDocument Doc, Assistito59Bis Assistito)
    {
      XmlElement AssistitoElem = Doc.CreateElement("assistito");
      XmlElement CodiceFiscale = Doc.CreateElement("codiceFiscale");
      CodiceFiscale.InnerText = ((Paziente) Assistito).CodiceFiscale;
      AssistitoElem.AppendChild(CodiceFiscale);
      XmlElement Cognome = Doc.CreateElement("cognome");
      Cognome.InnerText = ((Paziente) Assistito).Cognome;
      AssistitoElem.AppendChild(Cognome);
      XmlElement Nome = Doc.CreateElement("nome");
      Nome.InnerText = ((Paziente) Assistito).Nome;
      AssistitoElem.AppendChild(Nome);
      // A sex other than Maschio or Femmina leaves sesso empty, but the element is still written.
      // dataNascita likewise stays empty when the birth date is unknown.
      XmlElement SessoElem = Doc.CreateElement("sesso");
      if (((Paziente) Assistito).Sesso == Sesso.Maschio)
        SessoElem.InnerText = "M";
      if (((Paziente) Assistito).Sesso == Sesso.Femmina)
        SessoElem.InnerText = "F";
      AssistitoElem.AppendChild(SessoElem);
      XmlElement DataNascita = Doc.CreateElement("dataNascita");
      if (((Paziente) Assistito).DataNascita.HasValue)
      {
        DataNascita.InnerText = ((Paziente) Assistito).DataNascita.Value.ToString("yyyyMMdd");
      }
      AssistitoElem.AppendChild(DataNascita);
      XmlElement ComuneNascita = this.CreateNodeComuneNascita(Doc, Assistito);
      AssistitoElem.AppendChild(ComuneNascita);
      return AssistitoElem;
    }
    /// <summary>
    /// Always returns a comuneNascita element. Each child (nome, codiceCatastale, codiceIstat) is
    /// added only when its source string is non-empty, so the element may have no children.
    /// </summary>
    private XmlElement CreateNodeComuneNascita(XmlDocument Doc, Assistito59Bis Assistito)
    {
      XmlElement ComuneNascita = Doc.CreateElement("comuneNascita");
      if (!string.IsNullOrEmpty(((Paziente) Assistito).ComuneNascita))
      {
        XmlElement Nome = Doc.CreateElement("nome");
        Nome.InnerText = ((Paziente) Assistito).ComuneNascita;
        ComuneNascita.AppendChild(Nome);
      }
      if (!string.IsNullOrEmpty(Assistito.ComuneNascitaCodiceCatastale))
      {
        XmlElement CodiceCatastale = Doc.CreateElement("codiceCatastale");
        CodiceCatastale.InnerText = Assistito.ComuneNascitaCodiceCatastale;
        ComuneNascita.AppendChild(CodiceCatastale);
      }
      if (!string.IsNullOrEmpty(Assistito.ComuneNascitaCodiceIstat))
      {
        // The ISTAT code gets the same six-digit left-padding as the regional code, so "58091"
        // becomes "058091".
        string Istat = Assistito.ComuneNascitaCodiceIstat;
        string Padded = "000000" + Istat;
        string IstatPadded = Padded.Substring(Padded.Length - 6);
        XmlElement CodiceIstat = Doc.CreateElement("codiceIstat");
        CodiceIstat.InnerText = IstatPadded;
        ComuneNascita.AppendChild(CodiceIstat);
      }
      return ComuneNascita;
    }
  }
}
