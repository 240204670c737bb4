using RemoteServicesCommons.Models;
using RemoteServicesCommons.Models.Immunization;
using System;

namespace RemoteServicesCommons.Requests.Immunization
{
    /// <summary>
    /// Adds the dispense and payment details to the update fields.
    /// </summary>
    public class ImmunizationDispatchRequestData : ImmunizationUpdateRequestData
    {
        /// <summary>
        /// This is a non-nullable DateTime, so it is DateTime.MinValue if not set.
        /// </summary>
        public DateTime DispenseDate { get; set; }

        public string AsscociationCode { get; set; }

        public string AicCode { get; set; }

        /// <summary>
        /// Required when PaymentType != EXEMPTION.
        /// </summary>
        public string DispenseCityCode { get; set; }

        /// <summary>
        /// Required when PaymentType != EXEMPTION.
        /// </summary>
        public double Amount { get; set; }

        /// <summary>
        /// Exempt if patient is not Italian and has a non-EU visa
        /// </summary>
        public PaymentTypeEnum PaymentType { get; set; }

        /// <summary>
        /// Values between 1-10.
        /// </summary>
        public Role DispenserType { get; set; }

        /// <summary>
        /// Required when PaymentType != EXEMPTION.
        /// </summary>
        public string StructureCode { get; set; }
    }
}
