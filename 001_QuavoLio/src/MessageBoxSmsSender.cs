/*
 * Implements ISms without any network call: SendSMS shows the phone number and text in a message
 * box, and Init and SetProxy do nothing.
 */
using global::QuavoLio;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;

internal class MessageBoxSmsSender : ISms
{
    public void Init(Dictionary<string, string> c)
    {
    }

    public string SendSMS(string phone, string text)
    {
        MessageBox.Show(ConstantLookup.GetString(0x0D0A) + phone + ConstantLookup.GetString(0x0D22) + text);
        // The result is a looked-up string that does not depend on the phone number or text.
        return ConstantLookup.GetString(0x0D3E);
    }

    public void SetProxy(WebProxy c)
    {
    }
}
