using System;
using System.Net;
using System.Windows.Forms;
using HealthBook.Utility;
using MilleBridge;

namespace HealthBook.Forms
{
    /// <summary>
    /// Asks the name (alias) the practice's organisation shows on the portal, sends it
    /// (MMGCalendarInfo.ChangeOrganizationAlias) and clears the local "to be updated" mark (GenericUtility.ManageOrganizationName).
    /// </summary>
    public class frmSetOrganizationName : Form
    {
        private readonly TextBox txtAlias = new TextBox { Left = 12, Top = 30, Width = 360 };
        private readonly Organization _organization;
        private readonly string _jwtToken;
        private readonly global::Utility.DBConnectionParams _connectionParams;
        private readonly WebProxy _proxy;

        public frmSetOrganizationName(Organization organization, string jwtToken, global::Utility.DBConnectionParams connectionParams, WebProxy proxy)
        {
            _organization = organization ?? new Organization();
            _jwtToken = jwtToken;
            _connectionParams = connectionParams;
            _proxy = proxy;
            Text = SalutePersonale.programName;
            Width = 400; Height = 140;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.Add(new Label { Left = 12, Top = 10, Width = 360, Text = "Nome dell'organizzazione" });
            txtAlias.Text = _organization.alias;
            Controls.Add(txtAlias);
            var btnOk = new Button { Left = 216, Top = 60, Text = "OK" };
            var btnChiudi = new Button { Left = 297, Top = 60, Text = "Chiudi", DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.Add(btnOk);
            Controls.Add(btnChiudi);
            AcceptButton = btnOk;
            CancelButton = btnChiudi;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtAlias.Text))
                return;
            _organization.alias = txtAlias.Text.Trim();
            _organization.display = _organization.alias;
            var info = new MMGCalendarInfo(GenericUtility.GetCalendarUrl(), GenericUtility.GetTimeout(), _proxy);
            if (!info.ChangeOrganizationAlias(_jwtToken, _organization))
            {
                MessageBox.Show("Nome dell'organizzazione non aggiornato.", SalutePersonale.programName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (var storage = new MilleDbStorage(_connectionParams))
                storage.updateOrganization(_organization.id, string.Empty);
            DialogResult = DialogResult.OK;
        }
    }
}
