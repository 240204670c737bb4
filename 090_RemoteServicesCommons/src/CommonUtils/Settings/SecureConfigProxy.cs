/*
 * Wraps the configuration system behind ConfigurationManager so that appSettings and connection
 * string values written as Key Vault references come back resolved through KeyVaultMapper.
 * Configure installs the wrapper. After that, GetSection builds a mapped copy of each of the two
 * sections on first request and caches it. RefreshConfig drops the cached copy and forwards to the
 * wrapped system, so the next read maps again. Other sections pass straight through.
 */
using System.Collections.Specialized;
using System.Configuration;
using System.Configuration.Internal;
using System.Reflection;

namespace CommonUtils.Settings
{
    public sealed class SecureConfigProxy : IInternalConfigSystem
    {
        /// <summary>
        /// Injects the proxy across the program.
        /// This will mean that every access to ConfigurationManager
        /// will be proxied to use the Vault.
        /// </summary>
        public static void Configure()
        {
            // Reading AppSettings makes ConfigurationManager set up its configuration system
            // first, so the field read below holds the real system to wrap.
            NameValueCollection c = ConfigurationManager.AppSettings;
            // Replaces the static field that ConfigurationManager reads from, so every later
            // lookup is routed through this proxy.
            // (named s_configSystem in .NET Framework, configSystem in Mono)
            FieldInfo fi = typeof(ConfigurationManager).GetField("s_configSystem", BindingFlags.Static | BindingFlags.NonPublic)
                ?? typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            fi.SetValue(null, new SecureConfigProxy((IInternalConfigSystem)fi.GetValue(null)));
        }

        private readonly IInternalConfigSystem baseconf;
        /// <summary>
        /// Mapped copies of the two sections, built lazily by GetSection; null means not built yet
        /// or cleared by RefreshConfig.
        /// </summary>
        private object appSettings;
        private object connectionStrings;

        public SecureConfigProxy(IInternalConfigSystem baseconf)
        {
            this.baseconf = baseconf;

        }

        public object GetSection(string configKey)
        {
            if (configKey == "appSettings" && appSettings != null) return appSettings;
            else if (configKey == "connectionStrings" && connectionStrings != null) return connectionStrings;
            else
            {
                var obj = baseconf.GetSection(configKey);
                if ((configKey == "appSettings" || configKey == "connectionStrings") && obj is NameValueCollection)
                {
                    // Mapping writes into a copy, so the base collection being enumerated is never
                    // modified and keeps its raw references.
                    var newObj = new NameValueCollection((NameValueCollection)obj);
                    var settings = obj as NameValueCollection;
                    foreach (var key in settings.Keys)
                    {
                        var value = settings[(string)key];
                        newObj[(string)key] = Map(value, configKey);
                    }

                    // The same object is both cached and returned, so the first read and every
                    // later read see identical mapped values.
                    if (configKey == "appSettings") obj = appSettings = newObj;
                    if (configKey == "connectionStrings") obj = connectionStrings = newObj;
                }
                else if (configKey == "connectionStrings" && obj is ConnectionStringsSection)
                {
                    // Values are written into a new section, so the section held by the base
                    // configuration keeps its raw references.
                    var newSection = new ConnectionStringsSection();
                    foreach (ConnectionStringSettings cs in ((ConnectionStringsSection)obj).ConnectionStrings)
                    {
                        // Name and provider are kept as they are; only the connection string text
                        // is mapped.
                        newSection.ConnectionStrings.Add(new ConnectionStringSettings(cs.Name, Map(cs.ConnectionString, configKey), cs.ProviderName));
                    }
                    obj = connectionStrings = newSection;
                }
                return obj;
            }
        }

        /// <summary>
        /// Chooses the mapper by section: appSettings and connectionStrings each use their own
        /// secure file, and any other name returns the value unchanged.
        /// </summary>
        private string Map(string key, string configKey)
        {
            if (configKey == "appSettings")
            {
                return KeyVaultMapper.MapAppSetting(key) as string;
            }
            else if (configKey == "connectionStrings")
            {
                return KeyVaultMapper.MapConnectionString(key) as string;
            }
            return key;
        }

        public void RefreshConfig(string sectionName)
        {
            if (sectionName == "appSettings") appSettings = null;
            if (sectionName == "connectionStrings") connectionStrings = null;

            baseconf.RefreshConfig(sectionName);
        }

        public bool SupportsUserConfig
        {
            get { return baseconf.SupportsUserConfig; }
        }
    }

}
