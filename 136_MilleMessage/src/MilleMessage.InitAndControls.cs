/*
 * Builds a topmost hint, info or wizard dialog and sizes it to fit its content. Both public
 * constructors chain to the parameterless one and then run Init, which resets the body panel,
 * calls DefineType and computes the window height from the running offset _nextControlTop. Each
 * Add helper places one control at _nextControlTop in pnlBody and then advances it, so controls
 * stack vertically in call order. Wizard inputs read earlier values from the shared
 * _wizardEnqueuedActions dictionary and write back on every change through
 * AddOrUpdateWizardAction, so values carry across wizard pages. A timeout label runs a one-second
 * timer that executes an action and closes the form when it reaches zero.
 */
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Elvetia.Millewin.Contract;
using MilleMessage.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using static DAO.Millewin.DaoTools;

namespace MilleMessage
{
    public partial class MilleMessage : Form
    {
        /// <summary>
        /// Static, so all instances share it; every construction replaces it through the
        /// parameterless constructor.
        /// </summary>
        internal static Eu.Teltaza.MilleCommons.Utility.DelegateLogHelper LogHelper { get; private set; }

        public string _eventualPostAction = string.Empty;

        /// <summary>
        /// Vertical position in pnlBody for the next control. Every Add helper adds the new
        /// control's height plus a gap, and Init reads the final value to size the body panel.
        /// </summary>
        private int _nextControlTop = 10;

        private readonly string NON_MANDATORY_FIELDS = "I dati non obbligatori possono eventualmente essere inseriti in un secondo momento dal menu di Millewin ";
        private readonly string MISSING_FIELDS = "I dati mancanti possono eventualmente essere inseriti in un secondo momento dal menu di Millewin ";
        private readonly string MISSING_CREDENTIALS = "Se non hai a disposizione le credenziali, puoi lasciare vuoti i campi. Le credenziali potranno essere inserite successivamente in Millewin dalla maschera di progetto.";
        /// <summary>
        /// Option name bound to the hide-this-message checkbox. While it is blank, Init leaves
        /// pnlHideThisMessage's height out of the window height.
        /// </summary>
        private string _mwOptionHideThisMessage = string.Empty;


        /// <summary>
        /// Seconds left for the timeout label. AddTimeoutLabel sets it and each timer tick
        /// decrements it in lblTextCountDown.
        /// </summary>
        private int lblCountDown = 60;
        private int btnCountDown = 60;
        private int idBtnCountDown = 60;

        /// <summary>
        /// Both other constructors chain here, so every instance is topmost and gets a fresh log
        /// helper before Init runs.
        /// </summary>
        public MilleMessage()
        {
            InitializeComponent();

            TopLevel = true;
            TopMost = true;
            LogHelper = DAO.Millewin.DaoTools.GetLogHelper("MilleMessage", null);
        }


        /// <summary>
        /// The fields are assigned before Init because controls built during DefineType read and
        /// write these dictionaries. Since the same instances are stored, entries added here, such
        /// as report titles in AddLabel, are visible to the caller after the form closes.
        /// </summary>
        public MilleMessage(MilleMessageType milleMessageType, Elvetia.Millewin.Contract.IMillewin dataManager, int pageIndex, int pageCount, ref System.Collections.Generic.Dictionary<string, string> wizardEnqueuedActions, ref System.Collections.Generic.Dictionary<string, KeyValuePair<string, string>> wizardEnqueuedReports, params string[] parameters) : this()
        {
            _wizardEnqueuedActions = wizardEnqueuedActions;
            _wizardEnqueuedReports = wizardEnqueuedReports;
            _pageIndex = pageIndex;
            _pageCount = pageCount;

            Init(milleMessageType, dataManager, parameters);
        }

        /// <summary>
        /// Non-wizard variant: no page index or count and no caller dictionaries are stored.
        /// </summary>
        public MilleMessage(MilleMessageType milleMessageType, Elvetia.Millewin.Contract.IMillewin dataManager, params string[] parameters) : this()
        {        
            Init(milleMessageType, dataManager, parameters);
        }

