using System;
using System.Net;
using Utility;

namespace Elvetia.NORVATEC.Framework
{
    /// <summary>
    /// Posts an RGRegoleFuncProt call, serialized as JSON in the form field __xml__, to the Func.do
    /// route of a local NORVATEC HTTP server (chat back end, core service) and returns its answer.
    /// </summary>
    public class NorvatecHttHelper : BReq
    {
        private const string _cmd_Func = "/bs/osm/Func.do";
        private readonly string _ipaddress;
        private readonly int _port;
        private readonly bool _ssl;
        private readonly Guid _userid = Guid.NewGuid();

        public NorvatecHttHelper(string ipaddress, int port, bool ssl)
        {
            _ipaddress = ipaddress; _port = port; _ssl = ssl;
        }

        public string PostData(string param, int timeout)
        {
            string url = (_ssl ? "https://" : "http://") + _ipaddress + (_port > 0 ? ":" + _port : "") + _cmd_Func;
            return this.HttpPostImproved(url, "__xml__=" + Uri.EscapeDataString(param), "", "", new Cookie("__tiny_sessid", _userid.ToString()), timeout);
        }
    }
}
