using System.Xml;
using System.Security.Cryptography.X509Certificates;


namespace CommonUtils.Utils.FSEINI
{
    /// <summary>
    /// Members are listed in order, so their integer values follow CREATE 0 to DELETE 3.
    /// </summary>
    public enum ActionIdEnum
    {
        CREATE, READ, UPDATE, DELETE
    }

    public enum ActivityEnum
    {
        VERIFICA,
        VALIDATION
    }

    public enum CertificateTypeEnum
    {
        AUTHENTICATION,
        SIGNATURE,
        PADES // PER "FIRMA DEL DOCUMENTO MARCA PADES"
    }

    public enum DocumentType
    {
        XML,
        PDF
    }

    public enum InjectionModeEnum
    {
        ATTACHMENT, RESOURCE
    }

    public enum PurposeofUseEnum
    {
        TREATMENT, EMERGENCY, PUBEMERGENCY, SYSADMIN, PERSONAL, UPDATE, CONSENT, ADMINISTRATIVE
    }

    public enum ValidationType
    {
        /// <summary>
        /// NONE is marked special and is listed after the credential-named types.
        /// </summary>
        DEFAULT, MELSARIX, SAR, /* SPECIAL */ NONE
    }

    /// <summary>
    /// Lets callers change the assertion XML before it is signed.
    /// </summary>
    public delegate XmlDocument DelegateFunction_ModifyAssertionBeforeSignature(XmlDocument xmlDocument);

    /// <summary>
    /// Signs the assertion with the given certificate and returns the document.
    /// </summary>
    public delegate XmlDocument DelegateFunction_SignAssertion(XmlDocument xmlDocument, X509Certificate2 certificateToSignAssertion);
}
