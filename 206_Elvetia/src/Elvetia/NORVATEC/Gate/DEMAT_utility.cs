/*
 * Shows top-most message boxes for sending dematerialized prescriptions: a yes/no question mapped
 * to Print or Cancel, and an OK box showing the prescription authentication code.
 */
using Beans;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using System.Windows.Forms;
using Elvetia.Security;
using TopMostMessageBox = Elvetia.Security.TopMostMessageBox;
using DMesss = Eu.Teltaza.MilleCommons.Beans.DialogManagerActionType;

 namespace Elvetia.NORVATEC.Gate
{
    public static partial class DEMAT_utility
    {
        /// <summary>
        /// Yes returns Print; any other answer returns Cancel.
        /// </summary>
        private static DMesss DialogManagerPrintVsNothing(string msgComplete)
        {
            if (TopMostMessageBox.Show(msgComplete, "INVIO DEMATERIALIZZATA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                return DMesss.Print;
            return DMesss.Cancel;
        }
        public static void ShowAuthenticationCode(string authenticationCode)
        {
            TopMostMessageBox.Show("Codice di autenticazione prescrizione:", "INVIO DEMATERIALIZZATA", MessageBoxButtons.OK, authenticationCode);
        }
        private static ILog logger = LogManager.GetLogger(typeof(DEMAT_utility));
    }
}
