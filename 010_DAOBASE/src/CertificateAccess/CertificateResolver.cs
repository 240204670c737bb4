/*
 * Loads X509 certificates, either from files resolved against the application base directory or
 * from the current user's personal store by serial number. The region and nation overloads only
 * forward to the two getResourceForAsl overloads, which log a warning and return null when the
 * file is absent. A static logger, assigned in the static constructor, records each lookup
 * outcome.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using log4net;
using Elvetia.Millewin.Contract;

namespace CertificateAccess
{
	internal class CertificateResolver : Elvetia.Millewin.Contract.ICertificateManager
	{
		/// <summary>
		/// Shared by every instance and assigned once by the static constructor, so no method sees
		/// it null.
		/// </summary>
		private static log4net.ILog logger;

		public X509Certificate2 getResourceForRegion(string certificateFile, string password)
		{
			// Three arguments select the overload that opens the file without a password, so this
			// password is not used for loading.
			return getResourceForAsl(certificateFile, password, null);
		}

		public X509Certificate2 getResourceForRegion(string certificateFile, string password, string regionCode)
		{
			// Routes to the four-argument overload, which opens the file with the password and
			// key-storage flags.
			return getResourceForAsl(certificateFile, password, regionCode, null);
		}

		public X509Certificate2 getResourceForNation(string certificateFile)
		{
			return getResourceForAsl(certificateFile, null, null);
		}

		public X509Certificate2 getResourceForNation(string certificateFile, string password)
		{
			return getResourceForAsl(certificateFile, password, null, null);
		}

		public X509Certificate2 getResourceForAsl(string certificateFile, string password, string regionCode)
		{
			// Relative names resolve under the base directory; if certificateFile is already
			// rooted, Path.Combine returns it unchanged.
			string text = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, certificateFile);
			if (!System.IO.File.Exists(text))
			{
				logger.Warn((object)(LyW2sCNW2JsENCwGpqW.hkKjfUNxfmAYBkWJf2W.c5vi2D50N3(558412480 + -448497333 ^ 109914889) + text));
				return null;
			}
			// Opened with no password and default key storage.
			return new X509Certificate2(text);
		}

		public X509Certificate2 getResourceForAsl(string certificateFile, string password, string regionCode, string aslCode)
		{
			string text = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, certificateFile);
			if (!System.IO.File.Exists(text))
			{
				logger.Warn((object)(LyW2sCNW2JsENCwGpqW.hkKjfUNxfmAYBkWJf2W.c5vi2D50N3(-692200835 ^ -692200065) + text));
				return null;
			}
			// Keys go to the machine key set, persisted and exportable; a wrong password makes the
			// constructor throw rather than return null.
			return new X509Certificate2(text, password, X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable);
		}

		public bool remove(string certificateFile, string password, string regionCode)
		{
			return true;
		}

		public bool AddCertificate(string certificateFile, string password, string regionCode, X509Certificate2 certificate, bool replace = false)
		{
			return true;
		}

		public X509Certificate2 getResourceFromStore(string serialNumber, bool forceReload = false)
		{
			return FindCertificateBySerial(serialNumber);
		}

		public X509Certificate2 FindCertificateBySerial(string serialNumber)
		{
			X509Store x509Store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			x509Store.Open(OpenFlags.ReadOnly);
			// With validOnly false, expired or untrusted certificates still match.
			X509Certificate2Collection x509Certificate2Collection = x509Store.Certificates.Find(X509FindType.FindBySerialNumber, serialNumber, validOnly: false);
			X509Certificate2 x509Certificate = null;
			if (x509Certificate2Collection.Count > 0)
			{
				X509Certificate2Enumerator enumerator = x509Certificate2Collection.GetEnumerator();
				enumerator.MoveNext();
				// If several certificates share the serial, only the first enumerated is returned.
				x509Certificate = enumerator.Current;
				logger.Info((object)(LyW2sCNW2JsENCwGpqW.hkKjfUNxfmAYBkWJf2W.c5vi2D50N3(404610388 ^ 404609648) + x509Certificate.SerialNumber + LyW2sCNW2JsENCwGpqW.hkKjfUNxfmAYBkWJf2W.c5vi2D50N3(-963293153 ^ -963291349) + x509Certificate.FriendlyName));
			}
			else
			{
				logger.Warn((object)(LyW2sCNW2JsENCwGpqW.hkKjfUNxfmAYBkWJf2W.c5vi2D50N3(-1012755865 >> 3 ^ -126593674) + serialNumber));
			}
			x509Store.Close();
			// Null when no certificate matched.
			return x509Certificate;
		}

		static CertificateResolver()
		{
			logger = LogManager.GetLogger(typeof(CertificateResolver));
		}
	}
}
