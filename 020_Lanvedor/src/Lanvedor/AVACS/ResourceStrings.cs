// Stand-in for the obfuscated string lookup VaccinazioniAVACS.cs calls, missing from the repo.
// It decodes nothing: every lookup returns string.Empty.
namespace fYDAiZEilW56RZESu2W
{
    internal static class ResourceStrings
    {
        public static string pIYcQVl4Z6(int id)
        {
            return string.Empty;
        }
    }
}
