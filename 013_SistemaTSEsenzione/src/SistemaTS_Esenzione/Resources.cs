namespace SistemaTS_Esenzione
{
    /// <summary>
    /// The texts Launcher shows by name (the project's Resources.resx is not in the repo).
    /// </summary>
    internal static class Resources
    {
        internal static string noPatientSelected => "Non è stato selezionato alcun paziente!";
        internal static string missingPermissions => "Utente non abilitato alla gestione dei certificati di esenzione!";
        internal static string errorMsg => "Attenzione!";
    }
}
