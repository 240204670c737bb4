/*
 * Holds the names and defaults of the cloud and sync settings, string-conversion helpers and
 * static state shared across the program. Init checks a registry key under the local machine hive
 * and stores the given IMillewin in Globals only when that key has subkeys; otherwise
 * Globals.Millewin keeps its previous value, so callers should check MillewinInstalled first.
 */
using Beans;
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace Elvetia.Millewin.Contract
{
	public class CloudConstants
	{
		public const string CLOUD_Enabled_Name = "CLOUD_Enabled";

		public const string CLOUD_Enabled_DbOptionName = "cloudenabled";

		public const string CLOUD_UseHttps_Name = "CLOUD_UseHttps";

		public const string CLOUD_Endpoint_Name = "CLOUD_Endpoint";

		public const string CLOUD_Port_Name = "CLOUD_Port";

		public const bool CLOUD_Enabled = false;

		public const bool CLOUD_UseHttps = true;

		public const string CLOUD_Endpoint = "api.clinicsuite.example";

		public const string CLOUD_Port = "";
	}

	public class SyncConstants
	{
		public const string SYNC_Enabled_Name = "SYNC_Enabled";

		public const bool SYNC_Enabled = false;
	}

	public class Utils
	{
		/// <summary>
		/// A null array throws NullReferenceException in the foreach loop.
		/// </summary>
		public static List<string> StringToList(string[] attributi)
		{
			List<string> list = new List<string>();
			foreach (string item in attributi)
			{
				list.Add(item);
			}
			return list;
		}

		public static string Base32ToMinsan(string value)
		{
			return Utility.GenericUtils.Base32ToMinsan(value);
		}

		public static string YesNoToStr(bool valore)
		{
			if (valore)
			{
				return EncodedStrings.StringDecoder.Get(0);
			}
			return EncodedStrings.StringDecoder.Get(10);
		}

		/// <summary>
		/// Null or unmatched text, such as "maybe", returns defValue; only the two decoded words,
		/// compared after trimming and lowercasing, override it.
		/// </summary>
		public static bool StrToYesNo(string valore, bool defValue)
		{
			bool result = defValue;
			string text = null;
			if (valore != null)
			{
				text = valore.Trim().ToLower();
			}
			if (EncodedStrings.StringDecoder.Get(0).Equals(text))
			{
				result = true;
			}
			if (EncodedStrings.StringDecoder.Get(10).Equals(text))
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Whitespace or non-numeric text makes Convert.ToInt32 throw FormatException, and values
		/// outside the int range throw OverflowException; only null or empty text gets Default.
		/// </summary>
		public static int StrToInt(string Value, int Default)
		{
			if (string.IsNullOrEmpty(Value))
			{
				return Default;
			}
			return Convert.ToInt32(Value);
		}

		public static bool IsMillewinInstalled()
		{
			RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(EncodedStrings.StringDecoder.Get(18));
			if (registryKey == null)
			{
				return false;
			}
			// The count is read before Close because the key cannot be queried after it is closed.
			int subKeyCount = registryKey.SubKeyCount;
			registryKey.Close();
			return subKeyCount != 0;
		}

		public static void Init(IMillewin mw)
		{
			Globals.MillewinInstalled = IsMillewinInstalled();
			if (Globals.MillewinInstalled)
			{
				Globals.Millewin = mw;
			}
		}
	}

	public class Globals
	{
		public static bool MillewinInstalled;

		public static IMillewin Millewin;

		public static ACNUser User;

		/// <summary>The credentials store of the running program (LACN's MedicalCertificateManager reads the TS ones from it; MilleACN sets DAO's).</summary>
		public static Beans.ICredenzialiManager Credentials;
	}
}
