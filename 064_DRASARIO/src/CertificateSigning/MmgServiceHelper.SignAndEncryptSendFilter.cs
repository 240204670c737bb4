using Microsoft.Web.Services3;

namespace CertificateSigning
{
    internal static partial class MmgServiceHelper
    {
        private partial class SignAndEncryptSendFilter
        {
            /// <summary>Client-side send filter made by CertificateAssertion for each outgoing request.</summary>
            public SignAndEncryptSendFilter(FilterCreationContext context) : base(string.Empty, true)
            {
            }
        }
    }
}
