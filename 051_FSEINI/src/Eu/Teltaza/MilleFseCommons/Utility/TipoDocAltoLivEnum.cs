/*
 * One high-level document type, SUM, which is also the default value.
 */
namespace Eu.Teltaza.MilleFseCommons.Utility
{
    public enum TipoDocAltoLivEnum
    {
        SUM
    }
}
