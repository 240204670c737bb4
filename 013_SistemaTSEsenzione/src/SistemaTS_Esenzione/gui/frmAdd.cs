/*
 * Shows a dialog where the user picks an exemption causale, enters patologia or reddito and two
 * dates, then confirms or cancels. Confirm runs three checks in a fixed order and closes with
 * DialogResult.OK only when all pass. Cancel closes with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using Eu.Teltaza.MilleCommons.Utility;

namespace SistemaTS_Esenzione.gui
{
    public partial class frmAdd : Form
    {
        public frmAdd()
        {
            InitializeComponent();
            // Both pickers start at today. Because btnOk_Click rejects an imposta date equal to
            // today, dttImp must be changed before confirming.
            this.dttImp.Value = DateTime.Now;
            this.dttScad.Value = DateTime.Now;
        }

        private void frmAdd_Load(object sender, EventArgs e)
        {
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only the first failing check is shown. For example, empty patologia and reddito is
            // reported even when no causale is selected.
            if (string.IsNullOrEmpty(this.txtPatologia.Text) && string.IsNullOrEmpty(this.txtReddito.Text))
            {
                TopMostMessageBox.Show("Inserire una causale", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.BringToFront();
            }
            else if (dttImp.Value.ToShortDateString().Equals(DateTime.Now.ToShortDateString()))
            {
                TopMostMessageBox.Show("Le fonti storiche non sono previste in questo sistema", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                this.BringToFront();
            }
            else if (cmbCausale.SelectedIndex == -1)
            {
                TopMostMessageBox.Show("Selezionare una causale", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.BringToFront();
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btnAnnulla_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void cmbCausale_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
    }
}
