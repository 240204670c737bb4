/*
 * Collects a healing declaration: the start date follows the exposure date plus 180 days, and
 * saving requires a register number or protocol.
 */
using System;
using System.Windows.Forms;

namespace SistemaTS_Guarigione.gui
{
	public partial class frmAdd : Form
	{
		public frmAdd()
		{
			InitializeComponent();
			this.dtpDataProtocollo.Value = DateTime.Now;
			this.dtpDataUltimaEsposizione.Value = DateTime.Now;
			// Attached after the initial value is set, so that assignment raises no event and the
			// start date is filled explicitly below.
			this.dtpDataUltimaEsposizione.ValueChanged += new EventHandler(this.dtpDataUltimaEsposizione_ValueChanged);
			this.dtpDataInizioGuarigione.Value = this.dtpDataUltimaEsposizione.Value.AddDays(180);
		}

		private void dtpDataUltimaEsposizione_ValueChanged(object e, EventArgs o)
		{
			this.dtpDataInizioGuarigione.Value = this.dtpDataUltimaEsposizione.Value.AddDays(180);
		}

		private void btnSalva_Click(object e, EventArgs o)
		{
			// Rejects only when both fields are empty; whitespace-only text passes.
			if (string.IsNullOrEmpty(this.txtNAlbo.Text) && string.IsNullOrEmpty(this.txtProtocollo.Text))
			{
				Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Inserire almeno un documento di riferimento.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// Lets a ShowDialog caller tell save from exit.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnChiudi_Click(object e, EventArgs o)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