        private void Init(MilleMessageType milleMessageType, object dataManager, params string[] parameters)
        {
            // The as cast yields null rather than throwing when the object does not implement the
            // expected contract.
            _dataManager = dataManager as Elvetia.Millewin.Contract.IMillewin;

            Text = "MILLEWIN SUGGERIMENTI";
            Icon = Properties.Resources.lightbulb;
            Width = 600;
            // Height of the screen showing the form; it caps the window height.
            int maxHeight = Screen.FromControl(this).Bounds.Height;
            _MaxHeight = maxHeight;

            AcceptButton = btnOk;

            pnlBody.Left = ICON_WIDTH;
            pnlBody.Width = RectangleToScreen(ClientRectangle).Width - ICON_WIDTH;
            pnlBody.AutoScroll = true;
            pnlBody.Controls.Clear();

            DefineType(milleMessageType, parameters);

            // DefineType may raise _MaxHeight, so it is clamped back to the screen height.
            if (_MaxHeight > maxHeight)
            {
                _MaxHeight = maxHeight;
            }

            // Body height is the stacked content plus 30 px.
            pnlBody.Height = _nextControlTop + 30;
            // Sums body, OK panel, the optional hide panel and a 30 px margin. For example, top 0,
            // body 400 and OK panel 50 with no hide option give 480.
            var neededHeight = pnlBody.Top + pnlBody.Height + pnlOkButton.Height + (!string.IsNullOrWhiteSpace(_mwOptionHideThisMessage) ? pnlHideThisMessage.Height : 0) + 30;

            if (neededHeight > _MaxHeight)
            {
                if (neededHeight > _MaxHeight + CONTROLS_BOTTOM_PADDING)
                {
                    // per forzare la visualizzazione delle scrollbar quando si supera l'altezza massima
                    AddLabel(string.Empty, false, false, true, false);
                }
                // Shrinks the body by exactly the excess so pnlBody scrolls instead of the window
                // growing past the screen. With needed 1200 and a maximum of 1080, the body loses
                // 120.
                pnlBody.Height -= (neededHeight - _MaxHeight);
                // Recomputed with the shrunk body, this equals _MaxHeight (1200 − 120 = 1080 in
                // the example above).
                Height = pnlBody.Top + pnlBody.Height + pnlOkButton.Height + (!string.IsNullOrWhiteSpace(_mwOptionHideThisMessage) ? pnlHideThisMessage.Height : 0) + 30;
            }
            else
            {
                Height = neededHeight;
            }
            // The icon column built in AddTitle is stretched to match the final body height.
            icoControl.Height = pnlBody.Height;

            // Raising _Bottom to at least the window height keeps the top edge (_Bottom − Height)
            // from going negative.
            if ((_Bottom - Height) < 0)
            {
                _Bottom = Height;
            }
            // Manual placement happens only when both anchor values are positive; otherwise the
            // default start position is kept.
            if ((_Bottom > 0) && (_Left > 0))
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point(_Left, (_Bottom - Height));
            }

            // If DefineType replaced the accept button, focus moves to the body control with the
            // lowest TabIndex, skipping pictures. First needs at least one such control in
            // pnlBody.
            if (!AcceptButton.Equals(btnOk))
            {
                var excludedTypes = new[] { typeof(PictureBox) };

                ActiveControl = (from c in pnlBody.Controls.OfType<Control>().Where(c => !excludedTypes.Contains(c.GetType()))
                                 orderby c.TabIndex
                                 select c).First();
            }

            Cursor.Current = Cursors.Arrow;
        }

