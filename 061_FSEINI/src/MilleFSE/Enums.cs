using System;
using System.Collections.Generic;

namespace MilleFSE
{
    /// <summary>
    /// Actions allowed
    /// </summary>
    public enum ActionIdEnum
    {
        CREATE,
        READ,
        UPDATE,
        DELETE, CREA, DELE, UPDT
    }

    /// <summary>
    /// TYpe of certificate
    /// </summary>
    public enum CertificateTypeEnum
    {
        AUTHENTICATION,
        SIGNATURE,
        PADES
    }

    /// <summary>
    /// Certificate and user status verification type. 
    /// VERIFICA: only token data retrieval
    /// VALIDATION:  is included in service output if and only if <code>serviceEnum = SERVICE.FIND_DOCUMENTS<\code>
    /// </summary>
    public enum ActivityEnum
    {
        /// <summary>
        /// VALIDATION applies only when the service is FIND_DOCUMENTS.
        /// </summary>
        VERIFICA,
        VALIDATION
    }

    /// <summary>
    /// String containing the data format exchanged with the web service. 
    /// The only format allowed is <see cref="HealthDataFormatEnum.CDA"><code>CDA</code></see>.
    /// </summary>
    public enum HealthDataFormatEnum
    {
        /// <summary>
        /// CDA is the only allowed format.
        /// </summary>
        CDA
    }

    /// <summary>
    /// Injection type of documents in HL7 CDA format to be downloaded and be attached to findDocuments responses
    /// </summary>
    public enum InjectionModeEnum
    {
        ATTACHMENT,
        RESOURCE
    }

    /// <summary>
    /// Reason for document access.
    /// Only <see cref="PurposeofUseEnum.CONSENT"/> can be used to access the consent
    /// </summary>
    public enum PurposeofUseEnum
    {
        /// <summary>
        /// Only CONSENT may be used to access the consent.
        /// </summary>
        TREATMENT,
        EMERGENCY,
        PUBEMERGENCY,
        SYSADMIN,
        PERSONAL,
        UPDATE,
        CONSENT,
        ADMINISTRATIVE, AGGDC, EROGAZEROG
    }

    /// <summary>
    /// List of avaible services
    /// </summary>
    public enum ServiceEnum
    {
        /// <summary>
        /// NONE is the default value, so an unset ServiceEnum field means no service was chosen.
        /// </summary>
        NONE,
        VALIDAZIONE,
        PUBBLICAZIONE,
        SOSTITUZIONE,
        ELIMINAZIONE,
        AGGIORNAMENTO_METADATI,
        RECUPERO_STATO_TRANSAZIONE_PER_WORKFLOWINSTANCEID,
        RECUPERO_STATO_TRANSAZIONE_PER_TRACEID,
        FIND_DOCUMENTS,
        RETRIEVE_DOCUMENT,
        GET_FSE_STATUS,
        CreaDocumento,
        SostituisciDocumento,
        AnnullaDocumento
    }

    /// <summary>
    /// Document type enumeration
    /// It is inserted automatically based on High Level Type Document
    /// </summary>
    public enum TipoDocAltoLivEnum
    {
        /// <summary>
        /// Filled in automatically from the high level document type.
        /// </summary>
        SUM
    }

    /// <summary>
    /// Type of token
    /// </summary>
    public enum TokenEnum
    {
        AUTHORIZATION,
        SIGNATURE, Auth, Signature
    }
}
