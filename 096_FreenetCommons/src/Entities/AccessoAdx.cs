/*
 * Carries one AccessoAdx record as five mutable fields behind pass-through properties, with no
 * validation or conversion on any of them.
 */
namespace Freenet.Commons.Entities
{
    using System;

    public class AccessoAdx
    {
        /// <summary>
        /// Holds whatever TipoAccesso value was assigned; the class itself adds no default beyond
        /// the language's default for that type.
        /// </summary>
        private TipoAccesso tipo;
        /// <summary>
        /// A non-nullable DateTime, so an access whose date was never set reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime data;
        private String codiceicd9;
        private String diagnosi;
        private String note;

        public TipoAccesso Tipo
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

        public DateTime Data
        {
            get
            {
                return this.data;
            }

            set
            {
                this.data = value;
            }
        }

        public String Codiceicd9
        {
            get
            {
                return this.codiceicd9;
            }

            set
            {
                this.codiceicd9 = value;
            }
        }

        public String Diagnosi
        {
            get
            {
                return this.diagnosi;
            }

            set
            {
                this.diagnosi = value;
            }
        }

        public String Note
        {
            get
            {
                return this.note;
            }

            set
            {
                this.note = value;
            }
        }
    }
}
