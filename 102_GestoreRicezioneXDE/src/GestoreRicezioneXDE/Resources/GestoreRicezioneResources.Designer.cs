namespace GestoreRicezioneXDE.Resources {
    using System;

    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX ed eseguire nuovamente ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "14.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class GestoreRicezioneResources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GestoreRicezioneResources() {
        }

        /// <summary>
        ///   Restituisce la cache ResourceManager con instanza della classe utilizzata da questa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GestoreRicezioneXDE.Resources.GestoreRicezioneResources", typeof(GestoreRicezioneResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static void SetCulture(string release) {
            if (!String.IsNullOrEmpty(release)) {
                resourceCulture = new System.Globalization.CultureInfo(release);
            }
        }

        /// <summary>
        /// Ritorna la messaggistica cercando la chiave in input.
        /// </summary>
        internal static string GetMessage(string id) {
            string value = null;
            try {
                value = ResourceManager.GetString(id, resourceCulture);
            }catch(System.Exception) {
                throw new System.Exception("Nessun messaggio individuato» : {0}");
            }

            if(String.IsNullOrEmpty(value)) {
                throw new System.Exception("Nessun messaggio individuato " + id + "»");
            }

            return value;
        }

        /// <summary>
        /// Ritorna la directory in cui è situata l'applicazione.
        /// </summary>
        internal static string GetPathAssemblyExecut() {
           System.UriBuilder uri = new System.UriBuilder(
               System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            return System.IO.Path.GetDirectoryName(
                System.Uri.UnescapeDataString(uri.Path))+ "\\";
        }
    }
}
