namespace CommonLib
{
    /// <summary>
    /// Summary description for Constantes.
    /// </summary>
    internal class Constantes
    {
        public Constantes()
        {
        }
        private static bool initialized = true;
        /// <summary>
        /// Initialize has an empty body, so calling it changes no state.
        /// </summary>
        internal static void Initialize()
        {
        }
    }
}
