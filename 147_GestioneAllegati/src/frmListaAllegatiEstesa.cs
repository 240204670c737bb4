using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GestioneAllegatiLib;
using GestioneAllegatiLib.Tipi;

namespace GestioneAllegati
{
    /// <summary>
    /// Added: the list of the patient's attachment folders, written from its caller
    /// (ButtonListaAllegati_Click): it shows each folder (IdFascicolo) with its attachment count;
    /// Selected is the folder chosen with OK, or empty for all attachments.
    /// </summary>
    public class frmListaAllegatiEstesa : Form
    {
        private readonly ListBox listBoxFascicoli = new ListBox { Dock = DockStyle.Fill };
        private readonly List<string> fascicoli;

        public frmListaAllegatiEstesa(List<ExtendedAttachment> allegati, LogicLettura lettura)
        {
            Text = "Lista allegati";
            Size = new Size(400, 300);
            StartPosition = FormStartPosition.CenterParent;
            fascicoli = allegati.Where(a => !string.IsNullOrEmpty(a.IdFascicolo)).Select(a => a.IdFascicolo).Distinct().ToList();
            foreach (string f in fascicoli)
                listBoxFascicoli.Items.Add(f + " (" + allegati.Count(a => a.IdFascicolo == f) + ")");
            Button buttonOk = new Button { Text = "OK", Dock = DockStyle.Bottom };
            buttonOk.Click += (s, e) =>
            {
                Selected = listBoxFascicoli.SelectedIndex >= 0 ? fascicoli[listBoxFascicoli.SelectedIndex] : null;
                DialogResult = DialogResult.OK;
            };
            Controls.Add(listBoxFascicoli);
            Controls.Add(buttonOk);
        }

        public string Selected { get; private set; }
    }
}
