/*
 * Runs a multi-page guided procedure as a chain of modal MilleMessage dialogs, then applies what
 * the pages queued once the user reaches the end. Init (called by the typed constructors) turns a
 * wizard type name into an ordered page list; Show then steps through it on Yes/No dialog results,
 * with Cancel ending the run. Every page dialog gets the same two dictionaries by ref, so actions
 * queued on one page survive moving back and forth. After a completed run, the new-user actions
 * are turned into rows in the users, figure, user_opzioni and log_accessi tables. The other queued
 * actions then write registry values, Millewin options, add-on licences or credentials.
 */
using Beans;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using MilleBridge;
using Elvetia.Millewin.Contract;
using System; 
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Utility;
using static Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods;

namespace MilleMessage
{
    /// <summary>
    /// La classe di utility permette di predisporre procedure guidate.
    /// </summary>
    public class MilleWizard : IDisposable
    {
        /// <summary>
        /// Keys are 1-based page positions. AddPage uses Count+1, so keys run 1..n in insertion
        /// order, and Show looks pages up by its page counter.
        /// </summary>
        private Dictionary<int, MilleMessageType> _pages = new Dictionary<int, MilleMessageType>();
        /// <summary>
        /// Queued actions keyed by a string that starts with a WizardAction name;
        /// MilleMessage.GetWizardActionTypeAndOptionName splits it into type and option name. The
        /// value holds parameters separated by "§".
        /// </summary>
        private Dictionary<string, string> _wizardEnqueuedActions = new Dictionary<string, string>();
        /// <summary>
        /// Passed by ref to every page dialog together with the action queue, so every page shares
        /// one instance.
        /// </summary>
        private Dictionary<string, KeyValuePair<string, string>> _wizardEnqueuedReports = new Dictionary<string, KeyValuePair<string, string>>();
        /// <summary>
        /// When true and a data manager is set, Show disconnects it and nulls the field at the end
        /// of a run. A later Show then runs without a data manager.
        /// </summary>
        public bool _isDataManagerToDisconnectOnClose;
        /// <summary>
        /// Null when Init received no IMillewin. Option and credential actions then show an error
        /// box instead of running.
        /// </summary>
        private IMillewin _dataManager;
        private MilleMessage _milleMessage;
        /// <summary>
        /// True when the wizard type name starts with "MULTI_INFO_". Such pages are not shown
        /// topmost, and cancelling them needs no confirmation.
        /// </summary>
        private bool _mode_MultiInfo;
        private bool _mode_ShowAsync;
        /// <summary>
        /// Show reads both mode flags together. It starts on the last page only when both are set,
        /// which happens only on the second pass of ShowUntilDisposed.
        /// </summary>
        private bool _mode_ShowUntilDisposed;
        private string _finalButtonText;
        /// <summary>
        /// Null when Init got null or DBNull. It is handed unchanged to every page dialog.
        /// </summary>
        private string[] _wizardParams;



        /// <summary>
        /// Appends pages in call order, which fixes the page sequence. WIZARD_PRINTERS and any type
        /// not listed leave _pages empty.
        /// </summary>
        private void DefineType(MilleWizardType milleWizardType, params string[] parameters)
        {
            switch (milleWizardType)
            {
                case MilleWizardType.MULTI_INFO_DEMO:
                    AddPage(MilleMessageType.MULTI_INFO_DEMO___1);
                    AddPage(MilleMessageType.MULTI_INFO_DEMO___2);
                    AddPage(MilleMessageType.MULTI_INFO_DEMO___3);
                    break;
                case MilleWizardType.WIZARD_NEW_USER:
                    AddPage(MilleMessageType.WIZARD_NEW_USER___TIPO_UTENTE);
                    AddPage(MilleMessageType.WIZARD_NEW_USER___DATI_IDENTIFICATIVI);
                    AddPage(MilleMessageType.WIZARD_NEW_USER___DATI_ANAGRAFICI);
                    AddPage(MilleMessageType.WIZARD_NEW_USER___DATI_PERSONALI);
                    AddPage(MilleMessageType.WIZARD_NEW_USER___RECAPITI);
                    AddPage(MilleMessageType.WIZARD_NEW_USER___ASSOCIATI);
                    AddPage(MilleMessageType.WIZARD_NEW_USER___ADDON_ATTIVI);
                    AddPage(MilleMessageType.WIZARD_NEW_USER___CREDENZIALI_MILLEWIN);
                    AddPage(MilleMessageType.WIZARD_NEW_USER___FINE);
                    break;
                case MilleWizardType.MULTI_INFO_CERTIFICATE_SELECTION:
                    AddPage(MilleMessageType.MULTI_INFO_CERTIFICATE_SELECTION___1);
                    AddPage(MilleMessageType.MULTI_INFO_CERTIFICATE_SELECTION___2);
                    AddPage(MilleMessageType.MULTI_INFO_CERTIFICATE_SELECTION___3);
                    break;
                case MilleWizardType.WIZARD_PRINTERS:

                    break;
            }
        }

