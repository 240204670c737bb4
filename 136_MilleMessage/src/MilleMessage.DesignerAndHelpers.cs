global using TopMostMessageBox = Elvetia.Security.TopMostMessageBox;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Beans;
using Microsoft.Win32;

// Missing pieces of the MilleMessage form, written from their callers: the designer layout, the
// links and justification of labels, the field-requirement tags of the wizard controls, the
// host-program (DB_*), registry (REG_*) and association (ASSO_*) helpers, the newer signatures of
// the Add* control builders used by MilleMessageForm.cs, and the multi-info pages.
namespace MilleMessage
{
    public partial class MilleMessage
    {
        #region Designer

        private void InitializeComponent()
        {
            SAMPLE_lblIcon = new Label();
            SAMPLE_label_1 = new Label();
            SAMPLE_label_2 = new Label();
            SAMPLE_pictureBox = new PictureBox();
            pnlBody = new Panel { Location = new Point(0, 0), Size = new Size(640, 300), AutoScroll = true, BackColor = Color.White, Name = nameof(pnlBody) };
            btnOk = new Button { Text = "Ok", Width = 100, Anchor = AnchorStyles.Right | AnchorStyles.Top, Top = 8, Name = nameof(btnOk) };
            pnlOkButton = new Panel { Width = 640, Dock = DockStyle.Bottom, Height = 40, Name = nameof(pnlOkButton) };
            btnNext = new Button { Text = "Avanti", Width = 100, Anchor = AnchorStyles.Right | AnchorStyles.Top, Top = 8, Name = nameof(btnNext) };
            btnPrevious = new Button { Text = "Indietro", Width = 100, Anchor = AnchorStyles.Right | AnchorStyles.Top, Top = 8, Name = nameof(btnPrevious) };
            pnlWizardButtons = new Panel { Width = 640, Dock = DockStyle.Bottom, Height = 40, Visible = false, Name = nameof(pnlWizardButtons) };
            pnlCustomButtons = new Panel { Width = 640, Dock = DockStyle.Bottom, Height = 40, Visible = false, Name = nameof(pnlCustomButtons) };
            chkHideThisMessage = new CheckBox { Text = "Non mostrare più questo messaggio", AutoSize = true, Left = 10, Top = 5, Name = nameof(chkHideThisMessage) };
            pnlHideThisMessage = new Panel { Width = 640, Dock = DockStyle.Bottom, Height = 30, Visible = false, Name = nameof(pnlHideThisMessage) };

            SuspendLayout();
            ClientSize = new Size(640, 400);
            btnOk.Left = ClientSize.Width - btnOk.Width - 10;
            btnNext.Left = ClientSize.Width - btnNext.Width - 10;
            btnPrevious.Left = btnNext.Left - btnPrevious.Width - 10;
            pnlOkButton.Controls.Add(btnOk);
            pnlWizardButtons.Controls.Add(btnNext);
            pnlWizardButtons.Controls.Add(btnPrevious);
            pnlHideThisMessage.Controls.Add(chkHideThisMessage);
            Controls.Add(pnlBody);
            Controls.Add(pnlHideThisMessage);
            Controls.Add(pnlCustomButtons);
            Controls.Add(pnlWizardButtons);
            Controls.Add(pnlOkButton);
            // Hidden until Load decides whether to show it (MilleMessage_Load).
            Opacity = 0;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = btnOk;
            btnOk.Click += BtnOk_Click;
            btnNext.Click += btnNext_Click;
            btnPrevious.Click += btnPrevious_Click;
            Load += MilleMessage_Load;
            FormClosed += MilleMessage_FormClosed;
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Links

        /// <summary>
        /// Each link is (text in the label, action, occurrence): the occurrence-th appearance (1 the
        /// first) of the text becomes a link that runs the action (e.g. OPEN_URL=...) and, with
        /// <paramref name="closeOnLink"/>, closes the form.
        /// </summary>
        private void ManageLinks(LinkLabel control, List<(string url, string linkText, int linkVisited)> links, bool closeOnLink)
        {
            control.Links.Clear();
            if (links == null)
                return;
            foreach (var (text, action, occurrence) in links)
            {
                if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(action))
                    continue;
                var start = -1;
                for (var n = 0; n < Math.Max(1, occurrence); n++)
                {
                    start = control.Text.IndexOf(text, start + 1, StringComparison.Ordinal);
                    if (start < 0)
                        break;
                }
                if (start >= 0)
                    control.Links.Add(start, text.Length, action);
            }
            control.LinkClicked += (s, e) =>
            {
                e.Link.Visited = true;
                ExecImmediateAction(e.Link.LinkData as string);
                if (closeOnLink)
                    Close();
            };
        }

