/*
 * Collects helpers for a connector. They read on/off switches and a test host from one
 * machine-wide registry key, edit XML documents through slash-separated paths, wrap Newtonsoft
 * JSON, find the application folder, and pick certificates from a local folder, the current-user
 * personal store or a selection dialog. The registry readers open the same key on every call and
 * turn any error into false or an empty string. GetServiceUri reads an endpoint address from a
 * mapped config file and passes it to GetEndpointUrl, which checks RegistryTestHost before filling
 * in the province placeholder. The PIN setters share one sequence: silently acquire a provider
 * context on the certificate's key container, set the key-exchange PIN, then attach that provider
 * handle to the certificate.
 */
namespace PridaLix.ServiceConnector
{
	using Microsoft.Win32;
	using Newtonsoft.Json;
	using System;
	using System.Configuration;
	using System.IO;
	using System.ServiceModel;
	using System.ServiceModel.Configuration;
	using System.Text;
	using System.Windows.Forms;
	using System.Xml;
	using System.Runtime.InteropServices;

	using X509Certificate2 = System.Security.Cryptography.X509Certificates.X509Certificate2;
	using X509Certificate2UI = System.Security.Cryptography.X509Certificates.X509Certificate2UI;
	using X509FindType = System.Security.Cryptography.X509Certificates.X509FindType;
	using X509KeyUsageFlags = System.Security.Cryptography.X509Certificates.X509KeyUsageFlags;
	using X509Store = System.Security.Cryptography.X509Certificates.X509Store;
	using X509Certificate2Collection = System.Security.Cryptography.X509Certificates.X509Certificate2Collection;
	using X509Certificate2Enumerator = System.Security.Cryptography.X509Certificates.X509Certificate2Enumerator;
	using OpenFlags = System.Security.Cryptography.X509Certificates.OpenFlags;
	using StoreName = System.Security.Cryptography.X509Certificates.StoreName;
	using StoreLocation = System.Security.Cryptography.X509Certificates.StoreLocation;
	using X509SelectionFlag = System.Security.Cryptography.X509Certificates.X509SelectionFlag;
	using System.Reflection;

	internal class Utility
	{
		/// <summary>
		/// Chooses the key-usage filter and the prompt used by GetCertificateWithGui; a null value
		/// there means no filter at all.
		/// </summary>
		public enum enTipoCertificato
		{
			FirmaDigitale = 0,
			Autenticazione = 1,
		}

		/// <summary>
		/// Cache for AppPath. Once it holds a non-empty value, later calls return it without
		/// touching the registry or the file system again.
		/// </summary>
		private static string pathFromRegistry;

		internal static bool IsGateDevelopLogging()
		{
			string subKeyName = @"SOFTWARE\Elvetia-Teltaza\mw_gate";
			try
			{
				using (var key = Registry.LocalMachine.OpenSubKey(subKeyName))
				{
					// A missing key or value gives null, which never equals the string, so the
					// result is false. The comparison is case-sensitive, so "Yes" also gives
					// false.
					return key?.GetValue("develop_log")?.ToString() == "yes";
				}
			}
			catch (Exception e)
			{
				// Any failure to open or read the key, such as missing permission, is reported as
				// logging being off.
				return false;
			}
		}

