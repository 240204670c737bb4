/*
 * Holds one process-wide set of managers for resources, certificates, tokens, properties, debug
 * messages and debug logs, plus an XML resolver, all reached through getInstance. The instance is
 * created by Init with managers supplied by the caller, or by InitMW with file, memory and
 * registry defaults. Whichever of the two runs first sets the managers, and later calls are
 * ignored. getInstance falls back to InitMW when neither has run. The two resolvers load schemas
 * and stylesheets either from the resource manager by file name or from an "xslt" folder beside
 * the application.
 */
using System;
using System.Xml;
using System.Net;
using System.IO;
using System.Text;
using Elvetia.Millewin.Contract;
using DAO_BASE;

namespace DAO.Millewin
{
    public class ManagerProxy
    {
        #region setting names

        // Names of the nation-level settings the cloud and SSO clients read (e.g. 133 SyncUtils).
        public const string GLO_CLOUD_PREFIX = "GLO_CLOUD_";
        public const string num_retry_str_JWT_validity_interval_val = "num_retry_JWT_validity_interval";
        public const string SSO_URL_REWRITE_RESOURCE = "SSO_URL_REWRITE";
        public const string LOG_WEBSERVICE = "LOG_WEBSERVICE";
        // Path of the SSO service under the cloud address (CloudUtility.GetCloudUrl).
        public const string SSO_URL_RESOURCE = "/sso";

        #endregion setting names

        #region private members

        // resource manager*
        private IResourceManager xsltManager;
        // certificate manager*
        private ICertificateManager certManager;
        // token manager*
        private ITokenManager tokenManager;
        // properties manager*
        private IPropertiesManager propertiesManager;
        // message manager
        private IDebugMessageManager debugMessageManager;

        private IDebugLogManager debugLogManager;

        /// <summary>
        /// Null until Init or InitMW runs, and never cleared afterwards.
        /// </summary>
        private static ManagerProxy instance;

        /// <summary>
        /// Init keeps this default resolver, while InitMW replaces it with XmlMWResolver.
        /// </summary>
        private XmlResolver xmlResolver = new XmlManagerResolver();

        #endregion private members


        #region Construction

        /// <summary>
        /// Callers that never ran Init get the InitMW defaults here.
        /// </summary>
        public static ManagerProxy getInstance()
        {
            if (instance == null)
            {
                InitMW();
            }
            return instance;
        }

        private ManagerProxy() { }

        public static void Init(IResourceManager xsltManager,
            ICertificateManager certManager,
            ITokenManager tokenManager,
            IPropertiesManager propertiesManager,
            IDebugMessageManager debugMessageManager,
            IDebugLogManager debugLogManager)
        {
            // just on time!
            if (instance == null)
            {
                // An instance built here keeps the XmlManagerResolver default.
                instance = new ManagerProxy();

                instance.xsltManager = xsltManager;
                instance.certManager = certManager;
                instance.tokenManager = tokenManager;
                instance.propertiesManager = propertiesManager;
                instance.debugMessageManager = debugMessageManager;
                instance.debugLogManager = debugLogManager;
            }
        }

        public static void InitMW()
        {
            // just on time!
            if (instance == null)
            {
                // Built whole before it is published, so a thread that finds the instance finds its managers.
                var built = new ManagerProxy();

                built.xsltManager = new FileResourceManager();
                built.certManager = new FileCertificateManager();
                built.tokenManager = new MemoryTokenManager();
                built.propertiesManager = new RegistryPropertiesManager();
                built.debugMessageManager = new DebugMessageManager();
                built.debugLogManager = new DebugLogManager();
                built.xmlResolver = new XmlMWResolver();
                instance = built;
            }
        }

        #endregion Construction

        #region Getters

        public IResourceManager XsltManager
        {
            get { return xsltManager; }
        }

        public ICertificateManager CertManager
        {
            get { return certManager; }
        }

        public ITokenManager TokenManager
        {
            get { return tokenManager; }
        }

        public IPropertiesManager PropertiesManager
        {
            get { return propertiesManager; }
        }

        public IDebugMessageManager DebugMessageManager
        {
            get { return debugMessageManager; }
        }

        public IDebugLogManager DebugLogManager
        {
            get { return debugLogManager; }
        }

        public XmlResolver XmlResolver
        {
            get { return xmlResolver; }
        }

        #endregion Getters
    }

    #region Xml Resolver

    public class XmlManagerResolver : XmlResolver
    {
        public override ICredentials Credentials
        {
            // The assigned value is dropped, so this resolver never passes credentials on.
            set { }
        }

        public override Object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            string[] XSDlocation = absoluteUri.Segments;
            string xsdName = absoluteUri.Segments[(XSDlocation.Length - 1)];

            StringReader _xsdReader = new StringReader(ManagerProxy.getInstance().XsltManager.getResource(xsdName));
            // The absolute URI is passed as the base so that relative includes inside the loaded
            // text resolve against it.
            return new XmlTextReader(absoluteUri.ToString(), _xsdReader);
        }
    }

    public class XmlMWResolver : XmlResolver
    {
        public override ICredentials Credentials
        {
            set { }
        }

        public override Object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            StringReader _xsdReader;
                // The local path is read as UTF-8 text.
                _xsdReader = new StringReader(File.ReadAllText(absoluteUri.LocalPath, Encoding.UTF8));
            
            return new XmlTextReader(absoluteUri.ToString(), _xsdReader);
        }

        public override Uri ResolveUri(Uri baseUri, string relativeUri)
        {
            // baseUri is ignored, and every relative name lands under the application's "xslt"
            // folder: "a.xslt" becomes "<base>\xslt\a.xslt". Path.Combine returns a rooted
            // relativeUri unchanged.
            return new Uri(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, System.IO.Path.Combine("xslt", relativeUri)));
        }
    }

    #endregion Xml Resolver
}
