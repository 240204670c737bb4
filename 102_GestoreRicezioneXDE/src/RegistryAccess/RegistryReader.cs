/*
 * Reads installation settings from HKLM once into a process-wide RegistryReader and exposes them
 * through getters. GetInstance builds the reader and runs LoadRegistrySettings. That load copies
 * the raw values from one key and builds three paths from the edition and version. It then maps a
 * numeric flag from a second key onto Settings.Instance.debuglevel. GetMillenetFolder reads a
 * third key on demand and caches the trimmed result. Settings.Instance and this class call each
 * other during first-time setup, so the order of their steps matters.
 */
using System;
using Microsoft.Win32;
using GestoreRicezioneXDE;
using Utility;

namespace RegistryAccess
{
	internal class RegistryReader
	{
		/// <summary>
		/// Filled by int.TryParse in LoadRegistrySettings; stays 0 when the timeout text is missing
		/// or not an integer.
		/// </summary>
		private int _timeout;

		private static volatile RegistryReader _instance;

		private static object _syncobj;

		private string _millenetFolder;

		/// <summary>
		/// The primary, secondary and tertiary paths are always built together from the same
		/// prefix, base path, edition and version.
		/// </summary>
		private string _primaryPath;

		private string _secondaryPath;

		private string _tertiaryPath;

		private string _basePath;

		private string _version;

		private string _edition;

		private string _serverUrl;

		private string _installDir;

		private string _timeoutText;

		private string _userCode;

		private string _debugFlag;

		private string _debugLevelText;

		private string _license;

		private string _signature;

		public string GetPrimaryPath()
		{
			return _primaryPath;
		}

		private void SetPrimaryPath(string e)
		{
			_primaryPath = e;
		}

		public string GetSecondaryPath()
		{
			return _secondaryPath;
		}

		private void SetSecondaryPath(string e)
		{
			_secondaryPath = e;
		}

		public string GetTertiaryPath()
		{
			return _tertiaryPath;
		}

		private void SetTertiaryPath(string e)
		{
			_tertiaryPath = e;
		}

		/// <summary>
		/// Double-checked lock: LoadRegistrySettings runs exactly once, under the lock, before the
		/// instance is returned. If it throws, _instance stays null, so a later call loads again.
		/// </summary>
		public static RegistryReader GetInstance()
		{
			if (_instance == null)
			{
				lock (_syncobj)
				{
					if (_instance == null)
					{
						RegistryReader reader = new RegistryReader();
						reader.LoadRegistrySettings();
						_instance = reader;
					}
				}
			}
			return _instance;
		}

		/// <summary>
		/// This method is public, so it can be run again on an existing reader. Each run overwrites
		/// every field it sets and rewrites Settings.Instance.debuglevel.
		/// </summary>
		public void LoadRegistrySettings()
		{
			RegistryKey registryKey = Registry.LocalMachine;
			string name = StringDecryptor.LookupText.dCjPZVdbcq(~1310519555 ^ -1310518628);
			// If the key is missing, OpenSubKey returns null and the next GetValue throws
			// NullReferenceException. A value name that is absent gives null. A value stored as a
			// non-string type makes the (string) cast throw InvalidCastException.
			RegistryKey registryKey2 = registryKey.OpenSubKey(name, writable: false);
			SetBasePath((string)registryKey2.GetValue(StringDecryptor.LookupText.dCjPZVdbcq(unchecked(-239529113 - -1782837388) ^ 1543315237)));
			SetVersion((string)registryKey2.GetValue(StringDecryptor.LookupText.dCjPZVdbcq(-365199497 ^ -365206921)));
			SetEdition((string)registryKey2.GetValue(StringDecryptor.LookupText.dCjPZVdbcq(unchecked(-1141817450 - 944240410) ^ -2086054574)));
			SetServerUrl((string)registryKey2.GetValue(StringDecryptor.LookupText.dCjPZVdbcq(1814110495 ^ 1814117447)));
			SetInstallDir((string)registryKey2.GetValue(StringDecryptor.LookupText.dCjPZVdbcq(-748422807 ^ -793513441 ^ 63969022)));
			SetTimeoutText((string)registryKey2.GetValue(StringDecryptor.LookupText.dCjPZVdbcq(166069649 ^ 166074415)));
			SetUserCode((string)registryKey2.GetValue(StringDecryptor.LookupText.dCjPZVdbcq(-2116949291 >> 2 ^ -529242301)));
			SetDebugFlag((string)registryKey2.GetValue(StringDecryptor.LookupText.dCjPZVdbcq(-237572032 ^ -237572496)));
			// This is the only value here with a fallback: GetValue returns the second lookup text
			// when the name is absent.
			SetDebugLevelText((string)registryKey2.GetValue(StringDecryptor.LookupText.dCjPZVdbcq(1165622397 ^ 1165615643), StringDecryptor.LookupText.dCjPZVdbcq(115465339 ^ 115459997)));
			int.TryParse(GetTimeoutText(), out _timeout);
			// The prefix depends on whether the edition equals a lookup text. A null edition
			// throws NullReferenceException at this call.
			string pathPrefix = GetEdition().Equals(StringDecryptor.LookupText.dCjPZVdbcq(-748422807 ^ -793513441 ^ 63970052)) ? StringDecryptor.LookupText.dCjPZVdbcq(unchecked(-1374080169 + -746228839) ^ -2120305026) : StringDecryptor.LookupText.dCjPZVdbcq(unchecked(-9369454 + 1231993302) ^ 1222627860);
			// The three paths differ only in the lookup texts placed around the edition and after
			// the version.
			SetPrimaryPath(pathPrefix + GetBasePath() + StringDecryptor.LookupText.dCjPZVdbcq(-1198199420 ^ -1394628178 ^ 340479606) + GetEdition() + StringDecryptor.LookupText.dCjPZVdbcq(166069649 ^ 166073651) + GetVersion() + StringDecryptor.LookupText.dCjPZVdbcq(-890808226 ^ -890812674));
			SetSecondaryPath(pathPrefix + GetBasePath() + StringDecryptor.LookupText.dCjPZVdbcq(2089886656 ^ 2089888156) + GetEdition() + StringDecryptor.LookupText.dCjPZVdbcq(unchecked(-1795428968 + -815352161) ^ 1684190357) + GetVersion() + StringDecryptor.LookupText.dCjPZVdbcq(245902791 ^ 245904169));
			SetTertiaryPath(pathPrefix + GetBasePath() + StringDecryptor.LookupText.dCjPZVdbcq(1379086670 >> 4 ^ 86194504) + GetEdition() + StringDecryptor.LookupText.dCjPZVdbcq(2002962696 ^ 2002966954) + GetVersion() + StringDecryptor.LookupText.dCjPZVdbcq(~-533997905 ^ 534001216));
			// A second HKLM key supplies the numeric debug flag; name and registryKey2 are reused
			// for it.
			name = StringDecryptor.LookupText.dCjPZVdbcq(-966828824 ^ -966835236);
			registryKey2 = registryKey.OpenSubKey(name, writable: false);
			string debugFlagText = (string)registryKey2.GetValue(StringDecryptor.LookupText.dCjPZVdbcq(-1546160425 ^ 1351023336 ^ -212757689));
			if (string.IsNullOrEmpty(debugFlagText))
			{
				debugFlagText = StringDecryptor.LookupText.dCjPZVdbcq(209461609 ^ 209469177);
			}
			Settings.DebugLevel debuglevel = Settings.DebugLevel.off;
			// int.Parse throws FormatException on non-numeric text. That aborts the load before
			// debuglevel is written.
			int debugFlag = int.Parse(debugFlagText);
			// Thresholds: 500 or more gives all, 400 to 499 gives debug, a negative value gives
			// off, and 0 to 399 gives info. For example, 450 gives debug, 100 gives info and -1
			// gives off.
			debuglevel = ((debugFlag >= 500) ? Settings.DebugLevel.all : ((debugFlag >= 400) ? Settings.DebugLevel.debug : ((debugFlag < 0) ? Settings.DebugLevel.off : Settings.DebugLevel.info)));
			// When this load was started from Settings.Instance, _instance there is already set,
			// so this call returns that same object instead of building a new one.
			Settings.Instance.debuglevel = debuglevel;
		}

