/*
 * Handles the events of the extraction form. Selecting a row in the admissions grid moves the
 * patient binding sources to the same patient, and selecting a row in a PDTA grid rebinds the
 * detail grids under it. The run button either prints a report for the loaded patients or, when
 * saving to file, checks the month and any date change, asks for a path and writes the XML
 * directly or zipped. Cell formatting colours the cells of patients flagged with the
 * RicoveroIntraflusso error type. The shared storage connection is closed once, either when the
 * form closes or when the volume monitor reports that unit 9 was removed.
 */
namespace Flussi59BisCom
{
	using Beans;
	using DAO;
	using LACN;
	using LACN.MyBridge.Business;
	using LACN.MyBridge.Business.Services.Exceptions;
	using Logger;
	using Millewin.Cookie;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;
	using System.Xml;
	using Utility;
	
	public partial class FormEstr59Bis : Form
	{
		/// <summary>
		/// Keeps the patient binding sources aligned with the admissions grid: when the selected
		/// row holds a patient other than pazienteCorrente, each list is searched for that patient
		/// and its binding source is moved to the match.
		/// </summary>
		private void dgvRicoveri_SelectionChanged(object sender, EventArgs e)
		{
			// Without a selected row there is no patient to follow.
			if (this.dgvRicoveri.SelectedRows.Count <= 0)
			{
				return;
			}
			try
			{
				// The IdEsa cell holds the IdMwPatient object itself, so a value of any other type
				// fails the cast and ends in the catch.
				IdMwPatient idMwPatient = (IdMwPatient)this.dgvRicoveri.Rows[this.dgvRicoveri.SelectedRows[0].Index].Cells["IdEsa"].Value;
				// Comparing IdEsa skips the whole resync when the selection moves to another row
				// of the same patient.
				if (this.pazienteCorrente == null || idMwPatient.IdEsa != this.pazienteCorrente.IdEsa)
				{
					this.pazienteCorrente = idMwPatient;
					int index = this.assistiti.IndexOf(this.assistiti.Find(x => x.Equals(idMwPatient)));
					// A negative index means the patient is not in that list, so the binding
					// source keeps its position; the same check guards each list below.
					if (index >= 0)
					{
						this.bsAssistiti.Position = index;
					}
					// A list is only searched when its binding source has rows, so an empty tab is
					// left untouched.
					if (this.bsVisite.Count > 0)
					{
						index = this.visite.IndexOf(this.visite.Find(x => x.Equals(idMwPatient)));
						if (index >= 0)
						{
							this.bsVisite.Position = index;
						}
					}
					if (this.bsRicoveri.Count > 0)
					{
						index = this.ricoveri.IndexOf(this.ricoveri.Find(x => x.Equals(idMwPatient)));
						if (index >= 0)
						{
							this.bsRicoveri.Position = index;
						}
					}
					if (this.bsPpip.Count > 0)
					{
						index = this.ppip.IndexOf(this.ppip?.Find(x => x.Equals(idMwPatient)));
						if (index >= 0)
						{
							this.bsPpip.Position = index;
						}
					}
					// This block searches assistiti and moves bsAssistiti, so the assistiti
					// position set above is kept at the patient's index in assistiti.
					if (this.bsAssistiti.Count > 0)
					{
						index = this.assistiti.IndexOf(this.assistiti.Find(x => x.Equals(idMwPatient)));
						if (index >= 0)
						{
							this.bsAssistiti.Position = index;
						}
					}
					if (this.bsPdta.Count > 0)
					{
						index = this.pdta.IndexOf(this.pdta.Find(x => x.Equals(idMwPatient)));
						if (index >= 0)
						{
							this.bsPdta.Position = index;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a bad cast of the cell value, is shown and logged instead
				// of escaping the event.
				MessageBox.Show("CaricaRicoveri" + Environment.NewLine + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.logger.Error(this, ex);
			}
		}
		
		/// <summary>
		/// Has two modes: without salvaSuFile it prints a report, and with it codiceFlusso picks
		/// which save routine runs.
		/// </summary>
		private void btnEsegui_Click(object sender, EventArgs e)
		{
			if (!this.salvaSuFile)
			{
				if (this.assistiti == null || this.assistiti.Count <= 0)
				{
					MessageBox.Show("Selezionare almento un assistito !", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				// In print mode a changed date only warns; the report still uses the stored
				// dataInizio and dataFine, not the picker values.
				if (this.dataInizio != this.dtpDataInizio.Value || this.dataFine != this.dtpDataFine.Value)
				{
					MessageBox.Show("Attenzione sono stati modificati l'anno e/o il mese di rifermento dei flussi", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				try
				{
					// The PDF options dialog is skipped for region PDK, which then prints with
					// whatever opzioniPdf the form already holds.
					if (!"PDK".Equals(((INorvatecUser)this.storage.User).CodiceRegione))
					{
						frmOpzioniPDF frmOpzioniPDF = new frmOpzioniPDF();
						frmOpzioniPDF.Opzioni = this.opzioniPdf;
						frmOpzioniPDF.StartPosition = FormStartPosition.CenterParent;
						frmOpzioniPDF.TopMost = true;
						frmOpzioniPDF.ShowDialog();
						// The options are read back whatever the dialog result, so they carry over
						// to the next run.
						this.opzioniPdf = frmOpzioniPDF.Opzioni;
					}
					// The cursor is reset in finally, so it is cleared even when PrintReport
					// throws.
					Cursor.Current = Cursors.WaitCursor;
					List<string> opzioniDiStampa = new List<string>();
					// Extra report sections are chosen from the user's region and ASL: VALDERA-RE for
					// EMR outside aslEscluse, SCOMPENSO for EMR with ASL RE. An EMR user of ASL RE
					// gets both unless RE is in aslEscluse.
					if ("EMR".Equals(((INorvatecUser)this.storage.User).CodiceRegione) && !this.aslEscluse.Contains(((INorvatecUser)this.storage.User).CodiceAsl))
					{
						opzioniDiStampa.Add("VALDERA-RE");
					}
					if ("EMR".Equals(((INorvatecUser)this.storage.User).CodiceRegione) && ((INorvatecUser)this.storage.User).CodiceAsl.Equals("RE"))
					{
						opzioniDiStampa.Add("SCOMPENSO");
					}
					// The report receives the whole assistiti list, not only the selected patient.
					PrintFlussi.PrintReport(this.assistiti, "59BIS", this.dataInizio.Value.ToString(""), this.dataFine.Value.ToString(""), this.storage.User, this.ListaCodici, this.opzioniPdf, this.codiceFlusso, opzioniDiStampa);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					this.logger.Error(ex);
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
			else if ("".Contains(this.codiceFlusso))
			{
				// Saving needs a valid month and either unchanged dates or a Yes to the
				// confirmation; short-circuiting means the Yes/No box only appears when a date
				// differs from the stored one.
				if (this.VerificaMese() && ((this.dataInizio == this.dtpDataInizio.Value && this.dataFine == this.dtpDataFine.Value) || DialogResult.Yes == MessageBox.Show("Attenzione sono stati modificati l'anno e/o il mese di rifermento dei flussi" + Environment.NewLine + "Si desidera salvare il file ?" + Environment.NewLine, "ATTENZIONE", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation)))
				{
					string fileName;
					// A failed cast or read of the surname falls back to the literal in the catch,
					// so the dialog still opens.
					try
					{
						fileName = ((INorvatecUser)this.utente).Cognome;
					}
					catch
					{
						fileName = "";
					}
					SaveFileDialog saveFileDialog = new SaveFileDialog();
					// The suggested name joins the surname, the flow code and the two stored dates
					// with underscores; the dates come from the fields, not the pickers.
					saveFileDialog.FileName = fileName + '_' + this.codiceFlusso + '_' + this.dataInizio.Value.ToString("") + '_' + this.dataFine.Value.ToString("");
					saveFileDialog.DefaultExt = ".xml";
					saveFileDialog.Filter = "";
					if (saveFileDialog.ShowDialog() == DialogResult.OK)
					{
						// Nothing is written if the dialog is cancelled.
						this.SalvaZip(saveFileDialog.FileName);
					}
				}
			}
			else if ("".Contains(this.codiceFlusso) || "".Contains(this.codiceFlusso) || "".Contains(this.codiceFlusso))
			{
				if (this.VerificaMese() && ((this.dataInizio == this.dtpDataInizio.Value && this.dataFine == this.dtpDataFine.Value) || DialogResult.Yes == MessageBox.Show("Attenzione sono stati modificati l'anno e/o il mese di rifermento dei flussi" + Environment.NewLine + "Si desidera salvare il file ?" + Environment.NewLine, "ATTENZIONE", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation)))
				{
					string cognome;
					try
					{
						cognome = ((INorvatecUser)this.utente).Cognome;
					}
					catch
					{
						cognome = "";
					}
					SaveFileDialog saveFileDialog2 = new SaveFileDialog();
					// In this branch the suggested name comes from ManagerPdta15.GetNomeFile, and
					// the write goes through SalvaXml instead of SalvaZip.
					ManagerPdta15 managerPdta15 = new ManagerPdta15(this.sorgenteDati, this.storage);
					saveFileDialog2.FileName = managerPdta15.GetNomeFile(cognome, this.codiceFlusso, this.dataInizio, this.dataFine);
					saveFileDialog2.DefaultExt = ".xml";
					saveFileDialog2.Filter = "";
					if (saveFileDialog2.ShowDialog() == DialogResult.OK)
					{
						this.SalvaXml(saveFileDialog2.FileName);
					}
				}
			}
		}
		
		/// <summary>
		/// Checks the stored dataInizio and dataFine with FlussiUtils.CheckIfValidMonth and shows
		/// the error itself, so callers only need to stop when it returns false.
		/// </summary>
		private bool VerificaMese()
		{
			bool isValidMonth = FlussiUtils.CheckIfValidMonth(this.dataInizio, this.dataFine);
			if (!isValidMonth)
			{
				MessageBox.Show("Il mese deve essere compreso tra 1 e 12.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			return isValidMonth;
		}
		
		/// <summary>
		/// Builds the PDTA XML from utente, the end-date picker and datiPdta, writes it into memory
		/// and zips it to percorso as a single entry.
		/// </summary>
		private void SalvaZip(string percorso)
		{
			this.Cursor = Cursors.WaitCursor;
			try
			{
				XmlDocument xmlDocument = new XmlManager103_pdta().CreateXml(this.utente, this.dtpDataFine.Value, this.datiPdta);
				using (MemoryStream memoryStream = new MemoryStream())
				{
					xmlDocument.Save(memoryStream);
					memoryStream.Flush();
					// Save leaves the stream positioned at its end; rewinding lets the zip routine
					// read the document from the start.
					memoryStream.Position = 0L;
					string entryName = Path.GetFileName(percorso);
					if (!string.IsNullOrEmpty(entryName))
					{
						// The entry name is the chosen file name with its extension replaced; dotIndex
						// > 0 keeps a name that only starts with a dot from losing everything.
						int dotIndex = entryName.LastIndexOf('.');
						if (dotIndex > 0)
						{
							entryName = entryName.Substring(0, dotIndex) + "";
						}
						else
						{
							entryName += "";
						}
					}
					Utility.Zip.ZipFile(memoryStream, entryName, percorso, "");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("SalvaZip" + Environment.NewLine + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.logger.Error(this, ex);
			}
			// The cursor is restored after the catch, so it resets both on success and after a
			// reported failure.
			this.Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// An exception from ManagerPdta15, already logged there, is shown to the user.
		/// </summary>
		private void SalvaXml(string percorso)
		{
			// As in SalvaZip, the end-date picker rather than the stored dataFine is passed as the
			// reference date.
			this.Cursor = Cursors.WaitCursor;
			try
			{
				ManagerPdta15 managerPdta15 = new ManagerPdta15(this.sorgenteDati, this.storage);
				managerPdta15.StampaAltaPadovana(percorso, this.codiceFlusso, this.elencoCodici, this.utente, this.dtpDataFine.Value);
			}
			catch (Exception ex)
			{
				MessageBox.Show("SalvaXml" + Environment.NewLine + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			this.Cursor = Cursors.Default;
		}
		
		private void pnlPrincipale_Paint(object sender, PaintEventArgs e)
		{
		}
		
		private void chkOpzioni_CheckedChanged(object sender, EventArgs e)
		{
			// The panel follows the checkbox, so every control inside it is disabled while the box
			// is unchecked.
			this.pnlOpzioni.Enabled = this.chkOpzioni.Checked;
		}
		
		private void btnDecifraCf_Click(object sender, EventArgs e)
		{
			// The dialog receives this form's storage connection and is shown modally.
			frmDecifraCfPaziente form = new frmDecifraCfPaziente(this.storage);
			form.ShowDialog();
		}
		
		private void Pulsante_Click(object sender, EventArgs e)
		{
		}
		
		private void FormEstr59Bis_FormClosed(object sender, FormClosedEventArgs e)
		{
		}
		
		private void FormEstr59Bis_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing the form releases the storage connection.
			this.Disconnetti();
		}
		
		private void AvviaMonitorVolumi()
		{
			// Setup is best-effort: any failure is swallowed, and the form then runs without
			// disconnecting on volume removal.
			try
			{
				// DeviceVolumeMonitor takes the window handle, so a handle is forced into
				// existence if the form has not created one yet.
				if (!base.IsHandleCreated)
				{
					base.CreateHandle();
				}
				this.volumeMonitor = new DeviceVolumeMonitor(base.Handle);
				this.volumeMonitor.Enabled = true;
				this.volumeMonitor.AsynchronousEvents = true;
				this.volumeMonitor.OnVolumeRemoved += this.MonitorVolumi_VolumeRemoved;
			}
			catch (Exception)
			{
			}
		}
		
		private void MonitorVolumi_VolumeRemoved(int unita)
		{
			// Only unit 9 triggers the disconnection; removals of other units are ignored.
			if (unita == 9)
			{
				this.Disconnetti();
			}
		}
		
		/// <summary>
		/// Setting storage to null after disconnecting turns repeated calls, from form closing and
		/// from the volume event, into no-ops.
		/// </summary>
		private void Disconnetti()
		{
			if (this.storage != null)
			{
				this.storage.Disconnetti();
				this.storage = null;
			}
		}
		
		private void dgvRicoveri_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
		}
		
		/// <summary>
		/// Follows the patient selected in the PDTA grid and rebinds the four detail grids to the
		/// lists of the current PDTA3 record.
		/// </summary>
		private void dgvPdta_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				if (this.dgvPdta.SelectedRows.Count <= 0)
				{
					return;
				}
				if (this.dgvPdta.Rows.Count == 0)
				{
					return;
				}
				// Rows without a patient value are skipped before the cast.
				if (this.dgvPdta.Rows[this.dgvPdta.SelectedRows[0].Index].Cells["IdEsaPdta"].Value == null)
				{
					return;
				}
				IdMwPatient idMwPatient = (IdMwPatient)this.dgvPdta.Rows[this.dgvPdta.SelectedRows[0].Index].Cells["IdEsaPdta"].Value;
				// Unlike the admissions grid, this handler syncs only the assistiti position.
				if (this.pazienteCorrente == null || idMwPatient.IdEsa != this.pazienteCorrente.IdEsa)
				{
					this.pazienteCorrente = idMwPatient;
					int index = this.assistiti.IndexOf(this.assistiti.Find(x => x.Equals(idMwPatient)));
					if (index >= 0)
					{
						this.bsAssistiti.Position = index;
					}
				}
				// The detail data comes from bsPdta3.Current, not from the clicked row, so it
				// depends on that binding source being positioned on the matching record; a
				// Current that is not a PDTA3 ends in the catch.
				this.bsDiabetePdta.DataSource = ((PDTA3)this.bsPdta3.Current).DiabetePdtaList;
				this.dgvDiabetePdta.DataSource = this.bsDiabetePdta;
				// Refresh makes the grid re-read its list after the data source is swapped; each
				// of the four grids gets the same treatment.
				this.bsDiabetePdta.CurrencyManager.Refresh();
				this.bsBpcoPdta.DataSource = ((PDTA3)this.bsPdta3.Current).BpcoPdtaList;
				this.dgvBpcoPdta.DataSource = this.bsBpcoPdta;
				this.bsBpcoPdta.CurrencyManager.Refresh();
				this.bsTaoNao.DataSource = ((PDTA3)this.bsPdta3.Current).TaoNaoList;
				this.dgvTaoNao.DataSource = this.bsTaoNao;
				this.bsTaoNao.CurrencyManager.Refresh();
				this.bsScompensi.DataSource = ((PDTA3)this.bsPdta3.Current).ScompensiList;
				this.dgvScompensi.DataSource = this.bsScompensi;
				this.bsScompensi.CurrencyManager.Refresh();
			}
			catch (Exception ex)
			{
				MessageBox.Show("CaricaPdta" + Environment.NewLine + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.logger.Error(this, ex);
			}
		}
		
		/// <summary>
		/// Follows the same flow as dgvPdta_SelectionChanged for the PDTA15 grid, reading the
		/// IdEsaPdta15 column and the lists of the current PDTA15 record.
		/// </summary>
		private void dgvPdta15_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				if (this.dgvPdta15.SelectedRows.Count <= 0)
				{
					return;
				}
				if (this.dgvPdta15.Rows.Count == 0)
				{
					return;
				}
				if (this.dgvPdta15.Rows[this.dgvPdta15.SelectedRows[0].Index].Cells["IdEsaPdta15"].Value == null)
				{
					return;
				}
				IdMwPatient idMwPatient = (IdMwPatient)this.dgvPdta15.Rows[this.dgvPdta15.SelectedRows[0].Index].Cells["IdEsaPdta15"].Value;
				if (this.pazienteCorrente == null || idMwPatient.IdEsa != this.pazienteCorrente.IdEsa)
				{
					this.pazienteCorrente = idMwPatient;
					int index = this.assistiti.IndexOf(this.assistiti.Find(x => x.Equals(idMwPatient)));
					if (index >= 0)
					{
						this.bsAssistiti.Position = index;
					}
				}
				this.bsDiabete15.DataSource = ((PDTA15)this.bsPdta15.Current).DiabeteList;
				this.dgvDiabete15.DataSource = this.bsDiabete15;
				this.bsDiabete15.CurrencyManager.Refresh();
				this.bsBpco15.DataSource = ((PDTA15)this.bsPdta15.Current).BpcoList;
				this.dgvBpco15.DataSource = this.bsBpco15;
				this.bsBpco15.CurrencyManager.Refresh();
				this.bsTao15.DataSource = ((PDTA15)this.bsPdta15.Current).TaoList;
				this.dgvTao15.DataSource = this.bsTao15;
				this.bsTao15.CurrencyManager.Refresh();
				this.bsScompenso15.DataSource = ((PDTA15)this.bsPdta15.Current).ScompensoList;
				this.dgvScompenso15.DataSource = this.bsScompenso15;
				this.bsScompenso15.CurrencyManager.Refresh();
			}
			catch (Exception ex)
			{
				MessageBox.Show("CaricaPdta15" + Environment.NewLine + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.logger.Error(this, ex);
			}
		}
		
		private void Controllo_Changed(object sender, EventArgs e)
		{
		}
		
		private void dgvPdta_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
		}
		
		/// <summary>
		/// Runs for each formatted cell of a PDTA grid. The first three columns go through
		/// EvidenziaCella keyed on IdEsaPdta, then every cell of a patient with the
		/// RicoveroIntraflusso error type is painted light coral, with the error description as its
		/// tooltip.
		/// </summary>
		private void dgvList_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			DataGridView dataGridView = (DataGridView)sender;
			// While no row is selected, no cell is highlighted.
			if (dataGridView.SelectedRows.Count <= 0)
			{
				return;
			}
			try
			{
				if (e.ColumnIndex == 0 || e.ColumnIndex == 1 || e.ColumnIndex == 2)
				{
					this.EvidenziaCella(e.RowIndex, e.ColumnIndex, dataGridView, "IdEsaPdta");
				}
				if (dataGridView.Rows[e.RowIndex].Cells["IdEsaPdta"].Value != null)
				{
					// The patient is matched by comparing each Assistito59Bis with the raw cell
					// value through Equals.
					Assistito59Bis assistito59Bis = this.assistiti.Find(x => x.Equals(dataGridView.Rows[e.RowIndex].Cells["IdEsaPdta"].Value));
					if (assistito59Bis.Errore && assistito59Bis.TipoErrore == tipoErrore.RicoveroIntraflusso)
					{
						e.CellStyle.BackColor = Color.LightCoral;
						dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = assistito59Bis.DescErrore;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("dgvList_CellFormatting" + Environment.NewLine + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.logger.Error(this, ex);
			}
		}
		
		/// <summary>
		/// Does the same as dgvList_CellFormatting for the PDTA15 grid, keyed on the IdEsaPdta15
		/// column; its error message names this handler.
		/// </summary>
		private void dgvList_CellFormattingPdta15(object sender, DataGridViewCellFormattingEventArgs e)
		{
			DataGridView dataGridView = (DataGridView)sender;
			if (dataGridView.SelectedRows.Count <= 0)
			{
				return;
			}
			try
			{
				if (e.ColumnIndex == 0 || e.ColumnIndex == 1 || e.ColumnIndex == 2)
				{
					this.EvidenziaCella(e.RowIndex, e.ColumnIndex, dataGridView, "IdEsaPdta15");
				}
				if (dataGridView.Rows[e.RowIndex].Cells["IdEsaPdta15"].Value != null)
				{
					Assistito59Bis assistito59Bis = this.assistiti.Find(x => x.Equals(dataGridView.Rows[e.RowIndex].Cells["IdEsaPdta15"].Value));
					if (assistito59Bis.Errore && assistito59Bis.TipoErrore == tipoErrore.RicoveroIntraflusso)
					{
						e.CellStyle.BackColor = Color.LightCoral;
						dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = assistito59Bis.DescErrore;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("dgvList_CellFormattingPdta15" + Environment.NewLine + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.logger.Error(this, ex);
			}
		}
		
		private void dgvPdta15_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
		}
	}
}
