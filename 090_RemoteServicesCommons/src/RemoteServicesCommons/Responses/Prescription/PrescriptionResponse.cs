/*
 * Describes a prescription response: a version that is 1 unless set, a status with its reason,
 * available actions, an attachment string, identifiers, the resource id and the request id.
 */
using CommonUtils.Notifications;
using System;
using System.Collections.Generic;

namespace RemoteServicesCommons.Responses.Prescription
{
    public class PrescriptionResponse
    {
        public int Version { get; set; } = 1;
        public ResponseStatus Status { get; set; }
        public String StatusReason { get; set; }
        public List<String> AvailableActions { get; set; }
        public string Attachment { get; set; }
        public List<IdentifierData> Identifiers { get; set; }

        public string Id { get; set; }
        public string RequestId { get; set; }
      

    }
}
