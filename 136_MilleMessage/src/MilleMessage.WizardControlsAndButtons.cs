/*
 * Builds the input controls of a wizard page inside pnlBody and the buttons that close the form.
 * Each control is placed at _nextControlTop, which then moves below it, and takes the next tab
 * index from _nextControlTab. Each builder first looks in _wizardEnqueuedActions under
 * GetWizardActionKey(actionType, optionName), so a value recorded earlier is shown again;
 * otherwise it falls back to a default. Changes are stored with AddOrUpdateWizardAction, and a
 * disabled control has its action dropped with RemoveWizardAction. Required fields get an
 * Aquamarine background and a Tag list of requirement strings, and btnNext_Click closes the form
 * with DialogResult.Yes only when VerifyFieldRequirements reports them satisfied. The report
 * builder renders _wizardEnqueuedReports as RTF, and the button methods switch between the wizard,
 * custom and OK button panels.
 */
using Beans;
using Eu.Teltaza.MilleCommons.Beans;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Utility;

namespace MilleMessage
{
    public partial class MilleMessage : Form
    {
        /// <summary>
        /// Adds a labelled drop-down list whose visible items are the keys of optionValues, while
        /// the recorded value is the matching dictionary value. optionValues needs at least one
        /// entry, because index 0 is selected and read with ElementAt whenever nothing else
        /// matches. The selection is recorded at once and again on every change, and the
        /// OnSelectedIndexChanged callback receives the selected key each time.
        /// </summary>
        private void AddComboBox(WizardAction actionType, string optionName, string label, Dictionary<string, string> optionValues, string defaultValue = "", bool showLabel = true, bool bold = false, bool execActionEvenIfFieldEmpty = false,
            bool isRequired = false, Action<Control, string> OnSelectedIndexChanged = null, int width = 250)
        {
            string wizardActionKey = GetWizardActionKey(actionType, optionName);
            int thisControlLeft = 0;
            Label lblOptionLabel;

            if (showLabel)
            {
                lblOptionLabel = new Label()
                {
                    BackColor = pnlBody.BackColor,
                    Text = label + ":",
                    Font = bold ? new Font(Font, FontStyle.Bold) : Font,
                    TextAlign = ContentAlignment.MiddleRight,
                    Location = new Point(0, _nextControlTop),
                    Padding = new Padding(0),
                    MinimumSize = new Size(200, 0),
                    MaximumSize = new Size(200, 0),
                    AutoSize = true
                };
                pnlBody.Controls.Add(lblOptionLabel);
                // The label's minimum and maximum widths are both 200, so it is always 200 wide
                // and the list starts at 200 plus CONTROLS_BOTTOM_PADDING; without a label the
                // list starts at 0.
                thisControlLeft = lblOptionLabel.Left + lblOptionLabel.Width + CONTROLS_BOTTOM_PADDING;
            }

            ComboBox thisControl = new ComboBox()
            {
                TabIndex = _nextControlTab++,
                Name = wizardActionKey,
                Location = new Point(thisControlLeft, _nextControlTop),
                DropDownStyle = ComboBoxStyle.DropDownList,
                Width = width,
                DrawMode = isRequired ? DrawMode.OwnerDrawFixed : DrawMode.Normal,
                BackColor = isRequired ? Color.Aquamarine : pnlBody.BackColor
            };
            foreach (string option in optionValues.Keys)
            {
                thisControl.Items.Add(option);
            }
            _wizardEnqueuedActions.TryGetValue(wizardActionKey, out string wizardAction);
            // A recorded action is looked up among the values; a missing key leaves it null and
            // skips this step. Otherwise defaultValue is tried first as a value and then as a key,
            // and failing that item 0 is used. For example, with {"Sì":"S","No":"N"}, a recorded
            // "N" gives index 1, and so does a defaultValue of "No". A recorded value that is not
            // in the dictionary gives -1, which the next line turns into 0.
            int selIndex = !string.IsNullOrWhiteSpace(wizardAction) ? optionValues.Values.ToList().IndexOf(wizardAction) :
                optionValues.Values.Contains(defaultValue) ? optionValues.Values.ToList().IndexOf(defaultValue) :
                optionValues.Keys.Contains(defaultValue) ? optionValues.Keys.ToList().IndexOf(defaultValue) : 0;
            thisControl.SelectedIndex = selIndex >= 0 ? selIndex : 0;
            // The initial choice is recorded here because the change handler is attached only
            // afterwards, so setting SelectedIndex above raised no handler. This way the action
            // exists even if the user never touches the list.
            AddOrUpdateWizardAction(actionType, optionName, optionValues.ElementAt(thisControl.SelectedIndex).Value, label, optionValues.ElementAt(thisControl.SelectedIndex).Key, execActionEvenIfFieldEmpty);
            OnSelectedIndexChanged?.Invoke(thisControl, optionValues.ElementAt(thisControl.SelectedIndex).Key);
            thisControl.SelectedIndexChanged += (sender, e) =>
            {
                if(thisControl.SelectedItem != null)
                { 
                    AddOrUpdateWizardAction(actionType, optionName, optionValues.ElementAt(thisControl.SelectedIndex).Value, label, optionValues.ElementAt(thisControl.SelectedIndex).Key, execActionEvenIfFieldEmpty);
                    OnSelectedIndexChanged?.Invoke(thisControl, optionValues.ElementAt(thisControl.SelectedIndex).Key);
                }
            };
            // Disabling the list removes its action so it leaves the recorded set; re-enabling
            // records the current selection again.
            thisControl.EnabledChanged += (sender, e) =>
            {
                if (thisControl.Enabled)
                    AddOrUpdateWizardAction(actionType, optionName, optionValues.ElementAt(thisControl.SelectedIndex).Value, label, optionValues.ElementAt(thisControl.SelectedIndex).Key, execActionEvenIfFieldEmpty);
                else
                    RemoveWizardAction(actionType, optionName);
            };
            pnlBody.Controls.Add(thisControl);

            thisControl.DrawItem += (sender, e) =>
            {
                int index = e.Index >= 0 ? e.Index : -1;

                // A selected item uses the highlight text brush and the others use the list's fore
                // colour; e.DrawBackground paints the matching background before the text.
                Brush brush = ((e.State & DrawItemState.Selected) > 0) ? SystemBrushes.HighlightText : new SolidBrush(thisControl.ForeColor); 

                e.DrawBackground();

                if (index != -1)
                {
                    e.Graphics.DrawString(thisControl.Items[index].ToString(), e.Font, brush, e.Bounds, StringFormat.GenericDefault);
                }
                e.DrawFocusRectangle();
            };

            _nextControlTop += thisControl.Height + CONTROLS_BOTTOM_PADDING;
        }

