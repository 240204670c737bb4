/*
 * Holds everything needed to run the sync of one patient: the SyncClient.Sync worker, the patient
 * id, the database connection parameters, the user, the RRS_USR and RRS_PWD strings and the
 * patient's sync start date. Values come in through the full constructor or through the read/write
 * properties, with no validation either way.
 */
using System;
using Utility;

namespace SyncMLProcessor
{
    public class SyncTask
    {
        private DateTime _startSyncPatientDate;
        private string _patientId = string.Empty;
        private DBConnectionParams _connection = null;
        private Beans.IdMwUser _userId = null;
        private string _rrs_user = string.Empty;
        private string _rrs_pwd = string.Empty;
        private SyncClient.Sync _syncWorker = null;

        /// <summary>
        /// With this constructor the strings stay empty, the references null and the date
        /// default(DateTime) until the properties are set.
        /// </summary>
        public SyncTask() { }

        /// <summary>
        /// Reference arguments are stored as given, so the task shares the caller's worker,
        /// connection and user objects.
        /// </summary>
        public SyncTask(SyncClient.Sync syncWorker, string patientId, DBConnectionParams connection, Beans.IdMwUser userId, string rrs_user, string rrs_pwd, DateTime startSyncPatientDate)
        {
            this._patientId = patientId;
            this._connection = connection;
            this._userId = userId;
            this._rrs_user = rrs_user;
            this._rrs_pwd = rrs_pwd;
            this._syncWorker = syncWorker;
            this._startSyncPatientDate = startSyncPatientDate;
        }

        public string PatientId { get => _patientId; set => _patientId = value; }
        public DBConnectionParams Connection { get => _connection; set => _connection = value; }
        public Beans.IdMwUser UserId { get => _userId; set => _userId = value; }
        public string RRS_USR { get => _rrs_user; set => _rrs_user = value; }
        public string RRS_PWD { get => _rrs_pwd; set => _rrs_pwd = value; }
        public SyncClient.Sync SyncWorker { get => _syncWorker; set => _syncWorker = value; }
        public DateTime StartSyncPatientDate { get => _startSyncPatientDate; set => _startSyncPatientDate = value; }
    }
}
