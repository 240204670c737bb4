/*
 * Modal chooser for certificate names. The constructor fills the drop-down and preselects the
 * first entry. Crea stores the selected text in SelectedOption and closes with OK, and Annulla
 * closes with Cancel. SelectedOption stays null unless the form closed with OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MilleECG.GIMA
{
    public partial class frmSceltaCertificato : Form
    {
        public string SelectedOption { get; private set; }

        public frmSceltaCertificato(IEnumerable<string> certificates)
        {
            InitializeComponent();

            // The sequence is enumerated once into the list, and repeated names appear as separate
            // entries.
            comboBox1.Items.AddRange(certificates.ToArray());

            if (comboBox1.Items.Count > 0)
            {
                comboBox1.SelectedIndex = 0;
            }
        }

        private void button_crea_Click(object sender, EventArgs e)
        {
            // With an empty list nothing is selected, so the click is ignored and the form stays
            // open.
            if (comboBox1.SelectedItem != null)
            {
                SelectedOption = comboBox1.SelectedItem.ToString();
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void button_annulla_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
