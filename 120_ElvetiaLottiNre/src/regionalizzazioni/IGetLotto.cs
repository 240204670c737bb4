using System;

namespace Elvetia.LottiNre.regionalizzazioni
{
    /// <summary>
    /// A region's lot client, as GetLottoFactory hands it out and LottiNreManager calls it.
    /// </summary>
    public interface IGetLotto
    {
        LottoRicevutaNRE PrendiLotto(String cfMedico, String codRegione, String identificativoLotto, String user, String pwd, string ProxyServer = "", string ProxyUsername = "", string ProxyPassword = "");
    }
}
