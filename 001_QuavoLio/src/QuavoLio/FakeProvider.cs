/*
 * Test provider: it shows the phone number and text in a message box instead of sending, and
 * always returns "OK". Init and SetProxy ignore their arguments.
 */
using DAO.DAOFactory;
using DAO.Sylenor;
using DAO.Utility;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuavoLio
{
    class FakeProvider : ISms
    {
        public void Init(Dictionary<string, string> parameters)
        {
        }

        public string SendSMS(string phone, string text)
        {
            MessageBox.Show("Telefono: " + phone + "\r\nMessaggio:" + text);
            return "OK";
        }

        public void SetProxy(System.Net.WebProxy proxy)
        {
          
        }
    }

  
}
