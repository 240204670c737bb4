namespace Startup
{
    /// <summary>
    /// This stands in for the obfuscator's start-up hook that frmExporter calls; it holds only an empty Initialize method.
    /// </summary>
    internal class Bootstrap
    {
        /// <summary>
        /// This has an empty body, so calling it does nothing.
        /// </summary>
        internal static void Initialize()
        {
        }
    }
}
