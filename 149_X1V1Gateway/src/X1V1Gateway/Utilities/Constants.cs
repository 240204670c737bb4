// Missing from the part: the API codes, setting names and ebRIM element names the connection gateway and
// X1V1GatewayUtils use. Written from their callers: an API code is the code name of the gateway call
// (as the literal "DOPATIENTDOCUMENTQUERY" the gateway passes beside Constants.APICODE_DOPATIENTDOCUMENTQUERY),
// and it is also the suffix of its Ws_Endpoint_/Ws_Timeout_/... settings.
namespace X1V1Gateway.Utilities
{
    public static class Constants
    {
        public const string APICODE_INIT = "INIT";
        public const string APICODE_DOLOGIN = "DOLOGIN";
        public const string APICODE_DOREQUESTSECURITYTOKEN = "DOREQUESTSECURITYTOKEN";
        public const string APICODE_DOPIXPDQSEARCH = "DOPIXPDQSEARCH";
        public const string APICODE_DOPATIENTDOCUMENTQUERY = "DOPATIENTDOCUMENTQUERY";
        public const string APICODE_DOPATIENTDOCUMENTQUERYFRAZIONATA = "DOPATIENTDOCUMENTQUERYFRAZIONATA";
        public const string APICODE_DODOCUMENTEXISTSQUERY = "DODOCUMENTEXISTSQUERY";
        public const string APICODE_DOGETREFERRALOFFERDOCUMENT = "DOGETREFERRALOFFERDOCUMENT";
        public const string APICODE_DONOTIFICATIONLISTQUERY = "DONOTIFICATIONLISTQUERY";
        public const string APICODE_DONOTIFICATIONLISTQUERYNAV = "DONOTIFICATIONLISTQUERYNAV";
        public const string APICODE_DOMAILMESSAGEREMOVE = "DOMAILMESSAGEREMOVE";
        public const string APICODE_REGISTRYSTOREDQUERY = "REGISTRYSTOREDQUERY";
        // Settings shared by all calls (read as GetX1V1Resource(APICODE_GENERICAPIKEY, name, ...)).
        public const string APICODE_GENERICAPIKEY = "GENERICAPIKEY";
        public const string APIKEY_USEEMAILCONNECTION = "USEEMAILCONNECTION";
        public const string PARAMCODE_MAILSETMODEL = "MAILSETMODEL";
        public const string PARAMCODE_DSUBSETMODEL = "DSUBSETMODEL";
        public const string PARAMVALUE_EDM2FROMHAVERSION = "EDM2FROMHAVERSION";
        public const string PARAMVALUE_ADDTOPULLPOINT = "ADDTOPULLPOINT";
        // Namespace of the e2e OperationResult the gateway answers with on a security warning.
        public const string E2EX01E = "urn:e2e:E2EX01E";
        // ebRIM 3.0 element names
        public const string NAME = "Name";
        public const string DESCRIPTION = "Description";
        public const string LOCALIZEDSTRING = "LocalizedString";
        public const string VALUELISTE = "ValueList";
    }
}