        /// <summary>
        /// Must run before controls are laid out, because _iconType drives AddLabel and the wizard
        /// banner pushes pnlBody down by 60 px. TIP and WIZARD use the system control colour and
        /// every other type uses white; only WIZARD paints the body white. The icon label's top
        /// padding is one fifth of (Height − 70), capped at 25. For example, Height 300 gives 25
        /// and Height 170 gives 20.
        /// </summary>
        internal void AddTitle(string title, IconType iconType)
        {
            _iconType = iconType;
            BackColor = (iconType.Equals(IconType.TIP) ? SystemColors.Control : iconType.Equals(IconType.WIZARD) ? SystemColors.Control : Color.White);
            pnlBody.BackColor = iconType.Equals(IconType.WIZARD) ? Color.White : BackColor;
            Text = (iconType.Equals(IconType.TIP) ? $"MILLEWIN SUGGERIMENTI - {title}" : iconType.Equals(IconType.WIZARD) ? $"MILLEWIN PROCEDURA GUIDATA - {title}" : $"MILLEWIN INFO - {title}");
            Icon = (iconType.Equals(IconType.TIP) ? Properties.Resources.lightbulb : iconType.Equals(IconType.WIZARD) ? Properties.Resources.magic_wand : Properties.Resources.information);
            var image = (iconType.Equals(IconType.TIP) ? Properties.Resources.lightbulb_32x32 : iconType.Equals(IconType.WIZARD) ? Properties.Resources.magic_wand_32x32 : Properties.Resources.information_32x32);

            if (iconType.Equals(IconType.WIZARD))
            {
                var wzImage = Properties.Resources.wizard;
                var wzControl = new PictureBox
                {
                    BackColor = BackColor,
                    Image = wzImage,
                    Location = new Point(0, 0),
                    Width = Width,
                    Height = 60,
                    SizeMode = PictureBoxSizeMode.StretchImage
                };
                Controls.Add(wzControl);

                pnlBody.Top = wzControl.Height;
            }

            // icoControl is replaced on each call, and Init later resizes it to the body height.
            icoControl = new Label
            {
                BackColor = pnlBody.BackColor,
                Image = image,
                ImageAlign = ContentAlignment.TopCenter,
                Location = new Point(x: 0, y: pnlBody.Top),
                Size = new Size(ICON_WIDTH, Height - 73),
                Padding = new Padding(0, Math.Min(25, (Height - 70) / 5), 0, 0)
            };

            Controls.Add(icoControl);
        }

        private void AddLabel(string text, bool bold = false, bool center = false, bool justify = true, bool blueTitle = false, bool addBlueTitleToReport = false)
        {
            // Plain label: the empty link list means ManageLinks gets no links.
            AddLabel(text, new List<(string, string, int)>(), bold, center, justify, blueTitle, addBlueTitleToReport, closeOnLink: false);
        }

        private void AddLabel(string text, List<(string url, string linkText)> links, bool bold = false, bool center = false, bool justify = true, bool blueTitle = false, bool addBlueTitleToReport = false, bool closeOnLink = false)
        {
            // Widens each link to the three-part form with linkVisited set to 1; a null list stays
            // null through the ?. operators.
            AddLabel(text, links?.Select(l => (l.url, l.linkText, 1))?.ToList(), bold, center, justify, blueTitle, addBlueTitleToReport, closeOnLink);
        }

