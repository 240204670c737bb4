using System.Drawing;

namespace Plugin_PAI
{
    public partial class ctrlMain
    {
        /// <summary>Added: shows the state of the send as the colour of the message box, as the other plug-ins' panels do.</summary>
        public void SetStatus(Color c)
        {
            txt_LockMessage.BackColor = c;
        }
    }
}
