// Stand-in of the UnityScript runtime classes that scripts compiled from UnityScript call.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
		public static bool UnboxBoolean(object value) => Convert.ToBoolean(value);
		public static int UnboxInt32(object value) => Convert.ToInt32(value);
		public static bool EqualityOperator(object lhs, object rhs) => Equals(lhs, rhs);
		public static object Coerce(object value, Type toType) => Convert.ChangeType(value, toType);
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) => ((IEnumerable)obj).GetEnumerator();

		// Writes a value-type element back into its collection; elements of reference type need nothing.
		public static void Update(IEnumerator e, object newValue)
		{
		}
	}
}