        /// <summary>
        /// Adds an optional title and a bordered panel holding one radio button per optionValues
        /// entry; each radio shows the key and carries the value in its Tag. A width of zero or
        /// less becomes 400. The panel is named with the wizard action key, and when the field is
        /// required its Tag holds a REQUIRED_FIELD entry for label.
        /// </summary>
        private void AddRadioBox(WizardAction actionType, string optionName, string label, Dictionary<string, string> optionValues, int defaultIndex = -1, bool execActionEvenIfRadioNotChecked = false,
            bool isRequired = false, string optionalTitle = "", bool boldTitle = false, Action<Control, string> OnSelectedIndexChanged = null, int width=-1)
        {            
            string wizardActionKey = GetWizardActionKey(actionType, optionName);
            // controlHeight first serves as a 15-pixel indent, placing the title at x 30 and the
            // panel at x 15, each narrowed so their right edges meet at width. It is later reset
            // to CONTROLS_BOTTOM_PADDING and then used as the left margin of the radios.
            int controlHeight = 15;
            width = width <= 0 ? 400 : width;

            int controlLeft = 0;

            if (!string.IsNullOrWhiteSpace(optionalTitle))
            {
                Label lblOptionLabel = new Label
                {
                    BackColor = pnlBody.BackColor,
                    Text = optionalTitle ?? "",
                    Font = boldTitle ? new Font(Font, FontStyle.Bold) : Font,
                    TextAlign = ContentAlignment.MiddleLeft,
                    Location = new Point(controlHeight + 15, _nextControlTop),
                    Padding = new Padding(0),
                    MinimumSize = new Size(width - controlHeight - 15, 0),
                    MaximumSize = new Size(width - controlHeight - 15, 0),
                    AutoSize = true
                };
                pnlBody.Controls.Add(lblOptionLabel);
                _nextControlTop += lblOptionLabel.Height;
            }

            List<string> tagList = new List<string>();
            if (isRequired)
            {
                tagList.Add($"{WizardFieldRequirement.REQUIRED_FIELD}: {label}");
            }

            Panel thisControl = new Panel()
            {
                TabIndex = _nextControlTab++,
                Name = wizardActionKey,
                Location = new Point(controlLeft + controlHeight, _nextControlTop),
                Width = width - controlHeight,
                BackColor = isRequired ? Color.Aquamarine : pnlBody.BackColor,
                BorderStyle = BorderStyle.FixedSingle,
                Tag = tagList
            };
            
            controlHeight = CONTROLS_BOTTOM_PADDING;
            int locY = 0;
            foreach (KeyValuePair<string, string> option in optionValues)
            {
                RadioButton thisRadio = new RadioButton
                {
                    Text = option.Key,
                    Tag = option.Value,
                    Location = new Point(controlHeight, locY),
                    MinimumSize = new Size(thisControl.Width - (controlHeight * 2), 50),
                    MaximumSize = new Size(thisControl.Width - (controlHeight * 2), 50),
                    AutoSize = true,
                    TextAlign = ContentAlignment.MiddleLeft,
                    AutoEllipsis = true,
                };
                // CheckedChanged fires both on the radio that loses the check and on the one that
                // gains it. Only the gaining one records its value, but the callback runs for
                // both, each with its own text.
                thisRadio.CheckedChanged += (sender, e) =>
                {
                    if(thisRadio.Checked)
                        AddOrUpdateWizardAction(actionType, optionName, Convert.ToString(thisRadio.Tag), label, thisRadio.Text, execActionEvenIfRadioNotChecked);
                    OnSelectedIndexChanged?.Invoke(thisControl, thisRadio.Text);
                };

                thisControl.Controls.Add(thisRadio);
                locY += thisRadio.Height;
            }
            // Each radio is held at exactly 50 pixels tall by its equal minimum and maximum
            // heights, so the panel is 50 per option plus 15; three options give 165.
            thisControl.Height = locY + 15;

            _wizardEnqueuedActions.TryGetValue(wizardActionKey, out string wizardAction);            
            // The initial value is the recorded action if there is one, else the value at
            // defaultIndex. defaultIndex must be above 0 to count, so both 0 and -1 leave nothing
            // preselected.
            var initialCheckedValue = !string.IsNullOrWhiteSpace(wizardAction) ? wizardAction : (defaultIndex > 0 && defaultIndex < optionValues.Count) ? optionValues.ElementAt(defaultIndex).Value : string.Empty;
            string initialText = string.Empty;
            if (!string.IsNullOrWhiteSpace(initialCheckedValue))
            {
                // Matching against the radio Tags ignores case. Setting Checked raises the
                // CheckedChanged handler above, which records the action and calls the callback,
                // and the explicit call further down then calls the callback a second time.
                var init = thisControl.Controls.OfType<RadioButton>().FirstOrDefault(x => Convert.ToString(x.Tag).Equals(initialCheckedValue, StringComparison.InvariantCultureIgnoreCase));
                if (init != null)
                {
                    init.Checked = true;
                    initialText = init.Text;
                }
            }
            // When nothing is checked, an action is still recorded: its value is empty, its label
            // is the first option's key and its report text is "N.D.".
            if (string.IsNullOrWhiteSpace(initialText))
            {
                AddOrUpdateWizardAction(actionType, optionName, "", optionValues.First().Key, "N.D.", execActionEvenIfRadioNotChecked);
            }
            // This passes the radio Text, which is the key, as the CheckedChanged handler does.
            OnSelectedIndexChanged?.Invoke(thisControl, initialText);

            pnlBody.Controls.Add(thisControl);
            _nextControlTop += thisControl.Height + CONTROLS_BOTTOM_PADDING;
        }

