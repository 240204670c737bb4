/*
 * Builds an IHE XDS.b ProvideAndRegisterDocumentSet SOAP envelope from a Medico and a patient id,
 * sends documents through an X1V1ConnectionGateway, and turns the registry reply into either a
 * normal return or an exception. Init chooses the gateway, possibly an instance loaded by
 * reflection from a DLL under the application base directory, and stores it in x1v1Gateway; the
 * login, token, send and Dispose methods all go through that field, so Init must run first.
 * SendDocumentAndCheckResponse59bis validates the Medico, builds the envelope with CreateDocument
 * and hands it to SendDocumentAndCheckResponse. That method sends through SendDocument, which logs
 * the request and the reply, and then passes the reply to CheckResponse. The three static
 * getStatusFrom methods map an exception message to one of two status strings, "Errore_x1V1" or
 * "Non_Autorizzato".
 */
namespace X1V1 {
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Xml;
    using log4net;
    using Eu.Teltaza.MilleCommons.Beans;
    using X1V1Gateway;
    using System.Linq;

    /// <summary>
    /// ProgId registers the class for COM clients under "X1V1.X1V1". AutoDual generates a dual
    /// class interface, so the public methods and setters are callable both late-bound and through
    /// the vtable.
    /// </summary>
    [ComVisible(true)]
    [ProgId("X1V1.X1V1")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class DocumentSender : IAslDocumentService, System.IDisposable
    {
        /// <summary>
        /// Shared by all instances and assigned once by the static constructor. It receives errors
        /// and raw replies from the send paths.
        /// </summary>
        private static log4net.ILog logger;
        /// <summary>
        /// Static, but reassigned by every instance constructor, so all instances write through
        /// whichever logger the most recent construction fetched. The same holds for
        /// loggerResponse.
        /// </summary>
        private static log4net.ILog loggerRequest;
        private static log4net.ILog loggerResponse;
        /// <summary>
        /// Null until Init runs. Every gateway-backed member dereferences it directly.
        /// </summary>
        private X1V1ConnectionGateway x1v1Gateway;
        /// <summary>
        /// Passed as the address argument to each DebugLogManager call in SendDocument.
        /// </summary>
        private string _dminSourceCompanyAddress;
        private string _dminSourceCompanyDescription;
        private bool _log;
        private string _logDirectoryPath;

        /// <summary>
        /// Write-only: COM clients can set it but there is no getter.
        /// </summary>
        public bool Log
        {
            set { _log = value; }
        }

        public string LogDir
        {
            set { _logDirectoryPath = value; }
        }

        /// <summary>
        /// Builds and returns the envelope without sending it. The text is assembled in three
        /// pieces that must stay in this order, because the first piece opens the Envelope, Body
        /// and SubmitObjectsRequest elements and only the third closes them.
        /// </summary>
        public string CreateDocument(Medico medico, string IdPaziente, string AffinityDomain)
        {
            // A single timestamp is captured so both creationTime slots carry the same value.
            // Format "s" gives local time as yyyy-MM-ddTHH:mm:ss with no offset.
            var time = DateTime.Now;
            // uuid1 identifies the RegistryPackage and is the Association source. uuid2 identifies
            // the ExtrinsicObject and is the Association target. documentId becomes the entry's
            // uniqueId. All three are new on each call, so two envelopes never share ids.
            var uuid1 = System.Guid.NewGuid().ToString();
            var uuid2 = System.Guid.NewGuid().ToString();
            var documentId = System.Guid.NewGuid().ToString();
            // SecurityElement.Escape replaces <, >, &, " and ' with entities so the values can sit
            // inside attributes and text. For example, "A&B" becomes "A&amp;B".
            var codiceFiscale = System.Security.SecurityElement.Escape(medico.CodiceFiscale);
            var cognome = System.Security.SecurityElement.Escape(medico.Cognome);
            var nome = System.Security.SecurityElement.Escape(medico.Nome);
            // The parameters are overwritten with their escaped form, so every later
            // interpolation, including the repeated patient id slots, uses the escaped text.
            IdPaziente = System.Security.SecurityElement.Escape(IdPaziente);
            AffinityDomain = System.Security.SecurityElement.Escape(AffinityDomain);

            // In the author value, the three person fields are joined by ^ and followed by fixed
            // segments. The template writes &amp; itself, so a parser reads a literal &. With
            // codiceFiscale "X", cognome "Y" and nome "Z", the attribute starts "X^Y^Z&amp;".
            var documento = $@"<?xml version=""1.0"" encoding=""UTF-8""?>
<soap:Envelope xmlns:soap=""http://www.w3.org/2003/05/soap-envelope"" xmlns:wsa=""http://www.w3.org/2005/08/addressing"">
<soap:Header>
<wsa:Action soap:mustUnderstand=""true"">urn:ihe:iti:2007:ProvideAndRegisterDocumentSet-b</wsa:Action>
<wsa:To soap:mustUnderstand=""true"">http://localhost:8080/foo/ANY_SERVICE</wsa:To>
</soap:Header>
<soap:Body>
<ProvideAndRegisterDocumentSetRequest xmlns=""urn:ihe:iti:xds-b:2007"">
<lcm:SubmitObjectsRequest xmlns:lcm=""urn:oasis:names:tc:ebxml-regrep:xsd:lcm:3.0"">

<rim:RegistryPackage id=""{uuid1}""
xmlns:rim=""urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0""
xmlns=""urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0"">
<rim:Slot name=""creationTime"">
    <rim:ValueList>
        <rim:Value>{time.ToString("s")}</rim:Value>
    </rim:ValueList>
</rim:Slot>
<rim:Name>
    <rim:LocalizedString value=""text file Name""/>
</rim:Name>

<rim:ExternalIdentifier
registryObject=""{uuid1}""

identificationScheme = ""urn:uuid:93606bcf-9494-43ec-9b4e-a7748d1a838d""
value = ""{codiceFiscale}^{cognome}^{nome}&amp;1.3.6.1.4.1.12559.1.2.3.4&amp;ISO^^^&amp;1.3.6.1.4.1.12559.1.2.3.4&amp;ISO^^XX"">
<rim:Name>
    <rim:LocalizedString value=""XDSDocument.Entry.author""/>
</rim:Name>
</rim:ExternalIdentifier>

<rim:ExternalIdentifier
registryObject=""{uuid1}""

identificationScheme = ""urn:uuid:554ac39e-e3fe-47fe-b233-965d2a147832""
value = ""{AffinityDomain}"">
<rim:Name>
    <rim:LocalizedString value=""XDSDocumentEntry.uniqueId""/>
</rim:Name>
</rim:ExternalIdentifier>

<rim:ExternalIdentifier
registryObject=""{uuid1}""

identificationScheme=""urn:uuid:2e82c1f6-a085-4c72-9da3-8640a32e42ab""
value=""{IdPaziente}"">
<rim:Name>
    <rim:LocalizedString value=""XDSDocumentEntry.patientId""/>
</rim:Name>
</rim:ExternalIdentifier>

<rim:ExternalIdentifier
registryObject=""{uuid1}""

identificationScheme = ""urn:uuid:96fdda7c-d067-4183-912e-bf5ee74998a8""
value = ""1.3.6.1.4.1.21367.250911123336858.637022350314235453"">
<rim:Name>
    <rim:LocalizedString value=""XDSDocumentEntry.uniqueId""/>
</rim:Name>
</rim:ExternalIdentifier>

<rim:ExternalIdentifier
registryObject=""{uuid1}""

identificationScheme = ""urn:uuid:2c6b8cb7-8b2a-4051-b291-b1ae6a575ef4""
value = ""1.3.6.1.4.1.21367.100.1"">
<rim:Name>
    <rim:LocalizedString value=""rer3t""/>
</rim:Name>
</rim:ExternalIdentifier>

</rim:RegistryPackage>
";

// The second piece is the document entry: id uuid2, Approved status, mimeType text/xml. The
// patient id appears in two slots and in one identifier, and documentId goes into the last
// identifier. The rim namespace is declared again because this element is a sibling of the
// RegistryPackage, not a child of it.
documento += $@"
<rim:ExtrinsicObject 
id=""{uuid2}"" 
status=""urn:oasis:names:tc:ebxml-regrep:StatusType:Approved""
mimeType=""text/xml"" 
objectType=""urn:uuid:7edca82f-054d-47f2-a032-9b2a5b5186c1""
xmlns:rim=""urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0""
xmlns=""urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0"">
<rim:Slot name=""creationTime"">
    <rim:ValueList>
        <rim:Value>{time.ToString("s")}</rim:Value>
    </rim:ValueList>
</rim:Slot>
<rim:Slot name=""XDSDocumentEntry.patientId"">
    <rim:ValueList>
        <rim:Value>{IdPaziente}</rim:Value>
    </rim:ValueList>
</rim:Slot>
<rim:Slot name=""XDSDocumentEntry.sourcePatientId"">
    <rim:ValueList>
        <rim:Value>{IdPaziente}</rim:Value>
    </rim:ValueList>
</rim:Slot>
<rim:Name>
    <rim:LocalizedString value=""text file Name""/>
</rim:Name>

<rim:ExternalIdentifier
registryObject=""{uuid2}""

identificationScheme = ""urn:uuid:93606bcf-9494-43ec-9b4e-a7748d1a838d""
value = ""{codiceFiscale}^{cognome}^{nome}&amp;1.3.6.1.4.1.12559.1.2.3.4&amp;ISO^^^&amp;1.3.6.1.4.1.12559.1.2.3.4&amp;ISO^^XX"">
<rim:Name>
    <rim:LocalizedString value=""XDSDocument.Entry.author""/>
</rim:Name>
</rim:ExternalIdentifier>

<rim:ExternalIdentifier
registryObject=""{uuid2}""

identificationScheme = ""urn:uuid:6b5aea1a-874d-4603-a4bc-96a0a7b38446""
value =""^^^&amp;2.16.840.1.113883.17.8.1&amp;ISO"">
<rim:Name>
    <rim:LocalizedString value=""XDSDocument.Entry.author""/>
</rim:Name>
</rim:ExternalIdentifier>

<rim:ExternalIdentifier
registryObject=""{uuid2}""

identificationScheme = ""urn:uuid:7c51e24e-92a4-4caa-8d7c-0df3a3f4db09""
value = ""{AffinityDomain}"">
<rim:Name>
    <rim:LocalizedString value=""XDSDocumentEntry.uniqueId""/>
</rim:Name>
</rim:ExternalIdentifier>

<rim:ExternalIdentifier
registryObject=""{uuid2}""

identificationScheme = ""urn:uuid:554ac39e-e3fe-47fe-b233-965d2a147832""
value = ""1.3.6.1.4.1.21367.2010.1.2.1040103"">
<rim:Name>
    <rim:LocalizedString value=""XDSDocumentEntry.uniqueId""/>
</rim:Name>
</rim:ExternalIdentifier>

<rim:ExternalIdentifier
registryObject=""{uuid2}""

identificationScheme = ""urn:uuid:2c6b8cb7-8b2a-4051-b291-b1ae6a575ef4""
value = ""1.3.6.1.4.1.21367.100.1"">
<rim:Name>
    <rim:LocalizedString value=""rer3t""/>
</rim:Name>
</rim:ExternalIdentifier>

<rim:ExternalIdentifier
registryObject=""{uuid2}""

identificationScheme = ""urn:uuid:f64ffdf0-4b97-4e06-b79f-a52b38ec2f8a""
value = ""TEST"">
<rim:Name>
    <rim:LocalizedString value=""TEST[1][1].TEST""/>
</rim:Name>
</rim:ExternalIdentifier>

<rim:ExternalIdentifier
registryObject=""{uuid2}""

identificationScheme = ""urn:uuid:f0306f51-975f-434e-a61c-c59651d33983""
value = ""TEST"">
<rim:Name>
    <rim:LocalizedString value=""TEST.[1][1].TEST""/>
</rim:Name>
</rim:ExternalIdentifier>

<rim:ExternalIdentifier
registryObject=""{uuid2}""

identificationScheme=""urn:uuid:58a6f841-87b3-4a3e-92fd-a8ffeff98427""
value=""{IdPaziente}"">
<rim:Name>
    <rim:LocalizedString value=""XDSDocument.Entry.patientId""/>
</rim:Name>
</rim:ExternalIdentifier>

<!-- Identificativo unico del documento sul repo corrente -->
<rim:ExternalIdentifier
registryObject=""{uuid2}""

identificationScheme = ""urn:uuid:96fdda7c-d067-4183-912e-bf5ee74998a8""
value = ""{documentId}"">
<rim:Name>
    <rim:LocalizedString value=""XDSDocumentEntry.uniqueId""/>
</rim:Name>
</rim:ExternalIdentifier>

</rim:ExtrinsicObject>
";

// The third piece adds a further identifier on uuid1 and a HasMember Association from uuid1 to
// uuid2 with the fixed id "Association01". It then closes the elements opened in the first piece.
documento += $@"
<rim:ExternalIdentifier
registryObject=""{uuid1}""

identificationScheme = ""urn:uuid:554ac39e-e3fe-47fe-b233-965d2a147832""
value = ""1.3.6.1.4.1.21367.2010.1.2.1040103""
xmlns:rim=""urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0""
xmlns=""urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0"">
<rim:Name>
    <rim:LocalizedString value=""XDSDocumentEntry.uniqueId""/>
</rim:Name>
</rim:ExternalIdentifier>

<rim:Association id=""Association01""
associationType=""urn:oasis:names:tc:ebxml-regrep:AssociationType:HasMember""
sourceObject=""{uuid1}""
targetObject=""{uuid2}""
status=""urn:oasis:names:tc:ebxml-regrep:StatusType:Approved""
xmlns:rim=""urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0""
xmlns=""urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0"">
<rim:Slot name=""SubmissionSetStatus"">
<rim:ValueList> <rim:Value>urn:oasis:names:tc:ebxml-regrep:ObjectStatus:Original</rim:Value> </rim:ValueList>
</rim:Slot>
</rim:Association>

</lcm:SubmitObjectsRequest>
</ProvideAndRegisterDocumentSetRequest>
</soap:Body>
</soap:Envelope>";

// The finished string is returned unsent; the caller passes it to SendDocumentAndCheckResponse.
return documento;

        }

        /// <summary>
        /// Reads the registry reply and either returns on success or throws. Unparsable XML gives
        /// X1V1_ERROR_1. A root with no status attribute is scanned for gateway codes. A status
        /// containing "Success" returns. A status containing "Failed" or "Failure" is mapped by its errorCode.
        /// Any other status throws a plain Exception.
        /// </summary>
        private void CheckResponse(string responseData)
        {
            // xmlDoc serves the status check and the XPath lookup. xmlDataDoc is loaded only in
            // the branch where the root has no status attribute.
            XmlDocument xmlDoc = new System.Xml.XmlDocument();
            XmlDataDocument xmlDataDoc = new XmlDataDocument();
            // Any exception from LoadXml is replaced by X1V1_ERROR_1, with the raw reply kept in
            // the inner exception's message.
            try {
                xmlDoc.LoadXml(responseData);
            } catch {
                throw new X1V1ConnectionException("X1V1_ERROR_1", new Exception("Response received from X1V1: " + responseData));
            }
            // Only the rs prefix is used, by the XPath below. XPath 1.0 applies no default
            // namespace to unprefixed names, so the empty-prefix mapping does not change that
            // lookup.
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("rs", "urn:oasis:names:tc:ebxml-regrep:xsd:rs:3.0");
            nsmgr.AddNamespace("", "urn:oasis:names:tc:ebxml-regrep:xsd:rs:3.0");
            // Only the status attribute on the root element is read. A status carried on a nested
            // element is not seen here and sends control into the branch below.
            XmlNode node = xmlDoc.DocumentElement.Attributes.GetNamedItem("status");

            // Every path through this branch throws. The first RegistryError whose text matches a
            // known pair raises X1V1GatewayAccessException. If no child matches, X1V1_ERROR_2 is
            // thrown. An error list with no children gives the plain connection message, and a
            // missing list gives X1V1_ERROR_1.
            if (node == null)  {
                xmlDataDoc.LoadXml(responseData);
                // GetElementsByTagName matches the qualified Name, so a prefixed element such as
                // rs:RegistryErrorList would not be found here. Only the first match is examined.
                XmlNodeList listmsg = xmlDataDoc.GetElementsByTagName("RegistryErrorList");
                if (listmsg.Count > 0) {
                    // Children with any other local name are skipped by the check below.
                    if (listmsg.Item(0).ChildNodes.Count > 0) {
                        listmsg = listmsg.Item(0).ChildNodes;
                        foreach (XmlNode item in listmsg) {
                            if (item.LocalName == "RegistryError" || item.LocalName == "RegistryError") {
                                // InnerText joins the text of all descendants, not their
                                // attributes, and both substrings must occur anywhere in it. For
                                // example, text containing "XDSNotAuthorized" and "WS002" throws
                                // at once, while "XDSNotAuthorized" with "WS003" moves on to the
                                // next check.
                                if (item.InnerText.Contains("XDSNotAuthorized") && item.InnerText.Contains("WS002"))
                                {
                                    throw new X1V1GatewayAccessException("X1V1GatewayAccessException", new Exception("Response received from X1V1: " + responseData));
                                }
                                if (item.InnerText.Contains("XDSPatientNotKnown") && item.InnerText.Contains("WS003"))
                                {
                                    throw new X1V1GatewayAccessException("X1V1GatewayAccessException", new Exception("Response received from X1V1: " + responseData));
                                }
                                if (item.InnerText.Contains("XDSPatientIDNotMatching") && item.InnerText.Contains("WS005"))
                                {
                                    throw new X1V1GatewayAccessException("X1V1GatewayAccessException", new Exception("Response received from X1V1: " + responseData));
                                }
                                if (item.InnerText.Contains("XDSUnknownFolderUUIDException") && item.InnerText.Contains("WS006"))
                                {
                                    throw new X1V1GatewayAccessException("X1V1GatewayAccessException", new Exception("Response received from X1V1: " + responseData));
                                }
                                if (item.InnerText.Contains("XDSUnknownDocumentUUIDException") && item.InnerText.Contains("WS007"))
                                {
                                    throw new X1V1GatewayAccessException("X1V1GatewayAccessException", new Exception("Response received from X1V1: " + responseData));
                                }
                                if (item.InnerText.Contains("XDSUnknownDocumentIDException") && item.InnerText.Contains("WS008"))
                                {
                                    throw new X1V1GatewayAccessException("X1V1GatewayAccessException", new Exception("Response received from X1V1: " + responseData));
                                }
                                if (item.InnerText.Contains("XDSFolderContainsForbittenDocumentException") && item.InnerText.Contains("WS013"))
                                {
                                    throw new X1V1GatewayAccessException("X1V1GatewayAccessException", new Exception("Response received from X1V1: " + responseData));
                                }
                                if (item.InnerText.Contains("XDSWorkspaceNotEmpty") && item.InnerText.Contains("WS017"))
                                {
                                    throw new X1V1GatewayAccessException("X1V1GatewayAccessException", new Exception("Response received from X1V1: " + responseData));
                                }
                                if (item.InnerText.Contains("InvalidConfigurationSetAssigned") && item.InnerText.Contains("WS018X1S003"))
                                {
                                    throw new X1V1GatewayAccessException("X1V1GatewayAccessException", new Exception("Response received from X1V1: " + responseData));
                                }
                                if (item.InnerText.Contains("InvalidXDSConfigSourceIdException") && item.InnerText.Contains("WS019X1S003"))
                                {
                                    throw new X1V1GatewayAccessException("X1V1GatewayAccessException", new Exception("Response received from X1V1: " + responseData));
                                }
                                if (item.InnerText.Contains("XDSWorkspaceNotPresent") && item.InnerText.Contains("WS022XDS7061"))
                                {
                                    throw new X1V1GatewayAccessException("X1V1GatewayAccessException", new Exception("Response received from X1V1: " + responseData));
                                }
                                if (item.InnerText.Contains("XDSNoPublicDocuments") && item.InnerText.Contains("WS023XDSM009"))
                                {
                                    throw new X1V1GatewayAccessException("X1V1GatewayAccessException", new Exception("Response received from X1V1: " + responseData));
                                }
                                if (item.InnerText.Contains("X1S-002") && item.InnerText.Contains("X1S0002"))
                                {
                                    throw new X1V1GatewayAccessException("X1V1GatewayAccessException", new Exception("Response received from X1V1: " + responseData));
                                }
                            }
                        }
                        // Reached when the list had children but none matched any pair, including
                        // when no child was a RegistryError.
                        throw new X1V1ConnectionException("X1V1_ERROR_2", new Exception("Response received from X1V1: " + responseData));
                    }
                    throw new X1V1ConnectionException("X1V1ConnectionException", new Exception("Response received from X1V1: " + responseData));
                }
                throw new X1V1ConnectionException("X1V1_ERROR_1", new Exception("Response received from X1V1: " + responseData));
            }

            // An ebRS status such as "urn:oasis:names:tc:ebxml-regrep:ResponseStatusType:Success"
            // contains "Success" and returns. Because the test is a substring test,
            // "PartialSuccess" also returns.
            string retcode = node.InnerText;
            if (retcode.Contains("Success"))
            {
                return;
            }
            // A status containing neither word throws a plain Exception whose message holds only
            // the status, not the full reply.
            if (!retcode.Contains("Failed") && !retcode.Contains("Failure"))
            {
                throw new System.Exception("Response received from X1V1: " + retcode);
            }
            // Takes the errorCode attribute of the first rs-namespaced RegistryError anywhere in
            // the document. When there is none, the status string is used, matches no name below,
            // and becomes the final exception's message.
            string faultCode = xmlDoc.DocumentElement.SelectSingleNode("//rs:RegistryError/@errorCode", nsmgr)?.InnerText ?? retcode;
            // Each listed code becomes X1V1IHEException with the code as its message, which is the
            // exact text getStatusFromX1V1IHEException compares. "XDSWorkspaceNotEmpty" is not in
            // this list and falls through to the last throw.
            if (faultCode == "XDSPatientNotKnown")
            {
                throw new X1V1IHEException(faultCode, new System.Exception("Response received from X1V1: " + responseData));
            }
            if (faultCode == "XDSPatientIDNotMatching")
            {
                throw new X1V1IHEException(faultCode, new System.Exception("Response received from X1V1: " + responseData));
            }
            if (faultCode == "XDSUnknownFolderUUIDException")
            {
                throw new X1V1IHEException(faultCode, new System.Exception("Response received from X1V1: " + responseData));
            }
            if (faultCode == "XDSFolderContainsForbittenDocumentException")
            {
                throw new X1V1IHEException(faultCode, new System.Exception("Response received from X1V1: " + responseData));
            }
            if (faultCode == "XDSUnknownDocumentUUIDException")
            {
                throw new X1V1IHEException(faultCode, new System.Exception("Response received from X1V1: " + responseData));
            }
            if (faultCode == "XDSUnknownDocumentIDException")
            {
                throw new X1V1IHEException(faultCode, new System.Exception("Response received from X1V1: " + responseData));
            }
            if (faultCode == "XDSWorkspaceNotPresent")
            {
                throw new X1V1IHEException(faultCode, new System.Exception("Response received from X1V1: " + responseData));
            }
            if (faultCode == "XDSNoPublicDocuments")
            {
                throw new X1V1IHEException(faultCode, new System.Exception("Response received from X1V1: " + responseData));
            }

            // Any other code is thrown as a plain Exception whose message is just the code; the
            // reply text is not attached.
            throw new System.Exception(faultCode);
        }

        //Datas objects check 
        private void CheckData(Medico dominsDati)
        {
            if (dominsDati == null)
            {
                throw new X1V1ConnectionException("Medico datas Error");
            }

            if (string.IsNullOrEmpty(dominsDati.CodiceFiscale))
            {
                throw new X1V1ConnectionException("Codice Fiscale Error");
            }

            if (string.IsNullOrEmpty(dominsDati.CodiceRegionale))
            {
                throw new X1V1ConnectionException("Codice Regionale Error");
            }
        }
        
        /// <summary>
        /// The log file path is BaseDirectory\logs\Display.Sa.Ii.log. The two named loggers are
        /// fetched after AddToLogger has been called with the same repository name that GetLogger
        /// receives.
        /// </summary>
        public DocumentSender()
        {
            string testPath = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs"), "Display.Sa.Ii.log");
            Elvetia.Log.LoggerManager.AddToLogger("RollingFileAppenderWithPatternFromApplicationName", new FileInfo(testPath));
            loggerRequest = log4net.LogManager.GetLogger("RollingFileAppenderWithPatternFromApplicationName", "X1V1Request");
            loggerResponse = log4net.LogManager.GetLogger("RollingFileAppenderWithPatternFromApplicationName", "X1V1Response");
        }

        /// <summary>
        /// Runs once per type, before any instance is created, so logger is ready for both static
        /// and instance methods.
        /// </summary>
        static DocumentSender()
        {
            logger = log4net.LogManager.GetLogger(typeof(DocumentSender));
        }

        /// <summary>
        /// projectId becomes the first argument of GetGatewayX1V1 and regionCode the second.
        /// Because the fallback there uses new, which cannot yield null, this returns true unless
        /// that constructor throws.
        /// </summary>
        public bool Init(string projectId, string regionCode)
        {
            x1v1Gateway = GetGatewayX1V1(projectId, regionCode);
            return x1v1Gateway != null;
        }

        /// <summary>
        /// A fresh token is requested only when the gateway reports the login as expired, and the
        /// third argument is empty. Otherwise the credentials are not used and the cached assertion
        /// is returned.
        /// </summary>
        public string GetToken(string username, string password)
        {
            if (x1v1Gateway.IsLoginExpired())
            {
                x1v1Gateway.GetToken(username, password, "");
            }
            
            return x1v1Gateway.tokenSAML.Assertion;
        }

        /// <summary>
        /// Forwards to the gateway and therefore needs Init to have run.
        /// </summary>
        public void Dispose()
        {
            x1v1Gateway.Dispose();
        }

        /// <summary>
        /// Auto mode returns Success without contacting the gateway. In Pincode mode the Password
        /// argument is passed as the pincode. GetLoginMode throws for unrecognised method numbers,
        /// so the default branch is reached only for LoginMode values it never returns.
        /// </summary>
        public LoginResponse LoginFull(string Username, string Password)
        {
            try
            {
                switch (GetLoginMode())
                {
                    case LoginMode.Auto:
                        return LoginResponse.Success;                        
                    case LoginMode.UsernamePassword:
                        return Logon(Username, Password);
                    case LoginMode.Pincode:
                        if (!x1v1Gateway.Login(Password))
                        {
                            return LoginResponse.WrongCredentials;
                        }
                        else
                        {
                            return LoginResponse.Success;
                        }
                    default:
                        return LoginResponse.Success;
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps the gateway's method number: -1 to Auto, 0 and 1 to UsernamePassword, 2 and 3 to
        /// Pincode. Any other value throws with the number appended; 4, for example, gives "Auth
        /// Mode not valid.4".
        /// </summary>
        public LoginMode GetLoginMode()
        {
            int loginMethod = x1v1Gateway.GetLoginMethod();
            if (loginMethod == -1)
            {
                return LoginMode.Auto;
            }

            if (loginMethod == 0)
            {
                return LoginMode.UsernamePassword;
            }
            
            if (loginMethod == 1)
            {
                return LoginMode.UsernamePassword;
            }

            if (loginMethod == 2)
            {
                return LoginMode.Pincode;
            }

            if (loginMethod == 3)
            {
                return LoginMode.Pincode;
            }
            throw new Exception("Auth Mode not valid." + loginMethod);
        }

        /// <summary>
        /// Same check as the Pincode branch of LoginFull: false from the gateway means
        /// WrongCredentials.
        /// </summary>
        public LoginResponse Logon(string Pincode)
        {
            if (!x1v1Gateway.Login(Pincode))
            {
                return LoginResponse.WrongCredentials;
            }            

            return LoginResponse.Success;
        }

        /// <summary>
        /// The gateway's result is converted to LoginResponse by an explicit cast, so its values
        /// must line up with the enum's members.
        /// </summary>
        public LoginResponse Logon(string Username, string Password)
        {

            return (LoginResponse) x1v1Gateway.LoginExtended(Username, Password);
        }

        /// <summary>
        /// Delegates to the same gateway expiry check that GetToken uses.
        /// </summary>
        public bool IsLoginExpired(string cfIntestatarioCredenziali)
        {
            return x1v1Gateway.IsLoginExpired();
        }

        /// <summary>
        /// Logs the request, logs a non-empty attachment as a separate entry, sends through the
        /// gateway, then logs the reply to both sinks. On any exception it logs and rethrows the
        /// original exception.
        /// </summary>
        public string SendDocument(string servizio, string documento, string allegato, string parametroChiamataAsl, string relatedDocumentEntryUniqueId)
        {            
            string result = string.Empty;
            try
            {
                loggerRequest.Info(documento);
                // The suffix is "YES" only when parametroChiamataAsl is "ORD" or "PS". For
                // example, servizio "S" with "ORD" gives the log label "S_YES", and anything else
                // gives "S_". It affects only log labels; the gateway receives
                // relatedDocumentEntryUniqueId as passed.
                string referencedDocumentEntryUniqueId = new[] { "ORD", "PS" }.Contains(parametroChiamataAsl) ? "YES" : string.Empty;
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(documento, _dminSourceCompanyAddress, servizio + "_" + referencedDocumentEntryUniqueId, "X1V1", false);
                // The attachment's log type comes from an exact prefix test on "<?xml " with a
                // trailing space. Any other content, such as base64 text, is labelled PDF.
                if (!string.IsNullOrEmpty(allegato)) {
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(allegato, _dminSourceCompanyAddress, servizio + "_" + referencedDocumentEntryUniqueId, allegato.StartsWith("<?xml ") ? "XML" : "PDF", false);
                }

                // The call parameter, document, attachment and related id go to the gateway
                // unchanged, with an empty final argument.
                result = x1v1Gateway.SendMsg(parametroChiamataAsl, documento, allegato, relatedDocumentEntryUniqueId, "");
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(result, _dminSourceCompanyAddress, servizio, "X1V1_Response", false);
                loggerResponse.Info(result);
                return result;
            }
            catch (Exception exception)
            {
                // If SendMsg itself threw, result is still the empty string. It holds the reply
                // only when the failure came from logging after the send.
                logger.Error(result);
                logger.Error(exception);
                throw;
            }
        }

        /// <summary>
        /// Returns normally only when CheckResponse returns, which requires a root status
        /// containing "Success". Every other reply ends in an exception.
        /// </summary>
        public void SendDocumentAndCheckResponse(string servizio, string documento, string allegato, string parametroChiamataAsl, string relatedDocumentEntryUniqueId)
        {
            string responce = null;
            try
            {
                responce = SendDocument(servizio, documento, allegato, parametroChiamataAsl, relatedDocumentEntryUniqueId);
                // The reply is written at Error level even on success, so every checked reply
                // appears in the error log.
                logger.Error(responce);
                CheckResponse(responce);
                
            }
            catch (Exception exception)
            {
                logger.Error(exception);
                // Both send failures and CheckResponse exceptions are logged here before being
                // passed on.
                throw exception;
            }
        }

        /// <summary>
        /// Validation runs before any envelope is built: CheckData, then Cognome, then Nome. The
        /// service label is "CONFIGURA_UTENTE" and the call parameter is "ATTIVITA_REFERTI", which
        /// is not ORD or PS, so the log suffix is empty and no related entry id is sent.
        /// </summary>
        public void SendDocumentAndCheckResponse59bis(Medico Medico, string IdPaziente, string AffinityDomain, string Allegato)
        {
            CheckData(Medico);
            if (string.IsNullOrEmpty(Medico.Cognome))
            {
                throw new X1V1ConnectionException("Cognome Medico Follow Up non trovato nei dati di firma rilevati");
            }

            if (string.IsNullOrEmpty(Medico.Nome))
            {
                throw new X1V1ConnectionException("Nome Medico Follow Up non trovato nei dati di firma rilevati");
            }

            string documento = CreateDocument(Medico, IdPaziente, AffinityDomain);
            SendDocumentAndCheckResponse("CONFIGURA_UTENTE", documento, Allegato, "ATTIVITA_REFERTI", "");
        }

        /// <summary>
        /// Compares the whole message with each code, which matches how CheckResponse uses the bare
        /// code as the X1V1IHEException message. Only three codes give "Non_Autorizzato"; any other
        /// value, including null, keeps the default "Errore_x1V1". For example,
        /// "XDSWorkspaceNotEmpty" gives "Non_Autorizzato".
        /// </summary>
        public static string getStatusFromX1V1IHEException(string errorMessage)
        {
            string errorCode = string.Empty;
            string returnValue = "Errore_x1V1";
            try
            {
                errorCode = errorMessage;
            }
            catch
            {
                
            }

            if (errorCode == "XDSPatientNotKnown")  {
                returnValue = "Non_Autorizzato";
            }
            if (errorCode == "XDSPatientIDNotMatching") {
                returnValue = "Non_Autorizzato";
            }
            if (errorCode == "XDSWorkspaceNotEmpty") {
                returnValue = "Non_Autorizzato";
            }
            if (errorCode == "XDSUnknownFolderUUIDException") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "XDSFolderContainsForbittenDocumentException") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "XDSUnknownDocumentUUIDException") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "XDSUnknownDocumentIDException") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "XDSWorkspaceNotPresent") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "XDSNoPublicDocuments") {
                returnValue = "Errore_x1V1";
            }
            
            return returnValue;

        }

