using System.Windows.Forms;

namespace Flussi59BisCom
{
    /// <summary>
    /// Added: asks which sections of the flow report PrintFlussi prints (OpzioniPDF); Opzioni is
    /// both the starting choice and the one made.
    /// </summary>
    public class frmOpzioniPDF : Form
    {
        private readonly RadioButton rbTutto = new RadioButton { Text = "Tutto", Left = 20, Top = 15, Width = 220 };
        private readonly RadioButton rbSoloADI = new RadioButton { Text = "Solo ADI", Left = 20, Top = 40, Width = 220 };
        private readonly RadioButton rbSoloPPIP = new RadioButton { Text = "Solo PPIP", Left = 20, Top = 65, Width = 220 };

        public frmOpzioniPDF()
        {
            Text = "Opzioni PDF";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(260, 135);
            Button ok = new Button { Text = "OK", Left = 90, Top = 100, DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { rbTutto, rbSoloADI, rbSoloPPIP, ok });
            AcceptButton = ok;
        }

        public OpzioniPDF Opzioni
        {
            get { return rbSoloADI.Checked ? OpzioniPDF.SoloADI : rbSoloPPIP.Checked ? OpzioniPDF.SoloPPIP : OpzioniPDF.Tutto; }
            set
            {
                rbTutto.Checked = value == OpzioniPDF.Tutto;
                rbSoloADI.Checked = value == OpzioniPDF.SoloADI;
                rbSoloPPIP.Checked = value == OpzioniPDF.SoloPPIP;
            }
        }
    }
}
