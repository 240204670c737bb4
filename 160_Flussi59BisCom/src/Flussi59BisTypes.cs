using LACN;

namespace Flussi59BisCom
{
    /// <summary>
    /// Added: the pre-merger Veneto ASL codes ManagerPdta15 names its files and zips by (the
    /// 59-bis manager's constants).
    /// </summary>
    public static class CodiceAziendaSanitaria
    {
        public const string AziendaULSS15 = Estrazione59BisManager.ASL_ALTAPADOVANA;
        public const string AziendaULSS16 = Estrazione59BisManager.ASL_PADOVA;
    }
}
