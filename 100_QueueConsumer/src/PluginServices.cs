#region Using Directives

using Beans;

using Elvetia.Queue.Consumer;

using QueueConsumer.Properties;
using QueueConsumer.Types;

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

#endregion

namespace QueueConsumer
{
    /// <summary>
    /// Host side of the plugin contract: finds Plugin_*.dll files, creates every public concrete
    /// IQueuePlugin type in them, and gives each instance a link back to this object.
    /// </summary>
    public class PluginServices : IPluginHost
    {

        #region Private Fields

        /// <summary>
        /// Holds one entry per plugin instance, so a single assembly with several matching types
        /// adds several entries.
        /// </summary>
        private AvailablePlugins colAvailablePlugins = new AvailablePlugins();

        private static log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(PluginServices));

        #endregion Private Fields

        #region Public Constructors

        public PluginServices()
        {

        }

        #endregion Public Constructors

        #region Public Properties

        public AvailablePlugins AvailablePlugins
        {
            get
            {
                return colAvailablePlugins;
            }
            set
            {
                colAvailablePlugins = value;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public void FindPlugins()
        {
            // Searches the application's base folder, which is where the executable lives, not the
            // current working directory.
            FindPlugins(AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// Get the list of available plugins
        /// </summary>
        public void FindPlugins(string Path)
        {
            //Clear the list first
            colAvailablePlugins.Clear();

            //Lookup all files in the current directory
            foreach (string sFile in Directory.GetFiles(Path, "Plugin_*"))
            {
                // The pattern "Plugin_*" also matches names like Plugin_x.dll.bak, so the
                // extension is checked as well.
                FileInfo oFileInfo = new FileInfo(sFile);

                //Only files that end with .dll are of our interest since we are looking for assemblies
                if (oFileInfo.Extension.Equals(".dll"))
                {
                    // A failure while loading one file is logged and the scan goes on, so one
                    // broken library does not stop the others from loading.
                    try
                    {
                        // Directory.GetFiles already filtered by the pattern, so this check only
                        // adds a lowercase match on the name.
                        if (oFileInfo.Name.ToLower().Contains("plugin_"))
                        {
                            AddPlugin(sFile);
                        }
                    }
                    catch (Exception oException)
                    {
                        Logger.Error(this, oException);
                    }
                }
            }
        }

        /// <summary>
        /// Close the plugins
        /// </summary>
        public void ClosePlugins()
        {
            //Go through each of the plugin in the collection and unload them
            foreach (AvailablePlugin oPlugin in colAvailablePlugins)
            {
                // Dropping the instance reference does not unload the assembly; under .NET
                // Framework a library loaded with LoadFrom stays in the AppDomain until the
                // process exits.
                oPlugin.Instance = null;
            }

            //Clear the plugin collection
            colAvailablePlugins.Clear();
        }

        /// <summary>
        /// Add the plugin to the collection
        /// </summary>
        /// <param name="FileName">Assembly file name</param>
        public void AddPlugin(string FileName)
        {
            //Here the FileName (the DLL located in the Plugins directory) will be loaded and all exported types will be obtained.
            Assembly oAssembly = Assembly.LoadFrom(FileName);

            // Assembly.LoadFrom runs before this try, so a file that is not a valid assembly
            // throws to the caller (FindPlugins logs it). Only errors from the type scan are
            // handled here.
            try
            {
                //Get all types in the assembly
                Type[] colTypes = oAssembly.GetTypes();

                //Scan all these types to find out the plugin
                foreach (Type oType in colTypes)
                {
                    // Only public, non-abstract types can be created here through
                    // Activator.CreateInstance with no arguments.
                    if (oType.IsPublic)
                    {
                        //We only look at public types
                        if (!oType.IsAbstract)
                        {
                            //We only look at non abstract types

                            //Find out the type which is of type Elvetia.Queue.Consumer.IQueuePlugin
                            Type oInterface = oType.GetInterface("Elvetia.Queue.Consumer.IQueuePlugin", true);

                            //Found one
                            if (oInterface != null)
                            {
                                // The matched type needs a public parameterless constructor, or
                                // CreateInstance throws and the catch below ends the scan of this
                                // assembly.
                                AvailablePlugin oPlugin = new AvailablePlugin()
                                {
                                    AssemblyPath = FileName,

                                    Instance = (IQueuePlugin)Activator.CreateInstance(oAssembly.GetType(oType.ToString()))
                                };

                                //Make a link to us so that plugins can access the host
                                oPlugin.Instance.Host = this;

                                //Record this available plugin in our collection
                                colAvailablePlugins.Add(oPlugin);

                                //Release all resources
                                oPlugin = null;
                            }
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                // Only type-load failures are logged; any other exception, such as a constructor
                // throwing, is swallowed without a trace, and plugins added before it stay in the
                // collection.
                if (oException is ReflectionTypeLoadException)
                {
                    ReflectionTypeLoadException oTypeLoadException = oException as ReflectionTypeLoadException;

                    foreach (Exception oLoaderEx in oTypeLoadException.LoaderExceptions)
                    {
                        Logger.Error(this, oLoaderEx);
                    }
                }
            }

            //Clean up!
            oAssembly = null;

        }     

        /// <summary>
        /// Show the feedback reported by a plugin
        /// </summary>
        /// <param name="Feedback">Message</param>
        /// <param name="Plugin">Plugin making the call</param>
        public void Feedback(string Feedback, IQueuePlugin Plugin)
        {
            // Shown modally, so the calling thread blocks until the user closes the dialog.
            frmFeedback oFeedback = new frmFeedback()
            {
                PluginAuthor = "By: " + Plugin.Author,
                PluginDesc = Plugin.Description,
                PluginName = Plugin.Name,
                PluginVersion = Plugin.Version,
                Feedback = Feedback
            };

            oFeedback.ShowDialog();
        }

        #endregion  Public Methods
    }
}
