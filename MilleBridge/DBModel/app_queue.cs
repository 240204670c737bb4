using System;

namespace MilleBridge.DBModel
{
    /// <summary>Row of the host database table app_queue; property names are its column names.</summary>
    public class app_queue
    {
        public string id { get; set; }
        public string patient_id { get; set; }
        public string prescription_id { get; set; }
        public string dataset_version { get; set; }
        public int status { get; set; }
        public bool printed { get; set; }
        public DateTime? time_last { get; set; }
    }
}
