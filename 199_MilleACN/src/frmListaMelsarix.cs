/*
 * Shows a form where the user picks a date range, presses Estrai and sees the current user's
 * MELSARIX queue entries, one list row each. Load sets the range to yesterday through today and
 * builds the columns. btnEstrai_Click calls Load_Prescription, which queries the queue through
 * QueueConsumerDao, maps each CertificateName to a CodiceFiscale through the cfPazienti cache and
 * stores a dbgRowQueueEntry in each item's Tag. The toolbar button reads that Tag from the
 * selected row and opens frmRiepilogoInvii with its Protocol. The list is rebuilt on each
 * extraction, while the cache lasts as long as the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Beans;
using Beans.Commons;
using log4net;
using MilleACN.Controls;
using MilleBridge.Invii;
using MilleBridge.Queue;
using Elvetia.Millewin.Contract;
using Utility;
using LIB_ACNCom;

namespace MilleACN
{
	public class frmListaMelsarix : Form
	{
		/// <summary>
		/// Built once in the constructor from the Mille connection string and reused by every
		/// extraction.
		/// </summary>
		private DBConnectionParams _cnnPostgresql;

		/// <summary>
		/// Maps CertificateName to CodiceFiscale; it is never cleared, so each name is looked up at
		/// most once per form instance, even across repeated extractions.
		/// </summary>
		private Dictionary<string, string> cfPazienti = new Dictionary<string, string>();

		private IContainer components;

		private Panel panel1;

		private GroupBox groupBox1;

		private MyDateTimePicker dpDataA;

		private Label label2;

		private MyDateTimePicker dpDataDa;

		private Label label3;

		private Button btnAnnulla;

		private Button btnEstrai;

		private ToolStripContainer toolStripContainer1;

		private ImageList imageListview;

		private ListView lvDati;

		private ToolStrip tsPrescrizioni;

		private ToolStripButton tbRiepilogoInvii;

		public frmListaMelsarix()
		{
			InitializeComponent();
			_cnnPostgresql = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
		}

		private void btnAnnulla_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Column order must match the order of SubItems added in Load_Prescription; calling this
		/// again would add a second set of columns.
		/// </summary>
		private void InitListView()
		{
			lvDati.View = View.Details;
			lvDati.MultiSelect = false;
			lvDati.FullRowSelect = true;
			lvDati.Columns.Add("ProtocolloSAC", 170, HorizontalAlignment.Left);
			lvDati.Columns.Add("Progressivo", 80, HorizontalAlignment.Left);
			lvDati.Columns.Add("Prestampato", 80, HorizontalAlignment.Left);
			lvDati.Columns.Add("CF Assistito", 120, HorizontalAlignment.Left);
			lvDati.Columns.Add("Tipo invio", 60, HorizontalAlignment.Left);
			lvDati.Columns.Add("Risposta", 80, HorizontalAlignment.Left);
			lvDati.Columns.Add("Data Inserimento", 120, HorizontalAlignment.Left);
			lvDati.Columns.Add("Data Invio Effettuato", 120, HorizontalAlignment.Left);
			lvDati.Refresh();
		}

		private void Load_Prescription()
		{
			// The DAO is disposed when the loop ends, so every query and row build happens inside
			// this block.
			using (QueueConsumerDao queueConsumerDao = new QueueConsumerDao(_cnnPostgresql))
			{
				lvDati.Items.Clear();
				List<string> subtype = new List<string> {
					"MELSARIX"
				};
				List<string> status = new List<string> {
					"S",
					"E"
				};
				List<string> response = new List<string> {
					"R",
					"X"
				};
				List<IdMwUser> idUser = new List<IdMwUser> {
					((User)Globals.User).IdMw
				};
				List<System.DateTime> dateRange = new List<System.DateTime> {
					dpDataDa.Value,
					dpDataA.Value
				};
				// Entries are filtered by subtype MELSARIX, status S or E, response R or X, the current
				// user's identifier and the picked date range; the other criteria are passed as null.
				List<QueueEntry> entries = queueConsumerDao.Get(subtype, status, response, idUser, null, null, dateRange, null);
				List<dbgRowQueueEntry> rows = new List<dbgRowQueueEntry>();
				foreach (QueueEntry item in entries)
				{
					dbgRowQueueEntry dbgRowQueueEntry = new dbgRowQueueEntry();
					dbgRowQueueEntry.Protocol = item.Protocol;
					dbgRowQueueEntry.Subtype = item.Subtype;
					dbgRowQueueEntry.Response = item.Response;
					dbgRowQueueEntry.DateIns = item.DateIns;
					dbgRowQueueEntry.DateSend = item.DateSend;
					// On a lookup failure the exception reaches btnEstrai_Click, and rows added
					// before it stay in the list.
					if (!cfPazienti.ContainsKey(item.CertificateName))
					{
						Paziente paziente = Globals.Millewin.GetPazientePerFlussi(item.CertificateName);
						cfPazienti.Add(item.CertificateName, paziente.CodiceFiscale);
					}
					dbgRowQueueEntry.CfAssistito = cfPazienti[item.CertificateName];
					string idImpegnativaFromCommento = Globals.Millewin.GetIdImpegnativaFromCommento(item.Protocol);
					rows.Add(dbgRowQueueEntry);
					// The image key selects one of the two names given to imageListview images in
					// InitializeComponent: "noninviata" when Protocol is empty, "inviata"
					// otherwise.
					ListViewItem listItem = new ListViewItem(dbgRowQueueEntry.Protocol, string.IsNullOrEmpty(dbgRowQueueEntry.Protocol) ? "noninviata" : "inviata");
					// For "1234567890" the columns get "12345" and "67890"; a value of five
					// characters or fewer leaves both columns empty.
					listItem.SubItems.Add((idImpegnativaFromCommento.Length > 5) ? idImpegnativaFromCommento.Substring(0, 5) : string.Empty);
					listItem.SubItems.Add((idImpegnativaFromCommento.Length > 5) ? idImpegnativaFromCommento.Substring(5) : string.Empty);
					listItem.SubItems.Add(dbgRowQueueEntry.CfAssistito);
					listItem.SubItems.Add(dbgRowQueueEntry.Subtype);
					listItem.SubItems.Add(dbgRowQueueEntry.Response);
					listItem.SubItems.Add(dbgRowQueueEntry.DateIns.HasValue ? dbgRowQueueEntry.DateIns.Value.ToString("dd/MM/yyyy HH:mm:ss") : string.Empty);
					listItem.SubItems.Add(dbgRowQueueEntry.DateSend.HasValue ? dbgRowQueueEntry.DateSend.Value.ToString("dd/MM/yyyy HH:mm:ss") : string.Empty);
					// The Tag is read back by the selection and toolbar handlers to get the
					// Protocol.
					listItem.Tag = dbgRowQueueEntry;
					lvDati.Items.Add(listItem);
				}
			}
		}

		private void btnEstrai_Click(object sender, EventArgs e)
		{
			try
			{
				base.Cursor = Cursors.WaitCursor;
				Load_Prescription();
				// The empty-result message is only reached after a load that did not throw.
				if (lvDati.Items.Count == 0)
				{
					MessageBox.Show("Nessun elemento individuato per il periodo richiesto.", "Informazione", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			} 
			catch(Exception exc) {
				base.Cursor = Cursors.Arrow;
				MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				base.Cursor = Cursors.Arrow;
			}
		}

		private void frmListaMelsarix_Load(object sender, EventArgs e)
		{
			// When the user's region code equals "020" the toolbar is hidden, so the send summary
			// button cannot be reached.
			if ("020".Equals(((User)Globals.User).CodiceRegione))
			{
				tsPrescrizioni.Visible = false;
			}
			// Defaults the range to yesterday through today; both values are passed to the query
			// as the date range.
			dpDataDa.Value = DateTime.Today.AddDays(-1.0);
			dpDataA.Value = DateTime.Today;
			InitListView();
		}

		private void tbRiepilogoInvii_Click(object sender, EventArgs e)
		{
			if (lvDati.SelectedItems.Count == 0)
			{
				MessageBox.Show("Selezionare la prescrizione di cui visualizzare l'esito invio!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else
			{
				frmRiepilogoInvii frmRiepilogoInvii = new frmRiepilogoInvii();
				frmRiepilogoInvii.Owner = this;
				// MultiSelect is false, so the first selected item is the only one.
				frmRiepilogoInvii.ProtocolloSAC = ((dbgRowQueueEntry)lvDati.SelectedItems[0].Tag).Protocol;
				frmRiepilogoInvii.ShowDialog();
			}
		}

		private void lvDati_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvDati.SelectedItems.Count == 0)
			{
				tbRiepilogoInvii.Enabled = false;
			}
			else
			{
				// The button is enabled only when the selected row has a Protocol to pass to
				// frmRiepilogoInvii.
				tbRiepilogoInvii.Enabled = !string.IsNullOrEmpty(((dbgRowQueueEntry)lvDati.SelectedItems[0].Tag).Protocol);
			}
		}

		private void lvDati_SelectedIndexChanged_1(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmListaMelsarix));
			panel1 = new Panel();
			toolStripContainer1 = new ToolStripContainer();
			lvDati = new ListView();
			imageListview = new ImageList(components);
			tsPrescrizioni = new ToolStrip();
			tbRiepilogoInvii = new ToolStripButton();
			btnAnnulla = new Button();
			btnEstrai = new Button();
			groupBox1 = new GroupBox();
			label3 = new Label();
			dpDataA = new MyDateTimePicker();
			label2 = new Label();
			dpDataDa = new MyDateTimePicker();
			panel1.SuspendLayout();
			toolStripContainer1.ContentPanel.SuspendLayout();
			toolStripContainer1.TopToolStripPanel.SuspendLayout();
			toolStripContainer1.SuspendLayout();
			tsPrescrizioni.SuspendLayout();
			groupBox1.SuspendLayout();
			SuspendLayout();
			panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			panel1.BorderStyle = BorderStyle.FixedSingle;
			panel1.Controls.Add(toolStripContainer1);
			panel1.Controls.Add(btnAnnulla);
			panel1.Controls.Add(btnEstrai);
			panel1.Controls.Add(groupBox1);
			panel1.Location = new Point(1, 1);
			panel1.Name = "panel1";
			panel1.Size = new Size(743, 474);
			panel1.TabIndex = 0;
			toolStripContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			toolStripContainer1.ContentPanel.Controls.Add(lvDati);
			toolStripContainer1.ContentPanel.Size = new Size(718, 339);
			toolStripContainer1.Location = new Point(14, 68);
			toolStripContainer1.Name = "toolStripContainer1";
			toolStripContainer1.Size = new Size(718, 364);
			toolStripContainer1.TabIndex = 35;
			toolStripContainer1.Text = "toolStripContainer1";
			toolStripContainer1.TopToolStripPanel.BackColor = SystemColors.MenuBar;
			toolStripContainer1.TopToolStripPanel.Controls.Add(tsPrescrizioni);
			lvDati.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvDati.Location = new Point(0, 0);
			lvDati.Name = "lvDati";
			lvDati.Size = new Size(718, 314);
			lvDati.SmallImageList = imageListview;
			lvDati.TabIndex = 6;
			lvDati.UseCompatibleStateImageBehavior = false;
			lvDati.SelectedIndexChanged += new EventHandler(lvDati_SelectedIndexChanged_1);
			imageListview.ImageStream = (ImageListStreamer)resources.GetObject("imageListview.ImageStream");
			imageListview.TransparentColor = Color.Transparent;
			imageListview.Images.SetKeyName(0, "noninviata");
			imageListview.Images.SetKeyName(1, "inviata");
			tsPrescrizioni.BackColor = SystemColors.MenuBar;
			tsPrescrizioni.Dock = DockStyle.None;
			tsPrescrizioni.GripStyle = ToolStripGripStyle.Hidden;
			tsPrescrizioni.Items.AddRange(new ToolStripItem[] { tbRiepilogoInvii });
			tsPrescrizioni.Location = new Point(4, 0);
			tsPrescrizioni.Name = "tsPrescrizioni";
			tsPrescrizioni.Size = new Size(26, 25);
			tsPrescrizioni.TabIndex = 1;
			tbRiepilogoInvii.DisplayStyle = ToolStripItemDisplayStyle.Image;
			tbRiepilogoInvii.Image = MilleACN.Properties.Resources.riepilogo_invii;
			tbRiepilogoInvii.ImageTransparentColor = Color.Magenta;
			tbRiepilogoInvii.Name = "tbRiepilogoInvii";
			tbRiepilogoInvii.Size = new Size(23, 22);
			tbRiepilogoInvii.ToolTipText = "Esito Ricetta";
			tbRiepilogoInvii.Click += new EventHandler(tbRiepilogoInvii_Click);
			btnAnnulla.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnAnnulla.DialogResult = DialogResult.Cancel;
			btnAnnulla.Location = new Point(657, 440);
			btnAnnulla.Name = "btnAnnulla";
			btnAnnulla.Size = new Size(75, 23);
			btnAnnulla.TabIndex = 34;
			btnAnnulla.Text = "Chiudi";
			btnAnnulla.UseVisualStyleBackColor = true;
			btnAnnulla.Click += new EventHandler(btnAnnulla_Click);
			btnEstrai.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnEstrai.Location = new Point(657, 27);
			btnEstrai.Name = "btnEstrai";
			btnEstrai.Size = new Size(75, 23);
			btnEstrai.TabIndex = 33;
			btnEstrai.Text = "Estrai";
			btnEstrai.UseVisualStyleBackColor = true;
			btnEstrai.Click += new EventHandler(btnEstrai_Click);
			groupBox1.Controls.Add(label3);
			groupBox1.Controls.Add(dpDataA);
			groupBox1.Controls.Add(label2);
			groupBox1.Controls.Add(dpDataDa);
			groupBox1.Location = new Point(11, 11);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(340, 51);
			groupBox1.TabIndex = 4;
			groupBox1.TabStop = false;
			groupBox1.Text = "Criteri di Ricerca:";
			label3.AutoSize = true;
			label3.Location = new Point(15, 21);
			label3.Name = "label3";
			label3.Size = new Size(50, 13);
			label3.TabIndex = 31;
			label3.Text = "Da Data:";
			dpDataA.Format = DateTimePickerFormat.Short;
			dpDataA.Location = new Point(230, 19);
			dpDataA.Name = "dpDataA";
			dpDataA.Size = new Size(83, 20);
			dpDataA.TabIndex = 20;
			label2.AutoSize = true;
			label2.Location = new Point(181, 21);
			label2.Name = "label2";
			label2.Size = new Size(43, 13);
			label2.TabIndex = 19;
			label2.Text = "A Data:";
			dpDataDa.Format = DateTimePickerFormat.Short;
			dpDataDa.Location = new Point(71, 19);
			dpDataDa.Name = "dpDataDa";
			dpDataDa.Size = new Size(83, 20);
			dpDataDa.TabIndex = 18;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnAnnulla;
			ClientSize = new Size(744, 476);
			Controls.Add(panel1);
			Icon = (Icon)resources.GetObject("$this.Icon");
			Name = "frmListaMelsarix";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Lista Prescrizioni";
			Load += new EventHandler(frmListaMelsarix_Load);
			panel1.ResumeLayout(false);
			toolStripContainer1.ContentPanel.ResumeLayout(false);
			toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			toolStripContainer1.TopToolStripPanel.PerformLayout();
			toolStripContainer1.ResumeLayout(false);
			toolStripContainer1.PerformLayout();
			tsPrescrizioni.ResumeLayout(false);
			tsPrescrizioni.PerformLayout();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			ResumeLayout(false);
		}
	}
	/// <summary>
	/// Adds the patient's CodiceFiscale to a queue entry so one object holds everything a list row
	/// shows.
	/// </summary>
	public class dbgRowQueueEntry : QueueEntry
	{
		private string _cfAssistito;

		/// <summary>
		/// Filled from the cfPazienti cache in Load_Prescription.
		/// </summary>
		public string CfAssistito
		{
			get
			{
				return _cfAssistito;
			}
			set
			{
				_cfAssistito = value;
			}
		}
	}
}
