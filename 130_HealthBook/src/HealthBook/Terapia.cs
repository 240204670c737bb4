/*
 * Holds one therapy as strings and builds it from a Beans.Terapia in CloneFromMw. The drug's name,
 * MINSAN and ATC codes are read through its Beans.FarmacoBase view, and the dosage and quantity
 * come from the Terapia itself.
 */
using System;

namespace HealthBook
{
    public class Terapia
    {
        private String _id;
        private String _minsan;
        private String _farmaco;
        private String _atc;
        private String _posologia;
        private String _qta;


        #region Properties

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

        public string MINSAN
        {
            get
            {
                return _minsan;
            }

            set
            {
                _minsan = value;
            }
        }

        public string farmaco
        {
            get
            {
                return _farmaco;
            }

            set
            {
                _farmaco = value;
            }
        }

        public string ATC
        {
            get
            {
                return _atc;
            }

            set
            {
                _atc = value;
            }
        }

        public string posologia
        {
            get
            {
                return _posologia;
            }

            set
            {
                _posologia = value;
            }
        }


        public string qta
        {
            get
            {
                return _qta;
            }

            set
            {
                _qta = value;
            }
        }

        #endregion

        #region Metodiche

        /// <summary>
        /// Returns a new Terapia. A null bean throws at the first member read, and id is the bean's
        /// Id passed through clsRC4.StrToHexStr.
        /// </summary>
        public static Terapia CloneFromMw(Beans.Terapia terapiaMw)
        {
            Terapia terapiaMh = new Terapia();


            terapiaMh.id = Utility.clsRC4.StrToHexStr(terapiaMw.Id);

            // ATC is read only when the bean's ATC object exists. Otherwise the field stays null
            // instead of throwing on CodiceAtc.
            if (((Beans.FarmacoBase) terapiaMw).ATC != null)
            {
                terapiaMh.ATC = ((Beans.FarmacoBase) terapiaMw).ATC.CodiceAtc;
            }
           

            // farmaco and MINSAN are copied as they are from Nome and CodiceMinsan.
            terapiaMh.farmaco = ((Beans.FarmacoBase) terapiaMw).Nome;
            terapiaMh.MINSAN = ((Beans.FarmacoBase) terapiaMw).CodiceMinsan;

            terapiaMh.posologia = terapiaMw.Posologia;
            // qta is Quantita's ToString() text, neither parsed nor validated here.
            terapiaMh.qta = terapiaMw.Quantita.ToString();

            return terapiaMh;
        }




        #endregion

    }
}
