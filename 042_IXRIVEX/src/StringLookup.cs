namespace LookupStrings
{
    /// <summary>
    /// Missing from the part: the obfuscator's string table IXRIVEXData reads its SQL text from. Decodes nothing:
    /// GetString returns string.Empty (the SQL of the indicators is therefore not available).
    /// </summary>
    internal static class StringLookup
    {
        public static string GetString(int index)
        {
            return string.Empty;
        }
    }
}
