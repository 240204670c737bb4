/*
 * Groups four strings, indirizzo, cap, comune and siglaProvincia; several forms and responses nest
 * one as residenzaPaziente.
 */
namespace PianiTerapeutici_Galvevia
{
    public class ResidenzaPaziente
    {
        public string indirizzo { get; set; }
        public string cap { get; set; }
        public string comune { get; set; }
        public string siglaProvincia { get; set; }
    }
}
