using System;
using System.Collections.Generic;
using Beans;
using Beans.Commons;

namespace Elvetia.Queue.Consumer.Dao
{
    /// <summary>
    /// Permette l'accesso ai dati nella coda.
    /// </summary>
    public interface IQueueDao : IDisposable
    {
        /// <summary>
        /// Comprime il database
        /// </summary>
        void Vacuum();

        /// <summary>
        /// Crea una entry nella coda
        /// </summary>
        /// <param name="Entry">Record da inserire</param>
        /// <returns>Record inserito</returns>
        QueueEntry Create(QueueEntry Entry);

        /// <summary>
        /// Aggiorna un record nella coda
        /// </summary>
        /// <param name="Entry">Record da aggiornare</param>
        /// <returns>Record aggiornato</returns>
        QueueEntry Update(QueueEntry Entry);

        /// <summary>
        /// Aggiorna/aggiunge un record in history
        /// </summary>
        /// <param name="Entry">Record da aggiornare</param>
        void UpdateHistory(QueueEntry Entry);

        /// <summary>
        /// Rimuove definitivamente un record dalla coda
        /// </summary>
        /// <param name="Id">Record da rimuovere</param>
        void Delete(string Id);
        /// <summary>
        /// Deletes entries of a type in the selected outcome groups that are older than the given
        /// number of days to preserve.
        /// </summary>
        void Delete(string Type,
                    bool Sended,
                    bool Warning,
                    bool Error,
                    int LastDayToPreserve);

        /// <summary>
        /// Deletes entries of a type for a single project older than the days to preserve.
        /// </summary>
        void Delete(string Type,
                            int LastDayToPreserve,
                            string ProjectName);

        void DeleteAllPrescriptionByProjectName(string ProjectName);

        /// <summary>
        /// Removes the response history rows whose parent is the given entry id.
        /// </summary>
        void DeleteRHChild(string Id);

        /// <summary>
        /// Ottiene un record della coda
        /// </summary>
        /// <param name="Id">Identificativo del record da ottenere</param>
        /// <returns>Il record associato all'id</returns>
        QueueEntry Get(string Id);

        /// <summary>
        /// Ottiene un record della coda per protocollo
        /// </summary>
        /// <param name="Id">Protocollo del record da ottenere</param>
        /// <returns>Il record associato all'id</returns>
        QueueEntry GetByProtocol(string Id);

        QueueEntry GetByProtocolAndProject(string Id, string Project);

        /// <summary>
        /// Returns the response history rows of the entry with the given id.
        /// </summary>
        List<ResponseHistoryEntry> GetRHEntry(string Id);


        /// <summary>
        /// Esegue il check del database, tabelle eliminate dalle versioni
        /// precedenti etc...
        /// </summary>
        void CheckDb();

        /// <summary>
        /// Ottiene i record della coda, filtrati per i parametri richiesti
        /// </summary>
        /// <returns>
        /// I record della coda richiesti, se non ci sono record, la lista
        /// è vuota.
        /// </returns>
        List<QueueEntry> Get(List<string> Projects,
            List<string> Statuses,
            List<string> RecordTypes,
            List<IdMwUser> UsersIdMw,
            List<string> CertificateNames,
            List<string> OrderBy,
            List<DateTime> IntervalDates,
            List<string> SubTypes);

        /// <summary>
        /// Counts entries matching the given statuses, users and record types.
        /// </summary>
        int GetCount(List<string> Statuses, List<IdMwUser> Users, List<string> RecordTypes);
        /// <summary>
        /// Same count, further restricted to the listed projects.
        /// </summary>
        int GetCount(List<string> Statuses, List<IdMwUser> Users, List<string> RecordTypes, List<string> Projects);
    }
}
