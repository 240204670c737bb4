namespace X1V1
{
    /// <summary>
    /// interfaccia del wrapper dell'API di ELDEREL metodo di login direct del connettore regionale SOLE - Norneza
    /// </summary>
    public interface IX1V1Direct : IX1V1Wrapper
    {
        /// <summary>
        /// inizializzazione
        /// </summary>
        void init(string region);
        /// <summary>
        /// proprieta di username dopo aver eseguito la login con metodo direct
        /// </summary>
        string LoggedUsername
        {
            // Settable from outside, so this interface itself does not tie the username to a
            // successful direct login or clear it afterwards.
            get; set;
        }
    }
}
