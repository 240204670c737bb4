/*
 * COM automation contract exposed through IDispatch, so callers bind late by member name. Through
 * it a host logs in to and out of the queue-consumer process, sets properties on it and adds
 * entries to the message and sync queues.
 */
using System.Runtime.InteropServices; 

namespace QueueConsumerClient
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IQueueConsumerClient
    {       
        bool Login(string username,string password, string userId, string role, bool startQueueConsumer = true, bool LoginQueueConsumer=true);

        bool Logout(string userId);
        bool LogoutAsync(string userIdMwStr);
        bool PropertySet(string key, string value);
        bool InsertQueuePatient(string UserId, string projectName, string PatientId);
        bool InsertQueueAgenda(string UserId);

        /// <summary>
        /// The implementation returns the id of the created entry, or an empty string when a
        /// matching pending SyncMB entry already exists. A non-empty guid argument fixes that id in
        /// advance.
        /// </summary>
        string InsertQueue(string guid, 
                           string patientId, 
                           string prescriptionId, 
                           string type, 
                           string subType, 
                           string userId, 
                           string data, 
                           string projectName,
                           string parameters);  //guid, patientId, prescriptionId type, subType, userIdMW, data, projectName

    }
}
