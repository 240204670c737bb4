using System.Collections.Generic;
using System.Windows.Forms;

namespace Flussi59BisCom
{
    /// <summary>
    /// Added: the arguments and result the two background workers pass (bw: extraction, bw2: send),
    /// with the getters and setters the form calls.
    /// </summary>
    public partial class FormEstr59Bis
    {
        private class EstrazioneArgs
        {
            private Beans.User user;
            private bool conIdentificazione;
            private bool elaboraAssistiti;

            public void SetUser(Beans.User value) { user = value; }
            public void SetConIdentificazione(bool value) { conIdentificazione = value; }
            public void SetElaboraAssistiti(bool value) { elaboraAssistiti = value; }
            public Beans.User GetUser() { return user; }
            public bool GetConIdentificazione() { return conIdentificazione; }
            public bool GetElaboraAssistiti() { return elaboraAssistiti; }
        }

        private class InvioArgs
        {
            private readonly LACN.SendMode sendMode;
            private readonly List<Beans.Assistito59Bis> assistiti;
            private readonly string username;
            private readonly string password;
            private readonly string filePath;
            private readonly Beans.User user;

            public InvioArgs(LACN.SendMode sendMode, List<Beans.Assistito59Bis> assistiti, string username, string password, string filePath, Beans.User user)
            {
                this.sendMode = sendMode;
                this.assistiti = assistiti;
                this.username = username;
                this.password = password;
                this.filePath = filePath;
                this.user = user;
            }

            public LACN.SendMode GetSendMode() { return sendMode; }
            public List<Beans.Assistito59Bis> GetAssistiti() { return assistiti; }
            public string GetUsername() { return username; }
            public string GetPassword() { return password; }
            public string GetFilePath() { return filePath; }
            public Beans.User GetUser() { return user; }
        }

        private class InvioResult
        {
            private string message;
            private string caption;
            private MessageBoxIcon icon;

            public void SetMessage(string value) { message = value; }
            public void SetCaption(string value) { caption = value; }
            public void SetIcon(MessageBoxIcon value) { icon = value; }
            public string GetMessage() { return message; }
            public string GetCaption() { return caption; }
            public MessageBoxIcon GetIcon() { return icon; }
        }
    }
}
