using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TorriTro
{
    /// <summary>
    /// PRAD sheet (SchedaPrad): the doctor picks the prevalent and concurrent diagnosis among the
    /// patient's ICD9 problems and the six assessment items; OK fills <see cref="Prad"/>.
    /// </summary>
    public class PradForm : Form
    {
        private readonly List<(string Descrizione, string Icd9)> _problemi;
        private readonly ComboBox cmbPrevalente = new ComboBox();
        private readonly ComboBox cmbConcomitante = new ComboBox();
        private readonly Dictionary<string, ComboBox> _voci = new Dictionary<string, ComboBox>();

        public PradDetail Prad { get; private set; }

        public PradForm(List<(string Descrizione, string Icd9)> problemi, string paziente, string medico, string asl)
        {
            _problemi = problemi;
            Text = "Scheda PRAD";
            ClientSize = new Size(520, 420);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;

            int y = 10;
            foreach (string header in new[] { paziente, medico, asl })
            {
                Controls.Add(new Label { Text = header, Location = new Point(10, y), AutoSize = true });
                y += 22;
            }
            y += 8;
            AddRow("Diagnosi prevalente", cmbPrevalente, ref y);
            AddRow("Diagnosi concomitante", cmbConcomitante, ref y);
            var diagnosi = problemi.Select(p => p.Icd9 + " - " + p.Descrizione).ToArray();
            cmbPrevalente.Items.AddRange(diagnosi);
            cmbConcomitante.Items.Add(string.Empty);
            cmbConcomitante.Items.AddRange(diagnosi);

            foreach (string voce in new[] { "Autonomia", "Mobilita", "DisturbiCognitivi", "DisturbiComportamentali", "SupportoSociale", "FragilitaFamiliare" })
            {
                var cmb = new ComboBox();
                cmb.Items.AddRange(new object[] { "A", "B", "C", "D" });
                AddRow(voce, cmb, ref y);
                _voci[voce] = cmb;
            }

            var ok = new Button { Text = "OK", Location = new Point(330, y + 10), DialogResult = DialogResult.OK };
            var annulla = new Button { Text = "Annulla", Location = new Point(420, y + 10), DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => Prad = Compila();
            Controls.Add(ok);
            Controls.Add(annulla);
            AcceptButton = ok;
            CancelButton = annulla;
        }

        private void AddRow(string label, ComboBox combo, ref int y)
        {
            Controls.Add(new Label { Text = label, Location = new Point(10, y + 3), AutoSize = true });
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Location = new Point(190, y);
            combo.Width = 310;
            Controls.Add(combo);
            y += 30;
        }

        private PradDetail Compila()
        {
            var prev = cmbPrevalente.SelectedIndex >= 0 ? _problemi[cmbPrevalente.SelectedIndex] : (null, null);
            var conc = cmbConcomitante.SelectedIndex > 0 ? _problemi[cmbConcomitante.SelectedIndex - 1] : (null, null);
            return new PradDetail
            {
                DiagnosiPrevalente = prev.Icd9,
                DiagnosiPrevalenteDescr = prev.Descrizione,
                DiagnosiConcomitante = conc.Icd9,
                DiagnosiConcomitanteDescr = conc.Descrizione,
                Autonomia = _voci["Autonomia"].SelectedItem as string,
                Mobilita = _voci["Mobilita"].SelectedItem as string,
                DisturbiCognitivi = _voci["DisturbiCognitivi"].SelectedItem as string,
                DisturbiComportamentali = _voci["DisturbiComportamentali"].SelectedItem as string,
                SupportoSociale = _voci["SupportoSociale"].SelectedItem as string,
                FragilitaFamiliare = _voci["FragilitaFamiliare"].SelectedItem as string,
            };
        }
    }
}
