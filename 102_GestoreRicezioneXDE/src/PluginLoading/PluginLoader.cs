/*
 * Finds the host application's install folder from a registry value, scans that folder for
 * matching DLLs and creates the first concrete type that implements the contract interface and has
 * the expected namespace. LoadContract runs the steps in order: GetBridgePath, then
 * LoadAssemblyIMillewin, then Utils.Init on the instance it found. The only shared state is the
 * logger, which records each file that fails to load so the scan can go on to the next one.
 */
using log4net;
using Elvetia.Millewin.Contract;
using System;
using System.IO;
using System.Reflection;

namespace PluginLoading
{
    internal class PluginLoader
    {
        private ILog _log;
        public PluginLoader(ILog log)
        {
            _log = log;
        }
        /// <summary>
        /// Returns null when no probed file holds a matching type; Utils.Init is then skipped, so
        /// callers must check the result.
        /// </summary>
        public IMillewin LoadContract()
        {
            IMillewin millewin = LoadAssemblyIMillewin(GetBridgePath());
            if (millewin != null)
            {
                Utils.Init(millewin);
            }
            return millewin;
        }
        private IMillewin LoadAssemblyIMillewin(string path)
        {
            IMillewin iMillewin = null;
            var directory = new DirectoryInfo(path);
            // Only files named Elvetia*.dll are probed, in the order GetFiles returns them. The
            // first match wins.
            var fi = directory.GetFiles("Elvetia*.dll");
            // Set once an instance exists, so the outer file loop stops too; the break inside only
            // leaves the type loop.
            bool exit = false;
            foreach (FileInfo f in fi)
            {
                try
                {
                    foreach (Type type in Assembly.LoadFrom(f.FullName).GetTypes())
                    {
                        if (typeof(IMillewin).IsAssignableFrom(type) && !type.IsAbstract)
                        {
                            // Accepts only concrete types whose full name starts with
                            // Elvetia.Millewin, compared case-insensitively. Other
                            // implementations of IMillewin are skipped.
                            string[] namespaces = type.FullName.Split('.');
                            if (namespaces[0].ToUpper().Equals("ELVETIA") &&
                                namespaces[1].ToUpper().Equals("MILLEWIN"))
                            {
                                // If construction throws, the general catch below logs it, and the
                                // remaining types in this file are skipped.
                                iMillewin = (IMillewin)Activator.CreateInstance(type);
                                exit = true;
                                break;
                            }
                        }
                    }
                    if (exit)
                        break;
                }
                catch (FileLoadException e)
                {
                    _log.Warn(@"Errore caricamento assembly " + f.FullName + e);
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // GetTypes throws this when some types cannot be loaded; every loader error is
                    // logged and the whole file is skipped.
                    foreach (Exception le in ex.LoaderExceptions)
                    {
                        _log.Warn(@"Errore caricamento assembly " + le.Message + ex);
                    }
                }
                catch (BadImageFormatException e)
                {
                    // Files that are not .NET assemblies land here and are logged at debug level,
                    // below the other failures.
                    _log.Debug(@"Errore caricamento assembly " + f.FullName + e);
                }
                catch (Exception e)
                {
                    _log.Error(@"Errore caricamento assembly " + f.FullName + e);
                    if (e.InnerException != null)
                    {
                        _log.Error(@"Errore caricamento assembly: " + e);
                    }
                }
            }
            return iMillewin;
        }
        private string GetBridgePath()
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine;
            // Wow6432Node is where keys of 32-bit applications appear on 64-bit Windows.
            const string registryRoot = @"SOFTWARE\Wow6432Node\Valnotia\Millewin";
            string millePath = (string)key.OpenSubKey(registryRoot, false).GetValue("MPath");
            // The value holds the full path to the executable; cutting at its name, matched
            // case-insensitively, keeps the folder with its trailing separator.
            int l = millePath.IndexOf("Millewin.exe", StringComparison.OrdinalIgnoreCase);
            return millePath.Substring(0, l);
        }
    }
}
