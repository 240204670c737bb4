// Action named in the SAML assertion's resource-action attribute (AssertionAttributes.GetResourceAction).
namespace PridaLix.ServiceConnector
{
    public enum enResourceAction
    {
        Inserimento,
        Lettura,
        Aggiornamento,
        Annullo,
        NonUtilizzato
    }
}
