using System;
using System.Collections.Generic;
using Eu.Teltaza.MilleCommons.Beans;

namespace Eu.Teltaza.MilleDemat
{
    // Members DEMAT_TOSCANA uses from its base that this DEMAT_BASE lacks: the trace and log calls,
    // the timeouts and the keys it reads. Traces go through the host's log delegates as the other
    // gates' do.
    public abstract partial class DEMAT_BASE
    {
        public enum PRIORITY { PRIORITY_LOW, PRIORITY_MEDIUM, PRIORITY_HIGH }

        public class Comune
        {
            public string CodiceISTAT { get; set; } = string.Empty;
        }

        protected const string LOG_BEGIN = "BEGIN";
        protected const string s_br = "\r\n";
        protected const string REQUEST = "REQUEST";
        protected const string SENDER_ID = "SENDER";
        protected const string ReceiverIdForEP = "RECEIVER";
        protected const string DATA_INFO_PARENT_CODE_VALUE = "OK";
        protected const string SESSIONPARAMETERKEY_RDM_ID_TRANSATION = "IDTRASMISSIONE";
        protected const string TIMEOUT_OPERAZIONE = "Timeout dell'operazione: verificare in seguito l'esito dell'invio.";

        /// <summary>The patients' municipality, for the balancing log; its ISTAT code comes from the session.</summary>
        protected Comune comuneAssistiti => new Comune { CodiceISTAT = sessionParameters.TryGetValue("CODICE_ISTAT", out object istat) ? Convert.ToString(istat) : string.Empty };

        protected void LogRequest(string content, string callName = "", string operation = "") => DelegateLogHelper?.LogRequest(content, projectId + "_" + callName + "_" + operation);

        protected void LogResponse(string content, string callName = "", string operation = "") => DelegateLogHelper?.LogResponse(content, projectId + "_" + callName + "_" + operation);

        protected void SaveDebugOutput(string user, string operation, PRIORITY priority, string content, bool success) =>
            SaveDebugOutput(content, string.Join("_", projectId, user, operation, priority, success ? "OK" : "KO") + ".txt");

        protected void SaveRequest(string user, string sender, string receiver, string content, bool success) =>
            SaveDebugOutput(content, string.Join("_", projectId, user, sender, receiver, success ? "OK" : "KO") + ".txt");

        protected void LogMessage(string user, string operation, string kind, string content, bool success) =>
            SaveDebugOutput(content, string.Join("_", projectId, user, operation, kind, success ? "OK" : "KO") + ".txt");

        protected void WriteLogBilanciamento(string user, string codiceIstat, string code, string content, bool success) =>
            SaveDebugOutput(content, string.Join("_", projectId, "BILANCIAMENTO", user, codiceIstat, code, success ? "OK" : "KO") + ".txt");

        protected bool IsMockMode() => Parameter("MOCK_MODE") == "S";

        /// <summary>TIMEOUT in seconds, in milliseconds; 30 s when not set or not a number.</summary>
        protected int GetTimeout() => int.TryParse(Parameter("TIMEOUT"), out int seconds) && seconds > 0 ? seconds * 1000 : 30000;

        /// <summary>WS_TIMEOUT in seconds, in milliseconds (-1 passes through); else GetTimeout().</summary>
        protected int GetWSTimeout() => int.TryParse(Parameter("WS_TIMEOUT"), out int seconds) && seconds != 0 ? (seconds == -1 ? -1 : seconds * 1000) : GetTimeout();

        private string Parameter(string key) => responseMetadata?.RegionalParameters.GetParameter(key);
    }

    public static class RegionalParametersExtensions
    {
        /// <summary>A regional setting, or null when it is not configured.</summary>
        public static string GetParameter(this Dictionary<string, string> parameters, string key) =>
            parameters != null && parameters.TryGetValue(key, out string value) ? value : null;
    }
}
