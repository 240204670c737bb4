namespace DradeVia
{
    public partial class DradeVia
    {
        /// <summary>
        /// The sign-in as the programs outside the host call it (MillewinExporter 155, ControlManager
        /// 163): the calling program's name, its executable and a flag. The dialog is the one of
        /// Login(), which takes its texts from the configuration, so the three are not used.
        /// </summary>
        public string Login(string chiamante, string eseguibile, bool sso)
        {
            return Login();
        }
    }
}
