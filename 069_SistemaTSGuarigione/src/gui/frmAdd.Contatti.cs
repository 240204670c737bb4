using System.Drawing;
using System.Windows.Forms;

namespace SistemaTS_Guarigione.gui
{
    /// <summary>
    /// The members frmCertificati reads from the add dialog under other names than the designer
    /// gives (validity from = recovery assessment date, until = recovery start, first positive
    /// test = last exposure), and the contact fields it fills and reads, which the designer lacks:
    /// they are added below the existing fields when the dialog loads.
    /// </summary>
    public partial class frmAdd
    {
        internal DateTimePicker dtpDal => dtpDataProtocollo;
        internal DateTimePicker dtpFinoAl => dtpDataInizioGuarigione;
        internal DateTimePicker dtTest => dtpDataUltimaEsposizione;

        internal readonly TextBox txtCellulare = new TextBox { Location = new Point(74, 19), Size = new Size(160, 20) };
        internal readonly TextBox txtEmail = new TextBox { Location = new Point(291, 19), Size = new Size(160, 20) };
        internal readonly CheckBox cbMailSend = new CheckBox { Location = new Point(19, 45), AutoSize = true, Text = "Caricamento pregresso" };

        protected override void OnLoad(System.EventArgs e)
        {
            var grpContatti = new GroupBox { Text = "Contatti", Location = new Point(12, 252), Size = new Size(472, 72) };
            grpContatti.Controls.AddRange(new Control[] {
                new Label { Text = "Cellulare", Location = new Point(16, 22), AutoSize = true }, txtCellulare,
                new Label { Text = "E-mail", Location = new Point(240, 22), AutoSize = true }, txtEmail, cbMailSend });
            Controls.Add(grpContatti);
            ClientSize = new Size(ClientSize.Width, ClientSize.Height + 80);
            btnSalva.Top += 80;
            btnChiudi.Top += 80;
            base.OnLoad(e);
        }
    }
}
