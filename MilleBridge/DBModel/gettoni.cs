using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table gettoni (sync tokens of a patient or user); property names are its column names.</summary>
    public class gettoni
    {
        public string gettone_id { get; set; }
        public string origine { get; set; }
        public string tipo { get; set; }
        public DateTime time_rilascio { get; set; }

        public gettoni DeepClone()
        {
            return (gettoni)MemberwiseClone();
        }
    }
}
