using System;
using System.IO;
using System.Reflection;
using System.Text;

internal class ResourceDecoder {
    private static byte[]
        decodedData;

    private byte[]
        iv,
        key;

    static ResourceDecoder() {
        decodedData = new byte[0];
    }

    private ResourceDecoder() {
    }

    private void Initialize() {
    }

    [ExecutionTag(typeof(ExecutionTagAttribute.TagHolder<object>[]))]
    internal static string LoadEncryptedString(int offset) {
        // An empty buffer marks "not loaded yet". The resource is read and decrypted once and kept
        // for all later calls.
        if (decodedData.Length == 0) {
            BinaryReader reader = new BinaryReader(typeof(ResourceDecoder).GetTypeInfo().Assembly.GetManifestResourceStream("RI5hx5EkQqZkgPgn8L.dSPnETXn9I2Nsb2WDg"));
            try {
                reader.BaseStream.Position = 0L;
                byte[] encryptedData = reader.ReadBytes((int)reader.BaseStream.Length);
                byte[] resourceKey = new byte[32]; // key placeholder
                byte[] resourceIv = new byte[16]; // key placeholder
                decodedData = new ResourceDecoder(resourceKey, resourceIv).Decrypt(encryptedData);
            }
            finally {
                if (reader != null)
                    ((IDisposable)reader).Dispose();
            }
        }

        // Each entry is a 4-byte length in host byte order followed by that many UTF-16 bytes. For
        // example, offset 10 with length 6 reads bytes 14 to 19 as 3 chars. An out-of-range offset
        // throws here, outside the try.
        int length = BitConverter.ToInt32(decodedData, offset);
        string result;
        // Failures while copying or decoding, such as a length running past the buffer, yield an
        // empty string.
        try {
            byte[] textBytes = new byte[length];
            Array.Copy(decodedData, offset + 4, textBytes, 0, length);
            result = Encoding.Unicode.GetString(textBytes, 0, textBytes.Length);
        }
        catch {
            return "";
        }
        return result;
    }

    private ResourceDecoder(byte[] key, byte[] iv) {
        this.key = key;
        this.iv = iv;
    }

    private byte[] Decrypt(byte[] data) {
        if (data.Length == 0)
            return new byte[0];

        int remainder = data.Length % 4, blockCount = data.Length / 4;
        byte[] output = new byte[data.Length];
        // The key length must be a nonzero multiple of 4. Key words repeat in a cycle, so with a
        // 32-byte key block 8 reuses word 0.
        int keyWordCount = key.Length / 4;
        // state carries over from block to block and starts at zero for each instance, so blocks
        // must be decrypted in order from the first byte; a slice decrypted on its own gives
        // different bytes.
        uint state = 0, keyWord = 0, dataWord = 0;
        if (remainder > 0)
            blockCount++;

        uint index = 0;

        for (int block = 0; block < blockCount; ++block)
        {
            int keyIndex = block % keyWordCount;
            int position = block * 4;
            index = (uint)(keyIndex * 4);
            keyWord = ((uint)key[index + 3] << 24) | ((uint)key[index + 2] << 16) | ((uint)key[index + 1] << 8) | ((uint)key[index + 0]);
            if (block == blockCount - 1 && remainder > 0)
            {
                dataWord = 0;
                uint mask = 255;
                int shift = 0;
                // Tail bytes are read from the end backwards, which gives the same little-endian
                // layout as full words: trailing bytes a, b, c become c<<16 | b<<8 | a.
                for (int byteIndex = 0; byteIndex < remainder; ++byteIndex)
                {
                    if (byteIndex > 0)
                        dataWord <<= 8;

                    dataWord |= data[data.Length - (1 + byteIndex)];
                }
                state += keyWord;
                state += Mix(state);
                uint decrypted = state ^ dataWord;
                // Only the low remainder bytes are written, so the output length always equals the
                // input length.
                for (int byteIndex = 0; byteIndex < remainder; ++byteIndex)
                {
                    if (byteIndex > 0)
                    {
                        mask <<= 8;
                        shift += 8;
                    }
                    output[position + byteIndex] = (byte)((decrypted & mask) >> shift);
                }
            }
            else
            {
                index = (uint)position;
                dataWord = ((uint)data[index + 3] << 24) | ((uint)data[index + 2] << 16) | ((uint)data[index + 1] << 8) | ((uint)data[index + 0]);
                state += keyWord;
                state += Mix(state);
                uint decrypted = state ^ dataWord;
                output[position + 0] = (byte)((decrypted & 0x000000FFu));
                output[position + 1] = (byte)((decrypted & 0x0000FF00u) >> 8);
                output[position + 2] = (byte)((decrypted & 0x00FF0000u) >> 16);
                output[position + 3] = (byte)((decrypted & 0xFF000000u) >> 24);
            }
        }
        return output;
    }

    private uint Mix(uint value) {
        unchecked {
            // Every local except result depends only on constants, so they are the same on every
            // call; all arithmetic wraps.
            uint result = value;
            uint first;
            uint second = 1582787682u;
            uint third = 1577548636u;
            uint fourth = 332884210u;
            ulong modulus = third * 1313243236u;
            modulus |= 1ul;
            second = (uint)(second * second % modulus);
            first = (uint)(18446744073207225482ul - second);
            ulong secondModulus = second * 183835789u;
            secondModulus |= 1ul;
            third = (uint)(third * third % secondModulus);
            uint rotated = ((fourth >> 6) | (fourth << 26)) ^ second;
            uint lowNibbles = rotated & 252645135u;
            fourth = ((rotated & 4042322160u) >> 4) | (lowNibbles << 4);
            result ^= result << 3;
            result += first;
            result ^= result << 11;
            result += third;
            result ^= result >> 27;
            result += fourth;
            result = (((first << 11) - second) ^ third) - result;
            return result;
        }
    }

    [ExecutionTag(typeof(ExecutionTagAttribute.TagHolder<object>[]))]
    internal static string DecodeBase64String(string value) {
        byte[] bytes = Convert.FromBase64String(value);
        return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
    }

    [ExecutionTag(typeof(ExecutionTagAttribute.TagHolder<object>[]))]
    private static byte[] DecryptBytes(byte[] data) {
        // A new instance starts with zero state, so data must be a whole encrypted stream starting
        // at its first byte.
        return new ResourceDecoder(new byte[32] /* key placeholder */, new byte[16] /* key placeholder */).Decrypt(data);
    }

    private byte[] GetFirstBuffer() {
        return null;
    }

    private byte[] GetSecondBuffer() {
        return null;
    }

    internal static bool AlwaysTrue() {
        return null == null;
    }

    internal static object GetNullObject() {
        return null;
    }

    internal class ExecutionTagAttribute : Attribute {
        [ExecutionTag(typeof(ExecutionTagAttribute.TagHolder<object>[]))]
        public ExecutionTagAttribute(object value) {
        }

        internal class TagHolder<T> {
            public TagHolder() {
                X9ryeMk18kiNnMwRZI.AOw4ynARPqfZ7nghcj.VrgK6JG4l();
            }
        }
    }
}
