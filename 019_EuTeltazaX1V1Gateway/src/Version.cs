namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Internal, so visible only inside this assembly.
    /// </summary>
    internal class Version
    {
        /// <summary>
        /// Const values are inlined into each use when compiled.
        /// </summary>
        public const string Number = "4.1.1.0";          // Numero di versione
        public const string Signed = "Versione non firmata"; // Firma versione

    }
}
