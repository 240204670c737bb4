/*
 * Callback types that take an XML document and return one: an edit before signing, and signing
 * with a certificate.
 */
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace Eu.Teltaza.MilleFseCommons.Utility
{
    public delegate XmlDocument DelegateFunction_ModifyAssertionBeforeSignature(XmlDocument xmlDocument);

    public delegate XmlDocument DelegateFunction_SignAssertion(XmlDocument xmlDocument, X509Certificate2 certificateToSignAssertion);
}
