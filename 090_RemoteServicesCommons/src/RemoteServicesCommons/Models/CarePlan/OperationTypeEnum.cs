/*
 * Two care plan operation kinds, with Insert as default zero.
 */
namespace RemoteServicesCommons.Models.CarePlan
{
    public enum OperationTypeEnum
    {
        Insert, Update
    }
}