        /// <summary>
        /// Equal minimum and maximum widths with zero height let AutoSize grow only the height, so
        /// text wraps to the panel width less the scroll margin. Blank text gets no top padding,
        /// and blue titles also get bottom padding.
        /// </summary>
        private void AddLabel(string text, List<(string url, string linkText, int linkVisited)> links, bool bold = false, bool center = false, bool justify = true, bool blueTitle = false, bool addBlueTitleToReport = false, bool closeOnLink = false)
        {
            var alignment = _iconType.Equals(IconType.TIP) ? ContentAlignment.TopLeft : (_iconType.Equals(IconType.WIZARD) ? ContentAlignment.TopLeft : ContentAlignment.TopLeft);

            var control = new LinkLabel
            {
                Text = text,
                BackColor = blueTitle ? Color.DodgerBlue : pnlBody.BackColor,
                ForeColor = blueTitle ? Color.White : ForeColor,
                TextAlign = center || blueTitle ? ContentAlignment.MiddleCenter : alignment,
                Font = (bold || blueTitle) ? new Font(Font, FontStyle.Bold) : Font,
                UseCompatibleTextRendering = true,
                Location = new Point(0, _nextControlTop),
                Padding = new Padding(0, string.IsNullOrWhiteSpace(text) ? 0 : CONTROLS_BOTTOM_PADDING, AUTO_SCROLL_MARGIN_WIDTH, blueTitle ? CONTROLS_BOTTOM_PADDING : 0),
                MaximumSize = new Size(pnlBody.Width - AUTO_SCROLL_MARGIN_WIDTH - 5, 0),
                MinimumSize = new Size(pnlBody.Width - AUTO_SCROLL_MARGIN_WIDTH - 5, 0),
                AutoSize = true
            };

            pnlBody.Controls.Add(control);

            if (justify)
            {
                // Justify runs after the label is in pnlBody. Its result replaces text, so the
                // report entry below is keyed by the justified text.
                text = control.Justify(5);
            }
            ManageLinks(control, links, closeOnLink);

            if (blueTitle && addBlueTitleToReport)
            {
                // Keyed by the title text, so a repeated title overwrites its earlier report
                // entry. The value pairs the title plus a colon with the WZD_TITLE marker.
                _wizardEnqueuedReports[text] = new KeyValuePair<string, string>($"{text}:", "WZD_TITLE");
            }

            _nextControlTop += control.Height + CONTROLS_BOTTOM_PADDING;
        }

        /// <summary>
        /// Right-aligned label with 30 px top padding. The countdown suffix is appended at once,
        /// and the base text is kept for later ticks.
        /// </summary>
        private void AddTimeoutLabel(string text, int countDown, string requestedEndCountDownAction, bool justify = true)
        {
            var control = new Label
            {
                BackColor = pnlBody.BackColor,
                Text = text,
                Padding = new Padding(0, 30, 0, 0),
                TextAlign = ContentAlignment.MiddleRight,
                Location = new Point(0, _nextControlTop),
                MaximumSize = new Size(pnlBody.Width - AUTO_SCROLL_MARGIN_WIDTH, 0),
                MinimumSize = new Size(pnlBody.Width - AUTO_SCROLL_MARGIN_WIDTH, 0),
                AutoSize = true,
                UseCompatibleTextRendering = true
            };

            pnlBody.Controls.Add(control);

            if (justify)
            {
                text = control.Justify(5);
            }

            try
            {
                lblCountDown = countDown;

                // This is a WinForms timer, so Tick runs on the UI thread and can update the label
                // and close the form directly.
                var timer1 = new Timer();
                timer1.Tick += new EventHandler((sender1, ex) => {
                    lblTextCountDown(control, text, requestedEndCountDownAction);
                });

                timer1.Interval = 1000;
                timer1.Start();

                // The timer is disposed together with the label so it stops ticking once the
                // form's controls are torn down.
                control.Disposed += new EventHandler((sender1, ex) => {
                    timer1.Dispose();
                });

                control.Text = $"{control.Text} {convertSecondsToTimer(countDown)}";
            }
            catch (Exception)
            {
            }

            // Uses a 3 px gap instead of CONTROLS_BOTTOM_PADDING.
            _nextControlTop += control.Height + 3;
        }

        /// <summary>
        /// Rebuilds the text from the base text each tick so suffixes do not pile up. Starting from
        /// 60, the first tick shows 59; the 60th tick reaches zero, runs the requested action and
        /// closes the form without showing 0.
        /// </summary>
        private void lblTextCountDown(Label control, string text, string requestedEndCountDownAction)
        {
            lblCountDown--;
            if (lblCountDown == 0)
            {
                ExecImmediateAction(requestedEndCountDownAction);
                this.Close();
                return;
            }

            control.Text = $"{text}  {convertSecondsToTimer(lblCountDown)}";
        }

