/*
 * Fills static fields with delegates at run time by resolving a type and methods from the
 * assembly's manifest module, which the static constructor caches before BindDelegateFields can
 * run.
 */
namespace ProxyRuntime
{

    internal class DelegateProxyResolver
    {
        internal static System.Reflection.Module ManifestModule;

        /// <summary>
        /// For each public field of the resolved type, the field's own metadata token plus a fixed
        /// offset names the method bound into a delegate of that type; a null target works only for
        /// static fields.
        /// </summary>
        internal static void BindDelegateFields(int typemdt)
        {
            System.Type type = DelegateProxyResolver.ManifestModule.ResolveType(33554432 + typemdt);
            System.Reflection.FieldInfo[] fields = type.GetFields();
            for (int i = 0; i < fields.Length; i++)
            {
                System.Reflection.FieldInfo fieldInfo = fields[i];
                System.Reflection.MethodInfo dynamicMethod = (System.Reflection.MethodInfo)DelegateProxyResolver.ManifestModule.ResolveMethod(fieldInfo.MetadataToken + 100663296);
                fields[i].SetValue(null, (System.MulticastDelegate)System.Delegate.CreateDelegate(type, dynamicMethod));
            }
        }

        public DelegateProxyResolver()
        {
            ProtectionRuntime.Bootstrap.Initialize();
        }
        static DelegateProxyResolver()
        {
            ProtectionRuntime.Bootstrap.Initialize();
            DelegateProxyResolver.ManifestModule = typeof(DelegateProxyResolver).Assembly.ManifestModule;
        }

        internal delegate void ObjectCallback(object o);
    }
}
