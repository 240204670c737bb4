using System;
using System.Reflection;

namespace MilleRad.Utilities
{
	internal class DelegateResolver
	{
		internal delegate void ProxyCallback(object o);

		internal static Module module;




		internal static void BindDelegates(int typemdt)
		{
			// 0x02000000 is the TypeDef table tag, so typemdt is a row number only.
			Type type = module.ResolveType(0x02000000 + typemdt);


			foreach (FieldInfo field in type.GetFields())
			{
				// A field token already carries tag 0x04000000, so adding 0x06000000 gives a 0x0A
				// (MemberRef) token with the same row.
				MethodInfo method = (MethodInfo)module.ResolveMethod(field.MetadataToken
																+ 0x06000000);
				field.SetValue(null, Delegate.CreateDelegate(type, method));
			}
		}

		static DelegateResolver()
		{
			module = typeof(DelegateResolver)
							.Assembly.ManifestModule;
		}
	}
}
