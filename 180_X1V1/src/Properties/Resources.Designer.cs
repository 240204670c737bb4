namespace X1V1.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("X1V1.Properties.Resources", typeof(Resources).Assembly);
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

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static string ServiceMessage
        {
            get
            {
                return ResourceManager.GetString(StringHelpers.StringDecoder.Nc3ATr2UYj(857767462 ^ 1552095822 ^ 1872967038), resourceCulture);
            }
        }

        internal static string IntegrationMessage
        {
            get
            {
                return ResourceManager.GetString(StringHelpers.StringDecoder.Nc3ATr2UYj(441549371 ^ 441570073), resourceCulture);
            }
        }

        internal static string sain_no_anagr
        {
            get
            {
                return ResourceManager.GetString(StringHelpers.StringDecoder.Nc3ATr2UYj(789217152 ^ 789196462), resourceCulture);
            }
        }
    }
}
