using It.Eim.Logging;
using OpenPop.Mime;
using OpenPop.Pop3;
using System;
using System.Data.SqlClient;
using Eu.Teltaza.X1V1Gateway.DAL;

namespace Eu.Teltaza.BrisaRex
{
    #region ENUMERATORI
    [Serializable]
    public enum LoggingLevel
    {
        /// <summary>
        /// The values are spaced ten apart and ordered by severity, so a level can be compared
        /// numerically against a threshold. Off is the highest, so a threshold set to Off lets
        /// nothing through.
        /// </summary>
        Trace = 10,
        Info = 20,
        Warn = 30,
        Error = 40,
        Fatal = 50,
        Off = 60
    }

    internal enum PatientManager_LogTableRecordStatus
    {
        /// <summary>
        /// The first member is NULL, so a default or uninitialized status reads as NULL rather than
        /// as one of the outcomes.
        /// </summary>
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
        /// <summary>
        /// Accede a X1V per ottenere i dati aggiornati e chiama PatientManager_Update per aggiornare il db locale
        /// In caso di errore di comunicazione con X1V restituisce i dati contenuti nel db locale 
        /// </summary>
        X1V1ThenLocalDatabase,

        /// <summary>
        /// Accede al database locale;
        /// Se i dati non vengono trovati contatta X1V e aggiorna il database locale
        /// </summary>
        LocalDatabaseThenX1V1,
        
        /// <summary>
        /// Va direttamente a prendere i dati in x1v, puo essere utilizzato per ottenere gli ID per tutti i tipi di rivalidazione
        /// </summary>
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
        Update
    }

    [Serializable]
    public enum XDSbStatus
    {
        Submitted,
        Approved,
        Deprecated
    }

    public struct Property
    {
        public string value;
        public string description;
    }

    [Serializable]
    public enum PatientManager_AdditionalInfo
    {
        //1       2       3       4           5           6       7          8          
        None = 0x00, ComuneNascita = 0x01, ComuneResidenza = 0x02, ComuneDomicilio = 0x04, Nazionalita = 0x08, AslResidenza = 0x10, AslAssistenza = 0x20, Medico = 0x40, EsenzioniDiagnosi = 0x080, All = -1
    };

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
        /// <summary>
        /// These values are fixed explicitly, so a serialized or stored value keeps its meaning
        /// only as long as the numbers are not renumbered.
        /// </summary>
        Internal = 0,
        X1V1 = 1,
        Client = 2,
        Unknown = 3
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
        /// <summary>
        /// These values are fixed explicitly at 0 to 2, which lets them be used as positions in a
        /// parameter list.
        /// </summary>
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
        APND
    }

    #endregion

    #region delegates

    /// <summary>
    /// MoreParams carries any extra values beyond the fixed arguments and may be empty.
    /// </summary>
    public delegate void LogFunction(string Message, string Category, string FunctionContext, LoggingLevel Level, string[] MoreParams);

    #endregion
}
