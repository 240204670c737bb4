/*
 * Holds one clinical problem as strings and builds it from a Beans.Problema in CloneFromMw. It
 * turns the bean's letter codes for state, mode, evidence and certainty into the numeric string
 * codes listed in the comments, and formats the start date.
 */
using System;

using HealthBook.Utility;

namespace HealthBook
{
    public class Problema
    {


        private String _id;
        private String _icd9;
        private String _descrizione;
        private String _stato;
        private String _tipo;
        private String _apertIl;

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


        public string ICD9
        {
            get
            {
                return _icd9;
            }

            set
            {
                _icd9 = value;
            }
        }


        public string descrizione
        {
            get
            {
                return _descrizione;
            }

            set
            {
                _descrizione = value;
            }
        }


        public string stato
        {
            get
            {
                return _stato;
            }

            set
            {
                _stato = value;
            }
        }

        public string tipo
        {
            get
            {
                return _tipo;
            }

            set
            {
                _tipo = value;
            }
        }

        public string apertIl
        {
            get
            {
                return _apertIl;
            }

            set
            {
                _apertIl = value;
            }
        }

        #endregion

        #region Metodiche

        /// <summary>
        /// Returns a new Problema. tipo is "1" only when Certezza is exactly "S"; every other
        /// value, null included, gives "2", so the "0" code is never produced.
        /// </summary>
        public static Problema CloneFromMw(Beans.Problema problemaMw)
        {
            Problema problemaMh = new Problema();

            problemaMh.id = Utility.clsRC4.StrToHexStr((problemaMw).Id);
            problemaMh.ICD9 = problemaMw.Icd9;
            problemaMh.descrizione = problemaMw.Descrizione;
            
            //stato: (0=non attivo, 1=attivo, 2= in evidenza, 3=archiviato, 4=inattivo)
            //mw Fp: NuovoFoglioProblemi [A=Attiva, D=Definitiva, I=Inattiva]
            problemaMh.stato = "0";
            // Comparisons are exact and case-sensitive. "a" or "D" leaves stato at "0", the same
            // as a null Stato.
            if (problemaMw.Stato == "A")
            {
                problemaMh.stato = "1";
                // Modalita "C" is checked before Evidenza. An active, highlighted problem with
                // Modalita "C" gets "3", not "2"; an active one with Evidenza true and any other
                // Modalita gets "2".
                if (problemaMw.Modalita == "C")
                {
                    problemaMh.stato = "3";
                }
                else if (problemaMw.Evidenza)
                {
                    problemaMh.stato = "2";
                }
            }
            else if (problemaMw.Stato == "I")
            {
                // Inactive maps to "4", leaving "0" for every other state letter.
                problemaMh.stato = "4";
            }

            //tipo: (0= non definito, 1=definito/accertato, 2= in valutazione/sospetto)
            problemaMh.tipo = (problemaMw.Certezza == "S") ? "1" : "2";

            // apertIl stays null without DataInizio; "/" in the pattern becomes the current
            // culture's date separator.
            if (problemaMw.DataInizio != null)
            {
                problemaMh.apertIl = problemaMw.DataInizio.Value.ToString("dd/MM/yyyy");
            }


            return problemaMh;
        }


        #endregion

    }
}
