using System;
using System.Runtime.InteropServices;
using System.Xml;
using Freenet.Commons;
using FreenetClient.Net45;
using log4net;
using Microsoft.Win32;

namespace FreenetCli
{
    /// <summary>
    /// The Freenet settings, under HKLM\SOFTWARE\Elvetia-Teltaza\Freenet: the service address
    /// (ApiUrl) and the client credentials the token is asked with (ClientId, ClientSecret, Scope).
    /// </summary>
    internal static class Constants
    {
        private static string Reg(string name, string def)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza\Freenet"))
                return key?.GetValue(name)?.ToString() ?? def;
        }

        public static string API_URL => Reg("ApiUrl", "http://127.0.0.1:8085/");
        public static string CLIENT_ID => Reg("ClientId", string.Empty);
        public static string CLIENT_SECRET => Reg("ClientSecret", string.Empty);
        public static string SCOPE => Reg("Scope", "freenet");
        public const string APPID = "freenet";
        public const string VERSIONE = "1.0";
    }

    /// <summary>
    /// COM face of Freenet for the host program: the doctor connects (a token of the service for
    /// the doctor's tax code), searches the records other doctors shared, brings one into the
    /// local chart (FreeWriteManager) and sends back the changed patients (FreeReadManager). The
    /// service is reached through FreenetClientNet45Impl (034).
    /// </summary>
    [ComVisible(true)]
    [ProgId("FreenetCli")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FreenetCli : IFreenetCli
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(FreenetCli));
        private static string cfMedico;
        private static string token;
        private readonly FreenetClientNet45Impl client = new FreenetClientNet45Impl();

        /// <summary>The log4net repository that the loggers of FreeWriteManager, FreeReadManager and MilleDbStorageFreenet name.</summary>
        static FreenetCli()
        {
            LogManager.CreateRepository("FreenetCli");
        }

        /// <summary>Connects the doctor; a connection id handed on from an earlier connection is reused. Returns the connection id, or "" when the service refuses.</summary>
        public string freenet_connetti(string sCFMedico, string sIdConnessioneEreditata)
        {
            cfMedico = sCFMedico;
            try
            {
                token = !string.IsNullOrEmpty(sIdConnessioneEreditata) ? sIdConnessioneEreditata
                    : client.GetToken(Constants.API_URL + "auth/token", Constants.CLIENT_ID, Constants.CLIENT_SECRET, Constants.SCOPE, sCFMedico, sCFMedico);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                token = string.Empty;
            }
            return token;
        }

        /// <summary>The ids of the records shared with the doctor whose data hold the patient's tax code (else the surname), as the service lists them.</summary>
        public string freenet_dammi_lista_pazienti(string sCognome, string sNome, string sCFSan, string sCFMedicoExt)
        {
            var answer = client.Search(Constants.API_URL, token, Message(sCFMedicoExt, string.IsNullOrEmpty(sCFSan) ? sCognome : sCFSan));
            return answer?.Data;
        }

        /// <summary>Brings the record into the local chart; returns the new chart id (hex) from FreeWriteManager.</summary>
        public string freenet_acquisisci_paziente(string sIndirizzoServer, string sIdCartella, string sCFtitolareRemoto)
        {
            var answer = client.Get(string.IsNullOrEmpty(sIndirizzoServer) ? Constants.API_URL : sIndirizzoServer, token, Message(sCFtitolareRemoto, sIdCartella));
            return new FreeWriteManager(answer.Data, Constants.VERSIONE).makeData(cfMedico, sCFtitolareRemoto, string.Empty, string.Empty, string.Empty, sIdCartella);
        }

        /// <summary>Sends each listed patient's record when it changed since the last send.</summary>
        public void freenet_rinvia_pazienti(string lista_spaziata_codici)
        {
            foreach (var codice in lista_spaziata_codici.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string idCartella = null, cfTitolare = null;
                bool variazioni = false;
                XmlDocument xml = new FreeReadManager(cfMedico).getXML(codice, ref idCartella, ref cfTitolare, ref variazioni);
                if (variazioni && xml != null)
                    client.Update(Constants.API_URL, token, Message(cfTitolare, xml.OuterXml));
            }
        }

        private static FreenetData Message(string owner, string data)
        {
            return new FreenetData { Appid = Constants.APPID, Applicant = cfMedico, Owner = owner, Data = data };
        }
    }
}
