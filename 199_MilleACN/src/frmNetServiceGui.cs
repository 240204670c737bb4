// Added: the dialog the certificate forms (frmCompilaInps, frmRettificaINPS, frmAnnullaInps, frmListaInps) open to
// confirm where the receipt is sent, missing from the first commit: written from its uses (built with the patient's
// e-mail and mobile, shown modal, email_address read back after OK).
using System.Windows.Forms;

namespace MilleACN
{
    public class frmNetServiceGui : Form
    {
        public string email_address;
        public string sms_number;
        private readonly TextBox tbEmail = new TextBox { Left = 110, Top = 12, Width = 240 };
        private readonly TextBox tbSms = new TextBox { Left = 110, Top = 40, Width = 240 };

        public frmNetServiceGui(string email_address, string sms_number)
        {
            Text = "Invio ricevuta";
            ClientSize = new System.Drawing.Size(370, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            tbEmail.Text = this.email_address = email_address;
            tbSms.Text = this.sms_number = sms_number;
            Button ok = new Button { Text = "OK", Left = 190, Top = 74, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Annulla", Left = 275, Top = 74, DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => { this.email_address = tbEmail.Text.Trim(); this.sms_number = tbSms.Text.Trim(); };
            Controls.AddRange(new Control[] { new Label { Text = "E-mail", Left = 10, Top = 15 }, tbEmail, new Label { Text = "Cellulare", Left = 10, Top = 43 }, tbSms, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