        /// <summary>
        /// Hour and minute parts are omitted when zero and use singular or plural wording; the
        /// seconds part is always present. For example, 3725 yields 1 hour, 2 minutes and 5
        /// seconds, and 45 yields only the seconds.
        /// </summary>
        private string convertSecondsToTimer(int seconds)
        {
            var time = TimeSpan.FromSeconds(seconds);
            var hours = (time.Hours > 0 ? time.Hours == 1 ? "1 ora " : $"{time.Hours} ore " : string.Empty);
            var minutes = (time.Minutes > 0 ? time.Minutes == 1 ? "1 minuto " : $"{time.Minutes} minuti " : string.Empty);
            return $"{hours}{minutes}{time.Seconds} secondi";
        }

        /// <summary>
        /// Centres the image horizontally in the area right of the icon column. If Width were 600,
        /// ICON_WIDTH 50, LEFT_PADDING 10 and the image 200 wide, the left margin would be (600 −
        /// 50 − 10 − 200) / 2 = 170.
        /// </summary>
        private void AddPictureBox(Image image)
        {
            var imageWidth = (double)image.Width;
            var imageHeight = image.Height;
            var paneWidth = Width - ICON_WIDTH - LEFT_PADDING - (int)imageWidth;
            var leftMargin = paneWidth / 2;

            var control = new PictureBox
            {
                BackColor = pnlBody.BackColor,
                Image = image,
                Location = new Point(leftMargin, _nextControlTop),
                Width = (int)imageWidth,
                Height = imageHeight,
                SizeMode = PictureBoxSizeMode.Zoom
            };

            pnlBody.Controls.Add(control);

            _nextControlTop += control.Height + CONTROLS_BOTTOM_PADDING;
        }

        /// <summary>
        /// Read-only, borderless rich text. controlHeigth above zero fixes the height; otherwise
        /// the height is measured from the text.
        /// </summary>
        private void AddRichTextBox(string text, int indent = 15, RichTextBoxScrollBars scrollBars = RichTextBoxScrollBars.Vertical, int controlHeigth = 0)
        {
            var control = new RichTextBox
            {
                AutoSize = true,
                BackColor = BackColor,
                Padding = new Padding(indent, 15, indent, 15),
                Location = new Point(0, _nextControlTop),
                ReadOnly = true,
                BorderStyle = BorderStyle.None,
                WordWrap = true,
                Multiline = true,
                ScrollBars = scrollBars
            };
            // Applies the padding as left and right selection indents across the box's contents
            // before the text is loaded.
            control.SelectAll();
            control.SelectionIndent = control.Padding.Left;
            control.SelectionRightIndent = control.Padding.Right;
            control.DeselectAll();
            control.Width = pnlBody.Width - control.Left - 25;

            control.LinkClicked += delegate (object sender, LinkClickedEventArgs e)
            {
                // A clicked link becomes an OPEN_URL action carrying the link text.
                ExecImmediateAction($"OPEN_URL={e.LinkText}");
            };

            if (RichTextBoxScrollBars.None.Equals(control.ScrollBars))
            {
                // Without its own scrollbars, the box forwards wheel movement to pnlBody.
                // AutoScrollPosition reads negative and is set with positive values, hence the
                // negation. For example, Y −100 with Delta −120 gives 220, scrolling further down.
                control.MouseWheel += delegate (object s, MouseEventArgs e)
                {
                    var currentPosition = pnlBody.AutoScrollPosition;
                    var nextPosition = new Point(currentPosition.X, -(currentPosition.Y + e.Delta));

                    pnlBody.AutoScrollPosition = nextPosition;
                };
            }

            pnlBody.Controls.Add(control);

            // Text starting with a brace is loaded as RTF markup; anything else is loaded as plain
            // text.
            if (text.StartsWith("{"))
            {
                control.Rtf = text;
            }
            else
            {
                control.Text = text;
            }
            // Measures the plain text at the box width with word breaks, then adds the vertical
            // padding.
            var preferredSize = TextRenderer.MeasureText(control.Text, control.Font, control.Size, TextFormatFlags.WordBreak);
            control.Height = (controlHeigth > 0 ? controlHeigth : preferredSize.Height + control.Padding.Top + control.Padding.Bottom);

            _nextControlTop += control.Height + CONTROLS_BOTTOM_PADDING;
        }

