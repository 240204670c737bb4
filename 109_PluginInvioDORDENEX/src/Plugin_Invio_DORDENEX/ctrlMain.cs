using System.Drawing;

namespace Plugin_Invio_DORDENEX
{
    /// <summary>The plug-in's panel: DoWork shows its state on the status label (yellow while extracting, lime when done).</summary>
    public class ctrlMain : Beans.Controls.ctrl_basePlugin
    {
        public void SetStatus(Color color)
        {
            lbl_Status.BackColor = color;
        }
    }
}
