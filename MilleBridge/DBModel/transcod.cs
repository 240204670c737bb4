using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table transcod; property names are its column names.</summary>
    public class transcod
    {
        public string tipo_cod { get; set; }
        public string codice_mw { get; set; }
        public string codice_es { get; set; }
        public string branca_mw { get; set; }
        public string branca_es { get; set; }
        public string gestione { get; set; }
    }
}
