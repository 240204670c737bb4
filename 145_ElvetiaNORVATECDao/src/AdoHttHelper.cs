/*
 * Sends a JSON body by HTTP POST to a fixed function path on a configurable host and port, with a
 * per-instance identifier sent as a session cookie. The enum lists the function names that the
 * dispatcher in norvatecDaoBLEngine switches on.
 */
using System;
using System.Net;
using log4net;
using Utility;

namespace Elvetia.NORVATEC.Dao
{
    /// <summary>
    /// Members are numbered from 0 in declared order, so FindAllQueueRowLS is 9; the names match
    /// the strings that norvatecDaoBLEngine.RouteFunction switches on.
    /// </summary>
    public enum AdoRestFuncName
    {
        PushQ=0,
        DiscardS,
        DeleteSSS,
        GetListBySenderBPMP,
        GetListBLLSSII,
        GetWaitingPrescriptionFromReceiverM,
        GetWaitingPrescriptionListFromSecretaryPM,
        SelectSingleByFieldSSD,
        FindByIdS,
        FindAllQueueRowLS
    }

    public class AdoHttHelper : BReq
    {

        private const string _cmd_Func = "/bs/osm/Func.do?";

        private int _port = 10100;
        private string _ipaddress = "127.0.0.1";

        public AdoHttHelper()
        {
            _userid=Guid.NewGuid();
        }
        public AdoHttHelper(string ipaddress, int port)
        {
            _userid = Guid.NewGuid();
            _ipaddress = ipaddress;
            _port = port;
        }

        /// <summary>
        /// The field initializer runs before either constructor body, so Guid.Empty is always
        /// replaced. Each instance then keeps one value for all its requests.
        /// </summary>
        private Guid _userid = Guid.Empty;

        public string PostData(string param)
        {
            string strRet = string.Empty;
            try
            {
                string _cmddata = "http://";
                _cmddata += _ipaddress;
                if (_port > 0)
                {
                    _cmddata += ":";
                    _cmddata += _port.ToString();
                }
                _cmddata += _cmd_Func;
                Cookie ADOCookie = new Cookie("__tiny_sessid", _userid.ToString());
                strRet = HttpPost(_cmddata, param, "application/json", String.Empty, ADOCookie, 60000, null);
            }
            catch (System.TimeoutException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strRet;
        }
    }
} // Elvetia.NORVATEC.Dao
