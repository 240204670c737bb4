/*
 * Defines two independent data holders made only of string properties, with pass-through getters
 * and setters and no validation or formatting. DomicilioType carries five strings.
 * NazioneCittadinanza carries four strings and can be built either empty or from all four values
 * at once. The two classes share no state and do not reference each other.
 */
namespace Inail.Resources
{
    public class DomicilioType
    {
        private string indirizzo;

        private string cap;

        private string codiceIstat;

        private string civico;

        private string asl;

        public string Indirizzo
        {
            get
            {
                return indirizzo;
            }
            set
            {
                indirizzo = value;
            }
        }

        /// <summary>
        /// Kept as a string, so any text, including leading zeros or an empty value, is stored
        /// exactly as given.
        /// </summary>
        public string Cap
        {
            get
            {
                return cap;
            }
            set
            {
                cap = value;
            }
        }

        public string CodiceISTAT
        {
            get
            {
                return codiceIstat;
            }
            set
            {
                codiceIstat = value;
            }
        }

        public string Civico
        {
            get
            {
                return civico;
            }
            set
            {
                civico = value;
            }
        }

        public string ASL
        {
            get
            {
                return asl;
            }
            set
            {
                asl = value;
            }
        }

        /// <summary>
        /// Starts every field as an empty string, so code reading a new instance, such as one
        /// created by DatoreLavoroType's constructor, sees "" rather than null.
        /// </summary>
        public DomicilioType()
        {
            indirizzo = string.Empty;
            cap = string.Empty;
            codiceIstat = string.Empty;
            civico = string.Empty;
            asl = string.Empty;
        }
    }

    public class NazioneCittadinanza
    {
        private string sigla;

        private string codiceBelfiore;

        private string denominazione;

        private string cittadinanza;

        public string Sigla
        {
            get
            {
                return sigla;
            }
            set
            {
                sigla = value;
            }
        }

        public string CodiceBelfiore
        {
            get
            {
                return codiceBelfiore;
            }
            set
            {
                codiceBelfiore = value;
            }
        }

        public string Denominazione
        {
            get
            {
                return denominazione;
            }
            set
            {
                denominazione = value;
            }
        }

        public string Cittadinanza
        {
            get
            {
                return cittadinanza;
            }
            set
            {
                cittadinanza = value;
            }
        }

        /// <summary>
        /// Like DomicilioType, the parameterless form starts all four strings empty.
        /// </summary>
        public NazioneCittadinanza()
        {
            sigla = string.Empty;
            codiceBelfiore = string.Empty;
            denominazione = string.Empty;
            cittadinanza = string.Empty;
        }

        /// <summary>
        /// Copies the four arguments as given, so null arguments stay null, unlike with the
        /// parameterless constructor. All four parameters are strings, so the compiler cannot catch
        /// arguments passed in the wrong order.
        /// </summary>
        public NazioneCittadinanza(string sigla, string codiceBelfiore, string denominazione, string cittadinanza)
        {
            this.sigla = sigla;
            this.codiceBelfiore = codiceBelfiore;
            this.denominazione = denominazione;
            this.cittadinanza = cittadinanza;
        }
    }
}
