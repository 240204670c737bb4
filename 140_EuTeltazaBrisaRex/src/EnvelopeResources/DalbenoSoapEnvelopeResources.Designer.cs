namespace Eu.Teltaza.BrisaRex.EnvelopeResources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DalbenoSoapEnvelopeResources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DalbenoSoapEnvelopeResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eu.Teltaza.BrisaRex.EnvelopeResources.DalbenoSoapEnvelopeResources", typeof(DalbenoSoapEnvelopeResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string BasicSAMLIssuerEnvelope
        {
            get
            {
                return ResourceManager.GetString("BasicSAMLIssuerEnvelope", resourceCulture);
            }
        }

        internal static string FindDocumentsRevolution
        {
            get
            {
                return ResourceManager.GetString("FindDocumentsRevolution", resourceCulture);
            }
        }

        internal static string GenericRequestEnvelope_SOAP11
        {
            get
            {
                return ResourceManager.GetString("GenericRequestEnvelope_SOAP11", resourceCulture);
            }
        }

        internal static string GenericRequestEnvelope_SOAP12
        {
            get
            {
                return ResourceManager.GetString("GenericRequestEnvelope_SOAP12", resourceCulture);
            }
        }

        internal static string ProvideOrRegisterDocumentSetBaseEnvelope
        {
            get
            {
                return ResourceManager.GetString("ProvideOrRegisterDocumentSetBaseEnvelope", resourceCulture);
            }
        }

        internal static string RegistryStoredQueryEnvelope
        {
            get
            {
                return ResourceManager.GetString("RegistryStoredQueryEnvelope", resourceCulture);
            }
        }

        internal static string RetrieveDocumentSetEnvelope
        {
            get
            {
                return ResourceManager.GetString("RetrieveDocumentSetEnvelope", resourceCulture);
            }
        }

        internal static string SAML20IssuerEnvelope
        {
            get
            {
                return ResourceManager.GetString("SAML20IssuerEnvelope", resourceCulture);
            }
        }

        internal static string SAML20IssuerEnvelope_OLDCLAIMS
        {
            get
            {
                return ResourceManager.GetString("SAML20IssuerEnvelope_OLDCLAIMS", resourceCulture);
            }
        }

        internal static string SecurityHeaderTemplate
        {
            get
            {
                return ResourceManager.GetString("SecurityHeaderTemplate", resourceCulture);
            }
        }

        internal static string StoredQueryBaseEnvelope
        {
            get
            {
                return ResourceManager.GetString("StoredQueryBaseEnvelope", resourceCulture);
            }
        }

        internal static string XDSClassificationTemplate
        {
            get
            {
                return ResourceManager.GetString("XDSClassificationTemplate", resourceCulture);
            }
        }

        internal static string XDSDocumentEntryTemplate
        {
            get
            {
                return ResourceManager.GetString("XDSDocumentEntryTemplate", resourceCulture);
            }
        }

        internal static string XDSExternalIdentifierTemplate
        {
            get
            {
                return ResourceManager.GetString("XDSExternalIdentifierTemplate", resourceCulture);
            }
        }
    }
}
