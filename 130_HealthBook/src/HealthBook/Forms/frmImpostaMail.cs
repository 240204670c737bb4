using System;
using System.Windows.Forms;

namespace HealthBook.Forms
{
    /// <summary>Asks the e-mail address the provisional password goes to (GenericUtility.SendPwdProvvisoria); OK only with an address when it is required.</summary>
    public class frmImpostaMail : Form
    {
        private readonly TextBox txtEmail = new TextBox { Left = 12, Top = 30, Width = 360 };
        private readonly bool _obbligatoria;

        public string email_address { get; private set; }

        public frmImpostaMail(string email, bool obbligatoria)
        {
            _obbligatoria = obbligatoria;
            Text = SalutePersonale.programName;
            Width = 400; Height = 140;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.Add(new Label { Left = 12, Top = 10, Width = 360, Text = "Indirizzo e-mail" });
            txtEmail.Text = email;
            Controls.Add(txtEmail);
            var btnOk = new Button { Left = 216, Top = 60, Text = "OK" };
            var btnAnnulla = new Button { Left = 297, Top = 60, Text = "Annulla", DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.Add(btnOk);
            Controls.Add(btnAnnulla);
            AcceptButton = btnOk;
            CancelButton = btnAnnulla;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (_obbligatoria && string.IsNullOrWhiteSpace(txtEmail.Text))
                return;
            email_address = txtEmail.Text.Trim();
            DialogResult = DialogResult.OK;
        }
    }
}
