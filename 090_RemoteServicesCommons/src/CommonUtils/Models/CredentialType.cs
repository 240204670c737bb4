/*
 * Holds the credential type strings; CredentialsCheckHelperFactory matches the same text,
 * upper-cased, to pick a check helper.
 */
namespace CommonUtils.Models
{
    public static class CredentialType
    {
        public const string MELSARIX = "MELSARIX";
        public const string SAR = "SAR";
        public const string MILLENET = "MILLENET";
        public const string PELRELIO = "PELRELIO";
        public const string IDSESSIONE = "IDSESSIONE";
        public const string ONVAC = "ONVAC";
    }
}
