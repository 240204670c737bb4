/*
 * Two injection modes; a field left unassigned defaults to ATTACHMENT.
 */
namespace Eu.Teltaza.MilleFseCommons.Utility
{
    public enum InjectionModeEnum
    {
        ATTACHMENT,
        RESOURCE
    }
}
