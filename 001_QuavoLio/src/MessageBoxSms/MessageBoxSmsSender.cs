/*
 * Shows the phone number and message text in a Windows Forms message box instead of sending
 * anything. Init and SetProxy do nothing.
 */
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using W396eDqCfbGvyLidHa1;

namespace MessageBoxSms
{
    internal class MessageBoxSmsSender : QuavoLio.ISms
    {
        public void Init(Dictionary<string, string> c)
        {

        }

        public string SendSMS(string phone, string text)
        {
            MessageBox.Show(StringLookup.GetString(~-2085869646 ^ 2085868871) + phone + StringLookup.GetString(-1601683171 ^ 1061889810 ^ -1614582995) + text);
            // The return value is a fixed looked-up string that does not depend on the phone or
            // text.
            return StringLookup.GetString(855001540 ^ 855000314);
        }

        public void SetProxy(WebProxy c)
        {

        }
    }
}
