/*
 * Reads debug settings from the local-machine registry and shows debug message boxes that stay
 * above other windows. A caller passes a function name, message and level to Tools.MsgDbg. It
 * drops the message when the level is below the configured debug_level, picks an icon, wraps the
 * text in a header, and shows it only when the registry debug value is yes. TopMostMessageBox
 * wraps MessageBox with a hidden topmost owner form, and also builds custom dialogs on a separate
 * STA thread with a checkbox, a read-only text box or an editable input field. Those custom
 * dialogs share one static form field, which the button click handlers close by setting its
 * DialogResult.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;


namespace Elvetia.Security
{
  /// <summary>
  /// Static helpers. The debug methods catch all exceptions, so a registry or UI failure ends in a
  /// default value or no message rather than an error. RegistryGet itself does not catch.
  /// </summary>
  class Tools
  {
      /// <summary>
      /// Values rise with severity, and MsgDbg compares them numerically against the configured
      /// level, so this order is the filter order. The names must match the upper-cased registry
      /// text for Enum.Parse to succeed.
      /// </summary>
      public enum ErrorLevelTypes
      {
          /// <summary>
          /// Debug level, NO: not the default , only when DEBUG development
          /// or troubleshooting
          /// </summary>
          DEBUG = 0, 
          INFO = 1,
          WARN = 2,
          ERROR = 3,
          CRITICAL = 4
      };
  
   
    #region Registry Section

      /// <summary>
      /// Root for the registry reads here; RegistryGet opens subkeys of it read-only.
      /// </summary>
      public static RegistryKey HKLM()
      {
          return Registry.LocalMachine;
      }


    #endregion

      #region Debug Section
      /// <summary>
      /// A message is shown only when its level is at or above the configured level, which is ERROR
      /// if unset or unreadable. The private overload then also requires the debug flag to be yes.
      /// Example: with debug_level WARN, WARN, ERROR and CRITICAL pass, while DEBUG and INFO are
      /// dropped.
      /// </summary>
      public static void MsgDbg(string functionName, string message, ErrorLevelTypes erroLevelType)
      {
          try
          {
              // The registry is read on every call, so a change to debug_level applies to the next
              // message.
              if (erroLevelType < GetMillewinDebugLevel())
              {
                  return; // messaggio non gestito
              }

              MessageBoxIcon messageBoxIcon;
              // ERROR and CRITICAL get the stop icon; the three lower levels get the information
              // icon.
              if (erroLevelType >= ErrorLevelTypes.ERROR)
              {
                  // ERROR or CRITICAL error message
                  messageBoxIcon = MessageBoxIcon.Hand;
              }
              else
              {
                  // DEBUG or INFO or WARN
                  messageBoxIcon = MessageBoxIcon.Asterisk;
              }

              // The header lists level, application and function, then blank lines before the
              // message; the footer only adds trailing blank lines.
              string header = "Tipo messaggio:  " + erroLevelType.ToString() + Environment.NewLine + Environment.NewLine
                  + "Applicazione:      NORVATEC" + Environment.NewLine
                  + "Funzione:             " + functionName + Environment.NewLine + Environment.NewLine + Environment.NewLine
                  + "MESSAGGIO: " + Environment.NewLine;

              string footer = Environment.NewLine + Environment.NewLine + Environment.NewLine;

              // Resolves to the private two-argument overload, which makes the second, independent
              // check on the debug flag.
              MsgDbg(header + message + footer, messageBoxIcon);
          }
          catch (Exception)
          {
              /* NON gestita ECCEZIONE in questa funzione di visualizzazione debug 
               * e non è quindi possibile scaturisca una ECCEZIONE in cui dovrebbe essere ancora
               * chiamata questa funzione
               */
          }
      }  

      /// <summary>
      /// Return driver level value
      /// </summary>
      /// <returns>value</returns>
      public static string GetMillewinDebugLevelString()
      {
          // Returned only when the read throws. It matches no enum name, so GetMillewinDebugLevel
          // falls back to ERROR.
          string result = "ERR";
          try
          {
              // Upper-cased because Enum.Parse without ignoreCase is case-sensitive. A missing key
              // or value yields an empty string here, not ERR.
              result = RegistryGet(Tools.HKLM(), Tools.RegistryElvetiaKey(), "debug_level").ToUpper();
          }
          catch (Exception)
          {
          }

          return result;
      }

      /// <summary>
      /// Get the Debug level expected for messages
      /// </summary>
      /// <returns></returns>
      public static ErrorLevelTypes GetMillewinDebugLevel()
      {
          // Default kept whenever parsing fails, as for an empty string, ERR or any unknown name.
          ErrorLevelTypes debugLevel = ErrorLevelTypes.ERROR;

          try
          {
              // Numeric text also parses, so a stored 1 gives INFO and a stored 2 gives WARN.
              debugLevel = (ErrorLevelTypes)Enum.Parse(typeof(ErrorLevelTypes), GetMillewinDebugLevelString());
          }
          catch (Exception)
          {
              // result errorlevel
          }

          return debugLevel;
      }

      /// <summary>
      /// Visualizza un messagebox debug
      /// </summary>
      /// <param name="message">messaggio visualizzato</param>
      private static void MsgDbg(string message, MessageBoxIcon messageBoxIcon)
      {
          // Shows nothing unless the debug flag is set, even for messages that passed the level
          // filter; any display failure is ignored.
          try
          {
              if (IsMwDebugging())
              {
                  // Uses the icon overload, so the box is owned by a topmost form.
                  TopMostMessageBox.Show(message, "NORVATEC DEBUG SYSTEM", MessageBoxButtons.OK, messageBoxIcon);                  
              }
          }
          catch (Exception)
          {
          }
      }   
      
      /// <summary>
      /// True only when the debug value, lower-cased, equals yes, so Yes and YES also count. A
      /// missing key or value gives an empty string and so false, and any exception also gives
      /// false.
      /// </summary>
      public static bool IsMwDebugging()
      {
          try
          {
              if (RegistryGet(HKLM(),RegistryElvetiaKey(), "debug").ToLower().Equals("yes"))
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
      #endregion

      #region RegistryFunctions
      /// <summary>
      /// Subkey under HKLM from which both the debug and debug_level values are read.
      /// </summary>
      public static string RegistryElvetiaKey()
      {
          return @"SOFTWARE\Elvetia-Teltaza\";
      }

      /// <summary>
      /// Opens the subkey read-only and returns the value as text. A missing subkey or value yields
      /// an empty string. Non-string values go through ToString, so a DWORD of 2 returns "2".
      /// </summary>
      public static string RegistryGet(RegistryKey root, string key, string stringValueName)
      {
          RegistryKey regKey = root.OpenSubKey(key, false);
          if (regKey != null)
          {
              return regKey.GetValue(stringValueName, string.Empty).ToString();
          }
          else
          {
              return string.Empty;
          }
      }
      #endregion
  }

  public static partial class TopMostMessageBox
  {
      /// <summary>
      /// Each threaded dialog stores its form here before wiring its buttons, and the click
      /// handlers set DialogResult on whatever form this field holds when clicked. The plain
      /// MessageBox overloads use a local of the same name instead.
      /// </summary>
      private static Form topmostForm;

      #region Show
      /// <summary>
      /// Defaults to an empty title and a single OK button.
      /// </summary>
      public static DialogResult Show(string message)
      {
          return Show(message, string.Empty, MessageBoxButtons.OK);
      }

      /// <summary>
      /// Defaults to a single OK button.
      /// </summary>
      public static DialogResult Show(string message, string title)
      {
          return Show(message, title, MessageBoxButtons.OK);
      }

      /// <summary>
      /// Creates a 1x1 form, shows it and makes it TopMost, then passes it as owner to
      /// MessageBox.Show so the box opens above other windows. The using block disposes the owner
      /// once the box closes.
      /// </summary>
      public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
      {
          // This local shadows the static field, so these overloads never touch the form the click
          // handlers use.
          using (Form topmostForm = new Form())
          {
              Size s = new Size(1, 1);
              topmostForm.Size = s;
              topmostForm.StartPosition = FormStartPosition.Manual;

              Rectangle rect = SystemInformation.VirtualScreen;

              // X is taken from the virtual screen's Bottom and Y from its Right, each plus 10. A
              // 1920x1080 virtual screen at the origin gives (1090, 1930).
              topmostForm.Location = new Point(rect.Bottom + 10, rect.Right + 10);
              topmostForm.Show();
              topmostForm.Focus();
              topmostForm.BringToFront();
              topmostForm.TopMost = true;


              DialogResult dialogResult = MessageBox.Show(topmostForm, message, title, buttons);

              return dialogResult;
          }
      }

      /// <summary>
      /// Same as the three-argument overload, but passes the icon through; MsgDbg calls this one.
      /// </summary>
      public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
      {
          using (Form topmostForm = new Form())
          {
              Size s = new Size(1, 1);
              topmostForm.Size = s;
              topmostForm.StartPosition = FormStartPosition.Manual;

              Rectangle rect = SystemInformation.VirtualScreen;

              topmostForm.Location = new Point(rect.Bottom + 10, rect.Right + 10);
              topmostForm.Show();
              topmostForm.Focus();
              topmostForm.BringToFront();
              topmostForm.TopMost = true;

              DialogResult dialogResult = MessageBox.Show(topmostForm, message, title, buttons, icon);

              return dialogResult;
          }
      } 
      #endregion

      #region Show with CheckBox
      /// <summary>
      /// Builds a dialog with a label, buttons and a checkbox on a new STA thread, and blocks on
      /// Join until it closes. It returns the DialogResult, and through isChecked the checkbox's
      /// final state. Only OK (one Ok button) and YesNo (Sì and No) add buttons; other values add
      /// none, leaving the title-bar close box as the way out.
      /// </summary>
      public static DialogResult Show(string message, string title, MessageBoxButtons buttons, string checkBoxText, System.Boolean alreadyChecked, out System.Boolean isChecked)
      {
          // Stays OK if ShowDialog is never reached. It is written by the thread and read after
          // Join.
          DialogResult topMostMessageBoxResult = DialogResult.OK;
          int buttonHeight = 24;
          int buttonWidth = 90;
          int formBorderHeight = 20;
          int formBorderWidth = 5;
          int tabHeight = 20;
          int tabWidth = 20;
          int buttonsWidths;
          int labelWidth;
          int formWidth;
          // Assumed average character width in pixels, used to estimate how many lines the
          // checkbox text wraps to.
          double mediumFontWidth = 6;
          // Captured by the delegate and copied to isChecked after Join, because an out parameter
          // cannot be used inside an anonymous method.
          System.Boolean is_Checked = false;

          Thread thread;
          thread = new Thread(delegate()
          {
              // Assigned before the buttons are wired, because their click handlers close the form
              // through this static field.
              topmostForm = new Form();
              try
              {
                  Label messageLabel = new Label();
                  messageLabel.AutoSize = true;
                  messageLabel.BringToFront();
                  messageLabel.Text = message;
                  messageLabel.Top = tabHeight;
                  messageLabel.Left = tabWidth;
                  topmostForm.Controls.Add(messageLabel);

                  Button buttonOk = new Button();
                  buttonOk.Height = buttonHeight;
                  buttonOk.Width = buttonWidth;
                  buttonOk.BringToFront();
                  buttonOk.Text = "Ok";
                  // Ok, Yes and No share one Top just below the label; all three are positioned
                  // even though only some are added.
                  buttonOk.Top = messageLabel.Top + messageLabel.Height + tabHeight;
                  buttonOk.Click += new EventHandler(OnButtonOkClick);

                  Button buttonYes = new Button();
                  buttonYes.Height = buttonHeight;
                  buttonYes.Width = buttonWidth;
                  buttonYes.BringToFront();
                  buttonYes.Text = "Sì";
                  buttonYes.Top = messageLabel.Top + messageLabel.Height + tabHeight;
                  buttonYes.Click += new EventHandler(OnButtonYesClick);

                  Button buttonNo = new Button();
                  buttonNo.Height = buttonHeight;
                  buttonNo.Width = buttonWidth;
                  buttonNo.BringToFront();
                  buttonNo.Text = "No";
                  buttonNo.Top = messageLabel.Top + messageLabel.Height + tabHeight;
                  buttonNo.Click += new EventHandler(OnButtonNoClick);


                  // Width needed for the buttons and their gaps. For YesNo this is 2*90 + 3*20 =
                  // 240, for OK it is 90 + 2*20 = 130, and unknown values give 0.
                  switch (buttons)
                  {
                      case (MessageBoxButtons.AbortRetryIgnore):
                          buttonsWidths = 3 * buttonWidth + 4 * tabWidth;
                          break;

                      case (MessageBoxButtons.OK):
                          buttonsWidths = buttonWidth + 2 * tabWidth;
                          topmostForm.Controls.Add(buttonOk);
                          break;

                      case (MessageBoxButtons.OKCancel):
                          buttonsWidths = 2 * buttonWidth + 3 * tabWidth;
                          break;

                      case (MessageBoxButtons.RetryCancel):
                          buttonsWidths = 2 * buttonWidth + 3 * tabWidth;
                          break;

                      case (MessageBoxButtons.YesNo):
                          buttonsWidths = 2 * buttonWidth + 3 * tabWidth;
                          topmostForm.Controls.Add(buttonYes);
                          topmostForm.Controls.Add(buttonNo);
                          break;

                      case (MessageBoxButtons.YesNoCancel):
                          buttonsWidths = 3 * buttonWidth + 4 * tabWidth;
                          break;

                      default:
                          buttonsWidths = 0;
                          break;
                  }

                  labelWidth = messageLabel.Width + 2 * tabWidth;

                  // The wider of buttons and label, plus 25 px of margin and border. A label 150
                  // px wide gives labelWidth 190; with YesNo, 240 is wider, so formWidth is 265.
                  formWidth = (buttonsWidths > labelWidth ? buttonsWidths : labelWidth) + tabWidth + formBorderWidth;

                  CheckBox checkBox = new CheckBox();
                  checkBox.Text = checkBoxText;
                  checkBox.BringToFront();
                  checkBox.Checked = alreadyChecked;
                  // Placed below the Ok row even when Ok is not on the form, since all buttons
                  // share the same Top.
                  checkBox.Top = buttonOk.Top + buttonOk.Height + tabHeight;
                  checkBox.Left = tabWidth;
                  checkBox.Width = formWidth - 2 * tabWidth;
                  // Height is 16 px per estimated line. For example, 60 characters at 6 px over a
                  // 225 px width give ceil(1.6) = 2 lines, or 32 px; empty text gives 0.
                  checkBox.Height = 16 * (Convert.ToInt16(Math.Ceiling(Convert.ToDouble(checkBox.Text.Length) * mediumFontWidth / checkBox.Width)));
                  topmostForm.Controls.Add(checkBox);

                  topmostForm.Text = title;
                  // The close box appears only for button sets other than OK and YesNo. Closing
                  // through it ends ShowDialog with Cancel.
                  topmostForm.ControlBox = buttons != MessageBoxButtons.OK && buttons != MessageBoxButtons.YesNo;
                  topmostForm.ShowIcon = false;
                  topmostForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                  topmostForm.StartPosition = FormStartPosition.CenterScreen;

                  topmostForm.Width = formWidth;
                  topmostForm.Height = checkBox.Top + checkBox.Height + tabHeight + formBorderHeight;
                  // Ok is centred, and Yes and No sit either side of the centre with a 20 px gap.
                  // A width of 265 puts Yes at 32 and No at 142.
                  buttonOk.Left = (topmostForm.Width - buttonOk.Width) / 2;
                  buttonYes.Left = (topmostForm.Width - tabWidth) / 2 - buttonOk.Width;
                  buttonNo.Left = (topmostForm.Width + tabWidth) / 2;

                  // Re-asserts TopMost and focus every time the form is activated.
                  topmostForm.Activated += new EventHandler(topmostForm_Activated);

                  // Blocks this thread until a click handler sets DialogResult or the form is
                  // closed.
                  topMostMessageBoxResult = topmostForm.ShowDialog();

                  // Read after ShowDialog returns but before the finally block disposes the form.
                  is_Checked = checkBox.Checked;
              }
              finally
              {
                  topmostForm.Dispose();
              }
          });

          // Windows Forms dialogs need a single-threaded apartment, and the apartment must be set
          // before Start.
          thread.SetApartmentState(ApartmentState.STA);
          thread.Start();

          // Join makes the call synchronous, and makes the thread's writes to the captured locals
          // visible after it returns.
          thread.Join();

          isChecked = is_Checked;
          return topMostMessageBoxResult;
      }   
      #endregion

      #region Show with TextBox
      /// <summary>
      /// Same threaded layout as the checkbox overload, but with a read-only text box showing
      /// textBoxText under the message. Only the DialogResult is returned, not the text.
      /// </summary>
      public static DialogResult Show(string message, string title, MessageBoxButtons buttons, string textBoxText)
      {
          DialogResult topMostMessageBoxResult = DialogResult.OK;
          int buttonHeight = 24;
          int buttonWidth = 90;
          int formBorderHeight = 20;
          int formBorderWidth = 5;
          int tabHeight = 20;
          int tabWidth = 20;
          int buttonsWidths;
          int labelWidth;
          int textWidth;
          int formWidth;
          // Estimated pixels per character, used to size the text box to its content.
          double mediumFontWidth = 6.2;

          Thread thread;
          thread = new Thread(delegate()
          {
              topmostForm = new Form();
              try
              {
                  Label messageLabel = new Label();
                  messageLabel.AutoSize = true;
                  messageLabel.BringToFront();
                  messageLabel.Text = message;
                  messageLabel.Top = tabHeight;
                  messageLabel.Left = tabWidth;
                  topmostForm.Controls.Add(messageLabel);

                  TextBox textBox = new TextBox();
                  textBox.Text = textBoxText;
                  textBox.BringToFront();
                  textBox.Top = messageLabel.Top + messageLabel.Height + tabHeight;
                  textBox.Left = tabWidth;
                  textBox.Height = 16;
                  // 30 characters give 186 px. Convert.ToInt16 throws OverflowException once the
                  // product passes 32767, that is, above 5285 characters.
                  textBox.Width = (int)Convert.ToInt16(textBox.Text.Length * mediumFontWidth);
                  textBox.ReadOnly = true;
                  // Selecting all on key and mouse release keeps the whole text selected for
                  // copying.
                  textBox.KeyUp += new KeyEventHandler(OnTextBoxKeyUp);
                  textBox.MouseUp += new MouseEventHandler(OnTextBoxMouseUp);
                  topmostForm.Controls.Add(textBox);

                  // Buttons sit one gap below the text box, and the form height is derived from
                  // this row.
                  int yPos = textBox.Top + textBox.Height + tabHeight;

                  Button buttonOk = new Button();
                  buttonOk.Height = buttonHeight;
                  buttonOk.Width = buttonWidth;
                  buttonOk.BringToFront();
                  buttonOk.Text = "Ok";
                  buttonOk.Top = yPos;
                  buttonOk.Click += new EventHandler(OnButtonOkClick);

                  Button buttonYes = new Button();
                  buttonYes.Height = buttonHeight;
                  buttonYes.Width = buttonWidth;
                  buttonYes.BringToFront();
                  buttonYes.Text = "Sì";
                  buttonYes.Top = yPos;
                  buttonYes.Click += new EventHandler(OnButtonYesClick);

                  Button buttonNo = new Button();
                  buttonNo.Height = buttonHeight;
                  buttonNo.Width = buttonWidth;
                  buttonNo.BringToFront();
                  buttonNo.Text = "No";
                  buttonNo.Top = yPos;
                  buttonNo.Click += new EventHandler(OnButtonNoClick);


                  switch (buttons)
                  {
                      case (MessageBoxButtons.AbortRetryIgnore):
                          buttonsWidths = 3 * buttonWidth + 4 * tabWidth;
                          break;

                      case (MessageBoxButtons.OK):
                          buttonsWidths = buttonWidth + 2 * tabWidth;
                          topmostForm.Controls.Add(buttonOk);
                          break;

                      case (MessageBoxButtons.OKCancel):
                          buttonsWidths = 2 * buttonWidth + 3 * tabWidth;
                          break;

                      case (MessageBoxButtons.RetryCancel):
                          buttonsWidths = 2 * buttonWidth + 3 * tabWidth;
                          break;

                      case (MessageBoxButtons.YesNo):
                          buttonsWidths = 2 * buttonWidth + 3 * tabWidth;
                          topmostForm.Controls.Add(buttonYes);
                          topmostForm.Controls.Add(buttonNo);
                          break;

                      case (MessageBoxButtons.YesNoCancel):
                          buttonsWidths = 3 * buttonWidth + 4 * tabWidth;
                          break;

                      default:
                          buttonsWidths = 0;
                          break;
                  }

                  labelWidth = messageLabel.Width + 2 * tabWidth;
                  textWidth = textBox.Width + 2 * tabWidth;

                  // The widest of the buttons, label and text box, plus 25 px of margin and
                  // border.
                  formWidth = (buttonsWidths > labelWidth ? (buttonsWidths > textWidth ? buttonsWidths : textWidth) :
                                                             (labelWidth > textWidth ? labelWidth : textWidth)) + tabWidth + formBorderWidth;

                  topmostForm.Text = title;
                  topmostForm.ControlBox = buttons != MessageBoxButtons.OK && buttons != MessageBoxButtons.YesNo;
                  topmostForm.ShowIcon = false;
                  topmostForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                  topmostForm.StartPosition = FormStartPosition.CenterScreen;

                  topmostForm.Width = formWidth;
                  topmostForm.Height = yPos + buttonHeight + tabHeight + formBorderHeight;

                  buttonOk.Left = (topmostForm.Width - buttonOk.Width) / 2;
                  buttonYes.Left = (topmostForm.Width - tabWidth) / 2 - buttonOk.Width;
                  buttonNo.Left = (topmostForm.Width + tabWidth) / 2;

                  topmostForm.Activated += new EventHandler(topmostForm_Activated);

                  topMostMessageBoxResult = topmostForm.ShowDialog();
              }
              finally
              {
                  topmostForm.Dispose();
              }
          });

          thread.SetApartmentState(ApartmentState.STA);
          thread.Start();

          thread.Join();

          return topMostMessageBoxResult; 
      }
      #endregion

      #region ShowInputBox
      /// <summary>
      /// Shows an editable 260 px text box prefilled with textBoxText, using the same threaded
      /// dialog, and returns the box's text once the dialog closes. The DialogResult is not
      /// returned, so closing through the close box still yields the text as it stood.
      /// </summary>
      public static string ShowInputBox(string message, string title, MessageBoxButtons buttons, string textBoxText)
      {
          DialogResult topMostMessageBoxResult = DialogResult.OK;
          // Stays empty only if the thread never reaches the read after ShowDialog.
          string text = string.Empty;
          int buttonHeight = 24;
          int buttonWidth = 90;
          int formBorderHeight = 20;
          int formBorderWidth = 5;
          int tabHeight = 20;
          int tabWidth = 20;
          int buttonsWidths;
          int labelWidth;
          int textWidth;
          int formWidth;

          Thread thread;
          thread = new Thread(delegate()
          {
              topmostForm = new Form();
              try
              {
                  Label messageLabel = new Label();
                  messageLabel.AutoSize = true;
                  messageLabel.BringToFront();
                  messageLabel.Text = message;
                  messageLabel.Top = tabHeight;
                  messageLabel.Left = tabWidth;
                  topmostForm.Controls.Add(messageLabel);

                  TextBox textBox = new TextBox();
                  textBox.Text = textBoxText;
                  textBox.BringToFront();
                  textBox.Top = messageLabel.Top + messageLabel.Height + tabHeight;
                  textBox.Left = tabWidth;
                  textBox.Height = 16;
                  // Fixed width, so textWidth is always 300 and the form is at least 325 px wide.
                  textBox.Width = 260;
                  textBox.Visible = true;
                  topmostForm.Controls.Add(textBox);

                  int yPos = textBox.Top + textBox.Height + tabHeight;

                  Button buttonOk = new Button();
                  buttonOk.Height = buttonHeight;
                  buttonOk.Width = buttonWidth;
                  buttonOk.BringToFront();
                  buttonOk.Text = "Ok";
                  buttonOk.Top = yPos;
                  buttonOk.Click += new EventHandler(OnButtonOkClick);

                  Button buttonYes = new Button();
                  buttonYes.Height = buttonHeight;
                  buttonYes.Width = buttonWidth;
                  buttonYes.BringToFront();
                  buttonYes.Text = "Sì";
                  buttonYes.Top = yPos;
                  buttonYes.Click += new EventHandler(OnButtonYesClick);

                  Button buttonNo = new Button();
                  buttonNo.Height = buttonHeight;
                  buttonNo.Width = buttonWidth;
                  buttonNo.BringToFront();
                  buttonNo.Text = "No";
                  buttonNo.Top = yPos;
                  buttonNo.Click += new EventHandler(OnButtonNoClick);


                  switch (buttons)
                  {
                      case (MessageBoxButtons.AbortRetryIgnore):
                          buttonsWidths = 3 * buttonWidth + 4 * tabWidth;
                          break;

                      case (MessageBoxButtons.OK):
                          buttonsWidths = buttonWidth + 2 * tabWidth;
                          topmostForm.Controls.Add(buttonOk);
                          break;

                      case (MessageBoxButtons.OKCancel):
                          buttonsWidths = 2 * buttonWidth + 3 * tabWidth;
                          // The box has no control box: without its Ok button it could not be closed.
                          topmostForm.Controls.Add(buttonOk);
                          break;

                      case (MessageBoxButtons.RetryCancel):
                          buttonsWidths = 2 * buttonWidth + 3 * tabWidth;
                          break;

                      case (MessageBoxButtons.YesNo):
                          buttonsWidths = 2 * buttonWidth + 3 * tabWidth;
                          topmostForm.Controls.Add(buttonYes);
                          topmostForm.Controls.Add(buttonNo);
                          break;

                      case (MessageBoxButtons.YesNoCancel):
                          buttonsWidths = 3 * buttonWidth + 4 * tabWidth;
                          break;

                      default:
                          buttonsWidths = 0;
                          break;
                  }

                  labelWidth = messageLabel.Width + 2 * tabWidth;
                  textWidth = textBox.Width + 2 * tabWidth;

                  formWidth = (buttonsWidths > labelWidth ? (buttonsWidths > textWidth ? buttonsWidths : textWidth) :
                                                             (labelWidth > textWidth ? labelWidth : textWidth)) + tabWidth + formBorderWidth;

                  topmostForm.Text = title;
                  topmostForm.ControlBox = buttons != MessageBoxButtons.OK && buttons != MessageBoxButtons.YesNo;
                  topmostForm.ShowIcon = false;
                  topmostForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                  topmostForm.StartPosition = FormStartPosition.CenterScreen;

                  topmostForm.Width = formWidth;
                  topmostForm.Height = yPos + buttonHeight + tabHeight + formBorderHeight;

                  buttonOk.Left = (topmostForm.Width - buttonOk.Width) / 2;
                  buttonYes.Left = (topmostForm.Width - tabWidth) / 2 - buttonOk.Width;
                  buttonNo.Left = (topmostForm.Width + tabWidth) / 2;

                  topmostForm.Activated += new EventHandler(topmostForm_Activated);

                  topMostMessageBoxResult = topmostForm.ShowDialog();

                  // Read whatever button or close action ended the dialog, and before the form is
                  // disposed.
                  text = textBox.Text;
              }
              finally
              {
                  topmostForm.Dispose();
              }
          });

          thread.SetApartmentState(ApartmentState.STA);
          thread.Start();

          thread.Join();

          return text; 
      }
      #endregion

      #region Events
      // topmostform activated event handler
      private static void topmostForm_Activated(object sender, EventArgs e)
      {
          // The sender is the form whose Activated event each threaded dialog wires up.
          Form form = (Form)sender;
          form.TopMost = true;
          form.BringToFront();
          form.Focus();
      }

      private static void OnTextBoxMouseUp(object sender, MouseEventArgs e)
      {
          ((TextBox)sender).SelectAll();
      }

      private static void OnTextBoxKeyUp(object sender, KeyEventArgs e)
      {
          ((TextBox)sender).SelectAll();
      }

      /// <summary>
      /// Setting DialogResult on a modal form closes it and ends ShowDialog with that value. The
      /// form is taken from the static field, not from sender.
      /// </summary>
      private static void OnButtonOkClick(object sender, EventArgs e)
      {
          topmostForm.DialogResult = DialogResult.OK;
      }

      /// <summary>
      /// Closes the current dialog with Yes; the No handler does the same with No.
      /// </summary>
      private static void OnButtonYesClick(object sender, EventArgs e)
      {
          topmostForm.DialogResult = DialogResult.Yes;
      }

      private static void OnButtonNoClick(object sender, EventArgs e)
      {
          topmostForm.DialogResult = DialogResult.No;
      } 
      #endregion
  }
}
