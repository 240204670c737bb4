/*
 * Filter dialog for a summary report: the caller shows it, then reads the seven public flags.
 */
using System;
using System.Windows.Forms;

namespace Elvetia.Selrivo
{
    public partial class frmReport : Form
    {
        /// <summary>
        /// All flags start true, matching the checked boxes, so closing without the button leaves
        /// every filter on.
        /// </summary>
        public bool adi = true;
        public bool adp = true;
        public bool ppip = true;
        public bool vaccini = true;
        public bool ricovero = true;
        public bool domiciliari = true;
        public bool accessi = true;

        public frmReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Copies each checkbox into its flag before closing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.adi = this.chkADI.Checked;
            this.adp = this.chkADP.Checked;
            this.ppip = this.chkPPIP.Checked;
            this.vaccini = this.chkVaccini.Checked;
            this.ricovero = this.chkRicoveri.Checked;
            this.domiciliari = this.chkDomiciliari.Checked;
            this.accessi = this.chkAccessi.Checked;

            this.Close();
        }
    }
}
