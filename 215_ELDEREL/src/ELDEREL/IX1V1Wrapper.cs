using System;

namespace X1V1
{
    /// <summary>
    /// interfaccia del wrapper dell'API di ELDEREL getionale del connettore regionale SOLE - Norneza
    /// </summary>
    public interface IX1V1Wrapper : IDisposable
    {
        /// <summary>
        /// ritorna il metodo di login direct o indirect (gestione PSSO)
        /// </summary>
        int GetLoginMethod();
        /// <summary>
        /// login con pincode e password (gestione PSSO)
        /// </summary>
        bool Login(string pincode);
        /// <summary>
        /// login in modalita estesa con utenza (gestione PSSO)
        /// </summary>
        int LoginExtended(string username, string password);
        /// <summary>
        /// restituisce true se il login risulta scaduto
        /// </summary>
        bool IsLoginExpired();
        /// <summary>
        /// invia messaggio al DELIVERY MANAGER ( FSE X1 <=> ELDEREL <=> ELDEREL <=> FSE X1 )
        /// </summary>
        string SendMsg(string parametroChiamataAsl, string documento, string allegato, string relatedDocumentEntryUniqueId, string relatedExtrinsicObject);
    }
}
