/*
 * Holds one queue record as a mutable bean and converts it to and from two formats. The
 * ISerializable constructor and GetObjectData form a pair that share the same entry names, so a
 * record written by one can be read back by the other. SERIALIZE and DESERIALIZE instead turn a
 * record into an XML string and back through XmlFormatter. Every property is a plain get and set
 * over its backing field with no validation, so the conversions are the only logic.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Utility;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using Beans;

namespace Elvetia.Queue.Consumer.Dao
{
    #region Entity

    /// <summary>
    /// Rappresenta un elemento di una pratica.
    /// </summary>
    [Serializable]
    public class QueueEntry : ISerializable
    {
        # region Members

        /// <summary>
        /// The backing fields hold whatever the setters or the serialization constructor put there.
        /// The nullable DateTime fields use null for a date that is unset or could not be read.
        /// </summary>
        private string _id;
        private string _data;
        private string _response;
        private string _mailAddress;
        private string _mobileNumber;
        private string _status;
        private DateTime? _dateUpd;
        private string _certificateName;
        private byte[] _blob;
        private DateTime? _dateSend;
        private string _protocol;
        private string _recordType;
        private string _subType;
        /// <summary>
        /// Held as an object, but GetObjectData writes only its IdEsa string, and the serialization
        /// constructor rebuilds the object from that one string.
        /// </summary>
        private IdMwUser _userIdMw;
        private string _prescriptionId;
        private DateTime? _dateIns;
        private string _dataSend;
        private string _projectName;

        #endregion

        #region Properties

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Data
        {
            get { return _data; }
            set { _data = value; }
        }

        public string Response
        {
            get { return _response; }
            set { _response = value; }
        }

        public string MailAddress
        {
            get { return _mailAddress; }
            set { _mailAddress = value; }
        }

        public string MobileNumber
        {
            get { return _mobileNumber; }
            set { _mobileNumber = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public DateTime? DateUpd
        {
            get { return _dateUpd; }
            set { _dateUpd = value; }
        }


        /// <summary>
        /// Se non preso da Remoto ma da richiesta diretta del consumer, il valore è la modalità.
        /// </summary>
        public string CertificateName
        {
            get { return _certificateName; }
            set { _certificateName = value; }
        }
        
        /// <summary>
        /// Contiene i binari da trasferire al model
        /// </summary>
        public byte[] Blob
        {
            get { return _blob; }
            set { _blob = value; }
        }

        /// <summary>
        /// Data di invio al model
        /// </summary>
        public DateTime? DateSend
        {
            get { return _dateSend; }
            set { _dateSend = value; }
        }

        /// <summary>
        /// Protocollo della SOLE
        /// </summary>
        public string Protocol
        {
            get { return _protocol; }
            set { _protocol = value; }
        }

        public string RecordType
        {
            get { return _recordType; }
            set { _recordType = value; }
        }

        /// <summary>
        /// Subtype
        /// </summary>
        public string Subtype
        {
            get { return _subType; }
            set { _subType = value; }
        }
        
        /// <summary>
        /// Id MW dell'utente
        /// </summary>
        public Beans.IdMwUser UserIdMw
        {
            get { return _userIdMw; }
            set { _userIdMw = value; }
        }

        /// <summary>
        /// Id Ricetta aggiornata
        /// </summary>
        public string PrescriptionId
        {
            get { return _prescriptionId; }
            set { _prescriptionId = value; }
        }

        /// <summary>
        /// Data di inserimento del record
        /// </summary>
        public DateTime? DateIns
        {
            get { return _dateIns; }
            set { _dateIns = value; }
        }

        public string DataSend
        {
            get { return _dataSend; }
            set { _dataSend = value; }
        }

        /// <summary>
        /// Nome del progetto
        /// </summary>
        public string ProjectName
        {
            get { return _projectName; }
            set { _projectName = value; }
        }


        #endregion

        #region Constructors
        public QueueEntry()
        {
        }

        /// <summary>
        /// Serialization constructor, used when a binary formatter rebuilds a record. It reads back
        /// the names written by GetObjectData.
        /// </summary>
        public QueueEntry(SerializationInfo info, StreamingContext context)
        {

            // GetString throws a SerializationException when a name is absent, so every string
            // entry read here outside a try must be present in the data.
            _id = info.GetString("Id");
            _data = info.GetString("Data");
            _response = info.GetString("Response");
            _mailAddress = info.GetString("MailAddress");
            _mobileNumber = info.GetString("MobileNumber");
            _status = info.GetString("Status");
            // The dates and the blob are each read inside their own try. If reading fails, for
            // example because the name is missing or the stored value cannot convert, that field
            // becomes null and the rest of the record still loads.
            try
            {
                _dateUpd = info.GetDateTime("DateUpd");
            }
            catch (Exception) { _dateUpd = null; }
            _certificateName = info.GetString("CertificateName");
            try
            {
                _blob = info.GetValue("Blob", typeof(Byte[])) as byte[];
            }
            catch (Exception) { _blob = null; }
            try
            {
                _dateSend = info.GetDateTime("DateSend");
            }
            catch (Exception) { _dateSend = null; }

            _protocol = info.GetString("Protocol");
            _recordType = info.GetString("RecordType");
            _subType = info.GetString("Subtype");

            // The user is rebuilt through IdMwUser.GetIdMw from the single string stored under
            // Userid.
            _userIdMw = IdMwUser.GetIdMw(info.GetString("Userid"));

            _prescriptionId = info.GetString("PrescriptionId");

            try
            {
                _dateIns = info.GetDateTime("DateIns");
            }
            catch (Exception) { _dateIns = null; }

            _dataSend = info.GetString("DataSend");
            _projectName = info.GetString("ProjectName");
        }

        /// <summary>
        /// Serializzazione dell'oggetto binario
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each name here must match the one read by the serialization constructor. If a name
            // changes on only one side, the string reads throw and the guarded reads come back
            // null.
            info.AddValue("Id", this.Id);
            info.AddValue("Data", this.Data);
            info.AddValue("Response", this.Response);
            info.AddValue("MailAddress", this.MailAddress);
            info.AddValue("MobileNumber", this.MobileNumber);
            info.AddValue("Status", this.Status);
            info.AddValue("DateUpd", this.DateUpd);
            info.AddValue("CertificateName", this.CertificateName);
            info.AddValue("Blob", this.Blob);
            info.AddValue("DateSend", this.DateSend);
            info.AddValue("Protocol", this.Protocol);
            info.AddValue("RecordType", this.RecordType);
            info.AddValue("Subtype", this.Subtype);
            // UserIdMw must be non-null here, because its IdEsa is read without a check. Only that
            // string is stored for the user.
            info.AddValue("Userid", this.UserIdMw.IdEsa);
            info.AddValue("PrescriptionId", this.PrescriptionId);
            info.AddValue("DateIns", this.DateIns);
            info.AddValue("DataSend", this.DataSend);
            info.AddValue("ProjectName", this.ProjectName);
        }

        #endregion

        /// <summary>
        /// Writes the record with XmlFormatter into a memory buffer, then rewinds the buffer so
        /// that SqlXml reads the written XML from its start. The XML text is returned through
        /// SqlXml.Value.
        /// </summary>
        public string SERIALIZE()
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                XmlFormatter formatter = new XmlFormatter(typeof(QueueEntry));
                formatter.Serialize(buffer, this);
                buffer.Position = 0;
                SqlXml XData = new SqlXml(buffer);
                return XData.Value;
            }
        }

        /// <summary>
        /// The inverse of SERIALIZE: the string is encoded as UTF-8 bytes and read by an
        /// XmlFormatter built for QueueEntry. The cast expects the data to describe a QueueEntry.
        /// </summary>
        public static QueueEntry DESERIALIZE(string data)
        {
            using (MemoryStream buffer = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(data)))
            {
                XmlFormatter formatter = new XmlFormatter(typeof(QueueEntry));
                return (QueueEntry)formatter.Deserialize(buffer);
            }
        }

    }

    #endregion
}
