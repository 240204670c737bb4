/*
 * Carries the database and client version strings together with a list of active project names,
 * and every constructor appends "RG" to that list before returning.
 */
using System;
using System.Collections.Generic;

namespace MilleFramework.RgBeans
{
    public class Contesto
    {
        string versioneDatabase;
        string versioneClient;
        List<string> listaProgettiAttivi; // lista dei progetti in gestione, in modo da poter recuperare per tutti le terapie(ad esempio)
        public string VersioneDatabase
        {
            get { return versioneDatabase; }
            set { versioneDatabase = value; }
        }
        public string VersioneClient
        {
            get { return versioneClient; }
            set { versioneClient = value; }
        }
        /// <summary>
        /// The setter replaces the list without adding "RG", so after assignment the list holds
        /// only what the caller supplied.
        /// </summary>
        public List<string> ListaProgettiAttivi
        {
            get { return listaProgettiAttivi; }
            set { listaProgettiAttivi = value; }
        }
        public Contesto()
        {
            versioneDatabase = String.Empty;
            versioneClient = String.Empty;
            listaProgettiAttivi = new List<string>();
            listaProgettiAttivi.Add("RG");

        }
        public Contesto(string versione_database, string versione_client)
        {
            versioneDatabase = String.Empty;
            versioneClient = String.Empty;
            listaProgettiAttivi = new List<string>();
            versioneClient = versione_client;
            versioneDatabase = versione_database;
            listaProgettiAttivi.Add("RG");
        }
        /// <summary>
        /// A non-null list is kept by reference and "RG" is appended to it, so the caller's own
        /// list changes too, and if it already holds "RG" the entry appears twice. A null list is
        /// replaced by a new one containing just "RG".
        /// </summary>
        public Contesto(string versione_database, string versione_client, List<string> lista_progetti_attivi)
        {
            versioneDatabase = String.Empty;
            versioneClient = String.Empty;
            if (lista_progetti_attivi == null)
                listaProgettiAttivi = new List<string>();
            else
                listaProgettiAttivi = lista_progetti_attivi;
            listaProgettiAttivi.Add("RG");
            versioneClient = versione_client;
            versioneDatabase = versione_database;
        }
    }
}
