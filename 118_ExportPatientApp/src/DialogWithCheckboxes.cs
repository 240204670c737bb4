/*
 * Builds a modal options dialog at run time: a wrapped message label, one checkbox per
 * OpzioneImport stacked downward, then OK and Annulla buttons, with the client height fitted to
 * the last button. Each checkbox takes its Codice as Name and starts checked or unchecked by the
 * single uguale flag. Clicking OK writes every checkbox state back into the caller's own list by
 * matching Name to Codice, so the caller reads the choices from that list once ShowDialog returns
 * OK. CheckedStates and CheckBoxes expose the same states in creation order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ExportPatientApp
{
    /// <summary>
    /// Value type: a list holds copies, so changing an option means storing a new instance back at
    /// its index, as the OK handler does.
    /// </summary>
    public struct OpzioneImport
    {
        public string Descrizione, Codice;
        public bool Valore;
        
        public OpzioneImport(string descrizione, string codice, bool valore)
        {
            Descrizione = descrizione;
            Codice = codice;
            Valore = valore;
        }
    }

    public class DialogWithCheckboxes : Form
    {
        // Property to retrieve CheckedStates
        public List<bool> CheckedStates
        {
            get
            {
                var retList = new List<bool>();
                foreach (var cb in CheckBoxes)
                {
                    retList.Add(cb.Checked);
                }

                return retList;
            }
        }

        /// <summary>
        /// Filled by the constructor in the same order as the options list; CheckedStates and the
        /// OK handler both walk it.
        /// </summary>
        public List<CheckBox> CheckBoxes { get; private set; } = new List<CheckBox>();

        // Constructor to create dialog dynamically with given message and checkbox options
        public DialogWithCheckboxes(string message, List<OpzioneImport> opzioni, bool uguale)
        {
            this.Text = "Opzioni";

            // Label for the dialog message
            var messageLabel = new Label
            {
                Text = message,
                AutoSize = true,
                Top = 10,
                Left = 10,
                MaximumSize = new Size(360, 0)
            };
            this.Controls.Add(messageLabel);

            // The label has AutoSize and a 360 px maximum width, so long messages wrap and its
            // Bottom is already final here; each checkbox then goes 5 px below the previous one.
            int currentTop = messageLabel.Bottom + 10;

            // Create checkboxes dynamically
            foreach (var opzione in opzioni)
            {
                var checkbox = new CheckBox
                {
                    Name = opzione.Codice,
                    Text = opzione.Descrizione,
                    AutoSize = true,
                    Left = 10,
                    Top = currentTop,
                    Checked = uguale
                };
                this.Controls.Add(checkbox);
                CheckBoxes.Add(checkbox);
                currentTop = checkbox.Bottom + 5;
            }

            // OK and Cancel buttons
            var okButton = new Button
            {
                Text = "OK",
                DialogResult = DialogResult.OK,
                Left = 200,
                Width = 80,
                Top = currentTop + 10
            };

            var cancelButton = new Button
            {
                Text = "Annulla",
                DialogResult = DialogResult.Cancel,
                Left = 290,
                Width = 80,
                Top = currentTop + 10
            };

            this.Controls.Add(okButton);
            this.Controls.Add(cancelButton);

            //qui con il click devo creare una lista
            okButton.Click += (sender, e) => OnOkButtonPressed(opzioni);

            // Enter and Escape map to these buttons; only OK runs the write-back handler, so
            // Escape or Annulla leaves the caller's list unchanged.
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;

            // Height follows the buttons: their Bottom plus a 10 px margin.
            this.ClientSize = new Size(400, okButton.Bottom + 10);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
        }

        /// <summary>
        /// For each checkbox, the first option whose Codice equals its Name is replaced with its
        /// text, code and current checked state. With duplicate codes, every matching checkbox
        /// writes that first entry, and the later entry keeps its old value.
        /// </summary>
        private void OnOkButtonPressed(List<OpzioneImport> opzioni)
        {
            foreach (var cb in CheckBoxes)
            {
                var checkedvalue = cb.Checked;
                foreach (var opz in opzioni)
                {
                    if (opz.Codice == cb.Name)
                    {
                        OpzioneImport newOpzione = new OpzioneImport(cb.Text, cb.Name, checkedvalue);
                        // Setting an item changes the list's version, so the break right after the
                        // assignment is what keeps the foreach from throwing on its next step.
                        int index = opzioni.IndexOf(opz);
                        if (index < 0) break;
                        opzioni[index] = newOpzione;
                        break;
                    }
                }
               
            }
        }
    }
}
