using System;
using System.Diagnostics;
using System.Xml.Serialization;
using log4net;
using System.IO;

namespace Elvetia.Scheduler
{
    /// <summary>
    /// Describes a task that has to be scheduled.
    /// This is a serializable class.
    /// </summary>
    [Serializable, XmlRootAttribute("ScheduledTask", Namespace = "http://www.vendor.example/GestioneTask/")]
    public class ScheduledTask
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ScheduledTask));

        /// <summary>
        /// Description of the task.
        /// </summary>
        private string description;

        /// <summary>
        /// Name of the executable to be run, without absolute path.
        /// </summary>
        private string executable;

        /// <summary>
        /// An array of strings, containing the command line arguments for the executable.
        /// </summary>
        private string[] arguments;

        /// <summary>
        /// The time in which the task has to start, in HH:mm format.
        /// Values goes in the range 00:00 - 23:59.
        /// </summary>
        private string time;

        /// <summary>
        /// An array of bool values indicating when the task has to be run.
        /// Each item represents a day of the week, beginning from Sunday.
        /// </summary>
        public bool[] DowFlags;

        /// <summary>
        /// The directory in which the process has to start.
        /// </summary>
        private string workingDirectory;

        /// <summary>
        /// Gets/sets the description of the scheduled task.
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Gets/sets the name of the executable to be run, without absolute path.
        /// </summary>
        public string Executable
        {
            get { return executable; }
            set { executable = value; }
        }

        /// <summary>
        /// Gets/sets the command line arguments for the executable.
        /// </summary>
        public string[] Arguments
        {
            get { return arguments; }
            set { arguments = value; }
        }

        /// <summary>
        /// Gets/sets the time in which the task has to start, in HH:mm format.
        /// Values goes in the range 00:00 - 23:59.
        /// </summary>
        public string Time
        {
            get { return time; }
            set { time = value; }
        }

        /// <summary>
        /// Gets/sets the directory in which the process has to start.
        /// </summary>
        public string WorkingDirectory
        {
            get { return workingDirectory; }
            set { workingDirectory = value; }
        }

        /// <summary>
        /// Determines if the task has to be run in the specified time range,
        /// beginning INCLUSIVE and end EXCLUSIVE.
        /// The specified times must be in the HH:mm format, in the 00:00 - 23:59 range.
        /// </summary>
        /// <param name="begin">The beginning time, INCLUSIVE, in HH:mm format.</param>
        /// <param name="end">The ending time, EXCLUSIVE, in HH:mm format.</param>
        /// <returns></returns>
        public bool InTimeRange(string begin, string end)
        {
            // Both bounds and Time must be valid HH:mm (or HH.mm), otherwise TimeUtils throws
            // ArgumentException. With begin 08:00 and end 09:00, a task at 08:00 matches and one
            // at 09:00 does not.
            return TimeUtils.LessOrEquals(begin, this.Time)
                && TimeUtils.Less(this.Time, end);
        }

        /// <summary>
        /// Checks if the task has to be run on the specified day,
        /// inspecting the DowFlags array.
        /// </summary>
        /// <param name="day">The day to be checked.</param>
        /// <returns></returns>
        public bool MustRunOn(DayOfWeek day)
        {
            // DowFlags is indexed by the DayOfWeek value, Sunday being 0, so it needs seven
            // entries. A null or shorter array throws here.
            return this.DowFlags[(int)day];
        }

        /// <summary>
        /// Carries out the execution of the task.
        /// </summary>
        public int Execute()
        {
            // Any failure before the process finishes leaves this at 1, so callers cannot tell a
            // setup error from a program that itself returned 1.
            int exitCode = 1;

            log.Info("Executing task " + Description);

            string directory = GetAbsoluteWorkingDirectory();
            if (!Directory.Exists(directory)) {
                log.Error(@"Directory doesn't exist: " + directory);
                return exitCode;
            }

            string execFile = Path.Combine(directory, Executable);
            if (!File.Exists(execFile)) {
                log.Error(@"Executable file doesn't exist: " + execFile);
                return exitCode;
            }
            try {
                Process process = CreateProcessOfMyself();

                log.Info("Process.FileName     : " + process.StartInfo.FileName);
                log.Info("Process.Arguments    : " + process.StartInfo.Arguments);
                log.Info("Process.WorkingDirectory: " + process.StartInfo.WorkingDirectory);

                process.Start();

                while (!process.WaitForExit(300000));
                exitCode = process.ExitCode;
                // This check is always true at this point, since process was assigned before
                // Start.
                if (process != null) {
                    process.Close();
                }
            } catch (Exception ex) {
                // Errors from starting or waiting are only logged; the method still returns an
                // exit code instead of throwing.
                log.Error("Error in Execute()", ex);
            }

            return exitCode;
        }

        /// <summary>
        /// Gets the directory where the process would start.
        /// </summary>
        public string GetAbsoluteWorkingDirectory()
        {
            // An empty or missing working directory falls back to the current directory of the
            // running process, which may differ from call to call.
            if (this.WorkingDirectory == null || this.WorkingDirectory.Length == 0) {
                return Directory.GetCurrentDirectory();
            }
            return this.WorkingDirectory;
        }


        /// <summary>
        /// Creates a System.Diagnostics.Process object to be run.
        /// </summary>
        public Process CreateProcessOfMyself()
        {
            Process process = new Process();
            process.StartInfo.WorkingDirectory = GetAbsoluteWorkingDirectory();
            process.StartInfo.FileName = Path.Combine(process.StartInfo.WorkingDirectory, this.Executable);
            // Both output streams are redirected but never read. A program that writes a lot of
            // output can fill the pipe and stop before it exits.
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.UseShellExecute = false;

            // Every argument is joined into a single command line; Arguments must not be null or
            // the loop throws.
            string args = "";
            foreach (string s in this.Arguments) {
                // impacchettamento e raddoppio eventuale dei doppi apici
                if (s.Contains(" ") || s.Contains("\"")) {
                    args += "\"" + s.Replace("\"", "\"\"") + "\" ";
                } else if (s.Length == 0) {
                    args += "\"\" ";
                } else {
                    args += s + " ";
                }
            }
            process.StartInfo.Arguments = args;

            return process;
        }

    }
}
