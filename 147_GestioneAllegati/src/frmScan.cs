// Added: the TWAIN scanning dialog, written from its caller (IdeScannerizzaAllegati.twainScan).
// The scanner is a device not available here, so this is a plain stand-in: it says no scanner
// was found and returns Cancel with the settings it was given and no image.
using System.Drawing;
using System.Windows.Forms;
using GestioneAllegatiLib.Tipi;

namespace GestioneAllegati
{
    public class frmScan : Form
    {
        public frmScan(ScanProperties scanProperties, bool legacyMode)
        {
            ScannerProperties = scanProperties;
            Text = "Acquisizione da scanner";
            Size = new Size(360, 140);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "Nessuno scanner disponibile.", Dock = DockStyle.Top, Height = 40 });
            Button annulla = new Button { Text = "Annulla", DialogResult = DialogResult.Cancel, Location = new Point(130, 50) };
            Controls.Add(annulla);
            CancelButton = annulla;
        }

        public Image[] ImmagineAcquisita { get; protected set; }

        public ScanningFormat FormatoSalvataggio { get; protected set; } = ScanningFormat.NessunoScelto;

        public ScanProperties ScannerProperties { get; protected set; }
    }
}
