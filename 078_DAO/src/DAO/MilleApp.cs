using System;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Utility;

namespace DAO
{
    /// <summary>
    /// The running host program, driven over its local bus (POST &lt;HostBusSettings.Url&gt;/bs/osm/Func.do,
    /// the ServiceData envelope MW_SessionParams uses), written from its callers (Millewin, 069):
    /// each call is the function "MILLEAPP_&lt;NAME&gt;" with its arguments as one JSON object, and
    /// answers with RetValue. Connetti signs the user in; when the host does not answer the bridge
    /// stays not connected and the callers give up (-1 / "").
    /// </summary>
    public class MilleApp
    {
        private const string Channel = "/bs/osm/Func.do?";
        private readonly string sessionId = Guid.NewGuid().ToString();

        public bool isConnected { get; private set; }

        public void Connetti(string username, string password)
        {
            try
            {
                isConnected = string.Equals(Call("CONNETTI", new JObject { ["USERNAME"] = username, ["PASSWORD"] = password }), "true", StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                isConnected = false;
            }
        }

        public int SetCurrentPatient(string idPaziente)
        {
            return CallInt("SETCURRENTPATIENT", new JObject { ["ID_PAZIENTE"] = idPaziente });
        }

        public int SetCurrentPatient(string idPaziente, string tabDiDestinazione)
        {
            return CallInt("SETCURRENTPATIENT", new JObject { ["ID_PAZIENTE"] = idPaziente, ["TAB"] = tabDiDestinazione });
        }

        public string GetUserAttribute(string attribute)
        {
            return Call("GETUSERATTRIBUTE", new JObject { ["ATTRIBUTO"] = attribute });
        }

        public int ReloadSubstitution(string xmlUserFigure)
        {
            return CallInt("RELOADSUBSTITUTION", new JObject { ["XML"] = xmlUserFigure });
        }

        public string Restore()
        {
            return Call("RESTORE", new JObject());
        }

        public int AddMessaggioAzioneVisual(string messaggioOAzione, string idPerMittente, string subIdPerMittente)
        {
            return CallInt("ADDMESSAGGIOAZIONEVISUAL", Message(messaggioOAzione, idPerMittente, subIdPerMittente));
        }

        public int AddMessaggioAzioneVisualModal(string messaggioOAzione, string idPerMittente, string subIdPerMittente)
        {
            return CallInt("ADDMESSAGGIOAZIONEVISUALMODAL", Message(messaggioOAzione, idPerMittente, subIdPerMittente));
        }

        public string ForzaControlloMessaggi()
        {
            return Call("FORZACONTROLLOMESSAGGI", new JObject());
        }

        public int ProcessaFileDaGestoreRicezione()
        {
            return CallInt("PROCESSAFILEDAGESTORERICEZIONE", new JObject());
        }

        public int RefreshMilleImporterStatus()
        {
            return CallInt("REFRESHMILLEIMPORTERSTATUS", new JObject());
        }

        public int RefreshSISSConnectionStatus(string sissStatus)
        {
            return CallInt("REFRESHSISSCONNECTIONSTATUS", new JObject { ["STATO"] = sissStatus });
        }

        public string ReloadPrintersConfiguration()
        {
            return Call("RELOADPRINTERSCONFIGURATION", new JObject());
        }

        /// <summary>Asks the host to refresh the screen of the given operation (e.g. a certificates list).</summary>
        public string RinfrescaOperaz(string operazione)
        {
            return Call("RINFRESCAOPERAZ", new JObject { ["OPERAZIONE"] = operazione });
        }

        private static JObject Message(string messaggioOAzione, string idPerMittente, string subIdPerMittente)
        {
            return new JObject { ["MESSAGGIO"] = messaggioOAzione, ["ID_MITTENTE"] = idPerMittente, ["SUB_ID_MITTENTE"] = subIdPerMittente };
        }

        private int CallInt(string name, JObject args)
        {
            return Convert.ToInt32(Call(name, args));
        }

        private string Call(string name, JObject args)
        {
            var request = new ServiceData("MILLEAPP_" + name, false);
            request.AddParamByRef(args.ToString(Formatting.None));
            string reply = new BReq().HttpPostImproved(HostBusSettings.Url + Channel, JsonConvert.SerializeObject(request), "application/json", "",
                new Cookie("__tiny_sessid", sessionId), 10000, null);
            return Convert.ToString(JsonConvert.DeserializeObject<ServiceData>(reply).RetValue);
        }
    }
}
