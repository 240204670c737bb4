/*
 * Binds static delegate fields to methods by metadata token. The static constructor caches this
 * assembly's manifest module, and BindDelegates fills each field of a resolved type with a
 * delegate built from that field's own token. Both constructors call generateMilleConfig first.
 */
using System;
using System.Reflection;

namespace MillewinExporter
{
    internal class DelegateResolver
    {
        internal static System.Reflection.Module manifestModule;
        internal delegate void ObjectCallback(object o);

        public DelegateResolver()
        {
            MillewinExporter.MilleConfigUtility.MilleConfigMethods.generateMilleConfig();
        }

        static DelegateResolver()
        {
            MillewinExporter.MilleConfigUtility.MilleConfigMethods.generateMilleConfig();
            manifestModule = typeof(DelegateResolver).Assembly.ManifestModule;
        }

        internal static void BindDelegates(int typemdt)
        {
            // 0x02000000 is the TypeDef table prefix, so typemdt 5 resolves token 0x02000005.
            Type typeDelegator = manifestModule.ResolveType(0x02000000 + typemdt);
            FieldInfo[] fi = typeDelegator.GetFields();
            foreach (FieldInfo tempfi in fi)
            {
                // A field token already carries 0x04000000, so the sum has top byte 0x0A, a
                // MemberRef token.
                MethodInfo mi = (MethodInfo)manifestModule.ResolveMethod(tempfi.MetadataToken + 0x06000000);
                tempfi.SetValue(null, (MulticastDelegate)Delegate.CreateDelegate(typeDelegator, mi));
            }
        }
    }
}
