/*
 * Wraps a SOAP certificate service: it builds a client whose security header carries a timestamp
 * and username token, and it runs the password dialog loop (verify, change or reset). It also
 * finds a usable signing certificate, either from the local manager once the server confirms its
 * serial number, or by download, which saves it as a .pfx and adds it to the user store. It keeps
 * an encrypted per-user authentication file and sends messages signed and encrypted with that
 * certificate through a WSE policy. SetLogSource must run first, because the file paths and every
 * service call's request/response logging read the shared static log source and log helper.
 */
using CredentialForms;
using CredentialModels;
using log4net;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Addressing;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security;
using Microsoft.Web.Services3.Security.Tokens;
using Elvetia.Millewin.Contract;
using DRASARIO;
using DRASARIO.QUAVETIA_ampere_services;
using DRASARIO.QUAVETIA_mmg_services;
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml;
using DAO.Millewin;
using TraceExtension;

using Eu.Teltaza.MilleCommons.Utility;

namespace CertificateSigning
{
	internal static partial class MmgServiceHelper
	{
		/// <summary>
		/// Shared by all calls; becomes a folder name in every certificate and authentication path.
		/// While null, string concatenation treats it as empty, so paths come out as
		/// "EST\Sign\\cer\...".
		/// </summary>
		private static string logSource;

		/// <summary>
		/// Used in the finally block of every service call. It stays null until SetLogSource runs,
		/// so a traced call made before then fails while logging.
		/// </summary>
		private static Eu.Teltaza.MilleCommons.Utility.DelegateLogHelper logHelper;

		internal static string GetLogSource()
		{
			return logSource;
		}
		/// <summary>
		/// Sets the source and, in the same step, the log helper looked up for it, so the two never
		/// disagree.
		/// </summary>
		internal static void SetLogSource(string value)
		{
			logSource = value;

			SetLogHelper(DAO.Millewin.DaoTools.GetLogHelper(logSource));
		}

		internal static Eu.Teltaza.MilleCommons.Utility.DelegateLogHelper GetLogHelper()
		{
			return logHelper;
		}

		private static void SetLogHelper(Eu.Teltaza.MilleCommons.Utility.DelegateLogHelper value)
		{
			logHelper = value;
		}

		/// <summary>
		/// Works on a deep clone, so the traced request document is left unchanged, and returns the
		/// clone's inner XML for logging.
		/// </summary>
		private static string MaskPasswords(XmlNode node)
		{
			XmlNode copy = node.CloneNode(true);
			// translate lowercases only the letters P, A, S, W, O, R and D, so element names such
			// as "Password", "PASSWORD", "oldPassword" or "newPassword" all match "password"
			// regardless of case.
			foreach (XmlNode item in copy.SelectNodes(".//*[contains(translate(local-name(), 'PASWORD', 'pasword'), 'password')]"))
			{
				item.InnerText = "***";
			}
			return copy.InnerXml;
		}

