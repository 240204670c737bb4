using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_incent; property names are its column names.</summary>
    public partial class cart_incent
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string userid { get; set; }
        public string incent_code { get; set; }
        public string tipo { get; set; }
        public string descriz { get; set; }
        public string diagnosi { get; set; }
        public string ora { get; set; }
        public DateTime? data_open { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
