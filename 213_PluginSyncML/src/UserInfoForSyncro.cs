using Beans;

namespace Plugin_SyncML
{
    /// <summary>
    /// Operator details carried by a SyncTask. Every property is a plain auto-property with no
    /// validation, so any of them may be unset.
    /// </summary>
    public class UserInfoForSyncro
    {
        /// <summary>
        /// Operatore per il quale effettuare le operazioni di coda.
        /// </summary>
        public IdMwUser IdUser { get; set; }
        /// <summary>
        /// Dettagli della connessione OFFLINE verso il database dell'operatore.
        /// </summary>
        public MilleBridge.DBModel.gettoni Token { get; set; }
        /// <summary>
        /// True se l'operatore può usare la sincro.
        /// </summary>
        public bool SyncEnabled { get; set; }
        /// <summary>
        /// Tipo di utente.
        /// </summary>
        public Eu.Teltaza.MilleCommons.Beans.TipoUtente TipoUtente { get; set; }
    }
}
