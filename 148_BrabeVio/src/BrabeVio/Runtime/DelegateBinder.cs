namespace BrabeVio.Runtime;

using System;
using System.Reflection;


internal class DelegateBinder
{
	internal delegate void ObjectHandler(object o);


	internal static Module manifestModule;

	internal static void BindDelegates(int typeToken)
	{
		// typeToken is a row index; adding 0x2000000 turns it into a TypeDef metadata token.
		Type declaringType = manifestModule.ResolveType(0x2000000 + typeToken);
		MethodInfo mi;
		foreach (FieldInfo fieldInfo in declaringType.GetFields())
		{
			mi = (MethodInfo)manifestModule.ResolveMethod(fieldInfo.MetadataToken + 0x6000000);
			// Delegates are created without a target, so every resolved method must be static and
			// match the delegate's signature.
			fieldInfo.SetValue(null, (MulticastDelegate)Delegate.CreateDelegate(declaringType, mi));
		}
	}

	public DelegateBinder()
	{
		BrabeVio.Protection.RuntimeGuard.Initialize();
	}

	static DelegateBinder()
	{
		BrabeVio.Protection.RuntimeGuard.Initialize();
		manifestModule = typeof(DelegateBinder).Assembly.ManifestModule;
	}
}
