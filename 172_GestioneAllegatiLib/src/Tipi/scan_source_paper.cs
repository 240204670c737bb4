/*
 * Paper sources for scanning, with explicit values 0 to 5, carried by ScanProperties.Retro.
 */
namespace GestioneAllegatiLib.Tipi
{
    public enum scan_source_paper
    {
        flatbed = 0,
        duplex = 1,
        feeder = 2,
        feeder_duplex = 3,
        feeder_duplex_allpages = 4,
        feeder_allpages = 5,
    }
}
