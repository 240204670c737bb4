/*
 * Fills the static fields of a type with delegates, using metadata tokens from this assembly's
 * manifest module, so each field is bound to a method found from the field's own token.
 */
namespace ProxyDelegates
{
    internal class DelegateResolver
    {
        internal static System.Reflection.Module module;

        static DelegateResolver()
        {
            module = typeof(DelegateResolver).Assembly.ManifestModule;
        }

        internal static void BindDelegates(int typemdt)
        {
            // The argument is offset to form a type token, and each field's token plus a fixed
            // offset picks its method.
            System.Type type = module.ResolveType(33554432 + typemdt);
            System.Reflection.FieldInfo[] fields = type.GetFields();
            System.Reflection.FieldInfo[] array = fields;
            foreach (System.Reflection.FieldInfo fieldInfo in array)
            {
                System.Reflection.MethodInfo methodInfo = (System.Reflection.MethodInfo)module.ResolveMethod(fieldInfo.MetadataToken + 100663296);
                // The containing type itself is passed as the delegate type, and null is passed as
                // the target because the fields are static.
                fieldInfo.SetValue(null, (System.MulticastDelegate)System.Delegate.CreateDelegate(type, methodInfo));
            }
        }

        internal delegate void ObjectAction(object o);
    }
}