        /// <summary>
        /// A blank name does nothing. Otherwise it must run before Init's height calculation so the
        /// now-visible panel is counted.
        /// </summary>
        private void AddCheckBoxToHideThisMessage(string mwOptionName)
        {
            if (!string.IsNullOrWhiteSpace(mwOptionName))
            {
                pnlHideThisMessage.Visible = true;
                chkHideThisMessage.Left = ((Width - chkHideThisMessage.Width) / 2 + CONTROLS_BOTTOM_PADDING);
                _mwOptionHideThisMessage = mwOptionName;
            }
        }

        /// <summary>
        /// Draws the wizard step strip centred on an assumed 50 px per page, with a 1-based
        /// _pageIndex. For example, page 2 of 4 shows page_done, page_2, page_3_todo and
        /// page_4_todo. A page number without a matching resource makes GetObject return null, and
        /// the Width access then throws.
        /// </summary>
        private void AddPageAdvancement()
        {
            var left = (pnlBody.Width - (50 * _pageCount)) / 2;
            for (int i = 0; i < _pageIndex - 1; i++)
            {
                var image = Properties.Resources.page_done;
                var control = new PictureBox
                {
                    BackColor = pnlBody.BackColor,
                    Image = image,
                    Location = new Point(left, _nextControlTop),
                    Width = image.Width,
                    Height = image.Height,
                    SizeMode = PictureBoxSizeMode.Normal
                };

                pnlBody.Controls.Add(control);

                left += image.Width;
            }

            var imageDone = (Image)Properties.Resources.ResourceManager.GetObject($"page_{_pageIndex}");
            var currentPageControl = new PictureBox
            {
                BackColor = pnlBody.BackColor,
                Image = imageDone,
                Location = new Point(left, _nextControlTop),
                Width = imageDone.Width,
                Height = imageDone.Height,
                SizeMode = PictureBoxSizeMode.Normal
            };

            pnlBody.Controls.Add(currentPageControl);
            left += imageDone.Width;

            for (int i = _pageIndex; i < _pageCount; i++)
            {
                var image = (Image)Properties.Resources.ResourceManager.GetObject($"page_{i + 1}_todo");
                var control = new PictureBox
                {
                    BackColor = pnlBody.BackColor,
                    Image = image,
                    Location = new Point(left, _nextControlTop),
                    Width = image.Width,
                    Height = image.Height,
                    SizeMode = PictureBoxSizeMode.Normal
                };

                pnlBody.Controls.Add(control);

                left += image.Width;
            }

            _nextControlTop += 35;
        }


