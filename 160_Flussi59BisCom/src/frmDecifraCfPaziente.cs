using System;
using System.Windows.Forms;
using Elvetia.Millewin.Contract;

namespace Flussi59BisCom
{
    /// <summary>
    /// Added: gives back the patient behind a patient code of a flow or of its outcome (the
    /// Millewin patient id, plain or hex): fiscal code, surname and name, read from the host.
    /// </summary>
    public class frmDecifraCfPaziente : Form
    {
        private readonly IMillewin millewin;
        private readonly TextBox txtCodice = new TextBox { Left = 15, Top = 30, Width = 300 };
        private readonly Label lblPaziente = new Label { Left = 15, Top = 65, Width = 390, Height = 40 };

        public frmDecifraCfPaziente(IMillewin millewin)
        {
            this.millewin = millewin;
            Text = "Decifra codice fiscale paziente";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(420, 115);
            Button decifra = new Button { Text = "Decifra", Left = 325, Top = 28 };
            decifra.Click += Decifra_Click;
            Controls.AddRange(new Control[] { new Label { Text = "Codice paziente", Left = 15, Top = 10, Width = 300 }, txtCodice, decifra, lblPaziente });
            AcceptButton = decifra;
        }

        private void Decifra_Click(object sender, EventArgs e)
        {
            try
            {
                Beans.Paziente paziente = millewin.GetPazientePerFlussi(new Beans.IdMwPatient(txtCodice.Text.Trim()));
                lblPaziente.Text = paziente.CodiceFiscale + Environment.NewLine + paziente.Cognome + " " + paziente.Nome;
            }
            catch (Exception ex)
            {
                lblPaziente.Text = ex.Message;
            }
        }
    }
}
