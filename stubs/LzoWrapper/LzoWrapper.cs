// Stand-in for the LZO wrapper (a .NET face of the native lzo library, not served by a registry):
// it decompresses an LZO1X stream given as text (Base64, or one character per byte).
using System;
using System.Collections.Generic;
using System.Text;

namespace Utility
{
    public class LzoWrapper
    {
        /// <summary>The LZO1X data in <paramref name="text"/> (Base64 when <paramref name="isBase64"/>, else one character per byte) decompressed.</summary>
        public byte[] DecryptLzoString(string text, bool isBase64)
        {
            return Decompress(isBase64 ? Convert.FromBase64String(text) : Encoding.GetEncoding(28591).GetBytes(text));
        }

        /// <summary>LZO1X decompression (the format of lzo1x_decompress).</summary>
        public static byte[] Decompress(byte[] src)
        {
            var dst = new List<byte>();
            int ip = 0, t, state;
            void Literals(int n) { for (int i = 0; i < n; i++) dst.Add(src[ip++]); }
            void Copy(int from, int n) { for (int i = 0; i < n; i++) dst.Add(dst[from + i]); }
            int Long(int add) { int n = 0; while (src[ip] == 0) { n += 255; ip++; } return n + add + src[ip++]; }

            if (src[ip] > 17)
            {
                t = src[ip++] - 17;
                Literals(t);
                state = t < 4 ? 3 : 1;
            }
            else state = 0;
            t = 0;
            while (true)
            {
                if (state == 0) // literal run
                {
                    t = src[ip++];
                    if (t < 16)
                    {
                        Literals(t == 0 ? Long(15) + 3 : t + 3);
                        state = 1;
                        continue;
                    }
                    state = 2;
                }
                else if (state == 1) // first match after a literal run
                {
                    t = src[ip++];
                    if (t < 16)
                    {
                        Copy(dst.Count - 0x801 - (t >> 2) - (src[ip++] << 2), 3);
                        state = 4;
                        continue;
                    }
                    state = 2;
                }
                else if (state == 3) // trailing literals of a match
                {
                    t = src[ip++];
                    state = 2;
                }
                if (state == 2) // match
                {
                    int from;
                    if (t >= 64)
                    {
                        from = dst.Count - 1 - ((t >> 2) & 7) - (src[ip++] << 3);
                        Copy(from, (t >> 5) + 1);
                    }
                    else if (t >= 32)
                    {
                        t &= 31;
                        int n = t == 0 ? Long(31) : t;
                        from = dst.Count - 1 - ((src[ip] >> 2) + (src[ip + 1] << 6));
                        ip += 2;
                        Copy(from, n + 2);
                    }
                    else if (t >= 16)
                    {
                        int back = (t & 8) << 11;
                        t &= 7;
                        int n = t == 0 ? Long(7) : t;
                        back += (src[ip] >> 2) + (src[ip + 1] << 6);
                        ip += 2;
                        if (back == 0)
                            return dst.ToArray();
                        Copy(dst.Count - back - 0x4000, n + 2);
                    }
                    else
                    {
                        Copy(dst.Count - 1 - (t >> 2) - (src[ip++] << 2), 2);
                    }
                    state = 4;
                }
                if (state == 4) // after a match: up to 3 literals, then the next match
                {
                    t = src[ip - 2] & 3;
                    if (t == 0)
                    {
                        state = 0;
                        continue;
                    }
                    Literals(t);
                    state = 3;
                }
            }
        }
    }
}
