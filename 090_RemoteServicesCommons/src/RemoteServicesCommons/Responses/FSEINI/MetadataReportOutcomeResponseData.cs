/*
 * Report outcome response that adds no fields to the base response.
 */
namespace RemoteServicesCommons.Responses.FSEINI
{
    public class MetadataReportOutcomeResponseData : BaseResponseData
    {
    }
}
