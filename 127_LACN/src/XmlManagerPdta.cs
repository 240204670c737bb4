using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;
using Beans;
using Beans.Interface;
using Sesso = Eu.Teltaza.MilleCommons.Beans.Sesso;

namespace LACN
{
    /// <summary>
    /// The PDTA (care pathway) flows the 59-bis screens save as a zip: ASL 103 with the PDTA3 data,
    /// ASL 115 (Alta Padovana) with the PDTA15 data. The header is the one of the 59-bis flow
    /// (XmlManagerBase); each patient then carries every value of its pathway record, one element
    /// per value named after it, one child element per item of its lists (diabetes, BPCO, ...).
    /// </summary>
    public abstract class XmlManagerPdta
    {
        protected XmlDocument CreaXmlPdta<T>(IUser User, DateTime DataA, Dictionary<Assistito59Bis, T> Assistiti) where T : PDTABase
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml("<records />");
            xmlDoc.DocumentElement.AppendChild(xmlDoc.CreateElement("MSH"));
            Aggiungi(xmlDoc.DocumentElement, "dataoraproduzione", DateTime.Now.ToString("yyyyMMddHHmmss"));
            // The screens give only the end of the period
            Aggiungi(Aggiungi(xmlDoc.DocumentElement, "periodo", null), "datafine", DataA.ToString("yyyyMMdd"));
            Aggiungi(xmlDoc.DocumentElement, "codiceasl", User.CodiceRegione + User.CodiceAsl);

            XmlElement medico = Aggiungi(xmlDoc.DocumentElement, "medico", null);
            string codregione = "000000" + User.CodiceRegionale;
            Aggiungi(medico, "codiceregionalemedico", codregione.Substring(codregione.Length - 6));
            Aggiungi(medico, "codicefiscalemedico", User.CodiceFiscale);
            Aggiungi(medico, "cognomemedico", User.Cognome);
            Aggiungi(medico, "nomemedico", User.Nome);

            foreach (KeyValuePair<Assistito59Bis, T> kvp in Assistiti)
            {
                XmlElement assistito = Aggiungi(medico, "assistito", null);
                Aggiungi(assistito, "codicefiscale", kvp.Key.CodiceFiscale);
                Aggiungi(assistito, "cognome", kvp.Key.Cognome);
                Aggiungi(assistito, "nome", kvp.Key.Nome);
                Aggiungi(assistito, "sesso", kvp.Key.Sesso == Sesso.Maschio ? "M" : kvp.Key.Sesso == Sesso.Femmina ? "F" : string.Empty);
                Aggiungi(assistito, "datanascita", kvp.Key.DataNascita.HasValue ? kvp.Key.DataNascita.Value.ToString("yyyyMMdd") : string.Empty);
                if (kvp.Value != null)
                {
                    CreaNodoValori(Aggiungi(assistito, "pdta", null), kvp.Value);
                }
            }
            return xmlDoc;
        }

        /// <summary>
        /// One element per public value of the record (dates as yyyyMMdd, flags as S/N, empty when
        /// not set), one child per list item; the patient id is not written (the patient is above).
        /// </summary>
        private void CreaNodoValori(XmlElement nodo, object record)
        {
            foreach (PropertyInfo p in record.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length > 0 || typeof(IIdMw).IsAssignableFrom(p.PropertyType))
                {
                    continue;
                }
                object valore = p.GetValue(record, null);
                if (valore is IList)
                {
                    foreach (object item in (IList)valore)
                    {
                        CreaNodoValori(Aggiungi(nodo, item.GetType().Name.ToLowerInvariant(), null), item);
                    }
                }
                else if (valore is DateTime)
                {
                    Aggiungi(nodo, p.Name, ((DateTime)valore).ToString("yyyyMMdd"));
                }
                else if (valore is bool)
                {
                    Aggiungi(nodo, p.Name, (bool)valore ? "S" : "N");
                }
                else
                {
                    Aggiungi(nodo, p.Name, Convert.ToString(valore, CultureInfo.InvariantCulture));
                }
            }
        }

        private static XmlElement Aggiungi(XmlElement padre, string nome, string testo)
        {
            XmlElement e = padre.OwnerDocument.CreateElement(nome);
            if (testo != null)
            {
                e.InnerText = testo;
            }
            padre.AppendChild(e);
            return e;
        }
    }

    /// <summary>PDTA flow of ASL 103 (PDTA3 data)</summary>
    public class XmlManager103_pdta : XmlManagerPdta
    {
        public XmlDocument CreateXml(IUser User, DateTime DataA, Dictionary<Assistito59Bis, PDTA3> Assistiti)
        {
            return CreaXmlPdta(User, DataA, Assistiti);
        }
    }

    /// <summary>PDTA flow of ASL 115, Alta Padovana (PDTA15 data)</summary>
    public class XmlManager115_pdta : XmlManagerPdta
    {
        public XmlDocument CreateXml(IUser User, DateTime DataA, Dictionary<Assistito59Bis, PDTA15> Assistiti)
        {
            return CreaXmlPdta(User, DataA, Assistiti);
        }
    }
}
