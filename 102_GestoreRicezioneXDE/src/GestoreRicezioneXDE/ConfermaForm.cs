/*
 * Modal progress window that starts sending confirmations as soon as it is constructed. The
 * constructor starts a BackgroundWorker whose DoWork runs ConfermaManager.conferma_files. Each
 * progress report adds a line to the text box and moves the bar. Completion sets the dialog result
 * and closes the form. The wait cursor set at start is restored only in the completion handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;

namespace GestoreRicezioneXDE
{
    public class ConfermaForm : Form
    {

        /// <summary>
        /// Handlers are attached before RunWorkerAsync so no progress or completion event is
        /// missed; the caller then calls ShowDialog while the work is already running.
        /// </summary>
        public ConfermaForm(ILog _logger)
        {
            logger = _logger;
            InitializeComponent();
            prevCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            bgw_MainWorkspace.DoWork += OnWorkOperation;
            bgw_MainWorkspace.RunWorkerCompleted += _RunWorkerCompleted;
            bgw_MainWorkspace.ProgressChanged += _OnProcessChanged;
            bgw_MainWorkspace.RunWorkerAsync();
        }
        private void OnWorkOperation(object sender, DoWorkEventArgs e)
        {
            ConfermaManager gd = new ConfermaManager(logger);
            gd.conferma_files(bgw_MainWorkspace);
        }
        /// <summary>
        /// UserState carries the file name passed by ConfermaManager, and ProgressPercentage is the
        /// share of files handled so far, from 0 to 100.
        /// </summary>
        private void _OnProcessChanged(object sender, ProgressChangedEventArgs e)
        {

            progressBar1.Value = e.ProgressPercentage;
            string sRiga = "Conferma " + (string)e.UserState;
            txtLog.AppendText(sRiga + Environment.NewLine);
            logger.Debug(sRiga);
        }
        /// <summary>
        /// e.Error is set only by an exception that escapes conferma_files, such as an unsupported
        /// mode; per-file web failures are caught there, so such a batch still ends with OK.
        /// </summary>
        protected void _RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                logger.Error("Errore durante l'invio delle conferme", e.Error);
                DialogResult = DialogResult.Abort;
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
            this.Cursor = prevCursor;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.bgw_MainWorkspace = new System.ComponentModel.BackgroundWorker();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.txtLog = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // bgw_MainWorkspace
            // 
            this.bgw_MainWorkspace.WorkerReportsProgress = true;
            this.bgw_MainWorkspace.WorkerSupportsCancellation = true;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(-5, 1);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(433, 30);
            this.progressBar1.TabIndex = 1;
            // 
            // txtLog
            // 
            this.txtLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.267326F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLog.Location = new System.Drawing.Point(-5, 37);
            this.txtLog.Name = "txtLog";
            this.txtLog.Size = new System.Drawing.Size(433, 222);
            this.txtLog.TabIndex = 2;
            this.txtLog.Text = "";
            // 
            // ConfermaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(428, 260);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfermaForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gestore Conferme";
            this.ResumeLayout(false);

        }


        private Cursor prevCursor;
        private ILog logger;
        private IContainer components;
        private BackgroundWorker bgw_MainWorkspace;
        private ProgressBar progressBar1;
        private RichTextBox txtLog;
    }
}