        /// <summary>
        /// Inizializzazione wizard
        /// </summary>
        /// <param name="milleWizardType"></param>
        /// <param name="dataManager"></param>
        /// <param name="parameters"></param>
        public MilleWizard(MilleWizardType milleWizardType, IMillewin dataManager, params string[] parameters) : this()
        {
            // The enum is turned into its name so that both typed constructors and external
            // callers go through Init's single string path.
            Init(milleWizardType.ToString(), dataManager, parameters);
        }

        /// <summary>
        /// Inizializzazione wizard
        /// </summary>
        /// <param name="milleWizardType"></param>
        public MilleWizard(MilleWizardType milleWizardType, params string[] parameters) : this()
        {
            // Leaves the data manager null.
            Init(milleWizardType.ToString(), null, parameters);
        } 
        /// <summary>
        /// Istanza
        /// </summary>
        public MilleWizard()
        {
            // The typed constructors chain here, so visual styles are enabled before any dialog is
            // created.
            System.Windows.Forms.Application.EnableVisualStyles();
        }

        /// <summary>
        /// Inizializzazione wizard
        /// </summary>
        /// <param name="milleWizardType"></param>
        /// <param name="paramsArray"></param>
        public void Init(string milleWizardType, object dataManager, object paramsArray = null)
        {
            // The "as" cast leaves _dataManager null for null or for any object that does not
            // implement IMillewin.
            _dataManager = dataManager as IMillewin;
            _mode_MultiInfo = milleWizardType.StartsWith("MULTI_INFO_");
            // Accepts an untyped value; Tools.GetArrayFromObject converts anything other than null
            // or DBNull into a string array.
            _wizardParams = paramsArray == null || paramsArray is DBNull ? null : Tools.GetArrayFromObject<string>(paramsArray);
            // Enum.Parse is case-sensitive and throws ArgumentException for a name that is not a
            // MilleWizardType member. _pages is not cleared here, so a second Init appends its
            // pages after the existing ones.
            DefineType((MilleWizardType)Enum.Parse(typeof(MilleWizardType), milleWizardType), _wizardParams);
        }

        /// <summary>
        /// Aggiunta pagina
        /// </summary>
        /// <param name="milleMessageType"></param>
        private void AddPage(MilleMessageType milleMessageType)
        {
            // Example: three AddPage calls produce keys 1, 2 and 3, and Show then takes pageMax =
            // 3.
            _pages.Add(_pages.Count + 1, milleMessageType);
        }

        /// <summary>
        /// Mostra della procedura guidata. La procedura termina quando l'utente raggiunge il raggiunge l'ultimo messaggio.
        /// </summary>
        /// <param name="delayBeforeReturningControl">Ritardo (opzionale; espresso in millisecondi) che deve sussistere prima che il controllo ritorni al chiamante: di default, il controllo ritorna immediatamente.</param>
        public void ShowAsync(int delayBeforeReturningControl = 0)
        {
            // Set before the task starts, so Show on the worker thread sees it.
            _mode_ShowAsync = true;

            // Show runs on a thread-pool task. Its bool result and any exception it throws are not
            // observed here.
            Task.Factory.StartNew(() => Show());

            // Blocks the caller for the given milliseconds. With the default 0, control returns
            // almost immediately while the dialog keeps running on the task.
            Thread.Sleep(delayBeforeReturningControl);
        }

        /// <summary>
        /// Mostra della procedura guidata. La procedura non termina quando l'utente raggiunge l'ultimo messaggio ma, arrivato a questo punto, rimane bloccata fino a quando la procedura non viene esplicitamente chiusa tramite invocazione del metodo Dispose oppure tramite chiusura esplicita.
        /// </summary>
        /// <param name="finalButtonText"></param>
        public void ShowUntilDisposed(string finalButtonText)
        {
            // Both fields must be set before the first Show, because Show reads them to configure
            // the last page's button.
            _mode_ShowUntilDisposed = true;
            _finalButtonText = finalButtonText;

            // First pass is synchronous and starts at page 1: _mode_ShowAsync is still false, so
            // the last page gets SetWizardBtnNext(true, text). Queued actions run at the end of
            // this pass.
            Show();
            // Second pass on a task: both flags are now set, so Show opens directly on the last
            // page with SetWizardBtnNext(false, text) and stays there until Dispose or an explicit
            // close.
            ShowAsync(0);
        }

        public void Dispose()
        {
            // Invoke marshals Dispose onto the thread that owns the dialog, which in async mode is
            // the task thread. Any exception, such as a handle that is not created or is already
            // disposed, is swallowed; a null dialog does nothing.
            try { _milleMessage?.Invoke(new Action(_milleMessage.Dispose)); }
            catch { }
        }


