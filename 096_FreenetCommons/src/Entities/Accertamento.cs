/*
 * Carries the data of one Accertamento record as mutable fields behind pass-through properties,
 * with no validation or conversion on any of them. The constructor only creates an empty
 * Esenzione, so that reference starts non-null while every string starts null. DataRichiesta is
 * nullable, but DataEsecuzionePresunta and DataEsecuzione are plain DateTime values, so callers
 * must treat those two differently when a date is missing.
 */
namespace Freenet.Commons.Entities
{
    using System;

    public class Accertamento
    {
        /// <summary>
        /// The string fields have no initializer, so each reads as null until a setter runs; an
        /// empty string is stored as given and is not treated as missing.
        /// </summary>
        private String codiceMw;
        private String codiceTipoPrescrizione;
        private String codiceFuoriNorma;
        private String codiceNomenclatoreTariffario;
        private String codiceCur;
        private String nomePrescrizione;
        /// <summary>
        /// Created in the constructor, but the setter accepts any value including null, so readers
        /// cannot assume it is non-null once outside code has assigned it.
        /// </summary>
        private Esenzione esenzione;
        /// <summary>
        /// Nullable, so an unknown request date reads as null rather than as a default value.
        /// </summary>
        private DateTime? dataRichiesta;
        /// <summary>
        /// Both this field and dataEsecuzione are non-nullable, so an unset value reads as
        /// DateTime.MinValue; code that formats or compares these dates must treat MinValue as
        /// absent.
        /// </summary>
        private DateTime dataEsecuzionePresunta;
        private DateTime dataEsecuzione;
        private String risultatoValoreBreve;
        private String risultatoReferto;
        private String uM;
        private String tipoFreenet;

        public String CodiceMw
        {
            get
            {
                return this.codiceMw;
            }

            set
            {
                this.codiceMw = value;
            }
        }

        public String CodiceTipoPrescrizione
        {
            get
            {
                return this.codiceTipoPrescrizione;
            }

            set
            {
                this.codiceTipoPrescrizione = value;
            }
        }

        public String CodiceFuoriNorma
        {
            get
            {
                return this.codiceFuoriNorma;
            }

            set
            {
                this.codiceFuoriNorma = value;
            }
        }

        public String CodiceNomenclatoreTariffario
        {
            get
            {
                return this.codiceNomenclatoreTariffario;
            }

            set
            {
                this.codiceNomenclatoreTariffario = value;
            }
        }

        public String CodiceCur
        {
            get
            {
                return this.codiceCur;
            }

            set
            {
                this.codiceCur = value;
            }
        }

        public String NomePrescrizione
        {
            get
            {
                return this.nomePrescrizione;
            }

            set
            {
                this.nomePrescrizione = value;
            }
        }

        /// <summary>
        /// Returns the stored reference itself, so changes made through it alter this record's
        /// Esenzione.
        /// </summary>
        public Esenzione Esenzione
        {
            get
            {
                return this.esenzione;
            }

            set
            {
                this.esenzione = value;
            }
        }

        public DateTime? DataRichiesta
        {
            get
            {
                return this.dataRichiesta;
            }

            set
            {
                this.dataRichiesta = value;
            }
        }

        public DateTime DataEsecuzionePresunta
        {
            get
            {
                return this.dataEsecuzionePresunta;
            }

            set
            {
                this.dataEsecuzionePresunta = value;
            }
        }

        public DateTime DataEsecuzione
        {
            get
            {
                return this.dataEsecuzione;
            }

            set
            {
                this.dataEsecuzione = value;
            }
        }

        public String RisultatoValoreBreve
        {
            get
            {
                return this.risultatoValoreBreve;
            }

            set
            {
                this.risultatoValoreBreve = value;
            }
        }

        public String RisultatoReferto
        {
            get
            {
                return this.risultatoReferto;
            }

            set
            {
                this.risultatoReferto = value;
            }
        }

        public String UM
        {
            get
            {
                return this.uM;
            }

            set
            {
                this.uM = value;
            }
        }

        public String TipoFreenet
        {
            get
            {
                return this.tipoFreenet;
            }

            set
            {
                this.tipoFreenet = value;
            }
        }

        /// <summary>
        /// Creating the Esenzione here lets callers set its members straight after construction
        /// without a null check first.
        /// </summary>
        public Accertamento()
        {
            this.esenzione = new Esenzione();
        }
    }
}
