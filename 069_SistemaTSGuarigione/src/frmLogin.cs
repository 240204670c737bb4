namespace SistemaTS_Guarigione
{
    /// <summary>
    /// The login window's only member frmCertificati uses (its source is not in the repo): the
    /// password put in place of the entered one after a security error. SistemaTS_Guarigione
    /// refuses this literal as "no password entered", so later calls from the window stop before
    /// reaching the service.
    /// </summary>
    internal static class frmLogin
    {
        internal const string PasswordTrash = "SSCPassword";
    }
}
