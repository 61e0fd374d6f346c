// Stand-in for the UnityScript runtime (Boo.Lang.Runtime and UnityScript.Lang): the two calls that the converted scripts make.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static int UnboxInt32 (object value) => (int)value;
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		// parseInt of a number truncates it toward zero.
		public static int parseInt (float value) => (int)value;
	}
}
