/*
 * Holds one blood-pressure reading as strings and builds it from a MisurePressione bean. It copies
 * the maximum and minimum values, the note and the execution time, with no conversion of the
 * readings themselves.
 */
using Beans;
using HealthBook.Utility;


namespace HealthBook
{
    public class MisuraPA
    {
        private string _id;
        private string _dataora;
        private string _inseritoIl;
        private string _minima;
        private string _massima;
        private string _note;

        public string id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }
        public string dataora
        {
            get
            {
                return _dataora;
            }

            set
            {
                _dataora = value;
            }
        }


        public string inseritoIl
        {
            get
            {
                return _inseritoIl;
            }

            set
            {
                _inseritoIl = value;
            }
        }

        public string minima
        {
            get
            {
                return _minima;
            }

            set
            {
                _minima = value;
            }
        }

        public string massima
        {
            get
            {
                return _massima;
            }

            set
            {
                _massima = value;
            }
        }

        public string note
        {
            get
            {
                return _note;
            }
            set
            {
                _note = value;
            }

        }

        /// <summary>
        /// Returns a new MisuraPA. A null bean throws at the first member read, and id is the
        /// bean's Id passed through clsRC4.StrToHexStr.
        /// </summary>
        public static MisuraPA CloneFromMw(MisurePressione misurepMw)
        {
            MisuraPA misuraPa = new MisuraPA();
            misuraPa.id = clsRC4.StrToHexStr(misurepMw.Id);
            // massima and minima are copied from Massima and Minima without parsing or range
            // checks.
            misuraPa.massima = misurepMw.Massima;
            misuraPa.minima = misurepMw.Minima;

            // inseritoIl and dataora are both set from DataEsecuzione, so the two always match.
            misuraPa.inseritoIl = DateFunctions.FormattaDataOra(misurepMw.DataEsecuzione);
            misuraPa.dataora = DateFunctions.FormattaDataOra(misurepMw.DataEsecuzione);

            // note takes Nota as it is.
            misuraPa.note = misurepMw.Nota;

            return misuraPa;
        }
    }
}
