namespace NorvatecFrameworkBLEngine
{
    /// <summary>
    /// Category stored on NorvatecFrameworkEception; the first value marks a refused operation, the
    /// second a generic failure.
    /// </summary>
    public enum NorvatecFrameworcErrorEnum
    {
        RRSNET_NOT_ALLOWED,
        GENERIC_ERROR
    }
}
