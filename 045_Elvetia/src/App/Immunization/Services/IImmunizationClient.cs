/*
 * Remote-service contract whose two calls each take an endpoint, a user and a password, then
 * patient-specific arguments.
 */
namespace App.Immunization.Services
{
    interface IImmunizationClient
    {
        string GetLotto(string endpoint, string user, string password, string patientCode, string vaccineCode);
    
        int SendPatientImmunizations(string endpoint, string user, string password, string patientCode, string patientId, string payload);
    }
}
