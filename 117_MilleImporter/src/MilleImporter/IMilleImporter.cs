/*
 * Declares the COM-visible entry contract through which outside callers start an import, show its
 * report and query its status, and the shared shape that every imported resource type exposes.
 * IMilleImporter carries the caller's fiscal codes and user credentials. IResource groups the
 * file, hash, status and patient-matching fields that the model classes implement in common.
 */
using Elvetia.Millewin.Contract;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MilleImporter
{
    /// <summary>
    /// Exposed to COM as a dispatch-only interface, so late-bound clients reach these members by
    /// name through IDispatch rather than through a vtable layout.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMilleImporter 
    {
        void StartOnHttp(string cfUtenteConnesso, string cfMedicoPerIdentificazioneAssistito);
        void ShowReportOnHttp(String cfUtenteConnesso);
        int GetStatusOnHttp();
        /// <summary>
        /// dataManager is optional and defaults to null, so COM and managed callers can omit it.
        /// </summary>
        void Start(string cfUtenteConnesso, string cfMedicoPerIdentificazioneAssistito, IMillewin dataManager = null);
        void SetUser(string username, string password, string userid, string codiceFiscale, string ruolo);
        string GetVersion();
    }

    public interface IResource
    {
        int Rowid { get; set; }
        string Mcchn_idntfctr { get; set; }
        string File_id { get; set; }
        string File_md5 { get; set; }
        string File_fullname { get; set; }
        DateTime File_timestamp { get; set; }
        DateTime Import_timestamp { get; set; }
        string Resource_md5 { get; set; }
        int? Report_id { get; set; }
        ResourceType Tipo_risorsa { get; set; }
        ResourceStatus Status { get; set; }
        string Userid { get; set; }
        string Codice_fiscale_medico_destinatario { get; set; }
        string Attribute_io_id_paziente { get; set; }
        string Attribute_id_paziente_mw { get; set; }
        string Attribute_id_risorsa_mw { get; set; }

        string Codice_fiscale { get; set; }
        string Cognome { get; set; }
        string Nome_persona { get; set; }

        IDENTIFICATIVO_PRIVATO IDENTIFICATIVO_PRIVATO { get; set; }
    }
}
