/*
 * Person with a Credentials object, ASL, county, regional and facility codes, a role, a
 * qualification and registration strings. With no constructor of its own, only Person's lists
 * exist at first and Credentials stays null.
 */
namespace RemoteServicesCommons.Models
{
    public class Practitioner : Person
    {
        public Credentials Credentials { get; set; }

        public string ASLCode { get; set; }
        public string CountyCode { get; set; }
        public string PractitionerRegionalCode { get; set; }
        public string FacilityCode { get; set; }

        public Role Role { get; set; }

        public QualificationType Qualification { get; set; }

        public string ProfessionalTitle { get; set; }

        public string Mpi { get; set; }

        public string RegisterNumber { get; set; }

        public string ProvinceRegistration { get; set; }

        public string RegionRegistration { get; set; }
    }
}