        /// <summary>
        /// Mostra della procedura guidata. La procedura termina quando l'utente raggiunge il raggiunge l'ultimo messaggio.
        /// </summary>
        public bool Show()
        {
            // True only on the asynchronous second pass of ShowUntilDisposed. A plain ShowAsync
            // still starts from page 1.
            bool showUntilDisposed = _mode_ShowUntilDisposed && _mode_ShowAsync;
            int page = showUntilDisposed ? _pages.Count : 1;
            int pageMax = _pages.Count;
      

            do
            {
                // Wait cursor while the next dialog is built.
                Cursor.Current = Cursors.WaitCursor;

                // A new dialog is built for each step. Passing the dictionaries by ref keeps one
                // queue across pages and across going back.
                _milleMessage = new MilleMessage(_pages[page], _dataManager, page, pageMax, ref _wizardEnqueuedActions, ref _wizardEnqueuedReports, _wizardParams ) { TopMost = !_mode_MultiInfo };

                // Only the last page of a ShowUntilDisposed run gets the custom final button text.
                if (_mode_ShowUntilDisposed && page == _pages.Count) { _milleMessage.SetWizardBtnNext(!showUntilDisposed, _finalButtonText); }

                var dr = _milleMessage.ShowDialog();

                // Yes moves forward and No moves back. Any other result leaves page unchanged, so
                // the same page is shown again.
                if (dr == DialogResult.Yes) { page++; }
                else if (dr == DialogResult.No) { page--; }
                else if (dr == DialogResult.Cancel)
                {
                    if (!_mode_MultiInfo)
                    {
                        // Declining the confirmation jumps to the loop condition with page
                        // unchanged, so a fresh dialog for the same page opens.
                        if (!DialogResult.Yes.Equals(MessageBox.Show("La procedura verrà interrotta e i dati finora inseriti verranno persi. \n\nConfermi di voler procedere?", "Attenzione!", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))) { continue; }
                    }

                    // Count+2 is a cancel sentinel. It is above pageMax, so the loop ends, and it
                    // differs from a normal finish: Yes on the last page gives Count+1. Example
                    // with 3 pages: finishing gives 4, cancelling gives 5.
                    page = _pages.Count + 2; 
                }
            } while (page <= pageMax);

            // Example with 3 pages: 4 < 5 gives true (completed) and 5 < 5 gives false
            // (cancelled). Queued actions run only when this is true.
            bool returnValue = page < (_pages.Count + 2);


            if (returnValue)
            {
                // The null-conditional comparison is false when the dictionary is null, so no
                // action runs.
                if (_wizardEnqueuedActions?.Count > 0)
                {
                    // Must run first. It removes the attribute, password, user-option and
                    // association actions it consumes, so the loop below does not run them again.
                    ExecEnquededAction_for_WizardNewUser();

                    // IMMEDIATE_ACTION keys are skipped. The Where is evaluated lazily inside the
                    // foreach, and ExecEnquededAction does not change the dictionary.
                    var enqueuedActions = _wizardEnqueuedActions.Where(a => !a.Key.StartsWith("IMMEDIATE_ACTION"));
                    foreach (var enqueuedAction in enqueuedActions)
                    {
                        var actionKey = enqueuedAction.Key;
                        // Element 0 is the action type name and element 1 is the option name.
                        string actionType = MilleMessage.GetWizardActionTypeAndOptionName(actionKey)[0];
                        string optionName = MilleMessage.GetWizardActionTypeAndOptionName(actionKey)[1];
                        string optionParameters = enqueuedAction.Value;

                        ExecEnquededAction(actionType, optionName, optionParameters);
                    }
                }
            }

            // Runs after both completed and cancelled runs, but not when an exception escapes
            // earlier.
            if (_isDataManagerToDisconnectOnClose && _dataManager != null) { _dataManager.Disconnetti(); _dataManager = null; }
            return returnValue;
        }