		/// <summary>
		/// Splits elementName at its last '/' into a parent path and a node name, makes sure the
		/// parent exists, and appends the child if it is missing. It then assigns InnerXml, so
		/// elementValue is parsed as markup rather than stored as text. Example: "a/b/c" gives
		/// parent "a/b" and node "c".
		/// </summary>
		public static System.Xml.XmlDocument SetXmlValue(XmlDocument xd, XmlNamespaceManager nsXml, string elementName, string elementValue)
		{
			try
			{
				string nodeName;
				string path;

				int pos = elementName.LastIndexOf("/");

				if (pos == -1)
				{
					nodeName = elementName;
					path = string.Empty;
				}
				else
				{
					nodeName = elementName.Substring(pos + 1);
					path = elementName.Substring(0, pos);
				}

				XmlNode root = xd.SelectSingleNode(path, nsXml);

				if (root == null)
				{
					// Builds the missing parent by recursing through SetValue, one path level per
					// call, with empty text.
					SetValue(xd, nsXml, path, "");
				}

				root = xd.SelectSingleNode(elementName, nsXml);

				if (root == null)
				{
					root = xd.SelectSingleNode(path, nsXml);

					XmlNode elem = xd.CreateElement(nodeName);

					// InsertAfter with the last child appends the new element at the end; when the
					// parent has no children, LastChild is null and the element is inserted as the
					// only child.
					root.InsertAfter(elem, root.LastChild);
				}

				// Markup in elementValue becomes child nodes. Malformed markup raises an
				// XmlException, which leaves through the catch below.
				xd.SelectSingleNode(elementName, nsXml).InnerXml = elementValue;
			}
			catch (Exception e)
			{
				throw e;
			}

			return xd;
		}

		public static XmlDocument SetValue(XmlDocument xd, XmlNamespaceManager nsXml, string elementName, string elementValue)
		{
			try
			{
				string nodeName;
				string path;

				int pos = elementName.LastIndexOf("/");

				if (pos == -1)
				{
					nodeName = elementName;
					path = string.Empty;
				}
				else
				{
					nodeName = elementName.Substring(pos + 1);
					path = elementName.Substring(0, pos);
				}

				XmlNode root = xd.SelectSingleNode(path, nsXml);

				if (root == null)
				{
					// Recursion creates each missing ancestor with empty text, so deep paths such
					// as "a/b/c/d" are built from the top down.
					SetValue(xd, nsXml, path, "");
				}


				// Element branch below; otherwise the parent is cast to XmlElement and the
				// attribute is set with the "@" removed, overwriting any earlier value.
				if (!nodeName.StartsWith("@"))
				{
					root = xd.SelectSingleNode(elementName, nsXml);

					if (root == null)
					{
						root = xd.SelectSingleNode(path, nsXml);

						XmlNode elem = xd.CreateElement(nodeName);

						root.InsertAfter(elem, root.LastChild);
					}

					// InnerText replaces every existing child of the node with a single text node.
					xd.SelectSingleNode(elementName, nsXml).InnerText = elementValue;
				}
				else
				{
					((XmlElement)xd.SelectSingleNode(path, nsXml)).SetAttribute(nodeName.Substring(1), elementValue);
				}
			}
			catch (Exception e)
			{
				throw e;
			}

			return xd;
		}

		#region Serialize/Deserialize using Newtonsoft.Json

		/// <summary>
		/// Serializes an object to JSON string.
		/// </summary>
		public static string SerializeObjectToJson(object obj)
		{
			// Uses JsonConvert's default settings; the Deserialize counterpart below does the
			// same, so both sides use the same conventions.
			return JsonConvert.SerializeObject(obj);
		}

