// Stand-in for the host program's activation-code check (MilleAbilitazione), whose algorithm is not
// in the repository. It accepts no code: GetCodiceAbilitazione always answers string.Empty, so the
// new-user wizard's activation-code check stays in force (every code is refused).
namespace Utility
{
    public static class MilleAbilitazione
    {
        /// <summary>The enablement code matching the activation code; empty when the code is not valid.</summary>
        public static string GetCodiceAbilitazione(string codiceAttivazione)
        {
            return string.Empty;
        }
    }
}
