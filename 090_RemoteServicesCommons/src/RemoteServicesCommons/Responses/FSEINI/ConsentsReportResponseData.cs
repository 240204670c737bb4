/*
 * Consent report response that adds no fields to the base response.
 */
namespace RemoteServicesCommons.Responses.FSEINI
{
    public class ConsentsReportResponseData : BaseResponseData
    {
    }
}
