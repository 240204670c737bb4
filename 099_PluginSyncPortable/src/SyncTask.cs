/*
 * Holds one unit of sync work: a task kind, an untyped payload and optional per-user data. Each
 * constructor sets a leading subset of these, and unset fields keep their defaults, so a task
 * built with no arguments has kind Nothing and null data and user info.
 */
using Beans;
using System;

namespace Plugin_SyncPortable
{
    public class SyncTask
    {
        /// <summary>
        /// Typed as object, so consumers must cast it to whatever the task kind carries.
        /// </summary>
        private object _data;
        private UserInfoForSyncro _usersInfo;
        private SyncTaskType _task_type = SyncTaskType.Nothing;

        public SyncTask() { }
        public SyncTask(SyncTaskType task_type) { _task_type = task_type; }
        public SyncTask(SyncTaskType task_type, object data) { _task_type = task_type; _data = data; }
        public SyncTask(SyncTaskType task_type, object data, UserInfoForSyncro usersInfo) { _task_type = task_type; _data = data; _usersInfo = usersInfo; }

        public SyncTaskType TaskType { get => _task_type; set => _task_type = value; }
        public object Data { get => _data; set => _data = value; }
        public UserInfoForSyncro UsersInfo { get => _usersInfo; set => _usersInfo = value; }
    }

    public class UserInfoForSyncro
    {
        public string CodiceFiscale { get; set; }
        public IdMwUser IdUser { get; set; }

        public MilleBridge.DBModel.gettoni Token { get; set; }
        public DateTime LastTimeDischargePatient { get; set; }

        public string RRS_Username { get; set; }
        public string RRS_Passsword { get; set; }

        public string JWTToken { get; set; }
    }
}
