/*
 * Starts a child process with an extended PATH and blocks until it exits, and parses loose yes/no
 * registry text into a bool.
 */
using System.Diagnostics;
using System;

namespace launch_millepat
{
    internal static class Project
    {
        public static void ExecAndWait(string sExecutable, string sAdditionalPath)
        {
            // UseShellExecute must stay false, because the environment edits below only apply to a
            // process started without the shell.
            var process1 = new Process
            {
                StartInfo =
                {
                    UseShellExecute = false,
                    FileName = sExecutable,
                    WorkingDirectory = System.IO.Path.GetDirectoryName(sExecutable)
                }
            };

            string path = process1.StartInfo.EnvironmentVariables["PATH"];

            string newPath = "";
            // Example: with PATH "C:\a;C:\b", adding "C:\b" leaves it unchanged, while adding
            // "D:\dll" gives "C:\a;C:\b;D:\dll".
            if(path.Contains(sAdditionalPath))
            {
                newPath = path;
            }
            else
            {
                newPath = String.Format("{0};{1}", path, sAdditionalPath);
            }
            process1.StartInfo.EnvironmentVariables["PATH"] = newPath;

            process1.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            process1.Start();
            process1.WaitForExit();
        }
        public static bool String2Logic(string sValue)
        {
            bool bReturn = false;

            if (sValue.Trim() != "")
            {
                sValue = sValue.ToLower().Trim();

                // The first character decides the result, so " Yes " becomes "yes" and gives true.
                // "0" and "no" give false.
                bReturn = "tsy1+".Contains(sValue.Substring(0, 1)) || sValue == ".t.";
            }

            return bReturn;
        }

    }
}
