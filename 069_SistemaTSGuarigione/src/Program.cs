namespace SistemaTS_Guarigione
{
    /// <summary>
    /// The names frmCertificati reads from the plug-in's Program (its source is not in the repo):
    /// the credentials id of the Sistema TS password and PIN to lock or delete after a security
    /// error (the one Launcher reads them under), and where the country code of the mail sits in
    /// the settings.
    /// </summary>
    internal static class Program
    {
        internal const string PinToConfirm = "SistemaTSUsername";
        internal const string PasswordToConfirm = "SistemaTSUsername";
        internal const string NamePropesitaryLanguage = "SistemaTS_Guarigione";
        internal const string TagPropesitaryLanguage = "PropesitaryLanguage";
    }
}
