using System;
using System.IO;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace X1V1.Tests
{
    internal static class TestRegistry
    {
        /// <summary>
        /// This process keeps its machine registry apart (MONO_REGISTRY_PATH), before anything reads it, so the
        /// gateway settings the tests write leave the other test projects' values alone.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Isolate()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "x1v1_tests_registry_" + Guid.NewGuid().ToString("N")));
        }
    }
}
