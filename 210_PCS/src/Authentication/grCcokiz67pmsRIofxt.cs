// Added: the obfuscated token class PcsDedalusProxy builds from its credentials; only the called
// signatures, not decoded: the token method returns string.Empty.
namespace Authentication
{
    internal class grCcokiz67pmsRIofxt
    {
        public grCcokiz67pmsRIofxt(string username, string password, string codiceFiscaleMedico)
        {
        }

        public string nnItikSV5w() => string.Empty;
    }
}
