/*
 * Exposes a COM object that logs a user in and then either reports how many days remain before
 * their password expires or opens a credentials management dialog. Both public methods follow the
 * same order: set up the shared global connection, log in with LoginManager, throw the login
 * message if rejected, do their work, then disconnect and null the global so a later call starts
 * fresh.
 */
using DAO;
using LACN;
using Elvetia.Millewin.Contract;
using System;
using System.Runtime.InteropServices;
using Utility;

namespace App.Credentials
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ACNCom.1.0")]
    [ComVisible(true)]
    public class ACNCom : ComServiceBase
    {
        /// <summary>
        /// Bootstrap runs each time a COM client creates an instance.
        /// </summary>
        public ACNCom() => AppBootstrap.Initialize();

        ~ACNCom()
        {
        }

        /// <summary>
        /// Returns the parsed day count when the result code matches the first configured string, 0
        /// when it matches the second, and -1 otherwise; for example, a matching code with
        /// GiorniScadenzaPassword "15" returns 15, while a non-numeric value makes int.Parse throw.
        /// </summary>
        public int VerificaGiorniScadenzaCredenziali(
          string MwUsername,
          string MwPassword)
        {
            Utils.Init((IMillewin)new DAO.Millewin.Millewin());
            bool accepted = false;
            string message = string.Empty;
            using (LoginManager loginManager = new LoginManager(Globals.Millewin))
                accepted = loginManager.bAccept(MwUsername, MwPassword, ref message, (DBConnectionParams)null);
            if (!accepted)
                throw new Exception(message);
            try
            {
                GestorePasswordManager gestorePasswordManager = new GestorePasswordManager();
                gestorePasswordManager.Inizializza();
                gestorePasswordManager.VerificaGiorniScadenza();
                // Checking for null or empty first keeps Equals from being called on a null code.
                if (!string.IsNullOrEmpty(gestorePasswordManager.CodiceEsito) && gestorePasswordManager.CodiceEsito.Equals(ConfigStrings.Get(0)))
                    return int.Parse(gestorePasswordManager.GiorniScadenzaPassword);
                if (!string.IsNullOrEmpty(gestorePasswordManager.CodiceEsito) && gestorePasswordManager.CodiceEsito.Equals(ConfigStrings.Get(10)))
                    return 0;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Runs on both returns and exceptions, so the connection is released on every path
                // after a successful login.
                Globals.Millewin.Disconnetti();
                Globals.Millewin = (IMillewin)null;
            }
            return -1;
        }

        public void Start(string MwUsername, string MwPassword)
        {
            Utils.Init((IMillewin)new DAO.Millewin.Millewin());
            bool accepted = false;
            string message = string.Empty;
            using (LoginManager loginManager = new LoginManager(Globals.Millewin))
                accepted = loginManager.bAccept(MwUsername, MwPassword, ref message, (DBConnectionParams)null);
            if (!accepted)
                throw new Exception(message);
            using (frmGestisciCredenziali gestisciCredenziali = new frmGestisciCredenziali())
            {
                try
                {
                    gestisciCredenziali.ShowDialog();
                }
                catch (Exception ex)
                {
                    // The cleanup after the using block is skipped when the dialog throws, so it
                    // is done here before rethrowing.
                    Globals.Millewin.Disconnetti();
                    Globals.Millewin = (IMillewin)null;
                    throw ex;
                }
            }
            // Cleanup on the normal path, after the dialog has closed and been disposed.
            Globals.Millewin.Disconnetti();
            Globals.Millewin = (IMillewin)null;
        }
    }
}
