/*
 * Exposes document, value-set, user and patient operations through one configured client object,
 * converting between the Core document types and the gateway's XDSb types on the way. Each public
 * call builds a fresh manager from the stored WebServiceConfig, runs one operation inside a using
 * block so the manager is disposed whether it returns or throws, and maps the result back. The
 * XDSb, MCI and user managers share one setup path through doBasicConfig, while the MPI and
 * patient managers copy their endpoint settings from their own config fields. SAMLIssue is the
 * only method that sets this instance's own endpoints, and managers take their security token from
 * the configuration rather than from that call. StoredQueryFilter is the single-value query shape
 * that StoredQuery converts into the manager's list-based filter.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

using It.Eim.Logging;


using Eu.Teltaza.BrisaRex.Core;
using Eu.Teltaza.X1V1Gateway.DAL;

using OpenPop;
using OpenPop.Mime;
using OpenPop.Pop3;



namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Keeps no service state beyond the configuration: every operation builds, configures and
    /// disposes its own manager, so two calls never share a manager instance.
    /// </summary>
    [Obsolete("Usare le nuove classi Manager specifiche")]
    public class BrisaRexClient : BrisaRexClientBase
    {
        /// <summary>
        /// Read each time a manager is built, so the values held at that moment are the ones a call
        /// uses.
        /// </summary>
        WebServiceConfig conf;


        /// <summary>
        /// Only stores the configuration and sets the log category; no endpoint is contacted and no
        /// manager is created until a method is called.
        /// </summary>
        public BrisaRexClient(WebServiceConfig Conf)
            : base()
        {
            conf = Conf;
            // Sets the inherited log category; the factories below pass only log levels and the
            // log connection string on to managers, not this category.
            logCategory = BrisaRexConst.LogCategory;
        }


        /// <summary>
        /// Assigns the endpoint settings first, so they are in effect when the inherited
        /// RequestSecurityToken runs. The returned token is only handed to the caller and is not
        /// written into conf, so managers built later still use conf.SecurityToken.
        /// </summary>
        [Obsolete("Usare X1V1<CURR>Manager.RequestSecurityToken")]
        public DalbenoSecurityToken SAMLIssue(string Username, string Password, SAMLVersion Version)
        {
            SecurityEndpoint.Version = conf.SecurityVersion;
            SecurityEndpoint.SendTimeout = conf.SecurityTimeout;
            SecurityEndpoint.Url = conf.SecurityUrl;

            WebServiceEndpoint.Url = conf.WSUrl;

            return this.RequestSecurityToken(Username, Password, Version);
        }


        #region XDSb VERSIONE 1
        /// <summary>
        /// Wraps one converted entry in a new set, so the set always holds exactly one entry, which
        /// the ProvideAndRegisterDocumentSet overloads later read back at index 0.
        /// </summary>
        private XDSbDocumentSet getXDSbDocumentSet(Core.XDSbDocument e)
        {
            XDSbDocumentSet ret = new XDSbDocumentSet();
            ret.ContentTypeCode = e.AffinityDomainMetadata["ContentTypeCode"];

            ret.DocumentEntries.Add(getXDSDocument(e));

            return ret;
        }
        /// <summary>
        /// Builds the gateway entry that getXDSbDocumentSet sends: content, MIME type, creation
        /// time, metadata and identifiers are copied directly, while patient data and the author go
        /// through the converters below.
        /// </summary>
        private XDSbDocument getXDSDocument(Core.XDSbDocument e)
        {
            XDSbDocument ret = new XDSbDocument();
            ret.FileByteStream = e.FileByteStream;
            ret.mimeType = e.mimeType;
            ret.creationTime = e.creationTime;
            ret.AffinityDomainMetadata = e.AffinityDomainMetadata;
            ret.RepositoryUniqueId = e.RepositoryUniqueId;
            ret.DocumentUniqueId = e.DocumentUniqueId;



            ret.sourcePatientInfo = getXDSbSourcePatientInfo(e.sourcePatientInfo);
            ret.sourcePatientId = getXDSbPatientIdentifier(e.sourcePatientId);

            // Gets the value just converted for the source patient id, so both fields carry the
            // same ID and authority domain.
            ret.patientId = ret.sourcePatientId;

            // Exactly one author is added, built from authorPerson; the inbound mapping in
            // getCoreXDSDocumentMetadata likewise keeps only the first author, so a single author
            // survives a round trip.
            ret.Authors.Add(CoreAuthor_To_XDSbAuthor(e.authorPerson));

            ret.DocumentUniqueId = e.DocumentUniqueId;
            return ret;
        }
        /// <summary>
        /// Field-by-field copy of patient demographics; getCoreSourcePatientInfo is its inbound
        /// mirror, so a field added to one needs adding to the other.
        /// </summary>
        private XDSbSourcePatientInfo getXDSbSourcePatientInfo(SourcePatientInfo e)
        {
            XDSbSourcePatientInfo ret = new XDSbSourcePatientInfo();
            ret.FamilyName = e.FamilyName;
            ret.GivenName = e.GivenName;
            ret.BirthDate = e.BirthDate;
            ret.Gender = e.Gender;
            ret.StreetAddress = e.StreetAddress;
            ret.City = e.City;
            ret.PostalCode = e.PostalCode;
            ret.State = e.State;
            return ret;
        }
        /// <summary>
        /// Carries only ID and AuthorityDomainId; getCorePatientIdentifier is the inbound mirror.
        /// </summary>
        private PatientIdentifier getXDSbPatientIdentifier(Core.PatientIdentifier e)
        {
            PatientIdentifier ret = new PatientIdentifier();
            ret.ID = e.ID;
            ret.AuthorityDomainId = e.AuthorityDomainId;
            return ret;
        }




        /// <summary>
        /// Converts a retrieved gateway document back to Core form. Content and MIME type come from
        /// the document itself, while identifiers, patient data and author come from its nested
        /// Metadata object, not from document-level fields as on the outbound path.
        /// </summary>
        private Core.XDSbDocument getCoreXDSDocument(XDSbDocument e)
        {
            Core.XDSbDocument ret = new Core.XDSbDocument();
            ret.FileByteStream = e.FileByteStream;
            ret.mimeType = e.mimeType;


            ret.Metadata = getCoreXDSDocumentMetadata(e.Metadata);


            return ret;
        }
        /// <summary>
        /// Used both for retrieved documents and for every stored-query result, so both paths
        /// produce the same Core metadata shape.
        /// </summary>
        private Core.XDSbDocumentMetadata getCoreXDSDocumentMetadata(XDSbDocumentMetadata e)
        {

            Core.XDSbDocumentMetadata ret = new Core.XDSbDocumentMetadata();

            ret.creationTime = e.creationTime;
            ret.AffinityDomainMetadata = e.AffinityDomainMetadata;
            ret.repositoryUniqueId = e.repositoryUniqueId;
            ret.XDSDocumentEntryUniqueId = e.XDSDocumentEntryUniqueId;

            ret.sourcePatientInfo = getCoreSourcePatientInfo(e.sourcePatientInfo);
            ret.sourcePatientId = getCorePatientIdentifier(e.sourcePatientId);

            // Only the first author is kept; with a null or empty Authors list the Core
            // authorPerson keeps whatever the Core constructor set. For example, an entry with
            // three authors yields authorPerson from Authors[0] alone.
            if (e.Authors != null && e.Authors.Count > 0)
            {
                ret.authorPerson = XDSbAuthor_To_CoreAuthor(e.Authors[0]);
            }

            ret.extrinsicObjectId = e.extrinsicObjectId;

            return ret;
        }
        private Core.SourcePatientInfo getCoreSourcePatientInfo(XDSbSourcePatientInfo e)
        {
            Core.SourcePatientInfo ret = new Core.SourcePatientInfo();
            ret.FamilyName = e.FamilyName;
            ret.GivenName = e.GivenName;
            ret.BirthDate = e.BirthDate;
            ret.Gender = e.Gender;
            ret.StreetAddress = e.StreetAddress;
            ret.City = e.City;
            ret.PostalCode = e.PostalCode;
            ret.State = e.State;
            return ret;
        }
        private Core.PatientIdentifier getCorePatientIdentifier(PatientIdentifier e)
        {
            Core.PatientIdentifier ret = new Core.PatientIdentifier();
            ret.ID = e.ID;
            ret.AuthorityDomainId = e.AuthorityDomainId;
            return ret;
        }



        /// <summary>
        /// Sends the single-entry set with the caller's association type and related object, then
        /// copies the unique id and extrinsic object id from entry 0 back into CoreDoc, so the
        /// caller's object and the return value agree.
        /// </summary>
        [Obsolete("Usare X1V1XDSbManager.ProvideAndRegisterDocumentSet")]
        public string ProvideAndRegisterDocumentSet(Core.XDSbDocument CoreDoc, XDSbAssociationType Relation, string RelatedExtrinsicObj)
        {
            using (DalbenoXDSbManager Mgr = getXDSbManager())
            {
                // Conversion happens inside the using block, so the manager is disposed even if
                // conversion throws.
                XDSbDocumentSet Doc = getXDSbDocumentSet(CoreDoc);

                Mgr.ProvideAndRegisterDocumentSet(Doc, Relation, RelatedExtrinsicObj);

                // Read after the manager call rather than before, so identifiers present on the
                // entry once the call returns reach the caller; index 0 is valid because
                // getXDSbDocumentSet always adds exactly one entry.
                CoreDoc.DocumentUniqueId = Doc.DocumentEntries[0].DocumentUniqueId;
                CoreDoc.ExtrinsicObjectId = Doc.DocumentEntries[0].ExtrinsicObjectId;

                return Doc.DocumentEntries[0].DocumentUniqueId;
            }
        }

        /// <summary>
        /// Same flow as the overload above, with a HasMember association and no related object.
        /// </summary>
        [Obsolete("Usare X1V1XDSbManager.ProvideAndRegisterDocumentSet")]
        public string ProvideAndRegisterDocumentSet(Core.XDSbDocument CoreDoc, out string ResponseMessage)
        {
            ResponseMessage = "";
            using (DalbenoXDSbManager Mgr = getXDSbManager())
            {
                XDSbDocumentSet Doc = getXDSbDocumentSet(CoreDoc);

                Mgr.ProvideAndRegisterDocumentSet(Doc, XDSbAssociationType.HasMember, null);

                CoreDoc.DocumentUniqueId = Doc.DocumentEntries[0].DocumentUniqueId;
                CoreDoc.ExtrinsicObjectId = Doc.DocumentEntries[0].ExtrinsicObjectId;

                return Doc.DocumentEntries[0].DocumentUniqueId;
            }
        }

        /// <summary>
        /// Delegates to the out overload and discards its message.
        /// </summary>
        [Obsolete("Usare X1V1XDSbManager.ProvideAndRegisterDocumentSet")]
        public string ProvideAndRegisterDocumentSet(Core.XDSbDocument XDSDoc)
        {
            string ResponseMessage;
            return this.ProvideAndRegisterDocumentSet(XDSDoc, out ResponseMessage);
        }



        /// <summary>
        /// Looks up one document by its unique id and repository id and maps it to Core form; the
        /// return sits inside the using block, so the manager is disposed only after the mapping
        /// completes.
        /// </summary>
        [Obsolete("Usare X1V1XDSbManager.RetrieveDocumentSet")]
        public Core.XDSbDocument RetrieveDocumentSet(string DocumentUniqueId, string RepositoryUniqueId)
        {
            using (DalbenoXDSbManager Mgr = getXDSbManager())
            {
                XDSbDocument Doc;
                Doc = Mgr.RetrieveDocumentSet(DocumentUniqueId, RepositoryUniqueId);

                return getCoreXDSDocument(Doc);
            }
        }

        /// <summary>
        /// Same as the overload above, but also passes the manager's response message back through
        /// the out parameter.
        /// </summary>
        [Obsolete("Usare X1V1XDSbManager.RetrieveDocumentSet")]
        public Core.XDSbDocument RetrieveDocumentSet(string DocumentUniqueId, string RepositoryUniqueId, out string ResponseMessage)
        {
            using (DalbenoXDSbManager Mgr = getXDSbManager())
            {
                XDSbDocument Doc;
                Doc = Mgr.RetrieveDocumentSet(DocumentUniqueId, RepositoryUniqueId, out ResponseMessage);

                return getCoreXDSDocument(Doc);
            }
        }


        /// <summary>
        /// Delegates to the out overload and discards the response message.
        /// </summary>
        [Obsolete("Usare X1V1XDSbManager.FindDocuments/GetDocuments/...")]
        public List<Core.XDSbDocumentMetadata> StoredQuery(StoredQueryFilter Filter)
        {
            string ResponseMessage;
            return this.StoredQuery(Filter, out ResponseMessage);
        }

        /// <summary>
        /// Chooses between two manager queries depending on whether the filter names an entry UUID;
        /// both ask for LeafClass results and map them to Core metadata.
        /// </summary>
        [Obsolete("Usare X1V1XDSbManager.FindDocuments/GetDocuments/...")]
        public List<Core.XDSbDocumentMetadata> StoredQuery(StoredQueryFilter Filter, out string ResponseMessage)
        {

            using (DalbenoXDSbManager Mgr = getXDSbManager())
            {
                // Converted before the branch, so a null Filter or a null
                // XDSDocumentEntryPatientId throws a NullReferenceException here, before any query
                // is sent.
                XDSbStoredQueryFilter _Filter = getXDSbStoredQueryFilter(Filter);

                // A non-empty entry UUID switches to GetDocuments, whose single metadata object is
                // wrapped in a one-element list so both branches share a return type. For example,
                // a UUID set gives a list of one; a null or empty UUID goes to FindDocuments.
                if (! string.IsNullOrEmpty(Filter.XDSDocumentEntryEntryUUID))
                {
                    XDSbDocumentMetadata e = Mgr.GetDocuments(_Filter, XDSbQueryReturnType.LeafClass, out ResponseMessage);
                    Core.XDSbDocumentMetadata e2 = getCoreXDSDocumentMetadata(e);
                    List<Core.XDSbDocumentMetadata> retGetDocuments = new List<Core.XDSbDocumentMetadata>();
                    retGetDocuments.Add(e2);
                    return retGetDocuments;
                }
                
                List<Core.XDSbDocumentMetadata> ret = new List<Core.XDSbDocumentMetadata>();
                // Each returned entry is mapped in the order the manager gives, so the result list
                // keeps that order.
                List<XDSbDocumentMetadata> docList = Mgr.FindDocuments(_Filter, XDSbQueryReturnType.LeafClass, out ResponseMessage);
                foreach (XDSbDocumentMetadata e in docList)
                {
                    ret.Add(getCoreXDSDocumentMetadata(e));
                }
                return ret;
            }
        }
        #endregion XDSb VERSIONE 1

        /// <summary>
        /// Factory for the XDSb manager; every XDSb wrapper uses it inside a using block, so each
        /// call gets a newly configured instance.
        /// </summary>
        DalbenoXDSbManager getXDSbManager()
        {
            DalbenoXDSbManager ret = new DalbenoXDSbManager();
            doBasicConfig(ret);
            return ret;
        }

        /// <summary>
        /// Converts the single-value filter to the gateway filter. The patient id's authority
        /// domain goes into IDAssigningAuthority.UniversalID, each code string becomes one element
        /// of the matching list, and the entry UUID is carried over so the manager sees the same
        /// value StoredQuery tested.
        /// </summary>
        XDSbStoredQueryFilter getXDSbStoredQueryFilter(StoredQueryFilter e)
        {
            XDSbStoredQueryFilter ret = new XDSbStoredQueryFilter();

            ret.XDSDocumentEntryPatientId = new PatientIdentifier();
            ret.XDSDocumentEntryPatientId.ID = e.XDSDocumentEntryPatientId.ID;
            ret.XDSDocumentEntryPatientId.IDAssigningAuthority.UniversalID = e.XDSDocumentEntryPatientId.AuthorityDomainId;

            ret.XDSDocumentEntryCreationTimeFrom = e.XDSDocumentEntryCreationTimeFrom;
            ret.XDSDocumentEntryCreationTimeTo = e.XDSDocumentEntryCreationTimeTo;

            // Each value is appended as a single element, so the gateway list built here never has
            // more than one code per criterion.
            ret.XDSDocumentEntryHealthcareFacilityTypeCode.Add(e.XDSDocumentEntryHealthcareFacilityTypeCode);
            ret.XDSDocumentEntryTypeCode.Add(e.XDSDocumentEntryTypeCode);
            ret.XDSDocumentEntryPracticeSettingCode.Add(e.XDSDocumentEntryPracticeSettingCode);
            ret.XDSDocumentEntryClassCode.Add(e.XDSDocumentEntryClassCode);
            ret.XDSDocumentEntryEventCodeList.Add(e.XDSDocumentEntryEventCodeList);
            ret.XDSDocumentEntryConfidentialityCode.Add(e.XDSDocumentEntryConfidentialityCode);
            ret.XDSDocumentEntryFormatCode.Add(e.XDSDocumentEntryFormatCode);

            ret.XDSDocumentEntryEntryUUID = e.XDSDocumentEntryEntryUUID;

            return ret;
        }

        /// <summary>
        /// Shared setup for the XDSb, MCI and user managers: web-service and security endpoints,
        /// the security token from conf, and this instance's log settings. It takes the base type,
        /// so any manager derived from BrisaRexClientBase can be passed in.
        /// </summary>
        void doBasicConfig(BrisaRexClientBase Client)
        {
            Client.WebServiceEndpoint.Url = conf.WSUrl;
            Client.WebServiceEndpoint.Version = conf.Version;
            Client.WebServiceEndpoint.SendTimeout = conf.SecurityTimeout;

            Client.SecurityEndpoint.Url = conf.SecurityUrl;
            Client.SecurityEndpoint.Version = conf.SecurityVersion;
            Client.SecurityEndpoint.SendTimeout = conf.SecurityTimeout;

            // The token comes from conf, not from an earlier SAMLIssue result, so a manager uses
            // whatever token the configuration holds at build time.
            Client.SecurityToken = conf.SecurityToken;

            Client.LogLevel_File = this.LogLevel_File;
            Client.LogLevel_Database = this.LogLevel_Database;
            Client.LogConnectionString = this.logConnectionstring;
        }

        /// <summary>
        /// Static mirror pair used by the document conversions; both copy the same seven fields, so
        /// they must change together when author fields change.
        /// </summary>
        internal static XDSbAuthor CoreAuthor_To_XDSbAuthor(Core.AuthorIdentifier source)
        {
            XDSbAuthor ret = new XDSbAuthor();
            ret.authorInstitution = source.authorInstitution;
            ret.authorRole = source.authorRole;
            ret.authorSpecialty = source.authorSpecialty;

            ret.DomainId = source.DomainId;
            ret.FamilyName = source.FamilyName;
            ret.GivenName = source.GivenName;
            ret.Id = source.Id;
            return ret;
        }
        internal static Core.AuthorIdentifier XDSbAuthor_To_CoreAuthor(XDSbAuthor source)
        {
            Core.AuthorIdentifier ret = new Core.AuthorIdentifier();
            ret.authorInstitution = source.authorInstitution;
            ret.authorRole = source.authorRole;
            ret.authorSpecialty = source.authorSpecialty;

            ret.DomainId = source.DomainId;
            ret.FamilyName = source.FamilyName;
            ret.GivenName = source.GivenName;
            ret.Id = source.Id;
            return ret;
        }



        /// <summary>
        /// The MCI manager gets the same shared setup as the XDSb manager.
        /// </summary>
        X1V1MCIManager getMCIManager()
        {
            X1V1MCIManager ret = new X1V1MCIManager();
            doBasicConfig(ret);
            return ret;
        }

        /// <summary>
        /// Creates, uses and disposes one MCI manager for this single request.
        /// </summary>
        [Obsolete("Usare X1V1MCIManager.RetrieveMultipleValueSets")]
        public X1V1MCIConceptList MCIManager_RetrieveMultipleValueSets(X1V1MCIDescribedValueSet describedValueSet)
        {
            using (X1V1MCIManager c = getMCIManager())
            {
                return c.RetrieveMultipleValueSets(describedValueSet);
            }
        }



        /// <summary>
        /// The user manager gets the same shared setup through doBasicConfig.
        /// </summary>
        X1V1UserManager getUserManager()
        {
            X1V1UserManager ret = new X1V1UserManager();
            doBasicConfig(ret);
            return ret;
        }


        [Obsolete("Usare X1V1UserManager.GetUsersByRole")]
        public X1V1UserList UserManager_GetUsersByRole(string RoleValue)
        {
            using (X1V1UserManager c = getUserManager())
            {
                return c.GetUsersByRole(RoleValue);
            }
        }
        [Obsolete("Usare X1V1UserManager.GetUserByDN")]
        public X1V1UserList UserManager_GetUserByDN(string DNValue)
        {
            using (X1V1UserManager c = getUserManager())
            {
                return c.GetUserByDN(DNValue);
            }
        }
        [Obsolete("Usare X1V1UserManager.GetUsersByFilter")]
        public X1V1UserList UserManager_GetUsersByFilter(List<string> FilterValues)
        {
            using (X1V1UserManager c = getUserManager())
            {
                return c.GetUsersByFilter(FilterValues);
            }
        }
        [Obsolete("Usare X1V1UserManager.GetRoles")]
        public X1V1RoleList UserManager_GetRoles()
        {
            using (X1V1UserManager c = getUserManager())
            {
                return c.GetRoles();
            }
        }
        /// <summary>
        /// True is returned whenever ChangePassword comes back without throwing; an exception from
        /// the manager propagates after the using block has disposed the manager.
        /// </summary>
        [Obsolete("Usare X1V1UserManager.ChangePassword")]
        public bool UserManager_ChangePassword(string DistinguishedName, string OldPassword, string NewPassword)
        {
            using (X1V1UserManager c = getUserManager())
            {
                c.ChangePassword(DistinguishedName, OldPassword, NewPassword);

            }
            return true;
        }



        /// <summary>
        /// Does not go through doBasicConfig: the web-service endpoint is cloned from a dedicated
        /// MPI endpoint in conf, and MPI-specific sending facility, required fields and namespace
        /// ids are set. Security and log settings are copied the same way doBasicConfig copies
        /// them.
        /// </summary>
        X1V1MPIManager getMPIManager()
        {
            X1V1MPIManager ret = new X1V1MPIManager();
            ret.SendingFacility = conf.MPIManager_SendingFacility;
            ret.RequiredFields = conf.MPIManager_RequiredFields;

            ret.MPINamespaceID = conf.MPIManager_MPINamespaceID;
            ret.MPIUniversalID = conf.MPIManager_MPIUniversalID;

            // Cloning takes every endpoint setting from the MPI entry in conf, unlike the managers
            // set up through doBasicConfig, which take only URL, version and timeout.
            ret.WebServiceEndpoint.Clone(conf.MPIManager_Endpoint);

            ret.SecurityEndpoint.Url = conf.SecurityUrl;
            ret.SecurityEndpoint.Version = conf.SecurityVersion;
            ret.SecurityEndpoint.SendTimeout = conf.SecurityTimeout;

            ret.SecurityToken = conf.SecurityToken;

            ret.LogLevel_File = this.LogLevel_File;
            ret.LogLevel_Database = this.LogLevel_Database;
            ret.LogConnectionString = this.logConnectionstring;

            return ret;
        }

        [Obsolete("Usare X1V1MPIManager.FindPatients")]
        public X1V1MPIPatientList MPIManager_FindPatients(X1V1MPIPatientQueryFilter SearchFilter)
        {
            // Forwards with MaxResults set to 0.
            return this.MPIManager_FindPatients(SearchFilter, 0);
        }
        [Obsolete("Usare X1V1MPIManager.FindPatients")]
        public X1V1MPIPatientList MPIManager_FindPatients(X1V1MPIPatientQueryFilter SearchFilter, int MaxResults)
        {
            using (X1V1MPIManager c = getMPIManager())
            {
                return c.FindPatients(SearchFilter, MaxResults);
            }
        }

        /// <summary>
        /// Returns the manager's nullable id unchanged.
        /// </summary>
        [Obsolete("Usare X1V1MPIManager.InsertPatient")]
        public long? MPIManager_InsertPatient(X1V1MPIPatient Pat)
        {
            using (X1V1MPIManager c = getMPIManager())
            {
                return c.InsertPatient(Pat);
            }
        }


        [Obsolete("Usare X1V1MPIManager.UpdatePatient")]
        public void MPIManager_UpdatePatient(X1V1MPIPatient Pat)
        {
            using (X1V1MPIManager c = getMPIManager())
            {
                c.UpdatePatient(Pat);
            }
        }



        /// <summary>
        /// Builds a patient manager with its own service URL and timeout, local and dictionary
        /// connection strings, access strategy, actor and sender codes, and ModifyUser and
        /// ModifySource values; security and logging match the other factories. Being internal, it
        /// lets other classes in the assembly get the same configured manager.
        /// </summary>
        internal X1V1PatientManager PatientMgrCloneConfig()
        {
            X1V1PatientManager ret = new X1V1PatientManager();

            ret.WebServiceEndpoint.Url = conf.PatientManager_ServiceEndPoint;
            // SOAP 1.1 is fixed here regardless of conf.Version, which the managers set up by
            // doBasicConfig use instead.
            ret.WebServiceEndpoint.Version = SoapVersion.SOAP11;
            ret.WebServiceEndpoint.SendTimeout = conf.PatientManager_ServiceTimeout;

            ret.LocalDbConnectionString = conf.PatientManager_LocalDbConnectionString;
            ret.CurrentAccessStrategy = conf.PatientManager_CurrentAccessStrategy;
            ret.DictionariesConnectionString = conf.PatientManager_DictionariesConnectionString;

            ret.IiaActorCode = conf.PatientManager_IiaActorCode;
            ret.AslSenderCode = conf.PatientManager_AslSenderCode;

            ret.ModifyUser = conf.PatientManager_User;
            ret.ModifySource = conf.PatientManager_Source;

            ret.SecurityEndpoint.Url = conf.SecurityUrl;
            ret.SecurityEndpoint.Version = conf.SecurityVersion;
            ret.SecurityEndpoint.SendTimeout = conf.SecurityTimeout;

            ret.SecurityToken = conf.SecurityToken;

            ret.LogLevel_File = this.LogLevel_File;
            ret.LogLevel_Database = this.LogLevel_Database;
            ret.LogConnectionString = this.logConnectionstring;

            return ret;
        }

        /// <summary>
        /// Defaults the additional-info mask to None.
        /// </summary>
        [Obsolete("Usare X1V1PatientManager.FindPatients(X1V1PatientQueryFilter filter, ...)")]
        public X1V1PatientList PatientManager_FindPatients(string command)
        {
            return PatientManager_FindPatients(command, PatientManager_AdditionalInfo.None);
        }
        /// <summary>
        /// The command string is passed to the manager unchanged, together with the caller's mask.
        /// </summary>
        [Obsolete("Usare X1V1PatientManager.FindPatients(X1V1PatientQueryFilter filter, ...)")]
        public X1V1PatientList PatientManager_FindPatients(string command, PatientManager_AdditionalInfo AdditionalInfoMask)
        {
            using (X1V1PatientManager ret = PatientMgrCloneConfig())
            {
                return ret.FindPatients(command, AdditionalInfoMask);
            }
        }

        /// <summary>
        /// Each id lookup opens its own patient manager, so converting an id persona to an id
        /// master and back uses two separate instances.
        /// </summary>
        [Obsolete("Usare X1V1PatientManager.GetIdMasterFromIdPersona(...)")]
        public string PatientManager_GetIdMasterFromIdPersona(long idPersona)
        {
            using (X1V1PatientManager ret = PatientMgrCloneConfig())
            {
                return ret.GetIdMasterFromIdPersona(idPersona);
            }
        }


        [Obsolete("Usare X1V1PatientManager.GetIdRegionalePersonaFromIdPersona(...)")]
        public string PatientManager_GetIdRegionalePersonaFromIdPersona(long idPersona)
        {
            using (X1V1PatientManager ret = PatientMgrCloneConfig())
            {
                return ret.GetIdRegionalePersonaFromIdPersona(idPersona);
            }
        }


        [Obsolete("Usare X1V1PatientManager.GetIdPersonaFromIdMaster(...)")]
        public long? PatientManager_GetIdPersonaFromIdMaster(string idMaster)
        {
            using (X1V1PatientManager ret = PatientMgrCloneConfig())
            {
                return ret.GetIdPersonaFromIdMaster(idMaster);
            }
        }


        [Obsolete("Usare X1V1PatientManager.GetIdPersonaFromIdRegionalePersona(...)")]
        public long? PatientManager_GetIdPersonaFromIdRegionalePersona(string idRegionalePersona)
        {
            using (X1V1PatientManager ret = PatientMgrCloneConfig())
            {
                return ret.GetIdPersonaFromIdRegionalePersona(idRegionalePersona);
            }
        }


        /// <summary>
        /// Returns the manager's nullable id unchanged.
        /// </summary>
        [Obsolete("Usare X1V1PatientManager.InsertPatient(...)")]
        public long? PatientManager_InsertPatient(X1V1Patient patient)
        {
            using (X1V1PatientManager ret = PatientMgrCloneConfig())
            {
                return ret.InsertPatient(patient);
            }
        }


        [Obsolete("Usare X1V1PatientManager.UpdatePatient(...)")]
        public void PatientManager_UpdatePatient(X1V1Patient patient)
        {
            using (X1V1PatientManager ret = PatientMgrCloneConfig())
            {
                ret.UpdatePatient(patient);
            }
        }
    }


    /// <summary>
    /// Single-value query shape, consumed only by StoredQuery through getXDSbStoredQueryFilter.
    /// </summary>
    [Obsolete("Passare alla nuova classe filtro completa: XDSbStoredQueryFilter e alle funzionalità di X1V1XDSbManager")]
    public class StoredQueryFilter
    {
        /// <summary>
        /// Created non-null by the constructor because getXDSbStoredQueryFilter reads its ID and
        /// AuthorityDomainId without a check; setting it to null makes StoredQuery throw.
        /// </summary>
        public Core.PatientIdentifier XDSDocumentEntryPatientId;
        public string XDSDocumentEntryAuthorPerson;
        /// <summary>
        /// Both bounds default to DateTime.MinValue and are copied to the gateway filter unchanged.
        /// </summary>
        public DateTime XDSDocumentEntryCreationTimeFrom;
        public DateTime XDSDocumentEntryCreationTimeTo;
        public string XDSDocumentEntryHealthcareFacilityTypeCode;
        public string XDSDocumentEntryClassCode;
        public string XDSDocumentEntryTypeCode;
        public string XDSDocumentEntryPracticeSettingCode;
        public string XDSDocumentEntryEventCodeList;
        public string XDSDocumentEntryConfidentialityCode;
        public string XDSDocumentEntryFormatCode;

        /// <summary>
        /// A non-empty value makes StoredQuery call GetDocuments instead of FindDocuments.
        /// </summary>
        public string XDSDocumentEntryEntryUUID;

        /// <summary>
        /// Every string starts as string.Empty, so the IsNullOrEmpty test in StoredQuery sends a
        /// default filter to FindDocuments.
        /// </summary>
        public StoredQueryFilter()
        {

            XDSDocumentEntryPatientId = new Core.PatientIdentifier();
            XDSDocumentEntryCreationTimeFrom = DateTime.MinValue;
            XDSDocumentEntryCreationTimeTo = DateTime.MinValue;
            XDSDocumentEntryAuthorPerson = String.Empty;
            XDSDocumentEntryHealthcareFacilityTypeCode = string.Empty;
            XDSDocumentEntryClassCode = string.Empty;
            XDSDocumentEntryTypeCode = string.Empty;
            XDSDocumentEntryPracticeSettingCode = string.Empty;
            XDSDocumentEntryEventCodeList = string.Empty;
            XDSDocumentEntryConfidentialityCode = string.Empty;
            XDSDocumentEntryFormatCode = string.Empty;
            XDSDocumentEntryEntryUUID = string.Empty;
        }
    }
}
