/*
 * Declares shared contracts: a notification with id and date, two enums, and a document service
 * interface exposed to COM callers.
 */
using System;
using System.Runtime.InteropServices;

namespace X1V1
{
    public interface INotifica
    {
        string Id { get; set; }
        DateTime Data { get; set; }
    }

    public enum LoginMode
    {
        /// <summary>
        /// Zero is the enum default, so an unset LoginMode reads as Auto.
        /// </summary>
        Auto = 0,
        UsernamePassword = 1,
        Pincode = 2
    }

    /// <summary>
    /// A dual interface lets COM clients bind early through the vtable or late through IDispatch.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAslDocumentService
    {
        bool Init(string projectId, string regionCode);
        LoginResponse LoginFull(string Username, string Password);
        string SendDocument(string servizio, string documento, string allegato, string parametroChiamataAsl, string relatedDocumentEntryUniqueId);
        void SendDocumentAndCheckResponse(string servizio, string documento, string allegato, string parametroChiamataAsl, string relatedDocumentEntryUniqueId);
        bool IsLoginExpired(string cfIntestatarioCredenziali);
    }

    public enum TipoNotificaAnagrafica
    { 
        /// <summary>
        /// Implicit values make VariazioneDati 0 and SceltaNuovoMedico 1, so reordering changes
        /// them.
        /// </summary>
        VariazioneDati,
        SceltaNuovoMedico
    }
}