        /// <summary>
        /// Adds a date picker with a check box, where an unchecked box means no date. In that case
        /// the custom format is a single space so the field looks blank, and the recorded value is
        /// an empty string. A checked box records the date as "yyyy-MM-dd" in the invariant
        /// culture, whatever the display format.
        /// </summary>
        private void AddDateTimePicker(WizardAction actionType, string optionName, string label, DateTime defaultValue = default, bool showLabel = true, bool bold = false, bool execActionEvenIfFieldEmpty = false,
            bool isRequired = false, Action<Control, string> OnValueChanged = null)
        {
            string wizardActionKey = GetWizardActionKey(actionType, optionName);
            int thisControlLeft = 0;
            if (showLabel)
            {
                Label lblOptionLabel = new Label()
                {
                    BackColor = pnlBody.BackColor,
                    Text = label + ":",
                    Font = bold ? new Font(Font, FontStyle.Bold) : Font,
                    TextAlign = ContentAlignment.MiddleRight,
                    Location = new Point(0, _nextControlTop),
                    Padding = new Padding(0),
                    MinimumSize = new Size(200, 0),
                    MaximumSize = new Size(200, 0),
                    AutoSize = true
                };
                pnlBody.Controls.Add(lblOptionLabel);
                thisControlLeft = lblOptionLabel.Left + lblOptionLabel.Width + CONTROLS_BOTTOM_PADDING;
            }

            List<string> tagList = new List<string>();
            if (isRequired)
            {
                // The requirement entry names the field by its label with " (obbligatorio)" cut
                // from the end, so "Data (obbligatorio)" becomes "Data". The cut takes off the
                // marker's length from the end whenever the label contains it anywhere.
                tagList.Add($"{WizardFieldRequirement.REQUIRED_FIELD}: {(label.Contains(" (obbligatorio)") ? label.Substring(0, label.Length - " (obbligatorio)".Length) : label)}");
            }

            DateTimePicker thisControl = new DateTimePicker
            {
                TabIndex = _nextControlTab++,
                Name = wizardActionKey,
                Location = new Point(thisControlLeft, _nextControlTop),
                Width = 130,
                BackColor = isRequired ? Color.Aquamarine : pnlBody.BackColor,
                Format = DateTimePickerFormat.Custom,
                CustomFormat = "dd-MM-yyyy",
                ShowCheckBox = true,
                Checked = false,
                Tag = tagList
            };
            string initialValue = string.Empty;
            _wizardEnqueuedActions.TryGetValue(wizardActionKey, out string wizardAction);
            // A recorded action that parses as a date wins. Otherwise defaultValue is used if it
            // is not before DateTimePicker.MinDateTime. default(DateTime) is earlier than that
            // minimum, so leaving the parameter out yields MinDateTime, which the next check
            // treats as no date, and the box stays unchecked.
            DateTime maxDate = DateTime.TryParse(wizardAction, out DateTime actionHasValidDate) ? actionHasValidDate :
                defaultValue >= DateTimePicker.MinDateTime ? defaultValue : DateTimePicker.MinDateTime;
            if (maxDate != DateTimePicker.MinDateTime)
            {
                thisControl.Value = maxDate;
                thisControl.Checked = true;
            }
            thisControl.CustomFormat = thisControl.Checked ? "dd-MM-yyyy" : " ";
            initialValue = thisControl.Checked ? thisControl.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : string.Empty;
            AddOrUpdateWizardAction(actionType, optionName, initialValue, label, initialValue, execActionEvenIfFieldEmpty);
            OnValueChanged?.Invoke(thisControl, initialValue);

            // The handler reads Checked as well as Value, so both the blank-or-date format and the
            // recorded value are rebuilt from the picker's current state.
            thisControl.ValueChanged += (sender, e) =>
            {
                thisControl.CustomFormat = thisControl.Checked ? "dd-MM-yyyy" : " ";
                string newValue = thisControl.Checked ? thisControl.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : string.Empty;
                AddOrUpdateWizardAction(actionType, optionName, newValue, label, newValue, execActionEvenIfFieldEmpty);
                OnValueChanged?.Invoke(thisControl, newValue);
            };
            thisControl.EnabledChanged += (sender, e) =>
            {
                // On re-enable, the value is stored as "yyyy-MM-dd", or as an empty string when
                // the checkbox is cleared.
                if (thisControl.Enabled)
                    AddOrUpdateWizardAction(actionType, optionName, thisControl.Checked ? thisControl.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : string.Empty, label, thisControl.Checked ? thisControl.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : string.Empty, execActionEvenIfFieldEmpty);
                else
                    RemoveWizardAction(actionType, optionName);
            };

            pnlBody.Controls.Add(thisControl);
            _nextControlTop += thisControl.Height + CONTROLS_BOTTOM_PADDING;
        }

