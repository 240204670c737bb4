/*
 * Appends a timestamped entry with the given message to history.txt in the application base
 * directory, creating the file on first use; errors from the append itself are swallowed.
 */
using System;
using System.IO;

namespace MilleUpdater
{
	public static class HistoryWriter
	{
		static string m_exePath = string.Empty;
		public static void Write(string message)
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "history.txt");
			// Creating the file sits outside the try, so an exception here reaches the caller;
			// Dispose releases the handle so AppendText can reopen the file.
			if(!File.Exists(path))
				File.Create(path).Dispose();
			try
			{
				using(StreamWriter w = File.AppendText(path))
				{
					AppendMessage( message, w );
				}
			}
			catch { }
		}

		/// <summary>
		/// Each entry is a blank line, an "Entry :" line with the long time and date, a spacer
		/// line, the message line and a dashed separator.
		/// </summary>
		private static void AppendMessage(string message, TextWriter txtWriter)
		{
			// Write a line of text to the file
			try
			{
				txtWriter.Write("\r\nEntry : ");
				txtWriter.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(),DateTime.Now.ToLongDateString());
				txtWriter.WriteLine("  :");
				txtWriter.WriteLine("  :{0}", message);
				txtWriter.WriteLine("-------------------------------");
			}
			catch
			{
			}
		}
	}
}
