using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table paz_opzioni (options of a patient, MilleDbStorage.POPT_*); property names are its column names.</summary>
    public class paz_opzioni
    {
        public string codice { get; set; }
        public string opzione { get; set; }
        public string valore { get; set; }
        public string userid { get; set; }
        public DateTime? data_upd { get; set; }
    }
}
