/*
 * Maps patient rows of two database model types, pazienti and pazienti_nos02, into one iPatient
 * shape holding code, fiscal code, surname and name. The ToList overloads convert whole lists by
 * calling the matching Create for each item, keeping the input order.
 */
using System.Collections.Generic;
using MilleBridge.DBModel;

namespace SyncClient
{
    public class iPatient
    {
        public string Codice { get; set; }
        public string CodiceFiscale { get; set; }
        public string Cognome { get; set; }
        public string Nome { get; set; }

        /// <summary>
        /// An empty list gives an empty result; a null list or a null element throws.
        /// </summary>
        public static List<iPatient> ToList(List<pazienti> lp)
        {
            List<iPatient> ret = new List<iPatient>();

            foreach (pazienti p in lp)
            {
                ret.Add(Create(p));
            }

            return ret;
        }

        public static List<iPatient> ToList(List<pazienti_nos02> lp)
        {
            List<iPatient> ret = new List<iPatient>();

            foreach (pazienti_nos02 p in lp)
            {
                ret.Add(Create(p));
            }

            return ret;
        }

        /// <summary>
        /// The four string values are copied unchanged, so null fields stay null.
        /// </summary>
        public static iPatient Create(pazienti p)
        {
            iPatient ret = new iPatient();
            ret.Codice = p.codice;
            ret.CodiceFiscale = p.codice_fiscale;
            ret.Cognome = p.cognome;
            ret.Nome = p.nome;
            return ret;
        }

        public static iPatient Create(pazienti_nos02 p)
        {
            iPatient ret = new iPatient();
            ret.Codice = p.codice;
            ret.CodiceFiscale = p.codice_fiscale;
            ret.Cognome = p.cognome;
            ret.Nome = p.nome;
            return ret;
        }
    }
}
