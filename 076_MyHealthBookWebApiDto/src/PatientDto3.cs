/*
 * Adds a GruppoSanguigno string on top of all of PatientDto2's fields.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class PatientDto3 : PatientDto2
    {
        public string GruppoSanguigno { get; set; }
    }
}
