namespace PelleRa
{
    /// <summary>
    /// Names the SAR upload client (InvioSarServiceReference) uses: the trace folder under the
    /// application base directory (the same "temp" folder frmVerificaSostituto reads card data from),
    /// the basic-auth header and the debug-log project/service it logs under.
    /// </summary>
    public static class Constants
    {
        public const string TEMP_DIR = "temp";
        public const string AUTH_HEADER = "Authorization";
        public const string DEBUG_EXTERNAL_CONNECTION_TYPE = "NORLEBEX";
        public const string DEBUG_MESSAGE_COMPONENT = "PelleRa";
    }

    /// <summary>
    /// Personal option keys frmEsitoFlussi reads before asking the outcome of a sent flow.
    /// </summary>
    public static class Costanti
    {
        public const string CHIAVE_OPZ_FLUSSO50ART = "FLUSSO50ART";
        public const string CHIAVE_OPZ_FLUSSO59ART = "FLUSSO59ART";
        public const string CHIAVE_OPZ_FLUSSO_RIFORNITURE = "FLUSSO_RIFORNITURE";
    }
}
