/*
 * Holds one STAMPANTE entry: its name, two internal format strings kept as text, and five flags
 * decoded by Configurazione.DecodeStampante from single-character values.
 */
namespace Elvetia.NORVATEC.Dao.ConfigManager
{
    public class Stampante
    {
        public string Nome { get; set; }
        public string FormatoInternoML { get; set; }
        public string FormatoInternoMT { get; set; }
        public bool ModuloContinuo { get; set; }
        public bool ModuloCorto { get; set; }
        public bool ModuloNopapersize { get; set; }
        public bool StampaNoclip { get; set; }
        public bool StampaNomeBasso { get; set; }

    }
}
