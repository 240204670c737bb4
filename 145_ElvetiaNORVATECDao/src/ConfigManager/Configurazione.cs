/*
 * Turns a configuration XML string into a Configurazione holding the header date, users, figures
 * and printer section. Deserialize loads the whole document and finds each section by an absolute
 * XPath. It hands each matching node to a static Decode helper, which builds one object from that
 * node's child elements. A missing date, user list or figure list leaves the default value or an
 * empty list. The Elenco_stampanti element must be present, because DecodeStampanti iterates the
 * node it receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Globalization;
using Elvetia.NORVATEC.Dao;

namespace Elvetia.NORVATEC.Dao.ConfigManager
{
    public class Configurazione
    {
        /// <summary>
        /// The lists start empty so that Deserialize can append to them straight away; a caller
        /// that replaces a list through the setter also replaces what later Adds go to.
        /// </summary>
        private List<Utente> _utenti = new List<Utente>();
        private List<Figura> _figure = new List<Figura>();

        public DateTime Data { get; set; }
        public List<Utente> Utenti
        {
            get { return _utenti; }
            set { _utenti = value; }
        }
        public List<Figura> Figure
        {
            get { return _figure; }
            set { _figure = value; }
        }

        public ConfigStampanti Stampanti { get; set; }

        public static Configurazione Deserialize(string Xml)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(Xml);

            Configurazione configurazione = new Configurazione();

            // If there is no data element, Data keeps default(DateTime); if there is one, its text
            // must match the pattern exactly or ParseExact throws FormatException.
            XmlNode dataNode = xmlDocument.SelectSingleNode("//Configurazione/Intestazione/data");
            if (dataNode != null)
            {
                // never parsed with DateTime.Parse, since its format would depend on the current culture settings
                DateTime data = DateTime.ParseExact(dataNode.InnerText, "dd/MM/yyyy HH:mm:ss",
                    System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                configurazione.Data = data;
            }

            // SelectNodes yields an empty list when there are no UTENTE elements, so zero users is
            // a valid outcome.
            XmlNodeList utenteNodes = xmlDocument.SelectNodes("//Configurazione/Elenco_utenti/UTENTE");
            foreach (XmlNode utenteNode in utenteNodes)
            {
                Utente utente = DecodeUtente(utenteNode);
                configurazione.Utenti.Add(utente);
            }

            XmlNodeList figuraNodes = xmlDocument.SelectNodes("//Configurazione/Elenco_figure/FIGURE");
            foreach (XmlNode figuraNode in figuraNodes)
            {
                Figura figura = DecodeFigura(figuraNode);
                configurazione.Figure.Add(figura);
            }

            XmlNode nodoStampanti = xmlDocument.SelectSingleNode("//Configurazione/Elenco_stampanti");
            configurazione.Stampanti = DecodeStampanti(nodoStampanti);




            return configurazione;
        }

        private static ConfigStampanti DecodeStampanti(XmlNode nodo)
        {
            ConfigStampanti configStampanti = new ConfigStampanti();

            // Children are visited in document order. STAMPANTE elements become printers, and
            // every other child is stored by name with its text.
            foreach (XmlNode subNodo in nodo)
            {
                if (subNodo.Name == "STAMPANTE")
                {
                    Stampante stmp = DecodeStampante(subNodo);
                    configStampanti.Stampanti.Add(stmp);
                }
                else
                {
                    // Dictionary.Add throws ArgumentException if two non-STAMPANTE children share
                    // the same element name.
                    configStampanti.Properties.Add(subNodo.Name, subNodo.InnerText);
                }
            }

            return configStampanti;
        }

        private static Stampante DecodeStampante(XmlNode subNodo)
        {
            Stampante stmp = new Stampante();
            // Every listed child element is required: if one is missing, SelectSingleNode returns
            // null and reading InnerText throws.
            stmp.Nome = subNodo.SelectSingleNode("nome").InnerText;
            stmp.FormatoInternoML = subNodo.SelectSingleNode("formato_interno_ML").InnerText;
            stmp.FormatoInternoMT = subNodo.SelectSingleNode("formato_interno_MT").InnerText;
            string modCont = subNodo.SelectSingleNode("modulo_continuo").InnerText;
            // This is a substring test on the literal, so "1", "+", "s" or "t" give true and "0"
            // or "n" give false; it is case-sensitive, so "S" gives false.
            stmp.ModuloContinuo = "1|+|s|t".Contains(modCont) ? true : false;
            string modCorto = subNodo.SelectSingleNode("modulo_corto").InnerText;
            stmp.ModuloCorto = "1|+|s|t".Contains(modCorto) ? true : false;
            string modSize = subNodo.SelectSingleNode("modulo_nopapersize").InnerText;
            stmp.ModuloNopapersize = "1|+|s|t".Contains(modSize) ? true : false;
            string noClip = subNodo.SelectSingleNode("stampa_noclip").InnerText;
            stmp.StampaNoclip = "1|+|s|t".Contains(noClip) ? true : false;
            string sbasso = subNodo.SelectSingleNode("stampa_nome_basso").InnerText;
            stmp.StampaNomeBasso = "1|+|s|t".Contains(sbasso) ? true : false;
            return stmp;
        }

        private static Figura DecodeFigura(XmlNode nodo)
        {
            Figura figura = new Figura();
            // Both codes are converted with IdMwUser.GetIdMw, while fi_funz is kept as raw text
            // and not mapped to any enum here.
            figura.UtCode = Beans.IdMwUser.GetIdMw(nodo.SelectSingleNode("ut_code").InnerText);
            figura.FiMedi = Beans.IdMwUser.GetIdMw(nodo.SelectSingleNode("fi_medi").InnerText);
            figura.FiFunz = nodo.SelectSingleNode("fi_funz").InnerText;
            return figura;
        }

        private static Utente DecodeUtente(XmlNode nodo)
        {
            Utente utente = new Utente();
            // Only the user id is converted; the remaining fields are copied as raw text, and each
            // element is required in the same way as in DecodeStampante.
            utente.UserIdMw = Beans.IdMwUser.GetIdMw(nodo.SelectSingleNode("userid").InnerText);
            utente.Nomepass = nodo.SelectSingleNode("nomepass").InnerText;
            utente.Nome = nodo.SelectSingleNode("nome").InnerText;
            utente.Cognome = nodo.SelectSingleNode("cognome").InnerText;
            utente.TipoUtente = nodo.SelectSingleNode("tipo_utente").InnerText;
            utente.CodiceFiscale = nodo.SelectSingleNode("codice_fiscale").InnerText;
            return utente;
        }

    }
}
