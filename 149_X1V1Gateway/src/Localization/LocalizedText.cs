/*
 * Looks up localized strings from one embedded resource set, using a shared static culture that
 * callers set by object or by name. The resource manager is created on first use and reused
 * afterwards. A lookup that throws, or finds no text or empty text, raises an exception instead of
 * returning nothing.
 */
using System;
using System.Globalization;
using System.Resources;
using X1V1Gateway;
using X1V1Gateway.Resources;

namespace Localization
{
	internal class LocalizedText
	{
		private static ResourceManager resourceManager;

		private static CultureInfo culture;

		internal static ResourceManager GetResourceManager()
		{
			if (resourceManager == null)
			{
				resourceManager = new ResourceManager("X1V1Gateway.Resources.XDSb2HL7", typeof(X1V1Gateway.Resources.XDSb2HL7).Assembly);
			}
			return resourceManager;
		}

		internal static string GetText(string i)
		{
			string text = null;
			try
			{
				// While culture is null, ResourceManager falls back to the current UI culture.
				text = GetResourceManager().GetString(i, culture);
			}
			catch (Exception ex)
			{
				throw new Exception(StringDecoder.Decode(21872) + ex.Message);
			}
			if (string.IsNullOrEmpty(text))
			{
				throw new Exception(StringDecoder.Decode(22106) + i + StringDecoder.Decode(22170));
			}
			return text;
		}

		internal static CultureInfo GetCulture()
		{
			return culture;
		}

		internal static void SetCulture(CultureInfo value)
		{
			culture = value;
		}

		internal static string GetAssemblyDirectory()
		{
			// CodeBase is a URI, so its path is unescaped (for example %20 becomes a space) before
			// taking the directory.
			UriBuilder uriBuilder = new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
			return System.IO.Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path)) + StringDecoder.Decode(22264);
		}

		internal static void SetCultureName(string cultura)
		{
			// A null or empty name keeps the previous culture.
			if (!string.IsNullOrEmpty(cultura))
			{
				culture = new CultureInfo(cultura);
			}
		}

		internal LocalizedText()
		{
		}
	}
}