        /// <summary>
        /// Adds one labelled text box per credential field and records them all as a single action,
        /// whose option name joins userCf and idCredenziali with "#". The fields are username and
        /// password, then "Ripeti password" when confirmPassword is set, then "Pin" when
        /// isPinRequired is set, followed by "Ripeti pin" if confirmPassword is also set. Each box
        /// is named with the action key, "#" and its field name, and values are later gathered back
        /// from pnlBody by those names.
        /// </summary>
        private void AddCredentialsForm(WizardAction actionType, string userCf, string idCredenziali, bool isRequired, bool isPinRequired, bool confirmPassword, bool execActionEvenIfFieldEmpty = false,
            string labelForUsername = "Nome utente", string labelForPassword = "Password", string labelForPin = "Pin", 
            WizardFieldRequirement[] fieldRequirementsForUsername = null, WizardFieldRequirement[] fieldRequirementsForPassword = null, WizardFieldRequirement[] fieldRequirementsForPin = null)
        {            
            string optionName = userCf + "#" + idCredenziali;
            string actionKey = GetWizardActionKey(actionType, optionName);
            // The order of fieldNames is the order of the parts in the recorded value. For
            // example, with confirmPassword and isPinRequired there are five parts, such as
            // "a§b§b§c§c", which fill username, password, repeat password, pin and repeat pin.
            // Reordering would restore earlier values into the wrong boxes.
            List<string> fieldNames = new List<string> { "Nome utente", "Password" };
            if (confirmPassword)
            {
                fieldNames.Add("Ripeti password");
            }
            if (isPinRequired)
            {
                fieldNames.Add("Pin");
                if (confirmPassword)
                {
                    fieldNames.Add("Ripeti pin");
                }
            }

            foreach (string fieldName in fieldNames)
            {
                // The fixed field names serve as identifiers for control names and requirements.
                // Only the username, password and pin labels can be replaced by the caller; the
                // "Ripeti" fields always show their own name.
                string fieldLabel = "Nome utente".Equals(fieldName) ? labelForUsername : "Password".Equals(fieldName) ? labelForPassword : "Pin".Equals(fieldName) ? labelForPin : fieldName;
                Label lblCredentialsField = new Label()
                {
                    BackColor = pnlBody.BackColor,
                    Text = fieldLabel + (isRequired ? " (obbligatorio)" : string.Empty) + ":",
                    TextAlign = ContentAlignment.MiddleRight,
                    Location = new Point(0, _nextControlTop),
                    Padding = new Padding(0),
                    MinimumSize = new Size(200, 0),
                    MaximumSize = new Size(200, 0),
                    AutoSize = true
                };
                var pw = (new string[] { "Password", "Pin", "Ripeti password", "Ripeti pin" }).Contains(fieldName);
                
                // Each field gets its own requirement list. It holds REQUIRED_FIELD with the field
                // name and id when the form is required, and CONFIRM_PASSWORD or CONFIRM_PIN on
                // both halves of a pair when confirmPassword is set. It also holds any
                // caller-supplied requirements for the username, password or pin, each followed by
                // idCredenziali.
                List<string> tagList = new List<string>();
                if (isRequired)
                {
                    tagList.Add($"{WizardFieldRequirement.REQUIRED_FIELD}: {fieldName} {idCredenziali}");
                }
                if (confirmPassword && (new string[] { "Password", "Ripeti password" }).Contains(fieldName))
                {
                    tagList.Add($"{WizardFieldRequirement.CONFIRM_PASSWORD}: {idCredenziali}");
                }
                if (confirmPassword && (new string[] { "Pin", "Ripeti pin" }).Contains(fieldName))
                {
                    tagList.Add($"{WizardFieldRequirement.CONFIRM_PIN}: {idCredenziali}");
                }
                if ("Nome utente".Equals(fieldName) && fieldRequirementsForUsername != null)
                {
                    fieldRequirementsForUsername.ToList().ForEach(reqId => tagList.Add($"{reqId}: {idCredenziali}"));
                }
                if ("Password".Equals(fieldName) && fieldRequirementsForPassword != null)
                {
                    fieldRequirementsForPassword.ToList().ForEach(reqId => tagList.Add($"{reqId}: {idCredenziali}"));
                }
                if ("Pin".Equals(fieldName) && fieldRequirementsForPin != null)
                {
                    fieldRequirementsForPin.ToList().ForEach(reqId => tagList.Add($"{reqId}: {idCredenziali}"));
                }

                // Secret fields are 125 wide, half the username width; the password and pin boxes
                // then have a "mostra caratteri" check box placed right after them.
                TextBox txtCredentialsField = new TextBox()
                {
                    TabIndex = _nextControlTab++,
                    Name = actionKey + "#" + fieldName,
                    Tag = tagList,
                    Location = new Point(lblCredentialsField.Width + CONTROLS_BOTTOM_PADDING, _nextControlTop),
                    Width = pw ? 125 : 250,
                    PasswordChar = pw ? '*' : '\0',
                    BackColor = isRequired ? Color.Aquamarine : Color.White
                };

                if ((new string[] { "Password", "Pin" }).Contains(fieldName))
                {
                    CheckBox chkShowChars = new CheckBox()
                    {
                        TabIndex = _nextControlTab++,
                        Location = new Point(txtCredentialsField.Left + txtCredentialsField.Width + CONTROLS_BOTTOM_PADDING, _nextControlTop),
                        Text = "mostra caratteri",
                        AutoSize = true
                    };
                    chkShowChars.CheckedChanged += (sender, e) =>
                    {
                        // Ticking the box clears the masking character so the text shows;
                        // unticking restores '*'.
                        txtCredentialsField.PasswordChar = chkShowChars.Checked ? '\0' : '*';
                    };
                    pnlBody.Controls.Add(chkShowChars);
                }
                else if ((new string[] { "Ripeti password", "Ripeti pin" }).Contains(fieldName))
                {
                    // The repeat fields have no check box but still use up one tab index, so the
                    // numbering advances the same way for both fields of a pair.
                    _nextControlTab++;
                }
                _wizardEnqueuedActions.TryGetValue(actionKey, out string wizardAction);                
                // The recorded value is split on "§" and indexed by the field's position. A
                // field with no matching part, or a null value, leaves the text null.
                string[] recordedParts = wizardAction?.Split(new string[] { "§" }, StringSplitOptions.None);
                txtCredentialsField.Text = recordedParts != null && fieldNames.IndexOf(fieldName) < recordedParts.Length ? recordedParts[fieldNames.IndexOf(fieldName)] : null;

                // For one specific credentials id, an empty username is prefilled with userCf.
                if ("sogei".Equals(idCredenziali) && "Nome utente".Equals(fieldName) && string.IsNullOrWhiteSpace(txtCredentialsField.Text))
                {
                    txtCredentialsField.Text = userCf;
                }

                // On leaving any box, every field is read again by name and the values are joined
                // with "§"; if all parts are blank the whole value becomes empty. The report text
                // skips the "Ripeti" fields and joins the rest with " - ".
                txtCredentialsField.LostFocus += (sender, e) =>
                {
                    string currentValue = string.Join("§", fieldNames.Select(fn => pnlBody.Controls[actionKey + "#" + fn]?.Text));
                    if (string.IsNullOrWhiteSpace(currentValue.Replace("§", string.Empty)))
                    {
                        currentValue = string.Empty;
                    }
                    string currentReport = string.Join("§", fieldNames.Where(fn => !fn.StartsWith("Ripeti ")).Select(fn => pnlBody.Controls[actionKey + "#" + fn]?.Text));
                    AddOrUpdateWizardAction(actionType, optionName, currentValue, $"Credenziali {idCredenziali}", currentReport.Replace("§", " - "), execActionEvenIfFieldEmpty);
                };

                pnlBody.Controls.Add(lblCredentialsField);
                pnlBody.Controls.Add(txtCredentialsField);
                _nextControlTop += txtCredentialsField.Height + CONTROLS_BOTTOM_PADDING;
            }

            // The same gathering runs once more after the loop, when all boxes exist, so the
            // action is recorded even if no box ever loses focus. Inside the loop the later boxes
            // are not yet in pnlBody, and their lookups return null.
            string credentialsValue = string.Join("§", fieldNames.Select(fn => pnlBody.Controls[actionKey + "#" + fn]?.Text));
            if (string.IsNullOrWhiteSpace(credentialsValue.Replace("§", string.Empty)))
            {
                credentialsValue = string.Empty;
            }

            string credentialsReport = string.Join("§", fieldNames.Where(fn => !fn.StartsWith("Ripeti ")).Select(fn => pnlBody.Controls[actionKey + "#" + fn]?.Text));
            AddOrUpdateWizardAction(actionType, optionName, credentialsValue, $"Credenziali {idCredenziali}", credentialsReport.Replace("§", " - "), execActionEvenIfFieldEmpty);            
        }

