/*
 * Models a notification result as an outcome and error string plus a list of Message entries, each
 * holding one patient's identity, a type code, a status code and a message subject and
 * description.
 */
using System.Collections.Generic;

namespace TorriTro
{
    public class Notifica
    {
        public string outcome { get; set; }
        public string error { get; set; }
        /// <summary>
        /// messages starts null rather than empty, so readers must check it before iterating.
        /// </summary>
        public List<Message> messages { get; set; }
    }
    public class Message
    {
        public string patientName { get; set; }
        public string patientSurname { get; set; }
        public string patientFiscalCode { get; set; }
        public string patientSex { get; set; }
        public string patientBirthDate { get; set; }
        public string carTypeCode { get; set; }
        public string carTypeDescription { get; set; }
        public string statusCode { get; set; }
        public string statusDescription { get; set; }
        public string msgSubject { get; set; }
        public string msgDescription { get; set; }
    }
}
