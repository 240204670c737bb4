using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_certif; property names are its column names.</summary>
    public class cart_certif
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string pb_code { get; set; }
        public string ce_code { get; set; }
        public string ce_des { get; set; }
        public string ce_memo { get; set; }
        public string ce_progn { get; set; }
        public string code_testo { get; set; }
        public DateTime? ce_inimal { get; set; }
        public DateTime? data_open { get; set; }
    }
}
