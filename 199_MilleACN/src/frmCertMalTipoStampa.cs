// Added: the print-type choice AcnUtils.GetTipoStampa opens before a certificate is printed, missing from the first
// commit: written from that use (modal, Cancel gives no print, TipoStampa read after OK): the whole certificate
// (TipoStampa.NORMAL) or the patient's copy only (TipoStampa.CopiaAssistito).
using System.Windows.Forms;
using IllnessCertificate;

namespace MilleACN
{
    public class frmCertMalTipoStampa : Form
    {
        private readonly RadioButton rbNormale = new RadioButton { Text = "Certificato completo", Left = 12, Top = 12, Width = 250, Checked = true };
        private readonly RadioButton rbAssistito = new RadioButton { Text = "Solo copia per il lavoratore", Left = 12, Top = 38, Width = 250 };

        public TipoStampa TipoStampa
        {
            get { return rbAssistito.Checked ? TipoStampa.CopiaAssistito : TipoStampa.NORMAL; }
        }

        public frmCertMalTipoStampa()
        {
            Text = "Tipo di stampa";
            ClientSize = new System.Drawing.Size(280, 105);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Button ok = new Button { Text = "OK", Left = 100, Top = 70, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Annulla", Left = 185, Top = 70, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { rbNormale, rbAssistito, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
