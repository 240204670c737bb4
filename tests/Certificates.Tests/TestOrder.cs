// Mono loads assemblies unsafely from parallel test threads: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Certificates.Tests
{
    internal static class DataProviders
    {
        /// <summary>
        /// Reads the data providers of this assembly's .config before any SOAP call: under Mono the
        /// first SOAP call hands the configuration to System.Web, which no longer reads them.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Load()
        {
            System.Data.Common.DbProviderFactories.GetFactoryClasses();
        }
    }
}
