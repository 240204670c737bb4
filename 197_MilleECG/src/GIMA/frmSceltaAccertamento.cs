/*
 * Modal dialog that lists the available exams in a combo box and returns the user's choice. The
 * caller passes the list, shows the form with ShowDialog and reads SelectedAccertamento only when
 * the result is OK. Annulla closes with Cancel only after the user confirms.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MilleECG.GIMA
{
    public partial class frmSceltaAccertamento : Form
    {
        public MilleECG.AccDisponibile SelectedAccertamento { get; private set; }
        public frmSceltaAccertamento(List<MilleECG.AccDisponibile> accertamenti)
        {
            InitializeComponent();

            // DisplayMember and ValueMember are bound by property name strings, so renaming
            // AccDisponibile.Nome or Codice leaves the combo without its text or value and the
            // compiler gives no warning.
            comboBox1.DataSource = accertamenti;
            comboBox1.DisplayMember = "Nome";
            comboBox1.ValueMember = "Codice";
        }
        private void button_conferma_Click(object sender, EventArgs e)
        {
            // With no item selected the click does nothing and the dialog stays open, so
            // SelectedAccertamento is never null after an OK result.
            if (comboBox1.SelectedItem != null)
            {
                // Ottieni l'istanza dell'accertamento selezionato
                SelectedAccertamento = (MilleECG.AccDisponibile)comboBox1.SelectedItem;

                // Chiudi con DialogResult.OK per segnalare la selezione
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void button_annulla_Click(object sender, EventArgs e)
        {
            // Answering No keeps the dialog open. Closing the window with its close box skips this
            // question and leaves the result as Cancel.
            if (MessageBox.Show("Confermi l'annullamento dell'accertamento in corso?", "MilleDevice", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }
    }
}
