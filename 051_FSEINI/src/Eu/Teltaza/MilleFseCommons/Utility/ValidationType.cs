namespace Eu.Teltaza.MilleFseCommons.Utility
{
    /// <summary>
    /// Validation modes. A field left unassigned holds DEFAULT, not NONE.
    /// </summary>
    public enum ValidationType
    {
        DEFAULT,
        MELSARIX,
        SAR,
        NONE
    }
}
