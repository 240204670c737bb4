/*
 * A modal dialog that cancels an already issued INPS illness certificate. Load blanks the fields,
 * optionally rebuilds the patient from CertificateFromXml and calls ManageIdSincro with true for
 * the patient's holder id. Shown then fills the worker and doctor fields and the protocol box. The
 * OK button builds an IllnessCertificateData of sub-type "D" from those fields and the logged-in
 * user. It then either stores it as a queue entry and hands it to INPSMgr, or sends it to SISS
 * with the DELETE action, depending on frmMain.SissActive. FormClosing calls ManageIdSincro again
 * with false, on every way the dialog closes.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Utility;
using Beans;
using Beans.Commons;
using Elvetia;
using Elvetia.Millewin.Contract;
using IllnessCertificate;
using DAO;
using MilleBridge;
using MilleBridge.Queue;

namespace MilleACN
{
	public class frmAnnullaInps : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnAnnulla;
		private System.Windows.Forms.GroupBox gbCertificato;
		private System.Windows.Forms.TextBox tbProtocollo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox gbLavAnag;
		private System.Windows.Forms.Label lLavoratoreNascitaProv;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label lLavoratoreNascitaLuogo;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox tbLavoratoreCodFisc;
		private System.Windows.Forms.TextBox tbLavoratoreNome;
		private System.Windows.Forms.TextBox tbLavoratoreCognome;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.GroupBox gbDatiMedico;
		private System.Windows.Forms.Label lASL;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label lCodRegione;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label lCognomeNome;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Connection parameters shared by every MilleDbStorage, INPSMgr and QueueConsumerDao the
		/// form opens; each is created and disposed within its own using block.
		/// </summary>
		private Utility.DBConnectionParams _cnnPostgresql;
		private Beans.Paziente paziente;
		private static log4net.ILog logger = log4net.LogManager.GetLogger("AcnDialog", "AcnDialog");

		private const string ACTION_DELETE = "DELETE";

		/// <summary>
		/// Write-only; the value is replaced in Load when CertificateFromXml is set.
		/// </summary>
		public Beans.Paziente Paziente { set { paziente = value; } }
		private IllnessCertificate.IllnessCertificateData certificateFromXml;
		/// <summary>
		/// Must be assigned before the form loads to have any effect, since only Load reads it.
		/// </summary>
		public IllnessCertificate.IllnessCertificateData CertificateFromXml { get { return certificateFromXml; } set { certificateFromXml = value; } }
		private MilleACN.Controls.MyDateTimePicker dpLavoratoreDataNascita;
		/// <summary>
		/// Copied into tbProtocollo by LoadPaziente; the user may still edit it before sending.
		/// </summary>
		private string _protocoll = string.Empty;
		/// <summary>
		/// Both contact values are filled from the patient in LoadPaziente and only serve as
		/// initial values for the mail settings dialog.
		/// </summary>
		private string _sms_number = string.Empty;
		private string _email_address = string.Empty;

		public frmAnnullaInps(Beans.Paziente vpaziente, string protocoll, DBConnectionParams Cnn)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_cnnPostgresql = Cnn;
			paziente = vpaziente;
			_protocoll = protocoll;
		}

		private void frmAnnullaInps_Load(object sender, System.EventArgs e)
		{
			//Pulizia dati pre-compilazione.
			ClearData();

			if (CertificateFromXml != null)
			{
				// Replaces the patient given to the constructor, so LoadPaziente in Shown displays
				// the certificate's data instead.
				paziente = AcnUtils.ImpostaPazienteFromCertificateData(CertificateFromXml);
			}

			try
            {
				using (MilleDbStorage mlstor = new MilleDbStorage(_cnnPostgresql))
				{
					// Paired with the false call in FormClosing; a failure is only logged so the
					// dialog still opens.
					mlstor.ManageIdSincro(paziente.IDTitolare.IdStr, "", true);
				}
			}
			catch (Exception ex)
			{
				logger.Error(ex);
			}
		}

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            //Scrittura chiave certificato annullato su tabella certificati
            try
            {
                Cursor = Cursors.WaitCursor;
                // The returned string is ignored; any exception keeps the dialog open with a
                // message box, and Close is reached only on success.
                this.InviaESalvaCertificato();
            }
            catch (Exception ecc)
            {
                System.Windows.Forms.MessageBox.Show(ecc.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            this.Close();
        }

		private string InviaESalvaCertificato()
		{
			IllnessCertificateData certificato = new IllnessCertificateData();
			// Sub-type "D" matches the Subtype "D" written on the queue entry in
			// prepare_for_insert_certificate.
			certificato.Sub_Type = "D";

			IllnessCertificate.Lavoratore lavoratore = new IllnessCertificate.Lavoratore();
			lavoratore.CodiceFiscale = tbLavoratoreCodFisc.Text;
			lavoratore.Cognome = tbLavoratoreCognome.Text;
			lavoratore.ComuneNascita = lLavoratoreNascitaLuogo.Text;
			// The form shows only the birthplace name, so the municipality code is taken straight
			// from the patient object.
			lavoratore.CodiceComuneNascita = this.paziente.CodiceComuneNascita;
			lavoratore.DataNascita = dpLavoratoreDataNascita.Value;
			lavoratore.Nome = tbLavoratoreNome.Text;
			lavoratore.ProvinciaNascita = lLavoratoreNascitaProv.Text;

			certificato.Lavoratore = lavoratore;

			IllnessCertificate.Medico medico = new IllnessCertificate.Medico();
			medico.CodiceAsl = lASL.Text;
			// Doctor identity comes from the logged-in user, while ASL and region are read back
			// from labels that LoadMedico filled from the same user.
			medico.CodiceFiscale = Globals.User.CodiceFiscale;
			medico.CodiceRegione = lCodRegione.Text;
			medico.Cognome = Globals.User.Cognome;
			medico.Nome = Globals.User.Nome;

			certificato.Medico = medico;

			IllnessCertificate.Receipt receipt = new IllnessCertificate.Receipt();
			// The protocol box is the only editable field and selects which certificate is
			// cancelled.
			receipt.IdCertificato = tbProtocollo.Text;

			certificato.Receipt = receipt;
            CredenzialiManager credentialManager = new CredenzialiManager(Globals.Millewin);
            // The address prompt appears only when this setting is on; if the user cancels it,
            // MailAddress is left unset.
            if (credentialManager.GetSogeiSendMail())
            {
                using (frmNetServiceGui settingsDialog = new frmNetServiceGui(_email_address, _sms_number))
                {
                    settingsDialog.Owner = this;
                    settingsDialog.ShowDialog();
                    if (settingsDialog.DialogResult == DialogResult.OK)
                    {
                        certificato.MailAddress = settingsDialog.email_address;
                    }
                }
            }

			try
			{
                QueueEntry qe;

                if ( !frmMain.SissActive )
                {
                    using (INPSMgr Inps = new INPSMgr(_cnnPostgresql))
                    {
                        qe = null;
                        // The entry is persisted by dao.Create before dispatch, and the object
                        // returned by Create is what gets dispatched.
                        qe = prepare_for_insert_certificate(paziente.IdMw.IdEsa, certificato.Serialize());

                        Inps.DispatchCertificate(qe, frmMain.CalledFromMedir, frmMain.LanvedorInstance);
                    }
                }
                else
                {
                    MilleACN.SissTranslate.CertificatoMalattia certificato_siss = new MilleACN.SissTranslate.CertificatoMalattia();

                    bool certificato_ok;

                    // A failed SISS send that does not throw is turned into an exception, so the
                    // dialog stays open and the user sees the error.
                    certificato_siss._send_data_to_siss(certificato, ACTION_DELETE, paziente.IdMw.IdEsa, Elvetia.Millewin.Contract.Globals.Millewin, out certificato_ok);
                    if (!certificato_ok)
                        throw new Exception("Annullamento del certificato non riuscito.");
                }
				// On success the result is always an empty string.
				return string.Empty;
			}
			catch (Exception ecc)
            {
                // Only the stack trace is logged; the rethrow lets btnOk_Click show the message to
                // the user.
                logger.Error(ecc.StackTrace);
                throw;
            }
		}

		private void btnAnnulla_Click(object sender, System.EventArgs e)
		{
			Close();
		}

        /// <summary>
        /// Stores the serialized certificate as a new queue row using fixed codes: record type "C",
        /// sub-type "D", status "N". The patient id goes into CertificateName.
        /// </summary>
        private QueueEntry prepare_for_insert_certificate(string PatientId, string Data)
        {
            try
            {
                using (QueueConsumerDao dao = new QueueConsumerDao(_cnnPostgresql))
                {
                    QueueEntry qe = new QueueEntry();
                    qe.CertificateName = PatientId;
                    qe.RecordType = "C";
                    qe.Subtype = "D";
                    qe.Status = "N";
                    qe.Data = Data;
                    qe.UserIdMw = Globals.User.IdMw;
                    qe = dao.Create(qe);

                    return qe;
                }
            }
            catch (Exception ecc)
            {
                logger.Error(ecc.StackTrace);
                throw;
            }
        }

		private void EvidenziaCampiObbligatori()
		{
			// Only the protocol box is highlighted, as it is the one field the user is expected to
			// fill in or check.
			Color colore = Color.Aquamarine;
			tbProtocollo.BackColor = colore;
		}

		private void LoadMedico()
		{
			// Trim removes the stray space when one part is empty, e.g. an empty Nome turns
			// "Cognome " into "Cognome".
			lCognomeNome.Text = (Globals.User.Cognome + " " + Globals.User.Nome).Trim();
			lCodRegione.Text = Globals.User.CodiceRegione;
			lASL.Text = Globals.User.CodiceAsl;
		}

		private void ClearData()
		{
			// The birth date picker is not reset here; it keeps its value until LoadPaziente sets
			// it.
			lCognomeNome.Text = string.Empty;
			lCodRegione.Text = string.Empty;
			lASL.Text = string.Empty;
			tbLavoratoreCognome.Text = string.Empty;
			tbLavoratoreNome.Text = string.Empty;
			tbLavoratoreCodFisc.Text = string.Empty;
			lLavoratoreNascitaLuogo.Text = string.Empty;
			lLavoratoreNascitaProv.Text = string.Empty;
			tbProtocollo.Text = string.Empty;
		}

		/// <summary>
		/// Carica i dati del paziente
		/// </summary>
		private void LoadPaziente()
		{
			// Reads the field rather than the argument, so it sees a patient rebuilt from
			// CertificateFromXml in Load.
			Beans.Paziente paz = paziente;

			tbLavoratoreCognome.Text = paz.Cognome;
			tbLavoratoreNome.Text = paz.Nome;
			tbLavoratoreCodFisc.Text = paz.CodiceFiscale;

			// With no birth date, the picker keeps whatever value it already has.
			if (paz.DataNascita != null)
			{
				dpLavoratoreDataNascita.Value = paz.DataNascita.Value;
			}
			lLavoratoreNascitaLuogo.Text = paz.ComuneNascita;
			lLavoratoreNascitaProv.Text = paz.ProvinciaNascita;
			tbProtocollo.Text = _protocoll;

			//Recupero numero di cellulare, se presente su MW
			_sms_number = paz.Cellulare;
			//Recupero indirizzo email, se censito su Millewin
			_email_address = paz.Email;
		}

		private void frmAnnullaInps_Shown(object sender, System.EventArgs e)
		{
			try
			{
				// Runs in Shown, after Load, so Load's patient replacement is already in place.
				LoadPaziente();

			}
			catch (Exception ecc)
			{
				System.Windows.Forms.MessageBox.Show(ecc.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Close();
			}
			LoadMedico();

			EvidenziaCampiObbligatori();
		}

		private void frmAnnullaInps_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				using (MilleDbStorage mlstor = new MilleDbStorage(_cnnPostgresql))
				{
					// Releases the mark set in Load; Close from either button, and the Cancel key,
					// all pass through here.
					mlstor.ManageIdSincro(paziente.IDTitolare.IdStr, "", false);
				}
			}
			catch (Exception ex)
			{
				logger.Error(ex);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing is true; base.Dispose runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAnnullaInps));
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnAnnulla = new System.Windows.Forms.Button();
			this.gbCertificato = new System.Windows.Forms.GroupBox();
			this.tbProtocollo = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.gbLavAnag = new System.Windows.Forms.GroupBox();
			this.dpLavoratoreDataNascita = new MilleACN.Controls.MyDateTimePicker();
			this.lLavoratoreNascitaProv = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.lLavoratoreNascitaLuogo = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.tbLavoratoreCodFisc = new System.Windows.Forms.TextBox();
			this.tbLavoratoreNome = new System.Windows.Forms.TextBox();
			this.tbLavoratoreCognome = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.gbDatiMedico = new System.Windows.Forms.GroupBox();
			this.lASL = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lCodRegione = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.lCognomeNome = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.gbCertificato.SuspendLayout();
			this.gbLavAnag.SuspendLayout();
			this.gbDatiMedico.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.btnOk);
			this.panel1.Controls.Add(this.btnAnnulla);
			this.panel1.Controls.Add(this.gbCertificato);
			this.panel1.Controls.Add(this.gbLavAnag);
			this.panel1.Controls.Add(this.gbDatiMedico);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(608, 270);
			this.panel1.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnOk.Location = new System.Drawing.Point(11, 236);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(104, 23);
			this.btnOk.TabIndex = 22;
			this.btnOk.Text = "Annulla Certificato";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnAnnulla
			// 
			this.btnAnnulla.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnAnnulla.Location = new System.Drawing.Point(491, 236);
			this.btnAnnulla.Name = "btnAnnulla";
			this.btnAnnulla.Size = new System.Drawing.Size(104, 23);
			this.btnAnnulla.TabIndex = 21;
			this.btnAnnulla.Text = "Chiudi";
			this.btnAnnulla.UseVisualStyleBackColor = true;
			this.btnAnnulla.Click += new System.EventHandler(this.btnAnnulla_Click);
			// 
			// gbCertificato
			// 
			this.gbCertificato.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbCertificato.Controls.Add(this.tbProtocollo);
			this.gbCertificato.Controls.Add(this.label1);
			this.gbCertificato.Location = new System.Drawing.Point(11, 176);
			this.gbCertificato.Name = "gbCertificato";
			this.gbCertificato.Size = new System.Drawing.Size(584, 54);
			this.gbCertificato.TabIndex = 20;
			this.gbCertificato.TabStop = false;
			this.gbCertificato.Text = "Dati Certificato:";
			// 
			// tbProtocollo
			// 
			this.tbProtocollo.Location = new System.Drawing.Point(65, 19);
			this.tbProtocollo.Name = "tbProtocollo";
			this.tbProtocollo.Size = new System.Drawing.Size(130, 20);
			this.tbProtocollo.TabIndex = 21;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(57, 13);
			this.label1.TabIndex = 20;
			this.label1.Text = "Protocollo:";
			// 
			// gbLavAnag
			// 
			this.gbLavAnag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbLavAnag.Controls.Add(this.dpLavoratoreDataNascita);
			this.gbLavAnag.Controls.Add(this.lLavoratoreNascitaProv);
			this.gbLavAnag.Controls.Add(this.label17);
			this.gbLavAnag.Controls.Add(this.lLavoratoreNascitaLuogo);
			this.gbLavAnag.Controls.Add(this.label15);
			this.gbLavAnag.Controls.Add(this.label14);
			this.gbLavAnag.Controls.Add(this.tbLavoratoreCodFisc);
			this.gbLavAnag.Controls.Add(this.tbLavoratoreNome);
			this.gbLavAnag.Controls.Add(this.tbLavoratoreCognome);
			this.gbLavAnag.Controls.Add(this.label13);
			this.gbLavAnag.Controls.Add(this.label12);
			this.gbLavAnag.Controls.Add(this.label10);
			this.gbLavAnag.Location = new System.Drawing.Point(11, 81);
			this.gbLavAnag.Name = "gbLavAnag";
			this.gbLavAnag.Size = new System.Drawing.Size(584, 89);
			this.gbLavAnag.TabIndex = 19;
			this.gbLavAnag.TabStop = false;
			this.gbLavAnag.Text = "Dati Anagrafici lavoratore:";
			// 
			// dpLavoratoreDataNascita
			// 
			this.dpLavoratoreDataNascita.Enabled = false;
			this.dpLavoratoreDataNascita.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dpLavoratoreDataNascita.Location = new System.Drawing.Point(66, 50);
			this.dpLavoratoreDataNascita.Name = "dpLavoratoreDataNascita";
			this.dpLavoratoreDataNascita.Size = new System.Drawing.Size(74, 20);
			this.dpLavoratoreDataNascita.TabIndex = 28;
			// 
			// lLavoratoreNascitaProv
			// 
			this.lLavoratoreNascitaProv.AutoSize = true;
			this.lLavoratoreNascitaProv.Location = new System.Drawing.Point(454, 53);
			this.lLavoratoreNascitaProv.Name = "lLavoratoreNascitaProv";
			this.lLavoratoreNascitaProv.Size = new System.Drawing.Size(118, 13);
			this.lLavoratoreNascitaProv.TabIndex = 27;
			this.lLavoratoreNascitaProv.Text = "lLavoratoreNascitaProv";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(416, 53);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(32, 13);
			this.label17.TabIndex = 26;
			this.label17.Text = "Prov.";
			// 
			// lLavoratoreNascitaLuogo
			// 
			this.lLavoratoreNascitaLuogo.AutoSize = true;
			this.lLavoratoreNascitaLuogo.Location = new System.Drawing.Point(275, 53);
			this.lLavoratoreNascitaLuogo.Name = "lLavoratoreNascitaLuogo";
			this.lLavoratoreNascitaLuogo.Size = new System.Drawing.Size(126, 13);
			this.lLavoratoreNascitaLuogo.TabIndex = 25;
			this.lLavoratoreNascitaLuogo.Text = "lLavoratoreNascitaLuogo";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(145, 53);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(124, 13);
			this.label15.TabIndex = 24;
			this.label15.Text = "a (Comune\\Stato Estero)";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(9, 53);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(48, 13);
			this.label14.TabIndex = 22;
			this.label14.Text = "Nato/a il";
			// 
			// tbLavoratoreCodFisc
			// 
			this.tbLavoratoreCodFisc.Enabled = false;
			this.tbLavoratoreCodFisc.Location = new System.Drawing.Point(442, 20);
			this.tbLavoratoreCodFisc.Name = "tbLavoratoreCodFisc";
			this.tbLavoratoreCodFisc.Size = new System.Drawing.Size(130, 20);
			this.tbLavoratoreCodFisc.TabIndex = 21;
			// 
			// tbLavoratoreNome
			// 
			this.tbLavoratoreNome.Enabled = false;
			this.tbLavoratoreNome.Location = new System.Drawing.Point(232, 19);
			this.tbLavoratoreNome.Name = "tbLavoratoreNome";
			this.tbLavoratoreNome.Size = new System.Drawing.Size(130, 20);
			this.tbLavoratoreNome.TabIndex = 20;
			// 
			// tbLavoratoreCognome
			// 
			this.tbLavoratoreCognome.Enabled = false;
			this.tbLavoratoreCognome.Location = new System.Drawing.Point(65, 19);
			this.tbLavoratoreCognome.Name = "tbLavoratoreCognome";
			this.tbLavoratoreCognome.Size = new System.Drawing.Size(130, 20);
			this.tbLavoratoreCognome.TabIndex = 19;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(386, 23);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(29, 13);
			this.label13.TabIndex = 18;
			this.label13.Text = "C.F.:";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(194, 23);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(38, 13);
			this.label12.TabIndex = 17;
			this.label12.Text = "Nome:";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(8, 23);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(55, 13);
			this.label10.TabIndex = 16;
			this.label10.Text = "Cognome:";
			// 
			// gbDatiMedico
			// 
			this.gbDatiMedico.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbDatiMedico.Controls.Add(this.lASL);
			this.gbDatiMedico.Controls.Add(this.label8);
			this.gbDatiMedico.Controls.Add(this.lCodRegione);
			this.gbDatiMedico.Controls.Add(this.label6);
			this.gbDatiMedico.Controls.Add(this.lCognomeNome);
			this.gbDatiMedico.Controls.Add(this.label4);
			this.gbDatiMedico.Location = new System.Drawing.Point(11, 9);
			this.gbDatiMedico.Name = "gbDatiMedico";
			this.gbDatiMedico.Size = new System.Drawing.Size(584, 54);
			this.gbDatiMedico.TabIndex = 18;
			this.gbDatiMedico.TabStop = false;
			this.gbDatiMedico.Text = "Dati del Medico:";
			// 
			// lASL
			// 
			this.lASL.AutoSize = true;
			this.lASL.Location = new System.Drawing.Point(470, 23);
			this.lASL.Name = "lASL";
			this.lASL.Size = new System.Drawing.Size(29, 13);
			this.lASL.TabIndex = 15;
			this.lASL.Text = "lASL";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(434, 23);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(30, 13);
			this.label8.TabIndex = 14;
			this.label8.Text = "ASL:";
			// 
			// lCodRegione
			// 
			this.lCodRegione.AutoSize = true;
			this.lCodRegione.Location = new System.Drawing.Point(336, 23);
			this.lCodRegione.Name = "lCodRegione";
			this.lCodRegione.Size = new System.Drawing.Size(68, 13);
			this.lCodRegione.TabIndex = 13;
			this.lCodRegione.Text = "lCodRegione";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(261, 23);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(75, 13);
			this.label6.TabIndex = 12;
			this.label6.Text = "Cod. Regione:";
			// 
			// lCognomeNome
			// 
			this.lCognomeNome.AutoSize = true;
			this.lCognomeNome.Location = new System.Drawing.Point(110, 23);
			this.lCognomeNome.Name = "lCognomeNome";
			this.lCognomeNome.Size = new System.Drawing.Size(82, 13);
			this.lCognomeNome.TabIndex = 11;
			this.lCognomeNome.Text = "lCognomeNome";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 23);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(98, 13);
			this.label4.TabIndex = 10;
			this.label4.Text = "Cognome e Nome: ";
			// 
			// frmAnnullaInps
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnAnnulla;
			this.ClientSize = new System.Drawing.Size(608, 270);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmAnnullaInps";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Annullamento Certificato INPS";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAnnullaInps_FormClosing);
			this.Load += new System.EventHandler(this.frmAnnullaInps_Load);
			this.Shown += new System.EventHandler(this.frmAnnullaInps_Shown);
			this.panel1.ResumeLayout(false);
			this.gbCertificato.ResumeLayout(false);
			this.gbCertificato.PerformLayout();
			this.gbLavAnag.ResumeLayout(false);
			this.gbLavAnag.PerformLayout();
			this.gbDatiMedico.ResumeLayout(false);
			this.gbDatiMedico.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
