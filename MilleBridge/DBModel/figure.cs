using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table figure; property names are its column names.</summary>
    public class figure
    {
        public string ut_code { get; set; }
        public string fi_medi { get; set; }
        public string fi_funz { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
