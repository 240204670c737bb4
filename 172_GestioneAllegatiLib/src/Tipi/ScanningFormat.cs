namespace GestioneAllegatiLib.Tipi
{
    /// <summary>
    /// Output format produced by scanning.
    /// </summary>
    public enum ScanningFormat
    {
        jpg,
        pdf
    }
}
