/*
 * Finds the directory registered for MILLEWIN.EXE under the App Paths registry key, loads DAO.dll
 * from there and creates the first concrete IMillewin implementation whose namespace starts with
 * DAO.Millewin. loadBL drives the sequence: LoadMw calls findMillewinDir, scans the loaded types
 * and returns the instance or null, and Utils.Init is called only with a non-null instance. Errors
 * while loading or inspecting an assembly are logged through the injected logger, and the loop
 * moves on to the next file.
 */
using System;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using Microsoft.Win32;
using Elvetia.Log;

namespace GestoreRicezioneXDE
{
    internal class LoaderBL
    {
        private ILog logger;

        public LoaderBL(ILog _logger)
        {
            // The catch blocks in LoadMw use this logger to report assembly load failures.
            this.logger = _logger;
        }
        /// <summary>
        /// Carica e inizializza le Business Logic server
        /// </summary>
        /// <returns></returns>
        public Elvetia.Millewin.Contract.IMillewin loadBL()
        {
            // mw is null when no matching type was found; Init is then skipped and the caller
            // receives null.
            Elvetia.Millewin.Contract.IMillewin mw = LoadMw("dao.dll");

            //AVVIO LA BUSINESS LOGIC MILLEWIN
            if (mw != null)
                Elvetia.Millewin.Contract.Utils.Init(mw);

            return mw;
        }

        private Elvetia.Millewin.Contract.IMillewin LoadMw(string blname)
        {
            Elvetia.Millewin.Contract.IMillewin mw = null;

            DirectoryInfo di = new DirectoryInfo(findMillewinDir());
            FileInfo[] files = di.GetFiles("DAO.dll");
            bool find = false;

            foreach (FileInfo file in files)
            {
                try
                {
                    var assembly = Assembly.LoadFrom(file.FullName);
                    var types = assembly.GetTypes();

                    foreach( Type type in types )
                    {
                        string[] splittedTypeName;
                        
                        // Abstract types are excluded because Activator.CreateInstance cannot
                        // construct them; interfaces count as abstract, so IMillewin itself is
                        // skipped.
                        if (typeof(Elvetia.Millewin.Contract.IMillewin).IsAssignableFrom(type) && !type.IsAbstract)
                        {
                            splittedTypeName = type.FullName.Split('.');
                            // ToUpper makes the comparison case-insensitive, so Dao.Millewin.Impl
                            // matches but Dao.Other.Impl does not.
                            if (splittedTypeName[0].ToUpper().Equals("DAO") && splittedTypeName[1].ToUpper().Equals("MILLEWIN"))
                            {
                                // CreateInstance needs a public parameterless constructor; break
                                // leaves the type loop, and the find flag below then leaves the
                                // file loop.
                                mw = (Elvetia.Millewin.Contract.IMillewin)Activator.CreateInstance(type);
                                find = true;
                                break;
                            }
                        }
                    }
                    if (find)
                        break;
                }
                catch (System.IO.FileLoadException FLEx)
                {
                    logger.Warn("Errore nel caricamento dell'assembly " + file.FullName + FLEx);
                    continue;
                }
                catch (System.Reflection.ReflectionTypeLoadException RTEx)
                {
                    // GetTypes fails when some types' dependencies cannot be resolved; each
                    // underlying loader exception is logged before the next file is tried.
                    foreach (var ex in RTEx.LoaderExceptions)
                    {
                        logger.Warn("Errore nel caricamento dell'assembly: " + ex.Message + RTEx);
                    }
                    continue;
                }
                catch (System.BadImageFormatException BIEX)
                {
                    // This exception is raised for a file that is not a loadable .NET assembly,
                    // and it is logged only at Debug level.
                    logger.Debug("Errore nel caricamento dell'assembly " + file.FullName + BIEX);
                    continue;
                }
                catch (Exception Ex)
                {
                    logger.Error("Errore nel caricamento dell'assembly " + file.FullName + Ex);                    
                    if (Ex.InnerException != null)
                    {
                        logger.Error("Inner Exception:" + Ex);
                    }                    
                    continue;
                }
            }
            return mw;
        }
        //Estrae la cartella di Millewin
        private String findMillewinDir()
        {
            RegistryKey registro = Registry.LocalMachine;

            String szKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\MILLEWIN.EXE";
            String millewindir = (String)registro.OpenSubKey(szKey, false).GetValue("Path");
            // Only the text before the first semicolon is kept; without a semicolon the whole
            // value is returned.
            int pos = millewindir.IndexOf(";");
            if (pos < 0)
                return millewindir;

            return millewindir.Substring(0, pos);
        }
    }
}
