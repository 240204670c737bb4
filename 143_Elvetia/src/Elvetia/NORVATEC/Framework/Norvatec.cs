namespace Elvetia.NORVATEC.Framework
{
    /// <summary>
    /// The NORVATEC framework instance the tray client (086) holds: the gateway core with its data
    /// manager, plus decryption of values the host program hands over.
    /// </summary>
    public class Norvatec : Core
    {
        /// <summary>
        /// Decrypts text with the given key; text that is not encrypted comes back unchanged, which
        /// callers test to tell the two apart.
        /// </summary>
        public string Decrypt(string text, string key)
        {
            return Eu.Teltaza.MilleCommons.Utility.Crypto.Decrypt(text, key, true);
        }
    }
}