        /// <summary>
        /// The action key serves both as the control's Name and as the dictionary key. When shown,
        /// the label is a fixed 200 px wide and right-aligned, and the text box starts after it
        /// plus a gap.
        /// </summary>
        private void AddTextBox(WizardAction actionType, string optionName, string label, string defaultValue = "", bool showLabel = true, bool labelBold = false, CharacterCasing characterCasing = CharacterCasing.Normal, bool readOnly = false, bool isRequired = false, bool usePasswordChar = false, bool execActionEvenIfFieldEmpty = false, List<(string url, string linkText, int linkVisited)> links = null, Action<Control, string> OnTextChanged = null, Action<Control, string> OnLostFocus = null, WizardFieldRequirement[] fieldRequirements = null)
        {
            var actionKey = GetWizardActionKey(actionType, optionName);

            var x = 0;
            if (showLabel)
            {
                var labelControl = new LinkLabel
                {
                    BackColor = pnlBody.BackColor,
                    Text = $"{label}:",
                    Font = labelBold ? new Font(Font, FontStyle.Bold) : Font,
                    TextAlign = ContentAlignment.MiddleRight,
                    Location = new Point(0, _nextControlTop),
                    Padding = new Padding(0, 0, 0, 0),
                    MinimumSize = new Size(200, 0),
                    MaximumSize = new Size(200, 0),
                    AutoSize = true
                };

                pnlBody.Controls.Add(labelControl);

                x = labelControl.Left + labelControl.Width + CONTROLS_BOTTOM_PADDING;
                ManageLinks(labelControl, links, false);
            }

            var tagList = new List<string>(); 
            if (isRequired)
            {
                // The tag lists requirement entries. For required fields, the label's final
                // characters matching the mandatory suffix are cut, so "Codice (obbligatorio)"
                // becomes "Codice".
                tagList.Add(string.Format("{0}: {1}", WizardFieldRequirement.REQUIRED_FIELD, (label.Contains(" (obbligatorio)") ? label.Substring(0, label.Length - " (obbligatorio)".Length) : label)));
            }

            if (fieldRequirements != null)
            {
                fieldRequirements.ToList().ForEach(c => tagList.Add(string.Format("{0}: {1}", c, label)));
            }

            // Read-only boxes are grey, out of the tab order and given TabIndex 999; required ones
            // are aquamarine. Password boxes are half-width to leave room for the reveal checkbox.
            var thisControl = new TextBox
            {
                Name = actionKey,
                Location = new Point(x, _nextControlTop),
                Width = (usePasswordChar ? 125 : 250),
                PasswordChar = (char)(usePasswordChar ? '*' : 0),
                Tag = tagList,
                BackColor = readOnly ? Color.LightGray : ((isRequired) ? Color.Aquamarine : Color.White),
                CharacterCasing = characterCasing,
                ReadOnly = readOnly,
                TabIndex = readOnly ? 999 : _nextControlTab++,
                TabStop = !readOnly
            };

            if (usePasswordChar)
            {
                var chk = new CheckBox
                {
                    TabIndex = _nextControlTab++,
                    Location = new Point(thisControl.Left + thisControl.Width + CONTROLS_BOTTOM_PADDING, (int)_nextControlTop),
                    Text = "mostra caratteri",
                    AutoSize = true
                };
                chk.CheckedChanged += delegate
                {
                    // A PasswordChar of zero shows the text normally.
                    thisControl.PasswordChar = (char)(chk.Checked ? 0 : '*');
                };

                pnlBody.Controls.Add(chk);
            }

            // A non-blank earlier value in the shared dictionary wins over defaultValue, so
            // revisiting a page restores what was typed. A missing key leaves the value null.
            _wizardEnqueuedActions.TryGetValue(actionKey, out string valueToSaveInDb);
            var textBoxText = (!string.IsNullOrWhiteSpace(valueToSaveInDb) ? valueToSaveInDb : defaultValue);

            thisControl.Text = textBoxText;
            // Registers the field at once so it has an action even if never edited, and fires
            // OnLostFocus once so dependent logic sees the initial value.
            AddOrUpdateWizardAction(actionType, optionName, thisControl.Text, label, thisControl.Text, execActionEvenIfFieldEmpty);
            OnLostFocus?.Invoke(thisControl, thisControl.Text);

            thisControl.LostFocus += delegate
            {
                AddOrUpdateWizardAction(actionType, optionName, thisControl.Text, label, thisControl.Text, execActionEvenIfFieldEmpty);
                OnLostFocus?.Invoke(thisControl, thisControl.Text);
            };

            thisControl.TextChanged += delegate
            {
                AddOrUpdateWizardAction(actionType, optionName, thisControl.Text, label, thisControl.Text, execActionEvenIfFieldEmpty);
                OnTextChanged?.Invoke(thisControl, thisControl.Text);
            };

            // Disabling removes the field's action and re-enabling restores it with the current
            // text.
            thisControl.EnabledChanged += delegate
            {
                if (thisControl.Enabled)
                {
                    AddOrUpdateWizardAction(actionType, optionName, thisControl.Text, label, thisControl.Text, execActionEvenIfFieldEmpty);
                }
                else
                {
                    RemoveWizardAction(actionType, optionName, false);
                }
            };

            pnlBody.Controls.Add(thisControl);

            _nextControlTop += thisControl.Height + CONTROLS_BOTTOM_PADDING;
        }

