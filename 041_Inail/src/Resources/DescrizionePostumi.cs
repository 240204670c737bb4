/*
 * Implements iPostumi by returning, unchanged, whatever string the constructor received, null
 * included.
 */
namespace Inail.Resources
{
    public class DescrizionePostumi : iPostumi
    {
        private string descrizione;

        public DescrizionePostumi(string v)
        {
            descrizione = v;
        }

        public string GetPostumi()
        {
            return descrizione;
        }
    }
}
