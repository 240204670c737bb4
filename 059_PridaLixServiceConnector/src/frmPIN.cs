// PIN prompt ServiceConnector shows when no PIN was given before unlocking the card: missing from
// the repo; a small dialog with the PIN the caller reads.
using System;
using System.Windows.Forms;

namespace PridaLix.ServiceConnector
{
    public class frmPIN : Form
    {
        private readonly TextBox txtPin = new TextBox { UseSystemPasswordChar = true, Left = 12, Top = 12, Width = 200 };

        public frmPIN()
        {
            Text = "PIN";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(224, 76);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 56, Top = 42 };
            var cancel = new Button { Text = "Annulla", DialogResult = DialogResult.Cancel, Left = 137, Top = 42 };
            Controls.AddRange(new Control[] { txtPin, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string PIN => txtPin.Text;
    }
}
