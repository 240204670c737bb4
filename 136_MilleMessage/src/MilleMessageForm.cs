/*
 * Builds each page of a step-by-step wizard that configures a new user, picking the page from the
 * message type and adding a title, text, input controls and navigation buttons to the form. Every
 * control writes its value into the form's queue of pending wizard actions, and later pages read
 * earlier answers back with GetEnqueuedValue, so the pages depend on being shown in order. The
 * user type chosen on the first page decides which fields, associations, add-on summaries and
 * credential forms the later pages show. When an answer changes, pages remove queued actions that
 * no longer apply, so the closing summary reflects only the current choices. Some pages also read
 * the database (region, ASL, user list) and a cloud service (registry data, add-ons).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Beans;
using DAO_BASE;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge;

namespace MilleMessage
{
    public partial class MilleMessage : Form
    {
        /// <summary>
        /// Renders one wizard page into the form. It uses the form's _pageIndex, _pageCount,
        /// _nextControlTop and queued actions, and each case adds its controls again every time it
        /// runs. The parameters array is not read in this body. Every case ends with
        /// AddWizardButtons, so the navigation buttons are always placed after the page's own
        /// fields.
        /// </summary>
        private void SetPageForWizardNewUser(MilleMessageType milleMessageType, params String[] parameters)
        {
            // Working values shared by the cases. Each case fills only the ones it needs, and an
            // empty string means the value is unknown, which makes several labels fall back to
            // generic wording.
            String cognomeUser = String.Empty;
            String nomeUser = String.Empty;
            String nominativoUser = String.Empty;
            String tipoUser = String.Empty;
            String regionFromDb = String.Empty;

            switch (milleMessageType)
            {
                case MilleMessageType.WIZARD_NEW_USER___TIPO_UTENTE:
                    {
                        // The heading shows progress from form state. For example, _pageIndex 1
                        // and _pageCount 8 give "Configurazione nuovo utente (1 di 8)". Every case
                        // repeats this line, so the counter stays in step whichever page is shown.
                        AddTitle(String.Format("Configurazione nuovo utente ({0} di {1})", _pageIndex, _pageCount), IconType.WIZARD);
                        // The tuple list turns a substring of the label into a link. Here the
                        // words "procedura guidata" in the welcome text are bound to an OPEN_URL
                        // action that opens a help page.
                        AddLabel(
                            String.Format("Benvenuto nella procedura guidata di configurazione di un nuovo utente Millewin."),
                            new List<ValueTuple<string, string>> {
                            new ValueTuple<string, string>("procedura guidata", "OPEN_URL=https://faq.gestionale.example/docs/wizard-nuovo-utente")
                            });

                        AddLabel(String.Empty);

                        AddPageAdvancement();

                        tipoUser = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "tipo_utente")?.ToString() ?? String.Empty;
                        // The region is read once, when the page is built. The selection callback
                        // below captures this value, so it uses the region known at build time and
                        // not a fresh read.
                        regionFromDb = DB_GetCurrentRegion();

                        AddLabel("TIPO DI UTENTE", false, false, true, true, true);

                        AddLabel("Scegli il tipo di utente da inserire:");

                        // Records the vertical position just below the type combo box, which is
                        // its top plus 21 plus CONTROLS_BOTTOM_PADDING. The callback rewinds the
                        // layout cursor to this point, so the controls it adds again sit directly
                        // under the combo box and not under controls it has just removed.
                        int nextControlTop = _nextControlTop + 21 + CONTROLS_BOTTOM_PADDING;
                        // Display names map to one-letter stored codes (T, S, C, I). There is no
                        // empty option and no preselected entry, and the control is not counted
                        // among the page elements. The callback rebuilds the dependent controls
                        // each time the selection changes.
                        AddComboBox(
                            WizardAction.SET_ATTRIBUTO_UTENTE, "tipo_utente", "Tipo utente",
                            new Dictionary<String, String> { { TITOLARE, "T" }, { SOSTITUTO, "S" }, { COLLABORATORE, "C" }, { COLLABORATORE_ESTESO, "I" } },
                            OptionToSelect: "", showInReport: false, includeEmptyOption: false, addToPageElementsPerPage: false, thisChangedCallback: delegate (Control _, String selectedItem)
                            {
                                // Before adding anything, the callback removes every control and
                                // action that depends on the type. Switching the type several
                                // times therefore never stacks duplicate labels, combo boxes or
                                // explanatory texts, and never leaves a contract or secretary
                                // option queued from a type that is no longer chosen.
                                RemoveWizardLabel(LBL_TIPO_DI_CONTRATTO);
                                RemoveWizardAction(WizardAction.SET_OPZIONE_DI_UTENTE, "contratto", true);
                                RemoveWizardLabel(LBL_DIRITTI_DEI_COLLABORATORI);
                                RemoveWizardAction(WizardAction.SET_OPZIONE_DI_UTENTE, "opzioni\\segretaria_estesa", true);
                                RemoveWizardRichTextBox("COLLABORATORE CON DIRITTI ESTESI");
                                RemoveWizardRichTextBox("COLLABORATORE");

                                // Rewinding here must happen after the removals and before the
                                // Show calls, otherwise the new controls would be placed below the
                                // space left by the old ones.
                                _nextControlTop = nextControlTop;

                                // The type checks are separate if statements, not else-if. Each
                                // branch adds only the controls for its own type and then presets
                                // any defaults.
                                if (selectedItem.IsTitolare())
                                {
                                    ShowTipoDiContratto(selectedItem, regionFromDb);
                                    ShowDirittiDeiCollaboratori(selectedItem);
                                    ComboBox contrattoComboBox = GetControl(WizardAction.SET_OPZIONE_DI_UTENTE, "contratto") as ComboBox;
                                    if (contrattoComboBox != null)
                                    {
                                        // The contract is preselected by its display text. If that
                                        // text is missing, IndexOf returns -1, and a ComboBox
                                        // treats SelectedIndex -1 as "no selection", so nothing is
                                        // chosen and no exception is thrown.
                                        contrattoComboBox.SelectedIndex = contrattoComboBox.Items.IndexOf("Medico di medicina Generale");
                                    }
                                }

                                if (selectedItem.IsSostituto())
                                {
                                    ShowTipoDiContratto(selectedItem, regionFromDb);
                                    ShowDirittiDeiCollaboratori(selectedItem);
                                    ComboBox contrattoComboBox = GetControl(WizardAction.SET_OPZIONE_DI_UTENTE, "contratto") as ComboBox;
                                    if (contrattoComboBox != null)
                                    {
                                        // A substitute's default contract depends on the region
                                        // code read at build time. Codes "060" and "090" each
                                        // choose a specific entry, and any other code, including
                                        // an empty one, falls back to "Medico di medicina
                                        // Generale".
                                        contrattoComboBox.SelectedIndex = contrattoComboBox.Items.IndexOf(
                                            regionFromDb.Equals("060") ? "Medico di Continuità Assistenziale" :
                                            regionFromDb.Equals("090") ? "Altra specializzazione" :
                                            "Medico di medicina Generale");
                                    }
                                }

                                if (selectedItem.IsCollaboratoreEsteso())
                                {
                                    ShowRtfCollaboratoreEsteso();
                                }

                                if (selectedItem.IsCollaboratoreNonEsteso())
                                {
                                    ShowRtfCollaboratore();
                                }

                                // These run after the branches for every type. The contract combo
                                // box is disabled for both collaborator types, and the
                                // extended-secretary option is enabled only for a titolare.
                                // GetControl finds the controls just added by the Show calls.
                                GetControl(WizardAction.SET_OPZIONE_DI_UTENTE, "contratto").Enabled = !selectedItem.IsCollaboratoreOCollaboratoreEsteso();
                                GetControl(WizardAction.SET_OPZIONE_DI_UTENTE, "opzioni\\segretaria_estesa").Enabled = selectedItem.IsTitolare();
                            }, maxControlWidth: 320);

                        AddWizardButtons();
                    }
                    break;

                case MilleMessageType.WIZARD_NEW_USER___DATI_IDENTIFICATIVI:
                    {
                        // The identification page collects the fiscal code and, when the rules
                        // below require it, a group code.
                        AddTitle(String.Format("Configurazione nuovo utente ({0} di {1})", _pageIndex, _pageCount), IconType.WIZARD);
                        AddPageAdvancement();
                        AddLabel("DATI IDENTIFICATIVI", false, false, true, true, true);
                        AddLabel("Inserisci i dati identificativi del nuovo utente:");

                        tipoUser = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "tipo_utente")?.ToString() ?? String.Empty;
                        // Decides where the cloud check happens. When the registry service
                        // requires cloud authentication, a titolare must give a group code
                        // verified on the cloud. Otherwise the titolare's fiscal code itself is
                        // verified on the cloud. For a substitute or collaborator both flags are
                        // false, so no cloud check is added.
                        bool ASSO_IsRequired = REG_IsCloudAuthenticationRequiredForService_ANAGRAFICA(_dataManager);
                        bool ASSO_CFIsRequired = tipoUser.IsTitolare() && !ASSO_IsRequired;
                        bool ASSO_GroupCodeIsRequired = tipoUser.IsTitolare() && ASSO_IsRequired;
                        // Snapshot of the fiscal code as it was when the page was built. The
                        // change callback compares the edited value against this fixed value, not
                        // against the previous keystroke.
                        String oldCodiceFiscaleUser = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "ut_cf")?.ToString() ?? String.Empty;

                        // The fiscal code must pass a syntax check and must not already exist in
                        // the database. The third requirement is either the cloud check or NONE,
                        // so the array always has three entries.
                        AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, "ut_cf", "Codice fiscale (obbligatorio)", String.Empty, enabled: true, showInReport: false, characterCasing: CharacterCasing.Upper, readOnly: false, addToPageElementsPerPage: true, false, false, null, null, delegate (Control thisControl, String uselessParam)
                        {
                            // Reads the fiscal code now held in the queue, so the comparison below
                            // uses the value actually stored for the action.
                            String newValue = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "ut_cf")?.ToString() ?? String.Empty;

                            // se esiste in archivio un CF_ORIGINALE e se esiste il nuovo CF e se il nuovo CF è diverso da CF_ORIGINALE allora cancella tutte le azioni inserite ad eccezione di
                            // WizardAction.SET_ATTRIBUTO_UTENTE#'tipo_utente'
                            // WizardAction.SET_OPZIONE_DI_UTENTE#'contratto'
                            // WizardAction.SET_OPZIONE_DI_UTENTE#'opzioni\segretaria_estesa'
                            // WizardAction.SET_ATTRIBUTO_UTENTE#'ut_cf'

                            if (!String.IsNullOrWhiteSpace(oldCodiceFiscaleUser)
                             && !String.IsNullOrWhiteSpace(newValue)
                             && !oldCodiceFiscaleUser.Equals(newValue))
                            {
                                // The keys are copied with ToList before the loop, so the removals
                                // don't change the collection being enumerated. Example: the
                                // queued code was A and the user types B, so everything entered on
                                // later pages is dropped and only the four listed actions stay. If
                                // either value is blank or they are equal, nothing is removed.
                                List<String> actionKeysToBeRemoved = _wizardEnqueuedActions.Keys.Where(
                                    i => !i.Equals(GetWizardActionKey(WizardAction.SET_ATTRIBUTO_UTENTE, "tipo_utente"))
                                      && !i.Equals(GetWizardActionKey(WizardAction.SET_OPZIONE_DI_UTENTE, "contratto"))
                                      && !i.Equals(GetWizardActionKey(WizardAction.SET_OPZIONE_DI_UTENTE, "opzioni\\segretaria_estesa"))
                                      && !i.Equals(GetWizardActionKey(WizardAction.SET_ATTRIBUTO_UTENTE, "ut_cf"))).ToList();

                                foreach (String actionKeyToBeRemoved in actionKeysToBeRemoved)
                                {
                                    RemoveWizardAction(actionKeyToBeRemoved);
                                }
                            }
                        }, new WizardFieldRequirement[] { WizardFieldRequirement.VERIFY_FISCAL_CODE_SINTAX, WizardFieldRequirement.VERIFY_DUPLICATE_FISCAL_CODE_IN_DB, ASSO_CFIsRequired ? WizardFieldRequirement.VERIFY_FISCAL_CODE_ON_ASSO : WizardFieldRequirement.NONE });

                        // The group code field appears only for a titolare when cloud
                        // authentication is required. In every other case its queued action is
                        // removed, so a value entered on an earlier pass, before the type or
                        // setting changed, does not reach the summary or get saved.
                        if (ASSO_GroupCodeIsRequired)
                        {
                            // The group code must be exactly 7 characters and must be recognised
                            // as a user on the cloud service.
                            AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, "userid", "Codice di Medicina di Gruppo (obbligatorio)", String.Empty, enabled: true, showInReport: false, characterCasing: CharacterCasing.Normal, readOnly: false, addToPageElementsPerPage: true, false, false, null, null, null, new WizardFieldRequirement[] { WizardFieldRequirement.VERIFY_LENGHT_7, WizardFieldRequirement.VERIFY_USER_ON_ASSO });
                        }
                        else
                        {
                            RemoveWizardAction(WizardAction.SET_ATTRIBUTO_UTENTE, "userid");
                        }

                        AddWizardButtons();
                    }
                    break;

                case MilleMessageType.WIZARD_NEW_USER___DATI_ANAGRAFICI:
                    {
                        // The registry-data page asks for title, name, surname and birth date,
                        // prefilled from the cloud for a titolare.
                        AddTitle(String.Format("Configurazione nuovo utente ({0} di {1})", _pageIndex, _pageCount), IconType.WIZARD);
                        AddPageAdvancement();
                        AddLabel("DATI ANAGRAFICI", false, false, true, true, true);

                        tipoUser = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "tipo_utente")?.ToString() ?? String.Empty;
                        // Only a titolare is looked up in the cloud, using the fiscal code and the
                        // group code. The group code may be empty when the identification page did
                        // not ask for it.
                        if (tipoUser.IsTitolare())
                        {
                            // Per un utente titolare si prova a recuperare i dati anagrafici del nuovo utente

                            String cf = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "ut_cf")?.ToString() ?? String.Empty;
                            String codmg = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "userid")?.ToString() ?? String.Empty;
                            Dictionary<String, String> userDataFromCloud = ASSO_GetUserDataFromCloud(cf, codmg, _dataManager);
                            // Missing keys give empty strings, so the name fields start blank
                            // instead of throwing KeyNotFoundException.
                            cognomeUser = userDataFromCloud.ContainsKey("cognomeuser") ? userDataFromCloud["cognomeuser"] : String.Empty;
                            nomeUser = userDataFromCloud.ContainsKey("nomeuser") ? userDataFromCloud["nomeuser"] : String.Empty;
                            // Builds the display name as title-cased first name plus upper-case
                            // surname. For example, "MARIO" and "rossi" give "Mario ROSSI". If
                            // both are empty the result is a single space, which the whitespace
                            // test on the next line treats as no name.
                            nominativoUser = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(nomeUser?.ToLower() ?? String.Empty) + " " + cognomeUser?.ToUpper();
                        }

                        String labelStr1 = !String.IsNullOrWhiteSpace(nominativoUser) ? "di " + nominativoUser : "del nuovo utente";
                        // A titolare is asked to check and complete data that may be prefilled.
                        // Other types are asked to enter it, so their label never names the user.
                        String labelStr2 = tipoUser.IsTitolare() ? String.Format("Verifica e completa i dati anagrafici {0}.", labelStr1) : String.Format("Inserisci i dati anagrafici del nuovo utente.");
                        // Points the user to the screen where the optional fields can be edited
                        // later. Either collaborator type is sent to the user screen, and any
                        // other type to the doctor screen.
                        String thisModuleName = tipoUser.IsCollaboratoreOCollaboratoreEsteso() ? "Utente -> Dati personali" : "Medico -> Dati personali";
                        AddLabel(
                            labelStr2 + Environment.NewLine + Environment.NewLine + NON_MANDATORY_FIELDS + " ''" + thisModuleName + "''." + Environment.NewLine + Environment.NewLine,
                            new List<ValueTuple<string, string>> {
                            new ValueTuple<string, string>(thisModuleName, "OPEN_URL=https://faq.gestionale.example/docs/modifica-dati")
                            });
                        // The title field gets a help link only for non-collaborators, and it must
                        // be shorter than 11 characters. It is not counted among the page
                        // elements.
                        AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, "qualifica", "Titolo", String.Empty, enabled: true, showInReport: false, characterCasing: CharacterCasing.Normal, readOnly: false, addToPageElementsPerPage: false, false, false,
                            extraActions: tipoUser.IsCollaboratoreOCollaboratoreEsteso() ? null : new List<ValueTuple<string, string, int>> { new ValueTuple<string, string, int>("Titolo", "OPEN_URL=https://faq.gestionale.example/docs/info-titolo", 1) }, null, null,
                            new WizardFieldRequirement[] { WizardFieldRequirement.VERIFY_LENGHT_LESS_THAN_11 });
                        // Name and surname are added to the page elements, and their labels mark
                        // them as mandatory. They are prefilled with the cloud values for a
                        // titolare and start empty for other types.
                        AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, "nomeuser", "Nome (obbligatorio)", nomeUser, enabled: true, showInReport: false, characterCasing: CharacterCasing.Normal, readOnly: false, addToPageElementsPerPage: true);
                        AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, "cognomeuser", "Cognome (obbligatorio)", cognomeUser, enabled: true, showInReport: false, characterCasing: CharacterCasing.Normal, readOnly: false, addToPageElementsPerPage: true);
                        // The birth date starts at DateTime.MinValue with showValueInControl
                        // false, so the initial value is not displayed.
                        AddDateTimePicker(WizardAction.SET_ATTRIBUTO_UTENTE, "nascita", "Data di nascita", DateTime.MinValue, enabled: true, showValueInReportLabel: false, showValueInControl: false, addToPageElementsPerPage: false);

                        AddWizardButtons();
                    }
                    break;

                case MilleMessageType.WIZARD_NEW_USER___DATI_PERSONALI:
                    {
                        AddTitle(String.Format("Configurazione nuovo utente ({0} di {1})", _pageIndex, _pageCount), IconType.WIZARD);
                        AddPageAdvancement();
                        AddLabel("DATI PERSONALI", false, false, true, true, true);

                        // From this page on, the display name comes from session data and no
                        // longer from the cloud lookup.
                        nominativoUser = GetNominativoFromSessionData();
                        tipoUser = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "tipo_utente")?.ToString() ?? String.Empty;
                        String labelStr1 = tipoUser.IsTitolare() ? String.Format("Verifica e completa i dati personali di {0}.", nominativoUser) : String.Format("Inserisci i dati personali del nuovo utente.");
                        String thisModuleName = tipoUser.IsCollaboratoreOCollaboratoreEsteso() ? "Utente -> Dati personali" : "Medico -> Dati personali";
                        AddLabel(
                            labelStr1 + Environment.NewLine + Environment.NewLine + NON_MANDATORY_FIELDS + " ''" + thisModuleName + "''." + Environment.NewLine + Environment.NewLine,
                            new List<ValueTuple<string, string>> {
                            new ValueTuple<string, string>("dati personali", "OPEN_URL=https://faq.gestionale.example/docs/info-dati"),
                            new ValueTuple<string, string>(thisModuleName, "OPEN_URL=https://faq.gestionale.example/docs/modifica-dati")
                            });

                        // A region stored in the database cannot be changed here. It is shown
                        // read-only under its display name, found by reverse lookup in
                        // WIZARD_NEW_USER_REGIONS. First throws InvalidOperationException unless
                        // some entry's value equals the stored code, so the stored code must be
                        // one of the dictionary's values.
                        regionFromDb = DB_GetCurrentRegion();
                        if (!String.IsNullOrWhiteSpace(regionFromDb))
                        {
                            // Stored as REMEMBER_CHOICE under "regione". The add-on page later
                            // uses this queued value as a key into WIZARD_NEW_USER_REGIONS, so the
                            // value must be one of the dictionary's keys.
                            AddTextBox(WizardAction.REMEMBER_CHOICE, key: "regione", display: "Regione (non modificabile)", value: WIZARD_NEW_USER_REGIONS.First(i => i.Value.Equals(regionFromDb)).Key, enabled: true, showInReport: false, characterCasing: CharacterCasing.Normal, readOnly: true, addToPageElementsPerPage: true);
                        }
                        else
                        {
                            // With no region in the database, the user picks one from the full
                            // region list, and the choice is mandatory.
                            AddComboBox(WizardAction.REMEMBER_CHOICE, "regione", "Regione (obbligatorio)", WIZARD_NEW_USER_REGIONS, string.Empty, true, false, false, true, null, 250);
                        }

                        String currentAslFromDB = DB_GetCurrentAsl();
                        // The ASL is prefilled from the database and must be exactly 3 numeric
                        // characters.
                        AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, key: "ut_usl", display: "ASL (obbligatorio)", value: currentAslFromDB, true, false, CharacterCasing.Normal, false, true, false, false, null, null, null, new WizardFieldRequirement[] { WizardFieldRequirement.VERIFY_LENGHT_3, WizardFieldRequirement.IS_NUMERIC });
                        AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, key: "distretto_usl", display: "Distretto", String.Empty, true, false, CharacterCasing.Normal, false, false);
                        AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, key: "ut_pi", display: "Partita IVA", String.Empty, true, false, CharacterCasing.Normal, false, false);

                        // Regional code, register data and professional titles exist only for
                        // non-collaborators. For collaborators their queued actions are removed,
                        // so values entered while a doctor type was selected are not saved.
                        if (!tipoUser.IsCollaboratoreOCollaboratoreEsteso())
                        {
                            AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, key: "codice_regionale", display: "Codice regionale", String.Empty, true, false, CharacterCasing.Normal, false, false);
                            // The register province is forced to upper case and must be two
                            // non-numeric characters. It is stored as a user option, not as a user
                            // attribute.
                            AddTextBox(WizardAction.SET_OPZIONE_DI_UTENTE, key: "provincia_iscrizione_albo", display: "Albo provincia", String.Empty, true, false, CharacterCasing.Upper, false, false, false, false, null, null, null, new WizardFieldRequirement[] { WizardFieldRequirement.IS_NOT_NUMERIC, WizardFieldRequirement.VERIFY_LENGHT_2 });
                            AddTextBox(WizardAction.SET_OPZIONE_DI_UTENTE, key: "numero_iscrizione_albo", display: "Albo N° iscrizione", String.Empty, true, false, CharacterCasing.Normal, false, false);
                            AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, key: "ut_tp", display: "Titoli professionali", String.Empty, true, false, CharacterCasing.Normal, false, false);
                        }
                        else
                        {
                            RemoveWizardAction(WizardAction.SET_ATTRIBUTO_UTENTE, "codice_regionale");
                            RemoveWizardAction(WizardAction.SET_OPZIONE_DI_UTENTE, "provincia_iscrizione_albo");
                            RemoveWizardAction(WizardAction.SET_OPZIONE_DI_UTENTE, "numero_iscrizione_albo");
                            RemoveWizardAction(WizardAction.SET_ATTRIBUTO_UTENTE, "ut_tp");
                        }

                        // For a titolare, the group code and activation code are collected here,
                        // prefilled from the cloud.
                        if (tipoUser.IsTitolare())
                        {
                            // Si tratta SICURAMENTE di un utente titolare: non può essere un sostituto o un collaboratore
                            // Si aggiunge il flag Groupcode (o Groupcode + Cod Attivazione)

                            String cf = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "ut_cf")?.ToString() ?? String.Empty;
                            String codmg = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "userid")?.ToString() ?? String.Empty;
                            // The cloud is queried again with the current fiscal code and group
                            // code, because the fiscal code may have changed since the registry
                            // page was built.
                            Dictionary<String, String> userDataFromCloud = ASSO_GetUserDataFromCloud(cf, codmg, _dataManager);

                            // If cloud authentication is required, the group code was already
                            // asked for and verified on the identification page, so it is not
                            // repeated here.
                            if (!REG_IsCloudAuthenticationRequiredForService_ANAGRAFICA(_dataManager))
                            {
                                // A group code that comes from the cloud is shown read-only and
                                // labelled as not editable. Without one the field is empty,
                                // editable and limited to 7 characters.
                                AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, key: "userid", display: "Codice di Medicina di Gruppo" + (userDataFromCloud.ContainsKey("userid") ? " (non modificabile)" : ""), value: userDataFromCloud.ContainsKey("userid") ? userDataFromCloud["userid"] : String.Empty, true, false, CharacterCasing.Normal, readOnly: userDataFromCloud.ContainsKey("userid"), false, false, false, null, null, null, new WizardFieldRequirement[] { WizardFieldRequirement.VERIFY_LENGHT_7 });
                            }
                            // Likewise, an activation code from the cloud is read-only. Otherwise
                            // the field is labelled mandatory, added to the page elements and
                            // checked with VERIFY_MW_ACTIVATION_CODE.
                            AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, key: "mw_attivazione", display: "Codice attivazione (" + (userDataFromCloud.ContainsKey("mw_attivazione") ? "non modificabile" : "obbligatorio") + ")", value: userDataFromCloud.ContainsKey("mw_attivazione") ? userDataFromCloud["mw_attivazione"] : String.Empty, true, false, CharacterCasing.Normal, readOnly: userDataFromCloud.ContainsKey("mw_attivazione"), true, false, false, null, null, null, new WizardFieldRequirement[] { WizardFieldRequirement.VERIFY_MW_ACTIVATION_CODE });
                        }
                        else
                        {
                            // For non-titolari both codes are removed from the queue, so values
                            // entered under an earlier type choice are dropped.
                            RemoveWizardAction(WizardAction.SET_ATTRIBUTO_UTENTE, "userid");
                            RemoveWizardAction(WizardAction.SET_ATTRIBUTO_UTENTE, "mw_attivazione");
                        }

                        AddWizardButtons();
                    }
                    break;

                case MilleMessageType.WIZARD_NEW_USER___RECAPITI:
                    {
                        // The contacts page asks for address and contact details, each validated
                        // according to its kind.
                        AddTitle(String.Format("Configurazione nuovo utente ({0} di {1})", _pageIndex, _pageCount), IconType.WIZARD);
                        AddPageAdvancement();
                        AddLabel("RECAPITI", false, false, true, true, true);

                        tipoUser = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "tipo_utente")?.ToString() ?? String.Empty;
                        nominativoUser = GetNominativoFromSessionData();
                        String thisModuleName = tipoUser.IsCollaboratoreOCollaboratoreEsteso() ? "Utente -> Dati personali" : "Medico -> Dati personali";
                        // Uses MISSING_FIELDS where the personal-data pages use
                        // NON_MANDATORY_FIELDS, still pointing to the screen where these fields
                        // can be edited later.
                        AddLabel(
                            String.Format("Inserisci i recapiti di {0}.", nominativoUser) + Environment.NewLine + Environment.NewLine + MISSING_FIELDS + " ''" + thisModuleName + "''." + Environment.NewLine + Environment.NewLine,
                            new List<ValueTuple<string, string>> {
                            new ValueTuple<string, string>(thisModuleName, "OPEN_URL=https://faq.gestionale.example/docs/modifica-dati")
                            });

                        AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, key: "indirizzo", display: "Indirizzo", String.Empty, true, false, CharacterCasing.Normal, false, false);
                        AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, key: "civico", display: "Numero civico", String.Empty, true, false, CharacterCasing.Normal, false, false);
                        // The city must pass VERIFY_ISTAT_CODE.
                        AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, key: "citta", display: "Città", String.Empty, true, false, CharacterCasing.Normal, false, false, false, false, null, null, null, new WizardFieldRequirement[] { WizardFieldRequirement.VERIFY_ISTAT_CODE });
                        // The postal code must be numeric and exactly 5 characters long.
                        AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, key: "cap", display: "CAP", String.Empty, true, false, CharacterCasing.Normal, false, false, false, false, null, null, null, new WizardFieldRequirement[] { WizardFieldRequirement.IS_NUMERIC, WizardFieldRequirement.VERIFY_LENGHT_5 });
                        // The province code is upper-cased and must be two non-numeric characters.
                        AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, key: "provincia", display: "Sigla Provincia", String.Empty, true, false, CharacterCasing.Upper, false, false, false, false, null, null, null, new WizardFieldRequirement[] { WizardFieldRequirement.IS_NOT_NUMERIC, WizardFieldRequirement.VERIFY_LENGHT_2 });
                        AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, key: "telefono", display: "Telefono", String.Empty, true, false, CharacterCasing.Normal, false, false, false, false, null, null, null, new WizardFieldRequirement[] { WizardFieldRequirement.VERIFY_PHONE_NUMBER });
                        AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, key: "tel_cell", display: "Cellulare", String.Empty, true, false, CharacterCasing.Normal, false, false, false, false, null, null, null, new WizardFieldRequirement[] { WizardFieldRequirement.VERIFY_MOBILE_NUMBER });
                        AddTextBox(WizardAction.SET_ATTRIBUTO_UTENTE, key: "email", display: "E-mail", String.Empty, true, false, CharacterCasing.Normal, false, false, false, false, null, null, null, new WizardFieldRequirement[] { WizardFieldRequirement.VERIFY_EMAIL_ADDRESS });
                        // The certified e-mail address is stored as a user option, while the other
                        // contact fields are user attributes.
                        AddTextBox(WizardAction.SET_OPZIONE_DI_UTENTE, key: "pec", display: "PEC", String.Empty, true, false, CharacterCasing.Normal, false, false, false, false, null, null, null, new WizardFieldRequirement[] { WizardFieldRequirement.VERIFY_PEC_ADDRESS });

                        AddWizardButtons();
                    }
                    break;

                case MilleMessageType.WIZARD_NEW_USER___ASSOCIATI:
                    {
                        // The associations page lists existing users whom the new user can be
                        // linked to.
                        AddTitle(String.Format("Configurazione nuovo utente ({0} di {1})", _pageIndex, _pageCount), IconType.WIZARD);
                        AddPageAdvancement();
                        AddLabel("UTENTI ASSOCIATI", false, false, true, true, true);

                        nominativoUser = GetNominativoFromSessionData();
                        String cfUser = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "ut_cf")?.ToString() ?? String.Empty;
                        tipoUser = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "tipo_utente")?.ToString() ?? String.Empty;
                        // Chooses one of three instructions: a titolare picks titolari,
                        // substitutes and collaborators; a substitute picks titolari to stand in
                        // for; any other type picks titolari to collaborate with.
                        String part1 = tipoUser.IsTitolare() ? String.Format("Scegli i titolari, sostituti e collaboratori associati di {0}", nominativoUser) : tipoUser.IsSostituto() ? String.Format("Scegli a quali titolari {0} sarà associato come sostituto", nominativoUser) : String.Format("Scegli a quali titolari {0} sarà associato come collaboratore", nominativoUser);
                        String part2 = tipoUser.IsTitolare() ? String.Format("NB: al primo accesso a Millewin verrà chiesto a {0} e a ciascuno dei titolari selezionati di confermare (o rifiutare) l'associazione", nominativoUser) : String.Format("NB: al primo accesso a Millewin verrà chiesto a ciascuno dei titolari selezionati di confermare (o rifiutare) l'associazione");
                        AddLabel(
                            part1 + Environment.NewLine + Environment.NewLine + part2,
                            new List<ValueTuple<string, string>> {
                            new ValueTuple<string, string>("associati", "OPEN_URL=https://faq.gestionale.example/docs/diritti-associati"),
                            new ValueTuple<string, string>("associato", "OPEN_URL=https://faq.gestionale.example/docs/diritti-associati")
                            });

                        // The user list comes from the database and feeds all three sections
                        // below.
                        List<User> users = DB_GetUsersList(overcome: true);

                        if (users.Equals(null))
                        {
                            AddLabel("Nessun altro utente presente in archivio.");
                            AddLabel(String.Empty);
                        }
                        else
                        {
                            // Lista utenti TITOLARE
                            AddLabel("TITOLARI", true, true, true, false, false);
                            // Excludes the new user, matched by fiscal code, keeps titolari only,
                            // and sorts by first name ascending, then surname descending. If the
                            // sequence were null, Count would give null and the > 0 test would be
                            // false, which leads to the "none found" label.
                            var usersTitolari = users?.Where(u => !cfUser.Equals(u.CodiceFiscale) && u.Tipo.IsTitolare()).OrderBy(n => n.Nome).ThenByDescending(n => n.Cognome);
                            if (usersTitolari?.Count() > 0)
                            {
                                // A "select all" check box. Its callback sets every check box in
                                // the panel whose Name starts with "ASSOCIA_UTENTE_TITOLARE" to
                                // its own state. It relies on the per-user check boxes being named
                                // with that prefix.
                                AddCheckBox(WizardAction.REMEMBER_CHOICE, "seleziona_check_associati_per_titolari", "Seleziona tutti", false, value: null, context: null, showValueInReportLabel: true, showValueInControl: true, addToPageElementsPerPage: false, showRightLineInCheckBox: true, thisCheckedChangedCallback: delegate (Control thisControl, Boolean _)
                                {
                                    pnlBody.Controls.OfType<CheckBox>().Where(c => c.Name.StartsWith("ASSOCIA_UTENTE_TITOLARE")).ToList().ForEach(c => c.Checked = ((CheckBox)thisControl).Checked);
                                });

                                foreach (User u in usersTitolari)
                                {
                                    // Association key is the new user's fiscal code, the other
                                    // user's IdEsa and the other user's fiscal code, joined by
                                    // '#', for example "X#12#Y". The add-on page later splits the
                                    // key on '#' to get the titolare's fiscal code back.
                                    AddCheckBox(WizardAction.ASSOCIA_UTENTE_TITOLARE, cfUser + "#" + u.IdMw.IdEsa + "#" + u.CodiceFiscale, String.Format("{0} {1} ({2})", CultureInfo.InvariantCulture.TextInfo.ToTitleCase(u.Nome.ToLower()), u.Cognome?.ToUpper(), u.Tipo), false, value: null, context: null, showValueInReportLabel: true, showValueInControl: false, addToPageElementsPerPage: true, showRightLineInCheckBox: false, thisCheckedChangedCallback: null);
                                }
                            }
                            else
                            {
                                AddLabel("Nessun medico titolare presente in archivio.");
                                AddLabel(String.Empty);
                            }

                            // Substitutes and collaborators are offered only to a new titolare.
                            // Other types can link only to titolari, so the else branch removes
                            // any select-all choices and associations queued while the type was
                            // titolare.
                            if (tipoUser.IsTitolare())
                            {
                                // Lista utenti SOSTITUTO
                                AddLabel("SOSTITUTI", true, true, true, false, false);
                                var usersSostituti = users?.Where(u => !cfUser.Equals(u.CodiceFiscale) && u.Tipo.IsSostituto()).OrderBy(n => n.Nome).ThenByDescending(n => n.Cognome);
                                if (usersSostituti?.Count() > 0)
                                {
                                    AddCheckBox(WizardAction.REMEMBER_CHOICE, "seleziona_check_associati_per_sostituti", "Seleziona tutti", false, value: null, context: null, showValueInReportLabel: true, showValueInControl: true, addToPageElementsPerPage: false, showRightLineInCheckBox: true, thisCheckedChangedCallback: delegate (Control thisControl, Boolean _)
                                    {
                                        // Same select-all mechanism for the substitute check
                                        // boxes, matched by name prefix.
                                        pnlBody.Controls.OfType<CheckBox>().Where(c => c.Name.StartsWith("ASSOCIA_UTENTE_SOSTITUTO")).ToList().ForEach(c => c.Checked = ((CheckBox)thisControl).Checked);
                                    });

                                    foreach (User u in usersSostituti)
                                    {
                                        AddCheckBox(WizardAction.ASSOCIA_UTENTE_SOSTITUTO, cfUser + "#" + u.IdMw.IdEsa + "#" + u.CodiceFiscale, String.Format("{0} {1} ({2})", CultureInfo.InvariantCulture.TextInfo.ToTitleCase(u.Nome.ToLower()), u.Cognome?.ToUpper(), u.Tipo), false, value: null, context: null, showValueInReportLabel: true, showValueInControl: false, addToPageElementsPerPage: true, showRightLineInCheckBox: false, thisCheckedChangedCallback: null);
                                    }
                                }
                                else
                                {
                                    AddLabel("Nessun medico sostituto presente in archivio.");
                                    AddLabel(String.Empty);
                                }

                                // Lista utenti COLLABORATORE
                                // Lista utenti COLLABORATORE_ESTESO
                                AddLabel("COLLABORATORI", true, true, true, false, false);
                                // Both collaborator types are listed in one section.
                                var usersCollaboratori = users?.Where(u => !cfUser.Equals(u.CodiceFiscale) && u.Tipo.IsCollaboratoreOCollaboratoreEsteso()).OrderBy(n => n.Nome).ThenByDescending(n => n.Cognome);
                                if (usersCollaboratori?.Count() > 0)
                                {
                                    AddCheckBox(WizardAction.REMEMBER_CHOICE, "seleziona_check_associati_per_collaboratori", "Seleziona tutti", false, value: null, context: null, showValueInReportLabel: true, showValueInControl: true, addToPageElementsPerPage: false, showRightLineInCheckBox: true, thisCheckedChangedCallback: delegate (Control thisControl, Boolean _)
                                    {
                                        // Selects or clears every collaborator check box. The
                                        // prefix also matches the extended-collaborator entries,
                                        // because they share the same action type.
                                        pnlBody.Controls.OfType<CheckBox>().Where(c => c.Name.StartsWith("ASSOCIA_UTENTE_COLLABORATORE")).ToList().ForEach(c => c.Checked = ((CheckBox)thisControl).Checked);
                                    });

                                    foreach (User u in usersCollaboratori)
                                    {
                                        // The label states whether each user is an extended or a
                                        // plain collaborator instead of printing the raw type
                                        // code.
                                        AddCheckBox(WizardAction.ASSOCIA_UTENTE_COLLABORATORE, cfUser + "#" + u.IdMw.IdEsa + "#" + u.CodiceFiscale, CultureInfo.InvariantCulture.TextInfo.ToTitleCase(u.Nome.ToLower()) + " " + u.Cognome?.ToUpper() + " (" + (u.Tipo.IsCollaboratoreEsteso() ? COLLABORATORE_ESTESO : COLLABORATORE) + ")", false, value: null, context: null, showValueInReportLabel: true, showValueInControl: false, addToPageElementsPerPage: true, showRightLineInCheckBox: false, thisCheckedChangedCallback: null);
                                    }
                                }
                                else
                                {
                                    AddLabel("Nessun collaboratore presente in archivio.");
                                    AddLabel(String.Empty);
                                }
                            }
                            else
                            {
                                RemoveWizardAction(WizardAction.REMEMBER_CHOICE, "seleziona_check_associati_per_sostituti");
                                RemoveWizardAction(WizardAction.REMEMBER_CHOICE, "seleziona_check_associati_per_collaboratori");
                                RemoveWizardActionsOfType(WizardAction.ASSOCIA_UTENTE_SOSTITUTO);
                                RemoveWizardActionsOfType(WizardAction.ASSOCIA_UTENTE_COLLABORATORE);
                            }
                        }

                        AddWizardButtons();
                    }
                    break;

                case MilleMessageType.WIZARD_NEW_USER___ADDON_ATTIVI:
                    {
                        // The add-on page shows the available project add-ons, a substitute's
                        // settings and the credential forms the add-ons need.
                        AddTitle(String.Format("Configurazione nuovo utente ({0} di {1})", _pageIndex, _pageCount), IconType.WIZARD);
                        AddPageAdvancement();

                        // Each add-on tuple has seven fields; only codice, descrizione and
                        // scadenza are used on this page.
                        List<(String codice, String descrizione, String dato3, String dato4, String scadenza, String dato6, String dato7)> addonList = new List<(String codice, String descrizione, String dato3, String dato4, String scadenza, String dato6, String dato7)>();

                        nominativoUser = GetNominativoFromSessionData();
                        String cfUser = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "ut_cf")?.ToString() ?? String.Empty;
                        tipoUser = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "tipo_utente")?.ToString() ?? String.Empty;
                        // A titolare's add-ons are read for that titolare's own fiscal code. For
                        // other types, the add-ons of every titolare ticked on the associations
                        // page are combined, so the same code may appear more than once.
                        if (tipoUser.IsTitolare())
                        {
                            addonList = ASSO_GetAddonListFromCloud(cfUser, _dataManager);
                        }
                        else
                        {
                            foreach (String key in GetWizardActionsOfType(WizardAction.ASSOCIA_UTENTE_TITOLARE).Keys)
                            {
                                // NOTA! Sono gli associati dell'utente definito nel wizard (anche in caso di sostituto o collaboratore)
                                String cfTitolareAssociato = key.Split('#')[2];
                                addonList.AddRange(
                                    ASSO_GetAddonListFromCloud(cfTitolareAssociato, _dataManager)
                                );
                            }
                        }

                        if (addonList.Any())
                        {
                            // Drops add-on codes listed in WIZARD_NEW_USER_ADDONS_TO_HIDE before
                            // anything is displayed or turned into credential forms.
                            addonList = addonList.Where(a => !WIZARD_NEW_USER_ADDONS_TO_HIDE.Contains(a.codice)).ToList();
                        }

                        // Two wordings, one for add-ons found and one for none, each naming the
                        // user directly for a titolare or the user's associated titolari
                        // otherwise.
                        String addonLabelStr = (tipoUser.IsTitolare() ? "Per " + nominativoUser : "Per i titolari associati di " + nominativoUser) + " risultano disponibili i seguenti addon di progetto:";
                        String addonLshLblStr = (tipoUser.IsTitolare() ? "Per " + nominativoUser : "Per i titolari associati di " + nominativoUser) + " non risultano addon di progetto.";
                        // The help link depends on the user type: one page for a titolare, one for
                        // a substitute, and a third for any other type.
                        String addonUrl = tipoUser.IsTitolare() ? "https://faq.gestionale.example/docs/wizard-titolare#addon-di-progetto" : tipoUser.IsSostituto() ? "https://faq.gestionale.example/docs/wizard-sostituto#addon-di-progetto" : "https://faq.gestionale.example/docs/wizard-collaboratore#addon-di-progetto";

                        AddLabel("ADDON DI PROGETTO", false, false, true, true, false);
                        if (addonList.Any())
                        {
                            // A titolare sees every add-on with its expiry. Other types see one
                            // line per code, keeping the first occurrence and no expiry. For
                            // example, two associated titolari who both have code X produce a
                            // single line.
                            String addonListSummary =
                                tipoUser.IsTitolare() ? String.Join(Environment.NewLine, addonList.Select(a => " - " + a.descrizione + " (scadenza: " + a.scadenza + ")"))
                                                      : String.Join(Environment.NewLine, addonList.GroupBy(a => a.codice).Select(a => a.First()).Select(a => " - " + a.descrizione));
                            AddLabel(
                                addonLabelStr + Environment.NewLine + Environment.NewLine + addonListSummary,
                                new List<ValueTuple<string, string>> { new ValueTuple<string, string>("addon di progetto", "OPEN_URL=" + addonUrl) });
                        }
                        else
                        {
                            AddLabel(addonLshLblStr, new List<ValueTuple<string, string>> { new ValueTuple<string, string>("addon di progetto", "OPEN_URL=" + addonUrl) });
                        }

                        // Credential forms to show. Each entry has the add-on code, the label
                        // text, an optional help target and whether the form is mandatory.
                        List<(String addonCode, String addonLabel, String infoOrFieldKey, Boolean isMandatory)> credentials = new List<(String addonCode, String addonLabel, String infoOrFieldKey, Boolean isMandatory)>();
                        // Every doctor gets a mandatory credential form for the MELSARIX services;
                        // assistants do not.
                        if (!tipoUser.IsCollaboratoreOCollaboratoreEsteso())
                        {
                            // Added before any add-on entries, so this form is listed first. Its
                            // empty help target means its label gets no link.
                            credentials.Add(("sogei", "per i servizi MELSARIX", "", true));
                        }
                        foreach ((String code, String description, String dato3, String dato4, String scadenza, String dato6, String dato7) in addonList)
                        {
                            List<ValueTuple<string, string, string, bool, bool, bool>> tmpList;
                            // Looks up the credential entries for each add-on code. A titolare
                            // gets every entry, a substitute only those with Item5 set, and a
                            // collaborator only those with Item6 set. Entries with an empty first
                            // item are skipped.
                            if (!String.IsNullOrWhiteSpace(code) && WIZARD_NEW_USER_ADDONS_WITH_CREDENTIALS.TryGetValue(code, out tmpList))
                            {
                                foreach (var tmpValue in tmpList)
                                {
                                    if (!String.IsNullOrWhiteSpace(tmpValue.Item1) && (tipoUser.IsTitolare() || (tipoUser.IsSostituto() && tmpValue.Item5) || (tipoUser.IsCollaboratoreOCollaboratoreEsteso() && tmpValue.Item6)))
                                    {
                                        // Value-tuple equality removes duplicates, so two add-ons
                                        // that share the same credential entry produce only one
                                        // form.
                                        if (!credentials.Contains((tmpValue.Item1, tmpValue.Item2, tmpValue.Item3, tmpValue.Item4)))
                                        {
                                            credentials.Add((tmpValue.Item1, tmpValue.Item2, tmpValue.Item3, tmpValue.Item4));
                                        }
                                    }
                                }
                            }
                        }

                        // Substitutes get an extra settings section: a personal smartcard choice
                        // and a personal prescription pad.
                        if (tipoUser.IsSostituto())
                        {
                            AddLabel(String.Empty, addToPageElementsPerPage: false);
                            AddLabel("CONFIGURAZIONE SOSTITUTO", false, false, true, true, true);

                            // Converts the region chosen or shown on the personal-data page into
                            // its code and looks up an authentication mode. The smartcard choice
                            // appears only for regions that have an entry in
                            // WIZARD_NEW_USER_AUTH_MODE.
                            if (WIZARD_NEW_USER_AUTH_MODE.TryGetValue(WIZARD_NEW_USER_REGIONS[GetEnqueuedValue(WizardAction.REMEMBER_CHOICE, "regione").ToString()], out WizardNewUserAuthMode regionCredentials))
                            {
                                String currentRegionCode = WIZARD_NEW_USER_REGIONS[GetEnqueuedValue(WizardAction.REMEMBER_CHOICE, "regione").ToString()];
                                // The reverse lookup turns the code back into the region's display
                                // name.
                                String currentRegioneDescription = WIZARD_NEW_USER_REGIONS.First(i => i.Value.Equals(currentRegionCode)).Key;
                                String prescrizioniDematerializzateUrl = "https://faq.gestionale.example/docs/wizard-sostituto#sostituto-con-propria-smartcard";
                                String smartcardLabelActionStr = "L'invio demat e l'utilizzo dei servizi regionali è consentito SOLO a sostituti in possesso di PROPRIA smartcard." + Environment.NewLine + "Metti la spunta per indicare se {0} è in possesso di smartcard personale:";
                                AddLabel(
                                    String.Format(smartcardLabelActionStr, nominativoUser),
                                    new List<ValueTuple<string, string>> { new ValueTuple<string, string>("sostituti in possesso di PROPRIA smartcard", "OPEN_URL=" + prescrizioniDematerializzateUrl) });
                                // Stores "0" for a personal smartcard and "1" for none.
                                // OptionToSelect -1 leaves both unselected, so the user must
                                // choose.
                                AddRadioBox(WizardAction.SET_OPZIONE_DI_UTENTE, "no_credenziali", "smartcard personale", new Dictionary<String, String> {
                                { nominativoUser + " ha una smartcard PERSONALE", "0" }, { nominativoUser + " NON ha una smartcard PERSONALE   (NON sarà possibile l'invio demat e l'utilizzo dei servizi regionali)", "1" }
                            }, OptionToSelect: -1, showInReport: false, addToPageElementsPerPage: true, displayNewRow: "", showValueInReportLabel: false, thisChangedCallback: null, maxControlWidth: (pnlBody.Width - LEFT_PADDING));
                                AddLabel("--------------------------------------------------", bold: true, underline: true, addToPageElementsPerPage: false);
                            }

                            // Ricettario del sostituto
                            AddLabel("Metti la spunta se il sostituto " + nominativoUser + " ha il proprio ricettario:");
                            // Ticking the box stores "1" under the "con_ricettario" user option.
                            AddCheckBox(WizardAction.SET_OPZIONE_DI_UTENTE, "con_ricettario", nominativoUser + " ha il proprio ricettario", false, value: "1", context: "0", showValueInReportLabel: true, showValueInControl: false, addToPageElementsPerPage: true, showRightLineInCheckBox: true, thisCheckedChangedCallback: null);
                        }
                        else
                        {
                            // For non-substitutes the section title in the report and both options
                            // are removed, so a choice made while the type was substitute is not
                            // carried forward.
                            RemoveWizardReport("CONFIGURAZIONE SOSTITUTO");
                            RemoveWizardAction(WizardAction.SET_OPZIONE_DI_UTENTE, "no_credenziali");
                            RemoveWizardAction(WizardAction.SET_OPZIONE_DI_UTENTE, "con_ricettario");
                        }

                        // The trailing space lets the word join the sentence below. For example,
                        // non-titolari read "credenziali PERSONALI fornite a", and titolari read
                        // "credenziali fornite a".
                        String labelPart = !tipoUser.IsTitolare() ? "PERSONALI " : String.Empty;
                        // The credentials heading and introduction appear only when at least one
                        // form follows.
                        if (credentials.Count > 0)
                        {
                            AddLabel(string.Empty);
                            AddLabel("CREDENZIALI DI PROGETTO", false, false, true, true, true);
                            AddLabel("Inserisci le credenziali " + labelPart + "fornite a " + nominativoUser + " per i seguenti progetti." + Environment.NewLine + Environment.NewLine + MISSING_CREDENTIALS);
                        }
                        foreach ((String addonCode, String addonLabel, String infoOrFieldKey, Boolean isMandatory) in credentials)
                        {
                            // An empty help target gives an empty action, so that label has no
                            // working link.
                            String addonUrl2 = !String.IsNullOrWhiteSpace(infoOrFieldKey) ? "OPEN_URL=" + infoOrFieldKey : String.Empty;
                            AddLabel("Inserisci le credenziali " + labelPart + "di " + nominativoUser + " " + addonLabel + ":", new List<ValueTuple<string, string>> { new ValueTuple<string, string>(addonLabel, addonUrl2) });
                            // One credential form per entry, identified by the new user's fiscal
                            // code and the add-on code. The mandatory flag comes from the table
                            // entry, or from the fixed first entry.
                            AddCredentialsForm(WizardAction.SALVA_CREDENZIALI, cfUser, addonCode, false, isMandatory: isMandatory, false, false);
                        }

                        // Se qualcuna delle azioni dell'utente è string.Empty (cioè non più presente nella lista dei modulo precedentemente inserite, il relativo form di credenziali è da rimuovere dalla lista della pagina di wizard corrente)
                        GetWizardActionsOfType(WizardAction.SALVA_CREDENZIALI).ToList().ForEach(a => {
                            // Takes the add-on code from the second '#'-separated segment of the
                            // action's option name. Any queued credential form whose code is no
                            // longer in this page's list is removed, for example after unticking
                            // the only associated titolare that had that add-on. ToList copies the
                            // actions before any are removed.
                            String credentialsKey = GetWizardActionTypeAndOptionName(a.Key)[1].Split('#')[1];
                            if (!credentials.Select(c => c.addonCode).Contains(credentialsKey))
                            {
                                RemoveWizardAction(a.Key);
                            }
                        });

                        AddWizardButtons();
                    }
                    break;

                case MilleMessageType.WIZARD_NEW_USER___CREDENZIALI_MILLEWIN:
                    {
                        // The credentials page sets the new user's login name and shows the fixed
                        // temporary password.
                        AddTitle(String.Format("Configurazione nuovo utente ({0} di {1})", _pageIndex, _pageCount), IconType.WIZARD);
                        AddPageAdvancement();
                        AddLabel("CREDENZIALI MILLEWIN", false, false, true, true, true);

                        nominativoUser = GetNominativoFromSessionData();
                        String cfUser = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "ut_cf")?.ToString() ?? String.Empty;

                        AddLabel("Scegli le credenziali Millewin di " + nominativoUser + ":");
                        // The login name is forced to lower case. It must be longer than 3
                        // characters, contain no spaces or accented letters, and not already exist
                        // in the database.
                        AddTextBox(WizardAction.CREA_UTENTE_MILLEWIN, "Millewin", "Nome utente (obbligatorio)", String.Empty, enabled: true, showInReport: false, characterCasing: CharacterCasing.Lower, readOnly: false, addToPageElementsPerPage: true, false, false, null, null, null, new WizardFieldRequirement[] { WizardFieldRequirement.VERIFY_LENGHT_GREATER_THAN_3, WizardFieldRequirement.VERIFY_NOT_WHITE_SPACES, WizardFieldRequirement.VERIFY_NOT_ACCENTED, WizardFieldRequirement.VERIFY_DUPLICATE_USERNAME_MW_IN_DB });
                        // The temporary password is a fixed, read-only value that must be exactly
                        // 8 characters. The callback copies its text into the warning shown below
                        // it.
                        AddTextBox(WizardAction.REMEMBER_CHOICE, "password_mw", "Password provvisoria (non modificabile)", "MILLEWIN", enabled: true, showInReport: false, characterCasing: CharacterCasing.Normal, readOnly: true, addToPageElementsPerPage: true, false, false, null, delegate (Control thisControl, String uselessParam)
                        {
                            RichTextBox rtf = pnlBody.Controls.OfType<RichTextBox>().FirstOrDefault();
                            if (rtf != null)
                            {
                                // Cuts the RTF from the last "\cf1" up to the last "\cf0", which
                                // is the red run holding the password. That run is then replaced
                                // with the control's current text between the same colour codes.
                                // For example, "\cf1 MILLEWIN \cf0" becomes "\cf1 <new text>
                                // \cf0".
                                String inputValueRTF = rtf.Rtf.Substring(rtf.Rtf.LastIndexOf("\\cf1"), rtf.Rtf.LastIndexOf("\\cf0") - rtf.Rtf.LastIndexOf("\\cf1"));
                                rtf.Rtf = rtf.Rtf.Replace(inputValueRTF + "\\cf0", "\\cf1 " + thisControl.Text + " \\cf0");
                            }
                        }, null, new WizardFieldRequirement[] { WizardFieldRequirement.VERIFY_LENGHT_8 });

                        // The colour table defines one red entry, so \cf1 switches to red and \cf0
                        // back to the default. The password must stay the last red run, because
                        // the callback above locates it by the last \cf1 and \cf0. The password
                        // text box must be added before this line, since GetControl reads its text
                        // here.
                        AddRichTextBox(@"{\rtf1\ansi{\colortbl; \red255\green0\blue0;} \cf1\b\line \tab\tab\tab\tab \cf1 "
                            + @"IMPORTANTE! \cf0 \line \line La password provvisoria da comunicare a " + nominativoUser + @" è: \line \line \tab\tab\tab\tab    "
                            + @"\cf1 " + GetControl(WizardAction.REMEMBER_CHOICE, "password_mw").Text + @" \cf0 \line \line Al primo accesso a Millewin verrà chiesto di sostituirla con la password definitiva."
                            + @" \b0\line\line",
                            AUTO_SCROLL_MARGIN_WIDTH,
                            RichTextBoxScrollBars.None, 0);

                        AddWizardButtons();
                    }
                    break;

                case MilleMessageType.WIZARD_NEW_USER___FINE:
                    {
                        // The final page shows a summary of all queued values, built by
                        // AddWizardReport with null values hidden, and asks the user to confirm.
                        AddTitle(String.Format("Configurazione nuovo utente ({0} di {1})", _pageIndex, _pageCount), IconType.WIZARD);
                        AddPageAdvancement();
                        AddLabel("PROCEDURA TERMINATA", false, false, true, true, false);
                        AddLabel("Dati utente inseriti correttamente.");
                        AddLabel("Riepilogo dati utente:", bold: true, underline: false, addToPageElementsPerPage: false);
                        // The report is built from the queued actions that the earlier pages kept
                        // or pruned, so stale choices removed along the way do not appear.
                        AddWizardReport(setOkValue: true, hideNullValues: true, overrideDisabledValues: false, operazione: "");
                        AddLabel("Fare click sul tasto ''Fine'' per creare l'utente con i dati inseriti.");

                        AddWizardButtons();
                    }
                    break;
            }
        }
    }
}
