/*
 * Windows form that drives the import and shows its report. The constructor enables the
 * acquisition button when mappings exist in the stored settings or in ImportVacciniObdalin.xml,
 * then builds the VacciniImporter, which calls back into this form through InfoElab, Report and
 * LinkTable. LinkTable keeps the report table and binds it to the grid; the acquisition button
 * passes that same table back to AcquisisciDati. The mapping button stores a chosen XML file in
 * the settings for later starts.
 */
using log4net;
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using Microsoft.Win32;
using Utility;
using Beans.Interface;
using Microsoft.VisualBasic.FileIO;

namespace ImportVacciniObdalin
{
    public partial class frmImport : Form
    {
        private static readonly ILog logger = log4net.LogManager.GetLogger("ImportVacciniObdalin", "ImportVacciniObdalinLogger");

        Beans.IUser _user;

        /// <summary>
        /// Report table last bound by LinkTable; AcquisisciDati reads and updates it in place.
        /// </summary>
        private DataTable dtFileImportati;

        private string exePath = "";

        private VacciniImporter _importer;

        /// <summary>
        /// btn_exam stays enabled only when a transcod setting exists but is empty; a non-empty one
        /// disables it and enables acquisition. The importer is created last because its
        /// constructor already reports progress through this form's controls.
        /// </summary>
        public frmImport(Beans.IUser parmUser)
        {
            logger.Debug("log frmimport");
            
            this._user = parmUser;

            exePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            logger.Debug(" Exepath : " + exePath);

            InitializeComponent();

            logger.Debug(" frmImport");

            logger.Debug("Inizializza database ");

            logger.Debug("Inizializza dictionari ");

            // Testa se ci sono già delle trascodifiche
            if (Properties.Settings.Default.Properties.Cast<SettingsProperty>().Any(prop => prop.Name == "transcod"))
            {
                string transcode = (string)Properties.Settings.Default["transcod"];
                if (string.IsNullOrEmpty(transcode))
                {
                    logger.Debug("Non ci sono trascodiche memorizzate, viene attivato import da file");
                    this.btn_exam.Enabled = true;
                }
                else
                {
                    logger.Debug(string.Format("Trovata trascodifica di lunghezza {0}", transcode.Length));
                    this.btn_exam.Enabled = false;
                    EnableExecution();
                }
            }
            if (File.Exists("ImportVacciniObdalin.xml"))
            {
                logger.Debug("Non ci sono trascodifiche, ma il file ImportVacciniObdalin.xml è presente");
                this.EnableExecution();
            }

            logger.Debug("Inizializzazioni ");
            this._importer = new VacciniImporter(parmUser, this);
        }

        #region Event Handlers

        // The handler to be passed to the behavioral layer.
        public void Report(string msg)
        {
            logger.Debug(msg);
        }

        public void EnableExecution()
        {
            logger.Debug("Abilitazione import sql");
            btn_acquisisci_dati.Enabled = true;
        }

        /// <summary>
        /// Hides every diColonneReport column and then sizes some by name; columns outside that
        /// set, such as selezione and descr condizione, stay visible.
        /// </summary>
        public void LinkTable(DataTable dt)
        {
            this.dtFileImportati = dt;
            this.dgv_report.DataSource = dt;
            var dgvColumns = this.dgv_report.Columns;
            dgvColumns[0].Width = 30;
            foreach (String k in Constants.Instance.diColonneReport.Keys)
            {
                dgvColumns[k].Visible = false;
                
            }
            dgvColumns["selezione"].Width = 30;
            dgvColumns["nome"].Width = 60;
            dgvColumns["at_name"].Width = 200;
            dgvColumns["cognome"].Width = 60;
            dgvColumns["at_surname"].Width = 200;
            dgvColumns["cf_assistito"].Width = 80;
            
            dgvColumns["lotto"].Width = 40;
        }
        public void InfoElab(string descrizione)
        {
            // Calls from another thread are marshalled to the UI thread with Invoke; the text
            // REFRESH repaints the grid instead of being shown.
            if (this.lbl_progress_indication.InvokeRequired)
            {
                this.lbl_progress_indication.Invoke((MethodInvoker)delegate
                {
                    if (descrizione.Equals("REFRESH"))
                    {
                        dgv_report.Refresh();
                    }
                    else
                    {
                        Report(descrizione);
                        this.lbl_progress_indication.Text = descrizione;
                    }
                });
            }
            else
            {
                if (descrizione.Equals("REFRESH"))
                {
                    dgv_report.Refresh();
                }
                else
                {
                    Report(descrizione);
                    this.lbl_progress_indication.Text = descrizione;
                }
            }
        }

#endregion

        private void showLogButton_Click(object sender, EventArgs e)
        {
            // Any failure opening the log file is ignored.
            try
            {
                UtilityFunctions.OpenFileForEdit(Logging.BackEnd.FileLocation);
            }
            catch (Exception)
            {
            }
        }

        private void OnBtnExit(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnBtnAcquisisci(object sender, EventArgs e)
        {
            // Disabled first so a loaded report is written only once from this button; the import
            // runs on the UI thread.
            btn_acquisisci_dati.Enabled = false;
            lyoGrids.Refresh();
            this._importer.AcquisisciDati(this.dtFileImportati);
        }


        #region Batch sql importation

        /// <summary>
        /// The settings are written only when no ImportVacciniObdalin.xml exists. The new mapping
        /// is read only by a VacciniImporter created later, so it applies on the next start of the
        /// form.
        /// </summary>
        private void O_btn_examineClick(object sender, EventArgs e)
        {
            // Disabled before the dialog, so cancelling leaves it disabled; when
            // ImportVacciniObdalin.xml exists the dialog is only prefilled and never shown.
            this.btn_exam.Enabled = false;
            string cvafile = "ImportVacciniObdalin.xml";
            OpenFileDialog fbd = new OpenFileDialog();
            fbd.Filter = string.Format("XML (*.xml)|*.xml");

            if (File.Exists(cvafile))
            {
                // Se ci sono file di trascodifica, presenta quello caricato come iniziale
                FileInfo fi = new FileInfo(cvafile);
                fbd.InitialDirectory = fi.DirectoryName;
                fbd.FileName = fi.Name;

            }
            else
            {
                // Se non ci sono file di trascodifica, chiede all'utente il file da caricare
                fbd.FileName = "";

                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    cvafile = fbd.FileName;
                    string fileContent = File.ReadAllText(cvafile);
                    Properties.Settings.Default["transcod"] = fileContent;
                    Properties.Settings.Default.Save();
                    logger.Debug(string.Format("Trascodifiche relative al file {0} importate e memorizzate ", fbd.FileName));   
                }
            }

        }
        #endregion
    }
}
