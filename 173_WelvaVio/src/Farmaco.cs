/*
 * Carries one record of four values, an integer id, a description, a code and an integer count,
 * through public properties that read and write private fields directly, with no checks.
 */
using Elvetia.NORVATEC.Contract;
using System.Windows.Forms;

namespace WelvaVio
{
    public class Farmaco
    {
        private int _idFarmaco;
        private string _desFarmaco;
        private string _codMinsan;
        /// <summary>
        /// Until a setter runs, the two ints read as zero and the strings as null; setters accept
        /// any value, including negatives and null.
        /// </summary>
        private int _numDosi;


        public int idFarmaco
        {
            get { return _idFarmaco; }
            set { _idFarmaco = value; }
        }
        public string desFarmaco
        {
            get { return _desFarmaco; }
            set { _desFarmaco = value; }
        }
        public string codMinsan
        {
            get { return _codMinsan; }
            set { _codMinsan = value; }
        }
        public int numDosi
        {
            get { return _numDosi; }
            set { _numDosi = value; }
        }
    }
}
