/*
 * Holds one heart-rate reading as strings and builds it from a MisurePressione bean. MisuraPA
 * reads the same bean type, so one pressure record can yield both a heart-rate entry and a
 * blood-pressure entry derived from the same bean Id.
 */
using Beans;
using HealthBook.Utility;

namespace HealthBook
{
    public class MisuraFC
    {
        private string _id;
        private string _dataora;
        private string _inseritoIl;
        private string _aritmico;
        private string _frequenza;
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

        public string aritmico
        {
            get
            {
                return _aritmico;
            }

            set
            {
                _aritmico = value;
            }
        }

        public string frequenza
        {
            get
            {
                return _frequenza;
            }

            set
            {
                _frequenza = value;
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
    /// Returns a new MisuraFC; a null bean throws at the first member read.
    /// </summary>
    public static MisuraFC CloneFromMw(MisurePressione misurepMw)
        {
            MisuraFC misuraFc = new MisuraFC();
            misuraFc.id = clsRC4.StrToHexStr(misurepMw.Id);
            // aritmico is always the text "false"; nothing in the bean is consulted for it.
            misuraFc.aritmico = "false";
            misuraFc.dataora = DateFunctions.FormattaDataOra(misurepMw.DataEsecuzione);
            // inseritoIl repeats dataora, both formatted from DataEsecuzione by
            // DateFunctions.FormattaDataOra.
            misuraFc.inseritoIl = DateFunctions.FormattaDataOra(misurepMw.DataEsecuzione);
            // frequenza and note copy the bean's FrequenzaCardiaca and Nota as they are.
            misuraFc.frequenza = misurepMw.FrequenzaCardiaca;
            misuraFc.note = misurepMw.Nota;

            return misuraFc;
        }
    }
}
