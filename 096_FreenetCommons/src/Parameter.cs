/*
 * Carries five optional lookup values, IdCartella, CodiceFiscale, Tessera, Cognome and Nome, as
 * plain strings read and written unchanged. None has a default or validation, so unset fields read
 * as null and any combination of set and unset fields can be stored.
 */
namespace Freenet.Commons
{
    using System;

    public class Parameter
    {
        /// <summary>
        /// All five fields start null, and an empty string is stored as is rather than being turned
        /// into null.
        /// </summary>
        private String idCartella;
        private String codiceFiscale;
        private String tessera;
        private String cognome;
        private String nome;

        public String IdCartella
        {
            get
            {
                return this.idCartella;
            }

            set
            {
                this.idCartella = value;
            }
        }

        public String CodiceFiscale
        {
            get
            {
                return this.codiceFiscale;
            }

            set
            {
                this.codiceFiscale = value;
            }
        }

        /// <summary>
        /// Tessera is kept as a string with no length or format check.
        /// </summary>
        public String Tessera
        {
            get
            {
                return this.tessera;
            }

            set
            {
                this.tessera = value;
            }
        }

        public String Cognome
        {
            get
            {
                return this.cognome;
            }

            set
            {
                this.cognome = value;
            }
        }

        public String Nome
        {
            get
            {
                return this.nome;
            }

            set
            {
                this.nome = value;
            }
        }
    }
}
