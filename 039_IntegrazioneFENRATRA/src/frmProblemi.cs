using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Beans;

namespace IntegrazioneFENRATRA
{
    /// <summary>
    /// Asks which of the patient's problems the imported prescriptions go under. OK with the
    /// problem chosen, Cancel for none; with <c>interrompibile</c> an "Interrompi" button ends
    /// the whole import (DialogResult.Abort).
    /// </summary>
    public class frmProblemi : Form
    {
        private readonly ListBox lstProblemi = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Descrizione" };

        public Problema problemaSelezionato => lstProblemi.SelectedItem as Problema;

        public frmProblemi(string nomePaziente, List<Problema> problemi, bool interrompibile)
        {
            Text = "Problemi di " + nomePaziente;
            ClientSize = new Size(420, 300);
            lstProblemi.Items.AddRange(problemi.ToArray());
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(new Button { Text = "Annulla", DialogResult = DialogResult.Cancel });
            buttons.Controls.Add(new Button { Text = "OK", DialogResult = DialogResult.OK });
            if (interrompibile)
                buttons.Controls.Add(new Button { Text = "Interrompi", DialogResult = DialogResult.Abort });
            Controls.Add(lstProblemi);
            Controls.Add(buttons);
        }
    }
}
