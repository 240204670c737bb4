/*
 * Plain data holder for patient identity and demographic data.
 */
using System;

namespace FSEINI.Entities
{
    public class Patient
    {
        public string FiscalCode { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Mpi { get; set; }
        public string BirthCity { get; set; }
        /// <summary>
        /// Nullable, so an unknown birth date is null, unlike PatientConsents, where it is a
        /// required DateTime.
        /// </summary>
        public DateTime? BirthDate { get; set; }
        public string Address { get; set; }
        public string Gender { get; set; }
    }
}
