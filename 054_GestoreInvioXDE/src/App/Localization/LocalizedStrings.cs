/*
 * Serves localized text from one embedded resource set through a lazily created, shared
 * ResourceManager and a shared culture that callers may set before lookups. Lookups throw rather
 * than return missing text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;

namespace App.Localization {

	internal class LocalizedStrings {
        private static ResourceManager resourceManager;
        
		private static CultureInfo culture;
		
		internal LocalizedStrings() {
		}
		
		internal static ResourceManager GetResourceManager() {
			if (resourceManager == null) {
                resourceManager = new ResourceManager("GestoreInvioXDE.Resources.GestoreInvioResources", typeof(GestoreInvioXDE.Resources.GestoreInvioResources).Assembly);
			}
			return resourceManager;
		}

		internal static CultureInfo GetCulture() {
            return culture;
		}
		
		internal static void SetCulture(CultureInfo e) => 
			culture = e;
		
		internal static void SetCultureByName(string e) {
			// A null or empty name leaves the previous culture unchanged.
			if (!string.IsNullOrEmpty(e)) {
				culture = new CultureInfo(e);
			}
		}
		
		internal static string GetLocalizedString(string e) {
			string o = null;
			try {
				// While culture is still null, ResourceManager uses the current UI culture.
				o = GetResourceManager().GetString(e, culture);
			} catch (Exception) {
				throw new Exception("Errore nel caricamento della stringa: ");
			}
			// A missing key and an empty value are rejected alike.
			if (string.IsNullOrEmpty(o)) {
				throw new Exception("Valore non trovato per la chiave " + e);
			}
			return o;
		}
		
		internal static string GetExecutingDirectory() {
			// CodeBase is a file URI, so its escaped path is decoded before taking the directory.
			UriBuilder e = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
			return Path.GetDirectoryName(Uri.UnescapeDataString(e.Path)) + "\\";
		}
	}
}
