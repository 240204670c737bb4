/*
 * Three certificate uses; a field left unassigned defaults to AUTHENTICATION.
 */
namespace Eu.Teltaza.MilleFseCommons.Utility
{
    public enum CertificateTypeEnum
    {
        AUTHENTICATION,
        SIGNATURE,
        PADES
    }
}