        /// <summary>
        /// Renders the recorded report rows as an RTF document shown in a rich text box. Each row
        /// is a key and value pair. A "WZD_TITLE" value turns the key into a bold blue section
        /// heading, a "True" value prints the key alone, and any other value prints "key = value"
        /// with the key in bold.
        /// </summary>
        private void AddWizardReport(bool showEmptyFields, bool showUncheckedFields, bool showDontExecFields, string textForDontExecFields = "")
        {
            // The colour table's entry 1 is pure blue and is selected with \cf1 in headings; \cf0
            // returns to the default colour.
            StringBuilder sbReport = new StringBuilder("{\\rtf1\\ansi{\\colortbl; \\red0\\green0\\blue255;}");
            // Empty values are let through only when showEmptyFields is set, "false" values only
            // when showUncheckedFields is set and the WZD_DONTEXEC markers only when
            // showDontExecFields is set; ACTION_DISABLED rows are always left out. A null value
            // let through by showEmptyFields is dereferenced.
            IEnumerable<KeyValuePair<string, string>> qry = _wizardEnqueuedReports.Values.Where(r => (showEmptyFields || !string.IsNullOrWhiteSpace(r.Value)) &&
                    (showUncheckedFields || !r.Value.Equals("false", StringComparison.InvariantCultureIgnoreCase)) && (showDontExecFields || !r.Value.StartsWith("WZD_DONTEXEC", StringComparison.InvariantCultureIgnoreCase))
                    && !r.Value.Equals("ACTION_DISABLED"));
            foreach (KeyValuePair<string, string> report in qry)
            {
                if (report.Value?.Equals("WZD_TITLE") ?? false)
                {
                    // If the builder still ends with a heading, the previous section got no rows,
                    // so "Dati non presenti" is written under it before the next heading is added.
                    if (sbReport.ToString().Trim().EndsWith(": \\cf0\\b0\\line"))
                        sbReport.Append($"   Dati non presenti\\line");
                    sbReport.Append($"\\line{"\\b\\cf1 " + report.Key + " \\cf0\\b0\\line"}");
                }
                else if(report.Value.Equals("True"))
                {
                    // Removing " = True" covers keys that themselves end with that text, leaving
                    // only the label.
                    sbReport.Append($"   {(report.Key + "\\line").Replace(" = True", string.Empty)}");
                }
                else
                {
                    // "False" in the value becomes "NO". Each WZD_DONTEXEC marker is replaced by
                    // textForDontExecFields, preceded by "False" for the false marker and by "Non
                    // valorizzate" for the empty-credentials marker.
                    sbReport.Append($"   {("\\b " + report.Key + " \\b0 = " + report.Value.Replace("False", "NO") + "\\line").Replace(WZD_DONTEXEC_EMPTY, textForDontExecFields).Replace(WZD_DONTEXEC_FALSE, $"False {textForDontExecFields}").Replace(WZD_DONTEXEC_EMPTY_CRED, $"Non valorizzate {textForDontExecFields}")}");
                }
            }
            AddRichTextBox(sbReport.ToString(), 25, RichTextBoxScrollBars.None);
        }

