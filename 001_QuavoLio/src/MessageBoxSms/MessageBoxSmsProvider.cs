/*
 * Implements ISms without sending anything: SendSMS shows the phone and text in a message box and
 * returns a fixed string, while Init and SetProxy ignore their arguments.
 */
using System.Collections.Generic;
using System.Net;
using QuavoLio;
using MessageBoxSms;
using System.Windows.Forms;


namespace MessageBoxSms
{
    class MessageBoxSmsProvider : ISms
    {

        public void Init(Dictionary<string, string> c)
        {
        }

        public string SendSMS(string phone, string text)
        {
            string result = "GenericSms";

            MessageBox.Show("Invio SMS: " + phone + " -> " + text);
            return result;
        }

        public void SetProxy(WebProxy c)
        {
        }

    }
}
