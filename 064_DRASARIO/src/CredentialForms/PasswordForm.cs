using System.Windows.Forms;

namespace CredentialForms
{
    internal enum PasswordFormAction
    {
        Verify,
        Change,
        Reset
    }

    /// <summary>
    /// QUAVETIA password dialog as MmgServiceHelper uses it: enter the password (Verify), change it
    /// (Change, with the new one), or ask for a reset (Reset).
    /// </summary>
    internal class PasswordForm : Form
    {
        private readonly TextBox password = new TextBox { UseSystemPasswordChar = true, Left = 150, Top = 40, Width = 200 };
        private readonly TextBox newPassword = new TextBox { UseSystemPasswordChar = true, Left = 150, Top = 70, Width = 200 };
        private PasswordFormAction action = PasswordFormAction.Verify;

        public PasswordForm(string userName)
        {
            Text = "QUAVETIA";
            Width = 400;
            Height = 190;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Text = userName, Left = 10, Top = 10, Width = 360 });
            Controls.Add(new Label { Text = "Password", Left = 10, Top = 43, Width = 130 });
            Controls.Add(password);
            Controls.Add(new Label { Text = "Nuova password", Left = 10, Top = 73, Width = 130 });
            Controls.Add(newPassword);
            AddButton("OK", 10, PasswordFormAction.Verify);
            AddButton("Cambia", 130, PasswordFormAction.Change);
            AddButton("Ripristina", 250, PasswordFormAction.Reset);
        }

        private void AddButton(string text, int left, PasswordFormAction buttonAction)
        {
            var button = new Button { Text = text, Left = left, Top = 110, Width = 110 };
            button.Click += (s, e) => { action = buttonAction; DialogResult = DialogResult.OK; Close(); };
            Controls.Add(button);
        }

        public PasswordFormAction GetSelectedAction() => action;

        public string GetPassword() => password.Text;

        public string GetNewPassword() => newPassword.Text;
    }
}
