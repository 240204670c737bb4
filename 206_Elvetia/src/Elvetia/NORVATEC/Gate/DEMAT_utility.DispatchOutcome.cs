using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elvetia.Security;
using TopMostMessageBox = Elvetia.Security.TopMostMessageBox;
using Beans.Commons;
using DAO.Millewin;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Model;
using Elvetia.Queue.Consumer;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;

using Utility;
using PrescriptionStatus = Elvetia.NORVATEC.Model.PrescriptionStatus;
using QueueRow = Elvetia.NORVATEC.Model.QueueRow;
using IdMwPatient = Beans.IdMwPatient;

namespace Elvetia.NORVATEC.Gate
{
    /// <summary>
    /// What the gate base (153 DEMAT_BASE) does to a queue row and to the host's prescription when a
    /// dispatch ends: the row's outcome, the suspension that waits for the doctor's choice, the
    /// panel that asks for it, and the values written back to the host.
    /// </summary>
    public static partial class DEMAT_utility
    {
        /// <summary>The panel that asks the doctor what to do with a prescription (number = panel).</summary>
        public enum AsyncQueueManagementChoiceTypes
        {
            DEFAULT,
            CHOICE_TYPE_FIRST_PANEL,
            CHOICE_TYPE_SECOND_PANEL,
            CHOICE_TYPE_THIRD_PANEL,
            CHOICE_TYPE_FOURTH_PANEL,
            CHOICE_TYPE_FIFTH_PANEL,
            CHOICE_TYPE_SIXTH_PANEL,
            CHOICE_TYPE_SEVENTH_PANEL,
            CHOICE_TYPE_WARNING_PANEL,
            CHOICE_TYPE_NO_INTERNET_PANEL
        }

        /// <summary>The doctor's answer to a panel.</summary>
        public enum DialogManagerActionTypes
        {
            UNDEFINED,
            RETRY,
            FORCE_RED,
            DEMAT_IN_BACKGROUND,
            DEMAT_AND_PRINT,
            DEMAT_AND_PRINT_2,
            CANCEL
        }

        private static void Close(QueueRow row, PrescriptionStatus status, string functionName, string notifyMessage, string internalMessage, string prefix)
        {
            if (!string.IsNullOrEmpty(internalMessage))
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(functionName, internalMessage, LogLevel.Error);
            row.Status = status;
            row.Info += prefix + notifyMessage + "\r\n";
            row.TimeLast = DateTime.Now;
        }

        /// <summary>The dispatch failed: the row ends in error.</summary>
        public static void AbortDispatch(QueueRow row, string functionName, string notifyMessage, string internalMessage)
            => Close(row, PrescriptionStatus.E, functionName, notifyMessage, internalMessage, "INVIO FALLITO: ");

        /// <summary>The cancellation failed: the row ends in error.</summary>
        public static void AbortCancellation(QueueRow row, string functionName, string notifyMessage, string internalMessage)
            => Close(row, PrescriptionStatus.E, functionName, notifyMessage, internalMessage, "ANNULLAMENTO FALLITO: ");

        /// <summary>The dispatch went through with a warning.</summary>
        public static void WarningDispatch(QueueRow row, string functionName, string notifyMessage, string internalMessage)
            => Close(row, PrescriptionStatus.W, functionName, notifyMessage, internalMessage, string.Empty);

        /// <summary>The row is dropped (deleted) without being sent.</summary>
        public static void DeleteDispatch(QueueRow row, string functionName, string notifyMessage, string internalMessage)
        {
            Close(row, PrescriptionStatus.D, functionName, notifyMessage, internalMessage, string.Empty);
            row.Note = internalMessage;
        }

        /// <summary>
        /// The row waits for the doctor's choice (asynchronous queue management): the panel, the
        /// reason and the texts go into its parameters, where the base reads them back on the next
        /// pass (SuspensionGenesisType / SuspensionGenesisMessage).
        /// </summary>
        public static void SuspendPrescription(QueueRow row, AsyncQueueManagementChoiceTypes chooseType, string genesisType, string genesisMessage, string panelMessage, string reasonsToForcePrescription)
        {
            var parameters = QueueUtils.DecodeParameters(row.DataExt);
            QueueUtils.AddParameter(parameters, "asyncQueueManagementChoiceType", ((int)chooseType).ToString());
            QueueUtils.AddParameter(parameters, "SuspensionGenesisType", genesisType);
            QueueUtils.AddParameter(parameters, "SuspensionGenesisMessage", genesisMessage);
            QueueUtils.AddParameter(parameters, "SuspensionPanelMessage", panelMessage);
            if (!string.IsNullOrEmpty(reasonsToForcePrescription))
                QueueUtils.AddParameter(parameters, "reasonsToForcePrescription", reasonsToForcePrescription);
            row.DataExt = QueueUtils.EncodeParameters(parameters);
            row.Status = PrescriptionStatus.U;
            row.Info = panelMessage;
            row.TimeLast = DateTime.Now;
        }

