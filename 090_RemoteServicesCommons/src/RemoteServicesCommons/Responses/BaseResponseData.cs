using System;
using System.Net.Http;

namespace RemoteServicesCommons.Responses
{
    /// <summary>
    /// Data structure used to hold the parsed response for a parsed SOAP response.
    /// </summary>
    public class BaseResponseData
    {
        public String Code { get; set; }
        public String Message { get; set; }
        public String Warning { get; set; }
        public String Error { get; set; }
        public String CountyCode { get; set; }

         
        /// <summary>
        /// A new response defaults to Code "0000" unless a value is set later.
        /// </summary>
        public BaseResponseData()
        {
            Code = "0000";
        }
    }
}
