/*
 * Lists, issues, cancels and emails recovery certificates for one patient through the web-service
 * wrapper held in proxy, and files each issued PDF or cancellation receipt into the patient's
 * record through mw. The constructor builds proxy, connects mw and fills the read-only patient
 * fields. Issuing goes through frmAdd, then FrmCG, then a grid reload by btnRicerca_Click. Grid
 * clicks on the last two columns trigger cancellation or SendMail. On connection or security
 * exceptions the handlers lock the stored password and give proxy a replacement password, and
 * closing the form disconnects mw.
 */
using Beans;
using Beans.Interface;
using DAO;
using DAO.Millewin;
using SistemaTS_Guarigione.gui;
using SistemaTS_Guarigione.Properties;
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace SistemaTS_Guarigione
{
    public class frmCertificati : Form
    {
        /// <summary>
        /// Practitioner's fiscal code. It is the first argument of every web-service call and is
        /// also passed to LockPassword.
        /// </summary>
        private readonly String codFisMedico;
        /// <summary>
        /// Holds the patient's own CodiceFiscale. btnRicerca_Click filters listed certificates by
        /// it, and the insert and cancel calls send it as an argument.
        /// </summary>
        private readonly String defaultProt;
        /// <summary>
        /// Holds patient.CFTitolare, not the patient's own code. It is the patient argument of the
        /// insert, list and cancel calls.
        /// </summary>
        private readonly String cfPaziente;

        /// <summary>
        /// Record identifier that FrmCG attaches every saved file to.
        /// </summary>
        private readonly IIdMw idMW;
        private readonly IUser pr;
        private readonly IPaziente p;
        /// <summary>
        /// Connected in the constructor and disconnected in frmCertificati_Closed, so one
        /// connection serves every FrmCG call while the form is open.
        /// </summary>
        private Elvetia.Millewin.Contract.IMillewin mw;
        /// <summary>
        /// Shared by all web-service calls. After a Connecting, Security or SecurityCertificate
        /// error its Password is overwritten, which affects every later call from this form.
        /// </summary>
        private SistemaTS_Guarigione proxy;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpPaziente;
        private System.Windows.Forms.TextBox txtCodFis;
        private System.Windows.Forms.TextBox txtNome;
        private System.Windows.Forms.TextBox txtCognome;
        private System.Windows.Forms.Label lblCodFis;
        private System.Windows.Forms.Label lblNome;
        private System.Windows.Forms.Label lblCognome;
        private System.Windows.Forms.GroupBox grpPeriodo;
        private System.Windows.Forms.DateTimePicker dtpFinoAl;
        private System.Windows.Forms.Label lblFinoAl;
        private System.Windows.Forms.DateTimePicker dtpDal;
        private System.Windows.Forms.Label lblDal;
        private System.Windows.Forms.Button btnChiudi;
        private System.Windows.Forms.Button btnRicerca;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripButton tsbNuovo;
        private System.Windows.Forms.DataGridView dgvSTS;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDataTest;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDal;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFinoAl;
        private System.Windows.Forms.DataGridViewTextBoxColumn colProtocollo;
        private System.Windows.Forms.DataGridViewImageColumn colAnnulla;
        private System.Windows.Forms.DataGridViewImageColumn colCondividi;

        /// <summary>
        /// mw is created before InitializeComponent, and proxy right after it. Fields such as
        /// codFisMedico are read from practitioner and patient, so both must be non-null.
        /// </summary>
        public frmCertificati(String username, String password, IUser practitioner, IPaziente patient, String pin, WebProxy proxy)
        {
            mw = new DAO.Millewin.Millewin();
            InitializeComponent();
            this.proxy = new SistemaTS_Guarigione(username, password, pin, proxy);
            codFisMedico = practitioner.CodiceFiscale;
            cfPaziente = patient.CFTitolare;
            defaultProt = patient.CodiceFiscale;
            idMW = patient.IdMw;

            // Opens the mw connection with the practitioner's credentials. The first two arguments
            // are left empty.
            mw.Connetti("", "", practitioner.Username, practitioner.Password, null);

            BringToFront();
            Activate();

            // The search range starts as a single day, today. No search runs until
            // btnRicerca_Click is triggered.
            dtpDal.Value = DateTime.Now;
            dtpFinoAl.Value = DateTime.Now;

            txtCodFis.Text = patient.CodiceFiscale;
            txtCognome.Text = patient.Cognome;

            txtNome.Text = patient.Nome;

            pr = practitioner;

            p = patient;
        }

        /// <summary>
        /// Handler for tsbNuovo. It prefills frmAdd with the patient's data, and only an OK result
        /// calls the insert service. The three dates are sent as day-month-year joined by dashes.
        /// </summary>
        void button1_Click(object sender, EventArgs e)
        {
            gui.frmAdd frmadd = new frmAdd();
            frmadd.txtCognome.Text = p.Cognome;
            frmadd.txtNome.Text = p.Nome;
            frmadd.txtCodFis.Text = p.CodiceFiscale;
            frmadd.txtCellulare.Text = p.Cellulare;
            frmadd.txtEmail.Text = p.Email;

            if (frmadd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    global::SistemaTS_Guarigione.wsInserimento.InserimentoCertificatoGuarigioneRicevuta rt =
                        proxy.InserimentoCertificatoDiGuarigione(
                    codFisMedico,
                            cfPaziente,
                    frmadd.dtpDal.Value.ToString("dd-MM-yyyy"),
                    frmadd.dtpFinoAl.Value.ToString("dd-MM-yyyy"),
                    frmadd.txtCellulare.Text,
                    frmadd.txtEmail.Text,
                    frmadd.dtTest.Value.ToString("dd-MM-yyyy"),
                    defaultProt,
                    frmadd.cbMailSend.Checked);

                    // Only this exact esito string counts as success. Any other value shows the
                    // service's descrizioneEsito, and nothing is saved.
                    if (rt.esito == "020010000") //output OK
                    {
                        byte[] bytes = rt.pdfCertificato;
                        // Newlines are stripped from the protocol so it can form a file name. The
                        // name has no directory, so the PDF is written relative to the current
                        // working directory.
                        FrmCG(bytes, mw, "Codice_Guarigione_" + rt.protocolloTransazione.Replace("\n", "") + ".pdf", "Certificato di Guarigione");
                        // The returned string is ignored; the call only asks the host application
                        // to refresh.
                        RefreshCertificati();
                        Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Inserimento avvenuto con successo", "Sistema TS", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(rt.descrizioneEsito, "Sistema TS", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }

                }
                catch (Eu.Teltaza.MilleCommons.Utility.MelsarixException ex)
                {
                    // On Connecting, Security or SecurityCertificate errors the stored password is
                    // locked, and for certificate errors the PIN is deleted first. proxy then gets
                    // frmLogin.PasswordTrash, so later calls here do not reuse the old password.
                    if (ex.ErrorType == Eu.Teltaza.MilleCommons.Utility.MelsarixErrorType.Connecting || ex.ErrorType == Eu.Teltaza.MilleCommons.Utility.MelsarixErrorType.Security || ex.ErrorType == Eu.Teltaza.MilleCommons.Utility.MelsarixErrorType.SecurityCertificate)
                    {
                        if (ex.ErrorType == Eu.Teltaza.MilleCommons.Utility.MelsarixErrorType.SecurityCertificate)
                        {
                            EncryptedCredentialsWrapper.DeletePin(Program.PinToConfirm, String.Empty, pr);
                        }

                        EncryptedCredentialsWrapper.LockPassword(Program.PasswordToConfirm, codFisMedico, pr);

                        proxy.Password = frmLogin.PasswordTrash;
                    }
                    Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(ex.Message, "Sistema TS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (System.Exception ex)
                {
                    // Exceptions are classified by message text. "(00206)" maps to incomplete
                    // patient data, and the server-processing text maps to a service-unavailable
                    // notice.
                    if (ex.Message.Contains("(00206)"))
                    {
                        Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("I dati anagrafici del paziente sono incompleti.\nAssicurarsi che siano presenti tutti i dati anagrafici ed aggiornare lo stato del paziente sul Sistema TS.", "Sistema TS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (ex.Message.Contains("Server was unable to process request"))
                    {
                        Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Il servizio è momentaneamente non disponibile. Si prega di riprovare più tardi o contattare l'assistenza.", "Sistema TS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(ex.Message, "Sistema TS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            // Reloads the grid after the dialog whether it was confirmed, cancelled or failed.
            btnRicerca_Click(null, null);
        }

        /// <summary>
        /// A new MilleApp is built on every call, so the null check always succeeds. It connects
        /// with the practitioner's credentials if needed and returns RinfrescaOperaz's result. It
        /// returns an empty string when the connection fails or any exception is thrown.
        /// </summary>
        public string RefreshCertificati()
        {
            try
            {
                DAO.MilleApp dm = null;
                if (dm == null) { dm = new DAO.MilleApp(); };
                if (!dm.isConnected)
                {
                    dm.Connetti(pr.Username, pr.Password);
                }
                if (dm.isConnected)
                {
                    String rt = dm.RinfrescaOperaz("SISTEMATS2016_guarigione");
                    return rt;
                }
            }
            catch (System.Exception)
            {

            }
            return "";
        }

        /// <summary>
        /// Deletes any file already at tmpPath, writes the bytes there, and attaches that path to
        /// idMW with the fixed code "0201". Callers pass a title text as protocolloSTS. Write
        /// failures propagate to the calling handler's catch blocks.
        /// </summary>
        private void FrmCG(byte[] certificatoStream, Elvetia.Millewin.Contract.IMillewin m, String tmpPath, String protocolloSTS)
        {
            String path = tmpPath; 

            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
            }  

            System.IO.File.WriteAllBytes(path, certificatoStream);

            m.InserisciCertificatoConAllegato(idMW,
                 protocolloSTS,
                    "0201",
                    "",
                    path,
                DateTime.Now, null, null, null);
        }

        /// <summary>
        /// Wired to FormClosing. Disconnect errors are swallowed so they cannot stop the form from
        /// closing.
        /// </summary>
        private void frmCertificati_Closed(object sender, FormClosingEventArgs e)
        {
            try
            {
                mw.Disconnetti();
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Column indexes follow the designer order: 3 is colProtocollo, 4 is colAnnulla and 5 is
        /// colCondividi. Clicks on the other columns do nothing.
        /// </summary>
        private void dgvSTS_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 4) //annulla
                {
                    // The confirmation shows the row's protocol from column 3, the same value sent
                    // for cancellation.
                    if (Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(string.Format("Sei sicuro di voler annullare il certificato STS {0}?", dgvSTS.Rows[e.RowIndex].Cells[3].Value), "Sistema TS", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // The certificate is identified by the protocol in the clicked row plus
                        // the same doctor and patient codes used for listing.
                        global::SistemaTS_Guarigione.wsAnnulla.CancellazioneCertificatoGuarigioneRicevuta rt = proxy.AnnullaCertificatoDiGuarigione(
                        codFisMedico,
                        cfPaziente,
                       defaultProt,
                       dgvSTS.Rows[e.RowIndex].Cells[3].Value.ToString());

                        if (rt.esito == "020010000") //output OK
                        {
                            Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Certificato di guarigione annullato", "Sistema TS", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // The receipt is two lines: "Certificato di guarigione " plus the
                            // cancelled protocol, then today's date as dd/MM/yyyy, " - " and the
                            // cancellation's transaction protocol. It is stored as UTF-8 text
                            // through FrmCG.
                            string content = "Certificato di guarigione " + dgvSTS.Rows[e.RowIndex].Cells[3].Value.ToString() + System.Environment.NewLine + DateTime.Today.ToString("dd/MM/yyyy") + " - " + rt.protocolloTransazione;
                            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(content);
                            FrmCG(bytes, mw, "Annullamento_" + rt.protocolloTransazione.Replace("\n", "") + ".txt", "Annullamento certificato di guarigione");
                        }
                        else
                        {
                            Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(rt.descrizioneEsito, "Sistema TS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    // Reloads the grid after any click on the cancel column, including when the
                    // user answered No.
                    btnRicerca_Click(null, null);
                }

                if (e.ColumnIndex == 5) //condividi
                {
                    // The input box is prefilled with the patient's email. An empty or null result
                    // skips sending entirely.
                    string rtc = Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.ShowInputBox("Condividi Certificato di Guarigione", "Destinatario (e-mail):", MessageBoxButtons.OKCancel, p.Email);
                    if (!string.IsNullOrEmpty(rtc))
                    {
                        string sMailMsg = string.Empty;
                        StringBuilder st = new StringBuilder();
                        st.AppendLine("Gentile Paziente,");
                        st.AppendLine("");
                        st.AppendLine("La informiamo che la disposizione di risultato tra preparazione dei campioni e l'estrazione automatica dell'acido nucleico viene effettuata entro 8 ore dalla raccolta del campione.");
                        st.AppendLine("In allegato il certificato di guarigione:");
                        // Only the first four characters of defaultProt go into the body. A
                        // shorter value makes Substring throw, and the generic catch below reports
                        // it.
                        st.AppendLine(dgvSTS.Rows[e.RowIndex].Cells[3].Value.ToString() + " del paziente " + defaultProt.Substring(0, 4) + ".");
                        sMailMsg = st.ToString();
                        // The footer is appended only if StsPrinterCG.txt exists in the base
                        // directory. The appended text, however, is read from txtfooter.txt in the
                        // startup path, so a missing txtfooter.txt throws into the generic catch.
                        string pathToCG = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "StsPrinterCG.txt");
                        if (System.IO.File.Exists(pathToCG))
                        {
                            sMailMsg = sMailMsg + Environment.NewLine;
                            sMailMsg = sMailMsg + System.IO.File.ReadAllText(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "txtfooter.txt"));
                        }
                        // Two-digit-year date used only in the subject line.
                        string now = DateTime.Now.ToString("dd/MM/yy");
                        // The success message is shown only when SendMail does not report a send
                        // error.
                        if (this.SendMail(rtc, "Certificato di Guarigione del " + now + " protezione del ", sMailMsg, codFisMedico, "") == 3)
                        {
                            System.Windows.Forms.MessageBox.Show("Invio email non riuscito.", "Sistema TS tessera sanitaria", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Email inviata con successo!", "Sistema TS tessera sanitaria");
                        }
                    }
                }
            }
            catch (Eu.Teltaza.MilleCommons.Utility.MelsarixException ex)
            {
                if (ex.ErrorType == Eu.Teltaza.MilleCommons.Utility.MelsarixErrorType.Connecting || ex.ErrorType == Eu.Teltaza.MilleCommons.Utility.MelsarixErrorType.Security || ex.ErrorType == Eu.Teltaza.MilleCommons.Utility.MelsarixErrorType.SecurityCertificate)
                {
                    if (ex.ErrorType == Eu.Teltaza.MilleCommons.Utility.MelsarixErrorType.SecurityCertificate)
                    {
                        EncryptedCredentialsWrapper.DeletePin(Program.PinToConfirm, String.Empty, pr);
                    }

                    EncryptedCredentialsWrapper.LockPassword(Program.PasswordToConfirm, codFisMedico, pr);

                    proxy.Password = frmLogin.PasswordTrash;
                }
                Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(ex.Message, "Sistema TS", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (System.Exception ex)
            {
                Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(ex.Message, "Sistema TS", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns 0 when sending completes and 3 when any exception is thrown. An unparsable
        /// address sets 2, but sending is still attempted, so the result stays 2 if the send
        /// succeeds or becomes 3 if it throws. The cell-click caller checks only for 3.
        /// </summary>
        public int SendMail(String strTo, String strSubject, String strBody, String cfMedico, String file)
        {
            int response = 0;
            string alpha2 = string.Empty;
            try
            {
                // A failed country lookup is ignored and leaves alpha2 empty, which is passed on
                // as mp.Country.
                alpha2 = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(Program.NamePropesitaryLanguage, Program.TagPropesitaryLanguage);
            }
            catch (System.Exception)
            {

            }
            try
            {
                if (!new Utility.SMTPEmail.EmailAddress().Parse(strTo))
                {
                    response = 2; //invalid Email
                }

                Utility.SMTPEmail.MailProperties mp = new Utility.SMTPEmail.MailProperties();
                mp.Practitioner = cfMedico;
                mp.Country = alpha2;
                mp.KeyValues = new System.Collections.Generic.Dictionary<string, string>();
                // A single replacement pair is handed to the mailer: the placeholder token mapped
                // to the device name "Sistema TS".
                mp.KeyValues.Add("{{NOME_DISPOSITIVO}}", "Sistema TS");

                // Mail reuses the same WebProxy as the web-service calls.
                WebProxy proxiesToUse = proxy.Proxy;
                // Qualifica and a space are prefixed only when Qualifica is non-empty. For
                // example, Qualifica "Dr", Nome "A" and Cognome "B" give "Dr A B", and an empty
                // Qualifica gives "A B".
                String senderDescr = (String.IsNullOrEmpty(pr.Qualifica) ? String.Empty : pr.Qualifica + " ") + pr.Nome + " " + pr.Cognome;
                DAO_BASE.MailManager.SendEmailSSL(
                    senderDescr + " per conto di Azienda Sanitaria Esempio",
                    strTo,
                    strSubject,
                    file,
                    strBody,
                    string.Empty,
                    mp,
                    proxiesToUse);
            }
            catch (System.Exception)
            {
                response = 3;
            }
            return response;
        }

        /// <summary>
        /// Sets hover text for the two action image columns, 4 and 5, on cells that hold a value.
        /// </summary>
        private void dgvSTS_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 4 && e.Value != null)//annullare
            {
                dgvSTS.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Annulla";
            }

            if (e.ColumnIndex == 5 && e.Value != null) //condividi
            {
                dgvSTS.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Condividi";
            }
        }

        /// <summary>
        /// The grid is cleared before the call, so any failure leaves it empty. The query uses
        /// cfPaziente, and rows are kept only when cfAssistito equals defaultProt, the patient's
        /// own code.
        /// </summary>
        private void btnRicerca_Click(object sender, EventArgs e)
        {
            dgvSTS.Rows.Clear();

            try
            {
                global::SistemaTS_Guarigione.wsElencoCG.ElencoCertificatiGuarigioneRicevuta rt = proxy.ElencoCertificatiDiGuarigione(
                        codFisMedico,
                        cfPaziente,
                        dtpDal.Value.ToString("dd-MM-yyyy"),
                        dtpFinoAl.Value.ToString("dd-MM-yyyy"));

                // A null list, meaning no certificates in the range, leaves the grid empty without
                // an error.
                if (rt.listaCertificatiGuarigione != null)
                {
                    foreach (global::SistemaTS_Guarigione.wsElencoCG.certificatoGuarigioneType ct in rt.listaCertificatiGuarigione)
                    {
                        if (ct.cfAssistito == defaultProt)
                        {
                            // Cells follow the column order: test date, valid from, valid to,
                            // protocol, then imageList1 entries 1 ("annulla.png") and 3
                            // ("condividi.png") for the two action columns.
                            System.Windows.Forms.DataGridViewRow row = (System.Windows.Forms.DataGridViewRow)this.dgvSTS.RowTemplate.Clone();
                            row.CreateCells(dgvSTS, ct.dataOraPrimoTestPositivo,
                               ct.dataInizioValidita, ct.dataFineValidita, ct.protocolloTransazione, imageList1.Images[1], imageList1.Images[3]);
                            dgvSTS.Rows.Add(row);
                        }
                    }
                }
            }
            catch (Eu.Teltaza.MilleCommons.Utility.MelsarixException ex)
            {
                if (ex.ErrorType == Eu.Teltaza.MilleCommons.Utility.MelsarixErrorType.Connecting || ex.ErrorType == Eu.Teltaza.MilleCommons.Utility.MelsarixErrorType.Security || ex.ErrorType == Eu.Teltaza.MilleCommons.Utility.MelsarixErrorType.SecurityCertificate)
                {
                    if (ex.ErrorType == Eu.Teltaza.MilleCommons.Utility.MelsarixErrorType.SecurityCertificate)
                    {
                        EncryptedCredentialsWrapper.DeletePin(Program.PinToConfirm, String.Empty, pr);
                    }

                    EncryptedCredentialsWrapper.LockPassword(Program.PasswordToConfirm, codFisMedico, pr);

                    proxy.Password = frmLogin.PasswordTrash;
                }
                Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(ex.Message, "Sistema TS", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (System.Exception ex)
            {
                // Known .NET connection-failure messages are matched by text and shown as
                // localized notices. Other exceptions show their raw message.
                if (ex.Message.Contains("The underlying connection was closed"))
                {
                    Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("La connessione al TS è stata chiusa inaspettatamente, si prega di ripetere l'operazione.", "Sistema TS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (ex.Message.Contains("Unable to connect to the remote server"))
                {
                    Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Impossibile connettersi al server remoto. Contattare l'amministratore di sistema.", "Sistema TS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(ex.Message, "Sistema TS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        /// <summary>
        /// Disposes the designer container, which owns imageList1, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this method wires the events the rest of the form depends on: tsbNuovo
        /// to button1_Click, btnRicerca, the dgvSTS click and formatting handlers, and FormClosing
        /// to frmCertificati_Closed. btnChiudi is the CancelButton with DialogResult Cancel, so
        /// Escape closes the form. The order of dgvSTS's columns sets the indexes 3, 4 and 5 used
        /// elsewhere.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCertificati));
            this.grpPaziente = new System.Windows.Forms.GroupBox();
            this.txtCodFis = new System.Windows.Forms.TextBox();
            this.txtNome = new System.Windows.Forms.TextBox();
            this.txtCognome = new System.Windows.Forms.TextBox();
            this.lblCodFis = new System.Windows.Forms.Label();
            this.lblNome = new System.Windows.Forms.Label();
            this.lblCognome = new System.Windows.Forms.Label();
            this.grpPeriodo = new System.Windows.Forms.GroupBox();
            this.btnRicerca = new System.Windows.Forms.Button();
            this.dtpFinoAl = new System.Windows.Forms.DateTimePicker();
            this.lblFinoAl = new System.Windows.Forms.Label();
            this.dtpDal = new System.Windows.Forms.DateTimePicker();
            this.lblDal = new System.Windows.Forms.Label();
            this.btnChiudi = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.dgvSTS = new System.Windows.Forms.DataGridView();
            this.colDataTest = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFinoAl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colProtocollo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAnnulla = new System.Windows.Forms.DataGridViewImageColumn();
            this.colCondividi = new System.Windows.Forms.DataGridViewImageColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbNuovo = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grpPaziente.SuspendLayout();
            this.grpPeriodo.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSTS)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpPaziente
            // 
            this.grpPaziente.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpPaziente.Controls.Add(this.txtCodFis);
            this.grpPaziente.Controls.Add(this.txtNome);
            this.grpPaziente.Controls.Add(this.txtCognome);
            this.grpPaziente.Controls.Add(this.lblCodFis);
            this.grpPaziente.Controls.Add(this.lblNome);
            this.grpPaziente.Controls.Add(this.lblCognome);
            this.grpPaziente.Location = new System.Drawing.Point(12, 12);
            this.grpPaziente.Name = "grpPaziente";
            this.grpPaziente.Size = new System.Drawing.Size(584, 54);
            this.grpPaziente.TabIndex = 2;
            this.grpPaziente.TabStop = false;
            this.grpPaziente.Text = "Paziente";
            // 
            // txtCodFis
            // 
            this.txtCodFis.Enabled = false;
            this.txtCodFis.Location = new System.Drawing.Point(442, 20);
            this.txtCodFis.Name = "txtCodFis";
            this.txtCodFis.Size = new System.Drawing.Size(130, 20);
            this.txtCodFis.TabIndex = 21;
            // 
            // txtNome
            // 
            this.txtNome.Enabled = false;
            this.txtNome.Location = new System.Drawing.Point(238, 19);
            this.txtNome.Name = "txtNome";
            this.txtNome.Size = new System.Drawing.Size(130, 20);
            this.txtNome.TabIndex = 20;
            // 
            // txtCognome
            // 
            this.txtCognome.Enabled = false;
            this.txtCognome.Location = new System.Drawing.Point(65, 19);
            this.txtCognome.Name = "txtCognome";
            this.txtCognome.Size = new System.Drawing.Size(130, 20);
            this.txtCognome.TabIndex = 19;
            // 
            // lblCodFis
            // 
            this.lblCodFis.AutoSize = true;
            this.lblCodFis.Location = new System.Drawing.Point(386, 23);
            this.lblCodFis.Name = "lblCodFis";
            this.lblCodFis.Size = new System.Drawing.Size(29, 13);
            this.lblCodFis.TabIndex = 18;
            this.lblCodFis.Text = "C.F.:";
            // 
            // lblNome
            // 
            this.lblNome.AutoSize = true;
            this.lblNome.Location = new System.Drawing.Point(194, 23);
            this.lblNome.Name = "lblNome";
            this.lblNome.Size = new System.Drawing.Size(38, 13);
            this.lblNome.TabIndex = 17;
            this.lblNome.Text = "Nome:";
            // 
            // lblCognome
            // 
            this.lblCognome.AutoSize = true;
            this.lblCognome.Location = new System.Drawing.Point(8, 23);
            this.lblCognome.Name = "lblCognome";
            this.lblCognome.Size = new System.Drawing.Size(55, 13);
            this.lblCognome.TabIndex = 16;
            this.lblCognome.Text = "Cognome:";
            // 
            // grpPeriodo
            // 
            this.grpPeriodo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpPeriodo.Controls.Add(this.btnRicerca);
            this.grpPeriodo.Controls.Add(this.dtpFinoAl);
            this.grpPeriodo.Controls.Add(this.lblFinoAl);
            this.grpPeriodo.Controls.Add(this.dtpDal);
            this.grpPeriodo.Controls.Add(this.lblDal);
            this.grpPeriodo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpPeriodo.Location = new System.Drawing.Point(12, 72);
            this.grpPeriodo.Name = "grpPeriodo";
            this.grpPeriodo.Size = new System.Drawing.Size(584, 54);
            this.grpPeriodo.TabIndex = 3;
            this.grpPeriodo.TabStop = false;
            // 
            // btnRicerca
            // 
            this.btnRicerca.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRicerca.Location = new System.Drawing.Point(468, 20);
            this.btnRicerca.Name = "btnRicerca";
            this.btnRicerca.Size = new System.Drawing.Size(104, 23);
            this.btnRicerca.TabIndex = 14;
            this.btnRicerca.Text = "Ricerca";
            this.btnRicerca.UseVisualStyleBackColor = true;
            this.btnRicerca.Click += new System.EventHandler(this.btnRicerca_Click);
            // 
            // dtpFinoAl
            // 
            this.dtpFinoAl.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFinoAl.Location = new System.Drawing.Point(238, 19);
            this.dtpFinoAl.Name = "dtpFinoAl";
            this.dtpFinoAl.Size = new System.Drawing.Size(85, 20);
            this.dtpFinoAl.TabIndex = 4;
            // 
            // lblFinoAl
            // 
            this.lblFinoAl.AutoSize = true;
            this.lblFinoAl.Location = new System.Drawing.Point(194, 23);
            this.lblFinoAl.Name = "lblFinoAl";
            this.lblFinoAl.Size = new System.Drawing.Size(43, 13);
            this.lblFinoAl.TabIndex = 3;
            this.lblFinoAl.Text = "Fino al:";
            // 
            // dtpDal
            // 
            this.dtpDal.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDal.Location = new System.Drawing.Point(65, 19);
            this.dtpDal.Name = "dtpDal";
            this.dtpDal.Size = new System.Drawing.Size(85, 20);
            this.dtpDal.TabIndex = 2;
            // 
            // lblDal
            // 
            this.lblDal.AutoSize = true;
            this.lblDal.Location = new System.Drawing.Point(8, 23);
            this.lblDal.Name = "lblDal";
            this.lblDal.Size = new System.Drawing.Size(50, 13);
            this.lblDal.TabIndex = 1;
            this.lblDal.Text = "Dal:";
            // 
            // btnChiudi
            // 
            this.btnChiudi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChiudi.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnChiudi.Location = new System.Drawing.Point(492, 406);
            this.btnChiudi.Name = "btnChiudi";
            this.btnChiudi.Size = new System.Drawing.Size(104, 23);
            this.btnChiudi.TabIndex = 13;
            this.btnChiudi.Text = "Chiudi";
            this.btnChiudi.UseVisualStyleBackColor = true;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "nuovo.png");
            this.imageList1.Images.SetKeyName(1, "annulla.png");
            this.imageList1.Images.SetKeyName(2, "stampa.png");
            this.imageList1.Images.SetKeyName(3, "condividi.png");
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStripContainer1.ContentPanel.Controls.Add(this.dgvSTS);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(584, 243);
            this.toolStripContainer1.Location = new System.Drawing.Point(12, 132);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(584, 268);
            this.toolStripContainer1.TabIndex = 19;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.BackColor = System.Drawing.SystemColors.MenuBar;
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // dgvSTS
            // 
            this.dgvSTS.AllowUserToAddRows = false;
            this.dgvSTS.AllowUserToDeleteRows = false;
            this.dgvSTS.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSTS.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDataTest,
            this.colDal,
            this.colFinoAl,
            this.colProtocollo,
            this.colAnnulla,
            this.colCondividi});
            this.dgvSTS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSTS.Location = new System.Drawing.Point(0, 0);
            this.dgvSTS.Name = "dgvSTS";
            this.dgvSTS.ReadOnly = true;
            this.dgvSTS.RowHeadersVisible = false;
            this.dgvSTS.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvSTS.Size = new System.Drawing.Size(584, 243);
            this.dgvSTS.TabIndex = 0;
            this.dgvSTS.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSTS_CellContentClick);
            this.dgvSTS.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvSTS_CellFormatting);
            // 
            // colDataTest
            // 
            this.colDataTest.HeaderText = "Data primo test positivo";
            this.colDataTest.Name = "colDataTest";
            this.colDataTest.ReadOnly = true;
            this.colDataTest.Width = 130;
            // 
            // colDal
            // 
            this.colDal.HeaderText = "Valido dal";
            this.colDal.Name = "colDal";
            this.colDal.ReadOnly = true;
            // 
            // colFinoAl
            // 
            this.colFinoAl.HeaderText = "Valido fino al";
            this.colFinoAl.Name = "colFinoAl";
            this.colFinoAl.ReadOnly = true;
            // 
            // colProtocollo
            // 
            this.colProtocollo.HeaderText = "Protocollo";
            this.colProtocollo.Name = "colProtocollo";
            this.colProtocollo.ReadOnly = true;
            this.colProtocollo.Width = 150;
            // 
            // colAnnulla
            // 
            this.colAnnulla.HeaderText = "";
            this.colAnnulla.Name = "colAnnulla";
            this.colAnnulla.ReadOnly = true;
            this.colAnnulla.Width = 30;
            // 
            // colCondividi
            // 
            this.colCondividi.HeaderText = "";
            this.colCondividi.Name = "colCondividi";
            this.colCondividi.ReadOnly = true;
            this.colCondividi.Width = 30;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbNuovo});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(195, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // tsbNuovo
            // 
            this.tsbNuovo.Image = ((System.Drawing.Image)(resources.GetObject("tsbNuovo.Image")));
            this.tsbNuovo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNuovo.Name = "tsbNuovo";
            this.tsbNuovo.Size = new System.Drawing.Size(192, 22);
            this.tsbNuovo.Text = "Nuovo certificato di guarigione";
            this.tsbNuovo.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.toolStripContainer1);
            this.panel1.Controls.Add(this.btnChiudi);
            this.panel1.Controls.Add(this.grpPeriodo);
            this.panel1.Controls.Add(this.grpPaziente);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(609, 441);
            this.panel1.TabIndex = 20;
            // 
            // frmCertificati
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnChiudi;
            this.ClientSize = new System.Drawing.Size(609, 441);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmCertificati";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Certificati di guarigione";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCertificati_Closed);
            this.grpPaziente.ResumeLayout(false);
            this.grpPaziente.PerformLayout();
            this.grpPeriodo.ResumeLayout(false);
            this.grpPeriodo.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSTS)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
