using System.Collections.Generic;
using System.Net;

namespace QuavoLio
{
    /// <summary>
    /// An SMS provider as AbstractSmsMain drives it: Init with the sending attributes, SetProxy,
    /// then SendSMS, which returns the service's reply text.
    /// </summary>
    public interface ISms
    {
        void Init(Dictionary<string, string> initAttrs);

        void SetProxy(WebProxy proxy);

        string SendSMS(string phone, string text);
    }
}
