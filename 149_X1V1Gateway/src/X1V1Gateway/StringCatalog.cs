// Obfuscated string helper called by X1V1DirectGateway, GatewayResourceHelper and XDSb2HL7.Designer; missing
// from the repo. Only the called signatures: they decode nothing and return string.Empty.
namespace StringCatalog
{
    internal static class Decoder
    {
        internal static string Decode(int id)
        {
            return string.Empty;
        }

        internal static string mNEa5nfUpZ(int id)
        {
            return string.Empty;
        }
    }
}
