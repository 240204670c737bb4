/*
 * Starts a Windows Forms app, first deciding whether it must relaunch itself elevated, and holds
 * helpers for a scheduler task list kept in an XML file beside the executable. Unless a registry
 * flag or the current Windows role allows running as is, Main relaunches the entry assembly with
 * the runas verb and this instance ends. Utility loads the task file (an empty database if it is
 * missing), replaces a task by description, writes the file back and restarts a Windows service.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace ControlManager
{
	/// <summary>
	/// Riassunto di Program.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Indica se il programma viene eseguito con privilegi di amministratore o meno
		/// </summary>
		static private bool IsRunAsAdmin()
		{
			// Checks the current process token for the built-in Administrators role.
			System.Security.Principal.WindowsIdentity id =
				System.Security.Principal.WindowsIdentity.GetCurrent();
			System.Security.Principal.WindowsPrincipal p = new
												  System.Security.Principal.WindowsPrincipal(id);
			return p.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
		}

		/// <summary>
		/// Il punto di ingresso principale dell'applicazione.
		/// </summary>
		[STAThread]
		static void Main()
		{
			bool isUserAdmin = false;
			// A missing key leaves the flag false, so IsRunAsAdmin alone decides.
			using (Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza"))
			{
				if (registryKey != null)
				{
					// An absent value defaults to "yes"; only "no", in any letter case, skips
					// elevation.
					isUserAdmin = (bool)(registryKey.GetValue("admin_liveupdate", "yes").ToString().ToLower() == "no");
					registryKey.Close();
				}
			}

			// Example: with the key missing and no elevation, this is true and the app relaunches;
			// with the value "NO", the form opens directly.
			if (!(bool)isUserAdmin && !IsRunAsAdmin())
			{
				var info = new ProcessStartInfo();
				// The runas verb is honored only through the shell, so ShellExecute must be on.
				info.UseShellExecute = true;
				info.WorkingDirectory = Environment.CurrentDirectory;
				info.FileName = System.Reflection.Assembly.GetEntryAssembly().CodeBase;
				info.Verb = "runas"; // need admin
				try
				{
					// If the elevation prompt is refused or fails, the exception is dropped and
					// Main returns, so no window opens.
					Process.Start(info); // restart the app with admin
				}
				catch
				{ }
			}
			else
			{
				// The mask sets only bit 1, the second processor, so it is applied only when that
				// processor exists.
				if (Environment.ProcessorCount > 1)
					System.Diagnostics.Process.GetCurrentProcess().ProcessorAffinity = (IntPtr)0x0002; //schedule on 2nd core

				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				SingleInstance.SingleApplication.Run(new frmMain());
			}
		}
	}

	internal static class Utility
	{
		public static void AddScheduledTask(string nome_task, string[] command_line, bool[] dayOfWeek, string app_file_name, string startTime)
		{
			Elvetia.Scheduler.SchedulerDatabaseDAO dao = new Elvetia.Scheduler.SchedulerDatabaseDAO();
			Elvetia.Scheduler.SchedulerDatabase database;
			// The existence check, the load and the write all use the file in the startup folder.
			if (File.Exists(Path.Combine(Application.StartupPath, "scheduled_tasks.xml")))
				database = dao.LoadDatabase(Path.Combine(Application.StartupPath, "scheduled_tasks.xml"));
			else
				database = new Elvetia.Scheduler.SchedulerDatabase();

			// Only the task the lookup returns is removed before the new one is added.
			Elvetia.Scheduler.ScheduledTask oldtask = database.FindTaskByDescription(nome_task);
			if (oldtask != null)
				database.DeleteTask(oldtask);

			Elvetia.Scheduler.ScheduledTask newtask = CreateTask(nome_task, command_line, dayOfWeek, app_file_name, startTime);
			database.Add(newtask);
			// The service restart below reloads this same file.
			dao.WriteToFile(Path.Combine(Application.StartupPath, "scheduled_tasks.xml"), database);

			RestartSchedulerService();
		}

		public static bool ExistScheduledTask(string nome_task)
		{
			Elvetia.Scheduler.SchedulerDatabaseDAO dao = new Elvetia.Scheduler.SchedulerDatabaseDAO();
			Elvetia.Scheduler.SchedulerDatabase database;
			// A missing file means no tasks, and no file is created.
			if (File.Exists(Path.Combine(Application.StartupPath, "scheduled_tasks.xml")))
				database = dao.LoadDatabase(Path.Combine(Application.StartupPath, "scheduled_tasks.xml"));
			else
				return false;
			return database.FindTaskByDescription(nome_task) != null;
		}

		private static Elvetia.Scheduler.ScheduledTask CreateTask(string name, string[] command_line, bool[] dayOfWeek, string app_file_name, string startTime)
		{
			Elvetia.Scheduler.ScheduledTask task;
			// Setting Description may throw ArgumentException; the user is then warned and null is
			// returned instead of a task.
			try
			{
				task = new Elvetia.Scheduler.ScheduledTask();
				task.Description = name;
			}
			catch (ArgumentException)
			{
				MessageBox.Show("Task gia esistente con lo stesso nome!", "Control Manager - Scheduler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}

			task.Executable = app_file_name;
			task.Arguments = command_line;
			task.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
			task.DowFlags = dayOfWeek;
			task.Time = startTime;
			return task;
		}

		public static void RestartSchedulerService()
		{
			Elvetia.Scheduler.SchedulerDatabaseDAO dao = new Elvetia.Scheduler.SchedulerDatabaseDAO();
			Elvetia.Scheduler.SchedulerDatabase database;
			if (File.Exists(Path.Combine(Application.StartupPath, "scheduled_tasks.xml")))
				database = dao.LoadDatabase(Path.Combine(Application.StartupPath, "scheduled_tasks.xml"));
			else
				database = new Elvetia.Scheduler.SchedulerDatabase();

			System.ServiceProcess.ServiceController schedulerController = null;
			try
			{
				// If no service has this name, reading Status throws and the message box reports
				// it.
				schedulerController = new System.ServiceProcess.ServiceController("MillewinTaskService");
				if (schedulerController.Status == System.ServiceProcess.ServiceControllerStatus.Running)
				{
					schedulerController.Stop();
					// Each wait is capped at 5000 ms; a timeout throws and is reported the same
					// way.
					schedulerController.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(5000));
				}
				// With no tasks, the service is stopped and not started again, so it runs none of
				// the deleted tasks; adding a task starts it again.
				if (database.Tasks.Length == 0)
					return;
				schedulerController.Start();
				schedulerController.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(5000));
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, "Millewin Task Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public static string[] BuildSyncCommandLine()
		{
			List<string> sync_params = new List<string>();
			// The result is always a one-element array holding "/U=1".
			sync_params.Add("/U=1");
			return sync_params.ToArray();
		}
	}
}
