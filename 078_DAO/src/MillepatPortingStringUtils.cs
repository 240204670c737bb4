/*
 * Provides string helpers with 1-based positions in the style of Mid, Left and Right. They clamp
 * out-of-range positions instead of throwing. Each has its own null rule: the two-argument mid
 * returns an empty string, and the others return null. opzione_ex_registro builds on left, mid and
 * an MD5 hex hash to classify option keys and shorten long ones to 30 characters.
 */
using System;
using System.Data;
using System.Linq;

public class MillepatPortingStringUtils
{
    public static string mid(string s, int i)
    {
        if (s == null)
        {
            return "";
        }
        else
        {
            // Positions below 1 are treated as 1, and a start past the end gives "". For example,
            // mid("abc", 2) gives "bc".
            if (i <= 0)
            {
                i = 1;
            }
            if (i > s.Length || i <= 0)
            {
                return "";
            }
            return s.Substring(i - 1);
        }
    }

    public static string mid(string s, int i1, int i2)
    {
        if (s == null)
        {
            return null;
        }
        else
        {
            if (i1 <= 0)
            {
                i1 = 1;
            }
            if (i1 > s.Length || i1 <= 0)
            {
                return "";
            }
            // The length is clipped to what remains, so mid("abc", 2, 5) gives "bc".
            return s.Substring(i1 - 1, Math.Min(i2, s.Length - (i1 - 1)));
        } /*if (s!=null */
    } /* Function Mid */

    /// <summary>
    /// Returns true for keys starting with "opzioni", for keys in the comma list, and for
    /// "stampanti" keys outside "stampanti\doc". A key under "stampanti\doc" still counts when it
    /// has a further backslash, so "stampanti\doc\x" is true and "stampanti\doc" is false.
    /// </summary>
    public static bool opzione_ex_registro(string chiave, out string key)
    {
        bool b = false;
        key = chiave;
        if ("opzioni" == left(chiave, 7) || (left(chiave, 9) == "stampanti" && (left(chiave, 13) != "stampanti\\doc" || mid(chiave, 13).Contains("\\"))
            || ",\\debugnotimer,extended_visible,emulazione_mira_pico,ms_medi_per_paziente,".Contains("," + chiave + ",")))
        {
            b = true;
            if (chiave.Length > 30)
            {
                // Keys longer than 30 become the last 15 hex characters of the MD5 hash followed
                // by the key's last 15 characters, exactly 30 in all.
                key = right(get_md5_from_string(chiave), 15) + chiave.Substring(chiave.Length - 15);
            }
        }
        return b;
    }

    private static string get_md5_from_string(string testo_da_checkare)
    {
        // Empty input is replaced by a fixed text so that a hash is still produced.
        if (string.IsNullOrEmpty(testo_da_checkare))
        {
            testo_da_checkare = "Natura abhorret a vacuo";
        }
        return GetMD5HashBinHex2(testo_da_checkare);
    }

    public static string GetMD5HashBinHex2(string toBeHashed)
    {
        System.Security.Cryptography.MD5CryptoServiceProvider md5Obj = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] bytes = md5Obj.ComputeHash(System.Text.Encoding.UTF8.GetBytes(toBeHashed));
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (byte b in bytes)
        {
            // Each byte becomes two lowercase hex digits, giving 32 characters.
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }

    public static string right(string s, int i)
    {
        if (s == null)
        {
            return null;
        }
        else
        {
            // A negative count gives "". A count at or above the length returns the whole string.
            if (i < 0)
            {
                return "";
            }
            if (s.Length == 0)
            {
                return s;
            }
            if (i < s.Length)
            {
                return s.Substring(s.Length - i, i);
            }
            return s;
        } /* s Is Nothing */
    } /* Right */

    public static string left(string s, int i)
    {
        if (s == null)
        {
            return null;
        }
        else
        {
            // Same clamping as right, but from the start of the string.
            if (i < 0)
            {
                return "";
            }
            if (s.Length == 0)
            {
                return s;
            }
            if (i < s.Length)
            {
                return s.Substring(0, i);
            }
            return s;
        } /* s Is Nothing */
    } /* Left */
}