        /// <summary>
        /// The code is the text before the first "--". For example, "WS006--text" gives "WS006",
        /// which maps to "Non_Autorizzato". If there is no "--", IndexOf returns -1 and Substring
        /// throws; that exception, like the one for a null message, is swallowed, leaving an empty
        /// code and the default "Non_Autorizzato".
        /// </summary>
        public static string getStatusFromX1V1GatewayAccessException(string errorMessage) {
            string errorCode = string.Empty;
            string returnValue = "Non_Autorizzato";
            try
            {
                errorCode = errorMessage.Substring(0, errorMessage.IndexOf("--"));
            }
            catch
            {
            }
            

            // The tests are separate ifs, but the codes are distinct, so at most one assignment
            // runs.
            if (errorCode == "X1S-002") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "WS002") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "WS003") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "WS005") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "WS006") {
                returnValue = "Non_Autorizzato";
            }
            if (errorCode == "WS007") {
                returnValue = "Non_Autorizzato";
            }
            if (errorCode == "WS008") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "WS013") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "WS017") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "WS018X1S003") {
                returnValue = "Non_Autorizzato";
            }
            if (errorCode == "WS019X1S003") {
                returnValue = "Non_Autorizzato";
            }
            if (errorCode == "WS022XDS7061") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "WS023XDSM009") {
                returnValue = "Errore_x1V1";
            }
            

            return returnValue;
        }

        /// <summary>
        /// Parsed the same way as the gateway variant and with the same default "Non_Autorizzato".
        /// For example, "Medico_non_Trovato--x" gives "Errore_x1V1", while a message with no "--"
        /// or an unlisted prefix gives "Non_Autorizzato".
        /// </summary>
        public static string getStatusFromX1V1ConnectionException(string errorMessage) {
            string errorCode = string.Empty;
            string returnValue = "Non_Autorizzato";
            try
            {
                errorCode = errorMessage.Substring(0, errorMessage.IndexOf("--"));
            }
            catch
            {
            }
            

            if (errorCode == "Attributo_AffinityDomain_non_trovato")
            {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "Cittadino_non_trovato_in_Gateway") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "Azienda_non_Trovata") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "Errore_Generico_e_bisogno_di_Login_Esplicita_su_Client_Gateway_X1") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "Errore_Paziente_Non_Noto_impossibile_gestire_la_Risposta") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "Medico_non_Trovato") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "Errore_di_Connessione_al_Gateway") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "Errore_di_Permessi_su_Cartella") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "Impossibile_salvare_Dati_su_X1_ASL") {
                returnValue = "Non_Autorizzato";
            }
            if (errorCode == "Matricola_Ruolo_non_trovata") {
                returnValue = "Non_Autorizzato";
            }
            if (errorCode == "Medico_presente_senza_password") {
                returnValue = "Errore_x1V1";
            }
            if (errorCode == "Attributo_Ruolo_non_valido") {
                returnValue = "Non_Autorizzato";
            }
            

            return returnValue;
        }

        /// <summary>
        /// For the two special second arguments, a DLL under the base directory is loaded with
        /// Assembly.LoadFile and a named type is created through its parameterless constructor. The
        /// object is kept only if the as cast to X1V1ConnectionGateway succeeds. Any load or
        /// creation failure is swallowed, and the built-in gateway is then constructed with both
        /// arguments, which reach only that fallback.
        /// </summary>
        private X1V1Gateway.X1V1ConnectionGateway GetGatewayX1V1(string kerberosPrincipalName, string xmlPhoenixConfigFile)
        {
            X1V1Gateway.X1V1ConnectionGateway retValue = null;

            // Both the value and the file must match. For example, "ASL_CERT_NEW" without
            // wcf\x1V1.dll goes straight to the fallback.
            if (xmlPhoenixConfigFile == "ASL_CERT_NEW" && System.IO.File.Exists(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, @"wcf\x1V1.dll"))) {
                try {
                    retValue = System.Activator.CreateInstance(System.Reflection.Assembly
                        .LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"wcf\x1V1.dll"))
                        .GetType("X1V1.X1V1ConnectionGateway")) as X1V1ConnectionGateway;
                } catch(Exception) {
                    
                }
            } else if (xmlPhoenixConfigFile == "ASL_WERT_NEW" && System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"wert\x1V1.dll"))) {
                try {
                    retValue = System.Activator.CreateInstance(System.Reflection.Assembly
                       .LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"wert\x1V1.dll"))
                       .GetType("X1V1.HL7X1V1PhoenixConnectionGateway")) as X1V1ConnectionGateway;
                } catch (Exception) {
                    
                }
            }

            // Covers a missing DLL, a swallowed exception, a failed cast and any other second
            // argument.
            if (retValue == null) {
                retValue = new X1V1Gateway.X1V1ConnectionGateway(kerberosPrincipalName, xmlPhoenixConfigFile);
            }
            return retValue;
        }
    }
}
