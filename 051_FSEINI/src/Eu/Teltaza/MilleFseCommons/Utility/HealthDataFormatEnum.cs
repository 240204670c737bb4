/*
 * One health data format, CDA, which is also the default value.
 */
namespace Eu.Teltaza.MilleFseCommons.Utility
{
    public enum HealthDataFormatEnum
    {
        CDA
    }
}
