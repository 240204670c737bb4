using Beans;
using MilleBridge.DBModel;

namespace Plugin_SyncML
{
    /// <summary>
    /// A unit of work for the sync service: an action type plus optional data and operator details.
    /// All members are mutable and nothing is validated.
    /// </summary>
    public class SyncTask
    {
        private object _data = null;
        private UserInfoForSyncro _usersInfo = null; 
        /// <summary>
        /// Defaults to Nothing, so a task built with the parameterless constructor requests no
        /// action until TaskType is set.
        /// </summary>
        private SyncTaskType _task_type = SyncTaskType.Nothing;
        public SyncTask() { }
       
        public SyncTask(SyncTaskType task_type)
        {
            _task_type = task_type;
        }

        
        /// <summary>
        /// UsersInfo stays null here; consumers must handle a task with no operator details.
        /// </summary>
        public SyncTask(SyncTaskType task_type, object data)
        {
            _task_type = task_type;
            _data = data;
        }
        public SyncTask(SyncTaskType task_type, object data, UserInfoForSyncro usersInfo)
        {
            _task_type = task_type;
            _data = data;
            _usersInfo = usersInfo;
        }
        
        /// <summary>
        /// Tipo di azione da eseguire.
        /// </summary>
        public SyncTaskType TaskType { get { return _task_type; } set { _task_type = value;  } }
        /// <summary>
        /// Parametro opzionale. Dati da utilizzare per eseguire l'azione richiesta.
        /// </summary>
        public object Data { get { return _data; } set { _data = value; } }
        /// <summary>
        /// Operator details for the task; null unless set by the three-argument constructor or the
        /// setter.
        /// </summary>
        public UserInfoForSyncro UsersInfo { get { return _usersInfo; } set { _usersInfo = value; } }


    }

    /// <summary>
    /// Tipo di Sync da eseguire.
    /// </summary>
    public enum SyncTaskType
    {
        /// <summary>
        /// Prepara un elemento da inviare in coda all'operatore specificato.
        /// </summary>
        PushQueueElement,
       
        /// <summary>
        /// Processa un elemento in coda per un determinato utente.
        /// </summary>
        ProcessQueueElement,

        /// <summary>
        /// Sincro al termine dell'operazione di cancellazione di un paziente.
        /// </summary>
        DoSyncPatientDeleted,

        /// <summary>
        /// Nessuna azione
        /// </summary>
        Nothing
    }


}
