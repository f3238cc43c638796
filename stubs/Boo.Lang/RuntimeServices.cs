// Stand-in for the Boo runtime's RuntimeServices: the one operator FPS.cs calls.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) => lhs + rhs;
	}
}
