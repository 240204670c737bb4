/*
 * Holds one exemption as strings and fills it from a Beans.Esenzione in CloneFromMw, copying the
 * code and name and formatting the optional expiry date.
 */
using System;

namespace HealthBook
{
    public class Esenzione
    {
        private String _id;
        private String _esenzione;
        private String _descrizione;
        private String _scadenza;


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

        public string esenzione
        {
            get
            {
                return _esenzione;
            }

            set
            {
                _esenzione = value;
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

        public string scadenza
        {
            get
            {
                return _scadenza;
            }

            set
            {
                _scadenza = value;
            }
        }
        #endregion

        #region Metodiche

        /// <summary>
        /// Returns a new Esenzione; a null bean throws at the first member read.
        /// </summary>
        public static Esenzione CloneFromMw(Beans.Esenzione esenzioneMw)
        {
            Esenzione esenzioneMh = new Esenzione();

            // id is the bean's Id passed through clsRC4.StrToHexStr, the same step every
            // CloneFromMw in this namespace uses.
            esenzioneMh.id = Utility.clsRC4.StrToHexStr(esenzioneMw.Id);

            esenzioneMh.descrizione = esenzioneMw.Nome;

            esenzioneMh.esenzione = esenzioneMw.Codice;

            // scadenza stays null when DataScadenza is empty. Otherwise it is day, month and
            // four-digit year, with "/" replaced by the current culture's date separator.
            if (esenzioneMw.DataScadenza != null)
            {
                esenzioneMh.scadenza = esenzioneMw.DataScadenza.Value.ToString("dd/MM/yyyy");
            }

            return esenzioneMh;
        }

        #endregion

    }
}
