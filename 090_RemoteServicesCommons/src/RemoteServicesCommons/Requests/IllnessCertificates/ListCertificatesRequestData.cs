/*
 * Certificate list request bounded by start and end dates; both are non-nullable, so an unset one
 * is DateTime.MinValue.
 */
using RemoteServicesCommons.Models.IllnessCertificates;
using System;

namespace RemoteServicesCommons.Requests.IllnessCertificates
{
    public class ListCertificatesRequestData : BaseIllnessCertiicatesRequestData
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