        private void AddCheckBox(WizardAction actionType, string optionName, string label, bool defaultValue = false, string optionValueIfChecked = null, string optionValueIfNotChecked = null, bool showLabel = true, bool bold = false, bool indent = false, bool execActionIfUnchecked = true, Action<Control, bool> OnCheckedChanged = null)
        {
            // Mirrors AddTextBox: the key names the control and indexes the shared dictionary.
            var actionKey = GetWizardActionKey(actionType, optionName);

            var thisControl = new CheckBox
            {
                TabIndex = _nextControlTab++,
                Name = actionKey,
                BackColor = pnlBody.BackColor,
                Font = bold ? new Font(Font, FontStyle.Bold) : Font,
                Location = new Point((indent ? 25 : 5), _nextControlTop),
                Width = 24,
                Text = (showLabel ? $"   {label}" : string.Empty),
                AutoSize = true
            };

            _wizardEnqueuedActions.TryGetValue(actionKey, out string valueToSaveInDb);
            // A blank stored value uses defaultValue. A value equal to either custom option value
            // is checked only if it equals optionValueIfChecked. Anything else must parse as a
            // boolean; for example, "True" without custom values parses to checked.
            var checkBoxChecked = string.IsNullOrWhiteSpace(valueToSaveInDb) ? defaultValue : (valueToSaveInDb.Equals(optionValueIfChecked) || valueToSaveInDb.Equals(optionValueIfNotChecked) ? valueToSaveInDb.Equals(optionValueIfChecked) : bool.Parse(valueToSaveInDb));

            thisControl.Checked = checkBoxChecked;

            // The stored option value is the custom value for the current state, or "True"/"False"
            // when that custom value is null. The display value is always "True"/"False".
            var optionValue = (!thisControl.Checked ? optionValueIfNotChecked ?? thisControl.Checked.ToString() : optionValueIfChecked ?? thisControl.Checked.ToString());
            AddOrUpdateWizardAction(actionType, optionName, optionValue, label, thisControl.Checked.ToString(), execActionIfUnchecked);
            OnCheckedChanged?.Invoke(thisControl, thisControl.Checked);

            thisControl.CheckedChanged += delegate
            {
                var currentOptionValue = (!thisControl.Checked ? optionValueIfNotChecked ?? thisControl.Checked.ToString() : optionValueIfChecked ?? thisControl.Checked.ToString());
                AddOrUpdateWizardAction(actionType, optionName, currentOptionValue, label, thisControl.Checked.ToString(), execActionIfUnchecked);
                OnCheckedChanged?.Invoke(thisControl, thisControl.Checked);
            };

            // Same enable/disable rule as the text box: disabling drops the action and enabling
            // re-adds it with the current state.
            thisControl.EnabledChanged += delegate
            {
                if (thisControl.Enabled)
                {
                    var currentOptionValue = (!thisControl.Checked ? optionValueIfNotChecked ?? thisControl.Checked.ToString() : optionValueIfChecked ?? thisControl.Checked.ToString());
                    AddOrUpdateWizardAction(actionType, optionName, currentOptionValue, label, thisControl.Checked.ToString(), execActionIfUnchecked);
                }
                else
                {
                    RemoveWizardAction(actionType, optionName, false);
                }
            };

            pnlBody.Controls.Add(thisControl);

            _nextControlTop += thisControl.Height + CONTROLS_BOTTOM_PADDING;
        }
    }
}