        #endregion

        #region Field requirements (tags "REQUIREMENT: label" on the controls)

        private List<T> GetControlsWithFieldRequirement<T>(params WizardFieldRequirement[] requirements) where T : Control =>
            requirements.SelectMany(r => GetControlsWithFieldRequirement<T>(r.ToString())).Distinct().ToList();

        private static List<string> GetTagsWithFieldRequirement(Control control, string requirementType) =>
            (control.Tag as List<string> ?? new List<string>()).Where(t => t.StartsWith(requirementType ?? "")).ToList();

        private static List<string> GetTagsWithFieldRequirement(Control control, params WizardFieldRequirement[] requirements) =>
            (control.Tag as List<string> ?? new List<string>()).Where(t => requirements.Any(r => GetFieldRequirement(t).Key == r)).ToList();

        /// <summary>The requirement and the field's label of a tag "REQUIREMENT: label".</summary>
        private static KeyValuePair<WizardFieldRequirement, string> GetFieldRequirement(string tag)
        {
            var i = tag.IndexOf(": ", StringComparison.Ordinal);
            var name = i < 0 ? tag : tag.Substring(0, i);
            Enum.TryParse(name, out WizardFieldRequirement requirement);
            return new KeyValuePair<WizardFieldRequirement, string>(requirement, i < 0 ? string.Empty : tag.Substring(i + 2));
        }

        private static KeyValuePair<WizardFieldRequirement, string> GetFirstFieldRequirement(Control control, WizardFieldRequirement requirement) =>
            GetFieldRequirement(GetTagsWithFieldRequirement(control, requirement).First());

        #endregion

        #region Host program (DB_*), registry (REG_*), association (ASSO_*)

        private string DB_GetOpzione(TipoOpzione tipo, string nome) => _dataManager?.GetOpzione(tipo, nome);

        private void DB_SetOpzione(TipoOpzione tipo, string nome, string valore) => _dataManager?.SetOpzione(tipo, nome, valore);

        private void DB_Disconnetti() => _dataManager?.Disconnetti();

        /// <summary>Asks the host program to run the action; false when it refuses it or there is no host.</summary>
        private bool DB_AddMessaggioAzioneVisualModal(string messaggioOAzione, string idPerMittente, string subIdPerMittente) =>
            _dataManager != null && _dataManager.AddMessaggioAzioneVisualModal(messaggioOAzione, idPerMittente, subIdPerMittente) >= 0;

        private bool DB_ExecuteSelect(string query, out List<string> list)
        {
            list = _dataManager?.ExecuteSelect(query);
            return list != null;
        }

        /// <summary>The host program's users; with <paramref name="overcome"/> also the guests.</summary>
        private List<User> DB_GetUsersList(bool overcome) =>
            (_dataManager?.GetListaUtenti() ?? new List<User>()).Where(u => overcome || !u.SonoOspite).ToList();

        private string DB_GetCurrentRegion()
        {
            var list = _dataManager?.ExecuteSelect("select chiave1 from elenco_tabelle where tabella = 'opzioni\\regione'");
            return list != null && list.Count > 0 ? list[0].Replace("\"", "").Replace("\r", "").Replace("\n", "") : string.Empty;
        }

        /// <summary>The ASL of the current user (its attribute ut_usl).</summary>
        private string DB_GetCurrentAsl()
        {
            return _dataManager?.GetUserAttribute("ut_usl") ?? string.Empty;
        }

        /// <summary>The ISTAT code of the municipality named <paramref name="citta"/>, or null when it is unknown.</summary>
        internal static string DB_GetIstatCodeFromDb(string citta) =>
            Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString()) is Utility.DBConnectionParams db
                ? new MilleBridge.Adapter.ComuniAdapter(db).GetComuniFromDescrizione(citta, true).FirstOrDefault()?.CodiceIstat
                : null;

