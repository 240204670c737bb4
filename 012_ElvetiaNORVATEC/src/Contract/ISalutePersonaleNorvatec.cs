namespace Elvetia.NORVATEC.Contract
{
    /// <summary>
    /// The interface to be implemented by a personal health client 
    /// </summary>
    public interface ISalutePersonaleNorvatec
    {
        /// <summary>
        /// Takes the logged-in user id first, then the patient holder's fiscal code.
        /// </summary>
        string GetPridaDexTokenByAzureAccount(string userid_utente_collegato, string cf_titolare_paziente, Utility.DBConnectionParams Connection);
    }
}
