/*
 * Carries the fields of one CertificatoMalattia as mutable values behind pass-through properties.
 * The three dates are nullable, while every other field, including Visita, GiornataLavorata,
 * Trauma and Agevolazioni, is kept as a raw string with no parsing. No rule links the fields, so
 * any mix of set and unset values can be stored.
 */
namespace Freenet.Commons.Entities
{
    using System;

    public class CertificatoMalattia
    {
        /// <summary>
        /// Stored as free text; the class defines no set of allowed values for it.
        /// </summary>
        private String ruoloMedico;
        /// <summary>
        /// All three dates are nullable, so a missing date reads as null; the class does not check
        /// that DataInizio comes before DataFine or that DataRilascio falls in any range.
        /// </summary>
        private DateTime? dataRilascio;
        private DateTime? dataInizio;
        private DateTime? dataFine;
        /// <summary>
        /// A string field, not the Visita type that BundlePaziente lists, so no visit record is
        /// linked from here.
        /// </summary>
        private String visita;
        private String tipoCertificato;
        private String codiceDiagnosi;
        private String noteDiagnosi;
        /// <summary>
        /// These three fields are strings rather than booleans or numbers, so callers decide how to
        /// read their contents; no conversion happens here.
        /// </summary>
        private String giornataLavorata;
        private String trauma;
        private String agevolazioni;

        public String RuoloMedico
        {
            get
            {
                return this.ruoloMedico;
            }

            set
            {
                this.ruoloMedico = value;
            }
        }

        public DateTime? DataRilascio
        {
            get
            {
                return this.dataRilascio;
            }

            set
            {
                this.dataRilascio = value;
            }
        }

        public DateTime? DataInizio
        {
            get
            {
                return this.dataInizio;
            }

            set
            {
                this.dataInizio = value;
            }
        }

        public DateTime? DataFine
        {
            get
            {
                return this.dataFine;
            }

            set
            {
                this.dataFine = value;
            }
        }

        public String Visita
        {
            get
            {
                return this.visita;
            }

            set
            {
                this.visita = value;
            }
        }

        public String TipoCertificato
        {
            get
            {
                return this.tipoCertificato;
            }

            set
            {
                this.tipoCertificato = value;
            }
        }

        public String CodiceDiagnosi
        {
            get
            {
                return this.codiceDiagnosi;
            }

            set
            {
                this.codiceDiagnosi = value;
            }
        }

        public String NoteDiagnosi
        {
            get
            {
                return this.noteDiagnosi;
            }

            set
            {
                this.noteDiagnosi = value;
            }
        }

        public String GiornataLavorata
        {
            get
            {
                return this.giornataLavorata;
            }

            set
            {
                this.giornataLavorata = value;
            }
        }

        public String Trauma
        {
            get
            {
                return this.trauma;
            }

            set
            {
                this.trauma = value;
            }
        }

        public String Agevolazioni
        {
            get
            {
                return this.agevolazioni;
            }

            set
            {
                this.agevolazioni = value;
            }
        }
    }
}
