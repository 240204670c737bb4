namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Missing from this part: the OASIS WS-Security namespaces the SDK's clients build security headers with
    /// (167 Calsavio.FSE Security); the same URIs as the SecurityHeaderTemplate envelope.
    /// </summary>
    public static class UriConstants
    {
        public const string WsSecurityWSSecextNs = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        public const string WsSecurityWSSecurityUtilityNs = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        public const string WsSecurityWSSecurity11Ns = "http://docs.oasis-open.org/wss/oasis-wss-wssecurity-secext-1.1.xsd";
    }
}
