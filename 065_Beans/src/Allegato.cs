/*
 * Carries one attachment record: title, annotation, file and directory names, a full path, free
 * text, dates, type, page, reference, and the patient and doctor ids. Every member is a plain
 * stored value. Only IdPaziente does any work, translating between a string id and the IdMwPatient
 * object held for the patient.
 */
using System;
using Beans.Interface;

namespace Beans
{
    public class Allegato
    {
        /// <summary>
        /// String fields start as "", so unset getters return an empty string. The ids, the
        /// nullable dates and the type start null, and the page starts at 0.
        /// </summary>
        private string _id = "";
        private string _titolo = "";
        private string _annotazione = "";
        private string _file_name = "";
        private string _dir_name = "";
        private string _testo = "";
        /// <summary>
        /// Backs both IdPazienteMw and the obsolete string IdPaziente, so writing either one
        /// changes what the other returns.
        /// </summary>
        IIdMw _idPazienteMw;
        private DateTime? _data;
        private DateTime? _data_inserimento;
        private string _idEsterno = "";
        private string _fullPathName = "";
        IIdMw _idMedico;
        private DateTime? _data_aggiornamento;
        private TipoAllegato? _tipo;
        private int _pagina;
        private string _riferimento = string.Empty;


        public Allegato()
        {
        }
        public string Annotazione
        {
            get
            {
                return _annotazione;
            }
            set
            {
                _annotazione = value;
            }
        }
        public DateTime? Data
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

        public DateTime? DataInserimento
        {
            get
            {
                return _data_inserimento;
            }
            set
            {
                _data_inserimento = value;
            }
        }

        public string Id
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
        /// <summary>
        /// Setting null or "" clears the patient reference, and any other text becomes a new
        /// IdMwPatient. Reading returns that object's IdStr, or "" when no patient is set, so an
        /// unset patient and a cleared one look the same.
        /// </summary>
        [Obsolete("Usare IdPazienteMw")]
        public string IdPaziente
        {
            get
            {
                return _idPazienteMw == null ? string.Empty : _idPazienteMw.IdStr;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    _idPazienteMw = null;
                else
                    _idPazienteMw = new IdMwPatient(value);
            }
        }

        public IIdMw IdPazienteMw
        {
            get
            {
                return _idPazienteMw;
            }
            set
            {
                _idPazienteMw = value;
            }
        }

        public string NomeFile
        {
            get
            {
                return _file_name;
            }
            set
            {
                _file_name = value;
            }
        }
        public string NomeDirectory
        {
            get
            {
                return _dir_name;
            }
            set
            {
                _dir_name = value;
            }
        }

        /// <summary>
        /// Stored on its own, not built from NomeDirectory and NomeFile. Changing those two leaves
        /// FullPathName as it was, so callers must keep all three in step.
        /// </summary>
        public string FullPathName
        {
            get
            {
                return _fullPathName;
            }
            set
            {
                _fullPathName = value;
            }
        }

        public string Titolo
        {
            get
            {
                return _titolo;
            }
            set
            {
                _titolo = value;
            }
        }
        public string IdEsterno
        {
            get
            {
                return _idEsterno;
            }
            set
            {
                _idEsterno = value;
            }
        }
        public IIdMw IdMedico
        {
            get
            {
                return _idMedico;
            }
            set
            {
                _idMedico = value;
            }
        }
        public DateTime? DataAggiornamento
        {
            get
            {
                return _data_aggiornamento;
            }
            set
            {
                _data_aggiornamento = value;
            }
        }
        /// <summary>
        /// Null means no type has been set; there is no fallback type.
        /// </summary>
        public TipoAllegato? Tipo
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
        /// <summary>
        /// Testo, like the other strings, starts as "" but accepts null through its setter.
        /// </summary>
        public string Testo
        {
            get
            {
                return _testo;
            }
            set { _testo = value; }
        }

        /// <summary>
        /// A plain int with no range check; a new attachment holds zero.
        /// </summary>
        public int Pagina
        {
            get
            {
                return _pagina;
            }
            set
            {
                _pagina = value;
            }
        }

        public string Riferimento
        {
            get
            {
                return _riferimento;
            }
            set
            {
                _riferimento = value;
            }
        }
    }
}
