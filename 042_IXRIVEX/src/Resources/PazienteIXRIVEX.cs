#pragma warning disable CS1591, CS1573, CS0168, CS0219
namespace IXRIVEX.Resources
{
    /// <summary>
    /// Patient record extended with one flag per counter in IXRIVEXStats, marking which groups and
    /// registrations apply to this patient. Each flag defaults to false.
    /// </summary>
    public class PazienteIXRIVEX : Beans.Paziente
    {
        /// <summary>
        /// There is no flag matching Paz14.
        /// </summary>
        public bool isPaz18;
        public bool isPaz40;
        public bool isPazRcv;
        public bool isPeTot;
        public bool isFuTot;
        public bool isHTot;
        public bool isPressTot;
        public bool isAlTot;
        public bool isRcvTot;
        public bool isTerapTot;
        public bool isTerapProb;
        public bool isAccTot;
        public bool isAccProb;
        public bool isProbTot;
        public bool isEsenzTot;
        public bool isPazD;
        public bool isPazB18;
        public bool isPazB;
        public bool isPazI;
        public bool isPazS;
        public bool isPazS40;
        public bool isPazO;
        public bool isRegGli;
        public bool isRegMicroalb;
        public bool isRegSpiro;
        public bool isRegPress;
        public bool isRegPesoS;
        public bool isRegFumoB;
        public bool isRegEcg;

        /// <summary>
        /// Sets no flags, so a new patient counts toward no group until the flags are set.
        /// </summary>
        public PazienteIXRIVEX()
        {
        }
    }
}
#pragma warning restore CS1591, CS1573, CS0168, CS0219
