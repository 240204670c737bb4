/*
 * Wraps practitioner login data and codes in the shared model. Valid is true only when both
 * username and password are non-empty; that check ignores the pin code.
 */
namespace PatientServer.Entities
{
    public class Practitioner : RemoteServicesCommons.Models.Practitioner
    {
        public bool Valid => !string.IsNullOrEmpty(Credentials.Username) && !string.IsNullOrEmpty(Credentials.Password);

        public Practitioner(string id, string password, string pinCode, string countyId, string asl, string fiscalCode)
        {
            Credentials = new RemoteServicesCommons.Models.Credentials { Username = id, Password = password, Pincode = pinCode };
            CountyCode = countyId;
            ASLCode = asl;
            FiscalCode = fiscalCode;
        }
    }
}
