/*
 * Carries a certificate's protocol strings and two optional dates as mutable fields behind
 * pass-through properties, with no checks linking the fields to each other.
 */
namespace Freenet.Commons.Entities
{
    using System;

    public class CertificatoDati
    {
        /// <summary>
        /// Both protocol strings start null and are stored exactly as given; nothing here checks
        /// their format.
        /// </summary>
        private String protocollo;
        private String protocolloprecedente;
        /// <summary>
        /// Both dates are nullable, so an absent reception or cancellation date reads as null
        /// rather than DateTime.MinValue.
        /// </summary>
        private DateTime? dataricezione;
        private DateTime? dataannullamento;

        public String Protocollo
        {
            get
            {
                return this.protocollo;
            }

            set
            {
                this.protocollo = value;
            }
        }

        public String Protocolloprecedente
        {
            get
            {
                return this.protocolloprecedente;
            }

            set
            {
                this.protocolloprecedente = value;
            }
        }

        public DateTime? Dataricezione
        {
            get
            {
                return this.dataricezione;
            }

            set
            {
                this.dataricezione = value;
            }
        }

        public DateTime? Dataannullamento
        {
            get
            {
                return this.dataannullamento;
            }

            set
            {
                this.dataannullamento = value;
            }
        }
    }
}
