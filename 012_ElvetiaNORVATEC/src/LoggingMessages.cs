namespace Elvetia.NORVATEC
{
    /// <summary>
    /// Sorgenti dei messaggi del log di debug del framework NORVATEC.
    /// </summary>
    public static class LoggingMessages
    {
        public const string ANOM_MILLEDEMAT = "Anomalia MilleDemat";
    }
}
