/*
 * Supplies error-code lookups to the error mappers. It returns the region code used for common
 * errors and finds, through reflection, the name of the GenericErrorCodes.CommonErrors or
 * OwnErrors constant whose value matches a given code.
 */
using RemoteServicesCommons.Exceptions.ErrorMappers;
using System;
using System.Linq;
using System.Reflection;

namespace PatientServer.Utils.ErrorMappers
{
    public class ErrorCodeProvider : IErrorCodeProvider
    {
        public int GetRegionCodeForCommonErrors()
        {
            if (GenericErrorCodes.Regions.countyIdErrorCodeMap.TryGetValue("COMMON", out int commonErrorCode))
            {
                return commonErrorCode;
            }
            // Fallback used when the map has no "COMMON" entry; the leading zeros make no
            // difference, and the value is plain decimal 1.
            return 001;
        }

        public string GetCommonErrorsCodeStr(string errorCodeKey)
        {
            return GetVariableName(typeof(GenericErrorCodes.CommonErrors), errorCodeKey);
        }

        public string GetOwnErrorsCodeStr(string errorCodeKey)
        {
            return GetVariableName(typeof(GenericErrorCodes.OwnErrors), errorCodeKey);
        }

        public string GetVariableName(Type errorType, string value)
        {
            // Scans public static fields, including inherited ones, and returns the first whose
            // value's string form equals the argument, or "unknown" when none matches.
            var fields = errorType.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
            var field = fields.FirstOrDefault(f => f.GetValue(null).ToString() == value);

            return field?.Name ?? "unknown";
        }
    }

}