		/// <summary>
		/// Builds a client with a 10000 ms timeout and a mustUnderstand security header holding the
		/// given credentials. RequestPassword later changes that header's token in place.
		/// </summary>
		internal static DRASARIO.QUAVETIA_mmg_services.MMGService CreateServiceClient(string url, string userName, string password)
		{
			DRASARIO.QUAVETIA_mmg_services.MMGService mmgService = new DRASARIO.QUAVETIA_mmg_services.MMGService
			{
				Url = url,
				Timeout = 10000
			};
			// mMGService, securitySoapHeader2 and securitySoapHeader3 are aliases of the objects
			// just created, so the assignments below all fill the one header attached at the end.
			DRASARIO.QUAVETIA_mmg_services.MMGService mMGService = mmgService;
			DRASARIO.QUAVETIA_mmg_services.SecuritySoapHeader securitySoapHeader = new DRASARIO.QUAVETIA_mmg_services.SecuritySoapHeader
			{
				MustUnderstand = true
			};
			DRASARIO.QUAVETIA_mmg_services.SecuritySoapHeader securitySoapHeader2 = securitySoapHeader;
			DRASARIO.QUAVETIA_mmg_services.Timestamp timestamp = new DRASARIO.QUAVETIA_mmg_services.Timestamp();
			// The timestamp is fixed when the client is built: Created is now in UTC and Expires
			// is five minutes later, e.g. 10:00:00Z to 10:05:00Z, so it covers only that window.
			DateTime uTCNow = DateTime.UtcNow;
			timestamp.Created = uTCNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
			uTCNow = DateTime.UtcNow;
			uTCNow = uTCNow.AddMinutes(5.0);
			timestamp.Expires = uTCNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
			securitySoapHeader2.Timestamp = timestamp;
			SecuritySoapHeader securitySoapHeader3 = securitySoapHeader;
			DRASARIO.QUAVETIA_mmg_services.UsernameToken token = new DRASARIO.QUAVETIA_mmg_services.UsernameToken
			{
				Username = userName,
				Password = password
			};
			securitySoapHeader3.UsernameToken = token;
			mMGService.SecurityHeader = securitySoapHeader;
			return mMGService;
		}

		/// <summary>
		/// Asks the certificate manager for the resource at EST\Sign\&lt;log
		/// source&gt;\cer\&lt;user&gt;.pfx, e.g. "EST\Sign\X\cer\abc.pfx" on Windows. Any exception
		/// is swallowed and gives null, which GetOrFetchCertificate treats as "no local
		/// certificate".
		/// </summary>
		internal static X509Certificate2 GetCertificateFromManager(string userName, string password, string aslCode, string resourceKey)
		{
			string path = GetRelativePath("cer", userName) + ".pfx";
			X509Certificate2 x509Certificate = null;
			try
			{
				x509Certificate = DAO.Millewin.ManagerProxy.getInstance().CertManager.getResourceForAsl(path, password, aslCode, resourceKey);
			}
			catch (Exception)
			{
			}
			return x509Certificate;
		}

		/// <summary>
		/// Writes the .pfx under the application base directory before importing it. If the
		/// password does not open the data, the import throws with the file already written. The
		/// certificate's key is stored machine-wide, exportable and persisted.
		/// </summary>
		private static void SaveCertificate(string userName, string password, byte[] certificateData)
		{
			string path = GetFullPath("cer", userName) + ".pfx";
			new FileInfo(path).Directory.Create();
			File.WriteAllBytes(path, certificateData);
			X509Store x509Store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			x509Store.Open(OpenFlags.ReadWrite);
			x509Store.Add(new X509Certificate2(certificateData, password, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet));
			x509Store.Close();
		}

		private static string GetRelativePath(string folder, string fileName)
		{
			// Relative to whatever consumer resolves it; GetFullPath anchors the same string at
			// the application base directory.
			return "EST" + Path.DirectorySeparatorChar + "Sign" + Path.DirectorySeparatorChar + GetLogSource() + Path.DirectorySeparatorChar + folder + Path.DirectorySeparatorChar + fileName;
		}

