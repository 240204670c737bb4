// Added: the obfuscated string helper PCS.Data/PCS.JSON call as Encoding.GetString(codes); not
// decoded here, it returns string.Empty. It derives from System.Text.Encoding so Encoding.UTF8
// in the same namespace still names the framework's encoding.
namespace PCS
{
    internal abstract class Encoding : System.Text.Encoding
    {
        public static string GetString(params int[] codes) => string.Empty;
    }
}
