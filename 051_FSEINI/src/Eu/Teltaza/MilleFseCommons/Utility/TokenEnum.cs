namespace Eu.Teltaza.MilleFseCommons.Utility
{
    /// <summary>
    /// Two token kinds; a field left unassigned defaults to AUTHORIZATION.
    /// </summary>
    public enum TokenEnum
    {
        AUTHORIZATION,
        SIGNATURE
    }
}
