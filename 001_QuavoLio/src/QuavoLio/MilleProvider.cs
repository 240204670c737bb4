/*
 * Concrete REST provider that reads its endpoint from a registry value. It routes request and
 * response logs to a debug log manager as .json entries.
 */
using DAO.Sylenor;
using DAO.Utility;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Repository.Hierarchy;
using Microsoft.Win32;
using RestSharp;
using System;
using System.Data;
using System.Data.Common;
using System.Security.Permissions;

namespace QuavoLio
{
    internal class MilleProvider : AbstractMilleProvider
    {

        public override String GetSMS_EndPoint()
        {
            return GetFromReg("SMS_Endpoint");
        }

        private string subdirlog = @"temp\log\";

        /// <summary>
        /// This logs the value of the last entry in request.Parameters; an empty collection logs
        /// nothing. Any exception is swallowed so logging cannot break a send.
        /// </summary>
        public override void LogRequest(RestRequest request)
        {
            try
            {
                var parameters = request.Parameters;
                Parameter par = null;
                foreach (Parameter p in parameters)
                {
                    par = p;
                }
                if (par != null)
                {
                    DAO.Sylenor.ManagerProxy.getInstance().DebugLogManager.LogRequest(par.Value.ToString(), "SMS", "Sylenor_provider", ".json", false);
                }

            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Failures are swallowed here as well, which matters because SendSMS calls this inside its
        /// catch block.
        /// </summary>
        public override void LogResponse(string response)
        {
            try
            {

                DAO.Sylenor.ManagerProxy.getInstance().DebugLogManager.LogResponse(response, "SMS", "Sylenor_provider", ".json", false);

            }
            catch (Exception)
            {
            }

        }



        /// <summary>
        /// This reads a different subkey from the Lazio provider. A missing key or value gives an
        /// empty string, so the base default endpoint is used.
        /// </summary>
        private string GetFromReg(string RegStr)
        {
            RegistryKey key;
            key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza", false);
            if (key != null)
            {
                object objr = key.GetValue(RegStr);
                if (objr != null)
                {
                    return objr.ToString();
                }
                return string.Empty;
            }
            return string.Empty;
        }

        public MilleProvider()
            : base()
        {
        }

    }

}
