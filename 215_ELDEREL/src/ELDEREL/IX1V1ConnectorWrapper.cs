using System;

namespace X1V1
{
    /// <summary>
    /// interfaccia del wrapper dell'API di ELDEREL getionale del connettore regionale SOLE - Norneza
    /// </summary>
    public interface IX1V1ConnectorWrapper : IDisposable
    {
        /// <summary>
        /// inizializzazione
        /// </summary>
        bool Init();
        /// <summary>
        /// ritorna il metodo di login direct o indirect
        /// </summary>
        int GetLoginMethod();
        /// <summary>
        /// login con pincode e password
        /// </summary>
        bool Login(string pincode);
        /// <summary>
        /// login in modalita estesa (direct)
        /// </summary>
        int LoginExtended(string username, string password);
        /// <summary>
        /// invia messaggio
        /// </summary>
        string SendMsg(string parametroChiamataAsl, string documento, string allegato, string relatedDocumentEntryUniqueId, string relatedExtrinsicObject);
        /// <summary>
        /// ritorna ultimo errore di login (è un evendo msg)
        /// </summary>
        string GetLastLoginError();
    }
}
