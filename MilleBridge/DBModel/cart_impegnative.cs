using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table cart_impegnative; property names are its column names.</summary>
    public partial class cart_impegnative
    {
        public string rowid { get; set; }
        public string codice { get; set; }
        public string cod_ese { get; set; }
        public string tipo_operaz { get; set; }
        public string totale_conf { get; set; }
        public DateTime? data_open { get; set; }
    }
}
