/*
 * Lets the user pick a group medicine code for one ASL, either from a filtered list or by typing
 * one by hand. The caller passes in the current code, shows the form, then reads CodiceMGI.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Elvetia.Selrivo
{
    public partial class frmMGI : Form
    {
        public frmMGI(string codiceMGI,string codiceAsl)
        {
            InitializeComponent();

            // Keeps entries whose ulss is "050" plus the ASL code, or is empty; for codiceAsl "12"
            // that means ulss "05012" or "".
            this.cmbMGI.DataSource = Mgi.MedicineDiGruppoIntegrata.Where(m=>m.ulss == "050" + codiceAsl || m.ulss == "").OrderBy(m=>m.ulss).Select(m => new h<string, string>(m.codice, "(" + m.codice+ ") - " +m.descrizione)).Distinct().ToList();
            this.cmbMGI.ValueMember = "codice";
            this.cmbMGI.DisplayMember = "descrizione";

            CodiceMGI = codiceMGI;

            if (!String.IsNullOrEmpty(CodiceMGI))
            {
                MedicinaDiGruppo medicina = Mgi.MedicineDiGruppoIntegrata.Find(mgi => mgi.codice == CodiceMGI && (mgi.ulss == "050" + codiceAsl || mgi.ulss == ""));

                if (medicina != null && !String.IsNullOrEmpty(medicina.codice))
                {
                    this.cmbMGI.SelectedValue = CodiceMGI;
                }
                else
                {
                    // Ticking the box enables the text box through its handler, so a code not
                    // found in the list stays editable.
                    chkCodice.Checked = true;
                    txtCodice.Text = codiceMGI;
                }
            }

        }

        /// <summary>
        /// Keeps the constructor value unless OK overwrites it.
        /// </summary>
        public string CodiceMGI { get; private set; }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            this.txtCodice.Enabled = chkCodice.Checked;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (chkCodice.Checked)
            {
                this.CodiceMGI = txtCodice.Text;
            }
            else
            {
                this.CodiceMGI = (string)cmbMGI.SelectedValue;
            }

            this.Close();
        }
    }
}
