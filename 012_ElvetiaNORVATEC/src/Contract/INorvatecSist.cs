/*
 * Disposable contract for prescription operations. Callers pass operator and ASL codes plus
 * offline and collaborator flags. Results come back as return values or out parameters, and
 * problems are reported through anomalie strings.
 */
using System;

namespace Elvetia.NORVATEC.Contract
{
	public interface INorvatecSist : IDisposable
	{
		bool SmartCardAssente();

		string GetIupFromSist(string publImpegnativa, string idMedicoPrescrittore,
													string codiceFiscaleOperatore, string codiceRegionaleOperatore,
													string codiceAsl, bool offline,bool iupDaCollaboratore);

		/// <summary>
		/// Takes the same inputs as GetIupFromSist plus xmlParams, and returns every result through
		/// its eight out parameters.
		/// </summary>
		void CheckAndSetPrescription(out bool	isDemat,
																 out string codAutenticazione, out string codIup,
																 out string anomalie,
																 out string nomeMedico, out string cognomeMedico,
																 out string regionalInformation, out string comunicationForMemo,
																 string publImpegnativa, string idMedicoPrescrittore,
																 string codiceFiscaleOperatore, string codiceRegionaleOperatore,
																 string codiceAsl, bool offline,bool iupDaCollaboratore,
																 string xmlParams);

		/// <summary>
		/// Takes the same inputs as CheckAndSetPrescription, and adds nrbe, pinNrbe,
		/// dateTimeOfTransaction and the printStream bytes to the outputs.
		/// </summary>
		void CheckAndSetPrescriptionNSSN(out bool isDemat,
																		 out string codAutenticazione, out string codIup,
																		 out string anomalie,
																		 out string nomeMedico, out string cognomeMedico,
																		 out string regionalInformation, out string comunicationForMemo,
																		 out string nrbe, out string pinNrbe, out string dateTimeOfTransaction, out byte[] printStream,
																		 string publImpegnativa, string idMedicoPrescrittore,
																		 string codiceFiscaleOperatore, string codiceRegionaleOperatore,
																		 string codiceAsl, bool offline,bool iupDaCollaboratore,
																		 string xmlParams);

		/// <summary>
		/// Implementations receive millewin as object and must cast it themselves.
		/// </summary>
		string GetPublImpegnativa(string idPaziente, string idImpegnativa, object millewin); // Elvetia.Millewin.Contract.IMillewin

		string GeneraIupOffline(string codicePrescrittore);

		bool SetAnnullaPrescrizione(string iup, string codiceFiscaleOperatore, string codiceRegionaleOperatore, string codiceAsl, out string anomalie);

		/// <summary>
		/// SetAnnullaPrescrizione is keyed by iup, but this one is keyed by cfPaziente and nre;
		/// callers must match the lowercase name exactly.
		/// </summary>
		bool setAnnullaPrescrizioneNSSN(string cfPaziente, string codiceFiscaleOperatore,
					string codiceRegionaleOperatore, string CodiceAsl, string nre, out string anomalie);
	}
}
