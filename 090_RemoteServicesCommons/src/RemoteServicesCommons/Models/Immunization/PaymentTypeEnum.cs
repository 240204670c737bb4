/*
 * NoPayment and Other are aliases equal to ON_SSN and ON_PATIENT.
 */
namespace RemoteServicesCommons.Models.Immunization
{
    public enum PaymentTypeEnum
    {
        ON_SSN, CO_PAYMENT, ON_PATIENT, NoPayment = ON_SSN, Other = ON_PATIENT
    }
}