		private static string GetFullPath(string folder, string fileName)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GetRelativePath(folder, fileName));
		}

		/// <summary>
		/// Reads the file written by SaveUserAuthentication at the same path. Returns null when no
		/// file exists; decryption or deserialization errors propagate to the caller.
		/// </summary>
		internal static InfoUserAuthentication LoadUserAuthentication(string userName)
		{
			InfoUserAuthentication result = null;
			string authFilePath = GetFullPath("cer" + Path.DirectorySeparatorChar + "autenticazione_info", userName);
			if (File.Exists(authFilePath))
			{
				result = Crypto.DecryptText(File.ReadAllText(authFilePath), false).Deserialize<InfoUserAuthentication>();
			}
			return result;
		}

		/// <summary>
		/// The password is stored inside the encrypted, serialized record. ExpireDate is local time
		/// plus validityMinutes, e.g. 12:00 plus 30 gives 12:30.
		/// </summary>
		internal static void SaveUserAuthentication(string userName, string password, X509Certificate2 certificate, int validityMinutes)
		{
			string encryptedInfo = Crypto.EncryptText(new InfoUserAuthentication
			{
				UserName = userName,
				Password = password,
				Mittente = userName,
				CertSerialNumber = certificate.SerialNumber,
				CertNotBefore = certificate.NotBefore,
				CertNotAfter = certificate.NotAfter,
				ExpireDate = DateTime.Now.AddMinutes(validityMinutes)
			}.Serialize<InfoUserAuthentication>());
			string authFilePath = GetFullPath("cer" + Path.DirectorySeparatorChar + "autenticazione_info", userName);
			new FileInfo(authFilePath).Directory.Create();
			File.WriteAllText(authFilePath, encryptedInfo);
		}

		/// <summary>
		/// Shows the same dialog again until an exit is reached. It returns the verified password,
		/// the new password after a successful change, or the empty or whitespace input after a
		/// warning. Reset and failed attempts loop back to the dialog.
		/// </summary>
		internal static string RequestPassword(this DRASARIO.QUAVETIA_mmg_services.MMGService service, string userName)
		{
			string password = null;
			PasswordForm dialog = new PasswordForm(userName);
			do
			{
				dialog.ShowDialog();
				// Reset path: asks for confirmation, calls ResetPassword, shows the outcome, and
				// in all cases, including cancel, reopens the dialog without reading a password.
				if (dialog.GetSelectedAction().Equals(PasswordFormAction.Reset))
				{
					if (DialogResult.OK.Equals(MessageBox.Show("Ripristinare la password alle condizioni iniziali ?", "Attenzione", MessageBoxButtons.OKCancel, MessageBoxIcon.Question)))
					{
						if (ResetPassword(service, userName))
						{
							MessageBox.Show("Le credenziali sono state ripristinate ai valori iniziali." + Environment.NewLine + Environment.NewLine + "Avviare nuovamente l'applicazione.", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							continue;
						}
						MessageBox.Show("Errore nella procedura di ripristino delle credenziali.\n\nContattare l'amministratore di sistema.", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						continue;
					}
					continue;
				}
				password = dialog.GetPassword();
				if (string.IsNullOrWhiteSpace(password))
				{
					MessageBox.Show("Valore inserito non valido.\n\nL'applicazione verrà chiusa e dovrà essere riavviata.", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					// Null or blank input ends the loop and is returned as is, so the caller must
					// check for it.
					return password;
				}
				// The header must carry the typed password before the call, because VerifyPassword
				// and ChangePassword authenticate through this header.
				service.SecurityHeader.UsernameToken.Password = password;
				if (dialog.GetSelectedAction().Equals(PasswordFormAction.Verify))
				{
					if (service.VerifyPassword(userName, password))
					{
						return password;
					}
					MessageBox.Show("Password immessa è errata.", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					continue;
				}
				// Any action other than Verify is treated as a password change.
				string newPassword = dialog.GetNewPassword();
				// ChangePassword returns null on every failure, including exceptions it catches
				// itself, so a failed change reopens the dialog.
				byte[] certificateBytes = service.ChangePassword(userName, password, newPassword);
				if (certificateBytes != null)
				{
					// Replaces the token so later calls on this client use the new password. The
					// downloaded .pfx is then saved protected by that same new password.
					service.SecurityHeader.UsernameToken = new DRASARIO.QUAVETIA_mmg_services.UsernameToken
					{
						Username = userName,
						Password = newPassword
					};
					password = newPassword;
					SaveCertificate(userName, password, certificateBytes);
					return password;
				}
			}
			while (true);
		}

		/// <summary>
		/// A local certificate is used only if the server accepts its serial number; otherwise, or
		/// when none exists, a fresh one is downloaded and saved.
		/// </summary>
		internal static X509Certificate2 GetOrFetchCertificate(this DRASARIO.QUAVETIA_mmg_services.MMGService service, string userName, string password, string aslCode, string resourceKey)
		{
			return service.GetValidLocalCertificate(userName, password, aslCode, resourceKey) ?? service.DownloadCertificate(userName, password, aslCode, resourceKey);
		}

		private static X509Certificate2 GetValidLocalCertificate(this DRASARIO.QUAVETIA_mmg_services.MMGService service, string userName, string password, string aslCode, string resourceKey)
		{
			X509Certificate2 x509Certificate = GetCertificateFromManager(userName, password, aslCode, resourceKey);
			if (x509Certificate != null)
			{
				// The serial is a hex string parsed as a signed 64-bit value, e.g. "1A2B" gives
				// 6699. Sixteen hex digits with the high bit set give a negative number, and more
				// than sixteen digits throw OverflowException.
				long serialNumber = Convert.ToInt64(x509Certificate.SerialNumber, 16);
				if (!service.CheckCertificate(userName, serialNumber))
				{
					x509Certificate = null;
				}
			}
			return x509Certificate;
		}

		private static X509Certificate2 DownloadCertificate(this DRASARIO.QUAVETIA_mmg_services.MMGService service, string userName, string password, string aslCode, string resourceKey)
		{
			X509Certificate2 x509Certificate = null;
			// A null result (no certificate, after GetCertificate has shown its error) makes this
			// method return null.
			byte[] certificateBytes = service.GetCertificate(userName);
			if (certificateBytes != null)
			{
				// The password must open the returned PKCS#12 data, or the constructor throws
				// before anything is saved.
				x509Certificate = new X509Certificate2(certificateBytes, password, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
				if (x509Certificate != null)
				{
					SaveCertificate(userName, password, certificateBytes);
				}
			}
			return x509Certificate;
		}

		/// <summary>
		/// Shows the server's error message when the password is invalid. Exceptions are rethrown,
		/// and in every case the finally block logs the traced request with password elements
		/// masked and the raw response XML.
		/// </summary>
		internal static bool VerifyPassword(this DRASARIO.QUAVETIA_mmg_services.MMGService service, string userName, string password)
		{
			verifyPasswordResponseDTO verifyPasswordResponseDTO;
			try
			{
				verifyPasswordRequestDTO request = new verifyPasswordRequestDTO
				{
					username = userName,
					password = password
				};
				verifyPasswordResponseDTO = service.verifyPassword(request);
				if (!verifyPasswordResponseDTO.valid)
				{
					MessageBox.Show("Errore di autenticazione" + Environment.NewLine + verifyPasswordResponseDTO.errorInfo.errorMessage, "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				// XmlRequest and XmlResponse are static values set by the trace extension, so the
				// values logged here are whatever the extension holds when this block runs.
				if (TraceExtension.TraceExtension.XmlRequest != null)
				{
					GetLogHelper().LogRequest(MaskPasswords(TraceExtension.TraceExtension.XmlRequest), "verifyPassword", "");
				}
				if (TraceExtension.TraceExtension.XmlResponse != null)
				{
					GetLogHelper().LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "verifyPassword", "");
				}
			}
			return verifyPasswordResponseDTO?.valid ?? false;
		}

		/// <summary>
		/// Same call, message and logging pattern as VerifyPassword; alias is sent with the numeric
		/// serial that GetValidLocalCertificate parsed from hex.
		/// </summary>
		internal static bool CheckCertificate(this DRASARIO.QUAVETIA_mmg_services.MMGService service, string alias, long serialNumber)
		{
			checkCertificateResponseDTO checkCertificateResponseDTO;
			try
			{
				checkCertificateRequestDTO request = new checkCertificateRequestDTO
				{
					alias = alias,
					serialNumber = serialNumber
				};
				checkCertificateResponseDTO = service.checkCertificate(request);
				if (!checkCertificateResponseDTO.valid)
				{
					MessageBox.Show("Errore di controllo del certificato di firma digitale" + Environment.NewLine + checkCertificateResponseDTO.errorInfo.errorMessage, "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (TraceExtension.TraceExtension.XmlRequest != null)
				{
					GetLogHelper().LogRequest(MaskPasswords(TraceExtension.TraceExtension.XmlRequest), "checkCertificate", "");
				}
				if (TraceExtension.TraceExtension.XmlResponse != null)
				{
					GetLogHelper().LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "checkCertificate", "");
				}
			}
			return checkCertificateResponseDTO?.valid ?? false;
		}

		/// <summary>
		/// Returns the certificate bytes, or null when the response has none, after showing the
		/// server's error text.
		/// </summary>
		internal static byte[] GetCertificate(this DRASARIO.QUAVETIA_mmg_services.MMGService service, string userName)
		{
			getCertificateResponseDTO getCertificateResponseDTO;
			try
			{
				getCertificateRequestDTO request = new getCertificateRequestDTO
				{
					username = userName
				};
				getCertificateResponseDTO = service.getCertificate(request);
				if (getCertificateResponseDTO.certificate == null)
				{
					MessageBox.Show("Errore di recupero del certificato di firma digitale" + Environment.NewLine + getCertificateResponseDTO.errorInfo.errorMessage, "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (TraceExtension.TraceExtension.XmlRequest != null)
				{
					GetLogHelper().LogRequest(MaskPasswords(TraceExtension.TraceExtension.XmlRequest), "getCertificate", "");
				}
				if (TraceExtension.TraceExtension.XmlResponse != null)
				{
					GetLogHelper().LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "getCertificate", "");
				}
			}
			return getCertificateResponseDTO?.certificate;
		}

		/// <summary>
		/// A validity of 0 is treated as an error: the message is shown and 0 is returned.
		/// </summary>
		internal static int GetCacheValidity(this DRASARIO.QUAVETIA_mmg_services.MMGService service, string userName)
		{
			getCacheValidityResponseDTO getCacheValidityResponseDTO;
			try
			{
				getCacheValidityRequestDTO request = new getCacheValidityRequestDTO
				{
					username = userName
				};
				getCacheValidityResponseDTO = service.getCacheValidity(request);
				if (getCacheValidityResponseDTO.cacheValidity == 0)
				{
					MessageBox.Show("Errore nella durata dell'autenticazione" + Environment.NewLine + getCacheValidityResponseDTO.errorInfo.errorMessage, "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (TraceExtension.TraceExtension.XmlRequest != null)
				{
					GetLogHelper().LogRequest(MaskPasswords(TraceExtension.TraceExtension.XmlRequest), "getCacheValidity", "");
				}
				if (TraceExtension.TraceExtension.XmlResponse != null)
				{
					GetLogHelper().LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "getCacheValidity", "");
				}
			}
			return getCacheValidityResponseDTO?.cacheValidity ?? 0;
		}

		/// <summary>
		/// Unlike the other calls, it catches every exception, shows a generic message and returns
		/// null. The finally block still logs whatever the trace extension holds.
		/// </summary>
		internal static byte[] ChangePassword(this DRASARIO.QUAVETIA_mmg_services.MMGService service, string userName, string oldPassword, string newPassword)
		{
			changePasswordResponseDTO changePasswordResponseDTO = null;
			try
			{
				changePasswordRequestDTO request = new changePasswordRequestDTO
				{
					username = userName,
					newPassword = newPassword,
					oldPassword = oldPassword
				};
				changePasswordResponseDTO = service.changePassword(request);
				if (!changePasswordResponseDTO.changePasswordOk)
				{
					MessageBox.Show("Errore di cambio password" + Environment.NewLine + changePasswordResponseDTO.errorInfo.errorMessage + Environment.NewLine + Environment.NewLine + "L'applicazione verrà chiusa e dovrà essere riavviata.", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			catch (Exception)
			{
				MessageBox.Show("Errore di cambio password" + Environment.NewLine + Environment.NewLine + "L'applicazione verrà chiusa e dovrà essere riavviata.", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				if (TraceExtension.TraceExtension.XmlRequest != null)
				{
					GetLogHelper().LogRequest(MaskPasswords(TraceExtension.TraceExtension.XmlRequest), "changePassword", "");
				}
				if (TraceExtension.TraceExtension.XmlResponse != null)
				{
					GetLogHelper().LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "changePassword", "");
				}
			}
			// On success the response carries a new certificate; RequestPassword saves it
			// protected by the new password.
			return changePasswordResponseDTO?.certificate;
		}

		/// <summary>
		/// Returns the server's resetOk flag; RequestPassword uses it only to pick which message to
		/// show.
		/// </summary>
		internal static bool ResetPassword(this DRASARIO.QUAVETIA_mmg_services.MMGService service, string userName)
		{
			resetPasswordResponseDTO resetPasswordResponseDTO;
			try
			{
				resetPasswordRequestDTO request = new resetPasswordRequestDTO
				{
					username = userName
				};
				resetPasswordResponseDTO = service.resetPassword(request);
				if (!resetPasswordResponseDTO.resetOk)
				{
					MessageBox.Show("Errore nel ripristino della password" + Environment.NewLine + resetPasswordResponseDTO.errorInfo.errorMessage, "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (TraceExtension.TraceExtension.XmlRequest != null)
				{
					GetLogHelper().LogRequest(MaskPasswords(TraceExtension.TraceExtension.XmlRequest), "resetPassword", "");
				}
				if (TraceExtension.TraceExtension.XmlResponse != null)
				{
					GetLogHelper().LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "resetPassword", "");
				}
			}
			return resetPasswordResponseDTO?.resetOk ?? false;
		}

		/// <summary>
		/// The three ServicePointManager assignments are process-wide, so they also affect other
		/// HTTP calls in the application. The callback accepts a server certificate only when there
		/// are no SSL policy errors.
		/// </summary>
		internal static string SendSignedMessage(bool synchronous, string message, string userName, string target, string url, X509Certificate2 certificate, int timeout, string password)
		{
			ServicePointManager.Expect100Continue = true;
			ServicePointManager.ServerCertificateValidationCallback = ((object o, X509Certificate x509, X509Chain y, System.Net.Security.SslPolicyErrors z) => z == System.Net.Security.SslPolicyErrors.None);
			ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
			try
			{
				AmperePortTypeService amperePortTypeService = new AmperePortTypeService
				{
					Url = url,
					Timeout = timeout
				};
				// The policy holds a single assertion, which carries the certificate and
				// credentials into the outgoing filter that signs and encrypts each request.
				Microsoft.Web.Services3.Design.Policy policy = new Microsoft.Web.Services3.Design.Policy();
				CertificateAssertion certificateAssertion = new CertificateAssertion();
				certificateAssertion.SetClientCertificate(certificate);
				certificateAssertion.SetUserName(userName);
				certificateAssertion.Password = password;
				CertificateAssertion assertion = certificateAssertion;
				policy.Assertions.Add(assertion);
				amperePortTypeService.SetPolicy(policy);
				// synchronous chooses between the two service operations; both receive the same
				// message, user name and target.
				return synchronous ? amperePortTypeService.sendMessageS(message, userName, target) : amperePortTypeService.sendMessageA(message, userName, target);
			}
			catch (Exception)
			{
				throw;
			}
		}

		private static string ShowPasswordDialog(string userName)
		{
			PasswordForm dialog = new PasswordForm(userName);
			dialog.ShowDialog();
			return dialog.GetPassword();
		}

		internal static string GetFixedText(string value)
		{
			return "S";
		}

		/// <summary>
		/// Only the client output direction gets a filter; the three other overrides return null,
		/// so replies and service-side traffic are not processed by this assertion.
		/// </summary>
		private class CertificateAssertion : Microsoft.Web.Services3.Design.PolicyAssertion
		{
			private X509Certificate2 clientCertificate;

			private string userName;

			private string password;

			internal X509Certificate2 GetClientCertificate()
			{
				return clientCertificate;
			}

			internal void SetClientCertificate(X509Certificate2 value)
			{
				clientCertificate = value;
			}

			internal string GetUserName()
			{
				return userName;
			}

			internal void SetUserName(string value)
			{
				userName = value;
			}

			public string Password
			{
				get
				{
					return password;
				}
				set
				{
					password = value;
				}
			}

			public override SoapFilter CreateClientInputFilter(FilterCreationContext context)
			{
				return null;
			}

			/// <summary>
			/// Creates a new filter and copies the assertion's certificate, user name and password
			/// into it.
			/// </summary>
			public override SoapFilter CreateClientOutputFilter(FilterCreationContext context)
			{
				SignAndEncryptSendFilter filter = new SignAndEncryptSendFilter(context);
				filter.SetSigningCertificate(GetClientCertificate());
				filter.SetUserName(GetUserName());
				filter.Password = Password;
				return filter;
			}

			public override SoapFilter CreateServiceInputFilter(FilterCreationContext context)
			{
				return null;
			}

			public override SoapFilter CreateServiceOutputFilter(FilterCreationContext context)
			{
				return null;
			}
		}

		private partial class SignAndEncryptSendFilter : SendSecurityFilter
		{
			private X509Certificate2 signingCertificate;

			private string userName;

			private string password;

			internal X509Certificate2 GetSigningCertificate()
			{
				return signingCertificate;
			}

			internal void SetSigningCertificate(X509Certificate2 value)
			{
				signingCertificate = value;
			}

			internal string GetUserName()
			{
				return userName;
			}

			internal void SetUserName(string value)
			{
				userName = value;
			}

			public string Password
			{
				get
				{
					return password;
				}
				set
				{
					password = value;
				}
			}

			/// <summary>
			/// Strips the addressing headers from the envelope, then adds the X509 token and a
			/// plain-text username token. A signature covering the body and timestamp and an
			/// encrypted-data element both use the X509 token.
			/// </summary>
			public override void SecureMessage(SoapEnvelope envelope, Microsoft.Web.Services3.Security.Security security)
			{
				new AddressingHeaders((XmlDocument)envelope).RemoveXml((XmlDocument)envelope);
				X509SecurityToken securityToken = new X509SecurityToken(GetSigningCertificate());
				Microsoft.Web.Services3.Security.Tokens.UsernameToken securityToken2 = new Microsoft.Web.Services3.Security.Tokens.UsernameToken(GetUserName(), Password, PasswordOption.SendPlainText);
				MessageSignature messageSignature = new MessageSignature(securityToken);
				messageSignature.SignatureOptions = (SignatureOptions.IncludeSoapBody | SignatureOptions.IncludeTimestamp);
				EncryptedData encryptedData = new EncryptedData(securityToken);
				security.Tokens.Add(securityToken);
				security.Tokens.Add(securityToken2);
				security.Elements.Add(messageSignature);
				security.Elements.Add(encryptedData);
			}

			/// <summary>
			/// Runs the base security processing first, so the nodes removed below exist only in
			/// the secured envelope.
			/// </summary>
			public override SoapFilterResult ProcessMessage(SoapEnvelope envelope)
			{
				SoapFilterResult result = base.ProcessMessage(envelope);

				// Takes the third child of the first grandchild of the document element. The path
				// is fixed, so any change in the order of envelope elements changes which nodes
				// are removed.
				XmlNode xmlNode = (XmlNode)((XmlDocument)envelope).DocumentElement.FirstChild.FirstChild.ChildNodes[2];
				// Index 3 is removed before index 2 so that index 2 still names the same node; in
				// the reverse order the second removal would take the node that was at index 4.
				xmlNode.RemoveChild(xmlNode.ChildNodes[3]);
				xmlNode.RemoveChild(xmlNode.ChildNodes[2]);
				return result;
			}
		}
	}
}