		/// <summary>
		/// Deserializes a JSON string to an object.
		/// </summary>
		public static T DeserializeObjectFromJson<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json);
		}
		#endregion

		/// <summary>
		/// Looks for a folder in this order: the cached value, then the Path value of an App Paths
		/// registry entry, then the AppDomain base directory. A registry folder that does not exist
		/// on disk is discarded, so the base directory is used instead.
		/// </summary>
		internal static string AppPath()
		{
			if (!string.IsNullOrEmpty(pathFromRegistry))
				return pathFromRegistry;
			// Prima registry
			try
			{
				RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\MILLEWIN.EXE");
				if (key != null)
				{
					string pathkey = (string)key.GetValue("Path");
					if (!string.IsNullOrWhiteSpace(pathkey))
					{
						// Keeps only the first entry of a ';'-separated list. Example: "C:\x;C:\y"
						// becomes "C:\x".
						pathFromRegistry = pathkey.Contains(";") ? pathkey.Substring(0, pathkey.IndexOf(";")) : pathkey;
					}
				}
				// Fine prima registry
				if (!string.IsNullOrWhiteSpace(pathFromRegistry) && !Directory.Exists(pathFromRegistry))
					pathFromRegistry = null;
			}
			catch(Exception)
			{ }
			// Solo se il path non arriva dal registro prendo la dyrectory corrente
			try 
			{ 
				// Reached when the registry gave nothing usable or reading it threw. The base
				// directory is also cached, so later calls return it.
				if (string.IsNullOrEmpty(pathFromRegistry))
				pathFromRegistry = AppDomain.CurrentDomain.BaseDirectory;
			}
			catch (Exception)
			{ throw; }

			return pathFromRegistry;
		}

		/// <summary>
		/// Scans the "cert" folder, relative to the current working directory, for .cer files. It
		/// keeps those whose Subject contains the given text (a case-sensitive substring test) and
		/// that are valid right now, then returns the one that expires soonest. Returns null when
		/// the folder is absent or nothing matches.
		/// </summary>
		internal static System.Security.Cryptography.X509Certificates.X509Certificate2 RecuperaCertificatoServizioDaCartella(string subject)
		{
			if (!Directory.Exists("cert"))
				return null;
			string[] certFiles = Directory.GetFiles("cert", "*.cer");
			X509Certificate2 cert = null;
			foreach (string certFile in certFiles)
			{
				try
				{
					X509Certificate2 certToCheck = new X509Certificate2();
					certToCheck.Import(certFile);
					// Non-matching subjects are skipped before the validity checks. A file that
					// fails to import is skipped silently by the empty catch.
					if (!certToCheck.Subject.Contains(subject))
						continue;

					if (certToCheck.NotAfter.CompareTo(DateTime.Now) < 0)
						continue;

					if (certToCheck.NotBefore.CompareTo(DateTime.Now) > 0)
						continue;

					if (cert == null)
					{
						cert = certToCheck;
					}
					else
					{
						// The candidate replaces the current pick when the pick has more minutes
						// left. Example: 30 days against 10 days keeps the 10-day certificate. On
						// a tie, the file found first stays.
						if (cert.NotAfter.Subtract(DateTime.Now).TotalMinutes > certToCheck.NotAfter.Subtract(DateTime.Now).TotalMinutes)
							cert = certToCheck;
					}
				}
				catch (Exception e)
				{

				}
			}
			return cert;
		}

		/// <summary>
		/// Reads the "debug" value and compares it to "yes" ignoring case. A missing key or value
		/// throws inside the try, so the result is false. The key is requested with write access,
		/// so an account that may only read it also gets false.
		/// </summary>
		public static bool IsGateDebugging()
		{
			//apro la chiave
			string subKeyName = @"SOFTWARE\Elvetia-Teltaza\mw_gate"; //MILLEWIN - percorso per la chiave per Windows XP

			try
			{
				RegistryKey chiave = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKeyName, true);

				string retValue = chiave.GetValue("debug").ToString();
				if (!string.IsNullOrEmpty(retValue) && retValue.ToLower().Equals("yes"))
					return true;
				else
					return false;

			}
			catch (Exception e)
			{
				return false;
			}
		}

		/// <summary>
		/// Only the exact string "1" enables it. The key is opened read-only, outside the try.
		/// A missing key or value gives false.
		/// </summary>
		internal static bool UseSelfSignedCertificate()
		{
			string subKeyName = @"SOFTWARE\Elvetia-Teltaza\mw_gate";
			RegistryKey chiave = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKeyName);
			try
			{
				try
				{
					var useSelfsigned = chiave.GetValue("SIST_self_signed_certificate").ToString();
					if (useSelfsigned == "1")
						return true;
				}
				catch (Exception e)
				{

				}
				return false;
			}
			catch (Exception e)
			{
				return false;
			}
		}

		/// <summary>
		/// Same pattern as UseSelfSignedCertificate, but the "SIST_Firma_Sessione_Persistente"
		/// value is compared to "yes" ignoring case. A missing key or value leads to a caught
		/// NullReferenceException and the result false.
		/// </summary>
		internal static bool UsePersistentSessionForSign()
		{
			string subKeyName = @"SOFTWARE\Elvetia-Teltaza\mw_gate";
			RegistryKey chiave = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKeyName);
			try
			{
				try
				{
					var useSelfsigned = chiave.GetValue("SIST_Firma_Sessione_Persistente").ToString();
					if (useSelfsigned.ToLower() == "yes")
						return true;
				}
				catch (Exception e)
				{

				}
				return false;
			}
			catch (Exception e)
			{
				return false;
			}
		}

		/// <summary>
		/// Same pattern for "SIST_Firma_Con_SetPinForPrivateKey": "yes" in any case gives true, and
		/// anything else or a read error gives false.
		/// </summary>
		internal static bool UseSetPinForPrivateKeyForSign()
		{
			string subKeyName = @"SOFTWARE\Elvetia-Teltaza\mw_gate";
			RegistryKey chiave = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKeyName);
			try
			{
				try
				{
					var retVal = chiave.GetValue("SIST_Firma_Con_SetPinForPrivateKey").ToString();
					if (retVal.ToLower() == "yes")
						return true;
				}
				catch (Exception e)
				{

				}
				return false;
			}
			catch (Exception e)
			{
				return false;
			}
		}

		/// <summary>
		/// Same pattern for "SIST_Firma_Mutex": "yes" in any case gives true, and anything else or
		/// a read error gives false.
		/// </summary>
		internal static bool UseSignWithMutex()
		{
			string subKeyName = @"SOFTWARE\Elvetia-Teltaza\mw_gate";
			RegistryKey chiave = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKeyName);
			try
			{
				try
				{
					var retVal = chiave.GetValue("SIST_Firma_Mutex").ToString();
					if (retVal.ToLower() == "yes")
						return true;
				}
				catch (Exception e)
				{

				}
				return false;
			}
			catch (Exception e)
			{
				return false;
			}
		}

		/// <summary>
		/// Same pattern for "SIST_Direct": "yes" in any case gives true, and anything else or a
		/// read error gives false.
		/// </summary>
		internal static bool CallSistDirect()
		{
			string subKeyName = @"SOFTWARE\Elvetia-Teltaza\mw_gate";
			RegistryKey chiave = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKeyName);
			try
			{
				try
				{
					var retVal = chiave.GetValue("SIST_Direct").ToString();
					if (retVal.ToLower() == "yes")
						return true;
				}
				catch (Exception e)
				{

				}
				return false;
			}
			catch (Exception e)
			{
				return false;
			}
		}

		/// <summary>
		/// Opens configPath as an exe configuration file and builds a channel factory for the
		/// "CVPPort" endpoint only to read its address. The factory is disposed once the address is
		/// read, and the address is then rewritten by GetEndpointUrl.
		/// </summary>
		internal static Uri GetServiceUri(string configPath, string provinciaAsl)
		{
			var configMap = new ExeConfigurationFileMap { ExeConfigFilename = configPath };
			var configuration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);

			Uri retval;

			using (ConfigurationChannelFactory<CVPServiceDemat.CVP> factory = new ConfigurationChannelFactory<CVPServiceDemat.CVP>("CVPPort", configuration, null))
			{
				retval = new Uri(GetEndpointUrl(factory.Endpoint.Address.Uri.ToString(), provinciaAsl));
			}

			return retval;
		}

		public static string GetEndpointUrl(string url, string provASL)
		{
			string cvpUri = url;

			var testhost = RegistryTestHost();
			//se  è stato impostato un host di test allora lo uso
			if (!string.IsNullOrEmpty(testhost))
			{
				Uri uri = new Uri(cvpUri);
				string host = uri.Host;

				// String.Replace also changes any matching text elsewhere in the URL, not only the
				// host part.
				cvpUri = cvpUri.Replace(host, testhost);
				if (cvpUri.Contains("NSSN"))
				{
					cvpUri = cvpUri.Replace("asl_siglaASL_", "aslba_test");
					cvpUri = cvpUri.Replace("8080", "8181");
				}
			}

			// Without a test host, only the placeholder changes. Example: "/svc_siglaASL_" with
			// provASL "BA" becomes "/svcba".
			cvpUri = cvpUri.Replace("_siglaASL_", provASL.ToLower());
			return cvpUri;
		}
		/// <summary>
		/// Returns the "SIST_host_address_test" value. If the value is missing, it is created as an
		/// empty string and an empty string is returned. The word "test" in any case maps to a
		/// built-in test gateway host. A missing key or a failure to open it with write access ends
		/// in the outer catch and an empty string.
		/// </summary>
		private static string RegistryTestHost()
		{
			string subKeyName = @"SOFTWARE\Elvetia-Teltaza\mw_gate";
			RegistryKey chiave;
			try
			{
				chiave = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKeyName, true);
				var retVal = string.Empty;
				try
				{
					retVal = chiave.GetValue("SIST_host_address_test").ToString();
				}
				catch (Exception e)
				{
					chiave.SetValue("SIST_host_address_test", "");
				}
				if (retVal.ToLower() == "test")
					retVal = "gateway-test.example";
				return retVal;
			}
			catch (Exception e)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Shows the authentication picker, then the signing picker, and writes each serial number
		/// to NORVATEC\SIST\&lt;CodiceFiscaleOperatore&gt;_aut.tmp and _firma.tmp under the current
		/// directory, overwriting earlier files. Cancelling either picker leaves a null certificate
		/// and the write throws. Whenever the method returns, the result is true.
		/// </summary>
		public static bool ImpostaCertificati(string CodiceFiscaleOperatore)
		{
			// The authentication picker is shown first and the signing picker second. Both dialogs
			// are modal.
			X509Certificate2 aut = GetCertificateWithGui(enTipoCertificato.Autenticazione);

			X509Certificate2 firma = GetCertificateWithGui(enTipoCertificato.FirmaDigitale);

			// CreateDirectory does nothing when the folder already exists. The path is relative to
			// the current working directory.
			Directory.CreateDirectory(@"NORVATEC\SIST\");

			File.WriteAllText(@"NORVATEC\SIST\" + CodiceFiscaleOperatore + "_aut.tmp", aut.SerialNumber);
			File.WriteAllText(@"NORVATEC\SIST\" + CodiceFiscaleOperatore + "_firma.tmp", firma.SerialNumber);

			return true;
		}

		/// <summary>
		/// Searches the current user's personal store by serial number. validOnly is false, so
		/// expired or untrusted certificates also match. Returns the first match, or null when
		/// there is none.
		/// </summary>
		internal static X509Certificate2 GetCertificateWithSerialNumber(string SerialNumber)
		{
			X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			store.Open(OpenFlags.ReadOnly);

			X509Certificate2Collection certificati = store.Certificates.Find(X509FindType.FindBySerialNumber, SerialNumber, false);

			X509Certificate2 certificato = null;
			if (certificati.Count > 0)
			{
				X509Certificate2Enumerator enumerator = certificati.GetEnumerator();
				enumerator.MoveNext();
				certificato = enumerator.Current;
			}
			// Closing the store does not invalidate the certificate object already taken from the
			// collection.
			store.Close();

			return certificato;
		}

		/// <summary>
		/// With a value, the list is narrowed by key usage: Autenticazione requires
		/// DigitalSignature, and any other value requires NonRepudiation. With null, every
		/// certificate in the store is offered. Cancelling the dialog gives an empty selection and
		/// a null result.
		/// </summary>
		internal static X509Certificate2 GetCertificateWithGui(enTipoCertificato? tipoCertificato)
		{
			string prompt = "Seleziona un certificato";
			X509KeyUsageFlags keyUsageFlags;
			X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			store.Open(OpenFlags.ReadOnly);

			X509Certificate2 certificato = null;

			X509Certificate2Collection certificati = store.Certificates;


			if (tipoCertificato.HasValue)
			{
				if (tipoCertificato == enTipoCertificato.Autenticazione)
				{
					keyUsageFlags = X509KeyUsageFlags.DigitalSignature;
					prompt = "Seleziona il certificato di autenticazione (Integrazione PridaLix)";
				}
				else
				{
					keyUsageFlags = X509KeyUsageFlags.NonRepudiation;
					prompt = "Seleziona il certificato di firma (Integrazione PridaLix)";
				}
				// validOnly is false here as well, so expired certificates still appear in the
				// picker.
				certificati = store.Certificates.Find(X509FindType.FindByKeyUsage, keyUsageFlags, false);
			}

			X509Certificate2Collection scelto = X509Certificate2UI.SelectFromCollection(certificati, "Certificati", prompt, X509SelectionFlag.SingleSelection);
			if (scelto.Count > 0)
			{
				X509Certificate2Enumerator enumerator = scelto.GetEnumerator();
				enumerator.MoveNext();
				certificato = enumerator.Current;
			}
			store.Close();

			return certificato;
		}

	}

	public static class X509Certificate2Extension
	{ // Serve per impostare la pin di accesso

		public const uint PROV_RSA_FULL = 0x00000001;
		public const uint CRYPT_SILENT = 0x00000040;
		public const uint PP_KEYEXCHANGE_PIN = 0x00000020;

		[System.Runtime.InteropServices.DllImport(@"advapi32.dll", SetLastError = true)]
		public static extern bool CryptAcquireContext(ref IntPtr hProv, string pszContainer, string pszProvider, uint dwProvType, uint dwFlags);

		[System.Runtime.InteropServices.DllImport(@"advapi32.dll", SetLastError = true)]
		public static extern bool CryptSetProvParam(IntPtr hProv, uint dwParam, byte[] pbData, uint dwFlags);

		[System.Runtime.InteropServices.DllImport(@"advapi32.dll", SetLastError = true)]
		public static extern bool CryptReleaseContext(IntPtr hProv, uint dwFlags);

		/// <summary>
		/// Performs the same three native steps as SetPinForPrivateKey_old. The one difference is
		/// the KeepAcrossInvocations flag passed when attaching the provider handle to the
		/// certificate, where the other variants pass None. The private key must be an
		/// RSACryptoServiceProvider; any other key type fails the cast.
		/// </summary>
		public static void SetPinForPrivateKey_norlebex(this System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, string pin)
		{
			try
			{
				if (certificate == null)
				{
					throw new ArgumentNullException("certificate");
				}

				var key = (System.Security.Cryptography.RSACryptoServiceProvider)certificate.PrivateKey;

				IntPtr providerHandle = IntPtr.Zero;
				// The PIN is encoded as ASCII bytes, and the resize adds one zero byte as a
				// terminator. Example: "1234" becomes five bytes, the last one 0.
				byte[] pinBuffer = System.Text.Encoding.ASCII.GetBytes(pin);
				Array.Resize(ref pinBuffer, pinBuffer.Length + 1);

				SafeNativeMethods.Execute(() => SafeNativeMethods.CryptAcquireContext(
					ref providerHandle,
					key.CspKeyContainerInfo.KeyContainerName,
					key.CspKeyContainerInfo.ProviderName,
					key.CspKeyContainerInfo.ProviderType,
					SafeNativeMethods.CryptContextFlags.Silent));

				SafeNativeMethods.Execute(() => SafeNativeMethods.CryptSetProvParam(
					providerHandle,
					SafeNativeMethods.CryptParameter.KeyExchangePin,
					pinBuffer,
					/* dwFlags */ 0));

				SafeNativeMethods.Execute(() => SafeNativeMethods.CertSetCertificateContextProperty(
					certificate.Handle,
					SafeNativeMethods.CertificateProperty.CryptoProviderHandle,
					(uint)SafeNativeMethods.ProviderCertificateFlags.KeepAcrossInvocations,
					providerHandle));
			}
			catch (Exception e)
			{
				// A bare throw rethrows the original exception with its stack trace intact.
				throw;
			}
		}

		/// <summary>
		/// Runs the same steps as SetPinForPrivateKey_norlebex with no extra certificate-property flag,
		/// and logs the message before rethrowing.
		/// </summary>
		public static void SetPinForPrivateKey_old(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, string pin)
		{
			try
			{
				if (certificate == null)
				{
					throw new ArgumentNullException("certificate");
				}

				var key = (System.Security.Cryptography.RSACryptoServiceProvider)certificate.PrivateKey;

				IntPtr providerHandle = IntPtr.Zero;
				byte[] pinBuffer = System.Text.Encoding.ASCII.GetBytes(pin);
				Array.Resize(ref pinBuffer, pinBuffer.Length + 1);

				SafeNativeMethods.Execute(() => SafeNativeMethods.CryptAcquireContext(
					ref providerHandle,
					key.CspKeyContainerInfo.KeyContainerName,
					key.CspKeyContainerInfo.ProviderName,
					key.CspKeyContainerInfo.ProviderType,
					SafeNativeMethods.CryptContextFlags.Silent));

				SafeNativeMethods.Execute(() => SafeNativeMethods.CryptSetProvParam(
					providerHandle,
					SafeNativeMethods.CryptParameter.KeyExchangePin,
					pinBuffer,
					/* dwFlags */ 0));

				SafeNativeMethods.Execute(() => SafeNativeMethods.CertSetCertificateContextProperty(
					certificate.Handle,
					SafeNativeMethods.CertificateProperty.CryptoProviderHandle,
					(uint)SafeNativeMethods.ProviderCertificateFlags.None,
					providerHandle));
			}
			catch (Exception e)
			{
				Logger.LogResponse(e.Message, MethodBase.GetCurrentMethod().Name);
				throw;
			}
		}

		/// <summary>
		/// The public extension entry point always takes the _old path, so the flag is None and
		/// failures are logged before being rethrown.
		/// </summary>
		public static void SetPinForPrivateKey(this X509Certificate2 cert, string pin)
		{
			SetPinForPrivateKey_old(cert, pin);
		}

		/// <summary>
		/// providerHandle is passed by value. CryptAcquireContext overwrites the local copy, and
		/// the newly acquired handle is returned, so the caller holds it. Nothing is caught or
		/// logged here; a null certificate or a failing native call propagates directly to the
		/// caller.
		/// </summary>
		public static IntPtr SetPinForPrivateKey_2024(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, string pin,
														IntPtr providerHandle)
		{
			if (certificate == null)
			{
				throw new ArgumentNullException("certificate");
			}

			var key = (System.Security.Cryptography.RSACryptoServiceProvider)certificate.PrivateKey;

			byte[] pinBuffer = System.Text.Encoding.ASCII.GetBytes(pin);
			Array.Resize(ref pinBuffer, pinBuffer.Length + 1);

			SafeNativeMethods.Execute(() => SafeNativeMethods.CryptAcquireContext(
				ref providerHandle,
				key.CspKeyContainerInfo.KeyContainerName,
				key.CspKeyContainerInfo.ProviderName,
				key.CspKeyContainerInfo.ProviderType,
				SafeNativeMethods.CryptContextFlags.Silent));

			SafeNativeMethods.Execute(() => SafeNativeMethods.CryptSetProvParam(
				providerHandle,
				SafeNativeMethods.CryptParameter.KeyExchangePin,
				pinBuffer,
				/* dwFlags */ 0));

			SafeNativeMethods.Execute(() => SafeNativeMethods.CertSetCertificateContextProperty(
				certificate.Handle,
				SafeNativeMethods.CertificateProperty.CryptoProviderHandle,
				(uint)SafeNativeMethods.ProviderCertificateFlags.None,
				providerHandle));

			return providerHandle;
		}

	}

	/// <summary>
	/// Acquires a context on the certificate's provider name with no container and provider type 1,
	/// then sets the key-exchange PIN. The PIN is marshaled as an ANSI string, which the marshaler
	/// terminates with a zero. The handle is not attached to the certificate. Either failed call
	/// throws InvalidOperationException.
	/// </summary>
	public class SmartCardPinSetter
	{
		private const uint PP_KEYEXCHANGE_PIN = 0x00000020;
		private const uint CRYPTPROV = 0x00000001;

		[DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern bool CryptSetProvParam(IntPtr hProv, uint dwParam, [MarshalAs(UnmanagedType.LPStr)] string pbData, uint dwFlags);

		[DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern bool CryptAcquireContext(out IntPtr phProv, string pszContainer, string pszProvider, uint dwProvType, uint dwFlags);

		public static void SetPin(X509Certificate2 certificate, string pin)
		{
			IntPtr hCryptProv = IntPtr.Zero;
			if (CryptAcquireContext(out hCryptProv, null, ((System.Security.Cryptography.RSACryptoServiceProvider)certificate.PrivateKey).CspKeyContainerInfo.ProviderName, CRYPTPROV, 0))
			{
				if (!CryptSetProvParam(hCryptProv, PP_KEYEXCHANGE_PIN, pin, 0))
				{
					throw new InvalidOperationException("Impossibile impostare il PIN per il provider.");
				}
			}
			else
			{
				throw new InvalidOperationException("Impossibile acquisire il contesto del provider.");
			}
		}
	}

	/// <summary>
	/// Supplies the stored PIN as UTF-8 bytes whenever a token PIN is requested. Every per-key PIN
	/// request is cancelled, after a message is printed to the console.
	/// </summary>
	internal class MyPinProvider : Net.Pkcs11Interop.X509Store.IPinProvider
	{
		public string Pin { get; }

		public MyPinProvider(string pin)
		{
			Pin = pin;
		}

		public Net.Pkcs11Interop.X509Store.GetPinResult GetTokenPin(Net.Pkcs11Interop.X509Store.Pkcs11X509StoreInfo storeInfo, Net.Pkcs11Interop.X509Store.Pkcs11SlotInfo slotInfo, Net.Pkcs11Interop.X509Store.Pkcs11TokenInfo tokenInfo)
		{
			return new Net.Pkcs11Interop.X509Store.GetPinResult(
				cancel: false,
				pin: System.Text.Encoding.UTF8.GetBytes(this.Pin));  // Return correct PIN from user
		}

		public Net.Pkcs11Interop.X509Store.GetPinResult GetKeyPin(Net.Pkcs11Interop.X509Store.Pkcs11X509StoreInfo storeInfo, Net.Pkcs11Interop.X509Store.Pkcs11SlotInfo slotInfo, Net.Pkcs11Interop.X509Store.Pkcs11TokenInfo tokenInfo, Net.Pkcs11Interop.X509Store.Pkcs11X509CertificateInfo certificateInfo)
		{
			Console.WriteLine("Cancelling request for key PIN...");
			return new Net.Pkcs11Interop.X509Store.GetPinResult(
				cancel: true);  // Cancel request for key PIN
		}
	}

}

namespace PridaLix.ServiceConnector.Properties
{
	using System;

	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.11.0.0")]
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
	{

		/// <summary>
		/// Synchronized wraps the one shared instance, so reads and writes through Default are
		/// serialized across threads.
		/// </summary>
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}
	}
}
