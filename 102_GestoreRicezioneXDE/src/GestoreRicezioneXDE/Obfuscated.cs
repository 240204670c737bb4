/*
 * Declares callback signatures for text output, progress-bar updates and thread completion, plus
 * two value-type records that pair fields.
 */
using System.Windows.Forms;
using log4net;

namespace GestoreRicezioneXDE
{
	public delegate void WriteRtTesto(string text);

	public delegate void ProgressBarMaximumFunc(int value);
	public delegate void ProgressBarIncrementFunc(int value);
	public delegate void ProgressBarSetLabelFunc(string testo);
	public delegate void setFineThread();

	public struct ConfermaSlot
	{
		public string file;
		public string esito;
	}

	/// <summary>
	/// Bundles a Structs value with a file path string.
	/// </summary>
	public struct QueueMessage
	{
		public Structs infopaziente;
		public string filenamepath;
	}
}
