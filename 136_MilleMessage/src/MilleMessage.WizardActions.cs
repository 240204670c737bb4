/*
 * Validates the controls in pnlBody against requirements declared in their List<string> tags,
 * keeps a queue of pending wizard actions with a parallel report of what will be shown to the
 * user, and runs immediate message actions written as "ACTION=param1§param2" strings. Queued
 * actions live in _wizardEnqueuedActions and report rows in _wizardEnqueuedReports. Both are keyed
 * by the string GetWizardActionKey builds from an action type and an option name, and the same key
 * is the control Name looked up when a control is removed from pnlBody. Removing controls moves
 * the layout cursor _nextControlTop back up, so later controls are stacked from the right place.
 * The user-registry check reads queued values rather than control text, so those values must be
 * enqueued before VerifyFieldRequirements runs, and closing the form clears _waitForFirstClick,
 * which ends the message loop started by ShowUntilDisposed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Beans;

using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;

using Elvetia.Millewin.Contract;

using Utility;

namespace MilleMessage
{
    public partial class MilleMessage : Form
    {

        #region "Funzioni principali"

        /// <summary>
        /// Runs a chain of validation stages, each only when every earlier stage passed, so the
        /// caller sees only the errors of the first failing stage. Each stage finds pnlBody's
        /// direct children tagged with one requirement, sets goNext to false on any failure and
        /// then wraps or replaces errMsg with a stage heading. goNext stays true and errMsg empty
        /// when everything passes. Some stages query the database or a cloud registry, and the
        /// fiscal code stage can prompt the user.
        /// </summary>
        private void VerifyFieldRequirements(out bool goNext, out string errMsg)
        {

            goNext = true;
            errMsg = string.Empty;
            if (goNext)
            {
                // Any control type can carry the required-field tag, so text inputs and
                // radio-button containers are both checked here.
                var requiredFieldControls = GetControlsWithFieldRequirement<Control>(WizardFieldRequirement.REQUIRED_FIELD);
                foreach (var control in requiredFieldControls)
                {
                    // A Panel passes unless it holds radio buttons and none of them is checked: a
                    // panel with three unchecked radio buttons fails, and a panel without radio
                    // buttons always passes. Any other control passes only when its Text is not
                    // blank.
                    bool isGroupBox = (control as Panel) is Panel;
                    if (!isGroupBox ||
                        (isGroupBox && 
                         !(control.Controls.OfType<RadioButton>().Any() && control.Controls.OfType<RadioButton>().All(rb => !rb.Checked))))
                    {
                        if (isGroupBox || !string.IsNullOrWhiteSpace(control.Text))
                        {
                            continue;
                        }
                    }
                    goNext = false;
                    // The tag has the form "<requirement>: <label>", so cutting the prefix leaves
                    // the label, listed in the message as one line per failing control.
                    string errTag = GetTagsWithFieldRequirement(control, WizardFieldRequirement.REQUIRED_FIELD).First();
                    errMsg += Environment.NewLine + " - " + errTag.Substring($"{WizardFieldRequirement.REQUIRED_FIELD}: ".Length);
                }
                if (!goNext)
                    errMsg = "Valorizzare tutti i campi obbligatori:" + Environment.NewLine + errMsg;
            }
            if (goNext)
            {
                // Only lengths other than 0 and 16 are examined: an empty field passes here,
                // longer text is an error, and shorter text is left to the user to confirm.
                var fiscalCodeControls = GetControlsWithFieldRequirement<TextBox>(WizardFieldRequirement.VERIFY_FISCAL_CODE_SINTAX);
                foreach (var control in fiscalCodeControls)
                {
                    if (control.TextLength != 0 && control.TextLength != 16)
                    {
                        if (control.TextLength > 16)
                        {
                            goNext = false;
                            errMsg += Environment.NewLine + $" - la lunghezza del codice fiscale non può essere maggiore di 16 caratteri";
                        }
                        else
                        {
                            // Answering No stops the wizard without adding a message line, so
                            // errMsg can stay empty, and the heading below is added only when some
                            // line exists. The question is asked once for every short field.
                            if (TopMostMessageBox.Show($"ATTENZIONE:  il codice inserito è inferiore a 16 caratteri.{Environment.NewLine}{Environment.NewLine}Proseguire comunque?", "ATTENZIONE", MessageBoxButtons.YesNo) == DialogResult.No)
                                goNext = false;
                        }
                    }
                }
                if (!goNext && !string.IsNullOrWhiteSpace(errMsg))
                    errMsg = $"Correggere i seguenti errori:{Environment.NewLine}{errMsg}";
            }
            if (goNext)
            {
                var duplicateFiscalCodeControls = GetControlsWithFieldRequirement<TextBox>(WizardFieldRequirement.VERIFY_DUPLICATE_FISCAL_CODE_IN_DB);
                foreach (var control in duplicateFiscalCodeControls)
                {
                    // The user list is read again for each tagged control, and the comparison is
                    // an exact, case-sensitive match against the stored values.
                    var dbUserList = DB_GetUsersList(false);
                    if (!dbUserList.Equals(null))
                    {
                        if (dbUserList.Select(u => u.CodiceFiscale).Contains(control.Text))
                        {
                            goNext = false;
                        }
                    }
                }
                // Unlike the stages that list fields, this message replaces errMsg entirely.
                if (!goNext)
                    errMsg = $"Codice fiscale già presente in archivio.{Environment.NewLine}{Environment.NewLine}Impossibile aggiungere un nuovo utente con lo stesso codice fiscale.{Environment.NewLine}";
            }
            if (goNext)
            {
                var duplicateUserNameControls = GetControlsWithFieldRequirement<TextBox>(WizardFieldRequirement.VERIFY_DUPLICATE_USERNAME_MW_IN_DB);
                foreach (var control in duplicateUserNameControls)
                {
                    var dbUserList = DB_GetUsersList(false);
                    if (!dbUserList.Equals(null))
                    {
                        if (dbUserList.Select(u => u.Username).Contains(control.Text))
                        {
                            goNext = false;
                        }
                    }
                }
                if (!goNext)
                    errMsg = $"Nome utente già presente in archivio.{Environment.NewLine}{Environment.NewLine}Impossibile aggiungere un nuovo utente con lo stesso nome utente.{Environment.NewLine}";
            }
            if (goNext)
            {
                var mmgCodeControls = GetControlsWithFieldRequirement<TextBox>(WizardFieldRequirement.VERIFY_USER_ON_ASSO);
                foreach (var control in mmgCodeControls)
                {
                    // Values come from the queued SET_ATTRIBUTO_UTENTE actions, not from the
                    // tagged control, whose only role is to turn the check on; a missing queued
                    // value becomes an empty string.
                    string cfCode = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "ut_cf") ?? string.Empty;
                    string mmgCode = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "userid") ?? string.Empty;

                    Dictionary<string, string> assoUserData = ASSO_GetUserDataFromCloud(cfCode, mmgCode, _dataManager);
                    // An empty reply passes. A non-empty reply without a "ut_cf" entry fails, and
                    // its "errore" text, if present, becomes the tail appended after the heading
                    // below; otherwise the tail is a final period.
                    if (assoUserData.Any() && string.IsNullOrWhiteSpace(assoUserData.GetParameter("ut_cf")))
                    {
                        goNext = false;
                        errMsg = !string.IsNullOrWhiteSpace(assoUserData.GetParameter("errore")) ? $":{Environment.NewLine}{Environment.NewLine} - {assoUserData.GetParameter("errore")}" : ".";
                    }
                }
                if (!goNext)
                    errMsg = $"MMG non presente nell'anagrafica clienti Alfasoft.{Environment.NewLine}{Environment.NewLine}Se i dati inseriti sono corretti, contatta l'ufficio commerciale per verificare.{Environment.NewLine}{Environment.NewLine}Impossibile procedere con l'inserimento dell'utente{errMsg}{Environment.NewLine}";
            }
            if (goNext)
            {
                var idSoftNumControls = GetControlsWithFieldRequirement<TextBox>(WizardFieldRequirement.VERIFY_MW_ACTIVATION_CODE);
                foreach (var control in idSoftNumControls)
                {
                    // The code is rejected when GetCodiceAbilitazione returns null, empty or blank
                    // text for the entered value.
                    if (string.IsNullOrWhiteSpace(Utility.MilleAbilitazione.GetCodiceAbilitazione(control.Text)))
                    {
                        goNext = false;
                    }
                }
                if (!goNext)
                    errMsg = $"Codice attivazione Millewin non valido.{Environment.NewLine}{Environment.NewLine}Il codice di attivazione inserito non è valido.{Environment.NewLine}";
            }
            if (goNext)
            {
                // Matching is by tag prefix, so this one stage covers every length requirement
                // whose name starts with "VERIFY_LENGHT"; empty fields are skipped.
                var stringLenghtControls = GetControlsWithFieldRequirement<TextBox>("VERIFY_LENGHT");
                foreach (var control in stringLenghtControls)
                {
                    if (control.TextLength != 0)
                    {
                        string tag = GetTagsWithFieldRequirement(control, "VERIFY_LENGHT").First();
                        var kvReq = GetFieldRequirement(tag);
                        string reqType = kvReq.Key.ToString();
                        // The limit is the text after the last underscore of the requirement key,
                        // which must parse as an integer or int.Parse throws. For a key ending in
                        // "_GREATER_THAN_5" the number is 5, a 5-character text fails and the
                        // message asks for 6 or more. For "_LESS_THAN_5" a 5-character text fails
                        // and the message allows 4 or fewer. With neither marker, the length must
                        // equal the number exactly.
                        string length = reqType.Substring(reqType.LastIndexOf("_") + 1);
                        int number = int.Parse(length);
                        if (reqType.Contains("_GREATER_THAN_"))
                        {
                            if (control.TextLength <= number)
                            {
                                goNext = false;
                                errMsg += Environment.NewLine + string.Format(" - la lunghezza del campo '{0}' deve essere di {1} caratteri o superiore", kvReq.Value, number + 1);
                            }
                        }
                        else if (reqType.Contains("_LESS_THAN_"))
                        {
                            if (control.TextLength >= number)
                            {
                                goNext = false;
                                errMsg += Environment.NewLine + string.Format(" - la lunghezza del campo '{0}' deve essere di {1} caratteri o inferiore", kvReq.Value, number - 1);
                            }
                        }
                        else if (control.TextLength != number)
                        {
                            goNext = false;
                            errMsg += Environment.NewLine + " - la lunghezza del campo '" + kvReq.Value + "' deve essere di " + length + " caratteri";
                        }
                    }
                }
                if (!goNext)
                    errMsg = $"Correggere i seguenti errori:{Environment.NewLine}{errMsg}";
            }
            if (goNext)
            {
                var isNumericControls = GetControlsWithFieldRequirement<TextBox>(WizardFieldRequirement.IS_NUMERIC);
                foreach (var control in isNumericControls)
                {
                    int integerValue;
                    // Blank fields pass. int.TryParse accepts an optional sign and surrounding
                    // white space, but rejects decimals such as "12.5" and values outside the
                    // Int32 range, so a digit string like "12345678901" fails too.
                    if (!string.IsNullOrWhiteSpace(control.Text) &&
                        !int.TryParse(control.Text, out integerValue))
                    {
                        goNext = false;
                        errMsg += Environment.NewLine + " - il campo '" + GetFirstFieldRequirement(control, WizardFieldRequirement.IS_NUMERIC).Value + "' deve essere numerico";
                    }
                }
                if (!goNext)
                    errMsg = $"Correggere i seguenti errori:{Environment.NewLine}{errMsg}";
            }
            if (goNext)
            {
                var notNumericControls = GetControlsWithFieldRequirement<TextBox>(WizardFieldRequirement.IS_NOT_NUMERIC);
                foreach (var control in notNumericControls)
                {
                    // Only digits make the field fail, so "abc2" fails while punctuation or
                    // symbols pass; char.IsDigit also counts decimal digits from other scripts.
                    if (!string.IsNullOrWhiteSpace(control.Text) &&
                        control.Text.Any(chr => char.IsDigit(chr)))
                    {
                        goNext = false;
                        errMsg += Environment.NewLine + " - il campo '" + GetFirstFieldRequirement(control, WizardFieldRequirement.IS_NOT_NUMERIC).Value + "' deve contenere solo lettere";
                    }
                }
                if (!goNext)
                    errMsg = $"Correggere i seguenti errori:{Environment.NewLine}{errMsg}";
            }
            if (goNext)
            {
                // Each confirmation control is paired with its first matching tag, so controls
                // whose tags have identical text form one group, such as an entry box and its
                // repeat box.
                var allConfirmReqControls = GetControlsWithFieldRequirement<TextBox>(WizardFieldRequirement.CONFIRM_PASSWORD, WizardFieldRequirement.CONFIRM_PIN)
                    .Select(ctrl => new KeyValuePair<string, string>(GetTagsWithFieldRequirement(ctrl, WizardFieldRequirement.CONFIRM_PASSWORD, WizardFieldRequirement.CONFIRM_PIN).First(), ctrl.Text))
                    .ToList();
                foreach (string confirmTag in allConfirmReqControls.Select(kv => kv.Key).Distinct())
                {
                    var requirementPair = allConfirmReqControls.Where(kv => kv.Key.Equals(confirmTag));
                    // Only groups of exactly two are compared; a lone control, or a group of three
                    // or more, is skipped without error.
                    if (requirementPair.Count() == 2)
                    {
                        if (requirementPair.ElementAt(0).Value != requirementPair.ElementAt(1).Value)
                        {
                            goNext = false;
                            // The requirement kind parsed from the tag picks the password or the
                            // PIN wording of the message.
                            var reqField = GetFieldRequirement(confirmTag);
                            errMsg += Environment.NewLine + (reqField.Key.Equals(WizardFieldRequirement.CONFIRM_PASSWORD) ? $" - la password {reqField.Value} deve essere ripetuta uguale" : $" - il pin {reqField.Value} deve essere ripetuto uguale");
                        }
                    }
                }
                if (!goNext)
                    errMsg = $"Correggere i seguenti errori:{Environment.NewLine}{errMsg}";
            }
            if (goNext)
            {
                var istatVerifyControls = GetControlsWithFieldRequirement<TextBox>(WizardFieldRequirement.VERIFY_ISTAT_CODE);
                foreach (var control in istatVerifyControls)
                {
                    // A non-blank value fails when DB_GetIstatCodeFromDb returns null for it.
                    if (!string.IsNullOrWhiteSpace(control.Text) &&
                        DB_GetIstatCodeFromDb(control.Text) == null)
                    {
                        goNext = false;
                        errMsg += $"{Environment.NewLine} - '{control.Text}' non è un comune conosciuto";
                    }
                }
                if (!goNext)
                    errMsg = $"Correggere i seguenti errori:{Environment.NewLine}{errMsg}";
            }
            if (goNext)
            {
                // Phone, mobile, e-mail and PEC checks all run before the single heading is added,
                // so their errors are listed together; each line is the valResult text from
                // IsValid, lowercased.
                var phoneVerifyControls = GetControlsWithFieldRequirement<TextBox>(WizardFieldRequirement.VERIFY_PHONE_NUMBER);
                foreach (var control in phoneVerifyControls)
                {
                    string valResult, resultColor;
                    if (!string.IsNullOrWhiteSpace(control.Text) &&
                        !control.Text.IsValid(Tools.ContactAddressType.Telefono, out valResult, out resultColor))
                    {
                        goNext = false;
                        errMsg += $"{Environment.NewLine} - {valResult.ToLower()}";
                    }
                }
                var mobileVerifyControls = GetControlsWithFieldRequirement<TextBox>(WizardFieldRequirement.VERIFY_MOBILE_NUMBER);
                foreach (var control in mobileVerifyControls)
                {
                    string valResult, resultColor;
                    if (!string.IsNullOrWhiteSpace(control.Text) &&
                        !control.Text.IsValid(Tools.ContactAddressType.Mobile, out valResult, out resultColor))
                    {
                        goNext = false;
                        errMsg += $"{Environment.NewLine} - {valResult.ToLower()}";
                    }
                }
                var emailVerifyControls = GetControlsWithFieldRequirement<TextBox>(WizardFieldRequirement.VERIFY_EMAIL_ADDRESS);
                foreach (var control in emailVerifyControls)
                {
                    string valResult, resultColor;
                    if (!string.IsNullOrWhiteSpace(control.Text) &&
                        !control.Text.IsValid(Tools.ContactAddressType.Email, out valResult, out resultColor))
                    {
                        goNext = false;
                        errMsg += $"{Environment.NewLine} - {valResult.ToLower()}";
                    }
                }
                var pecVerifyControls = GetControlsWithFieldRequirement<TextBox>(WizardFieldRequirement.VERIFY_PEC_ADDRESS);
                foreach (var control in pecVerifyControls)
                {
                    string valResult, resultColor;
                    if (!string.IsNullOrWhiteSpace(control.Text) &&
                        !control.Text.IsValid(Tools.ContactAddressType.Pec, out valResult, out resultColor))
                    {
                        goNext = false;
                        // Lowercasing also turns the acronym into "pec", so it is put back in
                        // upper case here.
                        errMsg += $"{Environment.NewLine} - {valResult.ToLower().Replace("pec", "PEC")}";
                    }
                }
                if (!goNext)
                    errMsg = $"Correggere i seguenti errori:{Environment.NewLine}{errMsg}";
            }           
            if (goNext)
            {
                var isNotWhiteSpaceControls = GetControlsWithFieldRequirement<TextBox>(WizardFieldRequirement.VERIFY_NOT_WHITE_SPACES);
                foreach (var control in isNotWhiteSpaceControls)
                {
                    // Only plain spaces and tabs count; other white space, such as line breaks, is
                    // not detected.
                    string withoutSpaces = control.Text.Replace(" ", "").Replace("\t", "");
                    if (withoutSpaces != control.Text)
                    {
                        goNext = false;
                        errMsg += Environment.NewLine + $" - il campo '{GetFirstFieldRequirement(control, WizardFieldRequirement.VERIFY_NOT_WHITE_SPACES).Value}' non può contenere spazi";
                    }
                }
                if (!goNext)
                    errMsg = $"Correggere i seguenti errori:{Environment.NewLine}{errMsg}";
            }
            // se ha l'accento sopra la lettera lo divide in 2.
            // se ha le linguette sulla u lo scompone
            if (goNext)
            {
                var isNotAccentedControls = GetControlsWithFieldRequirement<TextBox>(WizardFieldRequirement.VERIFY_NOT_ACCENTED);
                foreach (var control in isNotAccentedControls)
                {
                    // Any character of the Unicode Mark category found after decomposition fails
                    // the field, so combining marks typed directly are caught as well as
                    // precomposed accented letters.
                    if (Regex.IsMatch(control.Text.Normalize(NormalizationForm.FormD), @"\p{M}"))
                    {
                        goNext = false;
                        errMsg += Environment.NewLine + " - il campo '" + GetFirstFieldRequirement(control, WizardFieldRequirement.VERIFY_NOT_ACCENTED).Value + "' non può contenere lettere accentate";
                    }
                }
                if (!goNext)
                    errMsg = $"Correggere i seguenti errori:{Environment.NewLine}{errMsg}";
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // Records the bottom edge and left edge in _Bottom and _Left before closing; setting
            // DialogResult to No gives that result to a caller that opened the form modally.
            Cursor.Current = Cursors.WaitCursor;
            _Bottom = this.Top + this.Height;
            _Left = this.Left;
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        private void MilleMessage_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the flag ends the DoEvents loop in ShowUntilDisposed, so closing the form
            // in any way releases that caller.
            this._waitForFirstClick = false;
            // The hide preference is saved only when the checkbox is both shown and checked, as a
            // single-user option named by _mwOptionHideThisMessage with the value "true".
            if (this.chkHideThisMessage.Visible && this.chkHideThisMessage.Checked)
            {
                DB_SetOpzione(TipoOpzione.OpzioneUtenteSingolo, this._mwOptionHideThisMessage, "true");
            }
            // The connection is closed only when _isDataManagerToDisconnectOnClose is set.
            if (this._isDataManagerToDisconnectOnClose)
            {
                DB_Disconnetti();
            }
        }

        /// <summary>
        /// Metodo standard show, con eccezione per la topMost affinchè non possano coprire il Millewin. 
        /// </summary>
        public new void Show()
        {
            // Because this method hides Form.Show instead of overriding it, the TopMost reset
            // happens only when Show is called through a MilleMessage reference.
            this.TopMost = false;
            base.Show();
        }
        /// <summary>
        /// Mostra il form finchè non viene premuto il tasto ok.
        /// </summary>
        /// <param name="btnText">è la stringa che va messa dentro il pulsante dopo l'evento click.</param>
        public void ShowUntilDisposed(String btnText)
        {
            // The flag must be set before the form is shown, because the loop below runs until it
            // becomes false, which in this file happens in MilleMessage_FormClosed.
            this._waitForFirstClick = true;
            btnOk.AutoSize = true;
            this.btnOk.Text = btnText;
            this.TopMost = false;
            base.Show();

            do
            {
                // DoEvents keeps processing window messages, so the form stays responsive while
                // this call blocks its caller.
                Application.DoEvents();
            } while (this._waitForFirstClick);

            // Impedisce di premere nuovamente il pulsante Ok alla fine.
            btnOk.Enabled = false;
        }

        private void ExecImmediateAction(string requestedAction)
        {
            // Runs the action and discards any result.
            this.ExecImmediateAction<object>(requestedAction);
        }
        private T ExecImmediateAction<T>(string requestedAction)
        {
            // Splits only at the first '=', so later '=' signs stay inside the parameters, which
            // are separated by '§'. For "EXEC_DB_QUERY=select a from b where c=1" the action is
            // "EXEC_DB_QUERY" and the single parameter is "select a from b where c=1".
            var kv = requestedAction.Split(new[] { '=' }, 2);
            string action = kv[0];
            var actionParameters = kv[1].Split('§');

            MessageAction actionType;
            // The name must match a MessageAction member (this Enum.TryParse overload is
            // case-sensitive and also accepts numeric strings); otherwise the exception reports
            // the unknown name.
            if (Enum.TryParse(action, out actionType))
            {
                return ExecImmediateAction<T>(actionType, actionParameters);
            }
            else
            {
                throw new Exception(string.Format("MessageAction {0} non definita.", action));
            }
        }
        /// <summary>
        /// Dispatches on the action type and returns default(T) unless the action produces a value;
        /// types not listed in the switch do nothing.
        /// </summary>
        private T ExecImmediateAction<T>(MessageAction actionType, string[] actionParameters)
        {
            T returnValue = default(T);
            // Rebuilds the "TYPE=p1§p2" form of the request so that it can be stored as a post
            // action.
            string wholeAction = string.Format("{0}{1}{2}",
                                        actionType,
                                        '=',
                                        actionParameters != null ? string.Join(string.Format("{0}", '§'), actionParameters) : string.Empty);
            switch (actionType)
            {
                case MessageAction.OPEN_URL:
                    Process.Start(actionParameters[0]);
                    break;
                case MessageAction.OPEN_MW_FORM:
                    // When the modal action cannot be added, the whole request is kept in
                    // _eventualPostAction instead.
                    if (!DB_AddMessaggioAzioneVisualModal("messaggio_o_azione=azione", "id_per_mittente=apri_finestra", "sub_id_per_mittente=" + actionParameters[0]))
                        this._eventualPostAction = wholeAction;
                    break;
                case MessageAction.SET_POST_ACTION:
                    // Stores everything after the "SET_POST_ACTION=" prefix, which is the
                    // parameters joined again with '§'. For "SET_POST_ACTION=OPEN_MW_FORM=abc" the
                    // split above yields the parameter "OPEN_MW_FORM=abc", and that nested action
                    // string is stored intact.
                    this._eventualPostAction = wholeAction.Substring("SET_POST_ACTION=".Length);
                    break;
                case MessageAction.EXEC_DB_QUERY:
                    List<string> list;
                    // On success, the row list is returned through a cast via object, so T must be
                    // List<string> or a type it can be cast to, otherwise an InvalidCastException
                    // is thrown; a failed query throws instead.
                    if (DB_ExecuteSelect(actionParameters[0], out list))
                    {
                        returnValue = (T)(object)list;
                    }
                    else
                    {
                        throw new Exception("Connessione al db non effettuata.");
                    }
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Compone la chiave che identifica univocamente l'azione da inserire
        /// </summary>
        /// <param name="actionType">tipo dell'azione</param>
        /// <param name="optionName">option che verra' inserita (tag: campo del checkbox chiamante)</param>
        /// <returns></returns>
        internal static string GetWizardActionKey(WizardAction actionType, string optionName)
        {
            // For action type A, separator S and option o, the key is "A", then S, then "o";
            // GetWizardActionTypeAndOptionName splits it back into exactly two parts when o does
            // not contain S.
            return string.Format("{0}{1}{2}", actionType, ENQUEUED_ACTION_NAME_SEPARATOR, optionName);
        }

        internal static string[] GetWizardActionTypeAndOptionName(string actionKey)
        {
            return actionKey.Split(new string[] { ENQUEUED_ACTION_NAME_SEPARATOR }, StringSplitOptions.None);
        }

        /// <summary>
        /// Ottiene le azioni del tipo richiesto (come dictionary di chiave/valore)
        /// </summary>
        /// <param name="actionTypes">tipologie delle azioni (non necessariamente tutte e non necessario un campo solo)</param>
        /// <returns></returns>
        private Dictionary<string, string> GetWizardActionsOfType(params WizardAction[] actionTypes)
        {
            // Selects queued actions whose key starts with the name of any requested type and
            // copies them into a new dictionary, so callers can change the queue while iterating
            // the result.
            return _wizardEnqueuedActions
                .Where(a => {
                    for(int i=0; i<actionTypes.Length; i++)
                    {
                        if (a.Key.StartsWith(actionTypes[i].ToString())) return true;
                    }
                    return false;
                    })
                .ToDictionary(a => a.Key, a => a.Value);
        }

        /// <summary>
        /// Aggiunge l'option richiesta tra le operazioni in attesa
        /// </summary>
        /// <param name="actionType">tipo dell'azione</param>
        /// <param name="optionName">option che verra' inserita (tag: campo del checkbox chiamante)</param>
        /// <param name="optionValue">campo che chiama la funzione</param>
        /// <param name="nameToShow">nome che viene mostrato nella colonna delle impostazioni</param>
        /// <param name="valueToShow">valore da mostrare nella colonna delle impostazioni</param>
        /// <param name="execEvenIfValueIsEmptyOrFalse">true se l'azione deve avere un valore (es. il check remember non deve assolutamente avere un valore),
        /// false se l'azione non deve essere inserita se il valore non viene inserito</param>
        private void AddOrUpdateWizardAction(WizardAction actionType, string optionName, string optionValue, string nameToShow, string valueToShow, bool execEvenIfValueIsEmptyOrFalse)
        {
            // The value is trimmed before any test, so " false " and all-blank values are treated
            // like "false" and empty.
            string actionKey = GetWizardActionKey(actionType, optionName);
            optionValue = optionValue.Trim();
            valueToShow = valueToShow.Trim();

            // For SALVA_CREDENZIALI the value is split on '§', and the credentials count as empty
            // when the first part is blank or no later part is non-blank. For example, "name§" and
            // "§secret" are empty, and "name§secret" is not.
            bool isCredentialsEmpty = actionType.Equals(WizardAction.SALVA_CREDENZIALI) ?
                    new[] { optionValue.Split(new[] { "§" }, StringSplitOptions.None) }
                        .Select(value => string.IsNullOrWhiteSpace(value.ElementAtOrDefault(0)) || !value.Skip(1).Any(part => !string.IsNullOrWhiteSpace(part))).First() :
                    false;

            // A blank, "false" or empty-credential value removes any earlier queued action for the
            // same key, unless execEvenIfValueIsEmptyOrFalse is set; in every other case the value
            // replaces the earlier one.
            if ((string.IsNullOrWhiteSpace(optionValue) || optionValue.Equals("false", StringComparison.InvariantCultureIgnoreCase) || isCredentialsEmpty) && !execEvenIfValueIsEmptyOrFalse)
            {
                //remove from the dictionary because no use in the actions to be executed if there is no stuff
                this._wizardEnqueuedActions.Remove(actionKey);
            }
            else
            {
                // Aggiunta dell'azione al dictionary delle actions
                this._wizardEnqueuedActions[actionKey] = optionValue;
            }

            // Aggiornamento della lista delle opzioni scelte
            if (!actionType.Equals(WizardAction.REMEMBER_CHOICE) || !optionName.Contains("check"))
            {
                // Reached for every action except REMEMBER_CHOICE options whose name contains
                // "check". When the action was dropped above, the shown value becomes a
                // WZD_DONTEXEC_* marker that tells which case applied: empty credentials, a blank
                // value or "false".
                if (isCredentialsEmpty)
                {
                    valueToShow = execEvenIfValueIsEmptyOrFalse ? valueToShow : WZD_DONTEXEC_EMPTY_CRED;
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(optionValue))
                    {
                        valueToShow = execEvenIfValueIsEmptyOrFalse ? valueToShow : WZD_DONTEXEC_EMPTY;
                    }
                    else if (optionValue.Equals("false", StringComparison.InvariantCultureIgnoreCase))
                    {
                        valueToShow = execEvenIfValueIsEmptyOrFalse ? valueToShow : WZD_DONTEXEC_FALSE;
                    }
                }
                // The report row keeps the display name without its " (obbligatorio)" and " (non
                // modificabile)" suffixes, and it is overwritten on each call for the same key.
                _wizardEnqueuedReports[actionKey] = new KeyValuePair<string, string>(nameToShow.Replace(" (obbligatorio)", string.Empty).Replace(" (non modificabile)", string.Empty) ?? "", valueToShow);
            }
        }

        /// <summary>
        /// Rimuove l'azione dal dictionary di quelle da eseguire quando termina il wizard
        /// </summary>
        /// <param name="actionType">tipo dell'azione</param>
        /// <param name="optionName">option da rimuovere (- oppure : tag del checkBox chiamante)</param>
        private void RemoveWizardAction(WizardAction actionType, string optionName, bool removeControl = false)
        {
            // Builds the same key that was used when the action was queued.
            string actionKey = GetWizardActionKey(actionType, optionName);
            RemoveWizardAction(actionKey, removeControl);
        }

        private void RemoveWizardAction(string actionKey, bool removeControl = false)
        {
            // The control removed is the direct pnlBody child whose Name equals the action key.
            if (removeControl)
            {
                var ctrl = GetControl(actionKey);
                if (ctrl != null)
                {
                    // When no such control exists, GetControl returns a new zero-height
                    // placeholder, so the layout cursor does not move and removing the placeholder
                    // from pnlBody has no effect.
                    if (ctrl.Height > 0)
                    {
                        // Pulling _nextControlTop up by the height plus padding keeps the next
                        // control that is added from leaving a gap.
                        _nextControlTop -= ctrl.Height + CONTROLS_BOTTOM_PADDING;
                    }
                    pnlBody.Controls.Remove(ctrl);
                    ctrl.Dispose();
                }
            }
            // The report row is kept and marked as disabled instead of being deleted.
            _wizardEnqueuedActions.Remove(actionKey);
            RemoveWizardReport(actionKey);
        }

        private void RemoveWizardActionsOfType(params WizardAction[] actionTypes)
        {
            // Each key is split back into its type name and option name, which rebuilds the same
            // key; the controls stay in place because removeControl keeps its default of false.
            this.GetWizardActionsOfType(actionTypes)
                .ToList()
                .ForEach(a => RemoveWizardAction((WizardAction)Enum.Parse(
                                                    typeof(WizardAction), GetWizardActionTypeAndOptionName(a.Key)[0]), 
                                                    GetWizardActionTypeAndOptionName(a.Key)[1]));
        }

        /// <summary>
        /// Clears both the queue and the report without touching any control or _nextControlTop.
        /// </summary>
        private void RemoveAllWizardActions()
        {
            this._wizardEnqueuedActions.Clear();
            this._wizardEnqueuedReports.Clear();
        }

        /// <summary>
        /// Rimuove una label solo se il testo iniziale corrisponde
        /// </summary>
        /// <param name="labelText"></param>
        private void RemoveWizardLabel(string labelText)
        {
            if (String.IsNullOrWhiteSpace(labelText)) return;
            // Removes the first LinkLabel whose text contains labelText anywhere and moves the
            // layout cursor up by its height plus padding; a blank argument does nothing.
            LinkLabel ctrl = pnlBody.Controls.OfType<LinkLabel>().FirstOrDefault(label => label.Text.Contains(labelText));
            if (ctrl != null)
            {
                _nextControlTop -= ctrl.Height + CONTROLS_BOTTOM_PADDING;
                pnlBody.Controls.Remove(ctrl);
                ctrl.Dispose();
            }
        }

        /// <summary>
        /// Rimuove un RichTextBox solo se il testo iniziale corrisponde
        /// </summary>
        /// <param name="labelText"></param>
        private void RemoveWizardRichTextBox(string labelText)
        {
            if (String.IsNullOrWhiteSpace(labelText)) return;
            // Uses the same matching and layout adjustment as RemoveWizardLabel, applied to
            // RichTextBox controls.
            RichTextBox ctrl = pnlBody.Controls.OfType<RichTextBox>().FirstOrDefault(label => label.Text.Contains(labelText));
            if (ctrl != null)
            {
                _nextControlTop -= ctrl.Height + CONTROLS_BOTTOM_PADDING;
                pnlBody.Controls.Remove(ctrl);
                ctrl.Dispose();
            }
        }

        /// <summary>
        /// Aggiorna la report delle actions mettendo "ACTION_DISABLED" come valore.
        /// </summary>
        /// <param name="actionKey"></param>
        private void RemoveWizardReport(string actionKey)
        {
            // Keeps the display name and replaces the shown value with "ACTION_DISABLED"; keys
            // without a report row are ignored.
            if (this._wizardEnqueuedReports.ContainsKey(actionKey))
            {
                _wizardEnqueuedReports[actionKey] = new KeyValuePair<string, string>(this._wizardEnqueuedReports[actionKey].Key, "ACTION_DISABLED");
            }
        }

        /// <summary>
        /// Ritorna il valore dell'action richiesta tra quelle in sospeso
        /// </summary>
        /// <param name="actionType">tipo dell'action</param>
        /// <param name="optionName">option che verrà inserita (tag del checkbox chiamante)</param>
        /// <returns></returns>
        private string GetEnqueuedValue(WizardAction actionType, string optionName)
        {
            return GetEnqueuedValue(GetWizardActionKey(actionType, optionName));
        }

        private string GetEnqueuedValue(string actionKey)
        {
            string enqueuedActionValue;
            // TryGetValue leaves the result null when the key is not queued, so callers must
            // handle null.
            this._wizardEnqueuedActions.TryGetValue(actionKey, out enqueuedActionValue);

            return enqueuedActionValue;
        }

        private Control GetControl(WizardAction actionType, string optionName)
        {
            return GetControl(GetWizardActionKey(actionType, optionName));
        }
        private Control GetControl(string actionKey)
        {
            // Only direct children of pnlBody are searched. When none has this Name, a disabled
            // control that is not attached to the form is returned, so callers never get null.
            Control ctrl = this.pnlBody.Controls.Find(actionKey, false).FirstOrDefault();
            if (ctrl == null)
            {
                ctrl = new Control();
                ctrl.Enabled = false;
            }

            return ctrl;
        }

        private List<T> GetControlsWithFieldRequirement<T>(string requirementType)
            where T : Control
        {
            // Keeps the direct children of pnlBody of type T whose Tag is a List<string> with an
            // entry starting with requirementType. Controls with any other kind of Tag are
            // ignored, and a null requirementType matches every control with a tag list.
            return this.pnlBody.Controls.OfType<T>()
                .Where(c => {
                    List<string> tags = c.Tag as List<string>;
                    return tags != null &&
                            tags.Any(tl => tl.StartsWith(requirementType ?? ""));
                })
                .ToList();
        }

        #endregion
    }
}
