using System.Drawing;

namespace Plugin_ePrescriptionDispacher
{
    public partial class ctrlMain
    {
        /// <summary>Shows the state of the sync as the colour of the status label.</summary>
        public void SetStatus(Color c)
        {
            lbl_Status.BackColor = c;
        }
    }
}
