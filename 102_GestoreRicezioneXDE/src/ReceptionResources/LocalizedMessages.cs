using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;

namespace ReceptionResources
{
    // Classe che incapsula un oggetto ResourceManager usato all'interno dell'Ambiente.
    // Il metodo di accesso alle risorse di questa libreria è incapsulato in
    // questa classe.
    internal class LocalizedMessages
    {
        #region Membri
        // Oggetto ResourceManager in grado di accedere alle stringhe delle risorse

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;
        #endregion

        #region Method
        internal LocalizedMessages() { }

        // Ritorna (crea quando serve) l'oggetto ResourceManager.
        // Evita di allocare più volte l'oggetto.
        internal static global::System.Resources.ResourceManager GetResourceManager()
        {
            // Without locking, two threads may each build a manager on first use; the last one
            // stored is kept.
            if (object.ReferenceEquals(resourceMan, null))
            {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GestoreRicezioneXDE.Resources.GestoreRicezioneResources", typeof(global::GestoreRicezioneXDE.Resources.GestoreRicezioneResources).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }

        internal static global::System.Globalization.CultureInfo GetCulture()
        {
            return resourceCulture;
        }

        internal static void SetCulture(global::System.Globalization.CultureInfo value)
        {
            resourceCulture = value;
        }

        // Setta la cultura del contesto, la qual sara' utilizzata per ottenere le stringhe delle risorse
        // corrette al linguaggio correntemente richiesto. Utilizzare prima di accedere alle risorse.
        internal static void SetCultureByName(string aCultureInfo)
        {
            // A null or empty name leaves the previous culture in place instead of resetting it.
            if (!string.IsNullOrEmpty(aCultureInfo))
                resourceCulture = new CultureInfo(aCultureInfo);
        }

        // Passata la stringa di una tipologia di risorsa ritorna il valore associato.
        // Lancia eccezione se la ResourceManager non è disponibile, o è inizializzata in maniera errata,
        // oppure se non trova la stringa con la chiave inclusa in aKey.
        internal static string GetLocalizedString(string aKey)
        {
            string lRetVal = null;

            try
            {
                // With resourceCulture still null, the lookup uses the thread's current UI
                // culture.
                lRetVal = GetResourceManager().GetString(aKey, resourceCulture);
            }
            catch (Exception)
            {
                // Any failure of the lookup, including a missing resource file for the culture, is
                // replaced by this generic error; the original exception is not kept.
                throw new Exception("Errore nell'accesso alle risorse");
            }

            // An empty text is treated like a missing key, so a resource left blank also stops
            // with this error rather than showing nothing.
            if (string.IsNullOrEmpty(lRetVal))
                throw new Exception("Errore nell'accesso alle risorse. Non trovato la chiave: " + aKey + " nella lingua di default.");

            return lRetVal;
        }

        // Ritorna la directory dell'assembly
        internal static string GetAssemblyDirectory()
        {
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            // CodeBase is a file URI; taking its path and unescaping turns sequences such as %20
            // back into characters, so a folder with spaces gives a usable local path. The
            // trailing backslash lets callers append a file name directly.
            return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path)) + @"\";
        }
        #endregion
    }
}