        /// <summary>Whether the personal-data service needs the cloud sign-in (HKLM ...\OPZIONI cloud_auth_anagrafica = S).</summary>
        private static bool REG_IsCloudAuthenticationRequiredForService_ANAGRAFICA(Elvetia.Millewin.Contract.IMillewin dataManager)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza\OPZIONI"))
                return "S".Equals(key?.GetValue("cloud_auth_anagrafica") as string, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The association's data of the practitioner with that fiscal code and group code, as the host
        /// program knows it (nomeuser, cognomeuser, userid, mw_attivazione); empty when unknown.
        /// </summary>
        private static Dictionary<string, string> ASSO_GetUserDataFromCloud(string codiceFiscale, string codiceMedicinaGruppo, Elvetia.Millewin.Contract.IMillewin dataManager)
        {
            var data = new Dictionary<string, string>();
            var user = string.IsNullOrWhiteSpace(codiceFiscale) ? null : dataManager?.GetProfessionistaByCf(codiceFiscale);
            if (user == null)
                return data;
            data["nomeuser"] = user.Nome;
            data["cognomeuser"] = user.Cognome;
            if (!string.IsNullOrWhiteSpace(codiceMedicinaGruppo))
                data["userid"] = codiceMedicinaGruppo;
            return data;
        }

        /// <summary>The project add-ons active for the practitioner (the host program's active projects of that fiscal code).</summary>
        private static List<(string codice, string descrizione, string dato3, string dato4, string scadenza, string dato6, string dato7)> ASSO_GetAddonListFromCloud(string codiceFiscale, Elvetia.Millewin.Contract.IMillewin dataManager) =>
            (dataManager?.GetListaProgettiAttivi(codiceFiscale) ?? new List<string>())
                .Select(p => (p, p, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty)).ToList();

        #endregion

        #region Control builders under the newer signatures of MilleMessageForm.cs

        private void AddLabel(string text, bool addToPageElementsPerPage, bool bold = false, bool underline = false)
        {
            AddLabel(text, bold, false, true, false, false);
            if (underline && pnlBody.Controls.Count > 0)
            {
                var label = pnlBody.Controls[pnlBody.Controls.Count - 1];
                label.Font = new Font(label.Font, label.Font.Style | FontStyle.Underline);
            }
        }

        private void AddTextBox(WizardAction actionType, string key, string display, string value, bool enabled, bool showInReport, CharacterCasing characterCasing, bool readOnly, bool addToPageElementsPerPage,
            bool usePasswordChar = false, bool execActionEvenIfFieldEmpty = false, IList<(string url, string linkText, int linkVisited)> extraActions = null,
            Action<Control, string> OnTextChanged = null, Action<Control, string> OnLostFocus = null, WizardFieldRequirement[] fieldRequirements = null)
        {
            AddTextBox(actionType, key, display, value, true, false, characterCasing, readOnly, display.Contains("(obbligatorio)"), usePasswordChar, execActionEvenIfFieldEmpty,
                extraActions?.ToList(), OnTextChanged, OnLostFocus, fieldRequirements);
            GetControl(actionType, key).Enabled = enabled;
        }

        private void AddCheckBox(WizardAction actionType, string optionName, string label, bool defaultValue, object value, string context, bool showValueInReportLabel, bool showValueInControl,
            bool addToPageElementsPerPage, bool showRightLineInCheckBox, Action<Control, bool> thisCheckedChangedCallback)
        {
            AddCheckBox(actionType, optionName, label, defaultValue, value as string, context, OnCheckedChanged: thisCheckedChangedCallback);
        }

        private void AddComboBox(WizardAction actionType, string optionName, string label, Dictionary<string, string> optionValues, string OptionToSelect, bool showInReport, bool includeEmptyOption,
            bool addToPageElementsPerPage, Action<Control, string> thisChangedCallback, int maxControlWidth = 250)
        {
            var values = includeEmptyOption ? new Dictionary<string, string> { { string.Empty, string.Empty } }.Concat(optionValues).ToDictionary(k => k.Key, k => k.Value) : optionValues;
            AddComboBox(actionType, optionName, label, values, OptionToSelect, OnSelectedIndexChanged: thisChangedCallback, width: maxControlWidth);
        }

        private void AddRadioBox(WizardAction actionType, string optionName, string label, Dictionary<string, string> optionValues, int OptionToSelect, bool showInReport, bool addToPageElementsPerPage,
            object displayNewRow, bool showValueInReportLabel, Action<Control, string> thisChangedCallback, int maxControlWidth)
        {
            AddRadioBox(actionType, optionName, label, optionValues, OptionToSelect, OnSelectedIndexChanged: thisChangedCallback, width: maxControlWidth);
        }

        private void AddDateTimePicker(WizardAction actionType, string optionName, string label, DateTime defaultValue, bool enabled, bool showValueInReportLabel, bool showValueInControl, bool addToPageElementsPerPage)
        {
            AddDateTimePicker(actionType, optionName, label, defaultValue);
            GetControl(actionType, optionName).Enabled = enabled;
        }

        private void AddCredentialsForm(WizardAction actionType, string userCf, string idCredenziali, bool isPinRequired, bool isMandatory, bool confirmPassword, bool execActionEvenIfFieldEmpty)
        {
            AddCredentialsForm(actionType, userCf, idCredenziali, isMandatory, isPinRequired, confirmPassword, execActionEvenIfFieldEmpty);
        }

        /// <summary>The report of the enqueued choices: <paramref name="hideNullValues"/> leaves out the empty ones.</summary>
        private void AddWizardReport(bool setOkValue, bool hideNullValues, bool overrideDisabledValues, object operazione)
        {
            AddWizardReport(!hideNullValues, !hideNullValues, overrideDisabledValues, operazione as string ?? string.Empty);
        }

        #endregion

        #region Multi-info pages

        private void SetPageForMultiInfoDemo(MilleMessageType milleMessageType)
        {
            AddTitle(string.Format("Informazioni ({0} di {1})", _pageIndex, _pageCount), IconType.WIZARD);
            AddPageAdvancement();
            AddWizardButtons();
        }

        /// <summary>The certificate choice pages; the first parameter names the certificate (PROJECT_FIRMA or PROJECT_AUTENTICAZIONE).</summary>
        private void SetPageForMultiInfoCertificateSelection(MilleMessageType milleMessageType, params string[] parameters)
        {
            AddTitle(string.Format("Selezione certificato ({0} di {1})", _pageIndex, _pageCount), IconType.WIZARD);
            AddPageAdvancement();
            if (parameters != null && parameters.Length > 0)
                AddLabel(parameters[0].EndsWith("_FIRMA") ? "Seleziona il certificato di firma." : "Seleziona il certificato di autenticazione.");
            AddWizardButtons();
        }

        #endregion
    }

