namespace Utility
{
    /// <summary>
    /// Tipologia metodica di PD
    /// </summary>
    public enum sissPrescriptionType : int
    {
        /// <summary>
        /// Explicit values fixed; stored or exchanged numbers would break if reordered.
        /// </summary>
        Promemoria = 0,
        PromemoriaConWarning=1,
        Rossa =2,
        RossaDowngrade=3,
        Errore =4
    }
}
