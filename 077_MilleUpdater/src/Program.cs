/*
 * Starts the updater. Unless the registry disables elevation, a launch without administrator
 * rights restarts itself with the runas verb and then exits. Otherwise it checks a registry switch
 * that can stop startup, prepares the process and logging, and runs the main window through
 * SingleApplication.
 */
using log4net.Config;
using SingleInstance;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;
using log4net;
using System.Security;



namespace MilleUpdater
{
    static class Program
    {
        /// <summary>
        /// Il punto di ingresso principale dell'applicazione.
        /// </summary>
        [STAThread]
        static void Main()

        {
            
           
             Boolean forceAdmin = false;
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza"))
            {
                if (key != null)
                {
                    // Only a value of "no", in any letter case, skips elevation; a missing value
                    // reads as "yes".
                    forceAdmin = key.GetValue("admin_liveupdate", "yes").ToString().ToLower() == "no";
                    key.Close();
                }
            }


            if (!forceAdmin && !ManifestUtil.Level.IsRunAsAdmin())
            {
                var startInfo = new System.Diagnostics.ProcessStartInfo
                {
                    UseShellExecute = true,
                    WorkingDirectory = Environment.CurrentDirectory,
                    FileName = Assembly.GetEntryAssembly().CodeBase,
                    Verb = "runas"

                };

                // A failed relaunch is ignored, so this unelevated instance simply ends without
                // showing anything.
                try
                {
                    Process.Start(startInfo);
                }
                catch
                {
                }
               
            }

            else
            {


                String start_liveupdate = String.Empty;
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza"))
                {
                    if (key != null)
                    {
                        start_liveupdate = key.GetValue("start_liveupdate", "").ToString();
                        key.Close();
                    }
                }
                // A "no" value in any letter case ends the program before any window or logging is
                // set up.
                if (!String.IsNullOrEmpty(start_liveupdate) && start_liveupdate.ToLower() == "no")
                    return;

                // The affinity bitmask 2 pins the process to the second logical processor, which
                // exists only when more than one is reported.
                if (Environment.ProcessorCount > 1)
                    Process.GetCurrentProcess().ProcessorAffinity = new IntPtr(2);
                // Makes relative paths resolve against the executable's folder rather than the
                // launch directory; on failure the directory stays unchanged.
                try
                {
                    String path = Path.GetDirectoryName(Application.ExecutablePath);
                    Directory.SetCurrentDirectory(path);
                }
                catch { }
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Logging is configured only when this XML file sits beside the executable, and
                // ConfigureAndWatch reapplies it whenever the file changes.
                String appLogIni = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "milleupdater.log.xml");
                if (File.Exists(appLogIni))
                    XmlConfigurator.ConfigureAndWatch(new FileInfo(appLogIni));

                SingleApplication.Run(new WMain());
            }
        }





    }


}