        /// <summary>
        /// Shows the wizard navigation panel in place of the OK and custom button panels, and gives
        /// Next and then Previous the next tab indexes. Previous is hidden on page 1, and Next
        /// reads "Fine" when _pageIndex equals _pageCount. Setting AcceptButton makes Enter act as
        /// Next.
        /// </summary>
        private void AddWizardButtons()
        {
            pnlOkButton.Visible = false;
            pnlWizardButtons.Visible = true;
            pnlCustomButtons.Visible = false;

            btnNext.TabIndex = _nextControlTab++;
            btnPrevious.TabIndex = _nextControlTab++;
            if (_pageIndex == 1)
            {
                btnPrevious.Visible = false;
            }
            if (_pageIndex == _pageCount)
            {
                btnNext.Text = "Fine";
            }

            AcceptButton = btnNext;
            pnlWizardButtons.Width = this.Width - 5;
            pnlWizardButtons.BringToFront();
        }

        /// <summary>
        /// Sets Next's state and text with AutoSize on. Previous is then placed
        /// CONTROLS_BOTTOM_PADDING to the left of Next's left edge, which keeps the two buttons
        /// apart.
        /// </summary>
        internal void SetWizardBtnNext(bool enabled, string text)
        {
            btnNext.Enabled = enabled;
            btnNext.Text = text;
            btnNext.AutoSize = true;
            btnPrevious.Left = btnNext.Left - btnPrevious.Width - CONTROLS_BOTTOM_PADDING;
        }

