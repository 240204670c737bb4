namespace GestioneAllegatiLib.Tipi
{
    /// <summary>
    /// Output format produced by scanning.
    /// </summary>
    public enum ScanningFormat
    {
        jpg,
        pdf,
        // Added: the "none chosen yet" value GestioneAllegati (147) starts a scan with.
        NessunoScelto
    }
}
