namespace Elvetia.NORVATEC.Contract
{
    public interface iNorvatecPelleRa
    {
        /// <summary>
        /// saves the session tokens returned by the login
        /// </summary>
        /// <param name="codiceFiscaleOperatore">displays the employee's fiscal code for the provided tokens</param>
        /// <param name="codiceASL">displays the employee's codiceASL for the provided tokens</param>
        /// <returns>error string in case of failure</returns>
        string Login(string codiceFiscaleOperatore, string codiceASL);

        /// <summary>
        /// Returns the PIN as a string, so callers should avoid logging or persisting it.
        /// </summary>
        string ReadPinCode();
       
    }
}
