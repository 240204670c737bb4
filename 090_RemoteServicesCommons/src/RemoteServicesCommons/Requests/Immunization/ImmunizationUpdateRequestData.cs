using RemoteServicesCommons.Models.Immunization;
using System;

namespace RemoteServicesCommons.Requests.Immunization
{
    /// <summary>
    /// Fields of an immunization record that can be updated.
    /// </summary>
    public class ImmunizationUpdateRequestData : BaseRequestData
    {
        public string AssociationId { get; set; }

        /// <summary>
        /// Allowed values: "true" or "false".
        /// </summary>
        public bool IsPregnant { get; set; }

        /// <summary>
        /// Allowed values: "true" or "false".
        /// </summary>
        public bool IsDomicile { get; set; }

        public string RouteCode { get; set; }

        /// <summary>
        /// Required when patient is not domicile.
        /// </summary>
        public string SiteCode { get; set; }

        public string HealthConditionCode { get; set; }

        public string RiskConditionCode { get; set; }

        public string LotCode { get; set; }

        /// <summary>
        /// This is a non-nullable DateTime, so it is DateTime.MinValue if not set.
        /// </summary>
        public DateTime LotExpireDate { get; set; }

        /// <summary>
        /// Available as AIC code.
        /// </summary>
        public string CommercialNameCode { get; set; }

        public PreviousCovidInfectionCategoryEnum PreviousCovidInfectionCategory { get; set; }

        /// <summary>
        /// This is a non-nullable DateTime, so it is DateTime.MinValue if not set.
        /// </summary>
        public DateTime FirstCovidSwabDate { get; set; }

        public bool IsPrivateDocument { get; set; }
    }
}
