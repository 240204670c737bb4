/*
 * Four action kinds; a field of this type left unassigned defaults to CREATE.
 */
namespace Eu.Teltaza.MilleFseCommons.Utility
{
    public enum ActionIdEnum
    {
        CREATE,
        READ,
        UPDATE,
        DELETE
    }
}
