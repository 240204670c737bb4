using System.Configuration;
using System.Runtime.CompilerServices;

namespace PCS
{
    /// <summary>
    /// Added: the PCS texts, codes and addresses PcsDedalusProxy reads. Their resource file is not
    /// in the repository, so each is read from the appSettings key "PcsResource.NAME" of the host
    /// program's config (empty when absent); only the bearer prefix is the fixed HTTP scheme.
    /// </summary>
    internal static class PcsResource
    {
        private static string Get([CallerMemberName] string name = null) => ConfigurationManager.AppSettings["PcsResource." + name] ?? string.Empty;

        public static string BEARER => "Bearer ";
        public static string AMBULATORY_ACT_CODE => Get();
        public static string AMBULATORY_ACT_DISPLAY => Get();
        public static string CODE_SYSTEM_V3_CONFIDENTIAL_ITY => Get();
        public static string CODICE_FISCALE_SYSTEM_PCS_PROD => Get();
        public static string CONFIDENTIAL_TITY_V3_CODE => Get();
        public static string DATE_FORMAT => Get();
        public static string ENCOUNTER_QUESTIONNAIRE_PROFILE => Get();
        public static string FHIR_PATIENT_URL => Get();
        public static string FHIR_PRACTITIONER_URL => Get();
        public static string HL7_ITALIA_CODE_SYSTEM_PRIVACY_LEGAL_AUTHENTICATOR => Get();
        public static string HL7_ITALIA_CODE_SYSTEM_PRIVACY_LEGAL_AUTHENTICATOR_CODE => Get();
        public static string HL7_ITALIA_CODE_SYSTEM_PRIVACY_TAG => Get();
        public static string HL7_ITALIA_CODE_SYSTEM_PRIVACY_TAG_CODE => Get();
        public static string ICD9_CODE_SYSTEM => Get();
        public static string MILLEWIN_ENDPOINT_FHIR_R4 => Get();
        public static string MILLEWIN_ENDPOINT_FHIR_R5_SUBSCRIPTIONS => Get();
        public static string MILLEWIN_ENDPOINT_FHIR_STU3 => Get();
        public static string MILLEWIN_ENDPOINT_FHIR_SUBSCRIPTIONS => Get();
        public static string MILLEWIN_FILTER_SUBSCRIPTIONS_PARAM_R5r => Get();
        public static string MILLEWIN_PSWD_SUBCRIPTION_FHIR_R5 => Get();
        public static string MILLEWIN_USER_SUBCRIPTION_FHIR_R5 => Get();
        public static string NAME => Get();
        public static string NEEDS_CODE_SYSTEM => Get();
        public static string POST_COORDINATED_TERM_SYSTEM => Get();
        public static string QUESTIONNAIRE_RESPONSE_PROFILE => Get();
        public static string QUESTIONNAIRE_RESPONSE_SYSTEM_IDENTIFIER => Get();
        public static string QUESTIONNAIRE_RESPONSE_TEST_CODE => Get();
        public static string QUESTIONNAIRE_RESPONSE_TEST_CODEDISPLAY => Get();
        public static string QUESTIONNAIRE_RESPONSE_TEST_CONT_RESR_URL => Get();
        public static string QUESTIONNAIRE_RESPONSE_TEST_ID => Get();
        public static string QUESTIONNAIRE_RESPONSE_TEST_SYSTEM_ID_1 => Get();
        public static string QUESTIONNAIRE_RESPONSE_TEST_SYSTEM_ID_2 => Get();
        public static string QUESTIONNAIRE_RESPONSE_TEST_SYSTEM_URL => Get();
        public static string QUESTIONNAIRE_RESPONSE_TEST_TITLE => Get();
        public static string QUESTIONNAIRE_RESPONSE_TEST_VALUE => Get();
        public static string QUESTIONNAIRE_RESPONSE_TEST_VALUE_ID_1 => Get();
        public static string QUESTIONNAIRE_RESPONSE_TEST_VALUE_ID_2 => Get();
        public static string QUESTIONNAIRE_RESPONSE_TEST_VERSION => Get();
        public static string QUESTIONNAIRE_RESPONSE_VALUE => Get();
        public static string QUESTIONNAIRE_SYSTEM_IDENTIFIER => Get();
        public static string QUESTIONNAIRE_SYSTEM_VALUE => Get();
        public static string SUBJECT_OF_CARE_CODE => Get();
        public static string SUBJECT_OF_CARE_SYSTEM_IDENTIFIER => Get();
        public static string SUBSCRIPTION_PRACTITIONER_IDENTIFIER => Get();
        public static string SYSTEM_IDENTIFIER_BUNDLE => Get();
        public static string TASK_META_CONFID => Get();
        public static string TASK_META_CONFID_URL => Get();
        public static string TASK_META_MOH_23 => Get();
        public static string TASK_META_MOH_23_URL => Get();
        public static string TASK_META_SUBJETC_OF_CARE => Get();
        public static string TASK_META_SUBJETC_OF_CARE_URL => Get();
        public static string TASK_META_URL_RX => Get();
        public static string TASK_REQUESTER_URL => Get();
        public static string TASK_RESTR_RECIPIENT_URL => Get();
        public static string TRANSACTION_BUNDLE => Get();
        public static string TRANSACTION_ENCOUNTER => Get();
        public static string TRANSACTION_ENDPOINT => Get();
        public static string TRANSACTION_QUESTIONNAIRE_RESPONSE => Get();
        public static string TRANSACTION_READ => Get();
        public static string TRANSACTION_SEARCH => Get();
        public static string TRANSACTION_UPDATE => Get();
    }
}
