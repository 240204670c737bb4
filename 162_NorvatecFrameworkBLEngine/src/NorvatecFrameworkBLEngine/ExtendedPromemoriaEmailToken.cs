/*
 * Extends the base mail token with a boolean flag and a message string.
 */
namespace NorvatecFrameworkBLEngine
{
    internal class ExtendedPromemoriaEmailToken : Beans.PromemeoriaMailToken
    {
        public bool IsTherapy { get; set; }

        public string Message { get; set; }
    }
}
