/*
 * Retrieval response whose ImmunizationData list starts empty through its initializer, using the
 * model type from CommonUtils.
 */
using CommonUtils.Models.Immunization;
using System.Collections.Generic;

namespace RemoteServicesCommons.Responses.Immunization
{
    public class ImmunizationRetrieveResponseData : BaseResponseData
    {
        public List<ImmunizationData> ImmunizationData { get; set; } = new List<ImmunizationData>();
    }
}
