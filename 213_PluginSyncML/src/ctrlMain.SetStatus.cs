using System.Drawing;

namespace Plugin_SyncML
{
    public partial class ctrlMain
    {
        /// <summary>Shows the state of the sync as the colour of the message box.</summary>
        public void SetStatus(Color c)
        {
            txt_LockMessage.BackColor = c;
        }
    }
}
