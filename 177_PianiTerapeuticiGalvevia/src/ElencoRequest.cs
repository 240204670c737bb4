/*
 * Repeats the six BaseRequest fields as flat properties instead of nesting a BaseRequest, then
 * adds a period and listaPiani.
 */
namespace PianiTerapeutici_Galvevia
{
    public class ElencoRequest
    {
        public string argomento { get; set; }
        public string codAslAo { get; set; }
        public string codStruttura { get; set; }
        public string cfMedico { get; set; }
        public string codSpecializzazione { get; set; }
        public string cfAssistito { get; set; }
        /// <summary>
        /// The period bounds are plain strings, so this type checks neither their format nor that
        /// the start precedes the end.
        /// </summary>
        public string dataInizioPeriodo { get; set; }
        public string dataFinePeriodo { get; set; }
        public string listaPiani { get; set; }
    }
}
