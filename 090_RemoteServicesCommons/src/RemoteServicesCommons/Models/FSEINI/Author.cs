/*
 * Person with contact, role and speciality strings and a linked Institution, which starts null.
 */
namespace RemoteServicesCommons.Models.FSEINI
{
    public class Author : Person
    {
        public string Telcom { get; set; }
        public string Role { get; set; }
        public string Speciality { get; set; }
        public Institution Institution { get; set; }
    }
}
