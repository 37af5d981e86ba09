// Stand-in for ZetaLongPaths, which is not served here: hands on to System.IO.
using System.IO;

namespace ZetaLongPaths
{
	public static class ZlpPathHelper
	{
		public static string Combine(params string[] paths) => Path.Combine(paths);
	}
}
