/*
 * Holds one vaccination as strings and builds it from a Beans.Vaccino in CloneFromMw. It copies
 * the name, risk category and notes, and formats the execution and expiry dates, storing the
 * expiry date as the recall date.
 */
using System;

namespace HealthBook
{
    public class Vaccinazione
    {
        private String _id;
        private String _data;
        private String _vaccino;
        private String _categoriaRischio;
        private String _note;
        private String _richiamo;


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

        public string data
        {
            get
            {
                return _data;
            }

            set
            {
                _data = value;
            }
        }

        public string vaccino
        {
            get
            {
                return _vaccino;
            }

            set
            {
                _vaccino = value;
            }
        }

        public string categoriaRischio
        {
            get
            {
                return _categoriaRischio;
            }

            set
            {
                _categoriaRischio = value;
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

        public string richiamo
        {
            get
            {
                return _richiamo;
            }

            set
            {
                _richiamo = value;
            }
        }
        #endregion

        #region Metodiche

        /// <summary>
        /// Returns a new Vaccinazione; a null bean throws at the first member read.
        /// </summary>
        public static Vaccinazione CloneFromMw(Beans.Vaccino vaccinazioneMw)
        {
            Vaccinazione vaccinazioneMh = new Vaccinazione();

            // id is the bean's Id passed through clsRC4.StrToHexStr, as in the other CloneFromMw
            // methods.
            vaccinazioneMh.id = Utility.clsRC4.StrToHexStr(vaccinazioneMw.Id);

            // categoriaRischio copies CodiceCatRischio as it is.
            vaccinazioneMh.categoriaRischio = vaccinazioneMw.CodiceCatRischio;


            // data stays null when DataEsecuzione has no value; "/" in the pattern is the current
            // culture's date separator.
            if(vaccinazioneMw.DataEsecuzione != null)
            {
                vaccinazioneMh.data = vaccinazioneMw.DataEsecuzione.Value.ToString("dd/MM/yyyy");
            }
           
            vaccinazioneMh.note = vaccinazioneMw.Note;

            // richiamo is filled from DataScadenza, not from a separate recall field, and stays
            // null when no expiry is set.
            if (vaccinazioneMw.DataScadenza != null)
            {
                vaccinazioneMh.richiamo = vaccinazioneMw.DataScadenza.Value.ToString("dd/MM/yyyy");
            }


            // vaccino copies Nome unchanged.
            vaccinazioneMh.vaccino = vaccinazioneMw.Nome;

            return vaccinazioneMh;
        }


        #endregion
    }
}
