/*
 * Has the same shape as ScannerType, but its ScannerTwain property holds a WIA DeviceInfo.
 * ToString returns Name, which starts null.
 */
using WIA;


namespace GestioneAllegati.Tipi
{
    public class WIAScannerType
    {
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private WIA.DeviceInfo srcScanner;

        public WIA.DeviceInfo ScannerTwain
        {
            get { return srcScanner; }
            set { srcScanner = value; }
        }

        public override string ToString()
        {
            return name;
        }
    }
}
