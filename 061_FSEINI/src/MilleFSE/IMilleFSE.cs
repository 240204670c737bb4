/*
 * Declares validation and publication operations on a cda string. Each reports success as a bool,
 * with errorMessage and a Severity as out values.
 */
using SoapManager;
using System.ServiceModel;

namespace MilleFSE
{
    public interface IMilleFSE
    {
        /// <summary>
        /// The cda-only variants return base64Pdf, while the Pdf variants take pdfByteArray and
        /// return no PDF.
        /// </summary>
        bool Validate(string cda, out string base64Pdf, out string workflowInstanceId, out string errorMessage, out Severity errorSeverity);

        bool ValidatePdf(byte[] pdfByteArray, string cda, out string workflowInstanceId, out string errorMessage, out Severity errorSeverity);

        bool ValidateAndPublish(string cda, string visibility, bool isSSN, out string base64Pdf, out string workflowInstanceId, out string errorMessage, out Severity errorSeverity);

        bool ValidateAndPublishPdf(byte[] pdfByteArray, string visibility, bool isSSN, string cda, out string workflowInstanceId, out string errorMessage, out Severity errorSeverity);

        /// <summary>
        /// Replace variants target an existing entry through entryUUIDToUpdate and
        /// uniqueIdToUpdate.
        /// </summary>
        bool ValidateAndReplace(string cda, string visibility, bool isSSN, string entryUUIDToUpdate, string uniqueIdToUpdate, out string base64Pdf, out string workflowInstanceId, out string errorMessage, out Severity errorSeverity);

        bool ValidateAndReplacePdf(byte[] pdfByteArray, string visibility, bool isSSN, string entryUUIDToUpdate, string uniqueIdToUpdate, string cda, out string workflowInstanceId, out string errorMessage, out Severity errorSeverity);

        /// <summary>
        /// UpdateMetadata and Delete take patientCf instead of a cda and use the same pair of
        /// target identifiers.
        /// </summary>
        bool UpdateMetadata(string patientCf, string visibility, bool isSSN, string versionInfo, string classCode, string typeCode, string entryUUIDToUpdate, string uniqueIdToUpdate, out string errorMessage, out Severity errorSeverity);

        bool Delete(string patientCf, string entryUUIDToUpdate, string uniqueIdToUpdate, out string errorMessage, out Severity errorSeverity);
        
    }

}
