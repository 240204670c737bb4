/*
 * Three care plan search modes, with All as default zero.
 */
namespace RemoteServicesCommons.Models.CarePlan
{

    public enum SearchTypeEnum
    {
        All, InRange, OnlyLast
    }
}
