/*
 * Encrypts a string with AES in 8-bit CFB mode, writes the ciphertext as a base-36 number, and can
 * reverse both steps. EncryptCF encrypts at most the first 16 UTF-8 bytes into ciphertext of equal
 * length for ToBase36. DecryptCF rebuilds 16 bytes with FromBase36 and decrypts them. Both sides
 * must share Key, IV, mode and feedback size.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Numerics;

namespace MilleECG
{
    class Cifratura
    {
        private static readonly byte[] Key = Encoding.UTF8.GetBytes("CHANGE_ME".PadRight(16, '0')).Take(16).ToArray();
        private static readonly byte[] IV = new byte[16];
        public static string EncryptCF(string cf)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                aes.IV = IV;
                aes.Mode = CipherMode.CFB;
                aes.Padding = PaddingMode.None; // importantissimo!
                // An 8-bit feedback size makes CFB work byte by byte, so any length up to 16
                // encrypts without padding and the output is as long as the input.
                aes.FeedbackSize = 8;
                using (var encryptor = aes.CreateEncryptor())
                {
                    byte[] cfBytes = Encoding.UTF8.GetBytes(cf);
                    byte[] encrypted = encryptor.TransformFinalBlock(cfBytes, 0, Math.Min(16, cfBytes.Length));
                    return ToBase36(encrypted);
                }
            }
        }

        public static string DecryptCF(string encryptedCF)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                aes.IV = IV;
                aes.Mode = CipherMode.CFB;
                aes.Padding = PaddingMode.None; // full consistency
                aes.FeedbackSize = 8;

                using (var decryptor = aes.CreateDecryptor())
                {
                    byte[] encrypted = FromBase36(encryptedCF);
                    byte[] decrypted = decryptor.TransformFinalBlock(encrypted, 0, 16);
                    return Encoding.UTF8.GetString(decrypted);
                }
            }
        }


        // Converte array di byte in stringa base36
        private static string ToBase36(byte[] bytes)
        {
            // The appended zero byte keeps the little-endian value non-negative; bytes {0x01,0x02}
            // become 513.
            BigInteger bigInt = new BigInteger(bytes.Concat(new byte[] { 0 }).ToArray());
            StringBuilder result = new StringBuilder();

            while (bigInt > 0)
            {
                bigInt = BigInteger.DivRem(bigInt, 36, out BigInteger remainder);
                // Inserting each remainder at the front puts digits most significant first: 513
                // yields 14 then 9, giving "E9".
                result.Insert(0, "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ"[(int)remainder]);
            }

            // Leading zeros do not change the value FromBase36 reads back.
            return result.ToString().PadLeft(19, '0');
        }

        // Converte stringa base36 in array di byte
        private static byte[] FromBase36(string input)
        {
            BigInteger bigInt = 0;
            foreach (char c in input)
            {
                bigInt = (bigInt * 36) + "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ".IndexOf(c);
            }
            // ToByteArray is little-endian, so trailing zero bytes lost in ToBase36 return here as
            // padding up to 16 bytes.
            return bigInt.ToByteArray().Concat(new byte[16]).Take(16).ToArray();
        }
    }
}
