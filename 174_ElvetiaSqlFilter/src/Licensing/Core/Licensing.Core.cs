/*
 * Keeps a table of strings in an embedded manifest resource and hands them out on demand, together
 * with hashing, cipher and file-location helpers that change path when the platform allows only
 * FIPS algorithms. GetString loads the resource on first use, turns it into plain bytes with a
 * private instance's Transform, and then reads length-prefixed UTF-16 entries by byte offset,
 * caching each one. IsFipsEnforced runs a one-time CryptoConfig check that ComputeHash2 and
 * CreateSymmetricAlgorithm both read; under FIPS-only policy, hashing uses the hand-written
 * ComputeMd5 instead of MD5CryptoServiceProvider. TextEncryptor joins these helpers to produce
 * Base64 ciphertext.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Licensing.Core
{
	internal class SecureStringTable
	{
		/// <summary>
		/// Key bytes read four at a time by Transform; its length must be at least 4, or the modulo
		/// in Transform divides by zero.
		/// </summary>
		private byte[] key;

		private byte[] iv;

		/// <summary>
		/// Makes DetectFips run only once per process, through IsFipsEnforced.
		/// </summary>
		private static bool fipsChecked = false;

		/// <summary>
		/// Stays false if DetectFips throws.
		/// </summary>
		private static bool fipsEnforced = false;

		private static Assembly ownAssembly = typeof(SecureStringTable).Assembly;

		/// <summary>
		/// An empty array means the table is not loaded yet. After loading it holds the decoded
		/// table, which GetString then rewrites in place.
		/// </summary>
		private static byte[] stringData = new byte[0];

		/// <summary>
		/// Parallel to stringOffsets: entry i is the text that was decoded from byte offset
		/// stringOffsets[i].
		/// </summary>
		private static List<string> stringCache = null;

		private static List<int> stringOffsets = null;

		/// <summary>
		/// Counts caller checks. Only the first 75 GetString calls verify their caller.
		/// </summary>
		private static int callerCheckCount = 0;

		/// <summary>
		/// Per-step additive constants for the round helpers, indexed by round - 1 (rounds 1 to
		/// 64).
		/// </summary>
		private static readonly uint[] Md5Table = new uint[]
		{
			3614090360U,
			3905402710U,
			606105819U,
			3250441966U,
			4118548399U,
			1200080426U,
			2821735955U,
			4249261313U,
			1770035416U,
			2336552879U,
			4294925233U,
			2304563134U,
			1804603682U,
			4254626195U,
			2792965006U,
			1236535329U,
			4129170786U,
			3225465664U,
			643717713U,
			3921069994U,
			3593408605U,
			38016083U,
			3634488961U,
			3889429448U,
			568446438U,
			3275163606U,
			4107603335U,
			1163531501U,
			2850285829U,
			4243563512U,
			1735328473U,
			2368359562U,
			4294588738U,
			2272392833U,
			1839030562U,
			4259657740U,
			2763975236U,
			1272893353U,
			4139469664U,
			3200236656U,
			681279174U,
			3936430074U,
			3572445317U,
			76029189U,
			3654602809U,
			3873151461U,
			530742520U,
			3299628645U,
			4096336452U,
			1126891415U,
			2878612391U,
			4237533241U,
			1700485571U,
			2399980690U,
			4293915773U,
			2240044497U,
			1873313359U,
			4264355552U,
			2734768916U,
			1309151649U,
			4149444226U,
			3174756917U,
			718787259U,
			3951481745U
		};

		/// <summary>
		/// Any exception from setting UseMachineKeyStore is swallowed, so type initialization
		/// cannot fail here.
		/// </summary>
		static SecureStringTable()
		{
			try
			{
				RSACryptoServiceProvider.UseMachineKeyStore = true;
			}
			catch
			{
			}
		}

		internal SecureStringTable()
		{
		}

		internal static byte[] ComputeMd5(byte[] data)
		{
			uint[] block = new uint[16];
			// Padding brings the length to 56 mod 64 bytes, and a full 64-byte block is added when
			// it is already there. For 3 bytes: (448 - 24 + 512) % 512 = 424 bits, so paddedLength
			// = 3 + 53 + 8 = 64. For 56 bytes: the result is 0, which becomes 512, so 56 + 64 + 8
			// = 128, giving two chunks.
			int paddingBits = (448 - data.Length * 8 % 512 + 512) % 512;
			bool flag = paddingBits == 0;
			if (flag)
			{
				paddingBits = 512;
			}
			ulong bitLength = (ulong)data.Length * 8UL;
			uint paddedLength = (uint)(data.Length + (long)((ulong)((uint)paddingBits / 8U)) + 8L);
			byte[] padded = new byte[(int)paddedLength];
			for (int i = 0; i < data.Length; i++)
			{
				padded[i] = data[i];
			}
			// The 0x80 marker always falls inside the padding, because paddingBits is at least 8.
			padded[data.Length] |= 128;
			// Writes the 64-bit bit count little-endian into the last 8 bytes: j = 8 puts the low
			// byte at paddedLength - 8.
			for (int j = 8; j > 0; j--)
			{
				padded[(int)((UIntPtr)(paddedLength - (ulong)j))] = (byte)(bitLength >> (8 - j) * 8 & 255UL);
			}
			// wordCount / 16 equals padded.Length / 64, which is the number of 64-byte chunks.
			uint wordCount = (uint)(padded.Length * 8) / 32U;
			uint a = 1732584193U;
			uint b = 4023233417U;
			uint c = 2562383102U;
			uint d = 271733878U;

			for (uint chunk = 0U; chunk < wordCount / 16U; chunk += 1U)
			{
				uint offset = chunk << 6;
				// positions 0, 4, ..., 60 give 16 little-endian 32-bit words for the current
				// chunk.
				for (uint position = 0U; position < 61U; position += 4U)
				{
					block[(int)(UIntPtr)(position >> 2)] = ((uint)padded[(int)offset + (int)(position + 3U)] << 24 | (uint)padded[(int)offset + (int)(position + 2U)] << 16 | (uint)padded[(int)offset + (int)(position + 1U)] << 8 | (uint)padded[(int)offset + (int)position]);
				}
				// The chunk's starting state is saved so it can be added back after all 64 steps.
				uint previousA = a;
				uint previousB = b;
				uint previousC = c;
				uint previousD = d;
				// Each call updates one register, rotating through a, d, c, b. The arguments are
				// the word index into block, the rotate amount, and the 1-based step that picks
				// the Md5Table constant.
				SecureStringTable.RoundF(ref a, b, c, d, 0U, 7, 1U, block);
				SecureStringTable.RoundF(ref d, a, b, c, 1U, 12, 2U, block);
				SecureStringTable.RoundF(ref c, d, a, b, 2U, 17, 3U, block);
				SecureStringTable.RoundF(ref b, c, d, a, 3U, 22, 4U, block);
				SecureStringTable.RoundF(ref a, b, c, d, 4U, 7, 5U, block);
				SecureStringTable.RoundF(ref d, a, b, c, 5U, 12, 6U, block);
				SecureStringTable.RoundF(ref c, d, a, b, 6U, 17, 7U, block);
				SecureStringTable.RoundF(ref b, c, d, a, 7U, 22, 8U, block);
				SecureStringTable.RoundF(ref a, b, c, d, 8U, 7, 9U, block);
				SecureStringTable.RoundF(ref d, a, b, c, 9U, 12, 10U, block);
				SecureStringTable.RoundF(ref c, d, a, b, 10U, 17, 11U, block);
				SecureStringTable.RoundF(ref b, c, d, a, 11U, 22, 12U, block);
				SecureStringTable.RoundF(ref a, b, c, d, 12U, 7, 13U, block);
				SecureStringTable.RoundF(ref d, a, b, c, 13U, 12, 14U, block);
				SecureStringTable.RoundF(ref c, d, a, b, 14U, 17, 15U, block);
				SecureStringTable.RoundF(ref b, c, d, a, 15U, 22, 16U, block);
				SecureStringTable.RoundG(ref a, b, c, d, 1U, 5, 17U, block);
				SecureStringTable.RoundG(ref d, a, b, c, 6U, 9, 18U, block);
				SecureStringTable.RoundG(ref c, d, a, b, 11U, 14, 19U, block);
				SecureStringTable.RoundG(ref b, c, d, a, 0U, 20, 20U, block);
				SecureStringTable.RoundG(ref a, b, c, d, 5U, 5, 21U, block);
				SecureStringTable.RoundG(ref d, a, b, c, 10U, 9, 22U, block);
				SecureStringTable.RoundG(ref c, d, a, b, 15U, 14, 23U, block);
				SecureStringTable.RoundG(ref b, c, d, a, 4U, 20, 24U, block);
				SecureStringTable.RoundG(ref a, b, c, d, 9U, 5, 25U, block);
				SecureStringTable.RoundG(ref d, a, b, c, 14U, 9, 26U, block);
				SecureStringTable.RoundG(ref c, d, a, b, 3U, 14, 27U, block);
				SecureStringTable.RoundG(ref b, c, d, a, 8U, 20, 28U, block);
				SecureStringTable.RoundG(ref a, b, c, d, 13U, 5, 29U, block);
				SecureStringTable.RoundG(ref d, a, b, c, 2U, 9, 30U, block);
				SecureStringTable.RoundG(ref c, d, a, b, 7U, 14, 31U, block);
				SecureStringTable.RoundG(ref b, c, d, a, 12U, 20, 32U, block);
				SecureStringTable.RoundH(ref a, b, c, d, 5U, 4, 33U, block);
				SecureStringTable.RoundH(ref d, a, b, c, 8U, 11, 34U, block);
				SecureStringTable.RoundH(ref c, d, a, b, 11U, 16, 35U, block);
				SecureStringTable.RoundH(ref b, c, d, a, 14U, 23, 36U, block);
				SecureStringTable.RoundH(ref a, b, c, d, 1U, 4, 37U, block);
				SecureStringTable.RoundH(ref d, a, b, c, 4U, 11, 38U, block);
				SecureStringTable.RoundH(ref c, d, a, b, 7U, 16, 39U, block);
				SecureStringTable.RoundH(ref b, c, d, a, 10U, 23, 40U, block);
				SecureStringTable.RoundH(ref a, b, c, d, 13U, 4, 41U, block);
				SecureStringTable.RoundH(ref d, a, b, c, 0U, 11, 42U, block);
				SecureStringTable.RoundH(ref c, d, a, b, 3U, 16, 43U, block);
				SecureStringTable.RoundH(ref b, c, d, a, 6U, 23, 44U, block);
				SecureStringTable.RoundH(ref a, b, c, d, 9U, 4, 45U, block);
				SecureStringTable.RoundH(ref d, a, b, c, 12U, 11, 46U, block);
				SecureStringTable.RoundH(ref c, d, a, b, 15U, 16, 47U, block);
				SecureStringTable.RoundH(ref b, c, d, a, 2U, 23, 48U, block);
				SecureStringTable.RoundI(ref a, b, c, d, 0U, 6, 49U, block);
				SecureStringTable.RoundI(ref d, a, b, c, 7U, 10, 50U, block);
				SecureStringTable.RoundI(ref c, d, a, b, 14U, 15, 51U, block);
				SecureStringTable.RoundI(ref b, c, d, a, 5U, 21, 52U, block);
				SecureStringTable.RoundI(ref a, b, c, d, 12U, 6, 53U, block);
				SecureStringTable.RoundI(ref d, a, b, c, 3U, 10, 54U, block);
				SecureStringTable.RoundI(ref c, d, a, b, 10U, 15, 55U, block);
				SecureStringTable.RoundI(ref b, c, d, a, 1U, 21, 56U, block);
				SecureStringTable.RoundI(ref a, b, c, d, 8U, 6, 57U, block);
				SecureStringTable.RoundI(ref d, a, b, c, 15U, 10, 58U, block);
				SecureStringTable.RoundI(ref c, d, a, b, 6U, 15, 59U, block);
				SecureStringTable.RoundI(ref b, c, d, a, 13U, 21, 60U, block);
				SecureStringTable.RoundI(ref a, b, c, d, 4U, 6, 61U, block);
				SecureStringTable.RoundI(ref d, a, b, c, 11U, 10, 62U, block);
				SecureStringTable.RoundI(ref c, d, a, b, 2U, 15, 63U, block);
				SecureStringTable.RoundI(ref b, c, d, a, 9U, 21, 64U, block);
				a += previousA;
				b += previousB;
				c += previousC;
				d += previousD;
			}
			// BitConverter lays out each register in host byte order, which is little-endian on
			// common platforms.
			byte[] digest = new byte[16];
			Array.Copy(BitConverter.GetBytes(a), 0, digest, 0, 4);
			Array.Copy(BitConverter.GetBytes(b), 0, digest, 4, 4);
			Array.Copy(BitConverter.GetBytes(c), 0, digest, 8, 4);
			Array.Copy(BitConverter.GetBytes(d), 0, digest, 12, 4);
			return digest;
		}

		private static void RoundF(ref uint a, uint b, uint c, uint d, uint index, ushort shift, uint round, uint[] block)
		{
			// The selector takes bits of c where b is set and bits of d elsewhere.
			a = b + SecureStringTable.RotateLeft(a + ((b & c) | (~b & d)) + block[(int)index] + SecureStringTable.Md5Table[(int)round - 1], shift);
		}

		private static void RoundG(ref uint a, uint b, uint c, uint d, uint index, ushort shift, uint round, uint[] block)
		{
			// The selector takes bits of b where d is set and bits of c elsewhere.
			a = b + SecureStringTable.RotateLeft(a + ((b & d) | (c & ~d)) + block[(int)index] + SecureStringTable.Md5Table[(int)round - 1], shift);
		}

		private static void RoundH(ref uint a, uint b, uint c, uint d, uint index, ushort shift, uint round, uint[] block)
		{
			// Bitwise parity of b, c and d.
			a = b + SecureStringTable.RotateLeft(a + (b ^ c ^ d) + block[(int)index] + SecureStringTable.Md5Table[(int)round - 1], shift);
		}

		private static void RoundI(ref uint a, uint b, uint c, uint d, uint index, ushort shift, uint round, uint[] block)
		{
			// Mixes c with b OR NOT d.
			a = b + SecureStringTable.RotateLeft(a + (c ^ (b | ~d)) + block[(int)index] + SecureStringTable.Md5Table[(int)round - 1], shift);
		}

		private static uint RotateLeft(uint value, ushort shift)
		{
			// Callers pass shifts from 4 to 23, so neither shift count reaches 32.
			return value >> (int)(32 - shift) | value << (int)shift;
		}

		/// <summary>
		/// Returns a 16-byte digest either way: the managed routine under FIPS-only policy,
		/// otherwise the platform provider.
		/// </summary>
		internal static byte[] ComputeHash2(byte[] data)
		{
			byte[] result;
			if (SecureStringTable.IsFipsEnforced())
			{
				result = SecureStringTable.ComputeMd5(data);
			}
			else
			{
				result = new MD5CryptoServiceProvider().ComputeHash(data);
			}
			return result;
		}

		internal static bool IsFipsEnforced()
		{
			// This check is not locked, so concurrent first calls may each run DetectFips, which
			// only writes the same value.
			if (!SecureStringTable.fipsChecked)
			{
				SecureStringTable.DetectFips();
				SecureStringTable.fipsChecked = true;
			}
			return SecureStringTable.fipsEnforced;
		}

		/// <summary>
		/// Returns a new two-byte array on every call and reads no instance state; the same holds
		/// for the other GetKey methods.
		/// </summary>
		internal byte[] GetKey40001A()
		{
			return new byte[]
			{
				1,
				2
			};
		}

		internal byte[] GetKey40001B()
		{
			return new byte[]
			{
				1,
				2
			};
		}

		internal byte[] GetKey50001A()
		{
			return new byte[]
			{
				1,
				2
			};
		}

		internal byte[] GetKey50001B()
		{
			return new byte[]
			{
				1,
				2
			};
		}

		/// <summary>
		/// Has no body. Calling it only ensures the static constructor has run.
		/// </summary>
		internal static void WarmUp()
		{
		}

		internal static void DetectFips()
		{
			try
			{
				SecureStringTable.fipsEnforced = CryptoConfig.AllowOnlyFipsAlgorithms;
			}
			catch
			{
			}
		}

		/// <summary>
		/// The caller owns the returned algorithm. When FIPS is not enforced, a RijndaelManaged
		/// constructor failure falls back to the AES provider.
		/// </summary>
		internal static SymmetricAlgorithm CreateSymmetricAlgorithm()
		{
			SymmetricAlgorithm result;
			if (SecureStringTable.IsFipsEnforced())
			{
				result = new AesCryptoServiceProvider();
			}
			else
			{
				SymmetricAlgorithm symmetricAlgorithm;
				try
				{
					symmetricAlgorithm = new RijndaelManaged();
				}
				catch
				{
					symmetricAlgorithm = new AesCryptoServiceProvider();
				}
				result = symmetricAlgorithm;
			}
			return result;
		}

		/// <summary>
		/// Feeds length bytes in chunks of at most buffer.Length; with length 10 and a 4-byte
		/// buffer the chunks are 4, 4 and 2. The hash is not finalized here, so the caller must
		/// call TransformFinalBlock.
		/// </summary>
		internal static void HashStream(HashAlgorithm ha, Stream stream, uint length, byte[] buffer)
		{
			while (length > 0U)
			{
				int num = (int)((length > (uint)buffer.Length) ? (uint)buffer.Length : length);
				stream.Read(buffer, 0, num);
				SecureStringTable.HashBlock(ha, buffer, 0, num);
				length -= (uint)num;
			}
		}

		internal static void HashBlock(HashAlgorithm ha, byte[] buffer, int offset, int count)
		{
			// Passes the input buffer as the output buffer, so the bytes are left as they were.
			ha.TransformBlock(buffer, offset, count, buffer, offset);
		}

		/// <summary>
		/// Walks 40-byte PE section headers. The +8 skips the name, then the code reads
		/// VirtualSize, VirtualAddress, skips SizeOfRawData, and reads PointerToRawData. Example:
		/// VA 0x2000, size 0x1000, raw 0x400 and rva 0x2010 give 0x410. If no section contains the
		/// rva, the result is 0.
		/// </summary>
		internal static uint RvaToFileOffset(uint rva, int sectionCount, long sectionTableOffset, BinaryReader reader)
		{
			for (int i = 0; i < sectionCount; i++)
			{
				reader.BaseStream.Position = sectionTableOffset + (long)(i * 40 + 8);
				uint virtualSize = reader.ReadUInt32();
				uint virtualAddress = reader.ReadUInt32();
				reader.ReadUInt32();
				uint rawDataPointer = reader.ReadUInt32();
				bool flag = virtualAddress <= rva && rva < virtualAddress + virtualSize;
				if (flag)
				{
					return rawDataPointer + rva - virtualAddress;
				}
			}
			return 0U;
		}

		internal static object GetAssemblyLocation(object assembly)
		{
			try
			{
				bool flag = File.Exists(((Assembly)assembly).Location);
				if (flag)
				{
					return ((Assembly)assembly).Location;
				}
			}
			catch
			{
			}
			try
			{
				bool flag2 = File.Exists(((Assembly)assembly).GetName().CodeBase.ToString().Replace("file:///", ""));
				if (flag2)
				{
					return ((Assembly)assembly).GetName().CodeBase.ToString().Replace("file:///", "");
				}
			}
			catch
			{
			}
			try
			{
				bool flag3 = File.Exists(assembly.GetType().GetProperty("Location").GetValue(assembly, new object[0]).ToString());
				if (flag3)
				{
					return assembly.GetType().GetProperty("Location").GetValue(assembly, new object[0]).ToString();
				}
			}
			catch
			{
			}
			return "";
		}

		internal byte[] GetKey30001A()
		{
			return new byte[]
			{
				1,
				2
			};
		}

		internal byte[] GetKey30001B()
		{
			return new byte[]
			{
				1,
				2
			};
		}

		/// <summary>
		/// Reads the whole stream from position 0. Disposing the BinaryReader also closes the
		/// stream. The 32-byte key array makes Transform cycle through 8 key words.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void LoadStringData(Stream input)
		{
			using (BinaryReader binaryReader = new BinaryReader(input))
			{
				binaryReader.BaseStream.Position = 0L;
				byte[] array = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);
				byte[] key = new byte[32];
				byte[] iv = new byte[16];
				SecureStringTable.stringData = new SecureStringTable(key, iv).Transform(array);
			}
		}

		/// <summary>
		/// offset is a byte offset into the decoded table. The 4-byte prefix there holds the UTF-16
		/// byte length until the entry is first decoded, and after that it holds the entry's cache
		/// index. NoInlining keeps StackFrame(1) pointing at the real caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetString(int offset)
		{
			// The lists are reset only while the table is empty. If the resource decodes to zero
			// bytes, this branch runs again on every call.
			bool flag = SecureStringTable.stringData.Length == 0;
			if (flag)
			{
				SecureStringTable.stringCache = new List<string>();
				SecureStringTable.stringOffsets = new List<int>();
				SecureStringTable.LoadStringData(IntrospectionExtensions.GetTypeInfo(typeof(SecureStringTable)).Assembly.GetManifestResourceStream("C4whcREygl2J4Mnae4.sBhfnPXgMpUS2XUZvk"));
				CWalS9XsBkSQHw3oTUQ.ujO9S4XuarmRNSBWSeq.mu4XMdrjp1();
			}
			bool flag2 = SecureStringTable.callerCheckCount < 75;
			if (flag2)
			{
				// For the first 75 calls, a caller whose declaring type comes from another
				// assembly gets a plain Exception. Later calls skip the check.
				bool flag3 = SecureStringTable.ownAssembly != new StackFrame(1).GetMethod().DeclaringType.Assembly;
				if (flag3)
				{
					throw new Exception();
				}
				SecureStringTable.callerCheckCount++;
			}
			int value = BitConverter.ToInt32(SecureStringTable.stringData, offset);
			// Tells an index apart from a length by checking it against stringOffsets. Example: an
			// entry at offset 100 with length 10 decodes to 5 characters and becomes cache index
			// 0, its prefix is overwritten with 0, and the next call reads 0 with stringOffsets[0]
			// == 100, which is a cache hit.
			bool flag4 = value < SecureStringTable.stringOffsets.Count && SecureStringTable.stringOffsets[value] == offset;
			string result;
			if (flag4)
			{
				result = SecureStringTable.stringCache[value];
			}
			else
			{
				// An out-of-range length or offset yields an empty string, and nothing is cached.
				try
				{
					byte[] array = new byte[value];
					Array.Copy(SecureStringTable.stringData, offset + 4, array, 0, value);
					string @string = Encoding.Unicode.GetString(array, 0, array.Length);
					SecureStringTable.stringCache.Add(@string);
					SecureStringTable.stringOffsets.Add(offset);
					Array.Copy(BitConverter.GetBytes(SecureStringTable.stringCache.Count - 1), 0, SecureStringTable.stringData, offset, 4);
					result = @string;
				}
				catch
				{
					result = "";
				}
			}
			return result;
		}

		private SecureStringTable(byte[] key, byte[] iv)
		{
			this.key = key;
			this.iv = iv;
		}

		/// <summary>
		/// XORs the data with a keystream that depends only on the key and the block count, so
		/// applying Transform twice restores the input. Full words are little-endian, and byte
		/// offset+k of a short tail pairs with keystream byte k. An empty input returns a new empty
		/// array.
		/// </summary>
		private byte[] Transform(byte[] data)
		{
			bool flag = data.Length == 0;
			byte[] result;
			if (flag)
			{
				result = new byte[0];
			}
			else
			{
				int remainder = data.Length % 4;
				int blockCount = data.Length / 4;
				byte[] array = new byte[data.Length];
				int keyWords = this.key.Length / 4;
				uint state = 0U;
				uint keyWord = 0U;
				uint dataWord = 0U;
				uint index = 0U;
				bool flag2 = remainder > 0;
				if (flag2)
				{
					blockCount++;
				}
				for (int i = 0; i < blockCount; i++)
				{
					// Key words repeat cyclically. With 8 key words, block 9 uses key word 1.
					int keyIndex = i % keyWords;
					int offset = i * 4;
					index = (uint)(keyIndex * 4);
					keyWord = ((uint)this.key[(int)index + 3] << 24 | (uint)this.key[(int)index + 2] << 16 | (uint)this.key[(int)index + 1] << 8 | (uint)this.key[(int)index]);
					bool flag3 = i == blockCount - 1 && remainder > 0;
					if (flag3)
					{
						dataWord = 0U;
						uint mask = 255U;
						int shift = 0;
						for (int j = 0; j < remainder; j++)
						{
							bool flag4 = j > 0;
							if (flag4)
							{
								dataWord <<= 8;
							}
							// Reading the tail backwards puts data[offset] in the low byte. With
							// remainder 2, data[len-2] is the low byte and data[len-1] is the next
							// byte up.
							dataWord |= (uint)data[data.Length - (1 + j)];
						}
						// state carries over between blocks, so each block's keystream depends on
						// every block before it.
						state += keyWord;
						state += this.Mix(state);
						uint value = state ^ dataWord;
						for (int k = 0; k < remainder; k++)
						{
							bool flag5 = k > 0;
							if (flag5)
							{
								mask <<= 8;
								shift += 8;
							}
							array[offset + k] = (byte)((value & mask) >> shift);
						}
					}
					else
					{
						index = (uint)offset;
						dataWord = ((uint)data[(int)index + 3] << 24 | (uint)data[(int)index + 2] << 16 | (uint)data[(int)index + 1] << 8 | (uint)data[(int)index]);
						// Same state update as the tail branch, so both branches keep one
						// keystream sequence.
						state += keyWord;
						state += this.Mix(state);
						uint value2 = state ^ dataWord;
						array[offset] = (byte)(value2 & 255U);
						array[offset + 1] = (byte)((value2 & 65280U) >> 8);
						array[offset + 2] = (byte)((value2 & 16711680U) >> 16);
						array[offset + 3] = (byte)((value2 & 4278190080U) >> 24);
					}
				}
				result = array;
			}
			return result;
		}

		/// <summary>
		/// Everything before the value steps uses only fixed constants, so a, b, c and d come out
		/// the same on every call and only value depends on seed. The uint products wrap before
		/// being widened, and OR-ing 1 keeps both moduli nonzero.
		/// </summary>
		private uint Mix(uint seed)
		{
			uint value = seed;
			uint b = 1582787682U;
			uint c = 1577548636U;
			uint d = 332884210U;
			ulong modulus1 = (ulong)(c * 1313243236U);
			modulus1 |= 1UL;
			b = (uint)((ulong)(b * b) % modulus1);
			uint a = (uint)(18446744073207225482UL - (ulong)b);
			ulong modulus2 = (ulong)(b * 183835789U);
			modulus2 |= 1UL;
			c = (uint)((ulong)(c * c) % modulus2);
			uint rotated = (d >> 6 | d << 26) ^ b;
			uint low = rotated & 252645135U;
			d = ((rotated & 4042322160U) >> 4 | low << 4);
			value ^= value << 3;
			value += a;
			value ^= value << 11;
			value += c;
			value ^= value >> 27;
			value += d;
			// The result combines the seed-independent terms with the scrambled seed.
			value = ((a << 11) - b ^ c) - value;
			return value;
		}

		/// <summary>
		/// Always returns true.
		/// </summary>
		internal static bool IsTrue()
		{
			return null == null;
		}

		/// <summary>
		/// Always returns null.
		/// </summary>
		internal static object GetNullObject()
		{
			return null;
		}

		/// <summary>
		/// Thin wrapper over a BinaryReader. Closing the reader closes the wrapped stream.
		/// </summary>
		internal class BinaryStreamReader
		{
			public BinaryStreamReader(Stream input)
			{
				this.reader = new BinaryReader(input);
			}

			internal Stream GetStream()
			{
				return this.reader.BaseStream;
			}

			internal byte[] ReadBlock(int count)
			{
				return this.reader.ReadBytes(count);
			}

			internal int ReadInto(byte[] buffer, int index, int count)
			{
				return this.reader.Read(buffer, index, count);
			}

			internal int ReadInt()
			{
				return this.reader.ReadInt32();
			}

			internal void CloseReader()
			{
				this.reader.Close();
			}

			private BinaryReader reader;
		}

		internal class TextEncryptor
		{
			/// <summary>
			/// Plaintext is encoded as UTF-16. The 16-byte hash of the password becomes the IV,
			/// which fits the 16-byte block size, and the key is a freshly allocated 32-byte array.
			/// Closing the CryptoStream writes the final padded block, so it must happen before
			/// memoryStream.ToArray().
			/// </summary>
			internal static string EncryptText(string plainText, string password)
			{
				byte[] bytes = Encoding.Unicode.GetBytes(plainText);
				byte[] array = new byte[32];
				byte[] key = SecureStringTable.ComputeHash2(Encoding.Unicode.GetBytes(password));
				MemoryStream memoryStream = new MemoryStream();
				SymmetricAlgorithm symmetricAlgorithm = SecureStringTable.CreateSymmetricAlgorithm();
				symmetricAlgorithm.Key = array;
				symmetricAlgorithm.IV = key;
				CryptoStream cryptoStream = new CryptoStream(memoryStream, symmetricAlgorithm.CreateEncryptor(), CryptoStreamMode.Write);
				cryptoStream.Write(bytes, 0, bytes.Length);
				cryptoStream.Close();
				return Convert.ToBase64String(memoryStream.ToArray());
			}
		}
	}
}
