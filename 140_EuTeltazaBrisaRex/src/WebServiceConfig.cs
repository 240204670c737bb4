/*
 * Holds the settings for SOAP web service calls: endpoint, SOAP version and timeout for the main
 * service and for an optional security service, plus options read by the patient and MPI managers.
 * Security is not a separate switch; it follows from whether a security token has been assigned.
 * The constructor fills only the timeouts, the patient access strategy and the required-fields
 * object. The remaining strings stay null and the SOAP versions keep their enum's default value.
 */
using System;

namespace Eu.Teltaza.BrisaRex
{
    public class WebServiceConfig
    {
        #region public fields
        public SoapVersion Version;
        public string WSUrl;
        public int SendTimeout;
        /// <summary>
        /// Backing store of SecurityToken. Code in the same assembly may set it directly, with the
        /// same effect on UseSecurityFlag.
        /// </summary>
        internal DalbenoSecurityToken securityToken;

        public string SecurityUrl;
        public SoapVersion SecurityVersion;
        public int SecurityTimeout;
        #endregion

        #region properties
        public DalbenoSecurityToken SecurityToken
        {
            get { return securityToken; }
            set { securityToken = value; }
        }
        internal Boolean UseSecurityFlag
        {
            // True exactly when a token is present, so assigning null through either the field or
            // the property turns security off.
            get { return SecurityToken != null; }
        }
        #endregion

        #region constructor
        public WebServiceConfig()
        {
            // Defaults are 10000 for the patient service and 60000 for both send and security
            // calls. Callers override them by assigning the public fields.
            PatientManager_ServiceTimeout = 10000;
            SendTimeout = 60000;
            SecurityTimeout = 60000;
            // The patient manager starts with X1V1ThenLocalDatabase. Assigning another value
            // through the property replaces it for every later read.
            PatientManager_CurrentAccessStrategy = PatientManager_AccessStrategy.X1V1ThenLocalDatabase;
            // A fresh flags object, so MPIManager_RequiredFields is not null unless a caller sets
            // it to null.
            MPIManager_RequiredFields = new X1V1PatientRequiredFlags();
        }
        #endregion

        #region PatientManager config
        // NB. Le proprietà e i campi relativi al PatientManager vengono usati dal Patient Manager, anche se potrebbero essere definiti altrove
        public int PatientManager_ServiceTimeout;

        private PatientManager_AccessStrategy PatientManager_CurrentAccessStrategy_;
        public PatientManager_AccessStrategy PatientManager_CurrentAccessStrategy
        {
            get { return PatientManager_CurrentAccessStrategy_; }
            set { PatientManager_CurrentAccessStrategy_ = value; }
        }

        private string PatientManager_ServiceEndPoint_;
        public string PatientManager_ServiceEndPoint
        {
            get { return PatientManager_ServiceEndPoint_; }
            set { PatientManager_ServiceEndPoint_ = value; }
        }

        /// <summary>
        /// A plain field with no default, like PatientManager_User and PatientManager_Source below.
        /// All three stay null until assigned.
        /// </summary>
        public string PatientManager_LocalDbConnectionString;

        private string PatientManager_DictionariesConnectionString_;
        public string PatientManager_DictionariesConnectionString
        {
            get { return PatientManager_DictionariesConnectionString_; }
            set { PatientManager_DictionariesConnectionString_ = value; }
        }

        private string PatientManager_IiaActorCode_;
        public string PatientManager_IiaActorCode
        {
            get { return PatientManager_IiaActorCode_; }
            set { PatientManager_IiaActorCode_ = value; }
        }
        private string PatientManager_AslSenderCode_;
        public string PatientManager_AslSenderCode
        {
            get { return PatientManager_AslSenderCode_; }
            set { PatientManager_AslSenderCode_ = value; }
        }

        public string PatientManager_User;
        public string PatientManager_Source;
        #endregion

        #region MPIManager
        /// <summary>
        /// Backing field of MPIManager_SendingFacility. The setter stores any value as is, so the
        /// format and length in the property's summary are not checked here.
        /// </summary>
        private string MPIManager_SendingFacility_;
        /// <summary>
        /// SX2.8 Sending Facility
        /// Format  HD
        /// Max len 180
        /// </summary>
        public string MPIManager_SendingFacility
        {
            get { return MPIManager_SendingFacility_; }
            set { MPIManager_SendingFacility_ = value; }
        }

        private EndpointConfiguration MPIManager_Endpoint_;
        public EndpointConfiguration MPIManager_Endpoint
        {
            get { return MPIManager_Endpoint_; }
            set { MPIManager_Endpoint_ = value; }
        }

        private X1V1PatientRequiredFlags MPIManager_RequiredFields_;
        public X1V1PatientRequiredFlags MPIManager_RequiredFields
        {
            get { return MPIManager_RequiredFields_; }
            set { MPIManager_RequiredFields_ = value; }
        }

        private string MPIManager_MPINamespaceID_;
        public string MPIManager_MPINamespaceID
        {
            get { return MPIManager_MPINamespaceID_; }
            set { MPIManager_MPINamespaceID_ = value; }
        }

        private string MPIManager_MPIUniversalID_;
        public string MPIManager_MPIUniversalID
        {
            get { return MPIManager_MPIUniversalID_; }
            set { MPIManager_MPIUniversalID_ = value; }
        }


        #endregion
    }
}
