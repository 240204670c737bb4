/*
 * Plain data classes that SyncMLUtility fills and serializes with Json.NET as request bodies. They
 * hold a header with protocol versions, endpoints and an optional credential, plus connection
 * parameters carried as an already serialized JSON string.
 */
using Newtonsoft.Json.Linq;
using System;

namespace SyncRRS_New
{
    public class SyncMLBeans
    {

        public enum SyncMLHCredType
        {
            Trust,
            Basic,
            X509
        }

        public class SyncMLHdr
        {
            public String VerDTD { get; set; }
            public String VerProt { get; set; }
            public String Target { get; set; }
            public String Source { get; set; }
            public SyncMLBeans.SyncMLHCred Credential { get; set; }
            public String SessionID { get; set; }
        }

        public class SyncMLBaseRequest
        {
            public SyncMLBeans.SyncMLHdr Header { get; set; }
            public string JsonConnectionParameters { get; set; }

        }

        public class SyncMLPassword : SyncMLBaseRequest
        {
            public DateTime? CurrentTime { get; set; }
        }

        public class SyncMLHCred
        {
            public SyncMLHCredType Type { get; set; }
            /// <summary>
            /// For the Basic type, VerificaCredenziali stores "user:password" here in plain text.
            /// </summary>
            public String Data { get; set; }
        }
    }
}
