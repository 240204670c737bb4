/*
 * Adapts the base therapeutic-plan service manager to one regional endpoint. Each core call
 * replaces its url with a configured regional value, or a built-in default, blanks the request's
 * pinCode and then delegates to the base class. SetClient, VisualizzaPTCore and InviaPianoCore get
 * a token from the notification helper and, when it is empty, load a certificate through
 * toscanaManager keyed by userFiscalCode, so SetCredentials must run first. AfterSend gathers the
 * sent headers into sentHeaders, and LogMessage writes them, encrypted, with the request and the
 * response to a per-user log.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using Beans;
using DAO.Millewin;
using Microsoft.CSharp.RuntimeBinder;
using Elvetia.Log;
using PianiTerapeutici_MELSARIX;
using PianiTerapeutici_MELSARIX.AnnullaPTReference;
using PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference;
using PianiTerapeutici_MELSARIX.TrasmissionePTReference;
using PianiTerapeutici_MELSARIX.VisualizzaPTReference;
using PianiTerapeutiCom = PianiTerapeuticiCom.PianiTerapeutici;

namespace PianiTerapeutici_TOSCANA
{
	public class PianiTerapeutici_TOSCANA : PTServiceManager
	{
		/// <summary>
		/// Dynamic-binding call sites used by SetClient. Each is created on first use and reused
		/// afterwards. Because they are static, all instances share them.
		/// </summary>
		private static class CallSiteCache
		{
			public static CallSite<Func<CallSite, object, string, object>> SetTokenCallSite;

			public static CallSite<Func<CallSite, object, object>> GetClientCallSite;

			public static CallSite<Action<CallSite, object, X509Certificate2>> InvokeCertificateCallSite;

			public static CallSite<Func<CallSite, object, string, object>> SetUrlCallSite;

			public static CallSite<Func<CallSite, object, int, object>> SetTimeoutCallSite;

			public static CallSite<Func<CallSite, object, System.Net.WebProxy, object>> SetProxyCallSite;

			public static CallSite<Func<CallSite, object, object, object>> SetNullValueCallSite;

			public static CallSite<Func<CallSite, object, string, object>> ClearStringPropertyCallSite;

			public static CallSite<Func<CallSite, object, string, object>> ClearSecondStringPropertyCallSite;
		}

		/// <summary>
		/// Assigned once in the static constructor and returned by GetProject.
		/// </summary>
		private static readonly string projectName;

		/// <summary>
		/// Read only by LoadCertificate, where a null value makes it fetch the certificate.
		/// </summary>
		private readonly global::ToscanaCom.CardData smartCardData;

		/// <summary>
		/// Set by LoadCertificate. SetClient passes it to the client, and VisualizzaPTCore and
		/// InviaPianoCore copy it into base._authCert.
		/// </summary>
		private X509Certificate2 authCertificate;

		private global::ToscanaCom.ToscanaManager toscanaManager;

		/// <summary>
		/// Set from the user by SetCredentials and empty before that. It is the key for the
		/// certificate lookup and the prefix of the log names.
		/// </summary>
		private string userFiscalCode;

		/// <summary>
		/// Emptied by SetClient and appended to by AfterSend, so it grows over successive AfterSend
		/// calls until the next SetClient. LogMessage writes it out.
		/// </summary>
		private string sentHeaders;

		public override bool MtomSoapMessage()
		{
			return true;
		}

		/// <summary>
		/// The cast throws InvalidCastException if the user does not implement INorvatecUser. The
		/// base username and password are blanked, and authentication here uses the token or the
		/// certificate chosen later.
		/// </summary>
		public override void SetCredentials(IUser utente)
		{
			userFiscalCode = ((Beans.INorvatecUser)utente).CodiceFiscale;
			base._username = string.Empty;
			base._password = string.Empty;
		}

		public override string GetProject()
		{
			return projectName;
		}

		public override void SetClient(string url, object client)
		{
			// A non-empty result selects the token branch, and an empty one selects the
			// certificate branch.
			string authToken = Utility.NorvatecNotificationHelper.NotificaEvento(StringStore.Strings.Get(unchecked(-1517594443 - 2036171045) ^ 741201808), StringStore.Strings.Get(-(1164510047) ^ -1164510017), "", 10000);
			// LoadCertificate throws on its own failures. This throw covers a false return.
			if (string.IsNullOrEmpty(authToken) && !LoadCertificate())
			{
				throw new Exception(StringStore.Strings.Get(unchecked(-(-1214955544)) ^ 1214955572));
			}
			// The token is assigned to a member of client through dynamic binding. Any exception
			// from that assignment is caught and ignored, so setup goes on to the url.
			if (!string.IsNullOrEmpty(authToken))
			{
				try
				{
					if (CallSiteCache.SetTokenCallSite == null)
					{
						CallSiteCache.SetTokenCallSite = CallSite<Func<CallSite, object, string, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, StringStore.Strings.Get(-283641773 ^ -283641809), typeof(PianiTerapeutici_TOSCANA), new CSharpArgumentInfo[2]
						{
							CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
							CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
						}));
					}
					CallSiteCache.SetTokenCallSite.Target(CallSiteCache.SetTokenCallSite, client, authToken);
				}
				catch (Exception)
				{
				}
			}
			else
			{
				// Certificate branch: reads a member of client and calls a method on that object
				// with authCertificate. Both are resolved at run time, so a missing member shows
				// up as a runtime binder exception.
				if (CallSiteCache.InvokeCertificateCallSite == null)
				{
					CallSiteCache.InvokeCertificateCallSite = CallSite<Action<CallSite, object, X509Certificate2>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, StringStore.Strings.Get(unchecked(-1610510267 + -1375387353) ^ 1309069798), null, typeof(PianiTerapeutici_TOSCANA), new CSharpArgumentInfo[2]
					{
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
					}));
				}
				object clientArg = client;
				X509Certificate2 certificate = authCertificate;
				Action<CallSite, object, X509Certificate2> target = CallSiteCache.InvokeCertificateCallSite.Target;
				CallSite<Action<CallSite, object, X509Certificate2>> certificateSite = CallSiteCache.InvokeCertificateCallSite;
				if (CallSiteCache.GetClientCallSite == null)
				{
					CallSiteCache.GetClientCallSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringStore.Strings.Get(734900326 ^ 734900466), typeof(PianiTerapeutici_TOSCANA), new CSharpArgumentInfo[1] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
				}
				target(certificateSite, CallSiteCache.GetClientCallSite.Target(CallSiteCache.GetClientCallSite, clientArg), certificate);
			}
			// The settings below apply after either branch. They set, as members on client, the
			// url, the constant 30000, the shared proxy, a null value and two empty strings.
			if (CallSiteCache.SetUrlCallSite == null)
			{
				CallSiteCache.SetUrlCallSite = CallSite<Func<CallSite, object, string, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, StringStore.Strings.Get(~-580693260 ^ 580693431), typeof(PianiTerapeutici_TOSCANA), new CSharpArgumentInfo[2]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
				}));
			}
			CallSiteCache.SetUrlCallSite.Target(CallSiteCache.SetUrlCallSite, client, url);
			if (CallSiteCache.SetTimeoutCallSite == null)
			{
				CallSiteCache.SetTimeoutCallSite = CallSite<Func<CallSite, object, int, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, StringStore.Strings.Get(unchecked(-1678544442 + -623045477) ^ 1993377447), typeof(PianiTerapeutici_TOSCANA), new CSharpArgumentInfo[2]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null)
				}));
			}
			CallSiteCache.SetTimeoutCallSite.Target(CallSiteCache.SetTimeoutCallSite, client, 30000);
			if (CallSiteCache.SetProxyCallSite == null)
			{
				CallSiteCache.SetProxyCallSite = CallSite<Func<CallSite, object, System.Net.WebProxy, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, StringStore.Strings.Get(-873915333 ^ -801976027 ^ 467389894), typeof(PianiTerapeutici_TOSCANA), new CSharpArgumentInfo[2]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
				}));
			}
			// The proxy value is assigned exactly as the aliased class holds it, whether set or
			// null.
			CallSiteCache.SetProxyCallSite.Target(CallSiteCache.SetProxyCallSite, client, PianiTerapeutiCom.Proxy);
			if (CallSiteCache.SetNullValueCallSite == null)
			{
				CallSiteCache.SetNullValueCallSite = CallSite<Func<CallSite, object, object, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, StringStore.Strings.Get(734900326 ^ 734900352), typeof(PianiTerapeutici_TOSCANA), new CSharpArgumentInfo[2]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.Constant, null)
				}));
			}
			CallSiteCache.SetNullValueCallSite.Target(CallSiteCache.SetNullValueCallSite, client, null);
			if (CallSiteCache.ClearStringPropertyCallSite == null)
			{
				CallSiteCache.ClearStringPropertyCallSite = CallSite<Func<CallSite, object, string, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, StringStore.Strings.Get(1998990362 << 4 ^ 1919074464), typeof(PianiTerapeutici_TOSCANA), new CSharpArgumentInfo[2]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
				}));
			}
			CallSiteCache.ClearStringPropertyCallSite.Target(CallSiteCache.ClearStringPropertyCallSite, client, string.Empty);
			if (CallSiteCache.ClearSecondStringPropertyCallSite == null)
			{
				CallSiteCache.ClearSecondStringPropertyCallSite = CallSite<Func<CallSite, object, string, object>>.Create(Binder.SetMember(CSharpBinderFlags.None, StringStore.Strings.Get(-1354491354 << 1 ^ 1585984856), typeof(PianiTerapeutici_TOSCANA), new CSharpArgumentInfo[2]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
				}));
			}
			CallSiteCache.ClearSecondStringPropertyCallSite.Target(CallSiteCache.ClearSecondStringPropertyCallSite, client, string.Empty);
			// Starts the header log afresh, so AfterSend for this client begins from an empty
			// string.
			sentHeaders = string.Empty;
		}

		/// <summary>
		/// Always returns null. The loaded certificate reaches the client through SetClient and
		/// base._authCert.
		/// </summary>
		public override X509Certificate2 GetCertificate()
		{
			return null;
		}

		public override ElencoProtocolliPianiTerapeuticiRicevuta ElencoPTCore(ElencoProtocolliPianiTerapeuticiRichiesta request, string cfAssistitoInChiaro, string url)
		{
			// The caller's url is ignored if a regional value is configured. A null or empty
			// lookup result falls back to the built-in default.
			url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(StringStore.Strings.Get(1998990362 << 4 ^ 1919074440), StringStore.Strings.Get(-141233044 ^ -141232810), string.Empty);
			if (string.IsNullOrEmpty(url))
			{
				url = StringStore.Strings.Get(1221636515 ^ 1221636339);
			}
			// pinCode is always sent empty from this manager.
			request.pinCode = string.Empty;
			// No token or certificate is prepared here, so the listing call relies on whatever the
			// base and the client already hold.
			return base.ElencoPTCore(request, cfAssistitoInChiaro, url);
		}

		public override VisualizzazionePianoTerapeuticoAifaRicevuta VisualizzaPTCore(VisualizzazionePianoTerapeuticoAifaRichiesta request, string cfAssistitoInChiaro, string url)
		{
			url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(StringStore.Strings.Get(~-524323766 ^ 524323485), StringStore.Strings.Get(-1582031850 >> 4 ^ -98877403), string.Empty);
			if (string.IsNullOrEmpty(url))
			{
				url = StringStore.Strings.Get(unchecked(-483214436 + -1335949333) ^ -1819164283);
			}
			request.pinCode = string.Empty;
			// A fresh token is requested on every view call. Without one, the certificate goes to
			// base._authCert; otherwise the token goes to base.Token before delegating.
			string value = Utility.NorvatecNotificationHelper.NotificaEvento(StringStore.Strings.Get(-1582031850 >> 4 ^ -98876991), StringStore.Strings.Get(-1086738391 ^ -1086738377), "", 10000);
			if (string.IsNullOrEmpty(value))
			{
				if (!LoadCertificate())
				{
					throw new Exception(StringStore.Strings.Get(540178789 ^ 683046359 ^ 142871710));
				}
				base._authCert = authCertificate;
			}
			else
			{
				base.Token = value;
			}
			return base.VisualizzaPTCore(request, cfAssistitoInChiaro, url);
		}

		public override TrasmissionePianiTerapeuticiAifaRicevuta InviaPianoCore(string url, string cfAssistitoInChiaro, TrasmissionePianiTerapeuticiAifaRichiesta request)
		{
			// Follows the same url, pinCode and token-or-certificate sequence as VisualizzaPTCore.
			// The base parameter order here is url, tax code, request.
			url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(StringStore.Strings.Get(735909736 ^ 735909440), StringStore.Strings.Get(-1871366035 >> 5 ^ -58479777), string.Empty);
			if (string.IsNullOrEmpty(url))
			{
				url = StringStore.Strings.Get(unchecked(-877633290 - 1141692651) ^ -2019325253);
			}
			request.pinCode = string.Empty;
			string value = Utility.NorvatecNotificationHelper.NotificaEvento(StringStore.Strings.Get(-1358883220 ^ -1358883220), StringStore.Strings.Get(1069679021 ^ 811619895 ^ 262297476), "", 10000);
			if (string.IsNullOrEmpty(value))
			{
				if (!LoadCertificate())
				{
					throw new Exception(StringStore.Strings.Get(1300527752 ^ 1300527780));
				}
				base._authCert = authCertificate;
			}
			else
			{
				base.Token = value;
			}
			return base.InviaPianoCore(url, cfAssistitoInChiaro, request);
		}

		public override AnnullamentoPianoTerapeuticoAifaRicevuta AnnullaPTCore(string url, string cfAssistitoInChiaro, AnnullamentoPianoTerapeuticoAifaRichiesta request)
		{
			// Works like ElencoPTCore: a configured url with a default, an empty pinCode and no
			// authentication set up here.
			url = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(StringStore.Strings.Get(544801492 + 1424624088 ^ 1969425796), StringStore.Strings.Get(-(-1652953149) ^ 1652953977), string.Empty);
			if (string.IsNullOrEmpty(url))
			{
				url = StringStore.Strings.Get(unchecked(1209793123 + 258056450) ^ 1467848761);
			}
			request.pinCode = string.Empty;
			return base.AnnullaPTCore(url, cfAssistitoInChiaro, request);
		}

		/// <summary>
		/// Appends each header as key, separator, value and terminator, in dictionary enumeration
		/// order. If enumeration throws, for example on a null dictionary, all text gathered so far
		/// is discarded.
		/// </summary>
		public override void AfterSend(Dictionary<string, string> dictionary)
		{
			try
			{
				foreach (KeyValuePair<string, string> item in dictionary)
				{
					sentHeaders = sentHeaders + item.Key + StringStore.Strings.Get(734900326 ^ 734901142) + item.Value + StringStore.Strings.Get(337594449 ^ 337595305);
				}
			}
			catch (Exception)
			{
				sentHeaders = string.Empty;
			}
		}

		/// <summary>
		/// After the base logging, writes three entries for the current user: the request, the
		/// headers gathered by AfterSend, then the response, each with encryption on.
		/// </summary>
		public override void LogMessage(string request, string response, string method)
		{
			base.LogMessage(request, response, method);
			WriteLog(userFiscalCode, StringStore.Strings.Get(1765946677 << 2 ^ -1526148908), StringStore.Strings.Get(-1998962019 ^ -1998961001), request, true);
			WriteLog(userFiscalCode, StringStore.Strings.Get(1072909643 >> 3 ^ 134114729), StringStore.Strings.Get(~-1727624324 ^ 1727623327), sentHeaders, true);
			WriteLog(userFiscalCode, StringStore.Strings.Get(unchecked(1692215905 - 1935574692) ^ -243357763), StringStore.Strings.Get(486391228 ^ 989276976 ^ 638227134), response, true);
		}

		/// <summary>
		/// Builds the logger name from the tax code plus a suffix and stores it in a log4net
		/// thread-context property. It then registers a logger from a config file under the
		/// application base directory and fetches it. Registration runs on every call and is not
		/// guarded, so errors there reach LogMessage.
		/// </summary>
		private void WriteLog(string fiscalCode, string logSuffix, string label, string content, bool encrypt)
		{
			string logName = fiscalCode + StringStore.Strings.Get(unchecked(-(-1652953149)) ^ 1652954235) + logSuffix;
			global::log4net.ThreadContext.Properties[StringStore.Strings.Get(unchecked(-2098287701 + 254376649) ^ -1843912136)] = logName;
			string logConfigPath = System.IO.Path.Combine(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, StringStore.Strings.Get(1413005112 << 5 ^ -2028477596)), StringStore.Strings.Get(-498943165 ^ 734253119 ^ -914264312));
			LoggerManager.AddToLogger(StringStore.Strings.Get(-1871366035 >> 5 ^ -58479275), new System.IO.FileInfo(logConfigPath));
			global::log4net.ILog logger = global::log4net.LogManager.GetLogger(StringStore.Strings.Get(~-1109690748 ^ 1109691885), StringStore.Strings.Get(291541722 ^ 291542604));
			try
			{
				// With encrypt true, only the content goes through EncryptText; the label and the
				// surrounding text stay plain. Failures from encryption or Info are swallowed by
				// the empty catch.
				string message = label + StringStore.Strings.Get(293731543 ^ 293730431) + ((!encrypt) ? content : Eu.Teltaza.MilleCommons.Utility.Crypto.EncryptText(content)) + StringStore.Strings.Get(1322462861 >> 5 ^ 41328092);
				logger.Info(message);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns true or throws; it never returns false. When smartCardData is non-null, nothing
		/// is fetched and authCertificate stays as it was.
		/// </summary>
		private bool LoadCertificate()
		{
			if (smartCardData == null)
			{
				try
				{
					ToscanaCom.CardData cardData = new ToscanaCom.CardData();
					// If SetCredentials has not run, an empty tax code is passed. The card data
					// filled through ref stays in this local.
					authCertificate = toscanaManager.GetCertificate(userFiscalCode, false, ref cardData);
				}
				catch (Exception)
				{
					// Rethrows unchanged, keeping the original stack trace.
					throw;
				}
				// A null certificate becomes an exception rather than a false return.
				if (authCertificate == null)
				{
					throw new Exception(StringStore.Strings.Get(7139233 ^ 7139213));
				}
			}
			return true;
		}

		/// <summary>
		/// The strings start empty rather than null, so the AfterSend concatenation and the log
		/// names work before SetCredentials or SetClient.
		/// </summary>
		public PianiTerapeutici_TOSCANA()
		{
			toscanaManager = new ToscanaCom.ToscanaManager();
			userFiscalCode = string.Empty;
			sentHeaders = string.Empty;
		}

		static PianiTerapeutici_TOSCANA()
		{
			projectName = StringStore.Strings.Get(-513055360 >> 6 ^ -8017664);
		}
	}
}
