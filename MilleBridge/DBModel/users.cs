using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table users; property names are its column names.</summary>
    public partial class users
    {
        public string userid { get; set; }
        public string nomeuser { get; set; }
        public string cognomeuser { get; set; }
        public string nomepass { get; set; }
        public string ut_cf { get; set; }
        public string email { get; set; }
        public string codice_regionale { get; set; }
        public string ut_usl { get; set; }
        public string tipo_utente { get; set; }
        public string sono_ospite { get; set; }
        public string mw_attivazione { get; set; }
        public DateTime? time_sincro { get; set; }
        public DateTime? datalog { get; set; }
        public DateTime? datapass { get; set; }
        public DateTime? time_accesso { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
