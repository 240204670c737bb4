using System;
using System.Collections.Generic;
using Elvetia.NORVATEC.Model;
using System.Data;
using Beans;
using QueueRow = Elvetia.NORVATEC.Model.QueueRow;

namespace Elvetia.NORVATEC.Dao
{
    public interface IQueueDao : IDisposable
    {
        /// <summary>
        /// Not part of the queue table operations; a separate lookup keyed by note id.
        /// </summary>
        string GeNotaAifa(string idNota);

        /* connection string used to connect to db */
        String ConnectionString { get; set; }
        /* provider name like System.Data.SqlClient or similar */
        String ProviderName { get; set; }

        /* find qeue row by id column */
        QueueRow FindById(String id);

        /// <summary>
        /// Filters by both prescription list and patient, unlike the overload below that takes only
        /// row ids.
        /// </summary>
        IList<QueueRow> FindAllQueueRow(List<String> prescriptionList, string  patientId);

        /* find qeue row by id column list */
        IList<QueueRow> FindAllQueueRow(List<String> idList);

        /* find all */
        IList<QueueRow> FindAll();

        /* push a new row */
        QueueRow Push(QueueRow queueRow);

        /* update a row for all columns defined in "columns" dictionary */
        QueueRow Update(QueueRow queueRow, Dictionary<String, DbType> columns);

        /* save for single column */
        void Update(QueueRow queueRow, String propertyName);

        /* save */
        void Update(QueueRow queueRow);

        /* delete a left fragment from queue using prescription_id and patient_id */
        bool Delete(string prescription_id, string patient_id, string note);
        /// <summary>
        /// Discard overloads remove single rows by id or row, rows older than a day count, or all
        /// rows of a status for a sender; CommonSettings gives a default retention of 3 days.
        /// </summary>
        bool Discard(string id);
        bool Discard (QueueRow queueRow);

        void Discard(Int32 dayToPreserve);
        void DiscardDematPrescriptions(Int32 daysToPreserve);
        void DiscardNoDematPrescriptions(Int32 dayToPreserve);

        void Discard(PrescriptionStatus status, IdMwUser senderIdMw);

        /// <summary>
        /// Runs raw SQL text as given, so callers are responsible for building the statement.
        /// </summary>
        int ExecuteNonQuerySQL(string sql);
        object ExecuteScalarSQL(String sql);


        List<QueueRow> GetNotPrintedList(IdMwUser id_current_user_mw, Boolean demat);
        List<QueueRow> GetList (PrescriptionStatus status);
        List<QueueRow> GetList (PrescriptionStatus status, IdMwUser receiverIdMw);
        List<QueueRow> GetList (bool Today, PrescriptionStatus status, IdMwUser receiverIdMw, String projectName);
        List<QueueRow> GetList(bool Today, PrescriptionStatus status_1, PrescriptionStatus status_2, IdMwUser receiverIdMw, String projectName);
        List<QueueRow> GetList(bool Today, PrescriptionStatus status_1, PrescriptionStatus status_2);
        List<QueueRow> GetListBySender (bool Today, PrescriptionStatus status, IdMwUser senderIdMw, String projectName);
        /// <summary>
        /// The only overload taking lists of statuses and receivers plus paging-like limits; the
        /// meanings of printedStatus, mounthBefore and limit are left to the implementation.
        /// </summary>
        List<QueueRow> GetList(bool Today, List<PrescriptionStatus> status, List<IdMwUser> receiverIdMw, string projectName, string patient_id, int printedStatus, int mounthBefore, int limit);
        List<QueueRow> GetList(bool Today, PrescriptionStatus status);
        List<QueueRow> GetList (User receiver);
        List<QueueRow> GetList (IdMwUser receiverIdMw);
        List<QueueRow> GetList (String fieldName, String fieldValue, DbType fieldType);
        List<QueueRow> GetWaitingPrescriptionListFromSecretary(PrescriptionStatus status, IdMwUser receiverIdMw);
        List <QueueRow> GetList (String fieldName, String fieldValue, DbType fieldType, IdMwUser receiverIdMw);
        List<QueueRow> GetNotDeletedList(IdMwUser receiverIdMw);

        // metodo di ricerca pazienti in prescrizione
        List<Paziente> GetPazienti (
            String cognome,
            String nome,
            String codice_fiscale,
            String sesso);

        /* return a single row, if the row that is result of selection are more rows, the first row is retrieved */
        QueueRow SelectSingleByField (String fieldName, String fieldValue, DbType fieldType);

        /* returns prescriptions belongs to current user (receiver) that are in wating state */
        int GetWaitingPrescriptionFromReceiver(IdMwUser receiverIdMw);

        /// <summary>
        /// Count queries returning the number of matching rows rather than the rows themselves.
        /// </summary>
        int GetWaitingPrescription(PrescriptionStatus status, IdMwUser receiverIdMw);
        int GetPendingPrescription(PrescriptionStatus status, IdMwUser senderIdMw);

        int GetWaitingPrescriptionFromSecretary(PrescriptionStatus status, IdMwUser receiverIdMw);

        /* returns prescription that matches the iup */
        QueueRow FindByIup(String iup);

        /* return prescription status by ID */
        PrescriptionStatus GetPrescriptionStatus(String id);
        /// <summary>
        /// Companion to GetPrescriptionStatus, returning only the Printed flag for one row id.
        /// </summary>
        Boolean GetPrescriptionPrintedStatus(String id);
    }
}
