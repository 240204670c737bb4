using System;

namespace MilleBridge.DBModel
{
    // Columns of the host tables read by the adapters DAO (078) calls.

    public partial class users
    {
        public string parola { get; set; }
    }

    public partial class cart_accert
    {
        /// <summary>rowid of the parent examination (profile) this one belongs to, if any.</summary>
        public string id_padre { get; set; }
        public string origine_spesa { get; set; }
    }

    public partial class cart_pazpbl
    {
        public string evidenza { get; set; }
    }

    public partial class cart_impegnative
    {
        public string tipo_demat { get; set; }
        public string nre { get; set; }
        public string nrbe { get; set; }
        public string pinnrbe { get; set; }
        public string xdimp { get; set; }
        public string protocollo { get; set; }
        public string progetto { get; set; }
        public string bar1bar2 { get; set; }
        public string otto_per_regione { get; set; }
        public DateTime? data_upd { get; set; }
    }

    public partial class cart_incent
    {
        public string stato { get; set; }
        public string esecutore { get; set; }
        public string prezzo { get; set; }
        public string id_concessione { get; set; }
    }

    /// <summary>Row of the host table elenco_tabelle (installation settings by name).</summary>
    public class elenco_tabelle
    {
        public string tabella { get; set; }
        public string chiave1 { get; set; }
    }

    /// <summary>Row of the host table tabella_generica (coded dictionaries by type, e.g. DPC lists).</summary>
    public class tabella_generica
    {
        public string tipo { get; set; }
        public string codice { get; set; }
        public string descrizione { get; set; }
        public string estesa { get; set; }
        public string record_attivo { get; set; }
    }
}
