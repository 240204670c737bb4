// Missing from this part: the SDK's enumerations and the LogFunction delegate. Taken from the renamed copy
// of this SDK in 140_EuTeltazaBrisaRex/BrisaRex.cs, with the members this version's callers name
// (HL7Version, PatientManager_MMGCodeType, DSUBTopicExpression, MetadataUpdateOperation and the added
// members are written from their callers).
using System;

namespace Eu.Teltaza.X1V1Gateway
{
    #region ENUMERATORI
    [Serializable]
    public enum LoggingLevel
    {
        Trace = 10,
        Info = 20,
        Warn = 30,
        Error = 40,
        Fatal = 50,
        // Only the checks' outcome (controls) is logged.
        CONTROLSONLY = 55,
        Off = 60
    }

    internal enum PatientManager_LogTableRecordStatus
    {
        NULL,
        Ok_Sent,
        Ok_Received,
        Ok_DoNotSend,
        Error_Connection,
        Error_MaxAttemptsReached,
        Error_X1V1
    }

    [Serializable]
    public enum PatientManager_AccessStrategy
    {
        X1V1ThenLocalDatabase,
        LocalDatabaseThenX1V1,
        X1V1Only
    }

    [Serializable]
    public enum SoapVersion
    {
        SOAP11,
        SOAP12
    }

    [Serializable]
    public enum SAMLVersion
    {
        SAML11,
        SAML20
    }

    internal enum PatientManager_OperationType
    {
        Select,
        Insert,
        Update,
        Merge
    }

    [Serializable]
    public enum XDSbStatus
    {
        Submitted,
        Approved,
        Deprecated
    }

    [Serializable]
    public enum PatientManager_AdditionalInfo
    {
        None = 0x00, ComuneNascita = 0x01, ComuneResidenza = 0x02, ComuneDomicilio = 0x04, Nazionalita = 0x08, ASLResidenza = 0x10, ASLAssistenza = 0x20, MedicoMMGAssistenza = 0x40, EsenzioniDiagnosi = 0x080, All = -1
    };

    // Which code of the patient's GP (MMG) the HL7 parser reads: the regional code or the internal one.
    public enum PatientManager_MMGCodeType
    {
        CodiceRegionale,
        CodiceInterno
    }

    public enum HL7Version
    {
        HL7v23,
        HL7v25
    }

    internal enum PatientManager_PatientIdentifierType
    {
        IdPersona,
        TesseraSanitaria,
        CodiceFiscale
    }

    internal enum PatientManager_ConvertibleIdentifierType
    {
        IdPersona,
        IdMaster,
        IdRegionalePersona
    }

    [Serializable]
    public enum ExceptionOrigin
    {
        Internal = 0,
        X1V1 = 1,
        Client = 2,
        Unknown = 3,
        // The security token service (STS) refused or failed the request.
        Security = 4
    }

    [Serializable]
    public enum ExceptionLevel
    {
        Information = 0,
        Warning = 1,
        Error = 2
    }

    internal enum LdapResponseOption
    {
        properties,
        onlyDn
    }

    internal enum LdapQueryName
    {
        GetAllRoles,
        GetUsersByRole,
        GetUsersByDN,
        GetUsersByFilter
    }

    internal enum LdapQueryParameter
    {
        RoleDistinguishedName = 0,
        UserDistinguishedName = 1,
        GenericParameter = 2
    }

    [Serializable]
    public enum XDSbQueryReturnType
    {
        LeafClass,
        ObjectRef
    }

    [Serializable]
    public enum XDSbAssociationType
    {
        HasMember,
        RPLC,
        APND,
        UpdateAvailabilityStatus,
        SubmitAssociation,
        NONE
    }

    // The topic a DSUB subscription listens to.
    public enum DSUBTopicExpression
    {
        Plain,
        MinimalDocumentEntry,
        FullDocumentEntry,
        SDREventStream
    }

    // The kind of XDS.b metadata update a submission carries.
    public enum MetadataUpdateOperation
    {
        MetadataUpdate,
        StatusUpdate,
        SubmitAssociation
    }

    #endregion

    #region delegates

    public delegate void LogFunction(string Message, string Category, string FunctionContext, LoggingLevel Level, string[] MoreParams);

    #endregion
}
