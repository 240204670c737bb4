/*
 * Two plain property bags with no logic: one holds a string and three integers, the other a string
 * and a count.
 */
namespace ControlManager
{
    public class Tempi
    {
        public string Informazione { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        /// <summary>
        /// Nothing here derives Media from Min and Max or checks their order.
        /// </summary>
        public int Media { get; set; }
    }

    public class Errori
    {
        public string Message { get; set; }
        public int Tot { get; set; }
    }

}
