/*
 * Stands in for a real SMS sender: SendSMS shows the phone number and text in a Windows Forms
 * message box and returns a fixed string, while Init and SetProxy ignore their input.
 */
using QuavoLio;
using System.Collections.Generic;
namespace FakeSms
{
    class FakeSmsProvider : QuavoLio.ISms
    {
        public void Init(System.Collections.Generic.Dictionary<string, string> settings)
        {
        }
        public string SendSMS(string phone, string text)
        {
            System.Windows.Forms.MessageBox.Show(StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(-1669981698 ^ 817769632 ^ -1396164524) + phone + StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(unchecked(-(1525295792)) ^ -1525294990) + text);
            return StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(-391769721 >> 4 ^ -24482778);
        }
        public void SetProxy(System.Net.WebProxy proxy)
        {
        }
    }
}