        /// <summary>
        /// Replaces the other button panels with one button per tuple; each click runs its
        /// postAction through ExecImmediateAction and closes the form. The postAction of the button
        /// at defaultOperationButton is stored in _eventualPostAction, so that index must lie
        /// within the list.
        /// </summary>
        private void AddCustomButtons(List<(string btnText, string postAction, string countDown)> buttons, int buttonWidth = 100, int defaultOperationButton = 0)
        {
            pnlOkButton.Visible = false;
            pnlWizardButtons.Visible = false;
            pnlCustomButtons.Visible = true;

            int buttonHeight = 24;
            Button[] btnArr = new Button[buttons.Count];
            int i = 0;
            foreach ((string btnText, string postAction, string countDown) in buttons)
            {
                btnArr[i] = new Button()
                {
                    Height = buttonHeight,
                    Width = buttonWidth,
                    Top = btnOk.Top,
                    Left = pnlCustomButtons.Width - buttonWidth * (i + 1) - CONTROLS_BOTTOM_PADDING * (i + 1),
                    Name = $"btn{i}",
                    TabIndex = i,
                    Text = btnText,
                    Tag = postAction,
                    UseVisualStyleBackColor = true,
                    Visible = true
                };
                btnArr[i].BringToFront();
                btnArr[i].Click += (sender1, ex) =>
                {                        
                    ExecImmediateAction(postAction);
                    this.Close();
                };
                pnlCustomButtons.Controls.Add(btnArr[i]);
                if (!string.IsNullOrEmpty(countDown))
                {
                    // A countDown of the form "count_down=N|U" starts a timer, with N as the
                    // starting count. A unit U of "S" ticks every second and any other unit every
                    // minute. The text gains " tra N" followed by " minuti" only for "M" and "
                    // secondi" otherwise. A parsing failure, such as a non-numeric N or a missing
                    // part, is caught and the countdown text is not added.
                    string[] formulaStandP = countDown.Split('=');
                    if (formulaStandP[0] == "count_down")
                    {
                        try
                        {
                            // idBtnCountDown and btnCountDown are single fields, so a later
                            // countdown button overwrites the index and count of an earlier one.
                            idBtnCountDown = i;
                            string[] splittedCountDownOption = formulaStandP[1].Split('|');
                            btnCountDown = int.Parse(splittedCountDownOption[0]);
                            System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();
                            timer1.Tick += (sender1, ex) =>
                            {
                                UpdateCountDown(btnText, postAction, splittedCountDownOption[1]);
                            };
                            timer1.Interval = splittedCountDownOption[1].Equals("S") ? 1000 : 60000;
                            timer1.Start();
                            // The timer is disposed together with its button, so its ticks end
                            // once the button is disposed.
                            btnArr[i].Disposed += (sender1, ex) =>
                            {
                                timer1.Dispose();
                            };
                            btnArr[i].Text += " tra " + btnCountDown.ToString() + (splittedCountDownOption[1].Equals("M") ? " minuti" : " secondi");
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
                i++;
            }
            _eventualPostAction = buttons[defaultOperationButton].postAction;
        }

        /// <summary>
        /// Closes the form at once when the option _mwOptionHideThisMessage under MESSAGGISTICA_STD
        /// equals "true" exactly (case-sensitive). A missing option or any other text makes the
        /// form fully opaque instead.
        /// </summary>
        private void MilleMessage_Load(object sender, EventArgs e)
        {
            if (!(DB_GetOpzione(TipoOpzione.MESSAGGISTICA_STD, _mwOptionHideThisMessage)?.Equals("true") ?? false))
            {
                Opacity = 1;
            }
            else
            {
                Close();
            }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // While _waitForFirstClick is set, a click only clears the flag; the next click closes
            // the form with OK.
            if (_waitForFirstClick)
            {
                _waitForFirstClick = false;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btnAbort_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }

        /// <summary>
        /// Closes with DialogResult.Yes only when VerifyFieldRequirements reports success, first
        /// saving the form's bottom edge in _Bottom and its left edge in _Left. On failure, a
        /// warning shows reqMsg; if the message is empty, nothing visible happens and the form
        /// stays open.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {

            VerifyFieldRequirements(out bool requirementsSatisfied, out string reqMsg);
            if (requirementsSatisfied)
            {
                Cursor.Current = Cursors.WaitCursor;
                                
                _Bottom = this.Top + this.Height;
                _Left = this.Left;
                
                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
            else if (!string.IsNullOrWhiteSpace(reqMsg))
            {
                _ = MessageBox.Show(reqMsg, "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
        }
    }
}
