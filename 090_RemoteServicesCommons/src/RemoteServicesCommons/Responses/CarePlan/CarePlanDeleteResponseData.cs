/*
 * Care plan deletion response that adds no fields to the base response.
 */
namespace RemoteServicesCommons.Responses.CarePlan
{
    public class CarePlanDeleteResponseData : BaseResponseData
    {
    }
}
