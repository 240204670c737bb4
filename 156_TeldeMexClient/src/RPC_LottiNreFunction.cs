/*
 * Names the lot operations as int codes numbered implicitly from zero in declaration order.
 */
namespace TeldeMex.Client
{

    public enum RPC_LottiNreFunction: int
    {
        AggiungiLotto,
        AggiungiLottoTrust,
        DammiNRE,
        DammiLastError,
        InfoErrore,
        InfoLotto,
        PrendiLottoSAC,
        AggiungiNreToCache,

        /// <summary>
        /// Numbering continues from AggiungiLottoC = 8 to AggiungiNrcToCache = 13, and inserting a
        /// member shifts every later code.
        /// </summary>
        AggiungiLottoC,
        AggiungiLottoTrustC,
        DammiNRC,
        InfoLottoC,
        PrendiLottoC,
        AggiungiNrcToCache
    }


}
