using System;
using System.Text;

namespace Beans
{
    public partial class Utils
    {
        /// <summary>
        /// Converte una stringa in codifica esadecimale
        /// </summary>
        /// <param name="toConvert"></param>
        /// <returns></returns>
        public static string ConvertToHex(string toConvert)
        {
            // Each char becomes lowercase hex of at least two digits, upper-cased at the end. "A1" gives "4131",
            // but a char above 0xFF gives three or more.
            StringBuilder sp = new StringBuilder("");
            // Throws on null input; an empty string gives an empty result.
            foreach (char c in toConvert)
            {
                int cint = (int)c;
                string x = string.Format("{0:x2}", cint);
                sp.Append(x);
            }

            return sp.ToString().ToUpper();
        }

        /// <summary>
        /// Converte una stringa esadecimale in stringa
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static string ConvertHexToString(string hexString)
        {
            
            // Throws on null. Non-hex pairs make Convert.ToByte throw FormatException.
            int length = hexString.Length;
            
            // An odd length is padded on the left, so "ABC" reads as 0A BC.
            if(length % 2 != 0)
                hexString = hexString.PadLeft(length+1, '0');
            
            byte[] raw = new byte[hexString.Length / 2];
            
            for (int i = 0; i < raw.Length; i++)
                raw[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            
            // ASCII decoding turns bytes above 0x7F into '?'. A round trip through ConvertToHex
            // holds only for chars 0x00 to 0x7F.
            return System.Text.Encoding.ASCII.GetString(raw);
        }
    }
}
