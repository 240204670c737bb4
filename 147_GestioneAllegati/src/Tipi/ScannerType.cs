/*
 * Pairs a display name with an NTwain data source, so a list of scanners shows Name, which
 * ToString returns, while keeping the source object at hand. Both properties start null.
 */
using NTwain;
using System.Windows.Forms;

namespace GestioneAllegati.Tipi
{
    public class ScannerType
    {
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private NTwain.DataSource srcScanner;

        public NTwain.DataSource ScannerTwain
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
