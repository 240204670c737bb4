/*
 * Dispatch request that reuses every field of the patient summary preview request unchanged.
 */
namespace RemoteServicesCommons.Requests.FSEINI
{
    public class PatientSummaryDispatchRequestData : PatientSummaryPreviewRequestData
    {
    }
}
