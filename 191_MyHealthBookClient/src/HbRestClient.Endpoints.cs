// Resource paths and the GET method name that HealthBookClient passes to HbRestClient. No file in
// the repo holds the web API's routes, so each path is written from its constant's name; the
// stand-in in stubs/MyHealthBookApi serves the same paths.
namespace MyHealthBook.Client
{
    public partial class HbRestClient
    {
        public const string HttpMethodGET = "GET";

        public const string LoginEndpoint = "api/login";
        public const string AuthorizeEndpoint = "api/login/authorize";
        public const string UsernamePasswordForgotEndpoint = "api/credentials/forgot";
        public const string PasswordEndpoint = "api/credentials/password";

        public const string PatientListEndpoint = "api/patient/list";
        public const string PatientDetailEndpoint = "api/patient/detail";
        public const string SetPatientEndpoint = "api/patient";
        public const string ZapPatientEndpoint = "api/patient/zap";
        public const string DeactivatePatientEndpoint = "api/patient/deactivate";
        public const string ActivatePatientEndpoint = "api/patient/activate";
        public const string PersonListEndpoint = "api/person/list";
        public const string SetPersonEndpoint = "api/person";
        public const string PersonLightEndpoint = "api/person/light";

        public const string MisureEndpoint = "api/misure";
        public const string SetMeasureAcceptanceEndpoint = "api/misure/accettazione";
        public const string PendingRequestsEndpoint = "api/requests/pending";
        public const string PendingRequestsActionEndpoint = "api/requests/pending/patient";
        public const string GetRequestsEndpoint = "api/requests";
        public const string SetResponseEndpoint = "api/requests/response";

        public const string GetNotificationEndpoint = "api/notification/list";
        public const string SetNotificationEndpoint = "api/notification";
        public const string DeleteNotificationEndpoint = "api/notification/delete";
        public const string DocumentListEndpoint = "api/document";
        public const string GetConsensiEndpoint = "api/consensi/attivi";
        public const string ConsensiEndpoint = "api/consensi";
        public const string SetConsentEndpoint = "api/consensi/set";
        public const string DoctorEndpoint = "api/doctor";
        public const string DoctorByCFEndpoint = "api/doctor/bycf";
        public const string SetDoctorEndpoint = "api/doctor/set";
        public const string OrganizationEndpoint = "api/organization";
    }
}
