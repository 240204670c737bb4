/*
 * Holds three strings, codEsito, esito and tipoErrore; InserimentoPTResponse nests one instance.
 */
namespace PianiTerapeutici_Galvevia
{
    public class Esito
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
        public string tipoErrore { get; set; }
    }
}
