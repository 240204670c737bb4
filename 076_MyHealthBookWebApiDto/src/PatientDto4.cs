/*
 * Adds a Disabilitato flag on top of PatientDto3, deepest in the chain.
 */
namespace MyHealthBook.Web.Api.Dto
{
    public class PatientDto4 : PatientDto3
    {
        public bool Disabilitato { get; set; }
    }
}
