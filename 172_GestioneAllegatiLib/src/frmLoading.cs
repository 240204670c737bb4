using System;
using System.Windows.Forms;

namespace GestioneAllegatiLib
{
    /// <summary>
    /// maschera che mostra lo stato di avanzamento del caricamento dei fascicoli
    /// </summary>
    public partial class frmLoading : Form
    {
        public event EventHandler stopImport;
        
        /// <summary>
        /// ctor
        /// </summary>
        public frmLoading()
        {
            InitializeComponent();

        }

        /// <summary>
        /// imposto il numero di fascicoli da importare
        /// </summary>
        /// <param name="count">il numero di fascicoli da caricare</param>
        public void SetPazienti(int count)
        {
            progressBar1.Style = ProgressBarStyle.Continuous;
            // Value is reset before Maximum changes, so it stays inside the new range.
            progressBar1.Value = 0;
            progressBar1.Maximum = count;
            Application.DoEvents();
        }

        public void SetMarquee()
        {
            progressBar1.Style = ProgressBarStyle.Marquee;
            progressBar1.MarqueeAnimationSpeed = 30;
        }

        /// <summary>
        /// metodo che incrementa di uno lo stato di avanzamento
        /// </summary>
        public void increment()
        {
            // DoEvents lets the UI repaint and process an Annulla click while work runs on the UI
            // thread.
            Application.DoEvents();
            try
            {
                // Going past Maximum throws, and the exception is swallowed, so extra calls are
                // ignored.
                progressBar1.Value++;
            }
            catch
            {}
            Application.DoEvents();
        }

        private void buttonAnnulla_Click(object sender, EventArgs e)
        {
            // Disabling the button first means repeated clicks cannot raise stopImport twice.
            // Subscribers run before the form closes.
            this.buttonAnnulla.Enabled = false;
            if (this.stopImport != null)
                this.stopImport(this, e);

            this.Close();
        }
    }
}
