/*
 * Exposes eight members to COM clients through IDispatch; all but one return strings, several
 * without arguments.
 */
using System.Runtime.InteropServices;

namespace App.Services.Gateway
{
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComVisible(true)]
	internal interface IPatientProgramService
	{
		/// <summary>
		/// Returns only a bool, so callers get no failure detail through this contract.
		/// </summary>
		bool Invia(string rowIdPrestazione, string codicePazienteMw, string cfPaziente, string cfArruolatore);

		string ListaProgrammi();

		string ListaLaboratori();

		string DettaglioProgramma(string programma);

		string RicercaLotti(string filtro);

		string ListaModalitaContatto();

		string Informativa();

		string RicercaAssistiti(string primoCriterio, string secondoCriterio, string terzoCriterio);
	}
}
