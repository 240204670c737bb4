/*
 * Builds the XML document for the 106 flow: a records root holding the production timestamp, the
 * reporting period, and a medico element for the user containing one assistito element per
 * patient. Under each assistito, CreateXml appends that patient's admission requests, then PPIP
 * entries, then visits, each made by its own node builder that maps enum values to fixed codes.
 * The builders only create elements with the XmlDocument passed in and return them, leaving the
 * appending to the caller. The finished document is returned, not saved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Elvetia.Millewin.Contract;
using Elvetia.Queue.Consumer;
using Elvetia.Queue.Consumer.Dao;
using Beans;
using Sesso = Eu.Teltaza.MilleCommons.Beans.Sesso;

namespace LACN
{
    public class XmlManager106 : IXmlManager
    {
        // The PPIP codes this flow decodes
        public List<string> RequiredPpip()
        {
            // Hands XmlManager103.DecodeCodiceMwPpip and the extra code Y99 to
            // XmlManagerBase.CodiciPpip. The same decoder also fills tipologia in CreaNodoPpip.
            return XmlManagerBase.CodiciPpip(XmlManager103.DecodeCodiceMwPpip, "Y99");
        }

        /// <summary>
        /// Crea un documento xml conforme al formato della 106
        /// e restituisce il documento
        /// </summary>
        /// <param name="User"></param>
        /// <param name="DataDa"></param>
        /// <param name="DataA"></param>
        /// <param name="Assistiti"></param>
        /// <returns></returns>
        public XmlDocument CreateXml(ACNUser User, DateTime DataDa, DateTime DataA, List<Assistito59Bis> Assistiti)
        {
            // The document is returned unsaved, so serializing it is up to the caller.
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml("<records />");
            XmlElement xdataOraProduzione = xmldoc.CreateElement("dataOraProduzione");
            // Local time of generation as 14 digits, from year down to second. The period dates
            // below use 8 digits.
            xdataOraProduzione.InnerText = DateTime.Now.ToString("yyyyMMddHHmmss");
            xmldoc.DocumentElement.AppendChild(xdataOraProduzione);

            XmlElement xPeriodo = xmldoc.CreateElement("periodo");
            xmldoc.DocumentElement.AppendChild(xPeriodo);

            XmlElement xdataInizio = xmldoc.CreateElement("dataInizio");
            xdataInizio.InnerText = DataDa.ToString("yyyyMMdd");
            xPeriodo.AppendChild(xdataInizio);

            XmlElement xdataFine = xmldoc.CreateElement("dataFine");
            xdataFine.InnerText = DataA.ToString("yyyyMMdd");
            xPeriodo.AppendChild(xdataFine);



            XmlElement xMedico = xmldoc.CreateElement("medico");
            xmldoc.DocumentElement.AppendChild(xMedico);

            XmlElement xCodRegMed = xmldoc.CreateElement("codiceRegionaleMedico");
            // Left-pads the regional code to six characters by prefixing six zeros and keeping the
            // last six. For example, 1234 becomes 001234 and a null code becomes 000000. A code
            // longer than six keeps only its last six, so 12345678 becomes 345678.
            string codiceRegionale = "000000" + User.CodiceRegionale;
            codiceRegionale = codiceRegionale.Substring(codiceRegionale.Length - 6);
            xCodRegMed.InnerText = codiceRegionale;
            xMedico.AppendChild(xCodRegMed);

            XmlElement xCodFiscMed = xmldoc.CreateElement("codiceFiscaleMedico");
            xCodFiscMed.InnerText = User.CodiceFiscale;
            xMedico.AppendChild(xCodFiscMed);

            // Each patient becomes one assistito under medico. After the identifying fields, its
            // children follow in the order admissions, PPIP entries, visits, with no sorting by
            // date.
            foreach (Assistito59Bis assistito in Assistiti)
            {
                XmlElement xassistito = this.CreaNodeAssistito(xmldoc, assistito);
                xMedico.AppendChild(xassistito);

                foreach (Ricovero ricovero in assistito.Ricoveri)
                {
                    XmlNode xricoveri = CreaNodoRichiestaRicovero(ricovero, xmldoc);
                    xassistito.AppendChild(xricoveri);
                }
                foreach (PPIP ppip in assistito.Ppips)
                {
                    XmlNode xPpip = CreaNodoPpip(ppip, xmldoc);
                    xassistito.AppendChild(xPpip);
                }
                foreach (Visita visita in assistito.Visite)
                {
                    XmlNode xVisita = CreaNodoVisita(visita, xmldoc);
                    xassistito.AppendChild(xVisita);
                }
            }

            return xmldoc;
        }

        /// <summary>
        /// Crea il nodo dell'xml relativo ad una singola visita
        /// </summary>
        /// <param name="Visita"></param>
        /// <param name="Doc"></param>
        /// <returns></returns>
        public static XmlElement CreaNodoVisita(Visita Visita, XmlDocument Doc)
        {
            // Visits are written as accesso elements, with the date as yyyyMMdd and a two-digit
            // tipologia code. A Tipologia value not in the switch leaves tipologia empty.
            XmlElement tabrowVisita = Doc.CreateElement("accesso");

            XmlElement xdata = Doc.CreateElement("data");
            xdata.InnerText = Visita.DataEffettuazione.ToString("yyyyMMdd");
            tabrowVisita.AppendChild(xdata);

            XmlElement xtipologia = Doc.CreateElement("tipologia");
            switch (Visita.Tipologia)
            {
                case Tipologia.PrimoAccesso:
                    xtipologia.InnerText = "01";
                    break;

                case Tipologia.NuovoProgetto:
                    xtipologia.InnerText = "02";
                    break;

                case Tipologia.NuovoBilancio:
                    xtipologia.InnerText = "03";
                    break;

                case Tipologia.Ctd:
                    xtipologia.InnerText = "04";
                    break;

                case Tipologia.ConsulenzaNeurologica:
                    xtipologia.InnerText = "06";
                    break;

                case Tipologia.FollowUp:
                    xtipologia.InnerText = "05";
                    break;
            }
            tabrowVisita.AppendChild(xtipologia);
            return tabrowVisita;
        }

        /// <summary>
        /// Crea il nodo dell'xml relativo ad una singola ppip
        /// </summary>
        /// <param name="Ppip"></param>
        /// <param name="Doc"></param>
        /// <returns></returns>
        private XmlElement CreaNodoPpip(PPIP Ppip, XmlDocument Doc)
        {
            // An instance method, unlike the visit and admission builders. tipologia is the PPIP
            // code decoded by XmlManager103.DecodeCodiceMwPpip, and descrizione is copied as
            // given.
            XmlElement tabrowppip = Doc.CreateElement("ppip");

            XmlElement xdata = Doc.CreateElement("data");
            xdata.InnerText = Ppip.DataEffettuazione.ToString("yyyyMMdd");
            tabrowppip.AppendChild(xdata);

            XmlElement xtipologia = Doc.CreateElement("tipologia");
            xtipologia.InnerText = XmlManager103.DecodeCodiceMwPpip(Ppip.Codice);
            tabrowppip.AppendChild(xtipologia);

            XmlElement xdescrizione = Doc.CreateElement("descrizione");
            xdescrizione.InnerText = Ppip.Descrizione;
            tabrowppip.AppendChild(xdescrizione);

            return tabrowppip;
        }

        /// <summary>
        /// Crea il nodo dell'xml relativo ad una singola richiesta di ricovero
        /// </summary>
        /// <param name="Ricovero"></param>
        /// <param name="Doc"></param>
        /// <returns></returns>
        public static XmlElement CreaNodoRichiestaRicovero(Ricovero Ricovero, XmlDocument Doc)
        {
            // A TipoRicovero value not in the switch leaves tipologia empty. The motivo element is
            // appended only when Ricovero.Motivo is not null.
            XmlElement tabrowRicovero = Doc.CreateElement("richiestaRicovero");

            XmlElement xdata = Doc.CreateElement("data");
            xdata.InnerText = Ricovero.DataEffettuazione.ToString("yyyyMMdd");
            tabrowRicovero.AppendChild(xdata);

            XmlElement xtipologia = Doc.CreateElement("tipologia");
            switch (Ricovero.Tipo)
            {
                case TipoRicovero.Pronto:
                    xtipologia.InnerText = "P";
                    break;

                case TipoRicovero.Soluzione:
                    xtipologia.InnerText = "S";
                    break;

                case TipoRicovero.Umano:
                    xtipologia.InnerText = "Y";
                    break;

                case TipoRicovero.Vita:
                    xtipologia.InnerText = "U";
                    break;
            }
            tabrowRicovero.AppendChild(xtipologia);

            if (Ricovero.Motivo != null)
            {
                XmlElement xmotivo = CreateNodeMotivo(Doc, Ricovero.Motivo);
                tabrowRicovero.AppendChild(xmotivo);
            }
            return tabrowRicovero;
        }

        /// <summary>
        /// Crea il nodo dell'xml relativo alla motivazione
        /// </summary>
        /// <param name="Doc"></param>
        /// <param name="Motivo"></param>
        /// <returns></returns>
        private static XmlElement CreateNodeMotivo(XmlDocument Doc, MotivoRicovero Motivo)
        {
            // imposto l'elemento motivo
            XmlElement xmotivo = Doc.CreateElement("motivo");
            // Each child is added only when its value is non-empty, so a Motivo with all three
            // fields empty yields an empty motivo element.
            if (!string.IsNullOrEmpty(Motivo.Ipotesi))
            {
                XmlElement xipotesi = Doc.CreateElement("ipotesi");
                xipotesi.InnerText = Motivo.Ipotesi;
                xmotivo.AppendChild(xipotesi);
            }

            if (!string.IsNullOrEmpty(Motivo.CodiceICPC2))
            {
                XmlElement xicpc2 = Doc.CreateElement("codiceIcpc2");
                xicpc2.InnerText = Motivo.CodiceICPC2;
                xmotivo.AppendChild(xicpc2);
            }

            if (!string.IsNullOrEmpty(Motivo.CodiceICD9))
            {
                XmlElement xicd9 = Doc.CreateElement("codiceIcd9");
                xicd9.InnerText = Motivo.CodiceICD9;
                xmotivo.AppendChild(xicd9);
            }
            return xmotivo;
        }

        /// <summary>
        /// Crea il nodo dell'xml relativo ad un singolo assistito
        /// </summary>
        /// <param name="Doc"></param>
        /// <param name="Assistito"></param>
        /// <returns></returns>
        private XmlElement CreaNodeAssistito(XmlDocument Doc, Assistito59Bis Assistito)
        {
            // Unlike motivo, every child here is always appended, so missing data leaves an
            // element empty rather than absent. sesso gets text only for M or F, and dataNascita
            // only when a birth date exists.
            XmlElement xassistito = Doc.CreateElement("assistito");

            XmlElement xcf = Doc.CreateElement("codiceFiscale");
            xcf.InnerText = Assistito.CodiceFiscale;
            xassistito.AppendChild(xcf);

            XmlElement xcognome = Doc.CreateElement("cognome");
            xcognome.InnerText = Assistito.Cognome;
            xassistito.AppendChild(xcognome);

            XmlElement xnome = Doc.CreateElement("nome");
            xnome.InnerText = Assistito.Nome;
            xassistito.AppendChild(xnome);

            XmlElement xsesso = Doc.CreateElement("sesso");
            if (Assistito.Sesso == Sesso.M)
                xsesso.InnerText = "M";
            if (Assistito.Sesso == Sesso.F)
                xsesso.InnerText = "F";
            xassistito.AppendChild(xsesso);

            XmlElement xdatanascita = Doc.CreateElement("dataNascita");
            if (Assistito.DataNascita.HasValue)
                xdatanascita.InnerText = Assistito.DataNascita.Value.ToString("yyyyMMdd");
            xassistito.AppendChild(xdatanascita);

            // The birthplace is built as a nested element by CreateNodeComuneNascita.
            XmlElement comunenascita = CreateNodeComuneNascita(Doc, Assistito);
            xassistito.AppendChild(comunenascita);

            return xassistito;
        }

        /// <summary>
        /// Crea il nodo dell'xml relativo alla nascita di un assistito,
        /// preso l'assistito
        /// </summary>
        /// <param name="Doc"></param>
        /// <param name="Assistito"></param>
        /// <returns></returns>
        private XmlElement CreateNodeComuneNascita(XmlDocument Doc, Assistito59Bis Assistito)
        {
            // Always emits nome, codiceCatastale and codiceIstat, each left empty when the
            // matching Assistito value is null or empty.
            XmlElement xcomunnascita = Doc.CreateElement("comuneNascita");

            XmlElement xnome = Doc.CreateElement("nome");
            if (!string.IsNullOrEmpty(Assistito.ComuneNascita))
                xnome.InnerText = Assistito.ComuneNascita;
            xcomunnascita.AppendChild(xnome);

            XmlElement xcodicecatastale = Doc.CreateElement("codiceCatastale");
            if (!string.IsNullOrEmpty(Assistito.ComuneNascitaCodiceCatastale))
                xcodicecatastale.InnerText = Assistito.ComuneNascitaCodiceCatastale;
            xcomunnascita.AppendChild(xcodicecatastale);

            XmlElement xistat = Doc.CreateElement("codiceIstat");
            if (!string.IsNullOrEmpty(Assistito.ComuneNascitaCodiceIstat))
                xistat.InnerText = Assistito.ComuneNascitaCodiceIstat;
            xcomunnascita.AppendChild(xistat);

            return xcomunnascita;
        }

    }
}
