namespace RemoteServicesCommons.Models
{
    //structures
    public class Address
    {
        public string Street { get; set; }
        public string StreetNumber { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        /// <summary>
        /// Codes are kept as strings, so leading zeros survive.
        /// </summary>
        public string CadastralCode { get; set; }
        public string IstatCode { get; set; }
        /// "state" is the proper name according to DICOM/HL7 standards, it indicates the larger administrative section in which cities and district are located
        public string State { get; set; }
        /// despite using the proper DICOM/HL7 name, county corresponds to more common "provincia" or "prefettura" indicates the second level of administrative locations
        public string County { get; set; }
        public string District { get; set; }
        public AddressType AddressType { get; set; }
        /// <summary>
        /// Plain auto-property, never computed from the other fields, so it stays null unless
        /// whoever builds the address sets it.
        /// </summary>
        public string DisplayName { get; set; } // custom field to speed up frontend creation
    }
}
