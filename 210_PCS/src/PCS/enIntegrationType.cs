/*
 * Integration kinds, numbered from 1, so no member has the value zero.
 */
namespace PCS
{
    public enum enIntegrationType
    {
        PCS = 1,
        GPG = 2,
        PCSv2 = 3
    }
}
