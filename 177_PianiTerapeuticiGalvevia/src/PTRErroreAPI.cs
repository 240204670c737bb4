/*
 * Plain data classes form a nested error payload: ApiErrorResponse holds one Apierror, which
 * carries codes, message, trace identifiers and a list of SubError entries, each describing one
 * rejected field value.
 */
using System.Collections.Generic;

namespace PianiTerapeutici_Galvevia
{
    public class SubError
    {
        /// <summary>
        /// The @ prefix lets the C# keyword object serve as this property's name.
        /// </summary>
        public string @object { get; set; }
        public string field { get; set; }
        public object rejectedValue { get; set; }
        public string message { get; set; }
    }

    public class Apierror
    {
        public string businessErrorCode { get; set; }
        public string statusCode { get; set; }
        public string message { get; set; }
        public string timestamp { get; set; }
        public object debugMessage { get; set; }
        public List<SubError> subErrors { get; set; }
        public string traceId { get; set; }
        public string spanId { get; set; }
        public string codRichiesta { get; set; }
    }

    public class ApiErrorResponse
    {
        public Apierror apierror { get; set; }
    }

}
