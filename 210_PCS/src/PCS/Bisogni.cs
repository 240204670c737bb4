/*
 * Supplies a fixed catalogue of eighteen needs, each linking a two-digit CodiceMillewin to a
 * CodicePcs, an Italian description and one of three categories. GetBisogni builds a new list on
 * every call, so no state is shared between callers and each caller can change its own copy
 * freely.
 */
using System.Collections.Generic;

namespace PCS
{
    /// <summary>
    /// Plain record of public fields with no validation, filled here through object initialisers.
    /// </summary>
    class Bisogni
    {
        /// <summary>
        /// Two-digit, zero-padded string from "01" to "18", unique across the list; it is kept as
        /// text so the leading zero survives.
        /// </summary>
        public string CodiceMillewin;
        /// <summary>
        /// Upper-case code, also unique in the list; a scale level is carried as a suffix, e.g.
        /// "SCOMP_NYHA3" for class 3.
        /// </summary>
        public string CodicePcs;
        public string Descrizione;
        public string Categoria;

        /// <summary>
        /// Entries are added in CodiceMillewin order, so index i holds code i+1 written with two
        /// digits; for instance items[14] has code "15".
        /// </summary>
        public static List<Bisogni> GetBisogni()
        {
            List<Bisogni> items = new List<Bisogni>();

            // Entries 01 to 11 share the category "Cronicita'", and the trailing apostrophe is
            // part of the string, so any comparison must include it.
            items.Add(new Bisogni() { CodiceMillewin = "01", CodicePcs = "DIAB_BI", Descrizione = "Diabete bassa intensità", Categoria = "Cronicita'" });
            items.Add(new Bisogni() { CodiceMillewin = "02", CodicePcs = "DIAB_MI", Descrizione = "Diabete media intensità", Categoria = "Cronicita'" });
            items.Add(new Bisogni() { CodiceMillewin = "03", CodicePcs = "DIAB_AI", Descrizione = "Diabete alta intensità", Categoria = "Cronicita'" });
            items.Add(new Bisogni() { CodiceMillewin = "04", CodicePcs = "SCOMP_NYHA1", Descrizione = "Scompenso NYHA 1", Categoria = "Cronicita'" });
            items.Add(new Bisogni() { CodiceMillewin = "05", CodicePcs = "SCOMP_NYHA2", Descrizione = "Scompenso NYHA 2", Categoria = "Cronicita'" });
            items.Add(new Bisogni() { CodiceMillewin = "06", CodicePcs = "SCOMP_NYHA3", Descrizione = "Scompenso NYHA 3", Categoria = "Cronicita'" });
            items.Add(new Bisogni() { CodiceMillewin = "07", CodicePcs = "SCOMP_NYHA4", Descrizione = "Scompenso NYHA 4", Categoria = "Cronicita'" });
            items.Add(new Bisogni() { CodiceMillewin = "08", CodicePcs = "BPCO1", Descrizione = "BPCO Classe GOLD 1", Categoria = "Cronicita'" });
            items.Add(new Bisogni() { CodiceMillewin = "09", CodicePcs = "BPCO2", Descrizione = "BPCO Classe GOLD 2", Categoria = "Cronicita'" });
            items.Add(new Bisogni() { CodiceMillewin = "10", CodicePcs = "BPCO3", Descrizione = "BPCO Classe GOLD 3", Categoria = "Cronicita'" });
            items.Add(new Bisogni() { CodiceMillewin = "11", CodicePcs = "BPCO4", Descrizione = "BPCO Classe GOLD 4", Categoria = "Cronicita'" });
            // Entries 12 to 14 fall under "Non autosufficienza".
            items.Add(new Bisogni() { CodiceMillewin = "12", CodicePcs = "VMD_DOM", Descrizione = "Richiesta VMD per Domiciliarità", Categoria = "Non autosufficienza" });
            items.Add(new Bisogni() { CodiceMillewin = "13", CodicePcs = "VMD_RES", Descrizione = "Richiesta VMD per Residenzialità", Categoria = "Non autosufficienza" });
            items.Add(new Bisogni() { CodiceMillewin = "14", CodicePcs = "VAL_PAL", Descrizione = "Richiesta per valutazione palliativistica", Categoria = "Non autosufficienza" });
            // Entries 15 to 18 make up the "Telemonitoraggio" category and close the list.
            items.Add(new Bisogni() { CodiceMillewin = "15", CodicePcs = "MON_SCOM", Descrizione = "Percorso telemonitoraggio Scompenso", Categoria = "Telemonitoraggio" });
            items.Add(new Bisogni() { CodiceMillewin = "16", CodicePcs = "MON_DIAB", Descrizione = "Percorso telemonitoraggio Diabete", Categoria = "Telemonitoraggio" });
            items.Add(new Bisogni() { CodiceMillewin = "17", CodicePcs = "MON_BPCO", Descrizione = "Percorso telemonitoraggio BPCO", Categoria = "Telemonitoraggio" });
            items.Add(new Bisogni() { CodiceMillewin = "18", CodicePcs = "MON_GEN", Descrizione = "Percorso telemonitoraggio Generico", Categoria = "Telemonitoraggio" });

            return items;
        }
    }
}
