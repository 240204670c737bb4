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

    public partial class FormEstr59Bis
    {
        /// <summary>
        /// Added: the extraction worker's arguments under the names the PopulateAndRefresh piece gives them (user,
        /// identification, elaboration, in EstrazioneArgs' order), so Bw_DoWork reads them as usual.
        /// </summary>
        private class Qj6vNDpkYZ4mmkFqj1Z : EstrazioneArgs
        {
            public void G89p4pyohJ(Beans.User value) { SetUser(value); }
            public void nnCpw2gMoW(bool value) { SetConIdentificazione(value); }
            public void VlvpUHuVKl(bool value) { SetElaboraAssistiti(value); }
        }
    }
}
