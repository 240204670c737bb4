namespace PelvaFen
{
    /// <summary>
    /// Formato carta: the printer driver's paper numbers, passed unchanged as custom printer
    /// setting 1 (Pape_size). Default leaves the printer's own paper.
    /// </summary>
    public enum PaperSize : short
    {
        Default = 0,
        A4 = 9,
        A5 = 11,
        Custom = 256,
    }
}
