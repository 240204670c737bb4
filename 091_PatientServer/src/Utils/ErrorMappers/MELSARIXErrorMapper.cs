/*
 * Region mapper that keeps AbstractErrorMapper's defaults and overrides only the own-error table.
 */
using RemoteServicesCommons.Exceptions.ErrorMappers;
using System.Collections.Generic;

namespace PatientServer.Utils.ErrorMappers
{
    public class MELSARIXErrorMapper : AbstractErrorMapper
    {
        public MELSARIXErrorMapper(int countyIdErrorCode, IErrorCodeProvider errorCodeProvider) : base(countyIdErrorCode, errorCodeProvider)
        {

        }

        /// <summary>
        /// The expression body builds a new dictionary on every read.
        /// </summary>
        protected override Dictionary<string, string> OwnErrors_AllTypes => new Dictionary<string, string>
        {
            {"unknown_error", "Unknown Error"}
        };
    }
}
