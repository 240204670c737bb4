/*
 * Five single-letter exemption kinds, then five named ones, all distinct values.
 */
namespace RemoteServicesCommons.Models
{
    public enum ExemptionType
    {
        P, Q, R, I, A,
        Patology, IncomeAndAge, Income, Population, Other
    }
}
