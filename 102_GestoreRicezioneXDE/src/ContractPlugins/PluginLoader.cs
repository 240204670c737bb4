using System;
using System.IO;
using System.Reflection;

using log4net;

using Microsoft.Win32;
using Elvetia.Millewin.Contract;

namespace ContractPlugins
{
	// Questa classe carica le DLL della cartella di Millewin per individuare l'istanza di IMillewin da usare
	internal class PluginLoader
	{
		ILog log;

		public PluginLoader(ILog logger)
		{
			this.log = logger;
		}

		public IMillewin LoadContract()
		{
			IMillewin millewin = getIMillewin(gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1));

			if (millewin != null)
			{
				// Utils is initialised only when a plugin was found. Otherwise null is returned
				// and callers must handle that.
				Utils.Init(millewin);
			}
			return millewin;
		}

		// Crea l'istanza di IMillewin
		private IMillewin getIMillewin(string className)
		{
			IMillewin instance = null;

			DirectoryInfo directory = new DirectoryInfo(getMillewinDirPath());
			FileInfo[] files = directory.GetFiles(gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1));

			Boolean pcErrSalvato = false;

			// carica la dll che contiene la classe che implementa l'interfaccia IMillewin
			foreach (FileInfo classFile in files)
			{
				try
				{
					Assembly assemblyLoaded = Assembly.LoadFrom(classFile.FullName);

					// recupera la classe che implementa l'interfaccia IMillewin di Millewin
					Type[] typeList = assemblyLoaded.GetTypes();
					foreach (Type type in typeList)
					{
						if ((typeof(IMillewin).IsAssignableFrom(type)) && !type.IsAbstract) // ritorna true solo se type implementa IMillewin, esclude le interfacce e le classi astratte
						{
							string[] dllNameSpace = type.FullName.Split('.');

							// Only types whose first two namespace segments match, compared in
							// upper case, are accepted. A type with fewer than two segments throws
							// here, and the general catch then skips the rest of that file.
							if (dllNameSpace[0].ToUpper().Equals(gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1)) &&
								dllNameSpace[1].ToUpper().Equals(gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1)))
							{
								// The first matching type wins. The order of files from GetFiles
								// is not guaranteed, so with several candidates the chosen one can
								// vary.
								instance = (IMillewin)Activator.CreateInstance(type);
								pcErrSalvato = true;
								break;
							}
						}
					}

					// This leaves the file loop as soon as one instance is created, so the
					// remaining DLLs are never loaded.
					if (pcErrSalvato)
					{
						break;
					}
				}
				catch (FileLoadException ex)
				{
					log.Warn(gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1) + classFile.FullName + ex);
				}
				catch (ReflectionTypeLoadException ex)
				{
					foreach (var le in ex.LoaderExceptions)
						log.Warn(gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1) + le.Message + ex);
				}
				catch (BadImageFormatException ex)
				{
					// Native or otherwise non-.NET DLLs in the folder are expected, so they are
					// logged only at Debug level.
					log.Debug(gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1) + classFile.FullName + ex);
				}
				catch (Exception ex)
				{
					log.Error(gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1) + classFile.FullName + ex);

					if (ex.InnerException != null)
					{
						log.Error(gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1) + ex);
					}
				}
			}

			return instance;
		}

		private String getMillewinDirPath()
		{
			RegistryKey key = global::Microsoft.Win32.Registry.LocalMachine;
			String subKey = gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1);
			// The key and the value must exist. This method runs outside the per-file try, so a
			// missing one throws to the caller of LoadContract.
			key = key.OpenSubKey(subKey, false);

			// Read values using GetValue

			String dir = (String)key.GetValue(gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1));

			int index = dir.IndexOf(gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1));

			// The path is cut at the first occurrence of the marker. If the marker is absent,
			// IndexOf returns -1 and Substring throws.
			return dir.Substring(0, index);
		}

	}

}
