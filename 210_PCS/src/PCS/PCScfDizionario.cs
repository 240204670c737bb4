namespace PCS
{
    /// <summary>Added: the option keys and values CorePCS.DoNotPerformAndQuestionnaire names for the PCS subscription.</summary>
    internal static class PCScfDizionario
    {
        public const string USER_OPZIONE_CHIAVE_PCS_SUBSCRIBE = "PCS_SUBSCRIBE";
        public const string USER_OPZIONE_VALORE_PCS_SUBSCRIBE_TRUE = "true";
        public const string COLONNA_VALORE_STRINGA_OPERAZIONE_OK = "OK";
        public const string PCS_PLUGIN_XSI_NAMESPACE = "http://www.w3.org/2001/XMLSchema-instance";
    }

    /// <summary>Added: the setting names PcsDedalusProxy reads its region settings under.</summary>
    internal static class values
    {
        internal static class Region
        {
            public const string REGION_MILLEWIN = "PCS";
        }

        internal static class Resource
        {
            public const string PHYSICIAN_SEARCH_CF = "PHYSICIAN_SEARCH_CF";
            public const string FHIR_MODULE_PATH = "FHIR_MODULE_PATH";
            public const string FHIR_ENDPOINT = "FHIR_ENDPOINT";
            public const string CODICE_FISCALE_SYSTEM_PCS = "CODICE_FISCALE_SYSTEM_PCS";
        }

        internal static class LocalizedMessage
        {
            public const string IDENTIFIER = "IDENTIFIER";
        }
    }

    /// <summary>Added: the two-argument region lookup PcsDedalusProxy calls (no region prefix).</summary>
    internal static class PropertiesManagerExtensions
    {
        public static object getResourceForRegion(this Elvetia.Millewin.Contract.IPropertiesManager manager, string subKey, string key) => manager.getResourceForRegion(subKey, key, "");
    }

    /// <summary>Added: the care-plan tests CorePCS.PaiManager applies to bundle entries.</summary>
    internal static class BundleEntryExtensions
    {
        extension(Hl7.Fhir.Model.Bundle.EntryComponent entry)
        {
            public bool? IsCarePlan => entry?.Resource is Hl7.Fhir.Model.CarePlan;

            public bool IsCarePlanTargetPatient(string fiscalCode)
            {
                var subject = (entry.Resource as Hl7.Fhir.Model.CarePlan)?.Subject;
                return !string.IsNullOrEmpty(fiscalCode) && subject != null && ((subject.Reference ?? "").Contains(fiscalCode) || subject.Identifier?.Value == fiscalCode);
            }
        }
    }
}

namespace Millewin.MedicoDiBase.PluginResources
{
    /// <summary>Added: the plug-in setting names CorePCS.DoNotPerform reads.</summary>
    internal static class PluginResources
    {
        public const string PCS_PLUGIN_DB_NAME = "PCS";
        public const string PCS_PLUGIN_DB_NAME_KEY_LOCATION = "Location";
        public const string MINT_PLUGIN_STRING_NULL_VALUE = "PCS";
        public const string MBP_PLUGIN_CONFIG_KEY_SERVER_SPECIFIC_CNN = "Organization";
    }
}
