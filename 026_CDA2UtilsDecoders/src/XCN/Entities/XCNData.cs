/*
 * Holds one decoded '^'-separated person value; XCNBasicInfoDecoder fills PersonIdentifier through
 * Degree plus AssigningAuthority, and every other property keeps its default.
 */
using CDA2Utils.Decoders.Commons;
using System;

namespace CDA2Utils.Decoders.XCN.Entities
{
    public class XCNData
    {
        public string PersonIdentifier { get; set; }
        public string FamilyName { get; set; }
        public string GivenName { get; set; }
        public string OtherName { get; set; }
        public string Suffix { get; set; }
        public string Prefix { get; set; }
        public string Degree { get; set; }
        /// <summary>
        /// Stays null when the input has fewer than nine '^' components, since it is read from
        /// index 8.
        /// </summary>
        public HierarchicDesignator AssigningAuthority { get; set; }
        /// <summary>
        /// Never set by XCNBasicInfoDecoder, which skips index 7.
        /// </summary>
        public string NameTypeCode { get; set; }
        public string IdentifierCheckDigit { get; set; }
        public string CheckDigitScheme { get; set; }
        public string IdentifierTypeCode { get; set; }
        public string AssigningFacility { get; set; }
        public string NameRepresentationCode { get; set; }
        public string NameContext { get; set; }
        public string NameValidityRange { get; set; }
        public string NameAssemblyOrder { get; set; }
        /// <summary>
        /// A value type, so when it is not set it stays DateTime.MinValue rather than null.
        /// </summary>
        public DateTime EffectiveDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string ProfessionalSuffix { get; set; }
        public string AssigningJurisdiction { get; set; }
        public string AssigningAgency { get; set; }
        public string SecurityCheck { get; set; }
        public string SecurityCheckScheme { get; set; }
    }
}
