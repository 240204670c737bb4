/*
 * Picks a credentials check helper from the credential type string, building a new helper on every
 * call. Null credentials, a null type or an unrecognised type all fall back to the helper that
 * accepts every input, so an unknown type is never rejected here.
 */
using RemoteServicesCommons.Models;

namespace RemoteServicesCommons.Checks
{
    public class CredentialsCheckHelperFactory
    {
        public static BaseAbstractCredentialsCheckHelper Instance(Credentials credentials)
        {
            if (credentials != null && credentials.Credentialtype != null)
            {
                // ToUpper makes the match case-insensitive, so "sar" and "Sar" both select the SAR
                // helper; it uses the current culture.
                switch (credentials.Credentialtype.ToUpper())
                {
                    case "IDSESSIONE":
                        return new IDSESSIONECredentialsCheckHelper();
                    case "SAR":
                        return new SARCredentialsCheckHelper();
                    case "MILLENET":
                        return new MILLENETCredentialsCheckHelper();
                    case "MELSARIX":
                        return new MELSARIXCredentialsCheckHelper();
                    case "PELRELIO":
                        return new PELRELIOCredentialsCheckHelper();
                    case "ONVAC":
                        return new ONVACCredentialsCheckHelper();
                    default:
                        return new NullCredentialsCheckHelper();
                }
            }
            return new NullCredentialsCheckHelper();
        }
    }
}
