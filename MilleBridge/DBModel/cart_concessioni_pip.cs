using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_concessioni_pip; property names are its column names.</summary>
    public class cart_concessioni_pip
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string incent_code { get; set; }
        public string note { get; set; }
        public string numero_massimo { get; set; }
        public DateTime? data_autorizzazione { get; set; }
        public DateTime? data_fine_autorizz { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
