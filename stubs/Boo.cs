// Stand-in for Boo's runtime (Boo.Lang) and UnityScript's library, which scripts converted from
// UnityScript name; NuGet does not serve them. Only what the scripts in src/ use.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// UnityScript's "+": a string joined to a number or to another string.
		public static string op_Addition(string left, object right)
		{
			return left + right;
		}
	}
}

namespace UnityScript.Lang
{
	// test.cs names this namespace and uses nothing in it; a namespace exists only through a type.
	internal static class Namespace
	{
	}
}
