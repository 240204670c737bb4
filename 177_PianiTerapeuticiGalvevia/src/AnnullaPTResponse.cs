/*
 * Carries two strings, protocolloTransazione and timestamp, with no logic or validation.
 */
namespace PianiTerapeutici_Galvevia
{
    public class AnnullaPTResponse
    {
        public string protocolloTransazione { get; set; }
        public string timestamp { get; set; }
    }
}
