using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace ControlManager
{
    /// <summary>
    /// Asks for the e-mail address the cloud writes to at the end of the first upload, starting from
    /// the doctor's; email_address is the confirmed one, empty when cancelled.
    /// </summary>
    public class frmMail : Form
    {
        private readonly TextBox address = new TextBox { Location = new Point(12, 32), Width = 300 };

        public frmMail(string email, WebProxy proxy)
        {
            Text = "Indirizzo e-mail";
            ClientSize = new Size(324, 100);
            address.Text = email;
            Controls.Add(new Label { Text = "Indirizzo a cui inviare l'esito del primo invio:", Location = new Point(12, 10), AutoSize = true });
            var ok = new Button { Text = "OK", Location = new Point(156, 64) };
            var cancel = new Button { Text = "Annulla", Location = new Point(237, 64), DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) =>
            {
                if (!new global::Utility.SMTPEmail.EmailAddress().Parse(address.Text))
                {
                    MessageBox.Show("Indirizzo e-mail non valido.", Text);
                    return;
                }
                email_address = address.Text.Trim();
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { address, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string email_address { get; private set; } = string.Empty;
    }
}
