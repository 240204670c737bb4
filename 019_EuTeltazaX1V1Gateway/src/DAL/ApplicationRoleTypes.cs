/*
 * Defines three role modes: none, set, and set-and-unset.
 */
namespace Eu.Teltaza.X1V1Gateway.DAL
{
    public enum ApplicationRoleTypes
    {   
        None,
        
        Set,

        SetUnset
    }
}
