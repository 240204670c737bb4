/*
 * Holds one decoded '^'-separated organization value, each property matching one component by
 * position in XONDecoder.
 */
using CDA2Utils.Decoders.Commons;

namespace CDA2Utils.Decoders.XON.Entities
{
    public class XONData
    {
        public string OrganizationName { get; set; }
        public string OrganizationNameTypeCode { get; set; }
        public string IdNumber { get; set; }
        public string IdentifierCheckDigit { get; set; }
        public string CheckDigitScheme { get; set; }
        /// <summary>
        /// Both designators stay null when the input ends before their component.
        /// </summary>
        public HierarchicDesignator AssigningAuthority { get; set; }
        public string IdentifierTypeCode { get; set; }
        public HierarchicDesignator AssigningFacility { get; set; }
        public string NameRepresentationCode { get; set; }
        public string OrganizationIdentifier { get; set; }
    }
}
