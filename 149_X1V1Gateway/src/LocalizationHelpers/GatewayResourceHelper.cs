/*
 * Looks up localized text in the XDSb2HL7 resource set through one lazily created, shared
 * ResourceManager and a static culture that callers set beforehand via SetCulture or
 * SetCultureName. While no culture is set, lookups use the current thread's UI culture.
 * GetLocalizedString reports failures as exceptions instead of returning empty text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using X1V1Gateway.Resources;

namespace LocalizationHelpers
{
	internal class GatewayResourceHelper
	{
		private static ResourceManager resourceManager;

		private static CultureInfo culture;

		internal GatewayResourceHelper()
		{
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal static ResourceManager GetResourceManager()
		{
			// Created on first call and reused afterward.
			if (GatewayResourceHelper.resourceManager == null)
			{
				GatewayResourceHelper.resourceManager = new ResourceManager("X1V1Gateway.Resources.XDSb2HL7", typeof(XDSb2HL7).Assembly);
			}
			return GatewayResourceHelper.resourceManager;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal static CultureInfo GetCulture()
		{
			return GatewayResourceHelper.culture;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal static void SetCulture(CultureInfo cultureInfo)
		{
			GatewayResourceHelper.culture = cultureInfo;
		}

		/// <summary>
		/// A null or empty name keeps the previous culture.
		/// </summary>
		internal static void SetCultureName(string cultureName)
		{
			if (!string.IsNullOrEmpty(cultureName))
			{
				GatewayResourceHelper.culture = new CultureInfo(cultureName);
			}
		}

		internal static string GetLocalizedString(string key)
		{
			string localizedString;
			try
			{
				localizedString = GatewayResourceHelper.GetResourceManager().GetString(key, GatewayResourceHelper.culture);
			}
			catch (Exception exception)
			{
				throw new Exception((StringCatalog.Decoder.mNEa5nfUpZ(unchecked(-1637735845) ^ -1637714133) + exception.Message));
			}
			// GetString returns null for an unknown key; both null and empty values are rejected.
			if (string.IsNullOrEmpty(localizedString))
			{
				throw new Exception((StringCatalog.Decoder.mNEa5nfUpZ(unchecked(-1263805848) ^ -1263825870) + key + StringCatalog.Decoder.mNEa5nfUpZ(unchecked(-761093376) ^ -761072230)));
			}
			return localizedString;
		}

		internal static string GetAssemblyDirectory()
		{
			// CodeBase is a file URI, so its path is unescaped (for example %20 back to a space)
			// before taking the folder.
			UriBuilder uriBuilder = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
			return (Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path)) + StringCatalog.Decoder.mNEa5nfUpZ(unchecked(~-645040145) ^ 645062376));
		}
	}
}
