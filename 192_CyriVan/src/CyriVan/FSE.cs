/*
 * Turns a CDA clinical document (as XML) and an attachment into an RLUS put request of FSE
 * document metadata, and sends it through a generated service client. InviaDocumento parses the
 * CDA once and copies author, patient, legal authenticator, code and confidentiality values into
 * the request, adding fixed codes and the attachment's size, SHA-1 hash and bytes. Before the call
 * it stores two signed SAML strings in myMessageInspectorParams. AddSignature builds both of them:
 * it fills an embedded XML template, then signs it with a key read from cert.pem and a certificate
 * from the manager. The remaining static helpers supply the host's name, its IPv4 address and the
 * class code, and pick a valid certificate from a folder.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Globalization;

using System.Xml.Serialization;

using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml.Schema;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;
using System.Net;
using System.Net.Security;

using System.ServiceModel.Description;

using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;

using CyriVan.fseService;
using HL7SDK.Cda;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Newtonsoft.Json;
using CyriVan.RealTime;
using Reference = CyriVan.fseService.Reference;


namespace CyriVan
{
    /// <summary>
    /// Holds no instance state: every value the send needs is read from the CDA, from fixed
    /// literals or from the local host.
    /// </summary>
    public class FSE
    {
        /// <summary>
        /// Builds the whole request from xmlCda and attachment, then sends it with one synchronous
        /// put. Nothing is caught, so parse, lookup, signing and transport errors all reach the
        /// caller.
        /// </summary>
        public void InviaDocumento(string xmlCda, byte[] attachment)
        {
            // ServicePointManager settings are static, so this callback and the protocol list
            // apply to every HTTP connection in the process. A server certificate passes only when
            // the platform reports no policy errors.
            ServicePointManager.ServerCertificateValidationCallback = delegate (object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
            // Enables TLS 1.0, 1.1 and 1.2. It must be set before the proxy opens its connection.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;


            // The parameterless generated client reads its endpoint from application
            // configuration. The inspector behaviour added below must be in place before put,
            // because behaviours are applied when the channel opens.
            fse_ia_DocumentMetadataProxyPortTypeClient proxy = new fse_ia_DocumentMetadataProxyPortTypeClient();

            // define behavior
            proxy.Endpoint.Behaviors.Add(new MyMessageInspectorBehaviour());


            // 0. recupero i dati del documento
            ClinicalDocument cda = new ClinicalDocument();
            // Every later field is read from this parsed document. A CDA with no author, record
            // target, legal authenticator or code makes the build fail before anything is sent.
            cda.LoadXml(xmlCda);

            // 1. costruisco la richiesta
            PutRLUSFSEDocumentMetadataRequest payload = new PutRLUSFSEDocumentMetadataRequest();


            payload.RLUSPutRequestSrcStruct = new RLUSPutRequestSrcStruct();
            // A fixed semantic signifier. Only the metadata and attachment vary between calls.
            payload.RLUSPutRequestSrcStruct.RLUSsemanticsignifierName = "urn:ihe:iti:2007:ProvideAndRegisterDocumentSet-b";

            // Five security-context entries in a fixed order: user, service name, exposed WSDL,
            // local IP and FQDN.
            RLUSPutRequestSrcStructSourceIdentity[] sourceIdentity = new RLUSPutRequestSrcStructSourceIdentity[5];
            sourceIdentity[0] = new RLUSPutRequestSrcStructSourceIdentity { identityName = "userID:" + cda.Author[0].AssignedAuthor.Id.Find("1.2.380.3.10.1.4.2") };
            sourceIdentity[1] = new RLUSPutRequestSrcStructSourceIdentity { identityName = "serviceName:urn:wsdl:TSRLUS_FSE" };
            sourceIdentity[2] = new RLUSPutRequestSrcStructSourceIdentity { identityName = "serviceExposedWSDL:urn:wsdl:RLUS_FSE" };
            // GetLocalIPAddress throws when the host has no IPv4 address, which stops the request
            // here.
            sourceIdentity[3] = new RLUSPutRequestSrcStructSourceIdentity { identityName = "serviceIP:" + GetLocalIPAddress() };
            sourceIdentity[4] = new RLUSPutRequestSrcStructSourceIdentity { identityName = "serviceFQDN:" + GetFQDN() };
           

            payload.RLUSPutRequestSrcStruct.SecurityContext = sourceIdentity;

            payload.RLUSPutRequestSrcStruct.CBRContext = new RLUSPutRequestSrcStructCBRContext();
            // The three CBR context fields are sent as empty strings rather than left null, so the
            // elements are still present in the request.
            payload.RLUSPutRequestSrcStruct.CBRContext.CBRName = ""; // opzionale
            payload.RLUSPutRequestSrcStruct.CBRContext.NetworkAddress = ""; // opzionale
            payload.RLUSPutRequestSrcStruct.CBRContext.NetworkName = ""; // opzionale



            payload.FseDocumentMetadata = new FseDocumentMetadata();
            payload.FseDocumentMetadata.masterIdentifier = new Identifier();
            // Joins the CDA id root and extension with a caret. For example, root "abc" and
            // extension "7" give "urn:uuid:abc^7".
            payload.FseDocumentMetadata.masterIdentifier.value = new fhirString() { value = "urn:uuid:" + cda.Id.Root + "^" + cda.Id.Extension };
            payload.FseDocumentMetadata.masterIdentifier.system = new uri { value = "urn:ietf:rfc:3986" }; // opzionale
            payload.FseDocumentMetadata.masterIdentifier.assigner = new Reference(); // opzionale
            payload.FseDocumentMetadata.masterIdentifier.assigner.reference = new fhirString { value = "urn:oid:2.16.840.1.113883.2.9.4.3.9" }; // opzionale

            payload.FseDocumentMetadata.subject = new Patient();
            payload.FseDocumentMetadata.subject.identifier = new Identifier[1];
            payload.FseDocumentMetadata.subject.identifier[0] = new Identifier();
            // Uses only the first record target and its first id. Any extra patient identifiers in
            // the CDA are ignored.
            payload.FseDocumentMetadata.subject.identifier[0].system = new uri { value = "urn:oid:"+ cda.RecordTarget[0].PatientRole.Id[0].Root }; //opzionale
            payload.FseDocumentMetadata.subject.identifier[0].value = new fhirString { value = cda.RecordTarget[0].PatientRole.Id[0].Extension }; // NB deve essere un codice fiscale valido
            payload.FseDocumentMetadata.subject.identifier[0].assigner = new Reference(); // opzionale
            payload.FseDocumentMetadata.subject.identifier[0].assigner.display = new fhirString { value = "Regione Obdalin" }; //opzionale

            // patient name
            payload.FseDocumentMetadata.subject.name = new HumanName[1];
            payload.FseDocumentMetadata.subject.name[0] = new HumanName();
            payload.FseDocumentMetadata.subject.name[0].given = new fhirString[1];
            // SingleOrDefault throws when the name has more than one given part. When it has none,
            // the result is null and reading .Text throws, and the same holds for the family name
            // below.
            payload.FseDocumentMetadata.subject.name[0].given[0] = new fhirString { value = cda.RecordTarget[0].PatientRole.Patient.Name[0].Items.SingleOrDefault(itm => itm is engiven).Text }; //opzionale
            payload.FseDocumentMetadata.subject.name[0].family = new fhirString[1];
            payload.FseDocumentMetadata.subject.name[0].family[0] = new fhirString { value = cda.RecordTarget[0].PatientRole.Patient.Name[0].Items.SingleOrDefault(itm => itm is enfamily).Text }; // opzionale

            payload.FseDocumentMetadata.type = new CodeableConcept(); // opzionale
            payload.FseDocumentMetadata.type.coding = new Coding[1];
            payload.FseDocumentMetadata.type.coding[0] = new Coding();
            payload.FseDocumentMetadata.type.coding[0].system = new uri { value = "urn:oid:2.16.840.1.113883.2.9.6.4.2" }; //opzionale
            // The document type code is copied unchanged from the CDA code.
            payload.FseDocumentMetadata.type.coding[0].code = new code { value = cda.Code.Code }; ; // NB deve corrispondere al code del CDA

            payload.FseDocumentMetadata.@class = new CodeableConcept(); //opzionale
            payload.FseDocumentMetadata.@class.coding = new Coding[1];
            payload.FseDocumentMetadata.@class.coding[0] = new Coding();
            payload.FseDocumentMetadata.@class.coding[0].system = new uri { value = "urn:oid:2.16.840.1.113883.2.9.6.4.3" }; // opzionale
            // Comes from GetClassCode, so it is "1" for code 80271-8 and an empty string
            // otherwise.
            payload.FseDocumentMetadata.@class.coding[0].code = new code { value = GetClassCode(cda) }; //opzionale


            payload.FseDocumentMetadata.format = new uri[1];
            payload.FseDocumentMetadata.format[0] = new uri { value = "urn:oid:2.16.840.1.113883.2.9.10.1.2" }; //opzionale

            payload.FseDocumentMetadata.author = new FseDocumentMetadataAuthor(); // opzionale

            Practitioner practitioner = new Practitioner();
            practitioner.identifier = new Identifier[1];
            practitioner.identifier[0] = new Identifier();
            practitioner.identifier[0].system = new uri { value = "urn:oid:" + "2.16.840.1.113883.2.9.4.3.7" }; // opzionale) //
            // Selects the author id whose root is 1.2.380.3.10.1.4.2. GetSaml2Attributo uses the
            // same id for {userID}, so the metadata and the SAML attribute carry the same user. A
            // missing id gives null and throws on .Extension, and a duplicate makes
            // SingleOrDefault throw.
            practitioner.identifier[0].value = new fhirString { value = cda.Author[0].AssignedAuthor.Id.SingleOrDefault(id => id.Root == "1.2.380.3.10.1.4.2").Extension }; // // deve corrispondere all'ID1 del cda

            practitioner.name = new HumanName(); ; // opzionale
            practitioner.name.given = new fhirString[1];
            practitioner.name.given[0] = new fhirString { value = cda.Author[0].AssignedAuthor.AsPerson.Name[0].Items.SingleOrDefault(itm => itm is engiven).Text }; // deve corrispondere allo stesso del CDA
            practitioner.name.family = new fhirString[1];
            practitioner.name.family[0] = new fhirString { value = cda.Author[0].AssignedAuthor.AsPerson.Name[0].Items.SingleOrDefault(itm => itm is enfamily).Text }; // deve corrispondere allo stesso del CDA


            practitioner.practitionerRole = new PractitionerPractitionerRole[1];
            practitioner.practitionerRole[0] = new PractitionerPractitionerRole();

            practitioner.practitionerRole[0].managingOrganization = new Reference(); // opzionale 
            // The first id of the author's whole organization. GetSaml2Attributo puts this same
            // value into {unitOperativaMansioniID} and {roleID}.
            practitioner.practitionerRole[0].managingOrganization.reference = new fhirString { value = cda.Author[0].AssignedAuthor.RepresentedOrganization.AsOrganizationPartOf.WholeOrganization.Id[0].Extension }; //

            practitioner.practitionerRole[0].role = new CodeableConcept(); // opzionale
            practitioner.practitionerRole[0].role.coding = new Coding[1];
            practitioner.practitionerRole[0].role.coding[0] = new Coding();
            practitioner.practitionerRole[0].role.coding[0].system = new uri { value = "urn:oid:" + "2.16.840.1.113883.5.111" }; // opzionale
            // The role code is a fixed literal and is not taken from the CDA.
            practitioner.practitionerRole[0].role.coding[0].code = new code { value = "APA" }; //opzionale

            payload.FseDocumentMetadata.author.Item = practitioner;

            payload.FseDocumentMetadata.custodian = new Reference(); // opzionale
            payload.FseDocumentMetadata.custodian.display = new fhirString { value = "Azienda Sanitaria Locale (ASL) n. 2 - Savonese" }; // opzionale

            payload.FseDocumentMetadata.authenticator = new FseDocumentMetadataAuthenticator(); // opzionale
            Person person = new Person();
            person.identifier = new Identifier[1];
            person.identifier[0] = new Identifier();
            person.identifier[0].system = new uri { value = "urn:oid:" + "2.16.840.1.113883.2.9.4.3.5" }; // opzionale
            // Reads the legal authenticator's id with root 2.16.840.1.113883.2.9.4.3.5. Both a
            // missing id and a duplicate one make this line throw.
            person.identifier[0].value = new fhirString { value = cda.LegalAuthenticator.AssignedEntity.Id.SingleOrDefault(id => id.Root == "2.16.840.1.113883.2.9.4.3.5").Extension };// deve coincidere con l'identificativo del medico // opzionale

            payload.FseDocumentMetadata.authenticator.Item = person;

            DateTime dateTime;
            dateTime = DateTime.Now;
            // Local time in the "s" sortable pattern, yyyy-MM-ddTHH:mm:ss, with no time-zone
            // offset.
            payload.FseDocumentMetadata.created = new CyriVan.fseService.dateTime { value = dateTime.ToString("s") };


            payload.FseDocumentMetadata.confidentiality = new CodeableConcept[1];
            payload.FseDocumentMetadata.confidentiality[0] = new CodeableConcept();
            payload.FseDocumentMetadata.confidentiality[0].coding = new Coding[1];
            payload.FseDocumentMetadata.confidentiality[0].coding[0] = new Coding();
            payload.FseDocumentMetadata.confidentiality[0].coding[0].system = new uri { value = "urn:oid:2.16.840.1.113883.5.25" }; // opzionale
            // Copied from the CDA confidentiality code, so the two always agree.
            payload.FseDocumentMetadata.confidentiality[0].coding[0].code = new code { value = cda.ConfidentialityCode.Code }; // opzionale// DEVE CORRISPONDERE AL CDA


            payload.FseDocumentMetadata.content = new Attachment[1]; // opzionale
            payload.FseDocumentMetadata.content[0] = new Attachment();
            payload.FseDocumentMetadata.content[0].url = new uri { value = "reference" }; // opzionale
            // The content type is fixed as "text/plain" whatever the attachment holds.
            payload.FseDocumentMetadata.content[0].contentType = new code { value = "text/plain" };

            // length in bytes dell'att.pdf

            payload.FseDocumentMetadata.content[0].size = new unsignedInt { value = attachment.Length.ToString() };
            // SHA1 - base64

            using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider())
            {
                // Stores the raw 20-byte SHA-1 digest of the same bytes that go into data below,
                // so size, hash and data all describe one array.
                payload.FseDocumentMetadata.content[0].hash = new base64Binary { value = sha1.ComputeHash(attachment) };

            }


            // The attachment bytes travel inline in the request. Nothing is uploaded separately
            // for the "reference" url above.
            payload.FseDocumentMetadata.content[0].data = new base64Binary { value = attachment }; //xdoc/att.pdf

            payload.FseDocumentMetadata.context = new FseDocumentMetadataContext(); // opzionale
            payload.FseDocumentMetadata.context.@event = new CodeableConcept[1];
            payload.FseDocumentMetadata.context.@event[0] = new CodeableConcept();
            payload.FseDocumentMetadata.context.@event[0].coding = new Coding[1];
            payload.FseDocumentMetadata.context.@event[0].coding[0] = new Coding();
            payload.FseDocumentMetadata.context.@event[0].coding[0].system = new uri { value = "urn:oid:" + "2.16.840.1.113883.2.9.6.1.22.3" };
            // The event, practice setting and facility type codes below are fixed literals that do
            // not depend on the CDA.
            payload.FseDocumentMetadata.context.@event[0].coding[0].code = new code { value = "U99999" }; // opzionale

            payload.FseDocumentMetadata.context.practiceSetting = new CodeableConcept();
            payload.FseDocumentMetadata.context.practiceSetting.coding = new Coding[1];
            payload.FseDocumentMetadata.context.practiceSetting.coding[0] = new Coding();
            payload.FseDocumentMetadata.context.practiceSetting.coding[0].system = new uri { value = "urn:oid:"+ "2.16.840.1.113883.2.9.6.4.1" }; // opzionale
            payload.FseDocumentMetadata.context.practiceSetting.coding[0].code = new code { value = "IST" };

            payload.FseDocumentMetadata.context.facilityType = new CodeableConcept();
            payload.FseDocumentMetadata.context.facilityType.coding = new Coding[1];
            payload.FseDocumentMetadata.context.facilityType.coding[0] = new Coding();
            payload.FseDocumentMetadata.context.facilityType.coding[0].system = new uri { value = "urn:oid:" + "2.16.840.1.113883.5.4" }; // opzionale
            payload.FseDocumentMetadata.context.facilityType.coding[0].code = new code { value = "GOSP" };

            payload.FseDocumentMetadata.context.sourcePatientInfo = new Reference(); // opzionale
            payload.FseDocumentMetadata.context.sourcePatientInfo.reference = new fhirString { value = "Patient:3dea2ce0-3dc8-1edf-a0fc-000d606d86cd" }; // opzionale
            payload.FseDocumentMetadata.context.sourcePatientInfo.display = new fhirString { value = "ORGANIZATION_NAME" }; // opzionale


            // INSERT asks the service to create the document entry.
            payload.writeCommandEnum = PutRLUSFSEDocumentMetadataRequestWriteCommandEnum.INSERT; // opzionale

            // Both SAML strings are stored in static fields of myMessageInspectorParams just
            // before put. A send running at the same time in the process would replace them.
            myMessageInspectorParams.saml2_nodo = GetSaml2Nodo();
            myMessageInspectorParams.saml2_attributo = GetSaml2Attributo(cda);

            // The single network call. Its response is discarded.
            proxy.put(payload);
        }

        /// <summary>
        /// Signs the node template after stamping it with the current local time as yyyyMMddHHmmss.
        /// The "+0100" suffix is literal and is not computed from the machine's time zone: 14:05:09
        /// gives "…140509+0100".
        /// </summary>
        private static string GetSaml2Nodo()
        {
            // The placeholder is filled before signing, so the signature covers the generated
            // timestamp. Any change to the template or to this order changes what the signature
            // covers.
            return AddSignature("CyriVan.FSE.SAMLTEMPLATE.xml", xml => xml.Replace("<generator>", DateTime.Now.ToString("yyyyMMddHHmmss+0100")));
        }
        /// <summary>
        /// String.Replace swaps every occurrence of each placeholder. {roleCode} becomes
        /// code^codeSystem, so code "C" in system "S" gives "C^S". {purposeOfUse} is always
        /// "DISPOSAL".
        /// </summary>
        private static string GetSaml2Attributo(ClinicalDocument c)
        {
            // Placeholders are replaced before the signature is computed, as in GetSaml2Nodo.
            // {unitOperativaMansioniID} and {roleID} both receive the same
            // organization id.
            return AddSignature("CyriVan.FSE.SAMLTEMPLATEATTRIBUTO.xml", xml => xml.Replace("{userID}", c.Author[0].AssignedAuthor.Id.SingleOrDefault(x => x.Root == "1.2.380.3.10.1.4.2").Extension)
                .Replace("{unitOperativaMansioniID}", c.Author[0].AssignedAuthor.RepresentedOrganization.AsOrganizationPartOf.WholeOrganization.Id[0].Extension)
                .Replace("{roleID}", c.Author[0].AssignedAuthor.RepresentedOrganization.AsOrganizationPartOf.WholeOrganization.Id[0].Extension)
                .Replace("{purposeOfUse}", "DISPOSAL")
                .Replace("{roleCode}", $"{c.Code.Code}^{c.Code.CodeSystem}"));
        }

        /// <summary>
        /// Loads an embedded XML resource by name, passes its text through fill, parses it, then
        /// appends an enveloped XML-DSig signature over the whole document. The filled template
        /// must be well-formed XML, or LoadXml throws.
        /// </summary>
        static string AddSignature(string resource, Func<string, string> fill)
        {
            // Build the xml
            Assembly _assembly;

            _assembly = Assembly.GetExecutingAssembly();
            string onlyxml = string.Empty;
            // GetManifestResourceStream returns null for an unknown resource name. The
            // StreamReader constructor then throws ArgumentNullException.
            using (Stream stream = _assembly.GetManifestResourceStream(resource))
            using (StreamReader reader = new StreamReader(stream))
            {
                // fill runs before the text is parsed and signed, so the substituted values are
                // covered by the signature.
                onlyxml = fill(reader.ReadToEnd());
            }

            // cert.pem is resolved against the process's current directory, not the assembly's
            // folder.
            string m_strPEMKey = File.ReadAllText("cert.pem");
            var _X509Certificate2 = DAO.Millewin.ManagerProxy.getInstance().CertManager.getResourceForNation("millewin");
            // The PEM body is decoded into an RSA key, which signs in place of whatever key the
            // certificate held.
            var key = Crypto.DecodeRsaPrivateKey(Helpers.GetBytesFromPEM(m_strPEMKey, Helpers.PemStringType.RsaPrivateKey));


            // The certificate comes from the manager, while the private key comes from the file.
            // The signature only verifies against this certificate if the two belong to the same
            // key pair.
            _X509Certificate2.PrivateKey = key;


            // PreserveWhitespace keeps the text exactly as filled. Whitespace that changed after
            // signing would alter the canonical form and break verification.
            XmlDocument xmlDocument = new XmlDocument { PreserveWhitespace = true };
            xmlDocument.LoadXml(onlyxml);
            SignedXml signedXml = new SignedXml(xmlDocument);
            signedXml.SigningKey = _X509Certificate2.PrivateKey;


            // Exclusive canonicalization. The listed prefixes are kept as inclusive namespaces, so
            // their declarations stay in the signed form.
            signedXml.SignedInfo.CanonicalizationMethod = "http://www.w3.org/2001/10/xml-exc-c14n#";
            ((XmlDsigExcC14NTransform)signedXml.SignedInfo.CanonicalizationMethodObject).InclusiveNamespacesPrefixList = "URI Prefix ds saml2 samlp soap";

            var reference = new System.Security.Cryptography.Xml.Reference();
            // An empty Uri refers to the whole document. The enveloped transform leaves the
            // Signature element out of the digest, so appending it at the end does not invalidate
            // the result.
            reference.Uri = "";
            var env = new XmlDsigEnvelopedSignatureTransform();
            reference.AddTransform(env);
            signedXml.AddReference(reference);

            KeyInfo keyinfo = new KeyInfo();
            // Embeds the certificate in KeyInfo so a verifier can take the public key from the
            // message itself.
            keyinfo.AddClause(new KeyInfoX509Data(_X509Certificate2));
            signedXml.KeyInfo = keyinfo;

            signedXml.ComputeSignature();

            // The Signature element goes in as the last child of the root element.
            xmlDocument.DocumentElement.AppendChild(signedXml.GetXml());

            // Returns the signed XML as a string for the message inspector parameters.
            return xmlDocument.InnerXml;
        }

        /// <summary>
        /// Maps the CDA document code to a class code. Only "80271-8" gives "1". Any other code,
        /// including a null one, gives an empty string.
        /// </summary>
        static string GetClassCode(ClinicalDocument c)
        {
            string code = string.Empty;
            if (c.Code.Code == "80271-8")
            {
                code = "1";
            }
            return code;
        }


        public static string GetFQDN()
        {
            // DomainName is the DNS domain from the local network configuration.
            string domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            string hostName = Dns.GetHostName();

            domainName = "." + domainName;
            // Appends the domain only when the host name lacks it. Host "pc1" with domain
            // "corp.local" gives "pc1.corp.local", and "pc1.corp.local" is returned unchanged.
            if (!hostName.EndsWith(domainName))  // if hostname does not already include domain name
            {
                hostName += domainName;   // add the domain name part
            }

            return hostName;                    // return the fully qualified name
        }

        /// <summary>
        /// Resolves the host's own name and returns the first IPv4 address in resolver order. IPv6
        /// addresses are skipped, and the method throws when there is no IPv4 address.
        /// </summary>
        public static string GetLocalIPAddress()
        {
            var host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (var ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    return ip.ToString();
                }
            }
            throw new Exception("IPV4 not available");
        }


        /// <summary>
        /// Scans the folder for .Cer files whose subject contains the given text and that are valid
        /// now. Among them it returns the one expiring soonest. It returns null when the folder is
        /// missing or nothing matches.
        /// </summary>
        internal static X509Certificate2 RecuperaCertificatoServizioDaCartella(string subject)
        {
            if (!Directory.Exists(@"c:\Dedalus\Certs"))
            {
                return null;    //se la cartella non esiste, non ci sono certificateti
            }


            //verifica se ci sono certificati scaduti nella cartella
            string[] dirs = Directory.GetFiles(@"c:\Dedalus\Certs", "*.Cer");
            X509Certificate2 retCert = null;
            string filePath = string.Empty;
            foreach (string file in dirs)
            {
                X509Certificate2 tmp = new X509Certificate2();
                // Each file is imported in turn. A file that is not a readable certificate throws
                // and ends the whole scan.
                tmp.Import(file);
                // A case-sensitive substring test, so "CN=abc" also matches a subject such as
                // "CN=abcd".
                if (tmp.Subject.Contains(subject))
                {
                    if (tmp.NotAfter.CompareTo(DateTime.Now) >= 0)  //azionabile fino alla fine della giornata. lascio anche "=" se mai qualcuno ha considerato il valore secco
                    {
                        // Together with the NotAfter test above, this keeps only certificates
                        // whose validity period includes the present moment, both ends inclusive.
                        if (tmp.NotBefore.CompareTo(DateTime.Now) <= 0)
                        {
                            if (retCert == null)
                            {
                                retCert = tmp;
                                filePath = file;
                            }
                            else
                            {
                                // Compares remaining lifetime in minutes and switches to tmp only
                                // when it expires earlier. When two certificates expire at the
                                // same moment, the first one found is kept.
                                if (retCert.NotAfter.Subtract(DateTime.Now).TotalMinutes > tmp.NotAfter.Subtract(DateTime.Now).TotalMinutes)
                                {
                                    retCert = tmp;
                                    filePath = file;
                                }
                            }
                        }
                    }
                }
            }
            // Logs only when a certificate was chosen, recording its file path and its validity
            // dates.
            if (retCert != null)
            {
                //tracciamo il certificato utilizzato
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("RecuperaCertificatoServizioDaCartella", string.Format("Found cert {1} {0}Not before {2} {0}Not after {3}", Environment.NewLine, filePath, retCert.NotBefore.ToShortDateString(), retCert.NotAfter.ToShortDateString()), LogLevel.LOW);
            }
            return retCert;
        }



    }
}
