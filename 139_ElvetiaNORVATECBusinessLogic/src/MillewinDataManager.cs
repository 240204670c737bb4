/*
 * Finds an IMillewin implementation by reflection in a dao assembly, creates it, connects it, and
 * disconnects it when disposed or finalized. The user-name/password constructor scans a directory
 * for dao*.dll files. The IUser constructor loads one named assembly from
 * GlobalsNorvatec.PluginPathDir and sets ConnectedMode to false before connecting. Assembly load
 * and type-scan errors are logged rather than thrown. If no implementation is found, Base stays
 * null, no connection is made, and callers must check Base before use.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Contract;
using Utility;
using Beans;
using log4net;

namespace Elvetia.NORVATEC.BusinessLogic
{
    public class MillewinDataManager : IDisposable
    {
        #region Delegati

        /// <summary>
        /// Static, so every instance shares one logger.
        /// </summary>
        private static ILog logger = LogManager.GetLogger(typeof(MillewinDataManager));

        #endregion
        
        #region private property

        /// <summary>
        /// Set only by the two loaders; stays null when no concrete IMillewin type is found or
        /// loading fails.
        /// </summary>
        private IMillewin _millewin = null;      
      
        #endregion

        /// <summary>
        /// Returns the connected instance, or null when loading found nothing.
        /// </summary>
        public IMillewin Base
        {
            get { return _millewin; }
        }


        #region Costruttore

        public MillewinDataManager(string userName, string password, DBConnectionParams backEnd)
        {
            LoadBusinissInerface(userName, password, backEnd);
        }      

        /// <summary>
        /// An empty or null daoAssemblyName skips loading entirely, so Base stays null.
        /// </summary>
        public MillewinDataManager(IUser user, string daoAssemblyName, DBConnectionParams backEnd)
        {
            LoadBusinessInterface(user, backEnd, daoAssemblyName);
        }

        #endregion

        #region Distruttore
        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~MillewinDataManager()
        {
            logger.Info("Destroy MillewinDataManager");
            UnloadBusinissInerface();
            Dispose(false);
        }
        #endregion

        #region Dispose
        /// <summary>
        /// _millewin is not cleared, so each call here or to UnloadBusinissInerface calls
        /// Disconnetti on the same instance again.
        /// </summary>
        public void Dispose()
        {
            UnloadBusinissInerface();
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        ///     Subclasses should override this method to 
        ///     release any unmanaged resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
            }
            catch (Exception e)
            {
                logger.Error(e);
            }
        }
        #endregion

        #region Private

        private void LoadBusinissInerface(string user_name, string password, DBConnectionParams backEnd)
        {
            string workDir = AppDomain.CurrentDomain.BaseDirectory;
            // The checks are lower-case substring matches on the base directory; when either
            // matches, the fixed install directory is scanned instead.
            if (workDir.ToLower().Contains(@"\source\pbl\") || workDir.ToLower().Contains(@"kmillew39"))
            {
                workDir = @"C:\Program Files (x86)\Millewin";
            }
            DirectoryInfo di = new DirectoryInfo(workDir);            
            // Only dao*.dll files (any case) are tried, in the order the directory returns them; the
            // first assembly holding a concrete IMillewin wins and the rest are never loaded.
            FileInfo[] fi = Array.FindAll(di.GetFiles("*.dll"), f => f.Name.StartsWith("dao", StringComparison.OrdinalIgnoreCase));
            // Lets the outer loop stop once the inner type loop has created an instance.
            bool found = false;

            foreach (FileInfo f in fi)
            {
                try
                {
                    Assembly a = Assembly.LoadFrom(f.FullName);
                    Type[] types = a.GetTypes();
                    foreach (Type type in types)
                    {
                        // The interface type itself passes IsAssignableFrom but is abstract, so
                        // only concrete implementing classes qualify.
                        if (typeof(IMillewin).IsAssignableFrom(type) && type.IsAbstract == false)
                        {
                            // Needs a public parameterless constructor; otherwise the exception
                            // falls to the general catch below and the next file is tried.
                            _millewin = (IMillewin)Activator.CreateInstance(type);
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
                catch (System.IO.FileLoadException fle)
                {
                    logger.Warn("Errore nel caricamento dell'assembly " + f.FullName, fle);
                }
                catch (ReflectionTypeLoadException rtle)
                {
                    // GetTypes throws this when some types cannot be resolved; each loader
                    // exception is logged, and the scan moves on to the next file.
                    foreach (var ex in rtle.LoaderExceptions)
                    {
                        logger.Warn("Errore nel caricamento dell'assembly: " + ex.Message, rtle);
                    }
                }
                catch (BadImageFormatException bife)
                {
                    // Logged only at Debug, so a dao*.dll that is not a managed assembly is
                    // skipped quietly.
                    logger.Debug("Errore nel caricamento dell'assembly " + f.FullName, bife);
                }
                catch (Exception e)
                {
                    logger.Error("Errore nel caricamento dell'assembly " + f.FullName, e);
                    if (e.InnerException != null)
                    {
                        logger.Error("Inner Exception:", e.InnerException);
                    }
                }
            }
            // Connects only when a type was found.
            if (_millewin != null)
            {
                _millewin.Connetti("NORVATEC", "MILLEWIN", user_name, password, (DBConnectionParams)backEnd);
            }
        }

        private void LoadBusinessInterface(IUser user, DBConnectionParams backEnd, string daoAssemblyName = "")
        {
            if (!String.IsNullOrEmpty(daoAssemblyName))
            {
                try
                {
                    string daoPath = Path.Combine(GlobalsNorvatec.PluginPathDir, daoAssemblyName);
                    if (!File.Exists(daoPath))
                    {
                        // Caught by the general catch below, so a missing file is only logged and
                        // Base stays null.
                        throw new Exception("Missing " + daoAssemblyName + " file in working directory");
                    }

                    Assembly a = Assembly.LoadFrom(daoPath);

                    Type[] types = a.GetTypes();
                    foreach (Type type in types)
                    {
                        if (typeof(IMillewin).IsAssignableFrom(type) && type.IsAbstract == false)
                        {
                            _millewin = (IMillewin)Activator.CreateInstance(type);
                            // The first concrete type in GetTypes order wins; any others are
                            // ignored.
                            break;
                        }
                    }
                    
                }
                catch (System.IO.FileLoadException fle)
                {
                    logger.Warn("Errore nel caricamento dell'assembly " + daoAssemblyName, fle);
                }
                catch (ReflectionTypeLoadException rtle)
                {
                    foreach (var ex in rtle.LoaderExceptions)
                    {
                        logger.Warn("Errore nel caricamento dell'assembly: " + ex.Message, rtle);
                    }
                }
                catch (BadImageFormatException bife)
                {
                    logger.Debug("Errore nel caricamento dell'assembly " + daoAssemblyName, bife);
                }
                catch (Exception e)
                {
                    logger.Error("Errore nel caricamento dell'assembly " + daoAssemblyName, e);
                    if (e.InnerException != null)
                    {
                        logger.Error("Inner Exception:", e.InnerException);
                    }
                }
            }
            if (_millewin != null)
            {
                // Set before Connetti, and only on this path; the directory-scan path leaves
                // ConnectedMode at whatever the instance starts with.
                _millewin.ConnectedMode = false;
                _millewin.Connetti("NORVATEC", "MILLEWIN", user, (DBConnectionParams)backEnd);
            }
        }

        /// <summary>
        /// Public, so callers can disconnect early.
        /// </summary>
        public void UnloadBusinissInerface()
        {
            if (_millewin != null)
            {
                _millewin.Disconnetti();
            }
        }

        #endregion
    }
}
