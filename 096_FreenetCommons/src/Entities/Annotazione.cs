/*
 * Carries one Annotazione record as a type string, a registration date and a text, all read and
 * written unchanged.
 */
namespace Freenet.Commons.Entities
{
    using System;

    public class Annotazione
    {
        private String tipo;
        /// <summary>
        /// A non-nullable DateTime, so an unset registration date reads as DateTime.MinValue.
        /// </summary>
        private DateTime dataRegistrazione;
        private String testo;

        public String Tipo
        {
            get
            {
                return this.tipo;
            }

            set
            {
                this.tipo = value;
            }
        }

        public DateTime DataRegistrazione
        {
            get
            {
                return this.dataRegistrazione;
            }

            set
            {
                this.dataRegistrazione = value;
            }
        }

        public String Testo
        {
            get
            {
                return this.testo;
            }

            set
            {
                this.testo = value;
            }
        }
    }
}
