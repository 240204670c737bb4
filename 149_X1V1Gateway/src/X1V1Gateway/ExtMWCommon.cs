// Missing from the part: the project ids XDSb2HL7Manager compares against (namespace Eu.Teltaza.Utility, which
// XDSb2HL7Manager imports). Values in the host's project-id form ("LAZIO" as the other add-ons use it).
namespace Eu.Teltaza.Utility
{
    public static class ExtMWCommon
    {
        public const string PROJECT_REGIONE_LAZIO = "LAZIO";
        public const string PROJECT_PROVINCIA_AUTONOMA_DI_TRENTO = "TRENTO";
    }
}
