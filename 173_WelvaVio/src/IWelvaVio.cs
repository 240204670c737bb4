/*
 * Exposes these operations to COM clients through IDispatch, so callers bind late by member name
 * rather than by vtable slot.
 */
using System.Runtime.InteropServices;

namespace WelvaVio
{
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	interface IWelvaVio
	{
		string GetStringaIdentificativaTXT(int nAnno, int nMese, string sCodiceRegionale, string sNumeroScheda, string sCodiceASLConvenzione);

		/// <summary>
		/// Takes the same parameters as GetStringaIdentificativaTXT, plus an extra sDelimiter
		/// string.
		/// </summary>
		string GetStringaIdentificativaCSV(int nAnno, int nMese, string sCodiceRegionale, string sNumeroScheda, string sCodiceASLConvenzione, string sDelimiter);
		void PresidiDiabeticiExtra(string codicePazienteMw, string codiceMedicoMw);
	}
}
