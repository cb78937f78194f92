using System;
using System.Reflection;

namespace RuntimeSupport
{
	internal class DelegateProxyResolver
	{
		internal delegate void ObjectCallback(object o);

		internal static Module manifestModule;

		internal static void BindDelegateFields(int typemdt)
		{
			// For example, typemdt 5 gives token 33554437.
			Type declaringType = manifestModule.ResolveType(33554432 + typemdt);
			FieldInfo[] fields = declaringType.GetFields();
			foreach (FieldInfo fieldInfo in fields)
			{
				MethodBase o = manifestModule.ResolveMethod(fieldInfo.MetadataToken + 100663296);
				// The resolved type serves as the delegate type, and each public field must be
				// static, since no instance is given.
				fieldInfo.SetValue(null, Delegate.CreateDelegate(declaringType, (MethodInfo)o));
			}
		}

		static DelegateProxyResolver()
		{
			manifestModule = typeof(DelegateProxyResolver).Assembly.ManifestModule;
		}
	}
}
