using RemoteServicesCommons.Exceptions.ErrorMappers;
using System.Collections.Generic;

namespace PatientServer.Utils.ErrorMappers
{
    public class BRINORIAErrorMapper : AbstractErrorMapper
    {
        public BRINORIAErrorMapper(int countyIdErrorCode, IErrorCodeProvider errorCodeProvider) : base(countyIdErrorCode, errorCodeProvider)
        {
        }

        /// <summary>
        /// Like the MELSARIX mapper, there are no region-specific entries beyond unknown_error.
        /// </summary>
        protected override Dictionary<string, string> OwnErrors_AllTypes => new Dictionary<string, string>
        {
            {"unknown_error", "Unknown Error"}
        };
    }
}
