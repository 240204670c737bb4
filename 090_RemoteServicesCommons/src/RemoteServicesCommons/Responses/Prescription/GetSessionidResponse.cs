/*
 * Holds a code/value identifier pair, and a session-id response that adds a boolean result to the
 * base response fields.
 */
using RemoteServicesCommons.Models.Prescription;
using System.Net.Http;

namespace RemoteServicesCommons.Responses.Prescription
{
    public class IdentifierData
    {
        public string Code { get; set; }
        public string Value { get; set; }

    }

    public class GetSessionIdResponseData : BaseResponseData
    {
        public bool result { get; set; }

    }
}
