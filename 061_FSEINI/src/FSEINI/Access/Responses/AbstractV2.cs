namespace FSEINI.Access.Responses
{
    using Models;
    using System.Collections.Generic;

    /// <summary>
    /// Common outcome fields shared by every gateway response type below; all are null until set by
    /// the caller that fills the response.
    /// </summary>
    public class BaseResponseData
    {
        #region Properties

        /// <summary>
        /// Response Code
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Response message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Response warning message
        /// </summary>
        public string Warning { get; set; }

        /// <summary>
        /// Response error message
        /// </summary>
        public string Error { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// Adds no fields; the outcome of a consents report is carried only by the base code, message,
    /// warning and error.
    /// </summary>
    public class ConsentsReportResponseData : BaseResponseData
    {
        #region Methods

        public ConsentsReportResponseData() : base()
        {
            
        }
        #endregion Methods
    }

    /// <summary>
    /// Consents stays null unless the response filler assigns it, so readers must check it before
    /// use.
    /// </summary>
    public class ConsentsStatusResponseData : BaseResponseData
    {
        #region Properties

        /// <summary>
        /// String containing patient's tax code
        /// </summary>
        public string PatientFiscalCode { get; set; }

        /// <summary>
        /// String containing patient's legal guardians tax codes
        /// </summary>
        public List<string> LegalGuardianFiscalCodes { get; set; }

        /// <summary>
        /// String containing information document's identifier
        /// </summary>
        public string InformativeDocumentId { get; set; }

        /// <summary>
        /// String containing the latest informative document id
        /// </summary>
        public string LatestInformativeDocumentId { get; set; }

        /// <summary>
        /// Object containing the patient's FSE status
        /// </summary>
        public Consents Consents { get; set; }

        #endregion Properties

        #region Methods

        public ConsentsStatusResponseData() : base()
        {
            
        }
        #endregion Methods
    }

    /// <summary>
    /// Content, Attachment and Cda hold base64 text, so callers decode them before use; attachments
    /// are split on CRLF.
    /// </summary>
    public class DocumentRetrivalResponseData : BaseResponseData
    {
        #region Properties

        /// <summary>
        /// A String containing the MIME type of the document in the content field
        /// </summary>
        public string MimeType { get; set; }
        
        /// <summary>
        /// A base64 string containing the CDA Document.
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// A string containing each attachments encoded in base64 string separated with a newline. ( "\r\n" )
        /// </summary>
        public string Attachment { get; set; }

        /// <summary>
        /// A String containing the MIME type of the attachment in the attachment field
        /// </summary>
        public string AttachmentMimeType { get; set; }

        /// <summary>
        /// The semantically-enriched CDA Document
        /// This field contains an Hl7 CDA Document in base64 format.
        /// </summary>
        public string Cda { get; set; }

        /// <summary>
        /// Document Id
        /// </summary>
        public string DocumentId { get; set; }

        /// <summary>
        /// Repository Id
        /// </summary>
        public string RepositoryId { get; set; }

        /// <summary>
        /// OID of the Regional Health system that stores the document
        /// </summary>
        public string OrganizationId { get; set; }

        #endregion Properties

        #region Methods

        public DocumentRetrivalResponseData() : base()
        {
            
        }
        #endregion Methods
    }

    /// <summary>
    /// The search result list is created empty here, so a search with no hits gives an empty list
    /// rather than null.
    /// </summary>
    public class DocumentsSearchResponseData : BaseResponseData
    {
        #region Properties

        /// <summary>
        /// The documents searched info
        /// </summary>
        public List<DocumentInfo> DocumentsInfo { get; set; }

        #endregion

        public DocumentsSearchResponseData() : base()
        {
            // Created up front so callers can add to or enumerate the list without a null check.
            DocumentsInfo = new List<DocumentInfo>();
        }
    }

    /// <summary>
    /// ReadConsent defaults to false, so an unfilled response reads as no consent to read.
    /// </summary>
    public class FseStatusResponseData : BaseResponseData
    {
        #region Properties

        /// <summary>
        /// True if the FSE is readable
        /// </summary>
        public bool ReadConsent { get; set; }

        /// <summary>
        /// Uniqueid of the summary document
        /// </summary>
        public string DocumentIDPSS { get; set; }

        /// <summary>
        /// RepositoryUniqueId of the summary document
        /// </summary>
        public string RepositoryIDPSS { get; set; }

        #endregion Properties

        #region Methods
        
        public FseStatusResponseData() : base()
        {
            
        }
        #endregion Methods
    }

    /// <summary>
    /// Document and Module are kept as strings with separate MIME types, since their encoding
    /// depends on those types.
    /// </summary>
    public class InformativeDocumentRetrivalResponseData : BaseResponseData
    {
        #region Properties

        /// <summary>
        /// Unique document's id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Document's MIME type
        /// </summary>
        public string DocumentMimeType { get; set; }

        /// <summary>
        /// Information document's contents
        /// </summary>
        public string Document { get; set; }

        /// <summary>
        /// Module's MIME type
        /// </summary>
        public string ModuleMimeType { get; set; }

        /// <summary>
        /// Module's contents
        /// </summary>
        public string Module { get; set; }

        #endregion
        #region Methods

        public InformativeDocumentRetrivalResponseData() : base()
        {
            
        }
        #endregion Methods
    }

    /// <summary>
    /// Carries only the base outcome fields.
    /// </summary>
    public class MetadataReportOutcomeResponseData : BaseResponseData
    {
        #region Methods

        public MetadataReportOutcomeResponseData() : base()
        {
            
        }
        #endregion Methods
    }

    /// <summary>
    /// Carries only the base outcome fields.
    /// </summary>
    public class MetadataReportResponseData : BaseResponseData
    {
        #region Methods

        public MetadataReportResponseData() : base()
        {
            
        }
        #endregion Methods
    }
}
