/*
 * Holds one allergy as plain strings and fills it from a Beans.Allergia in CloneFromMw.
 * CloneFromMw copies the text fields, formats the nullable date and maps the allergy kind to a
 * code, so callers get text values only.
 */
using System;

namespace HealthBook
{
    public class Allergia
    {
        private String _id;
        private String _insorgenza;
        private String _tipo;
        private String _descrizione;
        private String _note;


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

        public string insorgenza
        {
            get
            {
                return _insorgenza;
            }

            set
            {
                _insorgenza = value;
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

        #endregion

        #region Metodiche

        /// <summary>
        /// Builds a new Allergia from the bean. A null bean throws on the first member access, and
        /// id is the bean's Id passed through clsRC4.StrToHexStr.
        /// </summary>
        public static Allergia CloneFromMw(Beans.Allergia allergiaMw)
        {
            Allergia allergiaMh = new Allergia();

            allergiaMh.id = Utility.clsRC4.StrToHexStr((allergiaMw).Id);

            allergiaMh.descrizione = ((Beans.Allergia) allergiaMw).Nome;

            // insorgenza stays null when DataRilievo has no value. The "/" in the pattern is
            // replaced by the current culture's date separator.
            if (allergiaMw.DataRilievo != null)
            {
                allergiaMh.insorgenza = allergiaMw.DataRilievo.Value.ToString("dd/MM/yyyy");
            }            
            
            allergiaMh.note = allergiaMw.Reazione;

            // Only TipoAllergia.DaFarmaco gives "0"; every other Tipo value gives "1".
            allergiaMh.tipo = (allergiaMw.Tipo == Beans.TipoAllergia.DaFarmaco) ? "0" : "1";

            return allergiaMh;
        }
        #endregion

    }
}
