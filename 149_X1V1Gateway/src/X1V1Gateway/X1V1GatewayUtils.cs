/*
 * Static helpers that route XDS-b, DSUB and notification calls to the right web service settings,
 * and that turn an XML submission request plus an attachment into an XDSbDocumentSet. Each WRAP_
 * method first sets Url, SOAP version and send timeout on the manager it receives and then
 * forwards one call, so the manager's endpoint is shared mutable state that the last caller
 * decides. Those settings depend on a per-call code (parametroChiamataAsl). A lookup key is built
 * from the code through GetRegkeySuffixByParametroChiamataAsl and read through GetX1V1Resource,
 * and hardcoded defaults per code apply when the key is missing. Endpoint bases may also come from
 * a .cfg file next to the executable, and logging goes either through per-project DaoTools log
 * functions or through the class's log4net logger.
 */
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleCommons.Utility.MIME;
using Eu.Teltaza.X1V1Gateway;
using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using Utility;
using X1V1;
using X1V1Gateway.Utilities;

namespace X1V1Gateway
{
  /// <summary>
  /// Keeps no instance state and caches no configuration value; the log4net logger is its only
  /// field, and every setting is asked for again from the properties manager or the .cfg file on
  /// each call.
  /// </summary>
  public static class X1V1GatewayUtils
  {
    /// <summary>
    /// log4net logger used by the endpoint, version and subscription helpers; it is assigned once
    /// by the static constructor.
    /// </summary>
    private static readonly ILog logger;

    /// <summary>
    /// Looks up the log function registered under "Log" plus i and writes o to it at
    /// LogLevel.Debug; callers here pass the project id, so "P1" selects "LogP1". When no function
    /// is registered the null-conditional call does nothing. When w is empty, the caller's method
    /// name is read from the stack frame one level up, so this must be called directly from the
    /// method that should appear in the log.
    /// </summary>
    internal static void LogTrace(string i, string o, Exception v = null, string w = "")
    {
      DaoTools.GetLogFunction("Log" + i)?.Invoke(o, LogLevel.Debug, !string.IsNullOrEmpty(w) ? w : new StackFrame(1).GetMethod().Name, v);
    }

    /// <summary>
    /// Same lookup and caller-name rule as LogTrace, but writes at LogLevel.Info.
    /// </summary>
    internal static void LogDebug(string i, string o, Exception v = null, string w = "")
    {
      DaoTools.GetLogFunction("Log" + i)?.Invoke(o, LogLevel.Info, !string.IsNullOrEmpty(w) ? w : new StackFrame(1).GetMethod().Name, v);
    }

    /// <summary>
    /// Same lookup and caller-name rule as LogTrace, but writes at LogLevel.Warning.
    /// </summary>
    internal static void LogInfo(string i, string o, Exception v = null, string w = "")
    {
      DaoTools.GetLogFunction("Log" + i)?.Invoke(o, LogLevel.Warning, !string.IsNullOrEmpty(w) ? w : new StackFrame(1).GetMethod().Name, v);
    }

    /// <summary>
    /// Same lookup and caller-name rule as LogTrace, but writes at LogLevel.Error.
    /// </summary>
    internal static void LogError(string i, string o, Exception v = null, string w = "")
    {
      DaoTools.GetLogFunction("Log" + i)?.Invoke(o, LogLevel.Error, !string.IsNullOrEmpty(w) ? w : new StackFrame(1).GetMethod().Name, v);
    }

    /// <summary>
    /// Same lookup and caller-name rule as LogTrace, but writes at LogLevel.Critic.
    /// </summary>
    internal static void LogFatal(string i, string o, Exception v = null, string w = "")
    {
      DaoTools.GetLogFunction("Log" + i)?.Invoke(o, LogLevel.Critic, !string.IsNullOrEmpty(w) ? w : new StackFrame(1).GetMethod().Name, v);
    }

    /// <summary>
    /// Uses the file log function registered under i itself, with no "Log" prefix, and passes o, v
    /// and w through unchanged in that order; nothing happens when no function is registered.
    /// </summary>
    internal static void LogFile(string i, string o, string v, bool w)
    {
      DaoTools.GetLogFileFunction(i)?.Invoke(o, v, w);
    }

    /// <summary>
    /// Writes content i through the file log function registered under v, to a file name that
    /// LogCommon.GetRequestFilename builds from base o and extension w (".xml" by default); false
    /// is passed as the function's third argument.
    /// </summary>
    internal static void LogRequestFile(string i, string o, string v, string w = ".xml")
    {
      DaoTools.GetLogFileFunction(v)?.Invoke(i, LogCommon.GetRequestFilename(o, w), false);
    }

    /// <summary>
    /// Mirror of LogRequestFile that builds the file name with LogCommon.GetResponseFilename.
    /// </summary>
    internal static void LogResponseFile(string i, string o, string v, string w = ".xml")
    {
      DaoTools.GetLogFileFunction(v)?.Invoke(i, LogCommon.GetResponseFilename(o, w), false);
    }

    /// <summary>
    /// Reads a resource in two steps. It first asks for name under key plus "_" plus projectId, so
    /// "WsImpl" and "P1" give "WsImpl_P1". It falls back to the plain key only when that lookup
    /// misses and the same project key also has no "Ws_EndpointBase_Security" entry. A project
    /// section that defines that entry therefore never inherits missing values from the shared
    /// section, and null is returned for them.
    /// </summary>
    public static object GetX1V1Resource(string key, string name, string projectId, string regionCode)
    {
      string regkey = key + "_" + projectId;
      object resourceForRegion = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(regkey, name, regionCode);
      if (resourceForRegion == null && ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(regkey, "Ws_EndpointBase_Security", regionCode) == null)
      {
        regkey = key;
        resourceForRegion = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(regkey, name, regionCode);
      }
      // A found value is logged to the project's log at LogLevel.Info through LogDebug, together
      // with the key that actually answered, which shows whether the project or the shared section
      // was used.
      if (resourceForRegion != null)
        X1V1GatewayUtils.LogDebug(projectId, string.Format("GetX1V1Resource found key: '{0}', name: '{1}' -> transacted '{2}'", regkey, name, resourceForRegion), null, "");
      return resourceForRegion;
    }

    /// <summary>
    /// Parses the WsImpl resource as an int. A missing or non-numeric value leaves result at 0,
    /// which the callers treat as not configured. A resource that is not a string fails the cast;
    /// that failure is logged to the project's log and rethrown.
    /// </summary>
    public static int GetTimeoutFromPropertiesManager(string regKey, string projectId, string regionCode)
    {
      int result = 0;
      try
      {
        int.TryParse((string)X1V1GatewayUtils.GetX1V1Resource("WsImpl", regKey, projectId, regionCode), out result);
      }
      catch (Exception)
      {
        X1V1GatewayUtils.LogError(projectId, string.Format("GetTimeoutFromPropertiesManager '{0}'", regKey), null, "");
        throw;
      }
      return result;
    }

