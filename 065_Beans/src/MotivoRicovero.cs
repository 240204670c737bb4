/*
 * Holds three free-text strings describing the reason for a hospital admission: an ICD-9 code, an
 * ICPC-2 code and a hypothesis. Ricovero exposes one instance through its Motivo property.
 */
namespace Beans
{
    /// <summary>
    /// Motivo Ricovero - Non utilizzato
    /// </summary>
    public class MotivoRicovero
    {
        #region Constructors
        public MotivoRicovero()
        {
        }
        #endregion

        #region Properties

        private string codiceicd9;
        /// <summary>
        /// None of the three backing fields has an initializer, so each property returns null, not
        /// an empty string, until it is set.
        /// </summary>
        public string CodiceICD9
        {
            set
            {
                codiceicd9 = value;
            }
            get
            {
                return codiceicd9;
            }
        }

        //Motivo richiesta
        private string codiceicpc2;
        public string CodiceICPC2
        {
            set
            {
                codiceicpc2 = value;
            }
            get
            {
                return codiceicpc2;
            }
        }
        #endregion

        //Motivo richiesta
        private string ipotesi;
        public string Ipotesi
        {
            set
            {
                ipotesi = value;
            }
            get
            {
                return ipotesi;
            }
        }
    }
}
