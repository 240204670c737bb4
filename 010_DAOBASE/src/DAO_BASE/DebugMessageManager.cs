/*
 * Shows debug and warning message boxes and lets a developer choose a file that stands in for a
 * service request or response, all gated by values read through ManagerProxy's PropertiesManager.
 * The public MsgDbg overloads narrow down in steps: the caller-info overload builds a label, the
 * three-argument one filters by level and picks an icon, and the private one shows the box only
 * when the debug flag is on. Each Is* check reads its property again on every call, keeps no
 * cached state and returns false on any exception. DialogOpen runs the file dialog on its own STA
 * thread and blocks until the dialog closes.
 */
using Eu.Teltaza.MilleCommons.Utility;
using Elvetia.Millewin.Contract;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Eu.Teltaza.MilleCommons.Beans;
using DAO.Millewin;

using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using DialogResult = System.Windows.Forms.DialogResult;
using TopMostMessageBox = Elvetia.Security.TopMostMessageBox;

namespace DAO_BASE
{
    public class DebugMessageManager : IDebugMessageManager
    {
        /// <summary>
        /// Media tra i tanti overload delle funzioni di log su messaggi di debug
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="message"></param>
        /// <param name="logLevel"></param>
        public void MsgDbg(string functionName, string message, LogLevel logLevel)
        {
            try
            {
                // Compares the LogLevel enum values, so a message passes only when its level is at
                // or above the configured threshold; a message that passes here still needs
                // IsMwDebugging to be true before anything is shown.
                if (logLevel >= GetMillewinDebugLevel())
                {
                    MessageBoxIcon messageBoxIcon;
                    // ERROR and every level at or above it get the Hand icon, and lower levels get
                    // Asterisk.
                    if (logLevel >= LogLevel.ERROR)
                    {
                        messageBoxIcon = MessageBoxIcon.Hand;
                    }
                    else
                    {
                        messageBoxIcon = MessageBoxIcon.Asterisk;
                    }
                    // The box body is built from the level name, a fixed application label, the
                    // caller label and the message text, with blank lines between them.
                    MsgDbg("Tipo messaggio:  " + logLevel.ToString() + "\r\n\r\n" +
                        "Applicazione:      NORVATEC\r\n" +
                        "Funzione:             " + functionName + "\r\n\r\n\r\n" +
                        "MESSAGGIO: \r\n" + message + "\r\n\r\n\r\n", messageBoxIcon);
                }
            }
            catch(Exception)
            {
            }
        }
        public void MsgDbg(string message, LogLevel logLevel, string functionName = "",
                    string sourceFilePath = "", int sourceLineNumber = 0)
        {
            try
            {
                // With an empty sourceFilePath, Path.GetFileNameWithoutExtension returns an empty
                // string, so calls that pass only a message and a level produce the label ".()
                // (riga 0)".
                string className = Path.GetFileNameWithoutExtension(sourceFilePath);

                MsgDbg(className + "." + functionName + "() (riga " + sourceLineNumber + ")", message, logLevel);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mostra un messaggio di errore e richiede la conferma
        /// </summary>
        /// <param name="messageHeader"></param>
        /// <param name="messageBody"></param>
        /// <param name="title"></param>
        /// <param name="isDebugMessage"></param>
        public bool ShowWarningAndAskConfirmationToExit(string messageHeader, string messageBody, string title, bool isDebugMessage)
        {
            /* Ritorno di default per uscire */
            bool retValue = true;
            // retValue starts as true, so any exception while showing the boxes makes the method
            // return true, which means exit.
            try
            {
                // A debug message always gets the fixed develop-system title and replaces whatever
                // title the caller passed.
                if (isDebugMessage)
                {
                    title = "NORVATEC DEVELOP SYSTEM";
                }
                if (string.IsNullOrEmpty(title))
                {
                    title = "ATTENZIONE!";
                }
                if (string.IsNullOrEmpty(messageBody))
                {
                    messageBody = "Impossibile proseguire l'operazione";
                }

                // On a machine without the develop setting the user gets no choice and the method
                // always returns true. Only the header is shown there: messageBody and its default
                // are used only in the develop branch below.
                if (!IsGateDeveloping())
                {
                    if (!isDebugMessage)
                    {
                        TopMostMessageBox.Show(messageHeader, title);
                    }
                    else
                    {
                        // This goes through the caller-info MsgDbg overload at ERROR level, so it
                        // appears only when the debug flag is on and the threshold allows ERROR.
                        MsgDbg(messageHeader, LogLevel.ERROR);
                    }
                    retValue = true;
                }
                else
                {
                    // On a develop machine the header gains the body, a banner naming the setting
                    // that enabled develop mode, and a question asking whether to go on.
                    messageHeader +=
                                    "\r\n\r\n" + messageBody +
                                    "\r\n\r\n" +
                                    "                                   ------------------------------\r\n\r\n" +
                                    "                                      MACCHINA DI SVILUPPO\r\n" +
                                    "  (HKLM/SOFTWARE/Elvetia-Teltaza/" + LogCommon.OS_GATE_REG_NAME + "/" + LogCommon.REG_VAL_DEVELOP + " = " + LogCommon.REG_VAL_YES + ")\r\n\r\n" +
                                    "          PROSEGUIRE UGUALMENTE L''OPERAZIONE PER DEBUG?   ";

                    /* Messaggio se si vuole proseguire comunque a scopo di debug */
                    if (TopMostMessageBox.Show(messageHeader, title, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Yes means go on for debugging, so false tells the caller not to exit.
                        // No, or closing the box, returns true.
                        retValue = false;
                    }
                    else
                    {
                        retValue = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return retValue;
        }

        /// <summary>
        /// Restituisce un file di risposta/richiesta preso indicato da una finestra di dialogo
        /// </summary>
        /// <param name="projectId">project id</param>
        /// <param name="servizio"></param>
        /// <param name="getResponseType">true = response, false = request</param>
        /// <param name="filterIndex">Indice del filtro di ricerca: 1 = "*.json", 2 = "*.xml"</param>
        /// <returns></returns>
        public string GetForcedExchangeFile(string projectId, string servizio, bool getResponseType = true, int filterIndex = 2)
        {
            // This holds only the path the user picks. The method returns the file's text, and
            // returns null when forcing is off, the dialog is cancelled or reading fails.
            string forced_fileName = String.Empty;
            string responseJSoninfo = null;
            string exchangeType = getResponseType ? "response" : "request";
            string exchangeTypeLabel = getResponseType ? "risposta" : "invio";

            try
            {
                // The property key is built from projectId and the exchange type; for example
                // projectId "abc" with getResponseType true reads "abc_forced_response" from the
                // "mw_gate" section, and the check ignores case.
                string razza_response = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", projectId + "_forced_" + exchangeType);
                if (!string.IsNullOrEmpty(razza_response) && razza_response.ToLower().Equals("yes"))
                {
                    // The filter lists JSON first and XML second, and FilterIndex counts from one,
                    // so 1 preselects *.json and the default 2 preselects *.xml.
                    forced_fileName = DialogOpen("Seleziona xml_" + exchangeType + " per simulare " + exchangeTypeLabel + " del servizio " + servizio,
                                                "JSON files (*.json)|*.json|XML files (*.xml)|*.xml|All files (*.*)|*.*",
                                                filterIndex);
                    if (!string.IsNullOrEmpty(forced_fileName))
                    {
                        responseJSoninfo = File.ReadAllText(forced_fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported through MsgDbg at ERROR, so they show only when debug
                // dialogs are enabled, and the method then returns null.
                MsgDbg("eccezione nella forced " + exchangeType + ": " + ex.Message, LogLevel.ERROR);
            }
            return responseJSoninfo;
        }

        /// <summary>
        /// Restituisce true se i messaggi di debug per Millewin sono abilitati
        /// </summary>
        /// <returns></returns>
        public bool IsMwDebugging()
        {
            try
            {
                // Reads the "debug" key with an empty section name, which keeps it apart from the
                // same key that IsGateDebugging reads under the gate section.
                string retValue = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "debug");
                if (!string.IsNullOrEmpty(retValue) && retValue.ToLower().Equals(LogCommon.REG_VAL_YES))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Restituisce true se i messaggi di debug per Gate sono abilitati
        /// </summary>
        /// <returns></returns>
        public bool IsGateDebugging()
        {
            try
            {
                // Same "debug" key as IsMwDebugging, but under LogCommon.OS_GATE_REG_NAME.
                string confDebugEnableValue = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(LogCommon.OS_GATE_REG_NAME, "debug");
                if (!string.IsNullOrEmpty(confDebugEnableValue) && confDebugEnableValue.ToLower().Equals(LogCommon.REG_VAL_YES))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool IsGateDeveloping()
        {
            try
            {
                // When this returns true, ShowWarningAndAskConfirmationToExit asks the user
                // instead of forcing an exit.
                string confDevelopEnableValue = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(LogCommon.OS_GATE_REG_NAME, LogCommon.REG_VAL_DEVELOP);
                if (!string.IsNullOrEmpty(confDevelopEnableValue) && confDevelopEnableValue.ToLower().Equals(LogCommon.REG_VAL_YES))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool IsGateLogging()
        {
            try
            {
                // Reads the same "log" key as the private IsGateLogging in DebugLogManager.
                string confLogEnableValue = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(LogCommon.OS_GATE_REG_NAME, "log");
                if (!string.IsNullOrEmpty(confLogEnableValue) && confLogEnableValue.ToLower().Equals(LogCommon.REG_VAL_YES))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Stampa un messaggio di debug, indicando il chiamante
        /// </summary>
        /// <param name="message"></param>
        /// <param name="messageBoxIcon"></param>
        private void MsgDbg(string message, MessageBoxIcon messageBoxIcon)
        {
            try
            {
                // This is the last gate: a message that passed the level threshold is still
                // dropped silently unless the debug flag is on.
                if (IsMwDebugging())
                {
                    // The title ends with the setup version returned by DaoTools.GetSetupVersion.
                    TopMostMessageBox.Show(message, "NORVATEC DEBUG SYSTEM - " + DaoTools.GetSetupVersion(), MessageBoxButtons.OK, messageBoxIcon);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Ritorna la serverity del messaggio di debug: DEBUG, INFO, ERROR.
        /// </summary>
        /// <returns></returns>
        private string GetMillewinDebugLevelString()
        {
            // "ERR" is the fallback used both when the property is missing, because the
            // null-conditional yields null, and when reading it throws.
            string retValue = "ERR";
            try
            {
                // Upper-casing lets a stored value such as "info" match the enum name "INFO" in
                // the case-sensitive Enum.Parse that follows.
                retValue = ((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "debug_level"))?.ToUpper() ?? "ERR";
            }
            catch(Exception)
            {
            }
            return retValue;
        }
        /// <summary>
        /// Ritorna la serverity del messaggio di debug: DEBUG, INFO, ERROR.
        /// </summary>
        /// <returns></returns>
        private LogLevel GetMillewinDebugLevel()
        {
            // ERROR is the threshold whenever parsing fails, so by default only ERROR-level
            // messages and higher reach the dialog.
            LogLevel retValue = LogLevel.ERROR;
            try
            {
                string debugLevelString = GetMillewinDebugLevelString();
                if (!string.IsNullOrEmpty(debugLevelString))
                {
                    // Enum.Parse throws on a string that names no LogLevel member, and the catch
                    // then keeps the ERROR default; a numeric string is taken as the underlying
                    // value.
                    retValue = (LogLevel)Enum.Parse(typeof(LogLevel), debugLevelString);
                }
            }
            catch (Exception)
            {
            }
            return retValue;
        }

        /// <summary>
        /// Finestra di dialogo per richiedere un file da sostituire a una response od una request
        /// </summary>
        /// <param name="title"></param>
        /// <param name="filter"></param>
        /// <param name="filterIndex"></param>
        /// <returns></returns>
        private string DialogOpen(string title, string filter, int filterIndex = 2)
        {
            string retValue = string.Empty;
            // OpenFileDialog needs a single-threaded apartment, so it runs on a new STA thread and
            // works whatever apartment the caller's thread uses. The lambda writes into the
            // captured retValue.
            Thread t = new Thread(() =>
            {
                try
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.Title = title;
                    if(!string.IsNullOrEmpty(filter))
                    {
                        openFileDialog.Filter = filter;
                    }
                    else
                    {
                        // An empty filter falls back to a single "All files" entry; FilterIndex 2
                        // then points past the list.
                        openFileDialog.Filter = "All files (*.*)|*.*";
                    }
                    openFileDialog.FilterIndex = filterIndex;
                    // RestoreDirectory puts the process's current directory back after the dialog,
                    // so browsing does not change relative paths used elsewhere.
                    openFileDialog.RestoreDirectory = true;
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        retValue = openFileDialog.FileName;
                    }
                }
                catch (Exception)
                {
                    retValue = string.Empty;
                }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            // Join blocks the caller until the dialog closes, which makes retValue final before it
            // is returned.
            t.Join();
            return retValue;
        }
    }
}
