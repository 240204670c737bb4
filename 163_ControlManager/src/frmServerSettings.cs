using System.Drawing;
using System.Windows.Forms;

namespace ControlManager
{
    /// <summary>
    /// Asks to update the drug formulary or the tables from the internet; when the user confirms,
    /// Update is set and frmMain starts the host's maintenance tool in that mode once it closes.
    /// </summary>
    public class frmServerSettings : Form
    {
        public frmServerSettings()
        {
            ClientSize = new Size(360, 90);
            var label = new Label { Location = new Point(12, 12), AutoSize = true };
            var ok = new Button { Text = "Aggiorna", Location = new Point(192, 55) };
            var cancel = new Button { Text = "Annulla", Location = new Point(273, 55) };
            ok.Click += (s, e) => { Update = true; Close(); };
            cancel.Click += (s, e) => Close();
            Load += (s, e) => label.Text = Text = "Aggiornamento " + (TipoAggiornamento == TipoAggiornamento.Prontuario ? "del prontuario" : "delle tabelle") + " da Internet";
            Controls.AddRange(new Control[] { label, ok, cancel });
        }

        public TipoAggiornamento TipoAggiornamento { get; set; }

        /// <summary>True once the user asked for the update.</summary>
        public new bool Update { get; private set; }
    }
}
