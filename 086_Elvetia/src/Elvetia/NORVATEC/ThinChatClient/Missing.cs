using System.Windows.Forms;
using Elvetia.NORVATEC.Contract;

// Classes and namespaces the 086 files use that no part holds, written from their callers.
namespace Millewin.Contract { }
namespace Elvetia.Contract { }

namespace NORVATEC.BusinessLogic
{
    // Imported with "using static" by ChatController; none of its members is called.
    public static class Attributi { }
}

namespace Utility.SingleInstance
{
    // Program starts the form through Utility.SingleInstance: the single-instance runner is 211's.
    public static class SingleApplication
    {
        public static bool Run(Form frmMain)
        {
            return global::SingleInstance.SingleApplication.Run(frmMain);
        }
    }
}

namespace Elvetia.NORVATEC.ThinChatClient
{
    /// <summary>The chat window as ChatController sees it: the back end's address and the router of incoming calls.</summary>
    public interface IChatRoomView
    {
        string ServerIpAddress { get; }
        int ServerTcpPort { get; }
        RGRegoleFuncProt Route(RGRegoleFuncProt func);
    }

    /// <summary>The user logged in to the chat back end (sent as JSON by ChatController.Login/Logout).</summary>
    public class ChatUser
    {
        public string IdEsa { get; set; }
    }

    /// <summary>A chat message (sent as JSON by ChatController.SendMessage); its members are not named by any caller.</summary>
    public class ChatMessage { }
}