    internal static class LabelExtensions
    {
        /// <summary>
        /// Spreads the words of each wrapped line over the label's width (the last line of each
        /// paragraph stays as it is), leaving <paramref name="margin"/> pixels; returns the new text.
        /// </summary>
        internal static string Justify(this Label label, int margin)
        {
            var width = label.Width - label.Padding.Horizontal - margin;
            if (width <= 0 || string.IsNullOrEmpty(label.Text))
                return label.Text;
            int W(string s) => TextRenderer.MeasureText(s, label.Font, Size.Empty, TextFormatFlags.NoPadding).Width;
            var result = new List<string>();
            foreach (var paragraph in label.Text.Replace("\r\n", "\n").Split('\n'))
            {
                var words = paragraph.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                var line = new List<string>();
                foreach (var word in words)
                {
                    if (line.Count > 0 && W(string.Join(" ", line.Concat(new[] { word }))) > width)
                    {
                        var text = string.Join(" ", line);
                        for (var i = 0; line.Count > 1 && W(text + " ") <= width; i = (i + 1) % (line.Count - 1))
                        {
                            line[i] += " ";
                            text = string.Join(" ", line);
                        }
                        result.Add(text);
                        line.Clear();
                    }
                    line.Add(word);
                }
                result.Add(string.Join(" ", line));
            }
            label.Text = string.Join(Environment.NewLine, result);
            return label.Text;
        }
    }
}
