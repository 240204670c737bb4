using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table famiglie; property names are its column names.</summary>
    public class famiglie
    {
        public string cod_fam { get; set; }
        public DateTime? data_upd { get; set; }
        public DateTime? time_last { get; set; }
    }
}
