using System;

namespace MilleBridge.DBModel
{
    // Register columns of cart_registri that RegistriAdapter (165, 221, 210, 039) reads and writes.
    public partial class cart_registri
    {
        public string numero_registro { get; set; }
        public DateTime? data_inizio { get; set; }
        public DateTime? data_fine { get; set; }
        public string note { get; set; }
    }
}
