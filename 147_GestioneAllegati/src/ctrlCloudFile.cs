using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Beans;
using GestioneAllegati.Tipi;
using GestioneAllegatiLib;
using GestioneAllegatiLib.Tipi;

namespace GestioneAllegati
{
    /// <summary>
    /// Added: the tile of one cloud document, written from its callers (PopolaListaAllegatiCloud,
    /// GetCheckedCloud, SelezionaAllegato): like ctrlSingleFile it shows title and date, a check box
    /// and raises ReadAllegatoCloud on click; IsOnMillewin tells whether a local attachment matches it.
    /// </summary>
    public class ctrlCloudFile : UserControl, ICtrlFile
    {
        private readonly CheckBox checkBoxAllegato = new CheckBox { Dock = DockStyle.Left, Width = 20 };
        private readonly Label labelNome = new Label { Dock = DockStyle.Fill };
        private readonly Label labelData = new Label { Dock = DockStyle.Right, Width = 80 };
        private readonly Allegato allegato;
        private readonly ExtendedAttachment allegatoEsteso;

        public event EventHandler ReadAllegatoCloud;
        public event EventHandler SingleCloudCheckedChanged;

        public ctrlCloudFile(Allegato a, bool isOnMillewin, ExtendedAttachment locale)
        {
            allegato = a;
            allegatoEsteso = locale;
            IsOnMillewin = isOnMillewin;
            TipoAllegato = AllegatiUtils.ClassificaAllegato(Path.GetExtension(a.NomeFile ?? string.Empty).TrimStart('.')) ?? default(TipiDiAllegato);
            Size = new Size(300, 24);
            BorderStyle = BorderStyle.FixedSingle;
            labelNome.Text = a.Titolo;
            labelData.Text = a.Data.HasValue ? a.Data.Value.ToString("dd-MM-yyyy") : string.Empty;
            Controls.Add(labelNome);
            Controls.Add(labelData);
            Controls.Add(checkBoxAllegato);
            checkBoxAllegato.CheckedChanged += (s, e) => SingleCloudCheckedChanged?.Invoke(this, e);
            labelNome.Click += (s, e) =>
            {
                BackColor = Color.LightGreen;
                ReadAllegatoCloud?.Invoke(this, e);
            };
            UnHighlight();
        }

        public TipiDiAllegato TipoAllegato { get; }

        public Allegato Attachment => allegato;

        public ExtendedAttachment AllegatoEsteso => allegatoEsteso;

        public bool IsOnMillewin { get; }

        public bool IsChecked
        {
            get => checkBoxAllegato.Checked;
            set => checkBoxAllegato.Checked = value;
        }

        public void UnHighlight()
        {
            BackColor = IsOnMillewin ? Color.GhostWhite : Color.LightYellow;
        }
    }
}
