/*
 * Two activity kinds; a field left unassigned defaults to VERIFICA.
 */
namespace Eu.Teltaza.MilleFseCommons.Utility
{
    public enum ActivityEnum
    {
        VERIFICA,
        VALIDATION
    }
}
