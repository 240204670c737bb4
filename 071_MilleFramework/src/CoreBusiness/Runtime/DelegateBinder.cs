using System;
using System.Reflection;

namespace CoreBusiness.Runtime
{
    internal class DelegateBinder
    {
        internal static Module module;

        static DelegateBinder()
        {
            module = typeof(DelegateBinder).Assembly.ManifestModule;
        }

        internal static void BindDelegates(int typemdt)
        {
            // typemdt is a row number; adding 0x02000000 forms a TypeDef token in this assembly's
            // manifest module.
            var type = module.ResolveType(0x02000000 + typemdt);

            // GetFields() returns only public fields, each set with a null target, so they must be
            // static.
            foreach (FieldInfo item in type.GetFields())
            {
                var method_info_ = (MethodInfo)module.ResolveMethod(0x06000000 + item.MetadataToken);
                item.SetValue(null, Delegate.CreateDelegate(type, method_info_));
            }
        }

        internal delegate void ObjectHandler(object o);
    }
}
