using System;

namespace Beans.Commons
{
    /// <summary>
    /// A row of the queue consumer's queue (IQueueConsumerDao). The queue consumer holds the same
    /// row as Elvetia.Queue.Consumer.Dao.QueueEntry.
    /// </summary>
    [Serializable]
    public class QueueEntry
    {
        public string Id { get; set; }
        public string Data { get; set; }
        public string Response { get; set; }
        public string MailAddress { get; set; }
        public string MobileNumber { get; set; }
        public string Status { get; set; }
        public DateTime? DateUpd { get; set; }
        public string CertificateName { get; set; }
        public byte[] Blob { get; set; }
        public DateTime? DateSend { get; set; }
        public string Protocol { get; set; }
        public string RecordType { get; set; }
        public string Subtype { get; set; }
        public IdMwUser UserIdMw { get; set; }
        public string PrescriptionId { get; set; }
        public DateTime? DateIns { get; set; }
        public string DataSend { get; set; }
        public string ProjectName { get; set; }
    }

    /// <summary>
    /// One past response of a queue row; Parent is the id of the row.
    /// </summary>
    public class ResponseHistoryEntry
    {
        public string Parent { get; set; }
        public string Id { get; set; }
        public string Response { get; set; }
        public string Status { get; set; }
        public DateTime? DateUpd { get; set; }
    }
}
