using System;
using Elvetia.NORVATEC.Contract;
using Eu.Teltaza.MilleCommons.Beans;

namespace Eu.Teltaza.MilleDemat.Utility
{
    /// <summary>Helpers the demat client uses around the projects (137 DEMAT_client, DoRedManager).</summary>
    public static class DematUtils
    {
        /// <summary>A message to the doctor (as the gate host's DEMAT_utility.DoNotify).</summary>
        public static void DoNotify(NotifyType notifyType, string message)
        {
            var icon = notifyType == NotifyType.Warning || notifyType == NotifyType.WARNING ? System.Windows.Forms.MessageBoxIcon.Warning
                : notifyType == NotifyType.Error || notifyType == NotifyType.ERROR ? System.Windows.Forms.MessageBoxIcon.Error : System.Windows.Forms.MessageBoxIcon.Information;
            System.Windows.Forms.MessageBox.Show(message, "INVIO DEMATERIALIZZATA", System.Windows.Forms.MessageBoxButtons.OK, icon);
        }

        /// <summary>The row's Info for a suspended prescription: what waits to be done, and why.</summary>
        public static string GetRowInfoForSuspended(AsyncQueueManagementChoiceType choice, string message)
        {
            string waiting;
            switch (choice)
            {
                case AsyncQueueManagementChoiceType.DaverificareManuale: waiting = "da verificare manualmente"; break;
                case AsyncQueueManagementChoiceType.InviaADemat: waiting = "da reinviare come dematerializzata"; break;
                case AsyncQueueManagementChoiceType.InviaConferma: waiting = "in attesa di conferma dell'invio"; break;
                default: waiting = "in attesa di una scelta del medico"; break;
            }
            return "SOSPESA: " + waiting + (string.IsNullOrEmpty(message) ? string.Empty : " (" + message + ")");
        }

        /// <summary>
        /// The IUP of a paper prescription from the LANVEDOR regional service: the IUD the service
        /// gives for the doctor's regional code. Empty, with the reason, when it gives none.
        /// </summary>
        public static string LANVEDOR_GetIupForRedPrescription(iNorvatecLanvedor lanvedorInstance, string codiceRegionaleMedico, ref string notifyMessage, ref string internalMessage, LogExFunction logFunction)
        {
            try
            {
                string iup = lanvedorInstance.GetIUD(codiceRegionaleMedico);
                if (string.IsNullOrEmpty(iup))
                {
                    notifyMessage = "codice IUP non assegnato dal servizio regionale";
                    internalMessage = "GetIUD: nessun codice per il medico " + codiceRegionaleMedico;
                    return string.Empty;
                }
                return iup;
            }
            catch (Exception ex)
            {
                notifyMessage = "servizio regionale non raggiungibile";
                internalMessage = "GetIUD: " + ex.Message;
                logFunction?.Invoke(internalMessage, LogLevel.Error, nameof(LANVEDOR_GetIupForRedPrescription), ex);
                return string.Empty;
            }
        }
    }
}
