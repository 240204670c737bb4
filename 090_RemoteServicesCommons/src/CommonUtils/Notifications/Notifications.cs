/*
 * Carries a remote-service notification as a code, a message and a response status, plus a patient
 * reference given as an id and display text.
 */
using System;
using RemoteServicesCommons.Models.Core;

namespace CommonUtils.Notifications
{
    public class RemoteServiceNotification
    {
        public String Code { get; set; }
        public String Message { get; set; }
        public ResponseStatus Status { get; set; }
        public Reference PatientReference { get; set; }
    }

    public class Reference
    {
        public string Id { get; set; }
        public string Display { get; set; }
    }
}
