// Missing from this part: the class of the SOAP envelope templates that X1V1SoapResourceManager reads by key
// (the .resx beside it holds them, written from the placeholders the callers fill).
namespace Eu.Teltaza.X1V1Gateway.EnvelopeResources
{
    internal class X1V1SoapEnvelopeResources
    {
    }
}
