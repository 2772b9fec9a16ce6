// Stand-in for the UnityScript runtime (Boo.Lang.Runtime) that converted scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string left, object right) { return left + right; }
	}
}
