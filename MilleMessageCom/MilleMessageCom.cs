using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Elvetia.Millewin.Contract;
using MilleMessage;

namespace MilleMessageCom
{
    /// <summary>
    /// COM face of MilleMessage (136) for callers that only have the user's credentials: Init
    /// connects to the host program as that user and prepares the message of the type named,
    /// ShowDialog shows it.
    /// </summary>
    [ComVisible(true)]
    [ProgId("MilleMessageCom")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class MilleMessageCom
    {
        private MilleMessage.MilleMessage _message;

        public void Init(string milleMessageType, string username, string password, string[] parameters)
        {
            IMillewin dataManager = new DAO.Millewin.Millewin();
            dataManager.Connetti("MilleMessageCom", string.Empty, username, password, null);
            _message = new MilleMessage.MilleMessage((MilleMessageType)Enum.Parse(typeof(MilleMessageType), milleMessageType), dataManager, parameters);
        }

        public DialogResult ShowDialog()
        {
            return _message.ShowDialog();
        }
    }
}
