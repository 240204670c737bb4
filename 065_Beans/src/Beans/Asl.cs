/*
 * Implements IAsl as a plain record of four strings: Codice, CodiceRegione, Provincia and
 * Distretto. Each property reads or writes its own backing field without checks, so all four stay
 * null until assigned.
 */
using Beans.Interface;

namespace Beans.Beans
{
    public class Asl : IAsl
    {
        private string codice;
        private string codiceRegione;
        private string provincia;
        private string distretto;

        public string Codice
        {
            get { return codice; }
            set { codice = value; }
        }

        public string CodiceRegione
        {
            get { return codiceRegione; }
            set { codiceRegione = value; }
        }

        public string Provincia
        {
            get { return provincia; }
            set { provincia = value; }
        }

        public string Distretto
        {
            get { return distretto; }
            set { distretto = value; }
        }
        
    }
}