		public string GetBasePath()
		{
			return _basePath;
		}

		private void SetBasePath(string e)
		{
			_basePath = e;
		}

		public string GetVersion()
		{
			return _version;
		}

		private void SetVersion(string e)
		{
			_version = e;
		}

		public string GetEdition()
		{
			return _edition;
		}

		private void SetEdition(string e)
		{
			_edition = e;
		}

		public string GetServerUrl()
		{
			return _serverUrl;
		}

		private void SetServerUrl(string e)
		{
			_serverUrl = e;
		}

		public string GetInstallDir()
		{
			return _installDir;
		}

		private void SetInstallDir(string e)
		{
			_installDir = e;
		}

		public string GetTimeoutText()
		{
			return _timeoutText;
		}

		private void SetTimeoutText(string e)
		{
			_timeoutText = e;
		}

		public string GetUserCode()
		{
			return _userCode;
		}

		private void SetUserCode(string e)
		{
			_userCode = e;
		}

		public string GetDebugFlag()
		{
			return _debugFlag;
		}

		private void SetDebugFlag(string e)
		{
			_debugFlag = e;
		}

		public string GetDebugLevelText()
		{
			return _debugLevelText;
		}

		private void SetDebugLevelText(string e)
		{
			_debugLevelText = e;
		}

		/// <summary>
		/// Uses the raw debug-flag text from the first key, not the numeric flag from the second
		/// key that sets Settings.debuglevel.
		/// </summary>
		public bool IsDebugEnabled()
		{
			return GenericUtils.StrToYesNo(GetDebugFlag(), false);
		}

		public string GetMillenetFolder()
		{
			// The result is cached after the first non-empty read, without a lock. An empty result
			// is not cached, so the registry is read again on the next call.
			if (string.IsNullOrEmpty(_millenetFolder))
			{
				RegistryKey registryKey = Registry.LocalMachine;
				string name = StringDecryptor.LookupText.dCjPZVdbcq(-1063461421 ^ -1063464035);
				// A missing key makes OpenSubKey return null, and this GetValue then throws
				// NullReferenceException.
				object value = registryKey.OpenSubKey(name, writable: false).GetValue(StringDecryptor.LookupText.dCjPZVdbcq(1897402350 << 6 ^ 1174664530));
				_millenetFolder = (string)value;
				// The value is cut just before the first occurrence of a lookup text. If that text
				// is absent, IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
				int length = _millenetFolder.IndexOf(StringDecryptor.LookupText.dCjPZVdbcq(-1843320482 ^ -1843320960));
				_millenetFolder = _millenetFolder.Substring(0, length);
			}
			return _millenetFolder;
		}

		public string GetLicense()
		{
			return _license;
		}

		/// <summary>
		/// License and signature are never loaded from the registry; they hold whatever callers set
		/// and are null until then.
		/// </summary>
		public void SetLicense(string e)
		{
			_license = e;
		}

		public string GetSignature()
		{
			return _signature;
		}

		public void SetSignature(string e)
		{
			_signature = e;
		}

		/// <summary>
		/// The static constructor creates the lock object before any static member, including
		/// GetInstance, can run.
		/// </summary>
		static RegistryReader()
		{
			_syncobj = new object();
		}
	}
}
