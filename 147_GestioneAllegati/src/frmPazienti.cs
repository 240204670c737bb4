using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Beans;
using GestioneAllegatiLib;

namespace GestioneAllegati
{
    /// <summary>
    /// Added: the choice of the patient whose attachments are shown, written from its caller
    /// (CercaPazienti): it lists the doctor's patients through LogicLogin.GetPazienti;
    /// PazienteSelezionato is the one chosen with OK.
    /// </summary>
    public class frmPazienti : Form
    {
        private readonly ListBox listBoxPazienti = new ListBox { Dock = DockStyle.Fill };
        private readonly List<IPaziente> pazienti;

        public frmPazienti(string userIdMedico)
        {
            Text = "Pazienti";
            Size = new Size(400, 400);
            StartPosition = FormStartPosition.CenterScreen;
            pazienti = new LogicLogin().GetPazienti(userIdMedico) ?? new List<IPaziente>();
            foreach (IPaziente p in pazienti)
                listBoxPazienti.Items.Add(p.Cognome + " " + p.Nome);
            Button buttonOk = new Button { Text = "OK", Dock = DockStyle.Bottom };
            buttonOk.Click += (s, e) =>
            {
                if (listBoxPazienti.SelectedIndex < 0)
                    return;
                PazienteSelezionato = pazienti[listBoxPazienti.SelectedIndex];
                DialogResult = DialogResult.OK;
            };
            listBoxPazienti.DoubleClick += (s, e) => buttonOk.PerformClick();
            Controls.Add(listBoxPazienti);
            Controls.Add(buttonOk);
        }

        public IPaziente PazienteSelezionato { get; private set; }
    }
}
