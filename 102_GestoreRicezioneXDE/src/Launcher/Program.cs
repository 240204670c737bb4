/*
 * Starts the program: it registers a logger from a file under the application's base folder, makes
 * HTTPS connections require certificates with no policy errors, then opens one of two forms
 * depending on the configured mode. If the mode matches neither value, Main returns without
 * showing any window.
 */
using System;
using System.Windows.Forms;
using log4net;
using Elvetia.Log;
using Utility.commons;
using Utility.configuration;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Launcher
{
	static class Program
	{
		/// <summary>
		/// Punto di ingresso principale dell'applicazione.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			// Must run before any window is created, otherwise Windows Forms throws
			// InvalidOperationException.
			Application.SetCompatibleTextRenderingDefault(false);
			string fileInfo = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1)),
				gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1));
			LoggerManager.AddToLogger(gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1), new FileInfo(fileInfo));

            var log = LogManager.GetLogger(gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1), gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1));
            // Set process-wide on ServicePointManager, so it applies to every later connection
            // made through it.
            System.Net.ServicePointManager.ServerCertificateValidationCallback =
               delegate (object obj, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
               {
                   return errors == SslPolicyErrors.None;
               };

            if (GestoreRicezioneXDE.Settings.Instance.modalita.Equals(gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1)))
			{
				Application.Run(new GestoreRicezioneXDE.GestoreRicezione(log));
			} 
			else if (GestoreRicezioneXDE.Settings.Instance.modalita.Equals(gaOIRpXswUelKWH8K45.AQEC5lXCUNfZP2bkgYf.L3fXMLeMVW(-1)))
			{
				Application.Run(new GestoreRicezioneXDE.ConfermaForm(log));
			}
		}
	}
}
