/*
 * Declares a contract for health record operations that COM clients can call. Most operations take
 * and return plain strings rather than typed objects.
 */
using System.Runtime.InteropServices;

namespace Fse.Integration
{
	/// <summary>
	/// A dual interface exposes the methods through IDispatch for late-bound script callers and
	/// through a vtable for early-bound clients.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[ComVisible(true)]
	internal interface IHealthRecordService
	{
		void Start();

		void Stop();

		/// <summary>
		/// Callers may omit the facility code, and it then arrives as null.
		/// </summary>
		string Login(string codiceFiscaleOperatore, string codiceStruttura = null);

		string identifyPatient(string codiceFiscalePaziente);

		string RegistraDocumento(string documento);

		string GetCodiceRegionale(string codiceestaro);

		string Firma(string documento, string tipoFirma = null);

		string GetIUD(string CF);

		string RecuperaDocumentiDaIndice(string codiceFiscalePaziente, string TipoDocumento, string DataInizio, string DataFine, string CodiceStruttura, string WorkerId, bool visualizzaEventi);

		string RecuperaDocumentoPerIUD(string IUD);

		string RecuperaDocumentoDaRepository(string IUD, string Versione, string Formato, string CodiceStruttura, string WorkerId, bool visualizzaEventi);

		string RecuperaNotifiche(string DataInizio, string DataFine);

		string RegistraAssunzioneResponsabilita(string CF);

		string EsitoAnaliticoInvii(string codiceFiscaleAssistito, string codiceStruttura);

		/// <summary>
		/// By default the bool reaches COM callers as a VARIANT_BOOL.
		/// </summary>
		bool VerificaSmartCard();

		string GetStatoFSE(string codiceFiscaleAssistito, string codiceStruttura);
	}
}