    /// <summary>
    /// Builds an XDSbDocumentSet that holds one XDSbDocument, from the XML request documento, the
    /// attachment bytes and the chosen MIME type. Every field is read by XPath relative to one
    /// rim:RegistryPackage under the root element's SubmitObjectsRequest, so the request must keep
    /// that shape. Parse errors, and index errors on short '^' or '|' values, are logged through
    /// the debug message manager and rethrown, so the caller gets either a filled set or an
    /// exception.
    /// </summary>
    public static XDSbDocumentSet GetXDSbDocumentSet(
      string documento,
      byte[] allegatoByteArray,
      string mimeType,
      bool useUTC = false)
    {
      // Scheme and slot identifiers used in the XPath predicates below. The predicates compare
      // strings, so these must match the attribute text in the request exactly.
      string valueListName = Constants.VALUELISTE;
      string submissionUniqueIdScheme = "urn:uuid:96fdda7c-d067-4183-912e-bf5ee74998a8";
      string patientIdScheme = "urn:uuid:58a6f841-87b3-4a3e-92fd-a8ffeff98427";
      string contentTypeCodeScheme = "urn:uuid:aa543740-bdda-424e-8c96-df4873be8500";
      string authorsNode = "Authors";
      string sourcePatientNode = "SourcePatientId";
      string documentScheme = "urn:uuid:2e82c1f6-a085-4c72-9da3-8640a32e42ab";
      string uuidScheme = "urn:uuid:f64ffdf0-4b97-4e06-b79f-a52b38ec2f8a";
      string classCodeScheme = "urn:uuid:41a5887f-8865-4c09-adf7-e362475b143a";
      string confidentialityCodeScheme = "urn:uuid:f4f85eac-e6cb-4883-b524-f2705394840f";
      string uniqueIdScheme = "urn:uuid:f33fb8ac-18af-42cc-ae0e-ed0b0bdb91e1";
      string additionalScheme = "urn:uuid:3f3fc4f7-a447-4011-9c45-83d7e4412d78";
      string extraClassificationScheme = "urn:uuid:d9d542f3-6cc4-48b6-8870-ea235fbc94c2";

      XDSbDocumentSet xdSbDocumentSet = null;
      try
      {
        xdSbDocumentSet = new XDSbDocumentSet();
        XmlDocument xmlDocument = new XmlDocument();
        // LoadXml throws on malformed XML, and that exception reaches the catch block at the end.
        xmlDocument.LoadXml(documento);
        XmlNamespaceManager nsMgr = new XmlNamespaceManager(xmlDocument.NameTable);
        // The prefixes document and rim are only aliases inside the XPath expressions; what has to
        // match are the namespace URIs used in the request.
        nsMgr.AddNamespace("document", "urn:ihe:iti:xds-b:2007");
        nsMgr.AddNamespace("rim", "urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0");
        // Base path for every lookup: the root element's name, then SubmitObjectsRequest,
        // RegistryObjectList and the RegistryPackage filtered by objectType. The root name is
        // taken from the loaded document rather than fixed.
        string xPath = xmlDocument.DocumentElement.Name + "/" + "document:" + "SubmitObjectsRequest" + "/" + "rim:" + "RegistryObjectList" + "/" + "rim:RegistryPackage[@objectType='urn:uuid:7edca82f-054d-47f2-a032-9b2a5b5186c1']";
        xdSbDocumentSet.SourceId = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Slot" + "/" + "rim:" + valueListName + "/" + "rim:" + "Value");
        xdSbDocumentSet.SubmissionUniqueId = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "ExternalIdentifier" + "[@" + "identificationScheme" + "='" + submissionUniqueIdScheme + "']/@" + "value");
        xdSbDocumentSet.RegistryPackageId = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/@id");
        // ContentTypeCode is filled from three parts of the same Classification:
        // nodeRepresentation as the value, the localized name as the display name and the
        // classificationScheme attribute as the coding scheme. The same triple pattern repeats for
        // each metadata entry further down.
        xdSbDocumentSet.ContentTypeCode.Value = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + contentTypeCodeScheme + "']/" + "@" + "nodeRepresentation");
        xdSbDocumentSet.ContentTypeCode.DisplayName = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + contentTypeCodeScheme + "']/" + "rim:" + Constants.NAME + "/" + "rim:" + Constants.LOCALIZEDSTRING + "/@" + "v" + "alue");
        xdSbDocumentSet.ContentTypeCode.codingScheme = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + contentTypeCodeScheme + "']/" + "@" + "classificationScheme");
        XDSbDocument xdSbDocument = new XDSbDocument();
        string documentName = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + Constants.NAME + "/" + "rim:" + Constants.LOCALIZEDSTRING + "/@" + "value");
        // Name and description are assigned only when non-empty; otherwise the document keeps
        // whatever XDSbDocument holds on its own.
        if (!string.IsNullOrEmpty(documentName))
          xdSbDocument.DocumentName = documentName;
        string documentDescription = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + Constants.DESCRIPTION + "/" + "rim:" + Constants.LOCALIZEDSTRING + "/@" + "value");
        if (!string.IsNullOrEmpty(documentDescription))
          xdSbDocument.DocumentDescription = documentDescription;
        // creationTime is not read from the request: it is the local clock, or UTC when the caller
        // passes useUTC.
        xdSbDocument.creationTime = useUTC ? DateTime.UtcNow : DateTime.Now;
        xdSbDocument.DocumentLanguage = "it-IT";
        // The set-level author comes from the first Author under Authors and the document-level
        // author from SourcePatientId. Both ids and institutions are read here and compared below
        // to decide whether the set needs an author of its own.
        string setAuthorId = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + authorsNode + "/" + "Author" + "[1]/" + "@" + "id");
        string setAuthorInstitution = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + authorsNode + "/" + "Author" + "[1]/" + "@" + "Slot");
        string documentAuthorId = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + sourcePatientNode + "/" + "@" + "id");
        string documentAuthorInstitution = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + sourcePatientNode + "/" + "@" + "id");
        // The flag starts true and is cleared only when the set author below differs from the
        // document author.
        xdSbDocumentSet.UseDocEntryAuthorFlag = true;
        if (!string.IsNullOrEmpty(documentAuthorId) || !string.IsNullOrEmpty(documentAuthorInstitution))
        {
          // Author ids are split on '^': part 0 is the id, 1 the family name, 2 the given name and
          // 8 the domain, and missing parts stay empty. For example "ID^FAM^GIV" gives Id "ID",
          // FamilyName "FAM", GivenName "GIV" and an empty DomainId.
          string[] strArray = documentAuthorId.Split('^');
          XDSbAuthor author = new XDSbAuthor()
          {
            Id = strArray.Length != 0 ? strArray[0] : "",
            FamilyName = strArray.Length > 1 ? strArray[1] : "",
            GivenName = strArray.Length > 2 ? strArray[2] : "",
            DomainId = strArray.Length > 8 ? strArray[8] : ""
          };
          // Strips "&amp;" first and then any bare "&" from the domain, so "D&amp;X" becomes "DX".
          author.DomainId = strArray.Length > 8 ? author.DomainId.Replace("&amp;", string.Empty).Replace("&", string.Empty) : "";
          if (!string.IsNullOrEmpty(documentAuthorInstitution))
          {
            // The institution is stored HTML-encoded with "-" written as "&#x2D;". That encoded
            // value is also what the comparison below uses.
            documentAuthorInstitution = HttpUtility.HtmlEncode(documentAuthorInstitution).Replace("-", "&#x2D;");
            author.authorInstitution.Add(documentAuthorInstitution);
          }
          xdSbDocument.Authors.Add(author);
        }
        // A separate set author is added, and the flag cleared, when either the id or the
        // institution differs from the document author's; identical values leave the set with no
        // author of its own and marked to use the entry author.
        if (!setAuthorId.Equals(documentAuthorId) || !setAuthorInstitution.Equals(documentAuthorInstitution))
        {
          xdSbDocumentSet.UseDocEntryAuthorFlag = false;
          // Same '^' layout and domain cleanup as for the document author above.
          string[] strArray = setAuthorId.Split('^');
          XDSbAuthor author = new XDSbAuthor()
          {
            Id = strArray.Length != 0 ? strArray[0] : "",
            FamilyName = strArray.Length > 1 ? strArray[1] : "",
            GivenName = strArray.Length > 2 ? strArray[2] : "",
            DomainId = strArray.Length > 8 ? strArray[8] : ""
          };
          author.DomainId = strArray.Length > 8 ? author.DomainId.Replace("&amp;", string.Empty).Replace("&", string.Empty) : "";
          if (!string.IsNullOrEmpty(setAuthorInstitution))
          {
            // For the set author, "'" is written as "&#x27;" instead of the "-" rewrite used for
            // the document author.
            setAuthorInstitution = HttpUtility.HtmlEncode(setAuthorInstitution).Replace("'", "&#x27;");
            author.authorInstitution.Add(setAuthorInstitution);
          }
          xdSbDocumentSet.Authors.Add(author);
        }
        // The patient id needs at least four '^' parts, with the code in part 0 and the assigning
        // authority in part 3. Fewer parts raise IndexOutOfRangeException, which the catch block
        // rethrows.
        string patientIdValue = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "ExternalIdentifier" + "[@" + "identificationScheme" + "='" + patientIdScheme + "']/@" + "value");
        if (!string.IsNullOrEmpty(patientIdValue))
        {
          string[] strArray = patientIdValue.Split('^');
          string patientCode = strArray[0];
          string oid = strArray[3];
          // Removes the encoded prefix and then any remaining '&', so "CF&amp;IT&#x2D;ABC" becomes
          // "ABC".
          patientCode = patientCode.Replace("CF&amp;IT&#x2D;", string.Empty).Replace("&", string.Empty);
          // The authority first loses the fixed OID text and then every "&amp;", so "&amp;"
          // followed by that OID and "&amp;ISO" becomes "ISO".
          oid = oid.Replace("2.16.840.1.113883.2.9.4.3.2", string.Empty).Replace("&amp;", string.Empty);
          // patientId and sourcePatientId receive the same code and the same authority.
          xdSbDocument.patientId.setId(patientCode);
          xdSbDocument.patientId.AuthorityDomainId = oid;
          xdSbDocument.sourcePatientId.setId(patientCode);
          xdSbDocument.sourcePatientId.AuthorityDomainId = oid;
        }
        // ExtrinsicObjectId comes from the package's UniqueId attribute. DocumentUniqueId comes
        // from the ExternalIdentifier whose scheme literal is the same text as documentScheme.
        xdSbDocument.ExtrinsicObjectId = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "@" + "UniqueId");
        xdSbDocument.DocumentUniqueId = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "ExternalIdentifier" + "[@" + "identificationScheme" + "='" + "urn:uuid:2e82c1f6-a085-4c72-9da3-8640a32e42ab" + "']/" + "@" + "value");
        xdSbDocument.mimeType = mimeType;
        // This path uses unprefixed element names, which XPath matches only against elements with
        // no namespace.
        string intendedRecipient = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "ExtrinsicObject/ExternalIdentifier[@identificationScheme='urn:uuid:f0306f51-975f-434e-a61c-c59651d33983']/@value");
        List<string> stringList1 = new List<string>();
        stringList1.Add(intendedRecipient);
        // The one-item list is always built, but it is attached as the intendedRecipient slot only
        // when the value is non-empty.
        if (!string.IsNullOrEmpty(intendedRecipient))
          xdSbDocument.AdditionalSlots.Add("intendedRecipient", stringList1);
        // serviceEventCode takes the text content of the whole Classification element, not one of
        // its attributes.
        string serviceEventCode = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:Classification[@classificationScheme='urn:uuid:1ba97051-7806-41a8-a48b-8fce7af683c5']");
        List<string> stringList2 = new List<string>();
        stringList2.Add(serviceEventCode);
        if (!string.IsNullOrEmpty(serviceEventCode))
          xdSbDocument.AdditionalSlots.Add("serviceEventCode", stringList2);
        // Patient demographics are read only when the package has at least one Classification with
        // this scheme. Inside that block the identifier, name, birth date, gender and address are
        // each optional.
        if (MilleUtils.GetOccurrences(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + "urn:uuid:f0306f51-975f-434e-a61c-c59651d33983" + "']") > 0)
        {
          string identifierValue = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "ExtrinsicObject/ExternalIdentifier[@identificationScheme='urn:uuid:f0306f51-975f-434e-a61c-c59651d33983']/@value");
          if (!string.IsNullOrEmpty(identifierValue))
          {
            // Values here have the form "prefix|a^b^c^d": the text after the first '|' is split on
            // '^', and at least four parts are needed. An identifier equal to the patient id
            // already set is not added again as an additional identifier.
            string[] strArray = identifierValue.Split('|')[1].Split('^');
            string identifierId = strArray[0];
            string oid = strArray[3];
            identifierId = identifierId.Replace("&amp;", string.Empty).Replace("&", string.Empty);
            oid = oid.Replace("2.16.840.1.113883.2.9.4.3.2", string.Empty).Replace("&amp;", string.Empty);
            // sourcePatientInfo is cast to X1V1MPIPatient; any other runtime type fails the cast
            // and ends the call through the catch block.
            if (xdSbDocument.patientId.ID != identifierId)
              ((X1V1MPIPatient) xdSbDocument.sourcePatientInfo).AdditionalIdentifiers.Add(new PatientIdentifier()
              {
                ID = identifierId,
                AuthorityDomainId = oid
              });
          }
          string nameValue = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Slot" + "[@" + "name" + "='" + "urn:uuid:41a5887f-8865-4c09-adf7-e362475b143a" + "']/@value");
          if (!string.IsNullOrEmpty(nameValue))
          {
            // After the '|' and '^' split, part 0 is the family name and part 1 the given name, so
            // "x|FAM^GIV" gives "FAM" and "GIV".
            string[] strArray = nameValue.Split('|')[1].Split('^');
            string familyName = strArray[0];
            string givenName = strArray[1];
            ((X1V1MPIPatient) xdSbDocument.sourcePatientInfo).FamilyName = familyName;
            ((X1V1MPIPatient) xdSbDocument.sourcePatientInfo).GivenName = givenName;
          }
          string birthDateValue = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Slot" + "[@" + "name" + "='" + "urn:uuid:799d7927-bfff-4e72-9d6a-158663dd027e" + "']/@value");
          if (!string.IsNullOrEmpty(birthDateValue))
          {
            // The birth date is the first '^' part after '|' and must be an eight-digit yyyyMMdd
            // value, parsed with the invariant culture. A value that fails Tools.IsDate leaves
            // BirthDate unset instead of throwing.
            string birthDate = birthDateValue.Split('|')[1].Split('^')[0];
            if (Utility.Tools.IsDate(birthDate, "yyyyMMdd"))
              ((X1V1MPIPatient) xdSbDocument.sourcePatientInfo).BirthDate = new DateTime?(DateTime.ParseExact(birthDate, "yyyyMMdd", CultureInfo.InvariantCulture));
          }
          string genderValue = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Slot" + "[@" + "name" + "='" + "urn:uuid:feeb3941-94bf-4e31-a405-2faa098d06da" + "']/@value");
          if (!string.IsNullOrEmpty(genderValue))
          {
            // Gender is the first '^' part after '|', stored as text without any mapping.
            string gender = genderValue.Split('|')[1].Split('^')[0];
            ((X1V1MPIPatient) xdSbDocument.sourcePatientInfo).Gender = gender;
          }
          string addressValue = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Slot" + "[@" + "name" + "='" + "urn:uuid:8c9257e6-9c1a-410a-bfb4-03358979b6bc" + "']/@value");
          if (!string.IsNullOrEmpty(addressValue))
          {
            // Address parts are taken by index after '|': 0 street, 2 city, 4 zip code and 5
            // country, so at least six '^' parts are required.
            string[] strArray = addressValue.Split('|')[1].Split('^');
            string streetAddress = strArray[0];
            string city = strArray[2];
            string zipCode = strArray[4];
            string country = strArray[5];
            ((X1V1MPIPatient) xdSbDocument.sourcePatientInfo).HomeAddress.StreetAddress = streetAddress;
            ((X1V1MPIPatient) xdSbDocument.sourcePatientInfo).HomeAddress.City = city;
            ((X1V1MPIPatient) xdSbDocument.sourcePatientInfo).HomeAddress.ZipCode = zipCode;
            ((X1V1MPIPatient) xdSbDocument.sourcePatientInfo).HomeAddress.Country = country;
          }
        }
        // Each AffinityDomainMetadata entry is filled through its indexer with a value, display
        // name and coding scheme. The Document and UUID entries read ExternalIdentifier elements
        // and take the value from registryObject, while the remaining entries read the
        // nodeRepresentation of a Classification.
        xdSbDocument.AffinityDomainMetadata["Document"].Value = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "ExternalIdentifier" + "[@" + "identificationScheme" + "='" + documentScheme + "']/" + "@" + "registryObject");
        xdSbDocument.AffinityDomainMetadata["Document"].DisplayName = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "ExternalIdentifier" + "[@" + "identificationScheme" + "='" + documentScheme + "']/" + "rim:" + Constants.NAME + "/" + "rim:" + Constants.LOCALIZEDSTRING + "/@" + "v" + "alue");
        xdSbDocument.AffinityDomainMetadata["Document"].codingScheme = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "ExternalIdentifier" + "[@" + "identificationScheme" + "='" + documentScheme + "']/" + "@" + "identificationScheme");
        xdSbDocument.AffinityDomainMetadata["UUID"].Value = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "ExternalIdentifier" + "[@" + "identificationScheme" + "='" + uuidScheme + "']/" + "@" + "registryObject");
        xdSbDocument.AffinityDomainMetadata["UUID"].DisplayName = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "ExternalIdentifier" + "[@" + "identificationScheme" + "='" + uuidScheme + "']/" + "rim:" + Constants.NAME + "/" + "rim:" + Constants.LOCALIZEDSTRING + "/@" + "v" + "alue");
        xdSbDocument.AffinityDomainMetadata["UUID"].codingScheme = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "ExternalIdentifier" + "[@" + "identificationScheme" + "='" + uuidScheme + "']/" + "@" + "identificationScheme");
        xdSbDocument.AffinityDomainMetadata["classCode"].Value = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + classCodeScheme + "']/" + "@" + "nodeRepresentation");
        xdSbDocument.AffinityDomainMetadata["classCode"].DisplayName = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + classCodeScheme + "']/" + "rim:" + Constants.NAME + "/" + "rim:" + Constants.LOCALIZEDSTRING + "/@" + "v" + "alue");
        xdSbDocument.AffinityDomainMetadata["classCode"].codingScheme = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + classCodeScheme + "']/" + "@" + "classificationScheme");
        xdSbDocument.AffinityDomainMetadata["confidentialityCode"].Value = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + confidentialityCodeScheme + "']/" + "@" + "nodeRepresentation");
        xdSbDocument.AffinityDomainMetadata["confidentialityCode"].DisplayName = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + confidentialityCodeScheme + "']/" + "rim:" + Constants.NAME + "/" + "rim:" + Constants.LOCALIZEDSTRING + "/@" + "v" + "alue");
        xdSbDocument.AffinityDomainMetadata["confidentialityCode"].codingScheme = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + confidentialityCodeScheme + "']/" + "@" + "classificationScheme");
        xdSbDocument.AffinityDomainMetadata["UniqueId"].Value = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + uniqueIdScheme + "']/" + "@" + "nodeRepresentation");
        xdSbDocument.AffinityDomainMetadata["UniqueId"].DisplayName = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + uniqueIdScheme + "']/" + "rim:" + Constants.NAME + "/" + "rim:" + Constants.LOCALIZEDSTRING + "/@" + "v" + "alue");
        xdSbDocument.AffinityDomainMetadata["UniqueId"].codingScheme = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + uniqueIdScheme + "']/" + "@" + "classificationScheme");
        // The entry under the empty-string key is filled from the additionalScheme classification.
        xdSbDocument.AffinityDomainMetadata[string.Empty].Value = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + additionalScheme + "']/" + "@" + "nodeRepresentation");
        xdSbDocument.AffinityDomainMetadata[string.Empty].DisplayName = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + additionalScheme + "']/" + "rim:" + Constants.NAME + "/" + "rim:" + Constants.LOCALIZEDSTRING + "/@" + "v" + "alue");
        xdSbDocument.AffinityDomainMetadata[string.Empty].codingScheme = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + additionalScheme + "']/" + "@" + "classificationScheme");
        string metadataKey = string.Empty;
        string metadataScheme = extraClassificationScheme;
        // An extra metadata entry under the empty key is added only when this classification has a
        // nodeRepresentation. Its arguments are passed as scheme, coding scheme, display name and
        // value, in that order.
        string metadataValue = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + metadataScheme + "']/" + "@" + "nodeRepresentation");
        string metadataCodingScheme = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + metadataScheme + "']/" + "@" + "classificationScheme");
        string metadataDisplayName = MilleUtils.GetValue(xmlDocument, nsMgr, xPath + "/" + "rim:" + "Classification" + "[@" + "classificationScheme" + "='" + metadataScheme + "']/" + "rim:" + Constants.NAME + "/" + "rim:" + Constants.LOCALIZEDSTRING + "/" + "@" + "value");
        if (!string.IsNullOrEmpty(metadataValue))
          xdSbDocument.AffinityDomainMetadata.Add(metadataKey, new AffinityDomainMetadataValue(metadataScheme, metadataCodingScheme, metadataDisplayName, metadataValue));
        // The attachment bytes are stored unchanged, and the single document entry is then added
        // to the set.
        xdSbDocument.FileByteStream = allegatoByteArray;
        xdSbDocumentSet.DocumentEntries.Add(xdSbDocument);
      }
      catch (Exception ex)
      {
        // The error is reported to the debug message manager with the exception message and then
        // rethrown, so no partly filled set is returned.
        ManagerProxy.getInstance().DebugMessageManager.MsgDbg("GetXDSbDocumentSet " + ex.Message, LogLevel.Error, "863a379b67ca4847", "segoe ui;font-size:12px;color:red", 492);
        throw ex;
      }
      return xdSbDocumentSet;
    }

    /// <summary>
    /// Turns the attachment text into bytes. XML, recognised only by a literal "&lt;?xml" at
    /// position 0, is reparsed and saved in the encoding named by its declaration. Any other text
    /// is encoded as UTF-8, unless the string contains "iso-8859-1" anywhere.
    /// </summary>
    public static byte[] GetByteArrayFromAllegato(string allegato)
    {
      Encoding encoding = !allegato.Contains("iso-8859-1") ? Encoding.UTF8 : Encoding.GetEncoding("iso-8859-1");
      byte[] buffer;
      if (allegato.StartsWith("<?xml"))
      {
        XmlDocument xmlDocument = new XmlDocument();
        string encodingName = "iso-8859-1";
        xmlDocument.LoadXml(allegato);
        try
        {
          // A missing declaration is inserted, and an empty encoding attribute is filled in, both
          // with iso-8859-1, so that the text of OuterXml and the encoding used for the bytes
          // agree.
          if (xmlDocument.FirstChild.NodeType != XmlNodeType.XmlDeclaration)
            xmlDocument.InsertBefore(xmlDocument.CreateXmlDeclaration("1.0", "iso-8859-1", null), xmlDocument.DocumentElement);
          else if (string.IsNullOrEmpty(((XmlDeclaration) xmlDocument.FirstChild).Encoding))
            ((XmlDeclaration) xmlDocument.FirstChild).Encoding = "iso-8859-1";
          // Any failure in this block is swallowed, and encodingName then keeps iso-8859-1.
          encodingName = ((XmlDeclaration) xmlDocument.FirstChild).Encoding;
        }
        catch (Exception)
        {
        }
        // An encoding name that Encoding.GetEncoding does not know throws here, outside the try
        // block, and reaches the caller.
        buffer = Encoding.GetEncoding(encodingName).GetBytes(xmlDocument.OuterXml);
      }
      else
      {
        // The MemoryStream round trip yields the same bytes that encoding.GetBytes produced.
        MemoryStream memoryStream = new MemoryStream(encoding.GetBytes(allegato));
        buffer = new byte[memoryStream.Length];
        memoryStream.Seek(0L, SeekOrigin.Begin);
        memoryStream.Read(buffer, 0, buffer.Length);
      }
      return buffer;
    }

    /// <summary>
    /// Reads WsImpl/regKey straight from the properties manager for the region, without the project
    /// key, and unboxes it as an int. Any failure, such as a missing entry or a stored string, is
    /// logged through log4net and gives 0.
    /// </summary>
    public static int GetTimeoutFromPropertyManager(string regKey, string regionCode)
    {
      int result = 0;
      try
      {
        result = (int) ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("WsImpl", regKey, regionCode);
      }
      catch (Exception)
      {
        X1V1GatewayUtils.logger.Error(string.Format("GetTimeoutFromPropertyManager '{0}'", regKey));
      }
      return result;
    }

    public static bool IsProvideAndRegisterService(string parametroChiamataAsl)
    {
      bool isProvideAndRegister;
      try
      {
        isProvideAndRegister = parametroChiamataAsl.Equals("2.2") || parametroChiamataAsl.Equals("2.2.1.1") || (parametroChiamataAsl.Equals("2.2.1.2") || parametroChiamataAsl.Equals("2.2.2.1")) || (parametroChiamataAsl.Equals("2.2.2.2") || parametroChiamataAsl.Equals("2.2.2.3"));
      }
      catch (Exception ex)
      {
        throw ex;
      }
      return isProvideAndRegister;
    }

    /// <summary>
    /// Renders XML i through the SignatureVerificationReport XSLT and converts the HTML to a PDF
    /// file next to the executable. It then packs the original text, the PDF and a plugin script
    /// into one multipart/related message and returns it as text.
    /// </summary>
    private static string BuildFacadeMimeMessage(string i)
    {
      string tmpPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + "TempFacade" + ".pdf";
      byte[] inarray = MilleUtils.XsltTransformBytes(i, "SignatureVerificationReport");
      // The temporary PDF path is fixed, so a leftover file from an earlier call is removed first;
      // the file is deleted again once its bytes have been read into the part.
      if (File.Exists(tmpPath))
        File.Delete(tmpPath);
      Utility.GenericUtils.HtmlToPdf(inarray, tmpPath);
      MimeMessage mimeMessage = new MimeMessage();
      mimeMessage.Setversion();
      mimeMessage.SetContentType("multipart/related");
      mimeMessage.SetBoundary(null);
      MimeBody part1 = mimeMessage.CreatePart();
      part1.SetContentType("application/xop+xml");
      part1.SetTransferEncoding("8bit");
      part1.SetName("LOG_FACADE");
      part1.SetText(i);
      MimeBody part2 = mimeMessage.CreatePart();
      part2.SetContentType("application/pdf");
      part2.SetTransferEncoding("binary");
      part2.SetName("FACADE.pdf");
      part2.ReadFromFile(tmpPath);
      File.Delete(tmpPath);
      MimeBody part3 = mimeMessage.CreatePart();
      part3.SetContentType("application/javascript");
      part3.SetTransferEncoding("8bit");
      part3.SetName("pluginHyperlink");
      // The third part's text is the pluginHyperlink resource of the XSLT manager.
      part3.SetText(ManagerProxy.getInstance().XsltManager.getResource("pluginHyperlink"));
      StringBuilder store = new StringBuilder();
      mimeMessage.StoreBody(store);
      return store.ToString();
    }

    /// <summary>
    /// Submits documento with its attachment as a provide-and-register call. The steps run in this
    /// order: endpoint settings for the code, optional MIME wrapping, byte conversion and file log,
    /// association choice, MIME type detection, building the set, and finally the manager call,
    /// whose string result is returned.
    /// </summary>
    public static string WRAP_ProvideAndRegisterDocumentSet_S(
      X1V1XDSbManager x1v1XDSbManager,
      string projectId,
      string regionCode,
      string parametroChiamataAsl,
      string documento,
      string allegato,
      string relatedDocumentEntryUniqueId,
      string relatedExtrinsicObject)
    {
      string empty = string.Empty;
      try
      {
        // The manager is configured for the code before anything else. The related-object lookup
        // below changes the Url only for its own query and then puts it back.
        x1v1XDSbManager.WebServiceEndpoint.Url = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
        x1v1XDSbManager.WebServiceEndpoint.Version = X1V1GatewayUtils.GetSoapVersionByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
        x1v1XDSbManager.WebServiceEndpoint.SendTimeout = X1V1GatewayUtils.GetTimeoutByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
        // Only Calabria wraps the attachment into the MIME message. This happens before byte
        // conversion, so the bytes that are sent, logged and counted are those of the MIME text.
        if (regionCode == X1V1.X1V1Gateway.RegionCodeCalabria)
          allegato = X1V1GatewayUtils.BuildFacadeMimeMessage(allegato);
        byte[] allegatoByteArray = X1V1GatewayUtils.GetByteArrayFromAllegato(allegato);
        // The outgoing bytes are written to a debug file named TESTC2OUT plus the code plus .xml.
        ManagerProxy.getInstance().DebugLogManager.LogFile(allegatoByteArray, "TESTC2OUT" + parametroChiamataAsl + ".xml", true);
        X1V1GatewayUtils.logger.Info("ALLEGATO TRASMESSO: " + allegatoByteArray.Length.ToString());
        XDSbAssociationType XdsbAssociationType = XDSbAssociationType.NONE;
        if (parametroChiamataAsl.Equals("2.2.2.2") || !string.IsNullOrEmpty(relatedExtrinsicObject))
        {
          XdsbAssociationType = XDSbAssociationType.APND;
          if (string.IsNullOrEmpty(relatedExtrinsicObject))
            relatedExtrinsicObject = X1V1GatewayUtils.GetRelatedExtrinsicObjectId(x1v1XDSbManager, projectId, regionCode, relatedDocumentEntryUniqueId, "");
        }
        // The MIME type tests run in order and the first match wins: Calabria with XML text, then
        // "%PDF" anywhere in the attachment, then a Cyvinia request whose title starts with SVR_,
        // then any "&lt;" in the attachment, and plain text otherwise. For example, a Lazio
        // attachment containing "%PDF" is sent as PDF.
        string mimeType = string.Empty;
        if (regionCode == X1V1.X1V1Gateway.RegionCodeCalabria && allegato.StartsWith("<?xml"))
          mimeType = X1V1.X1V1Gateway.SvrMimeType;
        else if (allegato.Contains("%PDF"))
          mimeType = X1V1.X1V1Gateway.PdfMimeType;
        else if (regionCode == X1V1.X1V1Gateway.RegionCodeCyvinia && documento.Contains("<title>SVR_"))
          mimeType = X1V1.X1V1Gateway.SvrMimeType;
        else if (allegato.Contains("&lt;"))
          mimeType = X1V1.X1V1Gateway.XmlMimeType;
        else
          mimeType = X1V1.X1V1Gateway.TxtMimeType;
        // UTC creation time is used only for Lazio requests that contain this exact effectiveTime
        // element, and the same flag goes to both the set builder and the manager.
        bool useUTC = regionCode == X1V1.X1V1Gateway.RegionCodeLazio && documento.Contains("<effectiveTime value=\"20161016\"/>");
        XDSbDocumentSet set = X1V1GatewayUtils.GetXDSbDocumentSet(documento, allegatoByteArray, mimeType, useUTC);
        if (parametroChiamataAsl.Equals("2.2.2.2"))
          set.DocumentEntries[0].DocumentUniqueId = set.DocumentEntries[0].DocumentUniqueId + "-";
        // The association type and related object id travel with the set, and the manager's
        // returned string becomes the result.
        empty = x1v1XDSbManager.ProvideAndRegisterDocumentSet_S(set, XdsbAssociationType, relatedExtrinsicObject, false, useUTC);
      }
      catch (Exception ex)
      {
        throw ex;
      }
      return empty;
    }

    public static int GetTimeoutByParametroChiamataAsl(
      string projectId,
      string regionCode,
      string parametroChiamataAsl)
    {
      int timeout;
      try
      {
        // The key uses the suffix mapping, so a code that equals an X1V1Common constant is
        // configured under that constant's name, not under the code text.
        string regKey = "Ws_Timeout_" + X1V1GatewayUtils.GetRegkeySuffixByParametroChiamataAsl(parametroChiamataAsl);
        int timeoutFromPropertiesManager = X1V1GatewayUtils.GetTimeoutFromPropertiesManager(regKey, projectId, regionCode);
        if (timeoutFromPropertiesManager > 0)
        {
          timeout = timeoutFromPropertiesManager;
          X1V1GatewayUtils.logger.Info("GetTimeoutByParametroChiamataAsl Chiave letta '" + regKey + "' valore '" + timeout.ToString() + "'");
        }
        else if (parametroChiamataAsl.Equals("2.2"))
          timeout = 10000;
        else if (parametroChiamataAsl.Equals("CHECK-SCP-CF"))
          timeout = 10000;
        else if (X1V1GatewayUtils.IsProvideAndRegisterService(parametroChiamataAsl))
        {
          regKey = "Ws_Timeout_ProvideAndRegister";
          int propertyManager = X1V1GatewayUtils.GetTimeoutFromPropertiesManager(regKey, projectId, regionCode);
          timeout = propertyManager <= 0 ? 20000 : propertyManager;
        }
        else if (parametroChiamataAsl.Equals("2.2.1.1"))
          timeout = 20000;
        else if (parametroChiamataAsl.Equals("2.2.1.2"))
          timeout = 20000;
        else
          timeout = 20000;
      }
      catch (Exception ex)
      {
        throw ex;
      }
      return timeout;
    }

    /// <summary>
    /// Resolves the SOAP version: a configured Ws_SOAPVersion_ value that names a SoapVersion
    /// member wins, and then fixed choices by code apply. Enum.IsDefined compares names
    /// case-sensitively, so the configured text must match a member name exactly even though Parse
    /// ignores case.
    /// </summary>
    public static SoapVersion GetSoapVersionByParametroChiamataAsl(
      string projectId,
      string regionCode,
      string parametroChiamataAsl)
    {
      SoapVersion soapVersion;
      try
      {
        string regKey = "Ws_SOAPVersion_" + X1V1GatewayUtils.GetRegkeySuffixByParametroChiamataAsl(parametroChiamataAsl);
        string x1V1Resource1 = (string) X1V1GatewayUtils.GetX1V1Resource("WsImpl", regKey, projectId, regionCode);
        if (!string.IsNullOrEmpty(x1V1Resource1) && Enum.IsDefined(typeof (SoapVersion), x1V1Resource1))
        {
          soapVersion = (SoapVersion) Enum.Parse(typeof (SoapVersion), x1V1Resource1, true);
          X1V1GatewayUtils.logger.Info("GetSoapVersionByParametroChiamataAsl Chiave letta '" + regKey + "' valore '" + soapVersion.ToString() + "'");
        }
        else if (parametroChiamataAsl.Equals("2.2"))
        {
          soapVersion = SoapVersion.SOAP11;
        }
        else if (parametroChiamataAsl.Equals("CHECK-SCP-CF")
                 || parametroChiamataAsl.Equals("CHECK-UC5-CF")
                 || parametroChiamataAsl.Equals("2.2.2.2")
                 || parametroChiamataAsl.Equals("NAVIGAZIONE"))
        {
          soapVersion = SoapVersion.SOAP12;
        }
        else if (X1V1GatewayUtils.IsProvideAndRegisterService(parametroChiamataAsl))
        {
          regKey = "Ws_SOAPVersion_ProvideAndRegister";
          x1V1Resource1 = (string) X1V1GatewayUtils.GetX1V1Resource("WsImpl", regKey, projectId, regionCode);
          if (!string.IsNullOrEmpty(x1V1Resource1) && Enum.IsDefined(typeof (SoapVersion), x1V1Resource1))
            soapVersion = (SoapVersion) Enum.Parse(typeof (SoapVersion), x1V1Resource1, true);
          else
            soapVersion = SoapVersion.SOAP12;
        }
        else if (parametroChiamataAsl.Equals("2.2.1.1"))
        {
          soapVersion = SoapVersion.SOAP12;
        }
        else if (parametroChiamataAsl.Equals("2.2.1.2"))
        {
          soapVersion = SoapVersion.SOAP12;
        }
        else if (parametroChiamataAsl.Equals("2.2.2.1") || parametroChiamataAsl.Equals("2.2.2.3"))
        {
          soapVersion = SoapVersion.SOAP12;
        }
        else if (parametroChiamataAsl.Equals("2.2.6.1") || parametroChiamataAsl.Equals("2.2.6.2"))
        {
          soapVersion = SoapVersion.SOAP11;
        }
        else if (parametroChiamataAsl.Equals("2.2.5.3") || parametroChiamataAsl.Equals(X1V1.X1V1Gateway.XDSRetrieveInitiatingGatewaySetService))
        {
          soapVersion = SoapVersion.SOAP12;
        }
        else if (parametroChiamataAsl.Equals("2.16.840.1.113883.2.9.2.80.3.2.1.4"))
        {
          soapVersion = SoapVersion.SOAP12;
        }
        else if (parametroChiamataAsl.Equals("2.2.12.2"))
        {
          soapVersion = SoapVersion.SOAP12;
        }
        else if (parametroChiamataAsl.Equals("2.2.13"))
        {
          soapVersion = SoapVersion.SOAP12;
        }
        else
          soapVersion = SoapVersion.SOAP11;
      }
      catch (Exception ex)
      {
        throw ex;
      }
      return soapVersion;
    }

    /// <summary>
    /// Resolves the SAML version the same way: a configured Ws_SAMLVersion_ value, then SAML11 for
    /// 2.2, SAML20 for 2.2.11, the provide-and-register key for the remaining codes of that group,
    /// and SAML20 for everything else. The configured text must match a SAMLVersion name exactly,
    /// because Enum.IsDefined is case-sensitive.
    /// </summary>
    public static SAMLVersion GetSamlVersionByParametroChiamataAsl(
      string projectId,
      string regionCode,
      string parametroChiamataAsl)
    {
      SAMLVersion samlVersion;
      try
      {
        string regKey = "Ws_SAMLVersion_" + X1V1GatewayUtils.GetRegkeySuffixByParametroChiamataAsl(parametroChiamataAsl);
        string x1V1Resource1 = (string) X1V1GatewayUtils.GetX1V1Resource("WsImpl", regKey, projectId, regionCode);
        if (!string.IsNullOrEmpty(x1V1Resource1) && Enum.IsDefined(typeof (SAMLVersion), x1V1Resource1))
        {
          samlVersion = (SAMLVersion) Enum.Parse(typeof (SAMLVersion), x1V1Resource1, true);
          X1V1GatewayUtils.logger.Info("GetSamlVersionByParametroChiamataAsl Chiave letta '" + regKey + "' valore '" + samlVersion.ToString() + "'");
        }
        else if (parametroChiamataAsl.Equals("2.2"))
        {
          samlVersion = SAMLVersion.SAML11;
        }
        else if (parametroChiamataAsl.Equals("2.2.11"))
        {
          samlVersion = SAMLVersion.SAML20;
        }
        else
        {
          if (X1V1GatewayUtils.IsProvideAndRegisterService(parametroChiamataAsl))
          {
            regKey = "Ws_SAMLVersion_ProvideAndRegister";
            x1V1Resource1 = (string) X1V1GatewayUtils.GetX1V1Resource("WsImpl", regKey, projectId, regionCode);
            if (!string.IsNullOrEmpty(x1V1Resource1) && Enum.IsDefined(typeof (SAMLVersion), x1V1Resource1))
              samlVersion = (SAMLVersion) Enum.Parse(typeof (SAMLVersion), x1V1Resource1, true);
            else
              samlVersion = SAMLVersion.SAML20;
          }
          else
            samlVersion = SAMLVersion.SAML20;
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }
      return samlVersion;
    }

    /// <summary>
    /// Resolves the SOAPAction value. Configured Ws_SOAPAction_ text wins, then a fixed action for
    /// two codes, then the provide-and-register key or the ebXML ProvideAndRegisterDocumentSet-b
    /// action, and an empty string for all other codes. Unlike the timeout and version helpers, 2.2
    /// is not tested first here, so it takes the provide-and-register branch.
    /// </summary>
    public static string GetSoapActionByParametroChiamataAsl(
      string projectId,
      string regionCode,
      string parametroChiamataAsl)
    {
      string soapAction;
      try
      {
        string regKey = "Ws_SOAPAction_" + X1V1GatewayUtils.GetRegkeySuffixByParametroChiamataAsl(parametroChiamataAsl);
        string x1V1Resource = (string) X1V1GatewayUtils.GetX1V1Resource("WsImpl", regKey, projectId, regionCode);
        if (!string.IsNullOrEmpty(x1V1Resource))
        {
          soapAction = x1V1Resource;
          X1V1GatewayUtils.logger.Info("GetSoapActionByParametroChiamataAsl Chiave letta '" + regKey + "' valore '" + soapAction + "'");
        }
        else if (parametroChiamataAsl.Equals("2.16.840.1.113883.2.9.2.80.3.2.1.4") || parametroChiamataAsl.Equals("2.16.840.1.113883.2.9.2.80.4.5.1.1"))
        {
          soapAction = "http://attributequery.example/IntegrazioneERP/AttributeQueryService/AttributeQuery";
        }
        else if (X1V1GatewayUtils.IsProvideAndRegisterService(parametroChiamataAsl))
        {
          regKey = "Ws_SOAPAction_ProvideAndRegister";
          x1V1Resource = (string) X1V1GatewayUtils.GetX1V1Resource("WsImpl", regKey, projectId, regionCode);
          if (!string.IsNullOrEmpty(x1V1Resource))
            soapAction = x1V1Resource;
          else
            soapAction = "urn:oasis:names:tc:ebxml-regrep:xdsb:2007:ProvideAndRegisterDocumentSet-b";
        }
        else if (parametroChiamataAsl.Equals("2.2.7.1") || parametroChiamataAsl.Equals("2.2.7.2"))
          soapAction = string.Empty;
        else if (parametroChiamataAsl.Equals("2.2.6.1"))
          soapAction = string.Empty;
        else if (parametroChiamataAsl.Equals("2.2.6.2"))
          soapAction = string.Empty;
        else
          soapAction = string.Empty;
      }
      catch (Exception ex)
      {
        throw ex;
      }
      return soapAction;
    }

    /// <summary>
    /// Sends a raw SOAP request. Endpoint, version, timeout and action are resolved from the code,
    /// and the XML declaration is removed from documento before it is handed to the manager, whose
    /// string reply is returned.
    /// </summary>
    public static string WRAP_X1V1SoapRequest(
      X1V1XDSbManager x1v1XDSbManager,
      string projectId,
      string regionCode,
      string parametroChiamataAsl,
      string documento)
    {
      x1v1XDSbManager.WebServiceEndpoint.Url = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      x1v1XDSbManager.WebServiceEndpoint.Version = X1V1GatewayUtils.GetSoapVersionByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      x1v1XDSbManager.WebServiceEndpoint.SendTimeout = X1V1GatewayUtils.GetTimeoutByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      string soapActionByParametroChiamataAsl = X1V1GatewayUtils.GetSoapActionByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      documento = Utility.Tools.RemoveXmlDeclaration(documento);
      return x1v1XDSbManager.X1V1SoapRequest(documento, soapActionByParametroChiamataAsl);
    }

    /// <summary>
    /// Pass-through to the notification manager; unlike the XDS-b and DSUB wrappers it sets no
    /// endpoint values.
    /// </summary>
    public static Collection<X1V1Notification> WRAP_NAV_GetNotifications(
      X1V1NAVManager x1v1NavManager,
      int maxNotifications,
      bool persistOnDatabase)
    {
      return x1v1NavManager.GetNotifications(maxNotifications, persistOnDatabase);
    }

    /// <summary>
    /// Pass-through that also hands the security token to the notification manager; no endpoint
    /// values are set.
    /// </summary>
    public static Collection<X1V1Notification> WRAP_NAV_GetNotificationsAndDocuments(
      X1V1NAVManager x1v1NavManager,
      int maxNotifications,
      bool persistOnDatabase,
      X1V1SecurityToken securityToken)
    {
      return x1v1NavManager.GetNotificationsAndDocuments(maxNotifications, persistOnDatabase, securityToken);
    }

    /// <summary>
    /// Pass-through that forwards the notification ids to acknowledge; no endpoint values are set.
    /// </summary>
    public static void WRAP_NAV_AcknowledgeNotifications(
      X1V1NAVManager x1v1NavManager,
      Collection<string> notificationIdList)
    {
      x1v1NavManager.AcknowledgeNotifications(notificationIdList);
    }

    /// <summary>
    /// Subscribes to a patient's events and opens a pull point, returning the subscription id. The
    /// patient id is the Slot value under the ExtrinsicObject classification of a
    /// ProvideAndRegisterDocumentSetRequest. A missing node makes SelectSingleNode return null, and
    /// the call then fails before the try block, so that failure skips the logging in the catch
    /// block.
    /// </summary>
    public static string WRAP_SubscribeAndCreatePullpoint(
      X1V1DSUBManager x1v1DsubManager,
      string projectId,
      string regionCode,
      string documento)
    {
      string subscriptionId = string.Empty;
      // The DSUB settings always come from code 2.2.12, whatever the caller is doing.
      x1v1DsubManager.WebServiceEndpoint.Url = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(projectId, regionCode, "2.2.12");
      x1v1DsubManager.WebServiceEndpoint.Version = X1V1GatewayUtils.GetSoapVersionByParametroChiamataAsl(projectId, regionCode, "2.2.12");
      x1v1DsubManager.WebServiceEndpoint.SendTimeout = X1V1GatewayUtils.GetTimeoutByParametroChiamataAsl(projectId, regionCode, "2.2.12");
      XmlDocument xmlDocument = new XmlDocument();
      xmlDocument.LoadXml(documento);
      XmlNamespaceManager nsMgr = new XmlNamespaceManager(xmlDocument.NameTable);
      nsMgr.AddNamespace("document", "urn:ihe:iti:xds-b:2007");
      nsMgr.AddNamespace("rim", "urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0");
      string patientId = xmlDocument.SelectSingleNode("document:ProvideAndRegisterDocumentSetRequest/document:SubmitObjectsRequest/rim:RegistryObjectList/rim:ExtrinsicObject/rim:Classification[@classificationScheme='urn:uuid:41a5887f-8865-4c09-adf7-e362475b143a']/rim:Slot[@name='urn:uuid:2ebdc0b9-b4b9-4512-9498-8f9d1702e26c']/@value", nsMgr).InnerText.Trim();
      // Role and source id are fixed values, and only Calabria uses a different role.
      string Role = "1.2.840.114350.1.13.111.2.7.1";
      if (regionCode == X1V1.X1V1Gateway.RegionCodeCalabria)
        Role = "1.2.840.114350.1.13.0.1.7.1.1";
      string sourceId = "2.16.556.1.1.4.1";
      try
      {
        X1V1SubscriptionPolicy subscriptionPolicy = new X1V1SubscriptionPolicy();
        subscriptionPolicy.UserId = patientId;
        subscriptionPolicy.Role = Role;
        subscriptionPolicy.SourceId = sourceId;
        string Consumer = "";
        DSUBTopicExpression topicExpression = DSUBTopicExpression.SDREventStream;
        string queryId = "";
        XDSbStoredQueryFilter queryFilter = new XDSbStoredQueryFilter();
        // The stored query filter carries the same patient id under $patientId, while the consumer
        // and query id are empty.
        queryFilter.CustomFilters.Add("$patientId", patientId);
        subscriptionId = x1v1DsubManager.SubscribeRequest(Consumer, topicExpression, queryFilter, queryId, subscriptionPolicy, null);
        x1v1DsubManager.WebServiceEndpoint.Url = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(projectId, regionCode, "2.2.12." + "2");
        x1v1DsubManager.CreatePullPoint(subscriptionId);
      }
      catch (Exception ex)
      {
        // A failure to subscribe or to create the pull point is reported to the debug manager and
        // to the log4net logger, then rethrown.
        ManagerProxy.getInstance().DebugMessageManager.MsgDbg("WRAP_SubscribeAndCreatePullpoint " + ex.Message, LogLevel.Error, "821e3ca0b26e53a3", "border:3px solid #CCCCCC;background-color:#c0ceed;color:gray;", 965);
        X1V1GatewayUtils.logger.Error(ex.Message);
        throw ex;
      }
      return subscriptionId;
    }

    /// <summary>
    /// Drains pending messages for the subscription from the 2.2.13 endpoint. Each call is passed
    /// maxNotifications, and the loop stops at the first empty batch, so batches of 10, 3 and 0
    /// return 13 documents after three calls.
    /// </summary>
    public static System.Collections.Generic.List<XDSbDocument> WRAP_DSUB_GetMessages(
      X1V1DSUBManager x1v1DsubManager,
      string projectId,
      string regionCode,
      string subscriptionId,
      int maxNotifications)
    {
      x1v1DsubManager.WebServiceEndpoint.Url = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(projectId, regionCode, "2.2.13");
      x1v1DsubManager.WebServiceEndpoint.Version = X1V1GatewayUtils.GetSoapVersionByParametroChiamataAsl(projectId, regionCode, "2.2.13");
      x1v1DsubManager.WebServiceEndpoint.SendTimeout = X1V1GatewayUtils.GetTimeoutByParametroChiamataAsl(projectId, regionCode, "2.2.13");
      System.Collections.Generic.List<XDSbDocument> xdSbDocumentList = new System.Collections.Generic.List<XDSbDocument>();
      System.Collections.Generic.List<XDSbDocument> first;
      do
      {
        first = x1v1DsubManager.GetMessages(subscriptionId, DSUBTopicExpression.SDREventStream, maxNotifications);
        xdSbDocumentList.AddRange(first);
      }
      while (first.Count > 0);
      return xdSbDocumentList;
    }

    /// <summary>
    /// Uses the same draining loop as WRAP_DSUB_GetMessages, but also passes an
    /// EndpointConfiguration built from the 2.2.13 endpoint, SOAP version and timeout, which are
    /// resolved a second time for it.
    /// </summary>
    public static System.Collections.Generic.List<XDSbDocument> WRAP_DSUB_GetMessagesAndDocuments(
      X1V1DSUBManager x1v1DsubManager,
      string projectId,
      string regionCode,
      string subscriptionId,
      int maxNotifications)
    {
      x1v1DsubManager.WebServiceEndpoint.Url = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(projectId, regionCode, "2.2.13");
      x1v1DsubManager.WebServiceEndpoint.Version = X1V1GatewayUtils.GetSoapVersionByParametroChiamataAsl(projectId, regionCode, "2.2.13");
      x1v1DsubManager.WebServiceEndpoint.SendTimeout = X1V1GatewayUtils.GetTimeoutByParametroChiamataAsl(projectId, regionCode, "2.2.13");
      string endpointByParametroChiamataAsl = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(projectId, regionCode, "2.2.13");
      SoapVersion soapVersionByParametroChiamataAsl = X1V1GatewayUtils.GetSoapVersionByParametroChiamataAsl(projectId, regionCode, "2.2.13");
      int timeoutByParametroChiamataAsl = X1V1GatewayUtils.GetTimeoutByParametroChiamataAsl(projectId, regionCode, "2.2.13");
      EndpointConfiguration endpointConfiguration = new EndpointConfiguration(endpointByParametroChiamataAsl, soapVersionByParametroChiamataAsl, timeoutByParametroChiamataAsl);
      System.Collections.Generic.List<XDSbDocument> xdSbDocumentList = new System.Collections.Generic.List<XDSbDocument>();
      System.Collections.Generic.List<XDSbDocument> first;
      do
      {
        first = x1v1DsubManager.GetMessagesAndDocuments(subscriptionId, endpointConfiguration, DSUBTopicExpression.SDREventStream, maxNotifications);
        xdSbDocumentList.AddRange(first);
      }
      while (first.Count > 0);
      return xdSbDocumentList;
    }

    /// <summary>
    /// Finds the registry object id of an existing document by its unique id through a 2.2.10
    /// query. The manager's Url is saved first and restored in the finally block, so the caller
    /// keeps its endpoint. A null query result becomes an exception naming the unique id and the
    /// queried URL, which is logged and rethrown.
    /// </summary>
    public static string GetRelatedExtrinsicObjectId(
      X1V1XDSbManager x1v1XDSbManager,
      string projectId,
      string regionCode,
      string relatedDocumentEntryUniqueId,
      string adHocQueryId)
    {
      string url = x1v1XDSbManager.WebServiceEndpoint.Url;
      try
      {
        string relatedExtrinsicObject = string.Empty;
        string parametroChiamataAsl = "2.2.10";
        XDSbDocumentMetadata documents = null;
        XDSbStoredQueryFilter queryFilter = new XDSbStoredQueryFilter()
        {
          XDSDocumentEntryUniqueId = relatedDocumentEntryUniqueId
        };
        x1v1XDSbManager.WebServiceEndpoint.Url = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
        documents = X1V1GatewayUtils.WRAP_GetDocuments(x1v1XDSbManager, projectId, regionCode, parametroChiamataAsl, queryFilter, adHocQueryId);
        // Whatever extrinsicObjectId holds is returned as is; only a null metadata result is
        // turned into an error.
        if (documents != null)
          relatedExtrinsicObject = documents.extrinsicObjectId;
        else
          throw new Exception("GetRelatedExtrinsicObjectId Errore DocumentEntryUniqueId '" + relatedDocumentEntryUniqueId + "' non trovato sull'AffinityDomain: " + x1v1XDSbManager.WebServiceEndpoint.Url);
        return relatedExtrinsicObject;
      }
      catch (Exception ex)
      {
        X1V1GatewayUtils.logger.Error(ex.Message);
        throw ex;
      }
      finally
      {
        x1v1XDSbManager.WebServiceEndpoint.Url = url;
      }
    }

    /// <summary>
    /// Sets the endpoint values for the code and then runs GetDocuments with adHocQueryId, asking
    /// for LeafClass results.
    /// </summary>
    public static XDSbDocumentMetadata WRAP_GetDocuments(
      X1V1XDSbManager x1v1XDSbManager,
      string projectId,
      string regionCode,
      string parametroChiamataAsl,
      XDSbStoredQueryFilter filter,
      string adHocQueryId)
    {
      x1v1XDSbManager.WebServiceEndpoint.Url = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      x1v1XDSbManager.WebServiceEndpoint.Version = X1V1GatewayUtils.GetSoapVersionByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      x1v1XDSbManager.WebServiceEndpoint.SendTimeout = X1V1GatewayUtils.GetTimeoutByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      return x1v1XDSbManager.GetDocuments(filter, adHocQueryId, XDSbQueryReturnType.LeafClass);
    }

    /// <summary>
    /// Like the other overload, but passes no ad hoc query id and returns through xdsReturnedToken
    /// the security token that the manager gives back.
    /// </summary>
    public static XDSbDocumentMetadata WRAP_GetDocuments(
      X1V1XDSbManager x1v1XDSbManager,
      out X1V1SecurityToken xdsReturnedToken,
      string projectId,
      string regionCode,
      string parametroChiamataAsl,
      XDSbStoredQueryFilter filter)
    {
      x1v1XDSbManager.WebServiceEndpoint.Url = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      x1v1XDSbManager.WebServiceEndpoint.Version = X1V1GatewayUtils.GetSoapVersionByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      x1v1XDSbManager.WebServiceEndpoint.SendTimeout = X1V1GatewayUtils.GetTimeoutByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      return x1v1XDSbManager.GetDocuments(filter, out xdsReturnedToken, null, XDSbQueryReturnType.LeafClass);
    }

    /// <summary>
    /// Sets the endpoint values for the code and runs FindDocuments with LeafClass results,
    /// returning the manager's token through xdsReturnedToken.
    /// </summary>
    public static System.Collections.Generic.List<XDSbDocumentMetadata> WRAP_FindDocuments(
      X1V1XDSbManager x1v1XDSbManager,
      out X1V1SecurityToken xdsReturnedToken,
      string projectId,
      string regionCode,
      string parametroChiamataAsl,
      XDSbStoredQueryFilter filter,
      string adhocQueryID)
    {
      x1v1XDSbManager.WebServiceEndpoint.Url = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      x1v1XDSbManager.WebServiceEndpoint.Version = X1V1GatewayUtils.GetSoapVersionByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      x1v1XDSbManager.WebServiceEndpoint.SendTimeout = X1V1GatewayUtils.GetTimeoutByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      return x1v1XDSbManager.FindDocuments(filter, out xdsReturnedToken, XDSbQueryReturnType.LeafClass, adhocQueryID);
    }

    /// <summary>
    /// Sets the endpoint values for the code and runs the stored query storedQueryID with LeafClass
    /// results.
    /// </summary>
    public static System.Collections.Generic.List<XDSbDocumentMetadata> WRAP_RegistryStoredQuery(
      X1V1XDSbManager x1v1XDSbManager,
      string projectId,
      string regionCode,
      string parametroChiamataAsl,
      string storedQueryID,
      XDSbStoredQueryFilter filter)
    {
      x1v1XDSbManager.WebServiceEndpoint.Url = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      x1v1XDSbManager.WebServiceEndpoint.Version = X1V1GatewayUtils.GetSoapVersionByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      x1v1XDSbManager.WebServiceEndpoint.SendTimeout = X1V1GatewayUtils.GetTimeoutByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      return x1v1XDSbManager.RegistryStoredQuery(filter, storedQueryID, XDSbQueryReturnType.LeafClass);
    }

    /// <summary>
    /// Same as the overload above, but also returns the manager's security token through
    /// xdsReturnedToken.
    /// </summary>
    public static System.Collections.Generic.List<XDSbDocumentMetadata> WRAP_RegistryStoredQuery(
      X1V1XDSbManager x1v1XDSbManager,
      out X1V1SecurityToken xdsReturnedToken,
      string projectId,
      string regionCode,
      string parametroChiamataAsl,
      string storedQueryID,
      XDSbStoredQueryFilter filter)
    {
      x1v1XDSbManager.WebServiceEndpoint.Url = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      x1v1XDSbManager.WebServiceEndpoint.Version = X1V1GatewayUtils.GetSoapVersionByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      x1v1XDSbManager.WebServiceEndpoint.SendTimeout = X1V1GatewayUtils.GetTimeoutByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      return x1v1XDSbManager.RegistryStoredQuery(filter, storedQueryID, XDSbQueryReturnType.LeafClass, out xdsReturnedToken);
    }

    /// <summary>
    /// Sets the endpoint values for the code and retrieves one document by unique id and repository
    /// id.
    /// </summary>
    public static XDSbDocument WRAP_RetrieveDocumentSet(
      X1V1XDSbManager x1v1XDSbManager,
      string projectId,
      string regionCode,
      string parametroChiamataAsl,
      string retrieveUID,
      string reposID,
      X1V1SecurityToken XSDbToken)
    {
      x1v1XDSbManager.WebServiceEndpoint.Url = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      x1v1XDSbManager.WebServiceEndpoint.Version = X1V1GatewayUtils.GetSoapVersionByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      x1v1XDSbManager.WebServiceEndpoint.SendTimeout = X1V1GatewayUtils.GetTimeoutByParametroChiamataAsl(projectId, regionCode, parametroChiamataAsl);
      // The passed token replaces the manager's XDSbToken only when it is non-null; otherwise the
      // manager keeps the token it already has.
      if (XSDbToken != null)
        x1v1XDSbManager.XDSbToken = XSDbToken;
      return x1v1XDSbManager.RetrieveDocumentSet(retrieveUID, reposID);
    }

    /// <summary>
    /// Maps a code to a key suffix by reflection. The suffix is the name of the first public static
    /// field of X1V1Common, inherited ones included, whose constant value equals the code; with no
    /// match the code itself is the suffix. For example, a constant named ABC holding "2.2.10"
    /// gives the key "Ws_Endpoint_ABC", while an unmatched "9.9" gives "Ws_Endpoint_9.9".
    /// </summary>
    public static string GetRegkeySuffixByParametroChiamataAsl(string parametroChiamataAsl)
    {
      string regkeySuffix = string.Empty;
      try
      {
        foreach (FieldInfo field in typeof (X1V1.X1V1Common).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy))
        {
          // GetRawConstantValue works only on const fields, so a public static field that is not a
          // constant makes it throw, and that exception is rethrown.
          if (field.GetRawConstantValue().Equals(parametroChiamataAsl))
          {
            regkeySuffix = field.Name;
            break;
          }
        }
        if (string.IsNullOrEmpty(regkeySuffix))
          regkeySuffix = parametroChiamataAsl;
      }
      catch (Exception ex)
      {
        throw ex;
      }
      return regkeySuffix;
    }

    /// <summary>
    /// Reads SSL_ForceSsl3Protocol. Only text that bool.TryParse accepts, such as "true" or
    /// "False", is used, and anything else, including a missing entry, gives false.
    /// </summary>
    public static bool GetSSLForceSsl3Protocol(string projectId, string regionCode)
    {
      bool result;
      string regKey = (string) X1V1GatewayUtils.GetX1V1Resource("WsImpl", "SSL_ForceSsl3Protocol", projectId, regionCode);
      if (bool.TryParse(regKey, out result))
        X1V1GatewayUtils.logger.Info("GetSSLForceSsl3Protocol Chiave letta '" + regKey + "'");
      else
        result = false;
      return result;
    }

    /// <summary>
    /// Builds the security endpoint base from three sources, in order: the configured
    /// Ws_EndpointBase_Security value, the ws_EndpointBase_Security element of the .cfg file, and
    /// finally an https URL made from the region's host name and a fixed path.
    /// </summary>
    public static string GetEndpointBaseForSecurity(string projectId, string regionCode)
    {
      string regionUrlFromRegionCode = Utility.Tools.GetRegionUrlFromRegionCode(regionCode);
      string regKey = (string) X1V1GatewayUtils.GetX1V1Resource("WsImpl", "Ws_EndpointBase_Security", projectId, regionCode);
      if (!string.IsNullOrEmpty(regKey))
      {
        X1V1GatewayUtils.logger.Info("GetEndpointBaseForSecurity Chiave letta '" + regKey + "'");
      }
      else
      {
        regKey = X1V1GatewayUtils.GetEndpointBaseFromFileForSecurity();
        if (!string.IsNullOrEmpty(regKey))
        {
          X1V1GatewayUtils.logger.Info("GetEndpointBaseForSecurity Chiave letta '" + regKey + "'");
        }
        else
        {
          regKey = "https://" + regionUrlFromRegionCode + "/XdsRepository/X1V1GatewaySecurityService.asmx";
          X1V1GatewayUtils.logger.Info("GetEndpointBaseForSecurity Chiave letta '" + regKey + "'");
        }
      }
      return regKey;
    }

    /// <summary>
    /// Builds the web-service endpoint base the same way: the configured Ws_EndpointBase_WebService
    /// value, then the ws_EndpointBase_WebService element of the .cfg file, then an https URL from
    /// the region's host name and a fixed path.
    /// </summary>
    public static string GetEndpointBaseForWebServices(string projectId, string regionCode)
    {
      string regionUrlFromRegionCode = Utility.Tools.GetRegionUrlFromRegionCode(regionCode);
      string regKey = (string) X1V1GatewayUtils.GetX1V1Resource("WsImpl", "Ws_EndpointBase_WebService", projectId, regionCode);
      if (!string.IsNullOrEmpty(regKey))
      {
        X1V1GatewayUtils.logger.Info("GetEndpointBaseForWebServices Chiave letta '" + regKey + "'");
      }
      else
      {
        regKey = X1V1GatewayUtils.GetEndpointBaseFromFileForWebService();
        if (!string.IsNullOrEmpty(regKey))
        {
          X1V1GatewayUtils.logger.Info("GetEndpointBaseForWebServices Chiave letta '" + regKey + "'");
        }
        else
        {
          regKey = "https://" + regionUrlFromRegionCode + "/XdsRepository/X1V1GatewayWebService/";
          X1V1GatewayUtils.logger.Info("GetEndpointBaseForWebServices Chiave letta '" + regKey + "'");
        }
      }
      return regKey;
    }

    /// <summary>
    /// Builds the detail path for the security service, falling back to the fixed .asmx name when
    /// nothing is configured. A leading '/' is added when absent, so "Svc.asmx" becomes "/Svc.asmx"
    /// and can be appended to a base.
    /// </summary>
    public static string GetEndpointDetailForSecurity(string projectId, string regionCode)
    {
      string endpointDetail = (string) X1V1GatewayUtils.GetX1V1Resource("WsImpl", "Ws_EndpointDetail_Security", projectId, regionCode);
      if (string.IsNullOrEmpty(endpointDetail))
        endpointDetail = "X1V1GatewaySecurityService.asmx";
      return (endpointDetail.StartsWith("/") ? "" : "/") + endpointDetail;
    }

    /// <summary>
    /// Builds the detail path for the web services, logged either way, and normalises it to start
    /// and end with '/'. "svc" gives "/svc/" and "/svc/" stays unchanged, so a service name can be
    /// appended directly.
    /// </summary>
    public static string GetEndpointDetailForWebServices(string projectId, string regionCode)
    {
      string regKey = (string) X1V1GatewayUtils.GetX1V1Resource("WsImpl", "Ws_EndpointDetail_WebService", projectId, regionCode);
      if (!string.IsNullOrEmpty(regKey))
      {
        X1V1GatewayUtils.logger.Info("GetEndpointDetailForWebServices Chiave letta '" + regKey + "'");
      }
      else
      {
        regKey = "X1V1GatewayWebService";
        X1V1GatewayUtils.logger.Info("GetEndpointDetailForWebServices Chiave letta '" + regKey + "'");
      }
      string endpointDetail = (regKey.StartsWith("/") ? "" : "/") + regKey;
      return endpointDetail + (endpointDetail.EndsWith("/") ? "" : "/");
    }

    /// <summary>
    /// Reads the ws_EndpointBase_Security element under the root of X1V1GatewayUtils.cfg in the
    /// executable's directory. DTDs are parsed, but with no resolver nothing external is loaded. A
    /// missing file or any read error gives an empty string, and the caller then moves on to its
    /// built-in URL.
    /// </summary>
    public static string GetEndpointBaseFromFileForSecurity()
    {
      string endpointBase = string.Empty;
      try
      {
        string path = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + "X1V1GatewayUtils" + ".cfg";
        if (File.Exists(path))
        {
          XmlReader xmlReader = XmlReader.Create(path, new XmlReaderSettings()
          {
            DtdProcessing = DtdProcessing.Parse,
            XmlResolver = null
          });
          XmlDocument xmlDocument = new XmlDocument();
          xmlDocument.Load(xmlReader);
          XmlNode documentElement = xmlDocument.DocumentElement;
          // This GetValue call takes no namespace manager, so the element must be an unqualified
          // direct child of the root.
          endpointBase = MilleUtils.GetValue(xmlDocument, documentElement.Name + "/" + "ws_EndpointBase_Security");
        }
      }
      catch (Exception)
      {
      }
      return endpointBase;
    }

    /// <summary>
    /// Same file and the same rules as the security variant, reading the ws_EndpointBase_WebService
    /// element instead.
    /// </summary>
    public static string GetEndpointBaseFromFileForWebService()
    {
      string endpointBase = string.Empty;
      try
      {
        string path = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + "X1V1GatewayUtils" + ".cfg";
        if (File.Exists(path))
        {
          XmlReader xmlReader = XmlReader.Create(path, new XmlReaderSettings()
          {
            DtdProcessing = DtdProcessing.Parse,
            XmlResolver = null
          });
          XmlDocument xmlDocument = new XmlDocument();
          xmlDocument.Load(xmlReader);
          XmlNode documentElement = xmlDocument.DocumentElement;
          endpointBase = MilleUtils.GetValue(xmlDocument, documentElement.Name + "/" + "ws_EndpointBase_WebService");
        }
      }
      catch (Exception)
      {
      }
      return endpointBase;
    }

    /// <summary>
    /// Resolves the endpoint URL for a code. A configured Ws_Endpoint_ value for the code's suffix
    /// is used as is. Otherwise the URL is assembled per code from a base, usually the web-service
    /// detail path, and a service name. A code matched by no branch ends in the code itself, for
    /// example the base plus "/X1V1GatewayWebService/" plus "2.2.10" when no detail is configured.
    /// </summary>
    public static string GetEndpointByParametroChiamataAsl(
      string projectId,
      string regionCode,
      string parametroChiamataAsl)
    {
      string webServiceEndpointBase = string.Empty;
      try
      {
        string regKey1 = "Ws_Endpoint_" + X1V1GatewayUtils.GetRegkeySuffixByParametroChiamataAsl(parametroChiamataAsl);
        string x1V1Resource1 = (string) X1V1GatewayUtils.GetX1V1Resource("WsImpl", regKey1, projectId, regionCode);
        if (!string.IsNullOrEmpty(x1V1Resource1))
        {
          webServiceEndpointBase = x1V1Resource1;
          X1V1GatewayUtils.logger.Info("GetEndpointByParametroChiamataAsl Chiave letta '" + regKey1 + "' valore '" + webServiceEndpointBase + "'");
        }
        else
        {
          // 2.2 is checked before the provide-and-register test and gets the security base plus
          // the security detail. 2.2.11 appends Saml20 to the security base with no detail path.
          if (parametroChiamataAsl.Equals("2.2"))
          {
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForSecurity(projectId, regionCode) + X1V1GatewayUtils.GetEndpointDetailForSecurity(projectId, regionCode);
          }
          else if (parametroChiamataAsl.Equals("2.2.11"))
          {
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForSecurity(projectId, regionCode) + "Saml20";
          }
          else if (X1V1GatewayUtils.IsProvideAndRegisterService(parametroChiamataAsl))
          {
            string regKey2 = "Ws_Endpoint_ProvideAndRegister";
            string x1V1Resource2 = (string) X1V1GatewayUtils.GetX1V1Resource("WsImpl", regKey2, projectId, regionCode);
            if (!string.IsNullOrEmpty(x1V1Resource2))
              webServiceEndpointBase = x1V1Resource2;
            else
              webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForWebServices(projectId, regionCode) + X1V1GatewayUtils.GetEndpointDetailForWebServices(projectId, regionCode) + "InitiatingGateway";
          }
          else if (parametroChiamataAsl.Equals("2.2.1.1"))
          {
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForWebServices(projectId, regionCode) + X1V1GatewayUtils.GetEndpointDetailForWebServices(projectId, regionCode) + "InitiatingGateway";
          }
          else if (parametroChiamataAsl.Equals("2.2.1.2"))
          {
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForWebServices(projectId, regionCode) + X1V1GatewayUtils.GetEndpointDetailForWebServices(projectId, regionCode) + "2.2.1.2";
          }
          else if (parametroChiamataAsl.Equals("2.2.2.1"))
          {
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForWebServices(projectId, regionCode) + X1V1GatewayUtils.GetEndpointDetailForWebServices(projectId, regionCode) + X1V1.X1V1Gateway.XDsbRepositoryService;
          }
          else if (parametroChiamataAsl.Equals("2.2.2.3"))
          {
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForWebServices(projectId, regionCode) + X1V1GatewayUtils.GetEndpointDetailForWebServices(projectId, regionCode) + X1V1.X1V1Gateway.XDsbRepositoryService;
          }
          else if (parametroChiamataAsl.Equals("2.2.7.1"))
          {
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForWebServices(projectId, regionCode) + X1V1GatewayUtils.GetEndpointDetailForWebServices(projectId, regionCode) + X1V1.X1V1Gateway.XDSRegistryService;
          }
          else if (parametroChiamataAsl.Equals("2.2.7.2"))
          {
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForWebServices(projectId, regionCode) + X1V1GatewayUtils.GetEndpointDetailForWebServices(projectId, regionCode) + X1V1.X1V1Gateway.XDSRegistryService;
          }
          else if (parametroChiamataAsl.Equals("2.2.6.1"))
          {
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForWebServices(projectId, regionCode) + X1V1GatewayUtils.GetEndpointDetailForWebServices(projectId, regionCode) + X1V1.X1V1Gateway.XdsbImagingDocumentSourceService;
          }
          else if (parametroChiamataAsl.Equals("2.2.6.2"))
          {
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForWebServices(projectId, regionCode) + X1V1GatewayUtils.GetEndpointDetailForWebServices(projectId, regionCode) + X1V1.X1V1Gateway.XdsbImagingDocumentSourceService;
          }
          else if (parametroChiamataAsl.Equals("2.2.2.2"))
          {
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForWebServices(projectId, regionCode) + X1V1GatewayUtils.GetEndpointDetailForWebServices(projectId, regionCode) + X1V1.X1V1Gateway.XDsbRepositoryService;
          }
          else if (parametroChiamataAsl.Equals("2.2.5.3"))
          {
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForWebServices(projectId, regionCode) + X1V1GatewayUtils.GetEndpointDetailForWebServices(projectId, regionCode) + "Operate/" + "XdsbDocumentSource.asmx" + "/rac";
          }
          else if (parametroChiamataAsl.Equals(X1V1.X1V1Gateway.XDSRetrieveInitiatingGatewaySetService))
          {
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForWebServices(projectId, regionCode) + X1V1GatewayUtils.GetEndpointDetailForWebServices(projectId, regionCode) + "InitiatingGateway";
          }
          else if (parametroChiamataAsl.Equals("2.2.12"))
          {
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForWebServices(projectId, regionCode) + X1V1.X1V1Gateway.XdsbDsubBrokerServices;
          }
          else if (parametroChiamataAsl.Equals("2.2.12.2"))
          {
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForWebServices(projectId, regionCode) + X1V1.X1V1Gateway.XdsbDsubConsumerServices;
          }
          else if (parametroChiamataAsl.Equals("2.2.13"))
          {
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForWebServices(projectId, regionCode) + X1V1.X1V1Gateway.XdsbDsubConsumerService;
          }
          else
            webServiceEndpointBase = X1V1GatewayUtils.GetEndpointBaseForWebServices(projectId, regionCode) + X1V1GatewayUtils.GetEndpointDetailForWebServices(projectId, regionCode) + parametroChiamataAsl;
          // Only computed URLs are logged here; a configured URL was logged when it was read.
          X1V1GatewayUtils.logger.Info("GetEndpointByParametroChiamataAsl Chiave calcolata '" + webServiceEndpointBase + "'");
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }
      // An empty result is reported to the debug message manager but still returned, so the caller
      // receives an empty Url rather than an exception.
      if (string.IsNullOrEmpty(webServiceEndpointBase))
        ManagerProxy.getInstance().DebugMessageManager.MsgDbg("WebService Endpoint non definito per servizio " + parametroChiamataAsl, LogLevel.Error, "e76d262372211b60", "background-color:#FF0000;color:white;", 1403);
      return webServiceEndpointBase;
    }

    /// <summary>
    /// Creates the log4net logger named after this type. As an explicit static constructor, it runs
    /// before any member of the class is first used.
    /// </summary>
    static X1V1GatewayUtils()
    {
      X1V1GatewayUtils.logger = LogManager.GetLogger(typeof (X1V1GatewayUtils));
    }
  }
}
