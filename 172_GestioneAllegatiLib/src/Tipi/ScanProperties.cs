/*
 * Mutable holder of scan settings, with user id, resolution, colour, dimension and size kept as
 * plain strings plus a paper source. The empty constructor leaves every string null and Retro at
 * flatbed, the enum's zero value, so callers must set each field they need.
 */
namespace GestioneAllegatiLib.Tipi
{
    public class ScanProperties
    {
        private string userid;
        private string dpi;
        private string color;
        private string dim;
        private scan_source_paper retro;
        private string size;

        public string Userid
        {
            get { return userid; }
            set { userid = value; }
        }

        public string Dpi
        {
            get { return dpi; }
            set { dpi = value; }
        }

        public string Color
        {
            get { return color; }
            set { color = value; }
        }
        public string Dim
        {
            get { return dim; }
            set { dim = value; }
        }
        public scan_source_paper Retro
        {
            get { return retro; }
            set { retro = value; }
        }
        public string Size
        {
            get { return size; }
            set { size = value; }
        }

        public ScanProperties()
        {


        }

    }
}
