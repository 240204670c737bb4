using System.Drawing;
using System.Windows.Forms;

namespace ExportPatient
{
    /// <summary>
    /// Progress window of an export or import of several patients: a message line over a bar in
    /// percent (the callers pass 0-100).
    /// </summary>
    public class frmProgressBar : Form
    {
        private readonly Label labelMessage;
        private readonly ProgressBar progressBar;

        /// <param name="numPatients">patients being processed (shown in the title)</param>
        public frmProgressBar(int numPatients)
        {
            Text = "Pazienti da elaborare: " + numPatients;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ClientSize = new Size(420, 70);
            labelMessage = new Label { Location = new Point(10, 8), Size = new Size(400, 20) };
            progressBar = new ProgressBar { Location = new Point(10, 34), Size = new Size(400, 22), Minimum = 0, Maximum = 100 };
            Controls.Add(labelMessage);
            Controls.Add(progressBar);
        }

        public void Message(string message)
        {
            labelMessage.Text = message;
            Application.DoEvents();
        }

        public void ProgressChanged(int percent)
        {
            progressBar.Value = percent < 0 ? 0 : percent > 100 ? 100 : percent;
            Application.DoEvents();
        }
    }
}
