// Missing from this part: the strongly typed class of the SDK's message texts (the .resx beside it holds
// them, written from the keys the callers read).
namespace Eu.Teltaza.X1V1Gateway.Resources
{
    internal class X1V1GatewayLangResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Eu.Teltaza.X1V1Gateway.Resources.X1V1GatewayLangResources", typeof(X1V1GatewayLangResources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string GENERIC_ERROR { get { return ResourceManager.GetString("GENERIC_ERROR", Culture); } }

        internal static string IMPOSSIBLE_TO_PROCEED { get { return ResourceManager.GetString("IMPOSSIBLE_TO_PROCEED", Culture); } }

        internal static string ERROR_PARSING_PATIENTLIST { get { return ResourceManager.GetString("ERROR_PARSING_PATIENTLIST", Culture); } }

        internal static string INSERT_INTERNAL_ERROR { get { return ResourceManager.GetString("INSERT_INTERNAL_ERROR", Culture); } }

        internal static string INSERT_UPDATE_ZPD_GEN { get { return ResourceManager.GetString("INSERT_UPDATE_ZPD_GEN", Culture); } }

        internal static string INSUFF_INSERTED_DATA { get { return ResourceManager.GetString("INSUFF_INSERTED_DATA", Culture); } }

        internal static string INSUFF_SEARCH_FILTER { get { return ResourceManager.GetString("INSUFF_SEARCH_FILTER", Culture); } }

        internal static string MISSING_MPI_ENDPOINT_CONFIG { get { return ResourceManager.GetString("MISSING_MPI_ENDPOINT_CONFIG", Culture); } }

        internal static string MISSING_MPI_SENDINGFACILITY_CONFIG { get { return ResourceManager.GetString("MISSING_MPI_SENDINGFACILITY_CONFIG", Culture); } }

        internal static string MISSING_PATIENT_DATA { get { return ResourceManager.GetString("MISSING_PATIENT_DATA", Culture); } }

        internal static string MISSING_PATIENT_FILTER { get { return ResourceManager.GetString("MISSING_PATIENT_FILTER", Culture); } }

        internal static string UNKNOWN_ACK_RESP { get { return ResourceManager.GetString("UNKNOWN_ACK_RESP", Culture); } }

        internal static string UPDATE_INSUFF_DATA { get { return ResourceManager.GetString("UPDATE_INSUFF_DATA", Culture); } }

        internal static string UPDATE_INTERNAL_ERROR { get { return ResourceManager.GetString("UPDATE_INTERNAL_ERROR", Culture); } }
    }
}
