namespace Eu.Teltaza.BrisaRex.Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class BrisaRexLangResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BrisaRexLangResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eu.Teltaza.BrisaRex.Resources.BrisaRexLangResources", typeof(BrisaRexLangResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ERROR_PARSING_PATIENTLIST
        {
            get
            {
                return ResourceManager.GetString("ERROR_PARSING_PATIENTLIST", resourceCulture);
            }
        }

        internal static string GENERIC_ERROR
        {
            get
            {
                return ResourceManager.GetString("GENERIC_ERROR", resourceCulture);
            }
        }

        internal static string IMPOSSIBLE_TO_PROCEED
        {
            get
            {
                return ResourceManager.GetString("IMPOSSIBLE_TO_PROCEED", resourceCulture);
            }
        }

        internal static string INSERT_INTERNAL_ERROR
        {
            get
            {
                return ResourceManager.GetString("INSERT_INTERNAL_ERROR", resourceCulture);
            }
        }

        internal static string INSUFF_INSERTED_DATA
        {
            get
            {
                return ResourceManager.GetString("INSUFF_INSERTED_DATA", resourceCulture);
            }
        }

        internal static string INSUFF_SEARCH_FILTER
        {
            get
            {
                return ResourceManager.GetString("INSUFF_SEARCH_FILTER", resourceCulture);
            }
        }

        internal static string MISSING_MPI_ENDPOINT_CONFIG
        {
            get
            {
                return ResourceManager.GetString("MISSING_MPI_ENDPOINT_CONFIG", resourceCulture);
            }
        }

        internal static string MISSING_MPI_SENDINGFACILITY_CONFIG
        {
            get
            {
                return ResourceManager.GetString("MISSING_MPI_SENDINGFACILITY_CONFIG", resourceCulture);
            }
        }

        internal static string MISSING_PATIENT_DATA
        {
            get
            {
                return ResourceManager.GetString("MISSING_PATIENT_DATA", resourceCulture);
            }
        }

        internal static string MISSING_PATIENT_FILTER
        {
            get
            {
                return ResourceManager.GetString("MISSING_PATIENT_FILTER", resourceCulture);
            }
        }

        internal static string UNKNOWN_ACK_RESP
        {
            get
            {
                return ResourceManager.GetString("UNKNOWN_ACK_RESP", resourceCulture);
            }
        }

        internal static string UPDATE_INSUFF_DATA
        {
            get
            {
                return ResourceManager.GetString("UPDATE_INSUFF_DATA", resourceCulture);
            }
        }

        internal static string UPDATE_INTERNAL_ERROR
        {
            get
            {
                return ResourceManager.GetString("UPDATE_INTERNAL_ERROR", resourceCulture);
            }
        }
    }
}
