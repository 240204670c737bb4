using RemoteServicesCommons.Models;
using System.Collections.Generic;

namespace RemoteServicesCommons.Requests
{
    /// <summary>
    /// This represents the base class to be inherited by each request.
    /// </summary>
    public class BaseRequestData
    {
        /// <summary>
        /// This represents the practitioner performing the request
        /// </summary>
        public Practitioner Practitioner { get; set; }

        /// <summary>
        /// This represents the owner practitioner, replaced by Substitute
        /// </summary>
        public Practitioner Owner { get; set; }

        /// <summary>
        /// This represents the practitioner who replaces Owner in the execution of this request
        /// </summary>
        public Practitioner Substitute { get; set; }

        /// <summary>
        /// This represents the patient for which the request is made
        /// </summary>
        public Patient Patient { get; set; }

        /// <summary>
        /// Token that is passed on to the remote service with the request.
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// Optional extra key data; it may be null.
        /// </summary>
        public List<ExtraInfo> ExtraInfo { get; set; }
    }
}
