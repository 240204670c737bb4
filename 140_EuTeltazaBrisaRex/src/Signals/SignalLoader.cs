namespace Signals
{
    using System.Reflection;
    using System.Runtime.CompilerServices;

    internal class SignalLoader
    {
        internal static Module ManifestModule;

        static SignalLoader()
        {
            ManifestModule = typeof(SignalLoader).Assembly.ManifestModule;
        }

        internal static void LoadSignals(int typemdt)
        {
            // 0x02000000 is the TypeDef table tag, so typemdt must be a row number in that table,
            // such as 5 for token 0x02000005.
            var containerType = ManifestModule.ResolveType(0x02000000 + typemdt);
            foreach (FieldInfo field in containerType.GetFields())
            {
                // Adding the method tag to each field's own token means every field's row must
                // match the handler method's row.
                MethodInfo handler = (MethodInfo)ManifestModule.ResolveMethod(0x06000000 + field.MetadataToken);
                // A null target binds each field to a static handler.
                field.SetValue(null, System.Delegate.CreateDelegate(containerType, handler));
            }
        }

        internal delegate void SignalHandler(object o);
    }
}
