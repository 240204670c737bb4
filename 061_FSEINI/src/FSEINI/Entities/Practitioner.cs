/*
 * Plain data holder for the practitioner's identity and access data, with every field, birth date
 * included, stored as a string.
 */
namespace FSEINI.Entities
{
    public class Practitioner
    {
        public string Id { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Kept as entered; _sEncryptPinCode in AbstractCore takes a string like this and returns
        /// it encrypted and Base64-encoded.
        /// </summary>
        public string PinCode { get; set; }
        public string CountyId { get; set; }
        public string Asl { get; set; }
        public string FiscalCode { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string BirthCity { get; set; }
        public string Address { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// A string here, unlike the DateTime-based birth dates on Patient and PatientConsents.
        /// </summary>
        public string BirthDate { get; set; }
        public string RegionalCode { get; set; }
    }
}
