/*
 * Launches an executable given on the command line and waits for it to finish, once an
 * installation registry key is found under HKEY_LOCAL_MACHINE. Two string values in the program's
 * subkey, parsed by Project.String2Logic, turn on debug message boxes and temporarily clearing
 * NO_AUTO_DISCONNECT while the child runs. A status text, "OK" on success, is always written to
 * the console.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace launch_millepat
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string sMsg = "OK";
            bool bLaunchDebug = false;
            bool bSetNoAutoDisconnect = false;
            try
            {
                RegistryKey rk = Registry.LocalMachine;
                // Whether this parent key exists decides the "not installed" outcome. Opening it
                // writable needs write access to HKLM, and a denial lands in the catch below.
                RegistryKey sk1 = rk.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza", true);
                if (sk1 != null)
                {
                    sk1 = rk.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza\millepat", true);
                    string sValue = "";
                    if (sk1 != null)
                    {
                        // Values that are missing or not strings come back null and leave the flag
                        // false.
                        sValue = sk1.GetValue("NO_AUTO_DISCONNECT") as string;
                        if (!String.IsNullOrEmpty(sValue))
                        {
                            bSetNoAutoDisconnect = Project.String2Logic(sValue);
                        }
                        sValue = sk1.GetValue("debug_launcher") as string;
                        if (!String.IsNullOrEmpty(sValue))
                        {
                            bLaunchDebug = Project.String2Logic(sValue);
                        }
                    }

                    // Expected arguments are the executable path and a folder to append to the
                    // child's PATH. Any other count gives the usage message.
                    if (args.Length == 2)
                    {
                        if (bSetNoAutoDisconnect)
                        {
                            // The flag is set to "0" only for the child's lifetime and restored to
                            // "1" afterwards. An exception thrown by the launch skips the restore.
                            sk1.SetValue("NO_AUTO_DISCONNECT", "0");
                        }
                        if (bLaunchDebug)
                        {
                            MessageBox.Show(String.Format("exe:{0}\npath:{1}", args[0], args[1]));
                        }
                        Project.ExecAndWait(args[0], args[1]);
                        if (bLaunchDebug)
                        {
                            MessageBox.Show("Done");
                        }

                        if (bSetNoAutoDisconnect)
                        {
                            sk1.SetValue("NO_AUTO_DISCONNECT", "1");
                        }

                    }
                    else
                    {
                        sMsg = "Chiamata con parametri non corretti.\r\nEsempio d'uso: launch_millepat <millepat path> <millewin dll folder>";
                    }

                }
                else
                {
                    sMsg = "MW non installato";
                }
            }
            catch (Exception ex)
            {
                sMsg = String.Format("Errore interno: {0}", ex.Message);
            }

            // Reached on every path, including errors caught above, so the caller always gets one
            // line of status.
            if (sMsg != "")
            {
                Console.Out.Write(sMsg);
                if (bLaunchDebug)
                {
                    MessageBox.Show(sMsg);
                }
            }
        }



    }
}
