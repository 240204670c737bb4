/*
 * Declares the enums and delegate types shared by the FSEINI utilities. Several enums hold the
 * same word in two spellings or casings, such as CREATE and Create, AUTH and AUTHENTICATION, NONE
 * and none, so a case-sensitive parse yields distinct values for each.
 */
using System.Xml;
using System.Security.Cryptography.X509Certificates;


namespace CommonUtils.Utils.FSEINI
{
    public enum ActionIdEnum
    {
        CREATE, READ, UPDATE, DELETE, Create, Read, Update, Delete
    }

    public enum ActivityEnum
    {
        VERIFICA,
        VALIDATION,
        VALIDATE_AND_SIGN
    }

    public enum CertificateTypeEnum
    {
        AUTHENTICATION,
        SIGNATURE,
        PADES, // PER "FIRMA DEL DOCUMENTO MARCA PADES"
        AUTH, SIGN, AUTENTICATION
    }

    public enum DocumentType
    {
        XML,
        PDF
    }

    public enum InjectionModeEnum
    {
        ATTACHMENT, RESOURCE, none
    }

    public enum PurposeofUseEnum
    {
        TREATMENT, EMERGENCY, PUBEMERGENCY, SYSADMIN, PERSONAL, UPDATE, CONSENT, ADMINISTRATIVE, NORMAL, PATIENT_CONSENT_OVERRIDE
    }

    public enum ValidationType
    {
        DEFAULT, MELSARIX, SAR, /* SPECIAL */ NONE, SAR_then_MELSARIX, none
    }

    /// <summary>
    /// Both delegates take an XmlDocument and return one; the signing delegate also receives the
    /// certificate to sign with.
    /// </summary>
    public delegate XmlDocument DelegateFunction_ModifyAssertionBeforeSignature(XmlDocument xmlDocument);

    public delegate XmlDocument DelegateFunction_SignAssertion(XmlDocument xmlDocument, X509Certificate2 certificateToSignAssertion);
}
