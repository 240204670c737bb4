/*
 * Three consent kinds with explicit numeric values fixed at 0–2.
 */
namespace FSEINI.Entities
{
    public enum ConsentTypeEnum
    {
        Feeding = 0,
        Reading = 1,
        Historical = 2,
    }
}
