using System.Text;

namespace HealthBook.Utility
{
    /// <summary>RC4 stream cipher over a text (chars as bytes 0-255) with a password (GenericUtility.Decrypt), and the hex form of ids sent to the portal.</summary>
    public class clsRC4
    {
        private readonly string _password;
        private readonly string _text;

        public clsRC4(string password, string text)
        {
            _password = password;
            _text = text;
        }

        /// <summary>Encrypts or decrypts the text with the password (RC4 is its own inverse).</summary>
        public string EnDeCrypt()
        {
            var s = new int[256];
            for (int i = 0; i < 256; i++) s[i] = i;
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + s[i] + _password[i % _password.Length]) & 255;
                int t = s[i]; s[i] = s[j]; s[j] = t;
            }
            var sb = new StringBuilder(_text.Length);
            for (int k = 0, i = 0, j = 0; k < _text.Length; k++)
            {
                i = (i + 1) & 255;
                j = (j + s[i]) & 255;
                int t = s[i]; s[i] = s[j]; s[j] = t;
                sb.Append((char)(_text[k] ^ s[(s[i] + s[j]) & 255]));
            }
            return sb.ToString();
        }

        /// <summary>Each char as two hex digits (the portal ids of the host program's rows).</summary>
        public static string StrToHexStr(string value)
        {
            return global::Beans.Utils.ConvertToHex(value);
        }
    }

    /// <summary>String helpers GenericUtility calls as extensions.</summary>
    public static class StringExtensions
    {
        public static string StrToHexStr(this string value)
        {
            return clsRC4.StrToHexStr(value);
        }

        /// <summary>At most maxLength chars (null stays null).</summary>
        public static string Truncate(this string value, int maxLength)
        {
            return value == null || value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }
    }
}
