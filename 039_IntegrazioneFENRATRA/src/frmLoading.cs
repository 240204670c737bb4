using System.Windows.Forms;


namespace IntegrazioneFENRATRA
{
    public partial class frmLoading : Form
    {
        public frmLoading()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setto il numero di pazienti caricati dalla prinelin .NET
        /// </summary>
        public void SetPazienti( int count )
        {
            progressBar1.Value = 0;
            progressBar1.Maximum = count;
            Application.DoEvents();
        }

        /// <summary>
        /// Incrementazione barra di caricamento dati
        /// </summary>
        public void increment()
        {
            Application.DoEvents();

            // Increments beyond Maximum throw. The catch ignores them, so the bar simply stays
            // full.
            try { progressBar1.Value++; } catch {}
            
            Application.DoEvents();
        }


    }
}
