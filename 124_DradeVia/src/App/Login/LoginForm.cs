using System;
using System.Drawing;
using System.Windows.Forms;
using Beans;
using DradeVia;

namespace App.Login
{
    /// <summary>
    /// The credentials dialog of DradeVia's Signup and ResetPassword, written from its callers:
    /// after ShowDialog, Action is Signup / ResetPassword when confirmed (Abort otherwise), with
    /// UserName (the SSO e-mail), Password and ResetUserId (the control code). Confirming needs a
    /// password typed twice the same.
    /// </summary>
    internal class LoginForm : Form
    {
        private readonly FormContext context;
        private readonly TextBox txtUser = new TextBox { Width = 260 };
        private readonly TextBox txtCode = new TextBox { Width = 260 };
        private readonly TextBox txtPassword = new TextBox { Width = 260, UseSystemPasswordChar = true };
        private readonly TextBox txtConfirm = new TextBox { Width = 260, UseSystemPasswordChar = true };
        private readonly Button btnOk = new Button { Text = "Conferma", AutoSize = true, Enabled = false };

        public LoginForm(IUser user, string ssoEmail, FormContext context)
        {
            this.context = context;
            Text = context == FormContext.NewCredentials ? "Nuove credenziali" : "Reimposta password";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Action = SelectedAction.Abort;

            txtUser.Text = ssoEmail ?? string.Empty;
            txtUser.ReadOnly = context == FormContext.ResetPassword;

            var grid = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
            AddRow(grid, "E-mail", txtUser);
            if (context == FormContext.ResetPassword)
            {
                AddRow(grid, "Codice ricevuto", txtCode);
            }
            AddRow(grid, "Password", txtPassword);
            AddRow(grid, "Conferma password", txtConfirm);

            var cancel = new Button { Text = "Annulla", AutoSize = true, DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(cancel);
            grid.Controls.Add(buttons, 1, grid.RowCount);
            Controls.Add(grid);
            AcceptButton = btnOk;
            CancelButton = cancel;

            EventHandler check = (s, e) => btnOk.Enabled = IsComplete();
            txtUser.TextChanged += check;
            txtCode.TextChanged += check;
            txtPassword.TextChanged += check;
            txtConfirm.TextChanged += check;
            btnOk.Click += (s, e) =>
            {
                Action = context == FormContext.NewCredentials ? SelectedAction.Signup : SelectedAction.ResetPassword;
                DialogResult = DialogResult.OK;
            };
            Shown += (s, e) => Action = SelectedAction.Abort;
        }

        private static void AddRow(TableLayoutPanel grid, string label, Control box)
        {
            grid.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, grid.RowCount);
            grid.Controls.Add(box, 1, grid.RowCount);
            grid.RowCount++;
        }

        internal bool IsComplete()
        {
            return txtUser.Text.Trim().Length > 0
                && (context == FormContext.NewCredentials || txtCode.Text.Trim().Length > 0)
                && txtPassword.Text.Length > 0
                && txtPassword.Text == txtConfirm.Text;
        }

        public SelectedAction Action { get; private set; }

        public string UserName => txtUser.Text.Trim();

        public string Password => txtPassword.Text;

        public string ResetUserId => txtCode.Text;
    }
}
