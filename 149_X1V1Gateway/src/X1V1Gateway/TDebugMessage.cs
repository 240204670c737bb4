// Missing from the part: the host's debug-message kinds (namespace Millewin.Managers, imported by XDSb2HL7Manager).
// Only the member called; its value is the filter index GetForcedExchangeFile takes (2 = "*.xml", the forced
// document is XML).
namespace Millewin.Managers
{
    public enum TDebugMessage
    {
        dmtCedCredentials = 2
    }
}
