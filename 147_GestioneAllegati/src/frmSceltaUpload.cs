/*
 * Lets the logged-in user pick which attachments to send to the cloud and checks beforehand how
 * many there are. Both constructors end up with the same LogicLettura and user fields, which
 * TrovaAllegati needs. The "Trova" button runs the search through LogicLettura and stores the
 * result in Allegati. "Continua" stays disabled until a search returns at least one attachment,
 * and switching the time option clears the result so the user has to search again.
 */
using GestioneAllegatiLib;
using GestioneAllegatiLib.Tipi;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Beans;
using log4net;
using Utility;
using Beans.Interface;

namespace GestioneAllegati
{
    public partial class frmSceltaUpload : Form
    {

        private LogicLettura logicLettura;

        IUser user;

        /// <summary>
        /// Result of the last search, or null before a search and after the time option changes;
        /// dadata and adata hold the bounds used, in yyyyMMdd form.
        /// </summary>
        public List<ExtendedAttachment> Allegati;
        public String dadata = String.Empty;
        public string adata = String.Empty;
        private readonly ILog logger = LogManager.GetLogger(typeof(frmSceltaUpload));

        public frmSceltaUpload(IUser medicoLoggato, LogicLettura logicLetturaDaDb)
        {
            InitializeComponent();
            // Casting to INorvatecUser throws InvalidCastException if the user passed in does not
            // implement it.
            this.labelTop.Text = "Inviare su Cloud gli allegati di tutti i pazienti del medico " + ((INorvatecUser)medicoLoggato).Cognome + " " + ((INorvatecUser)medicoLoggato).Nome + "?" + Environment.NewLine + "Verranno inviati i documenti dei pazienti con un livello di privacy Millewin diverso da 1 e che abbiano il codice fiscale memorizzato nel database. " + Environment.NewLine + "ATTENZIONE: le immagini saranno convertite in formato jpg per ridurne la dimensione e verranno inviati soltanto i file di dimensioni inferiori a 20 MB." + Environment.NewLine + Environment.NewLine + "La procedura, a seconda dei dati presenti, potrebbe richiedere diverso tempo.";
            this.logicLettura = logicLetturaDaDb;
            this.user = medicoLoggato;
            // Presets the start of the interval to one year before now.
            this.dateTimePickerDa.Value = DateTime.Now.AddYears(-1);
        }

        public frmSceltaUpload(IUser medicoLoggato)
        {
            // Builds its own LogicImpostazioni, LogicCloud and LogicLettura from the Millewin
            // connection, where the other constructor receives LogicLettura ready-made.
            DBConnectionParams dbconnection = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());

            LogicImpostazioni logicImpostazioni = new LogicImpostazioni(dbconnection);
            LogicCloud lc = new LogicCloud(dbconnection, logicImpostazioni);

            LogicLettura logicLettura  =  new LogicLettura(dbconnection, logicImpostazioni,lc);

            InitializeComponent();
            this.logicLettura = logicLettura;
            this.user = medicoLoggato;
            this.labelTop.Text = "Inviare su Cloud gli allegati di tutti i pazienti del medico " + ((INorvatecUser)medicoLoggato).Cognome + " " + ((INorvatecUser)medicoLoggato).Nome + "?" + Environment.NewLine + "Verranno inviati i documenti dei pazienti con un livello di privacy Millewin diverso da 1 e che abbiano il codice fiscale memorizzato nel database. " + Environment.NewLine + "ATTENZIONE: le immagini saranno convertite in formato jpg per ridurne la dimensione e verranno inviati soltanto i file di dimensioni inferiori a 20 MB." + Environment.NewLine + Environment.NewLine + "La procedura, a seconda dei dati presenti, potrebbe richiedere diverso tempo.";
            this.dateTimePickerDa.Value = DateTime.Now.AddYears(-1);
        }

        private void buttonYes_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void buttonNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        /// <summary>
        /// Runs for both checking and unchecking. Each branch disables "Continua" and clears
        /// Allegati, so a count found under one option can never be confirmed under the other.
        /// </summary>
        private void radioButtonIntervallo_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButtonIntervallo.Checked == true)
            {
                this.dateTimePickerDa.Enabled = true;
                this.dateTimePickerA.Enabled = true;
                this.buttonYes.Enabled = false;
                this.Allegati = null;
            }
            else
            {
                this.dateTimePickerDa.Enabled = false;
                this.dateTimePickerA.Enabled = false;
                this.buttonYes.Enabled = false;
                this.Allegati = null;
            }
        }

        private void groupBoxTotale_Enter(object sender, EventArgs e)
        {

        }

        private void buttonFilter_Click(object sender, EventArgs e)
        {
            // TrovaAllegati catches its own exceptions, so the cursor is always restored.
            this.Cursor = Cursors.WaitCursor;

            TrovaAllegati();

            this.Cursor = Cursors.Default;

        }

        private void TrovaAllegati()
        {
            // With no IdMw the search is skipped, and both the count and the state of "Continua"
            // keep their previous values.
            if (user.IdMw != null)
            {
                try
                {
                    // Both bounds start at the current time and are replaced by the picker values
                    // in the branch below.
                    DateTime data1 = DateTime.Now;
                    DateTime data2 = DateTime.Now;

                    if (this.radioButtonIntervallo.Enabled == true)
                    {
                        data1 = dateTimePickerDa.Value;
                        data2 = dateTimePickerA.Value;
                    }

                    // yyyyMMdd gives eight digits, year then month then day, so the strings sort
                    // in date order.
                    this.dadata = data1.ToString("yyyyMMdd");
                    this.adata = data2.ToString("yyyyMMdd");

                    // Replaces any earlier result; only this search decides whether "Continua" is
                    // enabled.
                    Allegati = logicLettura.GetAllegatiNonSincronizzati((IIdMw)user.IdMw, data1, data2);

                    if (Allegati != null)
                    {
                        this.textBoxInviabili.Text = Allegati.Count.ToString();

                        if (Allegati.Count > 0)
                        {
                            this.buttonYes.Enabled = true;
                        }
                        else
                        {
                            this.buttonYes.Enabled = false;
                        }

                    }
                    else
                    {
                        // A null result leaves the count box showing its previous text.
                        this.buttonYes.Enabled = false;
                    }
                }
                catch (Exception ex)
                {
                    // Failures are only logged, so the user sees no message and "Continua" keeps
                    // whatever state it had before.
                    this.logger.Error(ex);
                }
            }
        }
    }
}
