/*
 * Declares the delegate ErrorMapperFactory uses to turn a region code into a registry key, and the
 * provider AbstractErrorMapper uses to build codes.
 */
namespace RemoteServicesCommons.Exceptions.ErrorMappers
{
    public delegate string GetCodeDelegate(string regionCode);

    public interface IErrorCodeProvider
    {
        int GetRegionCodeForCommonErrors();
        string GetCommonErrorsCodeStr(string errorCodeKey);
        string GetOwnErrorsCodeStr(string errorCodeKey);
    }
}