        /// <summary>
        /// Asks the doctor, on the panel's text, what to do. Failure panels offer retry (Yes), paper
        /// prescription (No) or cancel; success panels offer print (Yes) or background (No).
        /// </summary>
        public static DialogManagerActionTypes DialogManagerOnProcessPrescriptionResponse(AsyncQueueManagementChoiceTypes chooseType, string message, GateParameters glb_params, string projectId, string title)
        {
            string caption = string.IsNullOrEmpty(title) ? "INVIO DEMATERIALIZZATA " + projectId : title;
            bool success = chooseType == AsyncQueueManagementChoiceTypes.CHOICE_TYPE_FOURTH_PANEL || chooseType == AsyncQueueManagementChoiceTypes.CHOICE_TYPE_SEVENTH_PANEL;
            if (success)
            {
                return TopMostMessageBox.Show(message + "\r\nStampare il promemoria?", caption, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes
                    ? DialogManagerActionTypes.DEMAT_AND_PRINT : DialogManagerActionTypes.DEMAT_IN_BACKGROUND;
            }
            // The sixth panel is for prescriptions printed but not sent: no retry.
            if (chooseType == AsyncQueueManagementChoiceTypes.CHOICE_TYPE_SIXTH_PANEL)
            {
                return TopMostMessageBox.Show(message + "\r\nStampare su ricetta rossa?", caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes
                    ? DialogManagerActionTypes.FORCE_RED : DialogManagerActionTypes.CANCEL;
            }
            switch (TopMostMessageBox.Show(message + "\r\nSì: riprova l'invio - No: stampa su ricetta rossa - Annulla: annulla la prescrizione", caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
            {
                case DialogResult.Yes: return DialogManagerActionTypes.RETRY;
                case DialogResult.No: return DialogManagerActionTypes.FORCE_RED;
                default: return DialogManagerActionTypes.CANCEL;
            }
        }

        /// <summary>A message to the doctor through the host's notification window.</summary>
        public static void DoNotify(NotifyType notifyType, string message)
        {
            var icon = notifyType == NotifyType.Warning || notifyType == NotifyType.WARNING ? MessageBoxIcon.Warning
                : notifyType == NotifyType.Error || notifyType == NotifyType.ERROR ? MessageBoxIcon.Error : MessageBoxIcon.Information;
            TopMostMessageBox.Show(message, "INVIO DEMATERIALIZZATA", MessageBoxButtons.OK, icon);
        }

        /// <summary>The host's prescription gets its project, dataset version and the numbers the server gave.</summary>
        public static void UpdateDbMwForDematPrescription(string dataExt, string projectId, string dataSetVersion, string cfIntestatario, string xmlInternalResponse, IMillewin millewin)
        {
            var response = QueueUtils.DecodeParameters(xmlInternalResponse);
            string nre = QueueUtils.GetParametro(response, "Nre");
            UpdateDbMw(dataExt, millewin, new[]
            {
                ("PROGETTO", projectId),
                ("TIPO", dataSetVersion?.Replace(".", string.Empty)),
                ("PROTOCOLLO", QueueUtils.GetParametro(response, "AuthenticationCode")),
                ("NRE", string.IsNullOrWhiteSpace(nre) ? string.Empty : nre + "-" + cfIntestatario),
            });
        }

        /// <summary>A paper prescription: the host's prescription gets project, version and the NRE it was printed with.</summary>
        public static void UpdateDbMwForRedPrescription(string dataExt, string projectId, string dataSetVersion, string cfIntestatario, IMillewin millewin)
        {
            var parameters = QueueUtils.DecodeParameters(dataExt);
            string nre = QueueUtils.GetParametro(parameters, "IupPreassegnato");
            UpdateDbMw(dataExt, millewin, new[]
            {
                ("PROGETTO", projectId),
                ("TIPO", dataSetVersion?.Replace(".", string.Empty)),
                ("NRE", string.IsNullOrWhiteSpace(nre) ? string.Empty : nre + "-" + cfIntestatario),
            });
        }

        /// <summary>The doctor cancelled: the host's prescription is aborted.</summary>
        public static void UpdateDbMwForAbortPrescription(string dataExt, IMillewin millewin)
        {
            var parameters = QueueUtils.DecodeParameters(dataExt);
            millewin.AbortImpegnativa(new IdMwPatient(QueueUtils.GetParametro(parameters, "IdAssistitoMw")), QueueUtils.GetParametro(parameters, "IdImpegnativaMw"));
        }

        private static void UpdateDbMw(string dataExt, IMillewin millewin, (string, string)[] values)
        {
            var parameters = QueueUtils.DecodeParameters(dataExt);
            var nonEmptyValues = values.Where(v => !string.IsNullOrEmpty(v.Item2)).Select(v => new KeyValuePair<string, string>(v.Item1, v.Item2)).ToList();
            millewin.SetExtendedImpegnativa(new IdMwPatient(QueueUtils.GetParametro(parameters, "IdAssistitoMw")), QueueUtils.GetParametro(parameters, "IdImpegnativaMw"), nonEmptyValues);
        }
    }
}
