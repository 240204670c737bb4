/*
 * Document info response with an old version number, a set id and a unique document identifier,
 * all stored as strings.
 */
namespace RemoteServicesCommons.Responses.FSEINI
{
    public class DocumentInfoResponseData : BaseResponseData
    {
        public string OldVersionNumber { get; set; }
        public string SetId { get; set; }
        public string UniqueDocumentIdentifier { get; set; }
    }
}
