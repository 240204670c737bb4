/*
 * Result status carrying a code, message, warning and error texts, a county code and a lock flag.
 */
namespace RemoteServicesCommons.Models.Core
{
    public class Outcome
    {
        /// <summary>
        /// Esempi codici: "0000" => Informazioni Disponibilie, "0001" => Informazioni non disponibili
        /// </summary>
        public string Code { get; set; }
        public string Message { get; set; }

        public string Warning { get; set; }
        public string Error { get; set; }
        public string CountyCode { get; set; }

        public bool LockAccount { get; set; }

        /// <summary>
        /// Starts Code at "0000", the other strings at empty rather than null, and LockAccount at
        /// false, so a new instance reads without null checks.
        /// </summary>
        public Outcome()
        {
            Code = "0000";
            Message = "";
            Warning = "";
            CountyCode = "";
            Error = "";
            LockAccount = false;
        }
    }
}
