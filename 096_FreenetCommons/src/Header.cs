/*
 * Carries a requester code, a recipient code, a method name and a Parameter object as mutable
 * fields with pass-through properties and no validation.
 */
namespace Freenet.Commons
{
    using System;

    public class Header
    {
        private String codiceFiscaleRichiedente;
        private String codiceFiscaleDestinatario;
        /// <summary>
        /// Metodo is free text; nothing in this class limits it to known names.
        /// </summary>
        private String metodo;
        /// <summary>
        /// Not created by the class, so Parametri is null until assigned; read its members only
        /// after checking or setting it.
        /// </summary>
        private Parameter parametri;

        public String CodiceFiscaleRichiedente
        {
            get
            {
                return this.codiceFiscaleRichiedente;
            }

            set
            {
                this.codiceFiscaleRichiedente = value;
            }
        }

        public String CodiceFiscaleDestinatario
        {
            get
            {
                return this.codiceFiscaleDestinatario;
            }

            set
            {
                this.codiceFiscaleDestinatario = value;
            }
        }

        public String Metodo
        {
            get
            {
                return this.metodo;
            }

            set
            {
                this.metodo = value;
            }
        }

        public Parameter Parametri
        {
            get
            {
                return this.parametri;
            }

            set
            {
                this.parametri = value;
            }
        }
    }
}
