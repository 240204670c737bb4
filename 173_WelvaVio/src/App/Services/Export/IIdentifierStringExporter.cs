/*
 * Exposes three members to COM clients through IDispatch, so late-bound callers reach them by name
 * at run time.
 */
using System.Runtime.InteropServices;

namespace App.Services.Export
{
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
	internal interface IIdentifierStringExporter
	{
		string GetStringaIdentificativaTXT(int primoNumero, int secondoNumero, string primoValore, string secondoValore, string terzoValore);

		/// <summary>
		/// Takes the same leading parameters as the TXT variant, plus a fourth string.
		/// </summary>
		string GetStringaIdentificativaCSV(int primoNumero, int secondoNumero, string primoValore, string secondoValore, string terzoValore, string quartoValore);

		void PresidiDiabeticiExtra(string primoValore, string secondoValore);
	}
}
