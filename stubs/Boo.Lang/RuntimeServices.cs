// Stand-in for the Boo runtime (Boo.Lang is not served by NuGet): the conversion that compiled Boo
// scripts call.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object inValue, Type inToType)
		{
			if (inValue == null || inToType.IsInstanceOfType(inValue)) return inValue;
			return inToType == typeof(string) ? inValue.ToString() : Convert.ChangeType(inValue, inToType);
		}
	}
}