        private void ExecEnquededAction(string actionTypeString, string optionName, string optionParameters)
        {
            // "§" splits multi-valued parameters. A string without "§" yields one element, so
            // optionValues[0] is always present.
            var optionValues = optionParameters.Split(new string[] { "§" }, StringSplitOptions.None);
            // An unknown type name throws here, which aborts the remaining queued actions and
            // propagates out of Show. Names with no case below, such as SET_ATTRIBUTO_UTENTE, are
            // parsed and then ignored.
            var actionType = (WizardAction)Enum.Parse(typeof(WizardAction), actionTypeString);

            switch (actionType)
            {
                case WizardAction.SET_REGISTRY_MW_GATE:
                    // Only the first value is written, under optionName as the value name.
                    Tools.RegistrySet(Tools.HKLM(), Tools.RegistryMwGateKey(), optionName, optionValues[0]);
                    break;
                case WizardAction.SET_REGISTRY_ELVETIA:
                    Tools.RegistrySet(Tools.HKLM(), Tools.RegistryElvetiaKey(), optionName, optionValues[0]);
                    break;
                case WizardAction.SET_OPZIONE_DI_UTENTE:
                case WizardAction.SET_OPZIONE_DI_TITOLARE:
                case WizardAction.SET_OPZIONE_DI_MACCHINA:
                case WizardAction.SET_OPZIONE_DI_DATABASE:
                case WizardAction.SET_OPZIONE_DI_SISTEMA:
                    // Without a data manager, the action is reported in a message box and skipped
                    // instead of throwing.
                    if (_dataManager != null)
                    {
                        switch (actionType)
                        {
                            case WizardAction.SET_OPZIONE_DI_UTENTE: _dataManager.SetOpzione(TipoOpzione.UTENTE, optionName, optionValues[0]); break;
                            case WizardAction.SET_OPZIONE_DI_TITOLARE: _dataManager.SetOpzione(TipoOpzione.TITOLARE, optionName, optionValues[0]); break;
                            case WizardAction.SET_OPZIONE_DI_MACCHINA: _dataManager.SetOpzione(TipoOpzione.MACCHINA, optionName, optionValues[0]); break;
                            case WizardAction.SET_OPZIONE_DI_DATABASE: _dataManager.SetOpzione(TipoOpzione.DATABASE, optionName, optionValues[0]); break;
                            case WizardAction.SET_OPZIONE_DI_SISTEMA: _dataManager.SetOpzione(TipoOpzione.SISTEMA, optionName, optionValues[0]); break;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Impossibile eseguire azione:\n\n   " + actionTypeString + $" ({optionName} = " + string.Join(",", optionValues) + ")");
                    }
                    break;
                case WizardAction.REGISTRA_ADDON:
                    // optionName has the form "addonId#cf"; without '#', keyParts[1] throws
                    // IndexOutOfRangeException.
                    var keyParts = optionName.Split('#');
                    // Leading zeros are stripped to match the registry key: "0042#ABC" gives
                    // addonId "42" and userCf "ABC".
                    string addonId = keyParts[0].TrimStart('0');
                    string userCf = keyParts[1];
                    var value = optionValues[0];
                    RegisterAddon(addonId, userCf, value);
                    break;
                case WizardAction.SALVA_CREDENZIALI:
                    if (_dataManager != null)
                    {
                        // Here the key order is reversed, "cf#credentialsCode". optionValues
                        // carries username, password and PIN by position.
                        var keyParts2 = optionName.Split('#');
                        string userCf2 = keyParts2[0];
                        string credentialsCode = keyParts2[1];
                        SetCredentials(userCf2, credentialsCode, optionValues, _dataManager);
                    }
                    else
                    {
                        MessageBox.Show("Impossibile eseguire azione:\n\n   " + actionTypeString + $" ({optionName} = " + string.Join(",", optionValues) + ")");
                    }
                    break;
            }
        }

        private void ExecEnquededAction_for_WizardNewUser()
        {
            // Does nothing unless a CREA_UTENTE_MILLEWIN action is queued. Without it, attribute
            // actions stay queued and are ignored by ExecEnquededAction.
            if (GetActionsOfType(WizardAction.CREA_UTENTE_MILLEWIN).Any())
            {
                var userAttributes = new Dictionary<string, string>();
                // GetActionsOfType returns a copy, so removing keys from _wizardEnqueuedActions
                // inside this loop does not disturb the enumeration.
                foreach (var allegatoUtenteAction in GetActionsOfType(WizardAction.SET_ATTRIBUTO_UTENTE))
                {
                    string actionKeyWithoutType = MilleMessage.GetWizardActionTypeAndOptionName(allegatoUtenteAction.Key)[1];
                    // Names, tax codes, city and province are stored upper-case; other attributes
                    // are stored as entered.
                    string attributeValue = new[] { "nomeuser", "cognomeuser", "ut_cf", "ut_pi", "citta", "provincia" }.Contains(actionKeyWithoutType) ? allegatoUtenteAction.Value.ToUpper() : allegatoUtenteAction.Value;
                    // Dictionary.Add throws ArgumentException if two queued keys yield the same
                    // attribute name.
                    userAttributes.Add(actionKeyWithoutType, attributeValue);
                    _wizardEnqueuedActions.Remove(allegatoUtenteAction.Key);
                }

                // Example: indirizzo "Via Roma" and civico "5" give "Via Roma 5". The civico entry
                // itself stays in the dictionary and is also written as a column.
                if (userAttributes.TryGetValue("indirizzo", out string indirizzo) && userAttributes.TryGetValue("civico", out string civico)) { userAttributes["indirizzo"] = indirizzo + " " + civico; }

                // Takes the first password action and removes only that one; its value becomes the
                // nomepass column.
                var allegatoPasswordAction = GetActionsOfType(WizardAction.CREA_UTENTE_MILLEWIN).First();
                RemoveAction(allegatoPasswordAction.Key);
                userAttributes.Add("nomepass", allegatoPasswordAction.Value);
                userAttributes.Add("parola", "MILLEWIN");

                var userOptions = new Dictionary<string, string>();
                // User options go into user_opzioni for the new user. They are removed so the
                // later loop does not apply them through _dataManager.SetOpzione.
                foreach (var millewinUserOptionAction in GetActionsOfType(WizardAction.SET_OPZIONE_DI_UTENTE)) 
                {
                    string optionName = MilleMessage.GetWizardActionTypeAndOptionName(millewinUserOptionAction.Key)[1];
                    string optionValue = millewinUserOptionAction.Value;

                    userOptions.Add(optionName, optionValue);
                    _wizardEnqueuedActions.Remove(millewinUserOptionAction.Key);
                }


                // A failed users or user_opzioni insert rethrows, leaving the association and
                // remaining actions unrun.
                var userId = CreateMillewinUser(userAttributes, userOptions, _dataManager);



                #region LINK TUTOR
                string infoUserLinked = string.Empty;
                var allegatoAssociazioneUtenteAction = GetActionsOfType(WizardAction.ASSOCIA_UTENTE_TITOLARE, WizardAction.ASSOCIA_UTENTE_SOSTITUTO, WizardAction.ASSOCIA_UTENTE_COLLABORATORE);
                if (allegatoAssociazioneUtenteAction.Keys.Count > 0)
                {
                    infoUserLinked += "Associazioni aggiunte in tabella figure_da_confermare: " + Environment.NewLine;
                    foreach (var allegatoEnquedArgument in allegatoAssociazioneUtenteAction.Keys)
                    {
                        // The part after '#' is hex-decoded with HexToString to get the user id to
                        // link.
                        string userIdToLink = allegatoEnquedArgument.Split('#')[1].HexToString();
                        // An ASSOCIA_UTENTE_TITOLARE key gives "T" and ASSOCIA_UTENTE_SOSTITUTO
                        // gives "S". ASSOCIA_UTENTE_COLLABORATORE falls through to "C".
                        string linkType = allegatoEnquedArgument.StartsWith(nameof(WizardAction.ASSOCIA_UTENTE_TITOLARE)) ? "T" : allegatoEnquedArgument.StartsWith(nameof(WizardAction.ASSOCIA_UTENTE_SOSTITUTO)) ? "S" : "C";


                        // "I" maps to "C" for link rows; any other value is used unchanged. A
                        // missing tipo_utente throws KeyNotFoundException.
                        string newUserType = userAttributes["tipo_utente"].Equals("I") ? "C" : userAttributes["tipo_utente"];

                        // When the new user is titolare, the row has the new user as titolare and
                        // the linked user under linkType.
                        if (newUserType.IsTitolare())
                        {
                            AddAssociateUser(userId, userIdToLink, linkType);
                            infoUserLinked += userId + " - " + userIdToLink + " (" + linkType + ")" + Environment.NewLine;
                        }

                        // When the linked user is titolare, the reverse row is written. Example:
                        // new user "S" linked by ASSOCIA_UTENTE_TITOLARE skips the first branch
                        // and writes AddAssociateUser(linked, new, "S").
                        if (linkType.IsTitolare())
                        {
                            AddAssociateUser(userIdToLink, userId, newUserType);
                            infoUserLinked += userIdToLink + " - " + userId + " (" + newUserType + ")" + Environment.NewLine;
                        }
                        // Removed so the main action loop does not see association keys.
                        _wizardEnqueuedActions.Remove(allegatoEnquedArgument);
                    }
                }
                else
                {
                    infoUserLinked = "Nessuna associazione selezionata";
                }
                // Logs the list of added links, or the fixed "none selected" text.
                MilleMessage.LogHelper.LogInfo(infoUserLinked);
                #endregion

            }

        }



        /// <summary>
        /// Adds fixed attributes and default options, then inserts users, figure (titolare only)
        /// and user_opzioni rows on one connection. A log_accessi row is written in finally
        /// whatever the outcome. Returns the user id used for every row.
        /// </summary>
        private string CreateMillewinUser(Dictionary<string, string> userAttributes, Dictionary<string, string> userOptions, IMillewin dataManager)
        {
            string actorType = userAttributes["tipo_utente"];
            // Uses a page-supplied userid when present; otherwise Tools.GetId(7, false, false,
            // true) generates one and stores it under "userid".
            if (!userAttributes.TryGetValue("userid", out string generatedId)) { generatedId = Tools.GetId(7, false, false, true); userAttributes.AddParameter("userid", generatedId); }
            // datalog and datapass come from two separate DateTime.Now calls, so they can differ
            // by a few milliseconds.
            userAttributes.Add("datalog", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
            userAttributes.Add("datapass", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
            userAttributes.Add("durata_pwd", "0");
            userAttributes.Add("provvisoria_pwd", "S"); 
            userAttributes.Add("time_accesso", DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));

            if (actorType.IsTitolare())
            {
                // A titolare needs the mw_attivazione attribute, or the indexer throws
                // KeyNotFoundException.
                string abilitazione = MilleAbilitazione.GetCodiceAbilitazione(userAttributes["mw_attivazione"]);
                userAttributes.Add("abilitazione", abilitazione);
            }


            // These Add calls throw ArgumentException if a page already queued a user option with
            // the same name.
            userOptions.Add("controllo_problemi_falsi_attiv", "1");
            userOptions.Add("principiante", "1"); 
            userOptions.Add("rilascia_continuativi_remoti", "1"); 
            userOptions.Add("ripeti_concessione_nota", "1"); 
            userOptions.Add("abilita_procedure_prevenzione", "0"); 
            userOptions.Add("archivia_sempre_certificati", "0");
            userOptions.Add("esalta_lista_problemi", "0"); 
            userOptions.Add("non_mostrare_evidenze", "0");
            userOptions.Add("opzioni\\health_search", "0");
            userOptions.Add("prima_vista_sintetica", "0");
            userOptions.Add("sempresovp", "0");
            // With InvariantCulture the "/" separator is a literal slash, for example
            // "05/03/2024".
            userOptions.Add("data_inserimento", DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture));

            // The ISTAT code is looked up only when a city was entered.
            if (!string.IsNullOrWhiteSpace(userAttributes.GetParameter("citta"))) { userOptions.Add("domicilio_istat", MilleMessage.DB_GetIstatCodeFromDb(userAttributes["citta"])); }

            if (actorType.IsTitolare())
            {
                userOptions.Add("ex_registri_protocolli", "1");
                userOptions.Add("demat_specialistiche_su_prom", "true");
            }
            else if (actorType.IsSostituto())
            {
                userOptions.Add("demat_specialistiche_su_prom", "true");
            }
            else { userOptions.Add("contratto", "MMG"); }

            // A sostituto gets no_credenziali unless a page set it: "0" if the current region is
            // in SOSTITUTO_CONVENZIONATO_REGIONS, otherwise "1".
            if (actorType.IsSostituto() && !userOptions.ContainsKey("no_credenziali")) { userOptions.Add("no_credenziali", MilleMessage.SOSTITUTO_CONVENZIONATO_REGIONS.Contains(DB_GetCurrentRegion()) ? "0" : "1"); }


            // Logging errors are swallowed, including a NullReferenceException when there is no
            // current user, so they cannot stop the creation. The nomepass value is masked in the
            // log.
            try
            {
                MilleMessage.LogHelper.LogInfo("Creazione nuovo utente " + (actorType.IsTitolare() ? "titolare" : actorType.IsSostituto() ? "sostituto" : "collaboratore") + " da parte dell'utente " + CultureInfo.InvariantCulture.TextInfo.ToTitleCase(_dataManager.User.Nome?.ToLower() ?? string.Empty) + " " + _dataManager.User.Cognome?.ToUpper() + " (" + _dataManager.User.CodiceFiscale + ")"); 
                MilleMessage.LogHelper.LogInfo("Attributi utente (tabella users):" + Environment.NewLine + string.Join(Environment.NewLine, userAttributes.Select(a => a.Key.PadRight(30) + " = " + (a.Key == "nomepass" ? "********" : a.Value)).ToArray()));
                MilleMessage.LogHelper.LogInfo("Opzioni utente (tabella user_opzioni):" + Environment.NewLine + string.Join(Environment.NewLine, userOptions.Select(a => a.Key.PadRight(30) + " = " + a.Value).ToArray()));
            }
            catch { }


            // The failure catches set esito and failCode; success sets esito to "1". The finally
            // block writes whichever values are current.
            string esito = string.Empty;
            string failCode = null;

            try
            {
                using (MilleDbStorage milleDbStorage = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                {
                    try
                    {
                        //TABELLA UTENTE
                        var insertStatement = "INSERT INTO users (" + string.Join(", ", userAttributes.Keys) + ") VALUES (" + string.Join(", ", userAttributes.Values.Select(v => ToQuote(v))) + ")";
                        milleDbStorage.SqlExecute(insertStatement);
                        MilleMessage.LogHelper.LogInfo("Inserimento attributi nella tabella users completato con successo");
                    }
                    catch
                    {
                        // Marks a users failure and rethrows. The user_opzioni insert is then
                        // skipped, and finally logs USRFAIL.
                        esito = "0";
                        failCode = "USRFAIL";
                        throw;
                    }

                    // A failure in the figure insert is swallowed and does not change esito.
                    try
                    {
                        //TABELLA FIGURE
                        if (actorType.IsTitolare())
                        {
                            var insertStatementFigures = "INSERT INTO figure (ut_code, fi_medi, fi_funz) VALUES (" + ToQuote(generatedId) + ", " + ToQuote(generatedId) + ", 'T')";
                            milleDbStorage.SqlExecute(insertStatementFigures);
                        }
                    }
                    catch (Exception) { }

                    try
                    {
                        //TABELLA OPZIONI USER
                        if (userOptions.Count > 0)
                        {
                            // Builds one multi-row insert. Each option adds "(id, name, value), ".
                            var insertStatement2 = $"INSERT INTO user_opzioni (userid, opzione, valore) VALUES ";
                            foreach (var userOption in userOptions)
                            {
                                insertStatement2 += $"({ToQuote(generatedId)}, {ToQuote(userOption.Key)}, {ToQuote(userOption.Value)}), ";
                            }
                            // Drops the trailing ", ". Example with two options: "... VALUES
                            // ('id', 'a', '1'), ('id', 'b', '0')".
                            insertStatement2 = insertStatement2.Remove(insertStatement2.Length - 2);

                            milleDbStorage.SqlExecute(insertStatement2);
                            MilleMessage.LogHelper.LogInfo("Inserimento opzioni nella tabella user_opzioni completato con successo");
                        }
                    }   
                    catch { esito = "0"; failCode = "OPZFAIL"; throw; }
                }

                // Reached only after the users and user_opzioni blocks succeed.
                esito = "1";
            }
            catch (Exception ex)
            {
                MilleMessage.LogHelper.LogError(ex.Message, ex, "");
                // Rethrows after logging, so the caller of Show receives it. The finally block
                // still writes the log row first.
                throw ex;
            }
            finally
            {
                // Uses a separate connection so the log row is attempted even when the main block
                // failed. An exception here replaces any exception already propagating.
                using (MilleDbStorage milleDbStorageLog = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                {
                    //TABELLA LOG_ACCESSI
                    var milleMachineCode = Tools.RegistryGet(Tools.HKLM(), Tools.RegistryElvetiaKey() + "OPZIONI", "mcchn_idntfctr");
                    var userComputerName = Environment.MachineName;
                    // nomeuser, cognomeuser, ut_cf and userid must be present, or the indexer
                    // throws inside finally.
                    var userComment = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(userAttributes["nomeuser"]?.ToLower() ?? string.Empty) + " " + userAttributes["cognomeuser"]?.ToUpper() + " (" + userAttributes["ut_cf"] + ") (" + userAttributes["userid"] + ") ";

                    // The userid, cognome, nome and cf columns identify the creating user (null
                    // values quoted as ''); the new user appears only in descrizione.
                    var insertStatementLogAccessi = $"INSERT INTO log_accessi (userid, cognome, nome, cf, esito, macchina_id, nome_computer, operazione, descrizione, fail_code, applicazione) VALUES" +
                        $" ({ToQuote(_dataManager?.User?.IdMw?.IdStr)}, {ToQuote(_dataManager?.User?.Cognome)}, {ToQuote(_dataManager?.User?.Nome)}, {ToQuote(_dataManager?.User?.CodiceFiscale)}, {ToQuote(esito)}, {ToQuote(milleMachineCode)}, {ToQuote(userComputerName)}," +
                        $" 'NEW_USER', {ToQuote(userComment)}, {ToQuote(failCode)}, 'WIZARD')";
                    milleDbStorageLog.SqlExecute(insertStatementLogAccessi);

                    MilleMessage.LogHelper.LogInfo("Inserimento dati nella tabella log_accessi completato con successo"); 
                }
            }

            MilleMessage.LogHelper.LogInfo("Creazione nuovo utente completata con successo");
            return generatedId;
        }

        private static string ToQuote(string stringToQuote)
        {
            // Doubles single quotes and wraps the result in quotes, so O'Neil becomes 'O''Neil'.
            // Null yields '' (an empty SQL string, not NULL).
            return $"'{stringToQuote?.Replace("'", "''")}'";
        }

        private void AddAssociateUser(string idTitolare, string idAssociato, string tipoAssociato)
        {
            try
            {
                using (MilleDbStorage milleDbStorage = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                {
                    // The row goes to figure when the current user is the titolare, otherwise to
                    // figure_da_confermare. With no data manager the null user throws, and the
                    // catch below drops the row.
                    string tabellaAssociazioni = (DB_GetCurrentUser().IdMw.IdStr.Equals(idTitolare)) ? "figure" : "figure_da_confermare";
                    // A titolare type linked to a different id is stored as "S". Example: ("A",
                    // "B", "T") gives fi_funz "S"; ("A", "A", "T") keeps "T".
                    string funzAssociato = (tipoAssociato.IsTitolare() && !idAssociato.Equals(idTitolare)) ? "S" : tipoAssociato;

                    var insertStatement = $"INSERT INTO {tabellaAssociazioni} (ut_code, fi_medi, fi_funz) VALUES " +
                        $"({ToQuote(idAssociato)}, {ToQuote(idTitolare)}, {ToQuote(funzAssociato)}) ";

                    milleDbStorage.SqlExecute(insertStatement);
                }
            }
            catch (Exception) { }

        }

        private static void RegisterAddon(string addonId, string cfIntestatario, string activationCode)
        {
            // Registry path of the add-on under the Elvetia key. Nothing is written when that key
            // does not exist.
            string addonRegistryGateRootKey = $"{Tools.RegistryElvetiaKey()}Gestore_Invio_Ricezione\\JAMCLIENT\\ELEM_{addonId}";
            if (Tools.RegistryKeyExists(Tools.HKLM(), addonRegistryGateRootKey))
            {
                addonRegistryGateRootKey += @"\Conn\Users\" + cfIntestatario;
                // Inserts the CF after the first 9 characters: "ABCDEFGHIJK" with "XYZ" gives
                // "ABCDEFGHIXYZJK". A code shorter than 9 characters throws
                // ArgumentOutOfRangeException.
                Tools.RegistrySet(Tools.HKLM(), addonRegistryGateRootKey, "license_key", activationCode.Substring(0, 9) + cfIntestatario + activationCode.Substring(9));
                Tools.RegistrySet(Tools.HKLM(), addonRegistryGateRootKey, "tenabled", "1");
            }
        }

        private void SetCredentials(string cfUser, string idCredenziali, string[] credentialsValues, IMillewin dataManager)
        {
            // Positional values; any missing position gives null.
            string username = credentialsValues?.ElementAtOrDefault(0);
            string password = credentialsValues?.ElementAtOrDefault(1);
            string pin = credentialsValues?.ElementAtOrDefault(2);
            // The PIN counts as enabled whenever a third value exists, even an empty one.
            bool pinEnabled = pin != null;

            IUser user = DB_GetUserFromCF(cfUser);

            // Nothing is stored for a blank username, yet the log line below still reports the
            // credentials as saved.
            if (!string.IsNullOrWhiteSpace(username)) { EncryptedCredentialsWrapper.SetCredenziali(idCredenziali, pinEnabled, string.Empty, user, new Credenziali { Username = username, Password = password, Pincode = pin }, null, "_uid"); }

            MilleMessage.LogHelper.LogInfo("Credenziali " + idCredenziali + " salvate: " + username + " - ********" + (pinEnabled ? " - ********" : ""));
        }


        private IUser DB_GetCurrentUser()
        {
            // Returns null without a data manager; AddAssociateUser dereferences the result.
            if (_dataManager == null) { return null; }

            return _dataManager.User;
        }


        private string DB_GetCurrentRegion()
        {
            var query = "select chiave1 from elenco_tabelle where tabella = 'opzioni\\regione'";
            var list = _dataManager?.ExecuteSelect(query);

            // Returns the first row with quotes, CR and LF removed, or an empty string when there
            // is no data manager.
            return list != null ? list[0].Replace("\"", "").Replace("\r", "").Replace("\n", "") : string.Empty;
        }

        private IUser DB_GetUserFromCF(string cfUser)
        {
            // Requires a non-null _dataManager; the only caller runs after SALVA_CREDENZIALI
            // checks it.
            return _dataManager.GetProfessionistaByCf(cfUser);
        }


        /// <summary>
        /// Matches keys by prefix against each given action name. It returns a new dictionary, so
        /// callers can remove entries from _wizardEnqueuedActions while iterating the result.
        /// </summary>
        internal Dictionary<string, string> GetActionsOfType(params WizardAction[] actionTypes)
        {
            return _wizardEnqueuedActions.Where(a =>
            {
                foreach (var actionType in actionTypes) { if (a.Key.StartsWith(actionType.ToString())) return true; }
                return false;
            }).ToDictionary(a => a.Key, a => a.Value);
        }

        private void RemoveAction(WizardAction actionType, string optionName)
        {
            // Rebuilds the full queue key from type and option name through
            // MilleMessage.GetWizardActionKey.
            RemoveAction(MilleMessage.GetWizardActionKey(actionType, optionName));
        }

        private void RemoveAction(string actionKey)
        {
            _wizardEnqueuedActions.Remove(actionKey);
        }
    }



    /// <summary>
    /// Role tests accept either the long label or the one-letter code. string.Equals is ordinal and
    /// case-sensitive, and a null receiver throws NullReferenceException.
    /// </summary>
    internal static class MilleWizardExtensionMethods
    {
        internal static bool IsTitolare(this string tipoUtente)
        {
            return tipoUtente.Equals("Titolare") || tipoUtente.Equals("T");
        }

        internal static bool IsSostituto(this string tipoUtente)
        {
            return tipoUtente.Equals("Sostituto") || tipoUtente.Equals("S");
        }

        internal static bool IsCollaboratoreEsteso(this string tipoUtente)
        {
            return tipoUtente.Equals("Collaboratore con diritti estesi") || tipoUtente.Equals("I");
        }

        internal static bool IsCollaboratoreNonEsteso(this string tipoUtente)
        {
            return tipoUtente.Equals("Collaboratore") || tipoUtente.Equals("C");
        }

        internal static bool IsCollaboratoreOCollaboratoreEsteso(this string tipoUtente)
        {
            // True for both collaboratore kinds, whether given as label or code.
            return tipoUtente.Equals("Collaboratore") || tipoUtente.Equals("Collaboratore con diritti estesi") || tipoUtente.Equals("C") || tipoUtente.Equals("I");
        }

        /// <summary>
        /// Enum overloads compare against one TipoUtente member each.
        /// </summary>
        internal static bool IsTitolare(this TipoUtente tipoUtente)
        {
            return tipoUtente.Equals(TipoUtente.MEDICO_TITOLARE);
        }

        internal static bool IsSostituto(this TipoUtente tipoUtente)
        {
            return tipoUtente.Equals(TipoUtente.MEDICO_SOSTITUTO);
        }

        internal static bool IsCollaboratoreEsteso(this TipoUtente tipoUtente)
        {
            return tipoUtente.Equals(TipoUtente.COLLABORATORE_ESTESO);
        }

        internal static bool IsCollaboratoreNonEsteso(this TipoUtente tipoUtente)
        {
            return tipoUtente.Equals(TipoUtente.COLLABORATORE);
        }
        internal static bool IsCollaboratoreOCollaboratoreEsteso(this TipoUtente tipoUtente)
        {
            return tipoUtente.Equals(TipoUtente.COLLABORATORE) || tipoUtente.Equals(TipoUtente.COLLABORATORE_ESTESO);
        }
    }
}
