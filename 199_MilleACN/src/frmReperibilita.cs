// Added: the dialog frmCompilaInps opens to set where the worker can be reached (the certificate's Reperibilita),
// missing from the first commit: written from that use (built with the host database parameters, given the current
// Reperibilita, shown modal, Reperibilita read back unless cancelled).
using System.Windows.Forms;
using IllnessCertificate;
using Utility;

namespace MilleACN
{
    public class frmReperibilita : Form
    {
        private readonly DBConnectionParams _cnnPostgresql;
        private readonly TextBox[] fields = new TextBox[7];
        private static readonly string[] labels = { "Presso (cognome)", "Via", "Civico", "CAP", "Comune", "Provincia", "Cod. catastale" };

        public Reperibilita Reperibilita { get; set; }

        public frmReperibilita(DBConnectionParams cnn)
        {
            _cnnPostgresql = cnn;
            Text = "Reperibilità";
            ClientSize = new System.Drawing.Size(380, 230);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            for (int i = 0; i < fields.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Left = 10, Top = 13 + i * 26, Width = 110 });
                Controls.Add(fields[i] = new TextBox { Left = 125, Top = 10 + i * 26, Width = 240 });
            }
            Button ok = new Button { Text = "OK", Left = 205, Top = 195, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Annulla", Left = 290, Top = 195, DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => Reperibilita = new Reperibilita
            {
                Cognome = fields[0].Text.Trim(),
                Indirizzo = new Indirizzo_IC { Via = fields[1].Text.Trim(), NCivico = fields[2].Text.Trim(), Cap = fields[3].Text.Trim(), Comune = fields[4].Text.Trim(), Provincia = fields[5].Text.Trim(), CodiceCatastale = fields[6].Text.Trim() }
            };
            Controls.AddRange(new Control[] { ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            Load += (s, e) =>
            {
                if (Reperibilita == null) return;
                Indirizzo_IC a = Reperibilita.Indirizzo ?? new Indirizzo_IC();
                string[] v = { Reperibilita.Cognome, a.Via, a.NCivico, a.Cap, a.Comune, a.Provincia, a.CodiceCatastale };
                for (int i = 0; i < fields.Length; i++) fields[i].Text = v[i];
            };
        }
    }
}
