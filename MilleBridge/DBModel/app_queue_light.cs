namespace MilleBridge.DBModel
{
    /// <summary>A prescription queue row without its print buffer and internal data (162's prescription lists).</summary>
    public class app_queue_light
    {
        public string id { get; set; }
        public string patient_id { get; set; }
        public string prescription_id { get; set; }
        public string dataset_version { get; set; }
        public int status { get; set; }
        public string info { get; set; }
        public string data_ext { get; set; }
    }
}
