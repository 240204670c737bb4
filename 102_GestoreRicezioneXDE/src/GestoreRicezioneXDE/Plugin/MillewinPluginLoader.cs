/*
 * Finds and creates the Millewin plugin. It reads the install's DATA_PATH from the local machine
 * registry and cuts it to the folder before BIN. It then loads each DLL there and scans for a
 * concrete IMillewin type under the requested namespace. The first match is created and passed to
 * Utils.Init; with no match, null is returned and Init is skipped.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;
using Microsoft.Win32;
using Elvetia.Millewin.Contract;

namespace GestoreRicezioneXDE.Plugin
{
	internal class MillewinPluginLoader
	{
		public MillewinPluginLoader(ILog log)
		{
			this.log = log;
		}

		public IMillewin LoadMillewin()
		{
			IMillewin millewin = this.FindPlugin("PluginCampiMillewinCommon.PluginStart");
			if (millewin != null)
			{
				Utils.Init(millewin);
			}
			return millewin;
		}

		/// <summary>
		/// A failure in one DLL is logged and the scan goes on to the next file.
		/// </summary>
		private IMillewin FindPlugin(string pluginTypeName)
		{
			IMillewin result = null;
			DirectoryInfo directoryInfo = new DirectoryInfo(this.GetMillewinPath());
			FileInfo[] files = directoryInfo.GetFiles("*.dll");
			bool found = false;
			foreach (FileInfo fileInfo in files)
			{
				try
				{
					foreach (Type type in Assembly.LoadFrom(fileInfo.FullName).GetTypes())
					{
						bool isPluginType = typeof(IMillewin).IsAssignableFrom(type) && !type.IsAbstract;
						if (isPluginType)
						{
							string[] nameParts = type.FullName.Split(new char[]
							{
								'.'
							});
							// Only the first two dot-separated segments are compared, ignoring
							// case, so a type under PluginCampiMillewinCommon.PluginStart.Sub also
							// matches.
							bool nameMatches = nameParts[0].ToUpper().Equals(pluginTypeName.Split('.')[0].ToUpper()) && nameParts[1].ToUpper().Equals(pluginTypeName.Split('.')[1].ToUpper());
							if (nameMatches)
							{
								result = (Activator.CreateInstance(type) as IMillewin);
								found = true;
								break;
							}
						}
					}
					// The inner break only leaves the type loop, so this flag ends the file loop
					// and the first match wins.
					if (found)
					{
						break;
					}
				}
				catch (FileLoadException ex)
				{
					this.log.Warn("Impossibile importare il plugin : " + fileInfo.FullName + ex);
				}
				catch (ReflectionTypeLoadException ex2)
				{
					foreach (Exception ex3 in ex2.LoaderExceptions)
					{
						this.log.Warn("Problemi nel caricare il plugin : " + ex3.Message + ex2);
					}
				}
				catch (BadImageFormatException ex4)
				{
					// Native, non-.NET DLLs in the folder end up here, so they are logged only at
					// debug level.
					this.log.Debug("Impossibile importare la dll : " + fileInfo.FullName + ex4);
				}
				catch (Exception ex5)
				{
					this.log.Error("Impossibile caricare nessuna dll : " + fileInfo.FullName + ex5);
					if (ex5.InnerException != null)
					{
						this.log.Error("Inner exception è\n " + ex5);
					}
				}
			}
			return result;
		}

		private string GetMillewinPath()
		{
			string dataPath = (string)Registry.LocalMachine.OpenSubKey("Software\\Elvetia\\Millewin", false).GetValue("DATA_PATH");
			// Everything from the first case-sensitive "BIN" is dropped, so C:\Mw\BIN\Data yields
			// C:\Mw\.
			int binIndex = dataPath.IndexOf("BIN");
			return dataPath.Substring(0, binIndex);
		}

		private ILog log;
	}
}
